/*
 * Builds one OilTemperature sample per row from a column of a byte table. When
 * OilTemperatureInput.Filter is set, inner rows are averaged with their two neighbours. The same
 * pass records the converted float values and the samples with the lowest and highest value. The
 * indexer returns null for an index outside the range and silently ignores such writes; writes
 * leave Values and the extremes unchanged.
 */
namespace SelriNia.Podium
{
#region OilTemperatureArray
	
	public class OilTemperatureArray
	{
		public OilTemperatureArray(byte[,] data, int column)
		{
			// GetUpperBound(0) is the highest row index rather than the count, so 5 rows give 4
			// samples.
			int length = data.GetUpperBound(0);
			m_data = new OilTemperature[length];
			m_values = new float[length];
			//
			// Create array of oil temperature.
			//
			for (int row = 0; row < length; ++row)
			{
				//
				// Filtering?
				//
				if (OilTemperatureInput.Filter && row > 0 && row < length-1)
				{
					// For example, 60, 61 and 65 sum to 186, and 186 / 3 gives 62. The integer
					// division truncates, so the result always fits back into a byte.
					int sum = data[row-1,column] + data[row,column] + data[row+1,column];
					int average = sum / 3;
					m_data[row] = new OilTemperature((byte) average);
				}
				else
				{
					m_data[row] = new OilTemperature(data[row,column]);
				}
				//
				// Values and statistics.
				//
				m_values[row] = m_data[row].Value;
				if (row == 0)
				{
					// Both extremes start at row 0. With no rows, both stay null.
					m_minimum = m_maximum = m_data[row];
				}
				else
				{
					if (m_values[row] < m_minimum.Value)
					{
						m_minimum = m_data[row];
					}
					// Comparisons use the converted values, so a negative Scale reverses which raw
					// byte counts as the maximum.
					if (m_values[row] > m_maximum.Value)
					{
						m_maximum = m_data[row];
					}
				}
			}
		}
		
		public OilTemperature this[int index]
		{
			//
			// Bounds checking array access.
			//
			get
			{
				if (index < 0 || index >= m_data.Length)
					return null;
				else
					return m_data[index];
			}
			set
			{
				if (index >= 0 && index < m_data.Length)
					m_data[index] = value;
			}
		}
		
		public OilTemperature Minimum
		{
			get
			{
				return m_minimum;
			}
		}

		public OilTemperature Maximum
		{
			get
			{
				return m_maximum;
			}
		}

		public float[] Values
		{
			get
			{
				return m_values;
			}
		}
		
		private OilTemperature[] m_data;
		private float[] m_values;
		private OilTemperature m_minimum;
		private OilTemperature m_maximum;
	}
#endregion
}
