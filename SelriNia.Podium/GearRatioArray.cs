/*
 * Pairs a WheelSpeedArray with an EngineSpeedArray, sample by sample, to build a series of
 * GearRatio values, and tracks the lowest and highest Value. The length comes from the wheel-speed
 * series, so the engine-speed series must be at least as long. Interior samples can be smoothed
 * before the ratio is formed, each input under its own Filter flag.
 */
namespace SelriNia.Podium {
    using SelriNia.Podium;
    public class GearRatioArray {
        private GearRatio[] m_data;
        private float[] m_values;
        private GearRatio m_minimum;
        private GearRatio m_maximum;
        public GearRatioArray(WheelSpeedArray wheelspeed, EngineSpeedArray enginespeed) {
            int nSize = wheelspeed.Values.Length;
            this.m_data = new GearRatio[nSize];
            this.m_values = new float[nSize];
            for (int n = 0; (n < nSize); n++) {
                float nWheelSpeed = wheelspeed[n].Speed;
                float nEngineSpeed = enginespeed[n].RPM;
                // Smoothing takes the mean of the previous, current and next sample; for example,
                // RPMs of 3000, 3300 and 3600 give 3300. The engine series may already have been
                // filtered by EngineSpeedArray, so this averages on top of that. The first and
                // last samples are not smoothed.
                if (n > 0 && n < nSize - 1) {
                    
                    if (WheelSpeedInput.Filter) {
                        nWheelSpeed = (wheelspeed[n - 1].Speed + wheelspeed[n].Speed + wheelspeed[n + 1].Speed) / 3f;
                    }
                    if (EngineSpeedInput.Filter) {
                        nEngineSpeed = (enginespeed[n - 1].RPM + enginespeed[n].RPM + enginespeed[n + 1].RPM) / 3f;
                    }
                }

                this.m_data[n] = new GearRatio(nWheelSpeed, nEngineSpeed);
                this.m_values[n] = this.m_data[n].Value;
                if ((n == 0)) {
                    this.m_minimum = this.m_maximum = this.m_data[n];
                } else {
                    if ((this.m_values[n] < this.m_minimum.Value)) {
                        this.m_minimum = this.m_data[n];
                    }
                    if ((this.m_values[n] > this.m_maximum.Value)) {
                        this.m_maximum = this.m_data[n];
                    }
                }
            }
        }
        public GearRatio this[int index] {
            get {
                GearRatio result = null;
                if (((index >= 0) 
                            && (index < this.m_data.Length))) {
                    result = this.m_data[index];
                }
                return result;
            }
            // Writes only to m_data; Values and the extremes keep the state they were built with.
            set {
                if (((index >= 0) 
                            && (index < this.m_data.Length))) {
                    this.m_data[index] = value;
                }
            }
        }
        
        public GearRatio Minimum {
            get {
                return this.m_minimum;
            }
        }
        
        public GearRatio Maximum {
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
