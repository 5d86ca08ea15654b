using System;

namespace SelriNia.Podium
{
    /// <summary>
    /// Analogue input of the lateral G accelerometer.
    /// </summary>
    public class LateralG : Sample
    {
        public LateralG(byte bits)
            : base(bits)
        {
        }

        public LateralG(int bits)
            : base(bits)
        {
        }

        /// <summary>
        /// Gets the calibrated value of this instance.
        /// </summary>
        public float Value
        {
            // Bits equal to LateralGInput.Zero give 0.
            get { return (m_bits - LateralGInput.Zero) * LateralGInput.Scale; }
        }

        /// <summary>
        /// Subtracts one sample from another.
        /// </summary>
        /// <returns>Result of subtraction.</returns>
        public static LateralG operator -(LateralG left, LateralG right)
        {
            // Zero is added back so Value of the result is (left - right) * Scale, the difference
            // of the two values.
            return new LateralG(left.Bits - right.Bits + LateralGInput.Zero);
        }

        /// <summary>
        /// Converts the value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>The string representation of the value of this instance.</returns>
        public override string ToString()
        {
            // Two decimals, then the units, e.g. "0.85" followed by LateralGInput.Units.
            return string.Format("{0:0.00} {1}", Value, LateralGInput.Units);
        }
    }
}
