/*
 * Maps a byte index onto a fixed list of bar graph range labels and clamps the index to that list.
 */
using System;

namespace SelriNia.Podium
{
	public class RCA40BarGraphRange
	{
		#region private data
		byte m_index=0;

		static private string[] m_values={"0.5","1.0","2.0","4.0","8.0","16.0","32.0"};

		
		#endregion
	
		#region constructors
		public RCA40BarGraphRange(byte index)
		{

			// clamp index to the range of the value list
			if(index<0){index=0;}
			// Indexes above the end are clamped to the last entry: 10 becomes 6, which gives
			// "32.0".
			if(index>m_values.Length-1){index=(byte)(m_values.Length-1);}
			m_index=index;

		}
		#endregion

		#region public properties
		public byte Index{get{return m_index;}}
		#endregion

		#region public methods
		public static string[] BarGraphRangeOptions()
		{
			// Returns the shared static array itself, so any change a caller makes to it affects
			// every instance.
			return m_values;
		}

		#endregion

		#region overridden methods
		public override string ToString()
		{
			string str=m_values[m_index];
			return str;
		}
		#endregion
	}
}
