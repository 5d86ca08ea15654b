using System;

namespace SelriNia.Podium
{
    /// <summary>
    /// Difference between two lap times.
    /// </summary>
    public class TimeDifference
    {
        // Time in seconds.
        private float m_difference;
        
        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <remarks>
        /// These will be converted to seconds before the difference is calculated.
        /// </remarks>
        /// <param name="left">First lap time.</param>
        /// <param name="right">Second lap time.</param>
        public TimeDifference(LapTime left, LapTime right)
        {
            // A null lap time counts as zero seconds. A left time of 62.50 against a null right
            // gives 62.50.
            float t1 = (left != null) ? left.Seconds : 0;
            float t2 = (right != null) ? right.Seconds : 0;
            // Positive when left is the longer time: 61.20 minus 60.00 gives +1.20.
            m_difference = t1 - t2;
        }

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="left">First time in seconds.</param>
        /// <param name="right">Second time in seconds.</param>
        public TimeDifference(float left, float right)
        {
            m_difference = left - right;
        }

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="difference">Difference between two lap times</param>
        public TimeDifference(float difference)
        {
            m_difference = difference;
        }

        /// <summary>
        /// Value in seconds.
        /// </summary>
        public float Value
        {
            get { return m_difference; }
        }

        /// <summary>
        /// Determines if two objects are equal in terms of their values or references.
        /// </summary>
        /// <param name="left">First time to compare.</param>
        /// <param name="right">Second time to compare.</param>
        /// <returns>True if equal, else false.</returns>
        public static bool operator ==(TimeDifference left, TimeDifference right)
        {
            // The casts to object keep the null checks from calling this operator again. Two nulls
            // are equal, and null against an instance is not.
            if ((object)left == null) return (object)right == null;
            return left.Equals(right);
        }

        /// <summary>
        /// Determines if two objects are not equal in terms of their values or references.
        /// </summary>
        /// <param name="left">First time to compare.</param>
        /// <param name="right">Second time to compare.</param>
        /// <returns>True if not equal, else false.</returns>
        public static bool operator !=(TimeDifference left, TimeDifference right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Determines if the specified object is equal to an object of this class.
        /// </summary>
        /// <param name="other">The specified object to check.</param>
        /// <returns>True if equal, else false.</returns>
        public override bool Equals(object other)
        {
            bool isEqual = false;
            if (other != null)
            {
                if ((object)this == other)
                {
                    isEqual = true;
                }
                else if(other is TimeDifference)
                {
                    TimeDifference difference = (TimeDifference)other;
                    // This is exact float equality, so values reached by different arithmetic can
                    // differ in the last bits and compare unequal.
                    isEqual = this.Value == difference.Value;
                }
            }
            return isEqual;
        }

        /// <summary>
        /// Returns the hash code for this object.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // Equal values format to the same string, so equal objects share a hash. The hash also
            // changes if TimeDifferenceInput.Units changes.
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Subtracts one TimeDifference from another.
        /// </summary>
        /// <param name="left">First TimeDifference.</param>
        /// <param name="right">Second TimeDifference.</param>
        /// <returns>Result of the subtraction.</returns>
        public static TimeDifference operator -(TimeDifference left, TimeDifference right)
        {
            // Both operands must be non-null; the arithmetic and comparison operators dereference
            // them directly.
            TimeDifference result = new TimeDifference(left.Value - right.Value);
            return result;
        }

        /// <summary>
        /// Adds two TimeDifferences.
        /// </summary>
        /// <param name="left">First TimeDifference.</param>
        /// <param name="right">Second TimeDifference.</param>
        /// <returns>Result of the addition.</returns>
        public static TimeDifference operator +(TimeDifference left, TimeDifference right)
        {
            TimeDifference result = new TimeDifference(left.Value + right.Value);
            return result;
        }

        /// <summary>
        /// Divides a TimeDifference by an integer.
        /// </summary>
        /// <param name="left">TimeDifference.</param>
        /// <param name="right">Divisor.</param>
        /// <returns>The result of the division.</returns>
        public static TimeDifference operator /(TimeDifference left, int right)
        {
            // The division is done in float, so a divisor of zero gives infinity or NaN rather
            // than an exception.
            TimeDifference result = new TimeDifference(left.Value / right);
            return result;
        }

        /// <summary>
        /// Determine if one value is greater than another.
        /// </summary>
        /// <param name="left">First value.</param>
        /// <param name="right">Second value.</param>
        /// <returns>True if first value is greater than second.</returns>
        public static bool operator >(TimeDifference left, TimeDifference right)
        {
            return left.Value > right.Value;
        }

        /// <summary>
        /// Determine if one value is greater than or equal to another.
        /// </summary>
        /// <param name="left">First value.</param>
        /// <param name="right">Second value.</param>
        /// <returns>True if first value is greater than or equal to second.</returns>
        public static bool operator >=(TimeDifference left, TimeDifference right)
        {
            return left.Value >= right.Value;
        }

        /// <summary>
        /// Determine if one value is less than another.
        /// </summary>
        /// <param name="left">First value.</param>
        /// <param name="right">Second value.</param>
        /// <returns>True if first value is less than second.</returns>
        public static bool operator <(TimeDifference left, TimeDifference right)
        {
            return left.Value < right.Value;
        }

        /// <summary>
        /// Determine if one value is less than or equal to another.
        /// </summary>
        /// <param name="left">First value.</param>
        /// <param name="right">Second value.</param>
        /// <returns>True if first value is less than or equal to second.</returns>
        public static bool operator <=(TimeDifference left, TimeDifference right)
        {
            return left.Value <= right.Value;
        }

        /// <summary>
        /// Determines if the given value is zero.
        /// </summary>
        /// <param name="difference">Value to check.</param>
        /// <returns>True if value is zero, else false.</returns>
        public static bool operator false(TimeDifference difference)
        {
            // Used when an instance appears in a condition. NaN is not zero, so it tests as true.
            return difference.Value == 0;
        }

        /// <summary>
        /// Determines if the given value is not zero.
        /// </summary>
        /// <param name="difference">Value to check.</param>
        /// <returns>True if value is not zero, else false.</returns>
        public static bool operator true(TimeDifference difference)
        {
            return difference.Value != 0;
        }

        /// <summary>
        /// Converts the value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>The string representation of the value of this instance.</returns>
        public override string ToString()
        {
            // Two decimals, with a sign added only for positive values: 1.234 gives "+1.23" and
            // -0.5 gives "-0.50". A value of 0.004 shows as "+0.00".
            string formatted = string.Format("{0:0.00} {1}",
                Value, TimeDifferenceInput.Units);
            if (Value > 0) formatted = "+" + formatted;
            return formatted;
        }
    }
}
