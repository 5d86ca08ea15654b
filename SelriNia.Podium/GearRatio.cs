/*
 * Relates a wheel speed to an engine speed as a fraction, clamping the engine RPM to between 1000
 * and 20000 before storing it as the denominator. Value gives the wheel speed per 1000 RPM, and
 * both equality and ordering compare Value. Addition and subtraction combine the two fractions
 * over a common denominator and then rescale so the result keeps the left operand's denominator.
 * The result's Value is then the sum or difference of the operands' Values.
 */
namespace SelriNia.Podium {
    using System;
    using SelriNia.Podium;
    public class GearRatio {
        private const float MAX_RPM = 20000;
        private const float MIN_RPM = 1000;
        private float m_numerator;
        private float m_denominator;
        public GearRatio(WheelSpeed wheelspeed, EngineSpeed enginespeed) {
            m_numerator = wheelspeed.Speed;
            // Clamping keeps the divisor in Value away from zero. Below 1000 RPM, including a
            // stopped engine, 1000 is used; above 20000, 20000 is used.
            if (enginespeed.RPM > MAX_RPM) {
                m_denominator = MAX_RPM;
            } else if (enginespeed.RPM < MIN_RPM) {
                m_denominator = MIN_RPM;
            } else {
                m_denominator = enginespeed.RPM;
            }
        }
        public GearRatio(float wheelspeed, float enginespeed) {
            m_numerator = wheelspeed;
            if (enginespeed > MAX_RPM) {
                m_denominator = MAX_RPM;
            } else if (enginespeed < MIN_RPM) {
                m_denominator = MIN_RPM;
            } else {
                m_denominator = enginespeed;
            }
        }
        public float Value {
            get {
                // Wheel speed per 1000 RPM: a speed of 60 at 3000 RPM gives 60 / 3 = 20. At 500
                // RPM the clamp applies, giving 60 / 1 = 60.
                return (m_numerator / (this.m_denominator / MIN_RPM));
            }
        }
        
        public float Numerator {
            get {
                return this.m_numerator;
            }
        }
        
        public float Denominator {
            get {
                return this.m_denominator;
            }
        }
        
        public static bool operator ==(SelriNia.Podium.GearRatio left, SelriNia.Podium.GearRatio right) {
            if ((object)left == null) {
                return (object)right == null;
            }
            return left.Equals(((object)(right)));
        }
        
        public static bool operator !=(SelriNia.Podium.GearRatio left, SelriNia.Podium.GearRatio right) {
            return !(left == right);
        }
        
        public override bool Equals(object other) {
            bool equal = false;
            if ((other != null)) {
                // This is a reference comparison because other is typed object. Apart from that,
                // instances are equal when their Values match exactly as floats.
                if ((this == other)) {
                    equal = true;
                } else if ((other is SelriNia.Podium.GearRatio)) {
                    SelriNia.Podium.GearRatio g = ((SelriNia.Podium.GearRatio)(other));
                    equal = (this.Value == g.Value);
                }
            }
            return equal;
        }
        
        public override int GetHashCode() {
            return this.ToString().GetHashCode();
        }
        
        public static SelriNia.Podium.GearRatio operator -(SelriNia.Podium.GearRatio left, SelriNia.Podium.GearRatio right) {
            // Takes the cross-multiplied difference, then divides both parts by right's
            // denominator. For 60/3000 (Value 20) minus 30/2000 (Value 15): num = 120000 - 90000 =
            // 30000 and den = 6000000, giving 15 over 3000, which is Value 5. The denominator
            // equals left's, which is already clamped, so the constructor leaves it unchanged.
            float num = ((left.Numerator * right.Denominator) - (left.Denominator * right.Numerator));
            float den = (left.Denominator * right.Denominator);
            SelriNia.Podium.GearRatio result = new SelriNia.Podium.GearRatio(num / right.Denominator, den / right.Denominator);
            return result;
        }
        
        public static SelriNia.Podium.GearRatio operator +(SelriNia.Podium.GearRatio left, SelriNia.Podium.GearRatio right) {
            // Same scheme as subtraction with a plus sign: the result keeps left's denominator,
            // and its Value is left.Value + right.Value.
            float num = ((left.Numerator * right.Denominator) 
                        + (left.Denominator * right.Numerator));
            float den = (left.Denominator * right.Denominator);
            SelriNia.Podium.GearRatio result = new SelriNia.Podium.GearRatio(num / right.Denominator, den / right.Denominator);
            return result;
        }
        
        public static SelriNia.Podium.GearRatio operator /(SelriNia.Podium.GearRatio left, int right) {
            // Dividing only the numerator divides Value by right.
            SelriNia.Podium.GearRatio result = new SelriNia.Podium.GearRatio((float)(left.Numerator / right), left.Denominator);
            return result;
        }
        
        public static bool operator >(SelriNia.Podium.GearRatio left, SelriNia.Podium.GearRatio right) {
            return left.Value > right.Value;
        }
        
        public static bool operator >=(SelriNia.Podium.GearRatio left, SelriNia.Podium.GearRatio right) {
            return left.Value >= right.Value;
        }
        
        public static bool operator <(SelriNia.Podium.GearRatio left, SelriNia.Podium.GearRatio right) {
            return left.Value < right.Value;
        }
        
        public static bool operator <=(SelriNia.Podium.GearRatio left, SelriNia.Podium.GearRatio right) {
            return left.Value <= right.Value;
        }
        
        /// <summary>
        /// When the ratio is used as a condition, a zero wheel speed makes it test false.
        /// </summary>
        public static bool operator false(SelriNia.Podium.GearRatio ratio) {
            return (ratio.Numerator == 0);
        }
        
        public static bool operator true(SelriNia.Podium.GearRatio ratio) {
            return !(ratio.Numerator == 0);
        }
        
        public override string ToString() {
            string sRatio = string.Format("{0:0.0} {1}", this.Value, GearRatioInput.Units);
            return sRatio;
        }
    }
}
