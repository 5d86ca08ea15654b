namespace SelriNia.Podium
{
    /// <summary>
    /// An array of user channel 2 values.
    /// </summary>
    public class UserChannel2Array
    {
        private UserChannel2[] m_data;
        private float[] m_values;
        private int[] m_bits;
        private UserChannel2 m_minimum;
        private UserChannel2 m_maximum;

        /// <summary>
        /// Constructs a new instance of this class.
        /// </summary>
        /// <param name="data">Raw samples.</param>
        /// <param name="column">Column of the channel in the samples.</param>
        public UserChannel2Array(byte[,] data, int column)
        {
            // GetUpperBound(0) is the last row index, so 100 rows give 99 entries.
            int samples = data.GetUpperBound(0);
            m_data = new UserChannel2[samples];
            m_values = new float[samples];
            m_bits = new int[samples];
            // Initialise array with actual samples.
            for (int i = 0; i < samples; i++)
            {
                // Check for filtering option first.
                if (UserChannel2Input.Filter && i > 0 && i < samples - 1)
                {
                    // Three bytes sum to at most 765, so the mean fits in a byte; the remainder is
                    // dropped, e.g. 10, 11, 11 gives 10.
                    int average = (data[i - 1, column] + data[i, column] + data[i + 1, column]) / 3;
                    m_data[i] = new UserChannel2((byte)average);
                }
                else
                {
                    m_data[i] = new UserChannel2(data[i, column]);
                }
                // Filled once here, so later changes to Zero, Scale or Filter are not reflected in
                // Values.
                m_values[i] = m_data[i].Value;
                m_bits[i] = m_data[i].Bits;
                // Find minimum and maximum values.
                if (i == 0)
                {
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
        public UserChannel2 this[int index]
        {
            get
            {
                if (index < 0 || index >= m_data.Length)
                {
                    return null;
                }
                return m_data[index];
            }
            // Out-of-range writes are ignored, and writes do not update Values, Bits, Minimum or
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
        public UserChannel2 Minimum
        {
            get { return m_minimum; }
        }

        /// <summary>
        /// Maximum value in the array.
        /// </summary>
        public UserChannel2 Maximum
        {
            get { return m_maximum; }
        }

        /// <summary>
        /// Gets the data from a channel in a data file.
        /// </summary>
        public float[] Values
        {
            get { return m_values; }
        }

        /// <summary>
        /// Gets the data in bits from a channel in a data file.
        /// </summary>
        public int[] Bits
        {
            get { return m_bits; }
        }
    }
}
