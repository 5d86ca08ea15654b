/*
 * Wraps one engine-speed sample, stored as a raw tick count, and turns it into RPM using the pulse
 * count and TwoTurns flag from EngineSpeedInput. The arithmetic operators convert both operands to
 * RPM, combine them, and turn the result back into ticks through GetTicksFromSpeed, so results
 * carry integer rounding. Equality follows the tick count, while the ordering operators compare
 * RPM. EngineSpeedInput.Pulses must be set before an instance is built, because the constructor
 * captures it once.
 */
namespace SelriNia.Podium {
    using System;
    using SelriNia.Podium;
    public class EngineSpeed {
        private const int TICKS_PER_MINUTE = 7500000;
        private int m_ticks;
        private int m_pulses;
        public EngineSpeed(int ticks) {
            this.m_ticks = ticks;
            this.GetCalibrationFactors();
        }
        public EngineSpeed(byte ticks_h, byte ticks_l) {
            // The two bytes form a 16-bit count with the high byte first: 3 and 232 give 3 * 256 +
            // 232 = 1000 ticks.
            this.m_ticks = ((int)(ticks_h * 256) + ticks_l);
            this.GetCalibrationFactors();
        }
        private void GetCalibrationFactors() {
            // Pulses is copied once, so later changes to EngineSpeedInput.Pulses do not reach this
            // instance. TwoTurns, by contrast, is read again on every RPM call.
            this.m_pulses = SelriNia.Podium.EngineSpeedInput.Pulses;
        }
        public int Ticks {
            get {
                return m_ticks;
            }
        }
        public int RPM {
            get {
                int rpm = 0;
                // Zero ticks or zero pulses yield 0 instead of dividing by zero. Integer division
                // truncates: with 1000 ticks and 2 pulses the normal branch gives 7500000 / 2000 =
                // 3750, doubled to 7500. TwoTurns gives 7500000 / 1000 * 2 = 15000 and ignores
                // pulses.
                if ((this.m_ticks != 0) && (this.m_pulses != 0)) {
                    if (SelriNia.Podium.EngineSpeedInput.TwoTurns) {
                        rpm = ((TICKS_PER_MINUTE / this.m_ticks) * 2);
                    } else {
                        rpm = (((TICKS_PER_MINUTE / (this.m_ticks * this.m_pulses)) * 1) * 2);
                    }
                }
                return rpm;
            }
        }
        
        public static bool operator ==(SelriNia.Podium.EngineSpeed left, SelriNia.Podium.EngineSpeed right) {
            if ((object)left == null) {
                return (object)right == null;
            }
            return left.Equals(((object)(right)));
        }
        
        public static bool operator !=(SelriNia.Podium.EngineSpeed left, SelriNia.Podium.EngineSpeed right) {
            return !(left == right);
        }
        
        public override bool Equals(object other) {
            bool equal = false;
            if ((other != null)) {
                // Because other is typed object, this is a reference comparison and does not call
                // back into operator ==.
                if ((this == other)) {
                    equal = true;
                } else if ((other is SelriNia.Podium.EngineSpeed)) {
                    SelriNia.Podium.EngineSpeed es = ((SelriNia.Podium.EngineSpeed)(other));
                    equal = (this.Ticks == es.Ticks);
                }
            }
            return equal;
        }
        
        public override int GetHashCode() {
            return this.ToString().GetHashCode();
        }
        
        public static SelriNia.Podium.EngineSpeed operator -(SelriNia.Podium.EngineSpeed left, SelriNia.Podium.EngineSpeed right) {
            int speed = left.RPM - right.RPM;
            SelriNia.Podium.EngineSpeed result = new SelriNia.Podium.EngineSpeed(GetTicksFromSpeed(speed));
            return result;
        }
        
        public static SelriNia.Podium.EngineSpeed operator +(SelriNia.Podium.EngineSpeed left, SelriNia.Podium.EngineSpeed right) {
            int speed = left.RPM + right.RPM;
            SelriNia.Podium.EngineSpeed result = new SelriNia.Podium.EngineSpeed(GetTicksFromSpeed(speed));
            return result;
        }
        
        public static SelriNia.Podium.EngineSpeed operator /(SelriNia.Podium.EngineSpeed left, int right) {
            int speed = left.RPM / right;
            SelriNia.Podium.EngineSpeed result = new SelriNia.Podium.EngineSpeed(GetTicksFromSpeed(speed));
            return result;
        }
        
        /// <summary>
        /// Inverse of RPM: 7500 RPM with 2 pulses gives 15000000 / 15000 = 1000 ticks. A speed of 0
        /// maps to 0 ticks. A negative speed from subtraction gives negative ticks, whose RPM is
        /// also negative.
        /// </summary>
        private static int GetTicksFromSpeed(int speed) {
            int ticks = 0;
            if ((speed != 0)) {
                ticks = (TICKS_PER_MINUTE * 2) / (speed * (SelriNia.Podium.EngineSpeedInput.TwoTurns ? 1 : SelriNia.Podium.EngineSpeedInput.Pulses));
            }
            return ticks;
        }
        
        public static bool operator >(SelriNia.Podium.EngineSpeed left, SelriNia.Podium.EngineSpeed right) {
            return left.RPM > right.RPM;
        }
        
        public static bool operator >=(SelriNia.Podium.EngineSpeed left, SelriNia.Podium.EngineSpeed right) {
            return left.RPM >= right.RPM;
        }
        
        public static bool operator <(SelriNia.Podium.EngineSpeed left, SelriNia.Podium.EngineSpeed right) {
            return left.RPM < right.RPM;
        }
        
        public static bool operator <=(SelriNia.Podium.EngineSpeed left, SelriNia.Podium.EngineSpeed right) {
            return left.RPM <= right.RPM;
        }
        
        /// <summary>
        /// Together with operator true, this lets an instance be tested directly as a condition,
        /// where a zero tick count counts as false.
        /// </summary>
        public static bool operator false(SelriNia.Podium.EngineSpeed speed) {
            return (speed.Ticks == 0);
        }
        
        public static bool operator true(SelriNia.Podium.EngineSpeed speed) {
            return !(speed.Ticks == 0);
        }
        
        public override string ToString() {
            string sRPM = string.Format("{0} {1}", this.RPM, SelriNia.Podium.EngineSpeedInput.Units);
            return sRPM;
        }
    }
}
