using System;

namespace SelriNia.Podium
{
    /// <summary>
    /// Represents a wheel speed sample,
    /// </summary>
    public class WheelSpeed
    {
        /// <summary>
        /// Stores a raw tick count. The speed is worked out on each read, and a larger count means
        /// a slower wheel.
        /// </summary>
        const float METRES_PER_SECOND_TO_KMH = 3.6f;
        const float METRES_PER_SECOND_TO_MPH = 2.236932f;
        const float TICK_PERIOD = 8E-6f; // 8 uS tick rate from QuadLogic

        private int m_ticks;
        private int m_circumference;
        private int m_magnets;
        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="ticks">Number of ticks equals wheel speed in Quad Logic.</param>
        public WheelSpeed(int ticks)
        {
            m_ticks = ticks;
            // Circumference and magnet count are captured here. OneTurn and Units are read again
            // each time a speed is computed.
            GetCalibrationFactors();
        }

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="ticks_h">MSB of number of ticks equals wheel speed in Quad Logic.</param>
        /// <param name="ticks_l">LSB of number of ticks equals wheel speed in Quad Logic.</param>
        public WheelSpeed(byte ticks_h, byte ticks_l)
        {
            // The high byte comes first: ticks_h 1 and ticks_l 44 give 300 ticks.
            m_ticks = ticks_h * 256 + ticks_l;
            GetCalibrationFactors();
        }

        private void GetCalibrationFactors()
        {
            m_circumference = WheelSpeedInput.Circumference;
            m_magnets = WheelSpeedInput.Magnets;
        }

        /// <summary>
        /// Number of ticks measured equals wheel speed in Quad Logic.
        /// </summary>
        public int Ticks
        {
            get { return m_ticks; }
        }

        /// <summary>
        /// Speed in metres per second.
        /// </summary>
        public float MetresPerSecond
        {
            get
            {
                float distance;
                if (WheelSpeedInput.OneTurn)
                {
                    // With circumference 180 and OneTurn set, the distance per measured period is
                    // 1.80 m. Otherwise, with 8 magnets it is 180 * 4 / 8 / 100 = 0.90 m.
                    distance = m_circumference / 100f;
                }
                else
                {
                    // A magnet count of zero gives an infinite distance here rather than an
                    // exception.
                    distance = m_circumference * 4.0f / m_magnets / 100f;
                }
                // 4500 ticks * 8E-6 s = 0.036 s. With 1.80 m that is 50 m/s, which is 180 km/h.
                float time = m_ticks * TICK_PERIOD;
                // Zero ticks is treated as one tick to avoid dividing by zero, so it reports the
                // highest speed, not zero.
                if (time == 0)
                {
                    time = TICK_PERIOD;
                }
                float speed = distance / time;
                return speed;
            }
        }

        /// <summary>
        /// Speed in kmh or mph.
        /// </summary>
        public float Speed
        {
            get
            {
                float speed = MetresPerSecond;
                // Any Units value other than exactly "mph" is treated as km/h.
                if (WheelSpeedInput.Units == "mph")
                {
                    speed *= METRES_PER_SECOND_TO_MPH;
                }
                else
                {
                    speed *= METRES_PER_SECOND_TO_KMH;
                }
                return speed;
            }
        }

        /// <summary>
        /// Determines if two WheelSpeeds are equal in terms of their values or references.
        /// </summary>
        /// <param name="left">First WheelSpeed to compare.</param>
        /// <param name="right">Second WheelSpeed to compare.</param>
        /// <returns>True if equal, else false.</returns>
        public static bool operator ==(WheelSpeed left, WheelSpeed right)
        {
            if ((object)left == null) return (object)right == null;
            return left.Equals(right);
        }

