namespace SelriNia.Podium
{
    /// <summary>
    /// Holds one time difference per right-hand lap time, with the smallest and largest kept as
    /// references to entries.
    /// </summary>
    public class TimeDifferenceArray
    {
        private TimeDifference[] m_data;
        private float[] m_values;
        private TimeDifference m_minimum;
        private TimeDifference m_maximum;

        /// <summary>
        /// Leaves every field null, so Values, Minimum and Maximum return null and the indexer
        /// throws on m_data.
        /// </summary>
        public TimeDifferenceArray()
        {
        }
        /// <summary>
        /// Create a new instance of the TimeDifferenceArray class.
        /// </summary>
        /// <param name="left">First set of lap times.</param>
        /// <param name="right">Second set of lap times.</param>
        public TimeDifferenceArray(LapTimeArray left, LapTimeArray right)
        {
            // The right-hand lap times set the length and must not be null; left may be null.
            int samples = right.Values.Length;
            m_data = new TimeDifference[samples];
            m_values = new float[samples];
            for (int i = 0; i < samples; i++)
            {
                if (left != null)
                {
                    // From the last left index onward the final left time is reused, so a shorter
                    // left set is padded with its last value.
                    if (i < left.Values.Length - 1)
                    {
                        m_data[i] = new TimeDifference(left[i].Seconds, right[i].Seconds);
                    }
                    else
                    {
                        m_data[i] = new TimeDifference(left[left.Values.Length - 1].Seconds, right[i].Seconds);
                    }
                }
                else
                {
                    // Without a left set, each difference is taken against zero.
                    m_data[i] = new TimeDifference(0, right[i].Seconds);
                }
                m_values[i] = m_data[i].Value;
                // Find minimum and maximum values.
                if (i == 0)
                {
                    // Ties keep the earlier sample, since only strict comparisons replace the
                    // minimum or maximum.
                    m_minimum = m_maximum = m_data[i];
                }
                else
                {
                    // Check minimum.
                    if (m_values[i] < m_minimum.Value)
                    {
                        m_minimum = m_data[i];
                    }
                    // Check maximum.
                    if (m_values[i] > m_maximum.Value)
                    {
                        m_maximum = m_data[i];
                    }
                }
            } 
        }

        /// <summary>
        /// Gets or sets a value in the array.
        /// </summary>
        public TimeDifference this[int index]
        {
            get
            {
                if (index < 0 || index >= m_data.Length)
                {
                    return null;
                }
                return m_data[index];
            }
            // Out-of-range writes are ignored, and writes do not refresh Values, Minimum or
            // Maximum.
            set
            {
                if (index >= 0 && index < m_data.Length)
                {
                    m_data[index] = value;
                }
            }
        }

        /// <summary>
        /// Minimum value in the array.
        /// </summary>
        public TimeDifference Minimum
        {
            get { return m_minimum; }
        }

        /// <summary>
        /// Maximum value in the array.
        /// </summary>
        public TimeDifference Maximum
        {
            get { return m_maximum; }
        }

        /// <summary>
        /// Gets the time differences in seconds.
        /// </summary>
        public float[] Values
        {
            get { return m_values; }
        }
    }
}
