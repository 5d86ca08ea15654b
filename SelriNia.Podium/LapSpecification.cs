namespace SelriNia.Podium
{
	/// <summary>
	/// Names a circuit, a session of it or a lap of a session.
	/// </summary>
	public class LapSpecification
	{
		private string m_circuit;
		private string m_session;
		private LapInfo m_lap;

		/// <param name="circuit">Name of the circuit.</param>
		/// <param name="session">Full path of the session file, empty at circuit level.</param>
		/// <param name="lap">The lap, null above lap level.</param>
		public LapSpecification(string circuit, string session, LapInfo lap)
		{
			m_circuit = circuit;
			m_session = session;
			m_lap = lap;
		}

		public string Circuit
		{
			get{return m_circuit;}
			set{m_circuit = value;}
		}
		public string Session
		{
			get{return m_session;}
			set{m_session = value;}
		}
		public LapInfo Lap
		{
			get{return m_lap;}
			set{m_lap = value;}
		}

		/// <summary>
		/// True while the session file holds the lap.
		/// </summary>
		public bool Exists
		{
			get
			{
				SessionFile session = new SessionFile(m_session);
				// A null lap means circuit or session level, so there is no lap to find.
				if (m_lap == null || !session.Exists)
				{
					return false;
				}
				// The file is read on every get, so the answer follows changes to the file.
				session.Read();
				// The index is checked against the lap count before the lap itself is looked up.
				return m_lap.FileIndex < session.ParameterFrame.LapCount && session.LapExists(m_lap.FileIndex);
			}
		}

		public override string ToString()
		{
			// A null lap adds nothing to the text.
			return m_circuit + ", " + m_session + ", " + m_lap;
		}
	}
}
