namespace SelriNia.Podium
{
    /// <summary>
    /// Value object for a channel of lap timer data.
    /// </summary>
    public class TimeDifferenceInput
    {
        private static string m_label;
        private static string m_name;
        private static string m_units;

        /// <summary>
        /// Static constructor for TimeDifferenceInput class.
        /// </summary>
        static TimeDifferenceInput()
        {
            // Fixed display text for this derived channel; unlike the analogue inputs, nothing is
            // read from settings and there are no setters.
            m_label = "Δt";
            m_name = "Time Difference";
            m_units = "s";
        }

        /// <summary>
        /// The label for the channel.
        /// </summary>
        public static string Label
        {
            get { return m_label; }
        }

        /// <summary>
        /// The name of the channel.
        /// </summary>
        public static string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// The units used.
        /// </summary>
        public static string Units
        {
            get { return m_units; }
        }
    }
}
