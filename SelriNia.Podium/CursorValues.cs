/*
 * Captures every channel of a lap at one sample index in a single record, so the cursor display
 * can read time, distance and channel readings without going back to the lap data. The constructor
 * reads each channel once at that index. The setters replace single readings while Sample keeps
 * the index it was built with, and ToString lists everything one value per line.
 */
namespace SelriNia.Podium
{
	public class CursorValues
	{
		/// <summary>
		/// The same index is used for all fourteen channel lookups, so it must be valid for every
		/// channel in data, not only for distance and time.
		/// </summary>
		public CursorValues(LapData data, int index)
		{
			m_sample = index;
			m_lapdistance = data.LapDistance[index];
			m_laptime = data.LapTime[index];
			m_wheelspeed = data.WheelSpeed[index];
			m_enginespeed = data.EngineSpeed[index];
			m_fuellevel = data.FuelLevel[index];
			m_oiltemperature = data.OilTemperature[index];
			m_watertemperature = data.WaterTemperature[index];
			m_oilpressure = data.OilPressure[index];
			m_userchannel1 = data.UserChannel1[index];
			m_userchannel2 = data.UserChannel2[index];
			m_lateralg = data.LateralG[index];
			m_longitudinalg = data.LongitudinalG[index];
			m_batteryvoltage = data.BatteryVoltage[index];
			m_gearratio = data.GearRatio[index];
		}

		/// <summary>
		/// The cursor-values tab page compares this with zero when deciding whether to blank a
		/// whole column instead of showing a lap-start reading.
		/// </summary>
		public int Sample
		{
			get { return m_sample; }
		}

		#region Get/Set methods

		/// <summary>
		/// A setter overwrites one reading without changing Sample, so after a set the record need
		/// not match the lap data at that index.
		/// </summary>
		public LapDistance LapDistance
		{
			get { return m_lapdistance; }
			set { m_lapdistance = value; }
		}

		public LapTime LapTime
		{
			get { return m_laptime; }
			set { m_laptime = value; }
		}

		public WheelSpeed WheelSpeed
		{
			get { return m_wheelspeed; }
			set { m_wheelspeed = value; }
		}

		public EngineSpeed EngineSpeed
		{
			get { return m_enginespeed; }
			set { m_enginespeed = value; }
		}

		public FuelLevel FuelLevel
		{
			get { return m_fuellevel; }
			set { m_fuellevel = value; }
		}

		public OilTemperature OilTemperature
		{
			get { return m_oiltemperature; }
			set { m_oiltemperature = value; }
		}

		public WaterTemperature WaterTemperature
		{
			get { return m_watertemperature; }
			set { m_watertemperature = value; }
		}
		
		public OilPressure OilPressure
		{
			get { return m_oilpressure; }
			set { m_oilpressure = value; }
		}

		public UserChannel1 UserChannel1
		{
			get { return m_userchannel1; }
			set { m_userchannel1 = value; }
		}

		public UserChannel2 UserChannel2
		{
			get { return m_userchannel2; }
			set { m_userchannel2 = value; }
		}

		public LateralG LateralG
		{
			get { return m_lateralg; }
			set { m_lateralg = value; }
		}

		public LongitudinalG LongitudinalG
		{
			get { return m_longitudinalg; }
			set { m_longitudinalg = value; }
		}

		public BatteryVoltage BatteryVoltage
		{
			get { return m_batteryvoltage; }
			set { m_batteryvoltage = value; }
		}

		public GearRatio GearRatio
		{
			get { return m_gearratio; }
			set { m_gearratio = value; }
		}

		#endregion

		/// <summary>
		/// Builds fifteen newline-terminated lines: the sample index, then each channel's own
		/// ToString in constructor order. For sample 42 the text starts "This is sample 42", and
		/// its last line is the gear ratio, which also ends in a newline.
		/// </summary>
		override public string ToString()
		{
			string displayString;

			displayString = "This is sample " + Sample + "\n";
			displayString += "Lap distance is " + this.LapDistance.ToString() + "\n";
			displayString += "Lap time is " + this.LapTime.ToString() + "\n";
			displayString += "Wheel speed is " + this.WheelSpeed.ToString() + "\n";
			displayString += "Engine speed is " + this.EngineSpeed.ToString() + "\n";
			displayString += "Fuel level is " + this.FuelLevel.ToString() + "\n";
			displayString += "Oil temperature is " + this.OilTemperature.ToString() + "\n";
			displayString += "Water temperature is " + this.WaterTemperature.ToString() + "\n";
			displayString += "Oil pressure is " + this.OilPressure.ToString() + "\n";
			displayString += "User channel 1 is " + this.UserChannel1.ToString() + "\n";
			displayString += "User channel 2 is " + this.UserChannel2.ToString() + "\n";
			displayString += "Lateral G is " + this.LateralG.ToString() + "\n";
			displayString += "Longitudinal G is " + this.LongitudinalG.ToString() + "\n";
			displayString += "Battery voltage is " + this.BatteryVoltage.ToString() + "\n";
			displayString += "Gear ratio is " + this.GearRatio.ToString() + "\n";
			return displayString;
		}

		/// <summary>
		/// The index the readings were taken at; the remaining fields hold one reading per channel.
		/// </summary>
		private int m_sample;
		private LapDistance m_lapdistance;
		private LapTime m_laptime;
		private WheelSpeed m_wheelspeed;
		private EngineSpeed m_enginespeed;
		private FuelLevel m_fuellevel;
		private OilTemperature m_oiltemperature;
		private WaterTemperature m_watertemperature;
		private OilPressure m_oilpressure;
		private UserChannel1 m_userchannel1;
		private UserChannel2 m_userchannel2;
		private LateralG m_lateralg;
		private LongitudinalG m_longitudinalg;
		private BatteryVoltage m_batteryvoltage;
		private GearRatio m_gearratio;
	}
}
