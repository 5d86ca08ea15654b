using System;

namespace SelriNia.Podium
{
    /// <summary>
    /// Analogue input of the longitudinal G accelerometer.
    /// </summary>
    public class LongitudinalG : Sample
    {
        public LongitudinalG(byte bits)
            : base(bits)
        {
        }

        public LongitudinalG(int bits)
            : base(bits)
        {
        }

        /// <summary>
        /// Gets the calibrated value of this instance.
        /// </summary>
        public float Value
        {
            // Calibration is read on every call, so changing Zero or Scale changes the value of
            // existing samples. Example: bits 140, Zero 128, Scale 0.02 give 12 × 0.02 = 0.24.
            get { return (m_bits - LongitudinalGInput.Zero) * LongitudinalGInput.Scale; }
        }

        /// <summary>
        /// Subtracts one sample from another.
        /// </summary>
        /// <returns>Result of subtraction.</returns>
        public static LongitudinalG operator -(LongitudinalG left, LongitudinalG right)
        {
            // Zero is added back so the result's Value equals left.Value − right.Value. Example:
            // bits 140 and 130 with Zero 128 give 138, which is 10 steps above zero.
            return new LongitudinalG(left.Bits - right.Bits + LongitudinalGInput.Zero);
        }

        /// <summary>
        /// Converts the value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>The string representation of the value of this instance.</returns>
        public override string ToString()
        {
            return string.Format("{0:0.00} {1}", Value, LongitudinalGInput.Units);
        }
    }
}
