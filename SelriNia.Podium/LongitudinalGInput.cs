namespace SelriNia.Podium
{
    /// <summary>
    /// Value object for a channel of lap timer data.
    /// </summary>
    public class LongitudinalGInput
    {
        private static bool m_filter;
        private static string m_label;
        private static string m_name;
        private static float m_scale;
        private static string m_units;
        private static byte m_zero;

        /// <summary>
        /// Static constructor for LongitudinalGInput class.
        /// </summary>
        static LongitudinalGInput()
        {
            // Settings are read once, on first use of the class. Later changes made directly to
            // AnalogueSettings are not seen here.
            m_filter = AnalogueSettings.LongitudinalGFilter;
            m_label = AnalogueSettings.LongitudinalGLabel;
            m_name = AnalogueSettings.LongitudinalGName;
            m_scale = AnalogueSettings.LongitudinalGScale;
            m_units = AnalogueSettings.LongitudinalGUnits;
            m_zero = AnalogueSettings.LongitudinalGZero;
        }

        /// <summary>
        /// Allows the channel data to be filtered for spikes.
        /// </summary>
        public static bool Filter
        {
            // Read only when a LongitudinalGArray is built, so changing it affects only arrays
            // built afterwards.
            get { return m_filter; }
            // Each setter writes the cached copy and the stored setting together, keeping the two
            // equal.
            set { m_filter = AnalogueSettings.LongitudinalGFilter = value; }
        }

        /// <summary>
        /// The label for the channel.
        /// </summary>
        public static string Label
        {
            get { return m_label; }
            set { m_label = AnalogueSettings.LongitudinalGLabel = value; }
        }

        /// <summary>
        /// The name of the channel.
        /// </summary>
        public static string Name
        {
            get { return m_name; }
            set { m_name = AnalogueSettings.LongitudinalGName = value; }
        }

        /// <summary>
        /// The scale used to calibrate the channel.
        /// </summary>
        public static float Scale
        {
            get { return m_scale; }
            set { m_scale = AnalogueSettings.LongitudinalGScale = value; }
        }

        /// <summary>
        /// The units used.
        /// </summary>
        public static string Units
        {
            get { return m_units; }
            set { m_units = AnalogueSettings.LongitudinalGUnits = value; }
        }

        /// <summary>
        /// The zero used to calibrate the channel.
        /// </summary>
        public static byte Zero
        {
            // Read by LongitudinalG on every Value call, so a new zero shifts every existing
            // sample at once.
            get { return m_zero; }
            set { m_zero = AnalogueSettings.LongitudinalGZero = value; }
        }
    }
}
