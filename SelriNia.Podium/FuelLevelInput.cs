/*
 * Holds the fuel-level input settings as static fields read by FuelLevel and FuelLevelArray. The
 * static constructor loads every field from AnalogueSettings. Each setter stores the new value in
 * the field and writes it back to AnalogueSettings in one chained assignment, so the two match
 * after any set. Changes made directly on AnalogueSettings after the first access are not seen
 * here.
 */
namespace SelriNia.Podium {
    using SelriNia.Podium;
    public class FuelLevelInput {
        private static bool m_filter ;
        private static string m_label;
        private static string m_name;
        private static float m_scale;
        private static string m_units;
        private static byte m_zero;
        static FuelLevelInput() {
            m_filter = AnalogueSettings.FuelLevelFilter;
            m_label = AnalogueSettings.FuelLevelLabel;
            m_name = AnalogueSettings.FuelLevelName;
            m_scale = AnalogueSettings.FuelLevelScale;
            m_units = AnalogueSettings.FuelLevelUnits;
            m_zero = AnalogueSettings.FuelLevelZero;
        }
        
        /// <summary>
        /// When true, FuelLevelArray smooths interior rows with a three-point mean.
        /// </summary>
        public static bool Filter {
            get {
                return m_filter;
            }
            set {
                m_filter = AnalogueSettings.FuelLevelFilter = value;
            }
        }
        
        public static string Label {
            get {
                return m_label;
            }
            set {
                m_label = AnalogueSettings.FuelLevelLabel = value;
            }
        }
        
        public static string Name {
            get {
                return m_name;
            }
            set {
                m_name = AnalogueSettings.FuelLevelName = value;
            }
        }
        
        public static float Scale {
            get {
                return m_scale;
            }
            set {
                m_scale = AnalogueSettings.FuelLevelScale = value;
            }
        }
        
        public static string Units {
            get {
                return m_units;
            }
            set {
                m_units = AnalogueSettings.FuelLevelUnits = value;
            }
        }
        
        /// <summary>
        /// The raw reading that maps to a Value of 0. As a byte it ranges from 0 to 255, and
        /// FuelLevel subtracts it before applying Scale.
        /// </summary>
        public static byte Zero {
            get {
                return m_zero;
            }
            set {
                m_zero = AnalogueSettings.FuelLevelZero = value;
            }
        }
    }
}
