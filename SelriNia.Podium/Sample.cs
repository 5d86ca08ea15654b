/*
 * Abstract base for a sample that holds a raw integer count. Equality, ordering and truth tests
 * all use that count alone. Subclasses such as BatteryVoltage add the conversion from count to
 * display value.
 */
using System;

namespace SelriNia.Podium
{
    public abstract class Sample
    {
        #region Protected members
        /// <summary>
        /// Held as an int, so results of arithmetic that fall outside the byte range keep their
        /// full value.
        /// </summary>
        protected int m_bits = 0;
        #endregion

        #region Constructor, Destructor
        public Sample(
            byte bits)
        {
            m_bits = bits;
        }

        public Sample(
            int bits)
        {
            m_bits = bits;
        }
        #endregion

        public int Bits
        {
            get
            {
                return (m_bits);
            }
        }

        public static bool operator ==(
            Sample left,
            Sample right)
        {
            // The casts to object stop this operator from calling itself. Two nulls are equal, and
            // null never equals a non-null sample.
            if ((object)left == null)
            {
                return ((object)right == null);
            }
            return (left.Equals((object)right));
        }

        public static bool operator !=(
            Sample left,
            Sample right)
        {
            return (!(left == right));
        }

        /// <summary>
        /// Compares counts across any Sample subclasses, so two different subclasses with the same
        /// count are equal.
        /// </summary>
        public override bool Equals(object other)
        {
            bool equal = false;
            if (other != null)
            {
                if ((object)this == other)
                {
                    equal = true;
                }
                else if (other is Sample)
                {
                    Sample sample = (Sample)other;
                    equal = (this.Bits == sample.Bits);
                }
            }
            return (equal);
        }

        /// <summary>
        /// Sample does not override ToString. For BatteryVoltage the string depends on the count
        /// and on the static Zero, Scale and Units.
        /// </summary>
        public override int GetHashCode()
        {
            return (this.ToString().GetHashCode());
        }

        /// <summary>
        /// Both operands are dereferenced, so a null operand throws NullReferenceException. The
        /// same holds for &gt;=, &lt; and &lt;=.
        /// </summary>
        public static bool operator >(
            Sample left,
            Sample right)
        {
            return (left.Bits > right.Bits);
        }

        public static bool operator >=(
            Sample left,
            Sample right)
        {
            return (left.Bits >= right.Bits);
        }

        public static bool operator <(
            Sample left,
            Sample right)
        {
            return (left.Bits < right.Bits);
        }

        public static bool operator <=(
            Sample left,
            Sample right)
        {
            return (left.Bits <= right.Bits);
        }

        /// <summary>
        /// Together with operator true, this lets a sample be tested directly in a condition. It
        /// tests the raw count, not the Zero-corrected value, so a count of 0 is false even when
        /// Zero is not 0.
        /// </summary>
        public static bool operator false(
            Sample sample)
        {
            return (sample.Bits == 0);
        }

        public static bool operator true(
            Sample sample)
        {
            return (!(sample.Bits == 0));
        }
    }
}
