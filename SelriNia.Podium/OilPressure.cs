/*
 * Wraps one raw oil pressure reading, stored by Sample as bits, and converts it to units using
 * OilPressureInput's Zero and Scale. The arithmetic operators work on offsets from Zero and add
 * Zero back, so each result stays in the raw encoding. ToString rounds the value to a whole number
 * and appends the unit text.
 */
namespace SelriNia.Podium
{
#region OilPressure
		
	public class OilPressure : Sample
	{
		//
		// Constructors.
		//
		public OilPressure(byte bits) : base(bits) {}
		public OilPressure(int bits) : base(bits) {}
		
		//
		// Properties.
		//
		public float Value
		{
			// Value is (bits − Zero) × Scale. For example, bits 120, Zero 20 and Scale 0.5 give
			// 50.
			get
			{
				//
				// Value in appropriate units.
				//
				return (float) (m_bits - OilPressureInput.Zero) * OilPressureInput.Scale;
			}
		}
		
		//
		// Operators.
		//
		public static OilPressure operator-(OilPressure left, OilPressure right)
		{
			//
			// Difference.
			//
			int bits = left.Bits - OilPressureInput.Zero - (right.Bits - OilPressureInput.Zero);
			// For example, with Zero 20, left 70 and right 50, the offsets are 50 and 30, their
			// difference is 20, and 20 + 20 gives 40 bits, whose Value equals left's minus
			// right's.
			bits += OilPressureInput.Zero;
			OilPressure result = new OilPressure(bits);
			return result;
		}
		
		public static OilPressure operator+(OilPressure left, OilPressure right)
		{
			//
			// Sum.
			//
			int bits = left.Bits - OilPressureInput.Zero + (right.Bits - OilPressureInput.Zero);
			bits += OilPressureInput.Zero;
			OilPressure result = new OilPressure(bits);
			return result;
		}
		
		public static OilPressure operator/(OilPressure left, int right)
		{
			//
			// Integer division.
			//
			int bits = (left.Bits - OilPressureInput.Zero) / right;
			// Integer division truncates the offset toward zero, so an offset of 7 divided by 2
			// gives 3 before Zero is added back.
			bits += OilPressureInput.Zero;
			OilPressure result = new OilPressure(bits);
			return result;
		}
		
		public override string ToString()
		{
			string value = string.Format("{0:0} {1}", Value, OilPressureInput.Units);
			return value;
		}
	}
#endregion
}
