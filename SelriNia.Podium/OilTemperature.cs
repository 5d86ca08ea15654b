/*
 * Wraps one raw oil temperature reading held as bits by Sample and converts it to units with
 * OilTemperatureInput's Zero and Scale. The sum, difference and division operators act on offsets
 * from Zero and add Zero back, so each result is again a raw reading. ToString shows the value
 * rounded to a whole number, followed by the units.
 */
namespace SelriNia.Podium
{
#region OilTemperature
		
	public class OilTemperature : Sample
	{
		//
		// Constructors.
		//
		public OilTemperature(byte bits) : base(bits) {}
		public OilTemperature(int bits) : base(bits) {}
		
		//
		// Properties.
		//
		public float Value
		{
			get
			{
				//
				// Value in appropriate units.
				//
				return (float) (m_bits - OilTemperatureInput.Zero) * OilTemperatureInput.Scale;
			}
		}
		
		//
		// Operators.
		//
		public static OilTemperature operator-(OilTemperature left, OilTemperature right)
		{
			//
			// Difference.
			//
			int bits = left.Bits - OilTemperatureInput.Zero - (right.Bits - OilTemperatureInput.Zero);
			bits += OilTemperatureInput.Zero;
			OilTemperature result = new OilTemperature(bits);
			return result;
		}
		
		public static OilTemperature operator+(OilTemperature left, OilTemperature right)
		{
			//
			// Sum.
			//
			int bits = left.Bits - OilTemperatureInput.Zero + (right.Bits - OilTemperatureInput.Zero);
			// For example, with Zero 10, left 40 and right 25, the offsets 30 and 15 sum to 45,
			// and adding Zero gives 55 bits.
			bits += OilTemperatureInput.Zero;
			OilTemperature result = new OilTemperature(bits);
			return result;
		}
		
		public static OilTemperature operator/(OilTemperature left, int right)
		{
			//
			// Integer division.
			//
			int bits = (left.Bits - OilTemperatureInput.Zero) / right;
			// Integer division truncates the offset toward zero, so an offset of -7 divided by 2
			// gives -3 before Zero is added back.
			bits += OilTemperatureInput.Zero;
			OilTemperature result = new OilTemperature(bits);
			return result;
		}
		
		public override string ToString()
		{
			string value = string.Format("{0:0} {1}", Value, OilTemperatureInput.Units);
			return value;
		}
	}
#endregion
}
