/*
 * Represents one fuel-level sample as raw bits inherited from Sample and converts it to a reading
 * using FuelLevelInput's Zero offset and Scale. The arithmetic operators work on offsets from Zero
 * and then add Zero back. As a result, the Value of a result is the sum, difference or quotient of
 * the operands' Values.
 */
namespace SelriNia.Podium {
    using SelriNia.Podium;
    public class FuelLevel : Sample {
        public FuelLevel(byte bits) : 
                base(bits) {
        }
        public FuelLevel(int bits) : 
                base(bits) {
        }
        public float Value {
            get {
                // With Zero 20 and Scale 0.5, a raw 120 reads (120 - 20) * 0.5 = 50.
                return (this.m_bits - SelriNia.Podium.FuelLevelInput.Zero) * SelriNia.Podium.FuelLevelInput.Scale;
            }
        }
        
        public static SelriNia.Podium.FuelLevel operator -(SelriNia.Podium.FuelLevel left, SelriNia.Podium.FuelLevel right) {
            // For 120 minus 70 with Zero 20, the offsets give 100 - 50 = 50. That becomes 70 bits,
            // whose Value of 25 is 50 minus 25.
            int val = left.Bits - SelriNia.Podium.FuelLevelInput.Zero - (right.Bits - SelriNia.Podium.FuelLevelInput.Zero);
            val = SelriNia.Podium.FuelLevelInput.Zero + (int)val;
            SelriNia.Podium.FuelLevel result = new SelriNia.Podium.FuelLevel(val);
            return result;
        }
        
        public static SelriNia.Podium.FuelLevel operator +(SelriNia.Podium.FuelLevel left, SelriNia.Podium.FuelLevel right) {
            int val = left.Bits - SelriNia.Podium.FuelLevelInput.Zero + (right.Bits - SelriNia.Podium.FuelLevelInput.Zero);
            val = SelriNia.Podium.FuelLevelInput.Zero + (int)val;
            SelriNia.Podium.FuelLevel result = new SelriNia.Podium.FuelLevel(val);
            return result;
        }
        
        public static SelriNia.Podium.FuelLevel operator /(SelriNia.Podium.FuelLevel left, int right) {
            // Integer division truncates the offset: 101 bits with Zero 20, divided by 2, gives an
            // offset of 40, which is 60 bits.
            int val = (left.Bits - SelriNia.Podium.FuelLevelInput.Zero) / right;
            val = SelriNia.Podium.FuelLevelInput.Zero + (int)val;
            SelriNia.Podium.FuelLevel result = new SelriNia.Podium.FuelLevel(val);
            return result;
        }
        
        public override string ToString() {
            string level = string.Format("{0:0} {1}", this.Value, SelriNia.Podium.FuelLevelInput.Units);
            return level;
        }
    }
}
