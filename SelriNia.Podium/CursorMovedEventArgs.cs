namespace SelriNia.Podium
{
	using System;

	/// <summary>
	/// Event data for a cursor move. The three values are set only by the constructor; callers can
	/// read them but not change them.
	/// </summary>
	public class CursorMovedEventArgs : EventArgs
	{
		public CursorMovedEventArgs(float distance, int sample, float percent)
		{
			m_distance = distance;
			m_sample = sample;
			m_percent = percent;
		}

		/// <summary>
		/// Lap distance of selected sample.
		/// </summary>
		public float Distance
		{
			get { return m_distance; }
		}

		/// <summary>
		/// Index of selected sample.
		/// </summary>
		public int Sample
		{
			get { return m_sample; }
		}

		/// <summary>
		/// Percentage of lap distance at selected sample.
		/// </summary>
		public float Percent
		{
			get { return m_percent; }
		}

		protected float m_distance;
		protected int m_sample;
		protected float m_percent;
	}
}
