using System;

using SelriNia.Circuit;

namespace SelriNia.Podium {
	/// <summary>
	/// Named segment on a report. Contains name and limits of segment and
	/// references to data from both current and reference laps.
	/// </summary>
	/// 
	public class ReportSegment : IComparable {

		private string			m_name;
		/// <summary>
		/// Start and end limits, used for ordering and for slicing each lap's data.
		/// </summary>
		private MapSegment		m_segment;
		private SegmentDetails	m_currentlap;
		private SegmentDetails	m_referencelap;

		/// <summary>
		/// Constructs a named segment for a report. Start and end points of
		/// segment are relative points (0.0000-1.0000) or distances in metres, 
		/// depeding on CircuitSettings.
		/// </summary>
		/// 
		/// <param name="name">Name of segment.</param>
		/// <param name="start">Start of segment.</param>
		/// <param name="end">End of segment.</param>
		/// 
		public ReportSegment(string name, float start, float end) {
			m_name = name;
			m_segment = new MapSegment(start, end);
		}

		/// <summary>
		/// Gets or sets the name of the segment.
		/// </summary>
		/// 
		public string Name {
			get { return m_name; } 
			set { m_name = value; }
		}

		/// <summary>
		/// Gets or sets the limits of the report segment.
		/// </summary>
		/// 
		public MapSegment Segment {
			get { return m_segment; }
			set { m_segment = value; }
		}

		/// <summary>
		/// Sets the <c>LapData</c> to be used to calculate report values
		/// for this segment. If <c>Segment.Start</c> and <c>.End</c>
		/// are both zero then data point is assumed to cover whole 
		/// <c>LapData</c>.
		/// </summary>
		/// 
		public LapData CurrentLapData {
			// The details are computed at assignment time. Changing Segment later does not update
			// them, so assign the lap data again.
			set {
				if (value != null) {
					// Start and end both zero mean the whole lap, taken from the lap's minimum and
					// maximum distance truncated to int.
					if (Segment.Start == 0 && Segment.End == 0) { 
						m_currentlap = new SegmentDetails(
							value,
							(int) (value.LapDistance.Minimum.Distance),
							(int) (value.LapDistance.Maximum.Distance)
							);
					}
					else {
						m_currentlap = new SegmentDetails(
							value, 
							Segment.Start, 
							Segment.End
							);
					}
				}
				else {
					// Assigning null clears the current-lap details.
					m_currentlap = null;
				}
			}
		}

		/// 
		/// Adds reference lap data; Calculate reporting datapoints. If
		/// start and end are both zero then datapoint is taken to be
		/// whole lap.
		/// 
		/// Set lap data.
		public LapData ReferenceLapData {
			set {
				if (value != null) {
					if (Segment.Start == 0 && Segment.End == 0) { 
						m_referencelap = new SegmentDetails(
							value,
							(int) (value.LapDistance.Minimum.Distance),
							(int) (value.LapDistance.Maximum.Distance)
							);
					}
					else {
						m_referencelap = new SegmentDetails(
							value, 
							Segment.Start, 
							Segment.End
							);
					}
				}
				else {
					// Assigning null clears the reference-lap details.
					m_referencelap = null;
				}
			}
		}

		/// <summary>
		/// Gets the details of this <c>ReportSegment</c> in terms of the current lap data.
		/// </summary>
		/// 
		public SegmentDetails CurrentLap {
			get { return m_currentlap; }
		}

		/// <summary>
		/// Gets the details of this <c>ReportSegment</c> in terms of the reference lap data.
		/// </summary>
		/// 
		public SegmentDetails ReferenceLap {
			get { return m_referencelap; }
		}

		/// <summary>
		/// Compares this instance with a specified object by segment limits.
		/// </summary>
		/// 
		/// <param name="obj">Object to compare this instance with.</param>
		/// 
		/// <returns>The relative order of this instance and the specified object.</returns>
		/// 
		public int CompareTo(object obj) {
			int compare;

			// Any segment sorts after null.
			if (obj == null) {
				compare = 1;
			}
			else if (obj.GetType() != this.GetType()) {
				// Only the exact same runtime type is accepted; a subclass instance also throws.
				throw new ArgumentException("Invalid comparison");
			}
			else {
				ReportSegment test = (ReportSegment) obj;
				// Ordering is entirely that of the MapSegment limits.
				compare = this.Segment.CompareTo(test.Segment);
			}

			return compare;
		}

		/// <summary>
		/// Returns name of segment and data related to each lap.
		/// </summary>
		/// 
		/// <returns>Name of segment and data related to each lap.</returns>
		/// 
		public override string ToString() {
			string text = "Segment: " + this.Name;
			text += this.Segment.ToString();
			// Both current and reference lap data must have been assigned first; an unassigned lap
			// leaves its details null.
			text += "Current lap: \n" + this.CurrentLap.ToString();
			text += "Reference lap: \n" + this.ReferenceLap.ToString();

			return text;
		}
	}
}
