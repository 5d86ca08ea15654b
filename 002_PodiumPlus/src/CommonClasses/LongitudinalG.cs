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

        /// <summary>
        /// Gets the calibrated value of this instance.
        /// </summary>
        public float Value
        {
            get { return (m_bits - LongitudinalGInput.Zero) * LongitudinalGInput.Scale; }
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
