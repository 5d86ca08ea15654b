/*
 * Holds a start and end distance along the circuit, shown in metres, and orders segments by start.
 */
using System;

namespace SelriNia.Podium {
	[Serializable()]
	public class MapSegment : IComparable {
		private float m_start = 0.0f;
		private float m_end = 0.0f;

		public MapSegment(float start, float end) {
			m_start = start;
			m_end = end;
		}

		public float Start {
			get { return m_start; }
			set { m_start = value; }
		}

		public float End {
			get { return m_end; }
			set { m_end = value; }
		}


		/// <summary>
		/// Null sorts before any segment, and any other runtime type, subclasses included, throws.
		/// End is ignored, so equal starts compare as 0.
		/// </summary>
		public int CompareTo(object obj) {
			if (obj == null) 
				return 1;
			if (!(this.GetType() == obj.GetType())) 
				throw new ArgumentException("Invalid comparison");
			MapSegment other = (MapSegment)obj;
			return this.Start.CompareTo(other.Start);
		}

		public override string ToString() {
			// The 0 format rounds to a whole number, so 12.6 shows as 13.
			string message = string.Format("Start: {0:0} m, End: {1:0} m", Start, End);
			return message;
		}
	}
}
