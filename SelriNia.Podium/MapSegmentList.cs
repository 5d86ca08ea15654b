using System;
using System.Collections;

namespace SelriNia.Podium
{
	/// <summary>
	/// The user defined segments of a circuit map.
	/// </summary>
	public class MapSegmentList : ArrayList
	{
		/// <summary>
		/// Adds the real segments of map.dat's slots (empty slots are null or zero length).
		/// </summary>
		public void AddRange(MapSegment[] segments)
		{
			if (segments == null)
				return;

			foreach (MapSegment segment in segments)
			{
				// Null slots and zero-length segments are skipped. Duplicates are added as given.
				if (segment != null && segment.Start != segment.End)
					Add(segment);
			}
		}
	}
}
