namespace SelriNia.Podium
{
    /// <summary>
    /// Analogue input of water temperature sensor
    /// </summary>
    public class WaterTemperature : Sample
    {
        public WaterTemperature(byte bits)
            : base(bits)
        {
        }

        public WaterTemperature(int bits)
            : base(bits)
        {
        }

        /// <summary>
        /// Gets the calibrated value of this instance.
        /// </summary>
        public float Value
        {
            // Calculated on each read, so a later change to Zero or Scale alters existing samples.
            // Example: Zero 50, Scale 0.5, bits 90 gives 20.0.
            get { return (m_bits - WaterTemperatureInput.Zero) * WaterTemperatureInput.Scale; }
        }

        /// <summary>
        /// Subtracts one water temperature from another.
        /// </summary>
        /// <returns>Result of subtraction.</returns>
        public static WaterTemperature operator -(WaterTemperature left, WaterTemperature right)
        {
            // Works on offsets from Zero and adds Zero back so the result is again a raw reading.
            // Example: Zero 50, bits 90 minus 70 gives offset 20, stored as bits 70.
            int difference = (left.Bits - WaterTemperatureInput.Zero) - (right.Bits - WaterTemperatureInput.Zero);
            difference += WaterTemperatureInput.Zero;
            WaterTemperature result = new WaterTemperature(difference);
            return result;
        }

        /// <summary>
        /// Adds one water temperature to another.
        /// </summary>
        /// <returns>Result of addition.</returns>
        public static WaterTemperature operator +(WaterTemperature left, WaterTemperature right)
        {
            int total = (left.Bits - WaterTemperatureInput.Zero) + (right.Bits - WaterTemperatureInput.Zero);
            total += WaterTemperatureInput.Zero;
            WaterTemperature result = new WaterTemperature(total);
            return result;
        }

        /// <summary>
        /// Divides a water temperature by an integer.
        /// </summary>
        /// <param name="left">Water temperature.</param>
        /// <param name="right">Divisor.</param>
        /// <returns>The result of the division.</returns>
        public static WaterTemperature operator /(WaterTemperature left, int right)
        {
            // Integer division truncates toward zero, so an offset of -5 divided by 2 gives -2. A
            // divisor of 0 throws DivideByZeroException.
            int average = (left.Bits - WaterTemperatureInput.Zero) / right;
            average += WaterTemperatureInput.Zero;
            WaterTemperature result = new WaterTemperature(average);
            return result;
        }

        /// <summary>
        /// Converts the value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>The string representation of the value of this instance.</returns>
        public override string ToString()
        {
            // Always whole numbers whatever the Scale, so 23.6 shows as 24.
            string formatted = string.Format("{0:0} {1}",
                Value, WaterTemperatureInput.Units);
            return formatted;
        }
    }
}
