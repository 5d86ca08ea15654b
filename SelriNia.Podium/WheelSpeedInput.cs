namespace SelriNia.Podium
{
    /// <summary>
    /// Value object for a channel of lap timer data.
    /// </summary>
    public class WheelSpeedInput
    {
        private static float m_check;
        private static int m_circumference;
        private static bool m_filter;
        private static string m_label;
        private static int m_magnets;
        private static string m_name;
        private static bool m_oneturn;
        private static int m_peak;
        private static int m_turnspersample;
        private static string m_units;

        /// <summary>
        /// Static constructor for WheelSpeedInput class.
        /// </summary>
        static WheelSpeedInput()
        {
            // Circumference, Magnets, TurnsPerSample and OneTurn are not loaded from
            // DigitalSettings and start at 0 or false until set.
            m_oneturn = false;
            m_check = DigitalSettings.WheelSpeedCheck;
            m_filter = DigitalSettings.WheelSpeedFilter;
            m_label = DigitalSettings.WheelSpeedLabel;
            m_name = DigitalSettings.WheelSpeedName;
            m_peak = DigitalSettings.WheelSpeedPeak;
            m_units = DigitalSettings.WheelSpeedUnits;
        }

        /// <summary>
        /// The check factor for speed channel.
        /// </summary>
        public static float Check
        {
            get { return m_check; }
            // A fraction of the running maximum speed, used as the spike threshold in
            // WheelSpeedArray.
            set { m_check = DigitalSettings.WheelSpeedCheck = value; }
        }

        /// <summary>
        /// The circumference for wheel speed channel.
        /// </summary>
        public static int Circumference
        {
            get { return m_circumference; }
            // Unlike Check, Filter, Label, Name, Peak and Units, this value is not written back to
            // DigitalSettings; the same holds for Magnets, OneTurn and TurnsPerSample.
            set { m_circumference = value; }
        }

        /// <summary>
        /// Allows the channel data to be filtered for spikes.
        /// </summary>
        public static bool Filter
        {
            get { return m_filter; }
            set { m_filter = DigitalSettings.WheelSpeedFilter = value; }
        }

        /// <summary>
        /// The label for the channel.
        /// </summary>
        public static string Label
        {
            get { return m_label; }
            set { m_label = DigitalSettings.WheelSpeedLabel = value; }
        }

        /// <summary>
        /// The magnets for the wheel speed channel.
        /// </summary>
        public static int Magnets
        {
            get { return m_magnets; }
            set { m_magnets = value; }
        }

        /// <summary>
        /// The name of the channel.
        /// </summary>
        public static string Name
        {
            get { return m_name; }
            set { m_name = DigitalSettings.WheelSpeedName = value; }
        }

        /// <summary>
        /// Data file channels are equal to one / four turns.
        /// </summary>
        public static bool OneTurn
        {
            get { return m_oneturn; }
            set { m_oneturn = value; }
        }

        /// <summary>
        /// Maximum speed of vehicle.
        /// </summary>
        public static int Peak
        {
            get { return m_peak; }
            // A sample must be strictly below Peak to pass the first-sample check in
            // WheelSpeedArray.
            set { m_peak = DigitalSettings.WheelSpeedPeak = value; }
        }

        /// <summary>
        /// Turns per sample.
        /// </summary>
        public static int TurnsPerSample
        {
            get { return m_turnspersample; }
            set { m_turnspersample = value; }
        }

        /// <summary>
        /// Distance covered per sample.
        /// </summary>
        public static float SampleDistance
        {
            get
            {
                float distance;
                if (ProgramSettings.IsSystemLapTimer)
                {
                    // Dividing by 100f keeps the fraction, so 150 gives 1.5, not 1. Example:
                    // Circumference 200, TurnsPerSample 1, Magnets 2 gives 2 × 1 × 2 = 4.0 here.
                    // Magnets 0 yields a non-finite distance rather than an exception.
                    distance = Circumference / 100f * TurnsPerSample * (4f / Magnets);
                }
                else
                {
                    // Magnets is not used on this path; the same inputs give 2.0.
                    distance = Circumference / 100f * TurnsPerSample;

                }
                return distance;
            }
        }

        /// <summary>
        /// The units used.
        /// </summary>
        public static string Units
        {
            get { return m_units; }
            set { m_units = DigitalSettings.WheelSpeedUnits = value; }
        }
    }
}
