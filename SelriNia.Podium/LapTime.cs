using System;

namespace SelriNia.Podium
{
	/// <summary>
	/// A lap time, or an elapsed time in a lap, in hundredths of a second (ticks).
	/// </summary>
	public class LapTime
	{
		// Time written for an in-lap or an invalid lap
		private const int IN_LAP_TICKS = 120000;

		private int m_ticks;

		public LapTime(int ticks)
		{
			m_ticks = ticks;
		}

		/// <summary>
		/// Builds a lap time from its three bytes, as they stand in the session file.
		/// </summary>
		public LapTime(byte u, byte h, byte l)
		{
			// Upper byte first: 0, 0x1D, 0x4C give 7500 ticks, 1:15.00.
			m_ticks = u*65536 + h*256 + l;
		}

		public int Ticks
		{
			get{return m_ticks;}
		}

		public float Seconds
		{
			get{return m_ticks / 100.0f;}
		}

		/// <summary>
		/// True for an in-lap or an invalid lap.
		/// </summary>
		public bool IsInLap
		{
			// 120000 ticks is 20:00.00; any time at or beyond it counts.
			get{return m_ticks >= IN_LAP_TICKS;}
		}

		public static LapTime operator +(LapTime left, LapTime right)
		{
			return new LapTime(left.Ticks + right.Ticks);
		}

		public static LapTime operator -(LapTime left, LapTime right)
		{
			return new LapTime(left.Ticks - right.Ticks);
		}

		/// <summary>
		/// Both operands must be non-null.
		/// </summary>
		public static bool operator <(LapTime left, LapTime right)
		{
			return left.Ticks < right.Ticks;
		}

		public static bool operator >(LapTime left, LapTime right)
		{
			return left.Ticks > right.Ticks;
		}

		/// <summary>
		/// The time as minutes, seconds and hundredths: m:ss.hh
		/// </summary>
		public override string ToString()
		{
			// Parts are built from the absolute value and the sign is written once in front, so
			// -7545 gives "-1:15.45".
			int ticks = Math.Abs(m_ticks);
			return string.Format("{0}{1}:{2:00}.{3:00}", m_ticks < 0 ? "-" : "", 
				ticks / 6000, (ticks / 100) % 60, ticks % 100);
		}

		/// <summary>
		/// Reads back a time written by ToString.
		/// </summary>
		public static LapTime Parse(string text)
		{
			text = text.Trim();
			int sign = text.StartsWith("-") ? -1 : 1;
			string[] parts = text.TrimStart('-').Split(':', '.');
			// "1:15.45" gives (1*60 + 15)*100 + 45 = 7545 ticks; minutes may run past 59.
			int ticks = (int.Parse(parts[0]) * 60 + int.Parse(parts[1])) * 100 + int.Parse(parts[2]);
			return new LapTime(sign * ticks);
		}
	}
}
