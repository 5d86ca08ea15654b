/*
 * Builds battery voltage samples from one column of a two-dimensional byte table and caches each
 * sample's converted float value. When BatteryVoltageInput.Filter is set, interior rows are
 * smoothed with a three-point average. The smallest and largest samples are tracked in the same
 * pass, so Minimum, Maximum and Values are fixed once construction ends.
 */
namespace SelriNia.Podium
{
    public class BatteryVoltageArray
    {
        #region Private members
        private BatteryVoltage[] m_data;
        private float[] m_values;
        private BatteryVoltage m_minimum;
        private BatteryVoltage m_maximum;
        #endregion

        public BatteryVoltageArray(
            byte[,] data,
            int column)
        {
            // GetUpperBound(0) returns the last row index, not the row count. The final row of the
            // table is therefore never converted. A table with one row gives empty arrays, and
            // Minimum and Maximum stay null.
            int length = data.GetUpperBound(0);
            m_data = new BatteryVoltage[length];
            m_values = new float[length];
            for (int i = 0; i < length; i++)
            {
                // The first and last converted rows have no neighbour on one side, so they are
                // taken unfiltered. Rows 100, 103 and 106 average to 309 / 3 = 103, and integer
                // division truncates any remainder.
                if (BatteryVoltageInput.Filter && i > 0 && i < length - 1)
                {
                    int bits = ((data[i - 1, column]) + (data[i, column]) + (data[i + 1, column])) / 3;
                    m_data[i] = new BatteryVoltage((byte)bits);
                }
                else
                {
                    m_data[i] = new BatteryVoltage(data[i, column]);
                }
                m_values[i] = m_data[i].Value;
                if (i == 0)
                {
                    // The first sample seeds both extremes. The later comparisons are strict, so
                    // on a tie the earliest sample is kept.
                    m_minimum = m_maximum = m_data[i];
                }
                else
                {
                    if (m_values[i] < m_minimum.Value)
                    {
                        m_minimum = m_data[i];
                    }
                    if (m_values[i] > m_maximum.Value)
                    {
                        m_maximum = m_data[i];
                    }
                }
            }
        }

        public BatteryVoltage this[int index]
        {
            get
            {
                // An index outside the array returns null instead of throwing.
                if (index < 0 || index >= m_data.Length)
                {
                    return null;
                }
                else
                {
                    return (m_data[index]);
                }
            }
            // Writing replaces only the stored sample. Values, Minimum and Maximum are not
            // recomputed, and writes outside the range are ignored without an error.
            set
            {
                if (index >= 0 && index < m_data.Length)
                {
                    m_data[index] = value;
                }
            }
        }

        public BatteryVoltage Minimum { get { return (m_minimum); } }
        public BatteryVoltage Maximum { get { return (m_maximum); } }

        /// <summary>
        /// The internal array itself is returned, so any change a caller makes to it alters this
        /// object's values.
        /// </summary>
        public float[] Values { get { return (m_values); } }
    }
}
