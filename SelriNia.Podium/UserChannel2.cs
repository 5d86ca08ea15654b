using System;

namespace SelriNia.Podium
{
    /// <summary>
    /// Analogue input of user channel 2.
    /// </summary>
    public class UserChannel2 : Sample
    {
        public UserChannel2(byte bits)
            : base(bits)
        {
        }

        public UserChannel2(int bits)
            : base(bits)
        {
        }

        /// <summary>
        /// Gets the calibrated value of this instance.
        /// </summary>
        public float Value
        {
            // Calculated on each read, so a later change to Zero or Scale alters existing samples.
            // Example: Zero 128, Scale 0.5, bits 138 gives 5.0.
            get { return (m_bits - UserChannel2Input.Zero) * UserChannel2Input.Scale; }
        }

        /// <summary>
        /// Subtracts one sample from another.
        /// </summary>
        /// <returns>Result of subtraction.</returns>
        public static UserChannel2 operator -(UserChannel2 left, UserChannel2 right)
        {
            // Works on offsets from Zero and adds Zero back so the result is again a raw reading.
            // Example: Zero 100, bits 130 minus 110 gives offset 20, stored as bits 120.
            int difference = (left.Bits - UserChannel2Input.Zero) - (right.Bits - UserChannel2Input.Zero);
            difference += UserChannel2Input.Zero;
            UserChannel2 result = new UserChannel2(difference);
            return result;
        }

        /// <summary>
        /// Adds one sample to another.
        /// </summary>
        /// <returns>Result of addition.</returns>
        public static UserChannel2 operator +(UserChannel2 left, UserChannel2 right)
        {
            int total = (left.Bits - UserChannel2Input.Zero) + (right.Bits - UserChannel2Input.Zero);
            total += UserChannel2Input.Zero;
            UserChannel2 result = new UserChannel2(total);
            return result;
        }

        /// <summary>
        /// Divides a sample by an integer.
        /// </summary>
        /// <param name="left">Sample.</param>
        /// <param name="right">Divisor.</param>
        /// <returns>The result of the division.</returns>
        public static UserChannel2 operator /(UserChannel2 left, int right)
        {
            // Integer division truncates toward zero, so an offset of -5 divided by 2 gives -2. A
            // divisor of 0 throws DivideByZeroException.
            int average = (left.Bits - UserChannel2Input.Zero) / right;
            average += UserChannel2Input.Zero;
            UserChannel2 result = new UserChannel2(average);
            return result;
        }

        /// <summary>
        /// Converts the value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>The string representation of the value of this instance.</returns>
        public override string ToString()
        {
            string formatted;
            // Decimal places follow the calibration step: two below 0.1 in magnitude, one below
            // 1.0 (including any negative Scale), none otherwise.
            if (Math.Abs(UserChannel2Input.Scale) < 0.1f)
            {
                formatted = string.Format("{0:0.00} {1}",
                Value, UserChannel2Input.Units);
            }
            else if (UserChannel2Input.Scale < 1.0f)
            {
                formatted = string.Format("{0:0.0} {1}",
                Value, UserChannel2Input.Units);
            }
            else
            {
                formatted = string.Format("{0:0} {1}",
                Value, UserChannel2Input.Units);
            }
            return formatted;
        }
    }
}
