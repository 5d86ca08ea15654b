/*
 * Builds a series of EngineSpeed samples from two byte columns of a table, one row per sample, and
 * tracks the lowest and highest sample as it goes. When EngineSpeedInput.Filter is on, an
 * out-of-range first sample and sudden jumps are replaced before they enter the series or the
 * running extremes. Values holds each stored sample's RPM as a float, and the indexer exposes the
 * EngineSpeed objects.
 */
namespace SelriNia.Podium {
    using System;
    using SelriNia.Podium;
    public class EngineSpeedArray {
        private EngineSpeed[] m_data;
        private float[] m_values;
        private EngineSpeed m_minimum;
        private EngineSpeed m_maximum;
        public EngineSpeedArray(byte[,] data, int column_h, int column_l) {
            int nSize = data.GetUpperBound(0);
            this.m_data = new EngineSpeed[nSize];
            this.m_values = new float[nSize];
            for (int n = 0; (n < nSize); n++) {
                byte ticks_h = data[n, column_h];
                byte ticks_l = data[n, column_l];
                this.m_data[n] = new EngineSpeed(ticks_h, ticks_l);
                this.m_values[n] = this.m_data[n].RPM;
                if ((n == 0)) {
                    if (EngineSpeedInput.Filter) {
                        // A first sample at or above EngineSpeedInput.Peak is swapped for the
                        // first later row below Peak. If no row qualifies, the first sample is
                        // kept.
                        if (!this.IsValid(this.m_data[n])) {
                            for (int i = 1; (i < nSize); i++) {
                                EngineSpeed test = new EngineSpeed(data[i, column_h], data[i, column_l]);
                                if (this.IsValid(test)) {
                                    this.m_data[n] = test;
                                    this.m_values[n] = this.m_data[n].RPM;
                                    break;
                                }
                            }
                        }
                    }
                    this.m_minimum = this.m_maximum = this.m_data[n];
                } else {
                    if (EngineSpeedInput.Filter) {
                        // The jump limit is the running maximum RPM times Check, so it grows as
                        // higher samples arrive. With Check 0.2 and a maximum of 5000 the limit is
                        // 1000, and a step from 3000 to 6000 is rejected. The sample first becomes
                        // the previous one. If a later row lies within 1000 of it, say 3400, the
                        // sample becomes their average, about 3200 after the tick round trip.
                        if ((Math.Abs((this.m_data[n].RPM - this.m_data[(n - 1)].RPM)) > (this.m_maximum.RPM * EngineSpeedInput.Check))) {
                            EngineSpeed old_speed = this.m_data[(n - 1)];
                            this.m_data[n] = old_speed;
                            for (int i = (n + 1); (i < nSize); i++) {
                                EngineSpeed new_speed = new EngineSpeed(data[i, column_h], data[i, column_l]);
                                if ((Math.Abs((old_speed.RPM - new_speed.RPM)) < (this.m_maximum.RPM * EngineSpeedInput.Check))) {
                                    EngineSpeed speed = (this.m_data[(n - 1)] + new_speed);
                                    speed = (speed / 2);
                                    this.m_data[n] = speed;
                                    break;
                                }
                            }
                            // m_values is refreshed only when the jump test fired; otherwise it
                            // keeps the RPM set above.
                            this.m_values[n] = this.m_data[n].RPM;
                        }
                    }
                    // The stored, possibly replaced samples decide Minimum and Maximum, not the
                    // raw readings.
                    if ((this.m_values[n] < this.m_minimum.RPM)) {
                        this.m_minimum = this.m_data[n];
                    }
                    if ((this.m_values[n] > this.m_maximum.RPM)) {
                        this.m_maximum = this.m_data[n];
                    }
                }
            }
        }
        
        public EngineSpeed this[int index] {
            get {
                EngineSpeed result = null;
                if (((index >= 0) 
                            && (index < this.m_data.Length))) {
                    result = this.m_data[index];
                }
                return result;
            }
            // Writes only to m_data, so Values, Minimum and Maximum are not recomputed. Indexes
            // out of range are ignored, just as the getter returns null for them.
            set {
                if (((index >= 0) 
                            && (index < this.m_data.Length))) {
                    this.m_data[index] = value;
                }
            }
        }
        
        public EngineSpeed Minimum {
            get {
                return this.m_minimum;
            }
        }
        
        public EngineSpeed Maximum {
            get {
                return this.m_maximum;
            }
        }
        
        public float[] Values {
            get {
                return this.m_values;
            }
        }
        
        private bool IsValid(EngineSpeed speed) {
            return (speed.RPM < EngineSpeedInput.Peak);
        }
    }
}
