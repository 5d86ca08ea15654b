/*
 * Builds a series of FuelLevel samples from one byte column of a table, one row per sample, and
 * tracks the lowest and highest Value. With FuelLevelInput.Filter on, each interior row is
 * replaced by the mean of its own raw byte and those of its two neighbours. The first and last
 * rows are used as read. Values mirrors each sample's Value as a float.
 */
namespace SelriNia.Podium {
    using SelriNia.Podium;
    public class FuelLevelArray {
        private FuelLevel[] m_data;
        private float[] m_values;
        private FuelLevel m_minimum;
        private FuelLevel m_maximum;
        public FuelLevelArray(byte[,] data, int column) {
            int nSize = data.GetUpperBound(0);
            this.m_data = new FuelLevel[nSize];
            this.m_values = new float[nSize];
            for (int n = 0; (n < nSize); n++) {
                if (FuelLevelInput.Filter) {
                    if ((n > 0 && n < nSize-1)) {
                        // Truncated integer mean: 100, 103 and 110 give 313 / 3 = 104. The mean of
                        // three bytes always fits in a byte, so the cast loses nothing.
                        int average = (data[n - 1, column] + data[n, column] + data[n + 1, column]) / 3;
                        FuelLevel level = new FuelLevel((byte) average);
                        m_data[n] = level;
                    } else {
                        m_data[n] = new FuelLevel(data[n, column]);
                    }
                } else {
                    m_data[n] = new FuelLevel(data[n, column]);
                }
                m_values[n] = m_data[n].Value;
                if ((n == 0)) {
                    this.m_minimum = this.m_maximum = this.m_data[n];
                } else {
                    // Extremes are chosen by Value rather than by raw bits, so they follow Scale,
                    // including its sign.
                    if ((this.m_values[n] < this.m_minimum.Value)) {
                        this.m_minimum = this.m_data[n];
                    }
                    if ((this.m_values[n] > this.m_maximum.Value)) {
                        this.m_maximum = this.m_data[n];
                    }
                }
            }
        }
        public FuelLevel this[int index] {
            get {
                FuelLevel result = null;
                if (((index >= 0) 
                            && (index < this.m_data.Length))) {
                    result = this.m_data[index];
                }
                return result;
            }
            // Writes only to m_data, so Values, Minimum and Maximum stay as they were built.
            // Out-of-range indexes are ignored.
            set {
                if (((index >= 0) 
                            && (index < this.m_data.Length))) {
                    this.m_data[index] = value;
                }
            }
        }
        
        public FuelLevel Minimum {
            get {
                return this.m_minimum;
            }
        }
        
        public FuelLevel Maximum {
            get {
                return this.m_maximum;
            }
        }
        
        public float[] Values {
            get {
                return this.m_values;
            }
        }
    }
}
