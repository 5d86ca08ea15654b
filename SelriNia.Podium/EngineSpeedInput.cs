/*
 * Holds the engine-speed input settings as static fields shared by EngineSpeed and
 * EngineSpeedArray. The static constructor loads Check, Filter, Label, Name, Peak and Units from
 * DigitalSettings. Their setters write each new value both to the field and back to
 * DigitalSettings. Pulses and TwoTurns exist only in memory: Pulses starts at 0 and TwoTurns at
 * false until they are set.
 */
namespace SelriNia.Podium {
    using SelriNia.Podium;
    public class EngineSpeedInput {
        private static float m_check;
        private static bool m_filter;
        private static string m_label;
        private static string m_name;
        private static int m_peak;
        private static int m_pulses;
        private static bool m_twoturns = false;
        private static string m_units;
        static EngineSpeedInput() {
            m_check = DigitalSettings.EngineSpeedCheck;
            m_filter = DigitalSettings.EngineSpeedFilter;
            m_label = DigitalSettings.EngineSpeedLabel;
            m_name = DigitalSettings.EngineSpeedName;
            m_peak = DigitalSettings.EngineSpeedPeak;
            m_units = DigitalSettings.EngineSpeedUnits;
        }
        
        /// <summary>
        /// Fraction of the running maximum RPM that EngineSpeedArray allows between neighbouring
        /// samples before it treats a step as a jump.
        /// </summary>
        public static float Check {
            get {
                return m_check;
            }
            set {
                m_check = DigitalSettings.EngineSpeedCheck = value;
            }
        }
        
        public static bool Filter {
            get {
                return m_filter;
            }
            set {
                m_filter = DigitalSettings.EngineSpeedFilter = value;
            }
        }
        
        public static string Label {
            get {
                return m_label;
            }
            set {
                m_label = DigitalSettings.EngineSpeedLabel = value;
            }
        }
        
        public static string Name {
            get {
                return m_name;
            }
            set {
                m_name = DigitalSettings.EngineSpeedName = value;
            }
        }
        
        public static int Peak {
            get {
                return m_peak;
            }
            set {
                m_peak = DigitalSettings.EngineSpeedPeak = value;
            }
        }
        
        /// <summary>
        /// EngineSpeed reads this when each instance is constructed; while it stays 0, every
        /// EngineSpeed reports 0 RPM.
        /// </summary>
        public static int Pulses {
            get {
                return m_pulses;
            }
            set {
                m_pulses = value;
            }
        }
        
        /// <summary>
        /// When true, RPM and GetTicksFromSpeed ignore Pulses and use the tick count alone. Both
        /// read this flag at call time, so changing it alters the RPM of instances that already
        /// exist.
        /// </summary>
        public static bool TwoTurns {
            get {
                return m_twoturns;
            }
            set {
                m_twoturns = value;
            }
        }
        
        public static string Units {
            get {
                return m_units;
            }
            set {
                m_units = DigitalSettings.EngineSpeedUnits = value;
            }
        }
    }
}
