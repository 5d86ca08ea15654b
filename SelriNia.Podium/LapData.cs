/*
 * Turns a lap's raw sample matrix into one typed array per telemetry channel. The constants give
 * the positions of each channel's bytes within a sample, and they are handed to the channel array
 * constructors. Multi-byte channels pass each byte's position separately, and lap time also gets
 * the caller's offset. The two G channels can be crossed by a global setting. Gear ratio is
 * derived from the finished wheel and engine speed arrays. Two linear searches map a distance or a
 * time back to a sample index.
 */
namespace SelriNia.Podium
{
	public class LapData
	{
        /// <summary>
        /// Byte positions within a sample; L, H and U name the parts of multi-byte channels and are
        /// passed upper-first where three exist.
        /// </summary>
        private const int LAP_TIME_L = 0;
        private const int LAP_TIME_H = 1;
        private const int LAP_TIME_U = 2;
        private const int WHEEL_SPEED_L = 3;
        private const int WHEEL_SPEED_H = 4;
        private const int ENGINE_SPEED_L = 5;
        private const int ENGINE_SPEED_H = 6;
        private const int FUEL_LEVEL = 7;
        private const int OIL_TEMPERATURE = 8;
        private const int WATER_TEMPERATURE = 9;
        private const int OIL_PRESSURE = 10;
        private const int USER_CHANNEL_1 = 11;
        private const int USER_CHANNEL_2 = 12;
        private const int LATERAL_G = 13;
        private const int LONGITUDINAL_G = 14;
        private const int BATTERY_VOLTAGE = 15;

		private LapDistanceArray m_lapdistance;
		
		private LapTimeArray m_laptime;
		private WheelSpeedArray m_wheelspeed;
		private EngineSpeedArray m_enginespeed;
		private FuelLevelArray m_fuellevel;

		private OilTemperatureArray m_oiltemperature;
		private WaterTemperatureArray m_watertemperature;

		private OilPressureArray m_oilpressure;

		private UserChannel1Array m_userchannel1;
		private UserChannel2Array m_userchannel2;

		private LateralGArray m_lateralg;
		private LongitudinalGArray m_longitudinalg;

		private BatteryVoltageArray m_batteryvoltage;

		private GearRatioArray m_gearratio;

		private int m_samples = 0;

		public LapData(byte[,] data, int offset)
		{
			// GetUpperBound(0) is the last valid row index, so Samples is one less than the row
			// count; e.g. 101 rows give 100, and the searches below never reach row 100.
			m_samples = data.GetUpperBound(0);
			m_lapdistance = new LapDistanceArray(data);

			m_laptime = new LapTimeArray(data, LAP_TIME_U, LAP_TIME_H, LAP_TIME_L, offset);
			
			m_wheelspeed = new WheelSpeedArray(data, WHEEL_SPEED_H, WHEEL_SPEED_L);
			m_enginespeed = new EngineSpeedArray(data, ENGINE_SPEED_H, ENGINE_SPEED_L);
			m_fuellevel = new FuelLevelArray(data, FUEL_LEVEL);

			m_oiltemperature = new OilTemperatureArray(data, OIL_TEMPERATURE);
			m_watertemperature = new WaterTemperatureArray(data, WATER_TEMPERATURE);

			m_oilpressure = new OilPressureArray(data, OIL_PRESSURE);

			m_userchannel1 = new UserChannel1Array(data, USER_CHANNEL_1);
			m_userchannel2 = new UserChannel2Array(data, USER_CHANNEL_2);

			// When the setting is on, each G array reads the other axis's column, so LateralG and
			// LongitudinalG keep meaning their axis.
			if (AnalogueSettings.GChannelsSwapped)
			{
				m_lateralg = new LateralGArray(data, LONGITUDINAL_G);
				m_longitudinalg = new LongitudinalGArray(data, LATERAL_G);
			}
			else
			{
				m_lateralg = new LateralGArray(data, LATERAL_G);
				m_longitudinalg = new LongitudinalGArray(data, LONGITUDINAL_G);
			}
			m_batteryvoltage = new BatteryVoltageArray(data, BATTERY_VOLTAGE);

			// Built from the wheel and engine speed arrays, so it must come after both are
			// constructed.
			m_gearratio = new GearRatioArray(m_wheelspeed, m_enginespeed);
		}

		public int Samples
		{
			get{return m_samples;}
		}
		public LapDistanceArray LapDistance
		{
			get {return m_lapdistance;}
		}
		public LapTimeArray LapTime
		{
			get {return m_laptime;}
		}
		public WheelSpeedArray WheelSpeed
		{
			get {return m_wheelspeed;}
		}
		public EngineSpeedArray EngineSpeed
		{
			get {return m_enginespeed;}
		}
		public FuelLevelArray FuelLevel
		{
			get {return m_fuellevel;}
		}
		public OilTemperatureArray OilTemperature
		{
			get {return m_oiltemperature;}
		}
		public WaterTemperatureArray WaterTemperature
		{
			get {return m_watertemperature;}
		}
		public OilPressureArray OilPressure
		{
			get {return m_oilpressure;}
		}
		public UserChannel1Array UserChannel1
		{
			get {return m_userchannel1;}
		}
		public UserChannel2Array UserChannel2
		{
			get {return m_userchannel2;}
		}
		public LateralGArray LateralG
		{
			get {return m_lateralg;}
		}
		public LongitudinalGArray LongitudinalG
		{
			get {return m_longitudinalg;}
		}
		public BatteryVoltageArray BatteryVoltage
		{
			get {return m_batteryvoltage;}
		}
        public GearRatioArray GearRatio
        {
            get { return m_gearratio; }
        }

		/// <summary>
		/// Returns the first sample whose distance is at least the target; with distances 2, 4, 6
		/// and target 5 the result is 2. A target beyond every sample also returns 0, the same as
		/// the start of the lap.
		/// </summary>
		public int GetSampleFromDistance(float distance)
		{
			int retVal = 0;
			for (int i = 0; i < Samples; i++)
			{
                if (LapDistance.Values[i] >= distance)
                {
                    retVal = i;
                    break;
                }
			}
			return retVal;
		}

		/// <summary>
		/// Same first-match scan over lap time; a time later than every sample returns 0.
		/// </summary>
		public int GetSampleFromTime(float time)
		{
			int retVal = 0;
			for (int i = 0; i < Samples; i++)
			{
				if (LapTime.Values[i] >= time)
				{
					retVal = i;
					break;
				}
			}
			return retVal;
		}
    }
}
