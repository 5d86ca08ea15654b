/*
 * Builds distances from sample indices alone; the byte values are never read, only the matrix's
 * row bound. Entry i holds the distance of sample i + 1, so Minimum is one sample distance, not
 * zero. Values mirrors the entries as floats.
 */
namespace SelriNia.Podium
{
	public class LapDistanceArray
	{
		private LapDistance[] m_data;
		private float[] m_values;
		private LapDistance m_minimum;
		private LapDistance m_maximum;

		public LapDistanceArray(byte[,] data)
		{
			// Same count as LapData.Samples; a one-row matrix gives length 0 and m_data[0] then
			// throws.
			int length = data.GetUpperBound(0);
			m_data = new LapDistance[length];
			m_values = new float[length];
			for (int i = 0; i < length; i++)
			{
				m_data[i] = new LapDistance(i+1);
				m_values[i] = m_data[i].Distance;
			}
			m_minimum = m_data[0];
			m_maximum = m_data[length-1];
		}

		public LapDistance this [int index]
		{
			get 
			{
				// Out-of-range reads return null and out-of-range writes are ignored; a write does
				// not update Values, Minimum or Maximum.
				if (index < 0 || index >= m_data.Length) return null;
				return m_data[index];
			}
			set
			{
				if (index >= 0 && index < m_data.Length) m_data[index] = value;
			}
		}

		public LapDistance Minimum
		{
			get{return m_minimum;}
		}
		public LapDistance Maximum
		{
			get{return m_maximum;}
		}
		public float[] Values
		{
			get{return m_values;}
		}
	}
}
