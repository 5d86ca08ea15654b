namespace SelriNia.Podium
{
	/// <summary>
	/// The elapsed time of each sample in a lap.
	/// </summary>
	public class LapTimeArray
	{
		private LapTime[] m_data;
		private float[] m_values;
		private LapTime m_minimum;
		private LapTime m_maximum;

		/// <param name="data">Raw samples.</param>
		/// <param name="u">Column of the upper byte of the time.</param>
		/// <param name="h">Column of the high byte of the time.</param>
		/// <param name="l">Column of the low byte of the time.</param>
		/// <param name="offset">Samples skipped at the start of the lap (beacon offset). The samples
		/// then wrap round the lap end: times are counted on from the first sample.</param>
		public LapTimeArray(byte[,] data, int u, int h, int l, int offset)
		{
			int length = data.GetUpperBound(0);
			m_data = new LapTime[length];
			m_values = new float[length];
			int start = 0;
			int wrapped = 0;
			int previous = 0;
			for (int i = 0; i < length; i++)
			{
				int ticks = new LapTime(data[i,u], data[i,h], data[i,l]).Ticks;
				// With no offset the times are taken as recorded.
				if (offset != 0)
				{
					if (i == 0)
					{
						// The first sample is the zero of the lap.
						start = ticks;
					}
					else if (ticks < previous)
					{	// Wrapped round to the start of the lap
						// A drop means the recorded time restarted at the lap end; adding the last
						// time before it keeps the count rising. Start 500, samples 500, 7000, 200
						// give 0, 6500, 6700.
						wrapped += previous;
					}
					previous = ticks;
					ticks = wrapped + ticks - start;
				}
				m_data[i] = new LapTime(ticks);
				m_values[i] = m_data[i].Seconds;
				// The first sample seeds both bounds, which are null until then; with no samples
				// they stay null.
				if (i == 0 || m_data[i] < m_minimum)
				{
					m_minimum = m_data[i];
				}
				if (i == 0 || m_data[i] > m_maximum)
				{
					m_maximum = m_data[i];
				}
			}
		}

		public LapTime this [int index]
		{
			get 
			{
				// Out of range gives null rather than an exception.
				if (index < 0 || index >= m_data.Length) return null;
				return m_data[index];
			}
		}

		public LapTime Minimum
		{
			get{return m_minimum;}
		}
		public LapTime Maximum
		{
			get{return m_maximum;}
		}
		/// <summary>
		/// The times in seconds.
		/// </summary>
		public float[] Values
		{
			get{return m_values;}
		}
	}
}
