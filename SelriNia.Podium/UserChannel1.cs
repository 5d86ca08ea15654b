using System;

namespace SelriNia.Podium
{
    /// <summary>
    /// Analogue input of user channel 1.
    /// </summary>
    public class UserChannel1 : Sample
    {
        public UserChannel1(byte bits)
            : base(bits)
        {
        }

        public UserChannel1(int bits)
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
            get { return (m_bits - UserChannel1Input.Zero) * UserChannel1Input.Scale; }
        }

        /// <summary>
        /// Subtracts one sample from another.
        /// </summary>
        /// <returns>Result of subtraction.</returns>
        public static UserChannel1 operator -(UserChannel1 left, UserChannel1 right)
        {
            // Works on offsets from Zero and adds Zero back so the result is again a raw reading.
            // Example: Zero 100, bits 130 minus 110 gives offset 20, stored as bits 120.
            int difference = (left.Bits - UserChannel1Input.Zero) - (right.Bits - UserChannel1Input.Zero);
            difference += UserChannel1Input.Zero;
            UserChannel1 result = new UserChannel1(difference);
            return result;
        }

        /// <summary>
        /// Adds one sample to another.
        /// </summary>
        /// <returns>Result of addition.</returns>
        public static UserChannel1 operator +(UserChannel1 left, UserChannel1 right)
        {
            int total = (left.Bits - UserChannel1Input.Zero) + (right.Bits - UserChannel1Input.Zero);
            total += UserChannel1Input.Zero;
            UserChannel1 result = new UserChannel1(total);
            return result;
        }

        /// <summary>
        /// Divides a sample by an integer.
        /// </summary>
        /// <param name="left">Sample.</param>
        /// <param name="right">Divisor.</param>
        /// <returns>The result of the division.</returns>
        public static UserChannel1 operator /(UserChannel1 left, int right)
        {
            // Integer division truncates toward zero, so an offset of -5 divided by 2 gives -2. A
            // divisor of 0 throws DivideByZeroException.
            int average = (left.Bits - UserChannel1Input.Zero) / right;
            average += UserChannel1Input.Zero;
            UserChannel1 result = new UserChannel1(average);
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
            if (Math.Abs(UserChannel1Input.Scale) < 0.1f)
            {
                formatted = string.Format("{0:0.00} {1}",
                Value, UserChannel1Input.Units);
            }
            else if (UserChannel1Input.Scale < 1.0f)
            {
                formatted = string.Format("{0:0.0} {1}",
                Value, UserChannel1Input.Units);
            }
            else
            {
                formatted = string.Format("{0:0} {1}",
                Value, UserChannel1Input.Units);
            }
            return formatted;
        }
    }
}
