namespace SelriNia.Podium
{
	/// <summary>
	/// The details of one lap of a session: where it stands in the session file, its run, number and time.
	/// </summary>
	public class LapInfo
	{
		private int m_fileindex;
		private int m_run;
		private int m_number;
		private LapTime m_time;
		private bool m_isfastest = false;

		/// <param name="index">Index of the lap in the session file's lap table.</param>
		public LapInfo(int index, int run, int lap, LapTime time)
		{
			m_fileindex = index;
			m_run = run;
			m_number = lap;
			m_time = time;
		}

		/// <summary>
		/// Index -1: a lap taken from a lap-end frame has no place in the session file's lap table.
		/// </summary>
		public LapInfo(LapEndFrame lapend) : this(-1, lapend.RunNumber, lapend.LapNumber, lapend.LapTime)
		{
		}

		/// <summary>
		/// Reads back a lap written as its ToString and its time, with its index in the session file.
		/// </summary>
		public static LapInfo Parse(string text, int index)
		{
			string[] words = text.Split(' ');
			// Words 1 and 3 are the run and lap of ToString, word 4 the time, e.g. "Run 2 Lap 05
			// 1:23.45".
			return new LapInfo(index, int.Parse(words[1]), int.Parse(words[3]), LapTime.Parse(words[4]));
		}

		public int FileIndex
		{
			get{return m_fileindex;}
		}
		public int Run
		{
			get{return m_run;}
		}
		public int Number
		{
			get{return m_number;}
			set{m_number = value;}
		}
		public LapTime Time
		{
			get{return m_time;}
		}
		public bool IsFastest
		{
			get{return m_isfastest;}
			set{m_isfastest = value;}
		}

		public override string ToString()
		{
			// Parse relies on these word positions; keep them in step.
			return string.Format("Run {0} Lap {1:00}", m_run, m_number);
		}
	}
}
