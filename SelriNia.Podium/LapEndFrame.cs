/*
 * Reads one fixed-length lap-end frame from a session file and decodes its fields by byte offset.
 * The constructor seeks to the frame's position and keeps a copy of its bytes. Each property reads
 * those bytes on every access and wraps them in channel value types. Samples is found from a
 * stored pointer to the next frame minus this frame's address. ToString joins the decoded fields
 * into a text summary.
 */
using System.IO;

namespace SelriNia.Podium
{
	public class LapEndFrame
	{
		/// <summary>
		/// Offsets 14 and 15 are each named twice, so MaxUser1 and DriverCode read the same byte,
		/// as do MinUser1 and TrackCode.
		/// </summary>
		private const int ADDR_LAPTIME_L = 0;
		private const int ADDR_LAPTIME_H = 1;
		private const int ADDR_LAPTIME_U = 2;
		private const int ADDR_LAPS_DONE = 3;
		private const int ADDR_SESSION = 4;
		private const int ADDR_CURRENT_LAP_FP_L = 5;
		private const int ADDR_CURRENT_LAP_FP_H = 6;
		private const int ADDR_END_LAP_G0 = 7;
		private const int ADDR_END_LAP_G1 = 8;
		private const int ADDR_END_LAP_G2 = 9;
		private const int ADDR_END_LAP_G3 = 10;
		private const int ADDR_END_LAP_BATTERY = 11;
		private const int ADDR_END_LAP_TELL_TALE_L = 12;
		private const int ADDR_END_LAP_TELL_TALE_H = 13;
		private const int ADDR_END_LAP_MAX_USER1 = 14;
		private const int ADDR_END_LAP_MIN_USER1 = 15;
		private const int ADDR_DRIVER_CODE = 14;
		private const int ADDR_TRACK_CODE = 15;
		
		private byte[] m_lapendframe;
		private int m_frameaddress;
		
		/// <summary>
		/// If the stream is null or unreadable the byte buffer stays null, and every property
		/// except FrameAddress then throws NullReferenceException.
		/// </summary>
		public LapEndFrame(FileStream stream, int frameaddress)
		{
			m_frameaddress = frameaddress;
			if (stream != null)
			{
				if (stream.CanRead)
				{
					// Frames are packed end to end, so with a frame length of 16, frame 10 starts
					// at byte 160.
					long address = frameaddress * SessionFile.FrameLength; 
					try
					{
						stream.Seek(address, SeekOrigin.Begin);
						m_lapendframe = new byte[SessionFile.FrameLength];
						// The count Read returns is not checked; bytes it does not fill stay 0.
						stream.Read(m_lapendframe, 0, m_lapendframe.Length);
					}
					catch
					{
						throw;
					}
				}
			}
		}
		
		public int FrameAddress
		{
			get{return m_frameaddress;}
		}
		
		public LapTime LapTime
		{
			get
			{
				// LapTime takes the upper, high and low bytes in that order.
				return new LapTime(m_lapendframe[ADDR_LAPTIME_U], m_lapendframe[ADDR_LAPTIME_H], m_lapendframe[ADDR_LAPTIME_L]);
			}
		}
		
		public byte LapNumber
		{
			get{return m_lapendframe[ADDR_LAPS_DONE];}
		}
		
		public byte RunNumber
		{
			get{return m_lapendframe[ADDR_SESSION];}
		}

		public int Samples
		{
			get
			{
				byte curlap_H = m_lapendframe[ADDR_CURRENT_LAP_FP_H];
				byte curlap_L = m_lapendframe[ADDR_CURRENT_LAP_FP_L];
				// High byte times 256 plus low byte; e.g. H = 0x01 and L = 0x2C give 300, and with
				// a frame address of 200 the lap holds 100 samples. A pointer below the frame
				// address gives a negative count.
				int nextframe = (curlap_H*256)+curlap_L;
				int samples = nextframe - m_frameaddress;
				return samples;
			}
		}
		
		public FuelLevel FuelLevel
		{
			get{return new FuelLevel(m_lapendframe[ADDR_END_LAP_G0]);}
		}
		
		public OilTemperature OilTemperature
		{
			get{return new OilTemperature(m_lapendframe[ADDR_END_LAP_G1]);}
		}
		
		public WaterTemperature WaterTemperature
		{
			get{return new WaterTemperature(m_lapendframe[ADDR_END_LAP_G2]);}
		}
		
		public OilPressure OilPressure
		{
			get{return new OilPressure(m_lapendframe[ADDR_END_LAP_G3]);}
		}
		
		public BatteryVoltage BatteryVoltage
		{
			get{return new BatteryVoltage(m_lapendframe[ADDR_END_LAP_BATTERY]);}
		}
		
		public EngineSpeed RPMTellTale
		{
			get
			{
				byte rpmtelltale_H = m_lapendframe[ADDR_END_LAP_TELL_TALE_H];
				byte rpmtelltale_L = m_lapendframe[ADDR_END_LAP_TELL_TALE_L];
				// EngineSpeed takes the high byte before the low byte.
				return new EngineSpeed(rpmtelltale_H,rpmtelltale_L);
			}
		}
		
		public UserChannel1 MaxUser1
		{
			get{return new UserChannel1(m_lapendframe[ADDR_END_LAP_MAX_USER1]);}
		}
		
		public UserChannel1 MinUser1
		{
			get{return new UserChannel1(m_lapendframe[ADDR_END_LAP_MIN_USER1]);}
		}
		
        public byte DriverCode
        {
            get { return m_lapendframe[ADDR_DRIVER_CODE]; }
        }
        public byte TrackCode
        {
            get { return m_lapendframe[ADDR_TRACK_CODE]; }
        }
		
		public override string ToString()
		{
			// Every line re-decodes its field from the stored bytes, and each line, including the
			// last, ends with "\n".
			string text = "Lap time is " + LapTime.ToString() + "\n";
			text += "Lap number is " + LapNumber + "\n";
			text += "Run number is " + RunNumber + "\n";
			text += "Fuel level is " + FuelLevel.ToString() + "\n";
			text += "Oil temperature is " + OilTemperature.ToString() + "\n";
			text += "Water temperature is " + WaterTemperature.ToString() + "\n";
			text += "Oil pressure is " + OilPressure.ToString() + "\n";
			text += "Battery voltage is " + BatteryVoltage.ToString() + "\n";
			text += "RPM tell-tale is " + RPMTellTale.ToString() + "\n";
			text += "User 1 maximum is " + MaxUser1.ToString() + "\n";
			text += "User 1 minimum is " + MinUser1.ToString() + "\n";
			text += "Lap contains " + Samples + " samples\n";
			return text;
		}
	}
}
