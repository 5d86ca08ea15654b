/*
 * Holds the static calibration and display settings for the battery voltage channel: the smoothing
 * flag, label, name, scale, units and zero count. The static constructor copies each value once
 * from AnalogueSettings. Each setter writes the new value to AnalogueSettings and to the cached
 * field in one chained assignment, so the two stay in step. BatteryVoltage and BatteryVoltageArray
 * read Zero, Scale, Filter and Units from here, so a change affects every later conversion.
 */
namespace SelriNia.Podium
{
    public class BatteryVoltageInput
    {
        #region Static Constructor, Destructor
        /// <summary>
        /// Runs once, before the first use of any static member. Afterwards reads come from the
        /// cached fields, so a value changed directly in AnalogueSettings is not seen here.
        /// </summary>
        static BatteryVoltageInput()
        {
            m_filter = AnalogueSettings.BatteryVoltageFilter;
            m_label = AnalogueSettings.BatteryVoltageLabel;
            m_name = AnalogueSettings.BatteryVoltageName;
            m_scale = AnalogueSettings.BatteryVoltageScale;
            m_units = AnalogueSettings.BatteryVoltageUnits;
            m_zero = AnalogueSettings.BatteryVoltageZero;
        }
        #endregion
        #region Public, static properties
        /// <summary>
        /// Read by BatteryVoltageArray when it is built, so changing the flag affects only arrays
        /// created afterwards.
        /// </summary>
        public static bool Filter
        {
            get
            {
                return (m_filter);
            }
            set
            {
                m_filter = AnalogueSettings.BatteryVoltageFilter = value;
            }
        }

        public static string Label
        {
            get
            {
                return (m_label);
            }
            set
            {
                m_label = AnalogueSettings.BatteryVoltageLabel = value;
            }
        }

        public static string Name
        {
            get
            {
                return (m_name);
            }
            set
            {
                m_name = AnalogueSettings.BatteryVoltageName = value;
            }
        }

        /// <summary>
        /// Multiplies the offset-free count in BatteryVoltage.Value, so it is the size of one count
        /// in display units.
        /// </summary>
        public static float Scale
        {
            get
            {
                return (m_scale);
            }
            set
            {
                m_scale = AnalogueSettings.BatteryVoltageScale = value;
            }
        }

        public static string Units
        {
            get
            {
                return (m_units);
            }
            set
            {
                m_units = AnalogueSettings.BatteryVoltageUnits = value;
            }
        }

        /// <summary>
        /// The raw count that converts to a value of zero. Because it is a byte, it lies in the
        /// range 0 to 255.
        /// </summary>
        public static byte Zero
        {
            get
            {
                return (m_zero);
            }
            set
            {
                m_zero = AnalogueSettings.BatteryVoltageZero = value;
            }
        }
        #endregion
        #region Static private members
        private static bool m_filter;
        private static string m_label;
        private static string m_name;
        private static float m_scale;
        private static string m_units;
        private static byte m_zero;
        #endregion
    }
}
