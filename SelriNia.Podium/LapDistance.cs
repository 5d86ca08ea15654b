/*
 * Immutable distance value stored as a float, with value equality, arithmetic, ordering and truth
 * operators. It is built from a sample index times a sample distance, either the global
 * WheelSpeedInput.SampleDistance or a given one, or from a raw distance. ToString formats whole
 * metres, and hashing is based on that text.
 */
using System;
namespace SelriNia.Podium
{
	public class LapDistance
	{
        private float m_value;

        #region Constructors
        public LapDistance(int index)
        {
            // E.g. index 3 with a SampleDistance of 0.5 gives 1.5.
            m_value = ((float)index * WheelSpeedInput.SampleDistance);
        }

        public LapDistance(int index, float sampledistance)
        {
            m_value = ((float)index * sampledistance);
        }

        public LapDistance(float distance)
        {
            m_value = distance;
        }
        #endregion

        #region Properties
        public float Distance
        {
            get { return m_value; }
        }
        #endregion

        #region Object Overrides
        public static bool operator ==(LapDistance left, LapDistance right)
        {
            // Two nulls are equal; a null left operand against a non-null one is not, and a
            // non-null left falls to Equals, which is false for null.
            if ((object)left == null) return ((object)right == null);
            return left.Equals(right);
        }

        public static bool operator !=(LapDistance left, LapDistance right)
        {
            return !(left == right);
        }

        public override bool Equals(object other)
        {
            Boolean result = false;
            if (other != null)
            {
                if ((object)this == other)
                {
                    result = true;
                }
                else if (other is LapDistance)
                {
                    LapDistance comparisonclass = (LapDistance)other;
                    // Exact float comparison, so values that differ only in the last bit are
                    // unequal.
                    result = (this.Distance == comparisonclass.Distance);
                }
            }
            return result;
        }

        public override int GetHashCode()
        {
            // Hashes the rounded "{0:0} m" text, so equal distances always hash alike while
            // distances rounding to the same metre share a hash.
            return this.ToString().GetHashCode();
        }
        #endregion

        #region Operator Overrides
        /// <summary>
        /// These operators read Distance from both sides, so a null operand throws
        /// NullReferenceException.
        /// </summary>
        public static LapDistance operator -(LapDistance left, LapDistance right)
        {
            LapDistance sum = new LapDistance(left.Distance - right.Distance);
            return sum;
        }

        public static LapDistance operator +(LapDistance left, LapDistance right)
        {
            LapDistance sum = new LapDistance(left.Distance + right.Distance);
            return sum;
        }

        public static LapDistance operator /(LapDistance left, int right)
        {
            // Float division, so 10 / 4 gives 2.5 and dividing by 0 gives infinity or NaN instead
            // of throwing.
            LapDistance quotient = new LapDistance((float)((float)left.Distance / (float)right));
            return quotient;
        }

        public static bool operator >(LapDistance left, LapDistance right)
        {
            return (left.Distance > right.Distance) ? true : false;
        }

        public static bool operator >=(LapDistance left, LapDistance right)
        {
            return (left.Distance >= right.Distance) ? true : false;
        }

        public static bool operator <(LapDistance left, LapDistance right)
        {
            return (left.Distance < right.Distance) ? true : false;
        }

        public static bool operator <=(LapDistance left, LapDistance right)
        {
            return (left.Distance <= right.Distance) ? true : false;
        }

        /// <summary>
        /// Lets a LapDistance stand in a condition; a distance of exactly 0 counts as false.
        /// </summary>
        public static bool operator false(LapDistance distance)
        {
            return (distance.Distance == 0);
        }

        public static bool operator true(LapDistance distance)
        {
            return (distance.Distance != 0);
        }
        #endregion    

        #region Object Overrides
        public override string ToString()
        {
            // Rounds to whole metres, e.g. 12.6 becomes "13 m".
            string text = string.Format("{0:0} m", Distance);
            return text;
        }
        #endregion
	}
}
