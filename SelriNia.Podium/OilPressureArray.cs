/*
 * Turns one column of a byte table into OilPressure samples, one per row. When
 * OilPressureInput.Filter is on, inner rows are smoothed with a three-point average. The same pass
 * caches each converted value and the samples with the lowest and highest value. The indexer
 * returns null outside the range and ignores out-of-range writes; writes do not update Values,
 * Minimum or Maximum.
 */
namespace SelriNia.Podium
{
#region OilPressureArray
	
	public class OilPressureArray
	{
		public OilPressureArray(byte[,] data, int column)
		{
			// GetUpperBound(0) is the highest row index, so a table of 10 rows gives 9 samples,
			// rows 0 to 8.
			int length = data.GetUpperBound(0);
			m_data = new OilPressure[length];
			m_values = new float[length];
			//
			// Create array of oil pressure.
			//
			for (int row = 0; row < length; ++row)
			{
				//
				// Filtering?
				//
				if (OilPressureInput.Filter && row > 0 && row < length-1)
				{
					// For example, neighbours 100, 103 and 105 sum to 308, and 308 / 3 gives 102.
					// Rows 0 and length-1 are copied unfiltered.
					int sum = data[row-1,column] + data[row,column] + data[row+1,column];
					int average = sum / 3;
					m_data[row] = new OilPressure((byte) average);
				}
				else
				{
					m_data[row] = new OilPressure(data[row,column]);
				}
				//
				// Values and statistics.
				//
				m_values[row] = m_data[row].Value;
				if (row == 0)
				{
					// Row 0 seeds both extremes. With no rows, Minimum and Maximum stay null.
					m_minimum = m_maximum = m_data[row];
				}
				else
				{
					if (m_values[row] < m_minimum.Value)
					{
						m_minimum = m_data[row];
					}
					// Ties keep the earlier sample, because only strictly greater or smaller
					// values replace an extreme.
					if (m_values[row] > m_maximum.Value)
					{
						m_maximum = m_data[row];
					}
				}
			}
		}
		
		public OilPressure this[int index]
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
		
		public OilPressure Minimum
		{
			get
			{
				return m_minimum;
			}
		}

		public OilPressure Maximum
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
		
		private OilPressure[] m_data;
		private float[] m_values;
		private OilPressure m_minimum;
		private OilPressure m_maximum;
	}
#endregion
}
