/*
 * Wraps a raw analogue count as a battery voltage reading. The count is converted to a display
 * value by subtracting BatteryVoltageInput.Zero and multiplying by BatteryVoltageInput.Scale. The
 * arithmetic operators work on the offset-free counts and then add Zero back, so each result stays
 * in the same raw encoding as its inputs.
 */
using System;

namespace SelriNia.Podium
{
    public class BatteryVoltage : Sample
    {
        #region Constructor, Destructor
        public BatteryVoltage(
            byte bits)
            : base(bits) { }

        public BatteryVoltage(
            int bits)
            : base(bits) { }
        #endregion

        public float Value
        {
            get
            {
                // With Zero 10 and Scale 0.1, a count of 130 gives (130 - 10) * 0.1 = 12.0; a
                // count below Zero gives a negative value.
                return (float)1.0 * (this.m_bits - BatteryVoltageInput.Zero) * BatteryVoltageInput.Scale;
            }
        }

        public static BatteryVoltage operator -(
            BatteryVoltage left,
            BatteryVoltage right)
        {
            // Both offsets are removed before subtracting and Zero is added back once. With Zero
            // 10, counts 130 and 50 give (120 - 40) + 10 = 90, whose Value is the difference 80 *
            // Scale.
            int bits = (left.Bits - BatteryVoltageInput.Zero) - (right.Bits - BatteryVoltageInput.Zero);
            bits += BatteryVoltageInput.Zero;
            BatteryVoltage value = new BatteryVoltage(bits);
            return value;
        }

        public static BatteryVoltage operator +(
            BatteryVoltage left,
            BatteryVoltage right)
        {
            // Adding the raw counts directly would include Zero twice. With Zero 10, counts 130
            // and 50 give (120 + 40) + 10 = 170.
            int bits = (left.Bits - BatteryVoltageInput.Zero) + (right.Bits - BatteryVoltageInput.Zero);
            bits += BatteryVoltageInput.Zero;
            BatteryVoltage value = new BatteryVoltage(bits);
            return value;
        }

        public static BatteryVoltage operator /(
            BatteryVoltage left,
            int right)
        {
            // Integer division truncates toward zero, so offset 125 divided by 2 gives 62. A
            // divisor of zero throws DivideByZeroException.
            int bits = (left.Bits - BatteryVoltageInput.Zero) / right;
            bits += BatteryVoltageInput.Zero;
            BatteryVoltage value = new BatteryVoltage(bits);
            return value;
        }

        public override string ToString()
        {
            // Shows one decimal place followed by the configured units, for example "12.0"
            // followed by the Units string.
            string result = String.Format("{0:0.0} {1}", this.Value, BatteryVoltageInput.Units);
            return result;
        }
    }
}