        /// <summary>
        /// Determines if two WheelSpeed are not equal in terms of their values or references.
        /// </summary>
        /// <param name="left">First WheelSpeed to compare.</param>
        /// <param name="right">Second WheelSpeed to compare.</param>
        /// <returns>True if not equal, else false.</returns>
        public static bool operator !=(WheelSpeed left, WheelSpeed right)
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
                else if (other is WheelSpeed)
                {
                    WheelSpeed speed = (WheelSpeed)other;
                    // Equality compares raw ticks only; calibration is not compared.
                    isEqual = this.Ticks == speed.Ticks;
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
            // The hash follows the formatted speed, so it depends on the current calibration and
            // units.
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Subtracts one set of ticks from another.
        /// </summary>
        /// <returns>Result of subtraction.</returns>
        public static WheelSpeed operator -(WheelSpeed left, WheelSpeed right)
        {
            // Equal ticks would give a zero speed difference and divide by zero in
            // GetTicksFromSpeed. int.MaxValue ticks stands for the slowest speed instead.
            WheelSpeed result = new WheelSpeed(int.MaxValue);
            if (left.Ticks != right.Ticks)
            {
                // If left is slower, the difference is negative and so are the resulting ticks.
                float speed = left.MetresPerSecond - right.MetresPerSecond;
                result = new WheelSpeed(GetTicksFromSpeed(speed));
            }
            return result;
        }

        /// <summary>
        /// Adds one set of ticks to another.
        /// </summary>
        /// <returns>Result of addition.</returns>
        public static WheelSpeed operator +(WheelSpeed left, WheelSpeed right)
        {
            // Speeds are added rather than ticks, because ticks are inversely proportional to
            // speed. 50 + 50 m/s gives 100 m/s, which halves 4500 ticks to 2250.
            float speed = left.MetresPerSecond + right.MetresPerSecond;
            WheelSpeed result = new WheelSpeed(GetTicksFromSpeed(speed));
            return result;
        }

        /// <summary>
        /// Divides a set of ticks by an integer.
        /// </summary>
        /// <param name="left">Set of ticks.</param>
        /// <param name="right">Divisor.</param>
        /// <returns>The result of the division.</returns>
        public static WheelSpeed operator /(WheelSpeed left, int right)
        {
            // Dividing the speed by n multiplies the ticks by n: 50 m/s / 2 turns 4500 ticks into
            // 9000.
            float speed = left.MetresPerSecond / right;
            WheelSpeed result = new WheelSpeed(GetTicksFromSpeed(speed));
            return result;
        }

        private static int GetTicksFromSpeed(float speed)
        {
            // This must match the distance formula in MetresPerSecond for ticks to convert back to
            // the same speed. Unlike that property, it reads the calibration live.
            float distance = WheelSpeedInput.OneTurn
                ? WheelSpeedInput.Circumference / 100f
                : WheelSpeedInput.Circumference * 4.0f / WheelSpeedInput.Magnets / 100f;
            float time = distance / speed;
            // The cast truncates toward zero, so a round trip through speed can lose up to one
            // tick.
            int ticks = (int)(time / TICK_PERIOD);
            return ticks;
        }

        /// <summary>
        /// Determine if one speed is faster than another.
        /// </summary>
        /// <returns>True if first speed is faster than the second.</returns>
        public static bool operator >(WheelSpeed left, WheelSpeed right)
        {
            // The comparison uses the converted speed; the raw ticks order the other way round.
            return left.Speed > right.Speed;
        }

        /// <summary>
        /// Determine if one speed is faster than or equal to another.
        /// </summary>
        /// <returns>True if first speed is faster than or equal to the second.</returns>
        public static bool operator >=(WheelSpeed left, WheelSpeed right)
        {
            return left.Speed >= right.Speed;
        }

        /// <summary>
        /// Determine if one speed is slower than another.
        /// </summary>
        /// <returns>True if first speed is slower than the second.</returns>
        public static bool operator <(WheelSpeed left, WheelSpeed right)
        {
            return left.Speed < right.Speed;
        }

        /// <summary>
        /// Determine if one speed is slower than or equal to another.
        /// </summary>
        /// <returns>True if first speed is slower than or equal to the second.</returns>
        public static bool operator <=(WheelSpeed left, WheelSpeed right)
        {
            return left.Speed <= right.Speed;
        }

        /// <summary>
        /// Determines if the given number of ticks is zero.
        /// </summary>
        /// <param name="speed">Value to check.</param>
        /// <returns>True if value is zero, else false.</returns>
        public static bool operator false(WheelSpeed speed)
        {
            // This tests the raw count: zero ticks is false, even though MetresPerSecond treats it
            // as one tick.
            return speed.Ticks == 0;
        }

        /// <summary>
        /// Determines if the given number of ticks is not zero.
        /// </summary>
        /// <param name="speed">Value to check.</param>
        /// <returns>True if value is not zero, else false.</returns>
        public static bool operator true(WheelSpeed speed)
        {
            return speed.Ticks != 0;
        }

        /// <summary>
        /// Converts the value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>The string representation of the value of this instance.</returns>
        public override string ToString()
        {
            string formatted = string.Format("{0:0.0} {1}",
                Speed, WheelSpeedInput.Units);
            return formatted;
        }
    }
}
