/*
 * Supplies fixed display text for gear ratios: a label, name and units set once in the static
 * constructor and exposed read-only, with no link to stored settings. GearRatio.ToString appends
 * Units.
 */
namespace SelriNia.Podium {
    using SelriNia.Podium;
    public class GearRatioInput {
        private static string m_label;
        private static string m_name;
        private static string m_units;
        static GearRatioInput() {
            m_label = "Gear";
            m_name = "Gear Ratio";
            m_units = "";
        }
        
        public static string Label {
            get {
                return m_label;
            }
        }
        
        public static string Name {
            get {
                return m_name;
            }
        }
        
        public static string Units {
            get {
                return m_units;
            }
        }
    }
}
