using System;

namespace SelriNia.Podium
{
    /// <summary>
    /// An array of wheel speed values.
    /// </summary>
    public class WheelSpeedArray
    {
        private WheelSpeed[] m_data;
        private float[] m_values;
        private WheelSpeed m_minimum;
        private WheelSpeed m_maximum;

        /// <summary>
        /// Constructs a new instance of this class.
        /// </summary>
        /// <param name="data">Raw samples.</param>
        /// <param name="column_h">Column of the high byte of the ticks.</param>
        /// <param name="column_l">Column of the low byte of the ticks.</param>
        public WheelSpeedArray(byte[,] data, int column_h, int column_l)
        {
            // GetUpperBound(0) is the last row index, so 100 rows give 99 entries.
            int samples = data.GetUpperBound(0);
            m_data = new WheelSpeed[samples];
            m_values = new float[samples];
            // Initialise array with actual samples.
            for (int i = 0; i < samples; i++)
            {
                byte ticks_h = data[i, column_h];
                byte ticks_l = data[i, column_l];
                m_data[i] = new WheelSpeed(ticks_h, ticks_l);
                m_values[i] = m_data[i].Speed;
                // Find minimum and maximum values, and filter out spikes.
                if (i == 0)
                {
                    // Check for filtering option first.
                    if (WheelSpeedInput.Filter && !IsValid(m_data[i]))
                    {
                        for (int j = 1; j < samples; j++)
                        {
                            WheelSpeed speed = new WheelSpeed(data[j, column_h], data[j, column_l]);
                            if (IsValid(speed))
                            {
                                m_data[i] = speed;
                                m_values[i] = m_data[i].Speed;
                                break;
                            }
                        }
                    }
                    m_minimum = m_maximum = m_data[i];
                }
                else
                {
                    // Check for filtering option.
                    if (WheelSpeedInput.Filter && Math.Abs(m_data[i].Speed - m_data[i - 1].Speed) >
                    (m_maximum.Speed * WheelSpeedInput.Check))
                    {
                        // The spike is held at the previous value unless a later raw sample lies
                        // within the threshold of it, in which case the two are averaged.
                        WheelSpeed preceding = m_data[i - 1];
                        m_data[i] = preceding;
                        // While the running maximum is 0 the threshold is 0, no later sample can
                        // be strictly within it, and the previous value is kept.
                        for (int j = i + 1; j < samples; j++)
                        {
                            WheelSpeed trailing = new WheelSpeed(data[j, column_h], data[j, column_l]);
                            if (Math.Abs(preceding.Speed - trailing.Speed) <
                                (m_maximum.Speed * WheelSpeedInput.Check))
                            {
                                WheelSpeed average = m_data[i - 1] + trailing;
                                average /= 2;
                                m_data[i] = average;
                                break;
                            }
                        }
                        // Values keeps the raw speed set above unless this branch replaces it.
                        m_values[i] = m_data[i].Speed;
                    }
                    // Check minimum speed.
                    if (m_values[i] < m_minimum.Speed)
                    {
                        m_minimum = m_data[i];
                    }
                    // Check maximum speed.
                    if (m_values[i] > m_maximum.Speed)
                    {
                        m_maximum = m_data[i];
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value in the array.
        /// </summary>
        public WheelSpeed this[int index]
        {
            get
            {
                if (index < 0 || index >= m_data.Length)
                {
                    return null;
                }
                return m_data[index];
            }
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
        public WheelSpeed Minimum
        {
            get { return m_minimum; }
        }

        /// <summary>
        /// Maximum value in the array.
        /// </summary>
        public WheelSpeed Maximum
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
        /// Built fresh on each read from the stored samples, so unlike Values it reflects writes
        /// made through the indexer.
        /// </summary>
        public float[] MetresPerSecond
        {
            get
            {
                float[] metresPerSecond = new float[m_data.Length];
                for (int i = 0; i < metresPerSecond.Length; i++)
                {
                    metresPerSecond[i] = m_data[i].MetresPerSecond;
                }
                return metresPerSecond;
            }
        }

        /// <summary>
        /// Strictly below Peak, so a speed equal to Peak counts as invalid.
        /// </summary>
        private bool IsValid(WheelSpeed speed)
        {
            return speed.Speed < WheelSpeedInput.Peak;
        }
    }
}
