using System;
using System.IO;

namespace SelriNia.Podium{
	/// <summary>Creates and maintains Podium's parameter frame</summary>
	public class ParameterFrame{

#region Constants and Enumerations

		/// <summary>
		/// The frame is 64 bytes long. The ADDR_ constants below are offsets into it.
		/// </summary>
		private const int PARAMETER_FRAME_START = 0;
		private const int PARAMETER_FRAME_LENGTH = 64;

		// Bytes in parameter frame
		private const int ADDR_INPUT_FPOINTER_L = 0;		// Byte 0
		private const int ADDR_INPUT_FPOINTER_H = 1;		// Byte 1	
		private const int ADDR_LAP_TABLE_CURRENT_TP = 2;	// Byte 2
		private const int ADDR_LAP_TABLE_BEST_TP = 3;		// Byte 3
		/// <summary>
		/// Byte 4 holds the XOR of bytes 0–3, and byte 63 holds the XOR of bytes 5–62. See
		/// UpdatePointerLRC and UpdateParameterLRC.
		/// </summary>
		private const int ADDR_POINTER_LRC = 4;				// Byte 4	
		private const int ADDR_NO_OF_LAPS_STORED = 5;		// Byte 5
		private const int ADDR_HOLD_TIME = 6;				// Byte 6
		private const int ADDR_BLANK_TIME = 7;				// Byte 7	
		private const int ADDR_CHANNEL_NUMBER = 8;			// Byte 8
		private const int ADDR_IN_CHANNEL = 9;				// Byte 9
		private const int ADDR_MAGNETS = 10;				// Byte 10
		private const int ADDR_CIRC = 11;					// Byte 11
		private const int ADDR_ODO_L = 12;					// Byte 12
		private const int ADDR_ODO_H = 13;					// Byte 13
		private const int ADDR_WHEEL_TURNS_PER_SAMPLE = 14; // Byte 14
		private const int ADDR_NO_PULSES_PER_2REV = 15;		// Byte 15
		private const int ADDR_CONFIG_0 = 16;				// Byte 16	
		private const int ADDR_CONFIG_1 = 17;				// Byte 17	
		private const int ADDR_EE_SESSION = 18;				// Byte 18	
		private const int ADDR_BRIGHT_SET = 19;				// Byte 19	
		private const int ADDR_BEST_LAPTIME_L = 20;			// Byte 20		
		private const int ADDR_BEST_LAPTIME_H = 21;			// Byte 21	
		private const int ADDR_BEST_LAPTIME_U = 22;			// Byte 22	
		private const int ADDR_BEST_LAP = 23;				// Byte 23		
		private const int ADDR_SOFTWARE_REV = 24;			// Byte 24	
		private const int ADDR_GAUGE1_LIMIT = 25;			// Byte 25
		private const int ADDR_GAUGE2_LIMIT = 26;			// Byte 26
		private const int ADDR_GAUGE3_LIMIT = 27;			// Byte 27
		private const int ADDR_GAUGE4_LIMIT = 28;			// Byte 28
		private const int ADDR_EE_ADD_ERRORS = 29;			// Byte 29	
		private const int ADDR_RPM_LIGHT1 = 30;				// Byte 30
		private const int ADDR_RPM_LIGHT2 = 31;				// Byte 31
		private const int ADDR_RPM_LIGHT3 = 32;				// Byte 32
		private const int ADDR_RPM_LIGHT4 = 33;				// Byte 33
		private const int ADDR_RPM_LIGHT5 = 34;				// Byte 34
		private const int ADDR_RPM_LIGHT6 = 35;				// Byte 35
		private const int ADDR_RPM_LIGHT7 = 36;				// Byte 36
		private const int ADDR_RPM_LIGHT8 = 37;				// Byte 37
		private const int ADDR_RPM_LIGHT9 = 38;				// Byte 38
		private const int ADDR_TELL_TALE_L = 39;			// Byte 39
		private const int ADDR_TELL_TALE_H = 40;			// Byte 40
		private const int ADDR_GEAR1 = 41;					// Byte 41
		private const int ADDR_GEAR2 = 42;					// Byte 42
		private const int ADDR_GEAR3 = 43;					// Byte 43
		private const int ADDR_GEAR4 = 44;					// Byte 44
		private const int ADDR_GEAR5 = 45;					// Byte 45
		private const int ADDR_GEAR6 = 46;					// Byte 46
		private const int ADDR_GEAR7 = 47;					// Byte 47
		private const int ADDR_GEAR8 = 48;					// Byte 48
		private const int ADDR_MIN_TACHO_PULSE = 49;		// Byte 49
		//					RESERVED						// Bytes 50-62
		private const int ADDR_PARAMETER_LRC = 63;			// Byte 63

		private const int RPM_LIGHT_SCALE = 100;

		// Bits in configuration byte 0
		private const byte CONFIG_0_GEAR_FROM_USER2 = 0x01;
		private const byte CONFIG_0_NEUTRAL_LOW = 0x02;
		private const byte CONFIG_0_HOURS_MINS = 0x04;
		private const byte CONFIG_0_DATA_LOGGING = 0x08;
		private const byte CONFIG_0_FUEL_DELAY = 0x10;
		private const byte CONFIG_0_PERS_NEW_TRACK = 0x20;
		private const byte CONFIG_0_IN_LAP_DONE = 0x40;
		private const byte CONFIG_0_PERF_DISPLAY = 0x80;

		// Bits in configuration byte 1
		private const byte CONFIG_1_SPEED_WIN_DISP0 = 0x01;
		private const byte CONFIG_1_SPEED_WIN_DISP1 = 0x02;
		private const byte CONFIG_1_SPEED_WIN_DISP2 = 0x04;
		private const byte CONFIG_1_STOP_SETUP = 0x08;
		private const byte CONFIG_1_DISPLAY_TACHO = 0x10;
		private const byte CONFIG_1_METRIC = 0x20;
		private const byte CONFIG_1_POSITIVE_TACHO = 0x40;
		private const byte CONFIG_1_FUEL_NEG = 0x80;

		// Values of speed window display setting
		private const byte SPEED_WIN_DISP_MASK = 0x07;
		/// <summary>
		/// The low three bits of configuration byte 1 hold the speed window source. The eight
		/// values 0–7 fill the mask exactly, so every bit pattern maps to a SpeedWindowOption
		/// member.
		/// </summary>
		private const byte SPEED_WIN_DISP_SPEED = 0;
		private const byte SPEED_WIN_DISP_OIL_PRESS = 1;
		private const byte SPEED_WIN_DISP_WATER_TEMP = 2;
		private const byte SPEED_WIN_DISP_OIL_TEMP = 3;
		private const byte SPEED_WIN_DISP_BATTERY = 4;
		private const byte SPEED_WIN_DISP_TACHO = 5;
		private const byte SPEED_WIN_DISP_USER_1 = 6;
		private const byte SPEED_WIN_DISP_USER_2 = 7;

		// Values for RCA4.0 parameters
		private const byte RCA40_REL_TIME_RANGE = 0x19;
		private const byte RCA40_SESSION_NUMBER = 0x1A;
		private const byte RCA40_DRIVER_CODE = 0x1B;
		private const byte RCA40_TRACK_CODE = 0x1C;
#endregion

#region User-Defined Types

		/// <summary>Available sources for left window display</summary>
		public enum SpeedWindowOption{
			/// <summary>Wheel speed input</summary>
			WheelSpeed = SPEED_WIN_DISP_SPEED,			// Wheel speed
			/// <summary>Oil pressure input</summary>
			OilPressure = SPEED_WIN_DISP_OIL_PRESS,		// Oil pressure
			/// <summary>Water temperature input</summary>
			WaterTemperature = SPEED_WIN_DISP_WATER_TEMP,	// Water temperature
			/// <summary>Oil temperature input</summary>
			OilTemperature = SPEED_WIN_DISP_OIL_TEMP,		// Oil temperature
			/// <summary>Battery voltage input</summary>
			BatteryVoltage = SPEED_WIN_DISP_BATTERY,		// Battery voltage
			/// <summary>Engine speed derived from tacho input</summary>
			EngineSpeed = SPEED_WIN_DISP_TACHO,			// Engine speed from tacho input
			/// <summary>User channel #1 input</summary>
			UserChannel1 = SPEED_WIN_DISP_USER_1,			// User channel 1
			/// <summary>User channel #2 input</summary>
			UserChannel2 = SPEED_WIN_DISP_USER_2,			// User channel 2
		}
#endregion

		private byte[] m_parameterframe;

		/// <summary>Parameter frame constructor</summary>
		/// <param name="stream">Stream data source</param>
		public ParameterFrame( FileStream stream ){
			if( stream != null && stream.CanRead ){
				try{
					// Always reads from the start of the stream. Bytes the stream does not supply
					// stay zero. With a null or unreadable stream the frame array stays null, and
					// every member then throws NullReferenceException.
					stream.Seek( 0, SeekOrigin.Begin );
					// Initialise parameter frame array
					m_parameterframe = new byte[PARAMETER_FRAME_LENGTH];
					// Read parameter frame into array
					stream.Read( m_parameterframe, 0, m_parameterframe.Length );
				}
				catch{
					throw;
				}
			}
		}

		/// <summary>Alternative parameter frame constructor</summary>
		/// <param name="parameters">Array of parameters</param>
		public ParameterFrame( byte[] parameters ){
			// Initialise parameter frame array
			m_parameterframe = new byte[PARAMETER_FRAME_LENGTH];

			// Copies the first 64 bytes, so later changes to the caller's array do not reach this
			// frame. A shorter array throws IndexOutOfRangeException and a null one throws
			// NullReferenceException. Extra bytes are ignored.
			for( int i = 0; i < PARAMETER_FRAME_LENGTH; ++i ){
				m_parameterframe[i] = parameters[i];
			}
		}

		#region Fastest Lap Pointer

		/// <summary>Gets address of most recently stored lap data</summary>
		public int LapEndPointer{
			get{
				byte bl = m_parameterframe[0];
				byte bh = m_parameterframe[1];
				// Little-endian 16-bit value from bytes 0 and 1. Example: low 0x34 and high 0x12
				// give 0x1234. Range 0–65535.
				return 256*bh + bl;
			}
		}

		/// <summary>Gets number of fastest lap stored in the Podium's memory</summary>
		public int FastestLap{
			get{
				// Byte 3 is halved with integer division: 14 gives lap 7, and 15 also gives 7.
				return m_parameterframe[3]/2;
			}
		}

		/// <summary>Resets records of current and best lap times</summary>
		public void ResetLapMemory(){
			// Bytes 2 and 3 lie in the pointer range, so the pointer LRC in byte 4 is refreshed,
			// not byte 63.
			m_parameterframe[2] = 0;
			m_parameterframe[3] = 0;
			UpdatePointerLRC();
		}

		#endregion

		#region Lap Count

		/// <summary>Gets number of laps stored in the Podium's memory</summary>
		public int LapCount{
			get{
				// Example: a stored 200 reads as 96.
				int count = Math.Min( (int)m_parameterframe[5], 96 );	// Can only store 96 laps
				return count;
			}
		}

		#endregion

		#region Hold Time

		/// <summary>Gets or sets hold time</summary>
		public byte HoldTime{
			get{
				return m_parameterframe[6];
			}
			set{
				m_parameterframe[6] = value;
				// Every parameter setter writes its byte first and only then recomputes byte 63.
				// Reversing that order would leave a stale checksum.
				UpdateParameterLRC();
			}
		}

		#endregion

		#region Blank Time

		/// <summary>Gets or sets blank time</summary>
		public byte BlankTime{
			get{
				return m_parameterframe[7];
			}
			set{
				m_parameterframe[7] = value;
				UpdateParameterLRC();
			}
		}

		#endregion

		#region Channel Number

		/// <summary>Gets or sets infrared channel number to be used</summary>
		public byte ChannelNumber{
			get{
				return m_parameterframe[8];
			}
			set{
				m_parameterframe[8] = value;
				UpdateParameterLRC();
			}
		}

		#endregion

		#region In-Channel

		/// <summary>Gets or sets beacon in-channel</summary>
		public byte InChannel{
			get{
				return m_parameterframe[9];
			}
			set{
				m_parameterframe[9] = value;
				UpdateParameterLRC();
			}
		}

		#endregion

		#region Wheel magnets

		/// <summary>Gets or sets number of magnets on speed sensor wheel</summary>
		public byte WheelMagnets{
			get{
				return m_parameterframe[ADDR_MAGNETS];
			}
			set{
				m_parameterframe[ADDR_MAGNETS] = value;
				UpdateParameterLRC();
			}
		}

		#endregion

		#region Wheel circumference

		/// <summary>Gets or sets circumference of speed sensor wheel</summary>
		public byte WheelCircumference{
			get{
				return m_parameterframe[ADDR_CIRC];
			}
			set{
				m_parameterframe[ADDR_CIRC] = value;
				UpdateParameterLRC();
			}
		}

		#endregion

		#region Odometer

		/// <summary>Gets odometer value</summary>
		public int Odometer{
			get{
				byte bl = m_parameterframe[ADDR_ODO_L];
				byte bh = m_parameterframe[ADDR_ODO_H];
				// Same little-endian layout as LapEndPointer, using bytes 12 (low) and 13 (high).
				return 256*bh + bl;
			}
		}

		/// <summary>Resets odometer</summary>
		public void ResetOdometer(){
			m_parameterframe[ADDR_ODO_L] = 0;
			m_parameterframe[ADDR_ODO_H] = 0;
			// Bytes 12 and 13 lie inside the 5–62 range, so the parameter LRC must be refreshed.
			UpdateParameterLRC();
		}

		#endregion

		#region Wheel turns per sample

		/// <summary>Gets value of Wheel Turns per Sample parameter</summary>
		public byte WheelTurnsPerSample{
			get{
				return m_parameterframe[ADDR_WHEEL_TURNS_PER_SAMPLE];
			}
			set{
				m_parameterframe[ADDR_WHEEL_TURNS_PER_SAMPLE] = value;
				UpdateParameterLRC();
			}
		}

		#endregion

		#region Pulses per 2 revs

		/// <summary>Gets value of Pulses per 2 Revolutions parameter</summary>
		public byte PulsesPer2Rev{
			get{
				return m_parameterframe[ADDR_NO_PULSES_PER_2REV];
			}
			set{
				m_parameterframe[ADDR_NO_PULSES_PER_2REV] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets the minimum period of the tacho signal</summary>
		/// <remarks>Stored in the frame as half of the value</remarks>
		public int MinTachoPulse{
			get{
				// Stored halved, so the value read back is always even.
				return m_parameterframe[ADDR_MIN_TACHO_PULSE] * 2;
			}
			set{
				// Odd values lose one: setting 7 stores 3 and reads back 6. Values above 511 wrap
				// in the byte cast under the default unchecked context: 600 stores 44 and reads
				// back 88.
				m_parameterframe[ADDR_MIN_TACHO_PULSE] = (byte)(value/2);
				UpdateParameterLRC();
			}
		}

		#endregion

		#region Config Byte 0

		/// <summary>Gets configuration byte 0</summary>
		public byte Config0{get{ return m_parameterframe[ADDR_CONFIG_0];}}

		/// <summary>Gets or sets whether parameters for gear calculation are from User 2</summary>
		public bool GearFromUser2{
			get{
				return ((m_parameterframe[ADDR_CONFIG_0] & CONFIG_0_GEAR_FROM_USER2) != 0);
			}
			set{
				// Sets or clears only this bit and keeps the other bits of the byte; the other
				// flag setters follow the same pattern. unchecked is needed because ~ turns the
				// byte constant into the int constant −2, and a constant cast to byte would
				// otherwise be rejected at compile time.
				if( value )
					m_parameterframe[ADDR_CONFIG_0] |= CONFIG_0_GEAR_FROM_USER2;
				else
					m_parameterframe[ADDR_CONFIG_0] &= unchecked((byte)~CONFIG_0_GEAR_FROM_USER2);
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets whether neutral gear input is active low</summary>
		public bool NeutralLow{
			get{
				return ((m_parameterframe[ADDR_CONFIG_0] & CONFIG_0_NEUTRAL_LOW) != 0);
			}
			set{
				if( value )
					m_parameterframe[ADDR_CONFIG_0] |= CONFIG_0_NEUTRAL_LOW;
				else
					m_parameterframe[ADDR_CONFIG_0] &= unchecked((byte)~CONFIG_0_NEUTRAL_LOW);
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets whether hours and minutes should be shown</summary>
		public bool HoursMins{
			get{
				return ((m_parameterframe[ADDR_CONFIG_0] & CONFIG_0_HOURS_MINS) != 0);
			}
			set{
				if( value )
					m_parameterframe[ADDR_CONFIG_0] |= CONFIG_0_HOURS_MINS;
				else
					m_parameterframe[ADDR_CONFIG_0] &= unchecked((byte)~CONFIG_0_HOURS_MINS);
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets whether to log data in the Podium's memory</summary>
		public bool DataLogging{
			get{
				return ((m_parameterframe[ADDR_CONFIG_0] & CONFIG_0_DATA_LOGGING) != 0);
			}
			set{
				if( value )
					m_parameterframe[ADDR_CONFIG_0] |= CONFIG_0_DATA_LOGGING;
				else
					m_parameterframe[ADDR_CONFIG_0] &= unchecked((byte)~CONFIG_0_DATA_LOGGING);
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets whether fuel warning is delayed</summary>
		public bool FuelDelay{
			get{
				return ((m_parameterframe[ADDR_CONFIG_0] & CONFIG_0_FUEL_DELAY) != 0);
			}
			set{
				if( value )
					m_parameterframe[ADDR_CONFIG_0] |= CONFIG_0_FUEL_DELAY;
				else
					m_parameterframe[ADDR_CONFIG_0] &= unchecked((byte)~CONFIG_0_FUEL_DELAY);
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets whether to display performance</summary>
		/// <returns>True if performance is being displayed</returns>
		public bool PerformanceDisplay{
			get{
				return ((m_parameterframe[ADDR_CONFIG_0] & CONFIG_0_PERF_DISPLAY) != 0);
			}
			set{
				if( value )
					m_parameterframe[ADDR_CONFIG_0] |= CONFIG_0_PERF_DISPLAY;
				else
					m_parameterframe[ADDR_CONFIG_0] &= unchecked((byte)~CONFIG_0_PERF_DISPLAY);
				UpdateParameterLRC();
			}
		}
		#endregion

		#region Config Byte 1

		/// <summary>Gets configuration byte 1</summary>
		public byte Config1{get{ return m_parameterframe[ADDR_CONFIG_1];}}

		/// <summary>Gets or sets source of left window display</summary>
		public SpeedWindowOption SpeedWindowDisplay{
			get{
				// Only the low three bits are read; the flag bits above them are masked off.
				return (SpeedWindowOption)(m_parameterframe[ADDR_CONFIG_1] & SPEED_WIN_DISP_MASK);
			}
			// Clearing first matters: changing OilTemperature (3) to BatteryVoltage (4) by OR
			// alone would give 7, UserChannel2. A value outside 0–7 would also set flag bits above
			// the mask; for example, 8 sets StopSetup.
			set{
				// Clear display setting
				m_parameterframe[ADDR_CONFIG_1] &= unchecked((byte)~SPEED_WIN_DISP_MASK);
				// Set new value
				m_parameterframe[ADDR_CONFIG_1] |= (byte)value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets whether driver can stop Podium display setup</summary>
		public bool StopSetup{
			get{
				return ((m_parameterframe[ADDR_CONFIG_1] & CONFIG_1_STOP_SETUP) != 0);
			}
			set{
				if( value )
					m_parameterframe[ADDR_CONFIG_1] |= CONFIG_1_STOP_SETUP;
				else
					m_parameterframe[ADDR_CONFIG_1] &= unchecked((byte)~CONFIG_1_STOP_SETUP);
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets whether the Podium displays engine speed from the tacho input</summary>
		public bool DisplayTacho{
			get{
				return ((m_parameterframe[ADDR_CONFIG_1] & CONFIG_1_DISPLAY_TACHO) != 0);
			}
			set{
				if( value )
					m_parameterframe[ADDR_CONFIG_1] |= CONFIG_1_DISPLAY_TACHO;
				else
					m_parameterframe[ADDR_CONFIG_1] &= unchecked((byte)~CONFIG_1_DISPLAY_TACHO);
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets whether the Podium uses metric distance and speed</summary>
		public bool Metric{
			get{
				return ((m_parameterframe[ADDR_CONFIG_1] & CONFIG_1_METRIC) != 0);
			}
			set{
				if( value )
					m_parameterframe[ADDR_CONFIG_1] |= CONFIG_1_METRIC;
				else
					m_parameterframe[ADDR_CONFIG_1] &= unchecked((byte)~CONFIG_1_METRIC);
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets sense of Tacho Pulse input</summary>
		public bool PositiveTachoPulse{
			get{
				return ((m_parameterframe[ADDR_CONFIG_1] & CONFIG_1_POSITIVE_TACHO) != 0);
			}
			set{
				if( value )
					m_parameterframe[ADDR_CONFIG_1] |= CONFIG_1_POSITIVE_TACHO;
				else
					m_parameterframe[ADDR_CONFIG_1] &= unchecked((byte)~CONFIG_1_POSITIVE_TACHO);
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets sense of Fuel Warning input</summary>
		public bool FuelNeg{
			get{
				return ((m_parameterframe[ADDR_CONFIG_1] & CONFIG_1_FUEL_NEG) != 0);
			}
			set{
				if( value )
					m_parameterframe[ADDR_CONFIG_1] |= CONFIG_1_FUEL_NEG;
				else
					m_parameterframe[ADDR_CONFIG_1] &= unchecked((byte)~CONFIG_1_FUEL_NEG);
				UpdateParameterLRC();
			}
		}

		#endregion

		#region Session Number

		/// <summary>Gets value of EEPROM session number</summary>
		public byte SessionNumber{get{ return m_parameterframe[ADDR_EE_SESSION];}}

		/// <summary>Sets session number back to zero</summary>
		public void ResetSessionNumber(){
			// Byte 18 is in the parameter range, so byte 63 is refreshed.
			m_parameterframe[ADDR_EE_SESSION] = 0;
			UpdateParameterLRC();
		}

		#endregion

		#region Brightness Setting

		/// <summary>Gets or sets brightness setting selected by driver</summary>
		public byte BrightnessSetting{
			get{
				return m_parameterframe[ADDR_BRIGHT_SET];
			}
			set{
				m_parameterframe[ADDR_BRIGHT_SET] = value;
				UpdateParameterLRC();
			}
		}
		#endregion

		#region Best Lap-Time

		/// <summary>Gets fastest lap time</summary>
		public LapTime BestLapTime{
			get{
				byte bu = m_parameterframe[ADDR_BEST_LAPTIME_U];
				byte bh = m_parameterframe[ADDR_BEST_LAPTIME_H];
				// Passed to LapTime most significant byte first: byte 22, then 21, then 20.
				byte bl = m_parameterframe[ADDR_BEST_LAPTIME_L];
				// Return lap time as a 3-byte value
				return new LapTime( bu, bh, bl );
			}
		}

		#endregion

		#region Best Lap Number

		/// <summary>Gets number of lap in which fastest time was recorded</summary>
		public byte BestLap{get{ return m_parameterframe[ADDR_BEST_LAP];}}

		#endregion

		#region Software Revision

		/// <summary>Gets version of main program</summary>
		public byte SoftwareRevision{get{ return m_parameterframe[ADDR_SOFTWARE_REV];}}

		#endregion

		#region Gauge Limit Values

		/// <summary>Gets or sets fuel gauge limit</summary>
		public byte FuelGaugeLimit{
			// Bytes 25–28 are also read by the RCA4.0 properties under other names, so writing a
			// gauge limit changes those values too.
			get{
				return m_parameterframe[ADDR_GAUGE1_LIMIT];
			}
			set{
				m_parameterframe[ADDR_GAUGE1_LIMIT] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets oil temperature gauge limit</summary>
		public byte OilTemperatureGaugeLimit{
			get{
				return m_parameterframe[ADDR_GAUGE2_LIMIT];
			}
			set{
				m_parameterframe[ADDR_GAUGE2_LIMIT] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets water temperature gauge limit</summary>
		public byte WaterTemperatureGaugeLimit{
			get{
				return m_parameterframe[ADDR_GAUGE3_LIMIT];
			}
			set{
				m_parameterframe[ADDR_GAUGE3_LIMIT] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets oil pressure gauge limit</summary>
		public byte OilPressureGaugeLimit{
			get{
				return m_parameterframe[ADDR_GAUGE4_LIMIT];
			}
			set{
				m_parameterframe[ADDR_GAUGE4_LIMIT] = value;
				UpdateParameterLRC();
			}
		}

		#endregion

		#region RPM Display

		/// <summary>Gets or sets RPM limit to activate first LED in RPM display</summary>
		public byte RPMLight1{
			get{
				return m_parameterframe[ADDR_RPM_LIGHT1];
			}
			set{
				m_parameterframe[ADDR_RPM_LIGHT1] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets RPM limit to activate second of the nine LEDs in RPM display</summary>
		public byte RPMLight2{
			get{
				return m_parameterframe[ADDR_RPM_LIGHT2];
			}
			set{
				m_parameterframe[ADDR_RPM_LIGHT2] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets RPM limit to activate third of the nine LEDs in RPM display</summary>
		public byte RPMLight3{
			get{
				return m_parameterframe[ADDR_RPM_LIGHT3];
			}
			set{
				m_parameterframe[ADDR_RPM_LIGHT3] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets RPM limit to activate fourth of the nine LEDs in RPM display</summary>
		public byte RPMLight4{
			get{
				return m_parameterframe[ADDR_RPM_LIGHT4];
			}
			set{
				m_parameterframe[ADDR_RPM_LIGHT4] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets RPM limit to activate fifth of the nine LEDs in RPM display</summary>
		public byte RPMLight5{
			get{
				return m_parameterframe[ADDR_RPM_LIGHT5];
			}
			set{
				m_parameterframe[ADDR_RPM_LIGHT5] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets RPM limit to activate sixth of the nine LEDs in RPM display</summary>
		public byte RPMLight6{
			get{
				return m_parameterframe[ADDR_RPM_LIGHT6];
			}
			set{
				m_parameterframe[ADDR_RPM_LIGHT6] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets RPM limit to activate seventh of the nine LEDs in RPM display</summary>
		public byte RPMLight7{
			get{
				return m_parameterframe[ADDR_RPM_LIGHT7];
			}
			set{
				m_parameterframe[ADDR_RPM_LIGHT7] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets RPM limit to activate eighth of the nine LEDs in RPM display</summary>
		public byte RPMLight8{
			get{
				return m_parameterframe[ADDR_RPM_LIGHT8];
			}
			set{
				m_parameterframe[ADDR_RPM_LIGHT8] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets RPM limit to activate ninth of the nine LEDs in RPM display</summary>
		public byte RPMLight9{
			get{
				return m_parameterframe[ADDR_RPM_LIGHT9];
			}
			set{
				m_parameterframe[ADDR_RPM_LIGHT9] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets maximum engine speed</summary>
		public EngineSpeed RPMTellTale{
			get{
				byte bl = m_parameterframe[ADDR_TELL_TALE_L];
				byte bh = m_parameterframe[ADDR_TELL_TALE_H];
				// EngineSpeed takes the high byte first: byte 40, then byte 39.
				return new EngineSpeed( bh, bl );
			}
		}

		/// <summary>Sets RPM tell-tale to zero</summary>
		public void ResetRPMTellTale(){
			m_parameterframe[ADDR_TELL_TALE_L] = 0;
			m_parameterframe[ADDR_TELL_TALE_H] = 0;
			UpdateParameterLRC();
		}

		#endregion

		#region Simulated Gear

		/// <summary>Gets or sets wheel speed for gear 1 at 5000 rpm</summary>
		public byte Gear1{
			get{
				return m_parameterframe[ADDR_GEAR1];
			}
			set{
				m_parameterframe[ADDR_GEAR1] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets wheel speed for gear 2 at 5000 rpm</summary>
		public byte Gear2{
			get{
				return m_parameterframe[ADDR_GEAR2];
			}
			set{
				m_parameterframe[ADDR_GEAR2] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets wheel speed for gear 3 at 5000 rpm</summary>
		public byte Gear3{
			get{
				return m_parameterframe[ADDR_GEAR3];
			}
			set{
				m_parameterframe[ADDR_GEAR3] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets wheel speed for gear 4 at 5000 rpm</summary>
		public byte Gear4{
			get{
				return m_parameterframe[ADDR_GEAR4];
			}
			set{
				m_parameterframe[ADDR_GEAR4] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets wheel speed for gear 5 at 5000 rpm</summary>
		public byte Gear5{
			get{
				return m_parameterframe[ADDR_GEAR5];
			}
			set{
				m_parameterframe[ADDR_GEAR5] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets wheel speed for gear 6 at 5000 rpm</summary>
		public byte Gear6{
			get{
				return m_parameterframe[ADDR_GEAR6];
			}
			set{
				m_parameterframe[ADDR_GEAR6] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets wheel speed for gear 7 at 5000 rpm</summary>
		public byte Gear7{
			get{
				return m_parameterframe[ADDR_GEAR7];
			}
			set{
				m_parameterframe[ADDR_GEAR7] = value;
				UpdateParameterLRC();
			}
		}

		/// <summary>Gets or sets wheel speed for gear 8 at 5000 rpm</summary>
		public byte Gear8{
			get{
				return m_parameterframe[ADDR_GEAR8];
			}
			set{
				m_parameterframe[ADDR_GEAR8] = value;
				UpdateParameterLRC();
			}
		}
		#endregion

		#region RCA4.0

		/// <summary>Gets time range to store before and after each lap</summary>
		public byte RCA40RelativeTimeRange{get{ return m_parameterframe[ADDR_GAUGE1_LIMIT];}}

		/// <summary>Gets session Number</summary>
		public byte RCA40SessionNumber{get{ return m_parameterframe[ADDR_GAUGE2_LIMIT];}}

		/// <summary>Gets driver code</summary>
		public byte RCA40DriverCode{get{ return m_parameterframe[ADDR_GAUGE3_LIMIT];}}

		/// <summary>Gets track code</summary>
		public byte RCA40TrackCode{get{ return m_parameterframe[ADDR_GAUGE4_LIMIT];}}
		#endregion

		#region IsSampleDistanceValid

		/// <summary>Gets whether it is valid to calculate distance travelled in one sample interval</summary>
		/// <returns>True if number of magnets, circumference of wheel and wheel turns per sample are all non-zero</returns>
		public bool IsSampleDistanceValid{
			get{
				bool valid = false;
				valid = (WheelMagnets != 0) && (WheelCircumference != 0) && (WheelTurnsPerSample != 0);
				return valid;
			}
		}

		#endregion

		#region ToByteArray()

		/// <summary>Returns parameter frame as a 64-element array of bytes</summary>
		/// <returns>The parameter frame</returns>
		public byte[] ToByteArray(){
			// Returns the internal array, not a copy. Writes made through it bypass both LRC
			// updates.
			return m_parameterframe;
		}
		#endregion

		#region ToString()

		/// <summary>Describes the parameter settings as text, one setting per line</summary>
		/// <returns>Description of the parameter frame</returns>
		public override string ToString(){
			// Reads through the properties, so the same decoding applies here: FastestLap is
			// halved and LapCount is capped at 96.
			string s = "Fastest lap is lap " + FastestLap + "\n";
			s += "Number of laps stored is " + LapCount + "\n";
			s += "Hold time is " + HoldTime + " seconds\n";
			s += "Blank time is " + BlankTime + " seconds\n";
			s += "Channel number is " + ChannelNumber + "\n";
			s += "In channel is " + InChannel + "\n";
			s += "Wheel magnets is " + WheelMagnets + "\n";
			s += "Wheel circumference is " + WheelCircumference + " cm\n";
			s += "Odometer is " + Odometer + " miles\n";
			s += "Wheel turns per sample is " + WheelTurnsPerSample + "\n";
			s += "Pulses per 2 revs is " + PulsesPer2Rev + "\n";
			s += "Gear from User Channel 2 is " + GearFromUser2 + "\n";
			s += "Neutral low is " + NeutralLow + "\n";
			s += "Show hours and minutes is " + HoursMins + "\n";
			s += "Enable data logging " + DataLogging + "\n";
			s += "Delay fuel warning is " + FuelDelay + "\n";
			s += "Display performance is " + PerformanceDisplay + "\n";
			s += "Speed window display is " + SpeedWindowDisplay + "\n";
			s += "Display tacho is " + DisplayTacho + "\n";
			s += "Use km and kph is " + Metric + "\n";
			s += "Invert fuel input is " + FuelNeg + "\n";
			s += "Brightness setting is " + BrightnessSetting + "\n";
			s += "Best lap time is " + BestLapTime + "\n";
			s += "Best lap is lap " + BestLap + "\n";
			s += "Software revision is " + SoftwareRevision + "\n";
			s += "Fuel gauge limit is " + FuelGaugeLimit + "\n";
			s += "Oil temperature gauge limit is " + OilTemperatureGaugeLimit + "\n";
			s += "Water temperature gauge limit is " + WaterTemperatureGaugeLimit + "\n";
			s += "Oil pressure gauge limit is " + OilPressureGaugeLimit + "\n";
			s += "RPM light 1 is " + RPMLight1 + " rpm\n";
			s += "RPM light 2 is " + RPMLight2 + " rpm\n";
			s += "RPM light 3 is " + RPMLight3 + " rpm\n";
			s += "RPM light 4 is " + RPMLight4 + " rpm\n";
			s += "RPM light 5 is " + RPMLight5 + " rpm\n";
			s += "RPM light 6 is " + RPMLight6 + " rpm\n";
			s += "RPM light 7 is " + RPMLight7 + " rpm\n";
			s += "RPM light 8 is " + RPMLight8 + " rpm\n";
			s += "RPM light 9 is " + RPMLight9 + " rpm\n";
			s += "RPM tell-tale is " + RPMTellTale + "\n";
			s += "Gear ratio 1 is " + Gear1 + " mph per 5000 rpm\n";
			s += "Gear ratio 2 is " + Gear2 + " mph per 5000 rpm\n";
			s += "Gear ratio 3 is " + Gear3 + " mph per 5000 rpm\n";
			s += "Gear ratio 4 is " + Gear4 + " mph per 5000 rpm\n";
			s += "Gear ratio 5 is " + Gear5 + " mph per 5000 rpm\n";
			s += "Gear ratio 6 is " + Gear6 + " mph per 5000 rpm\n";
			s += "Minimum tacho pulse width is " + MinTachoPulse + "ms\n";
			return s;
		}
		#endregion

		#region UpdatePointerLRC

		// Establish LRC for bytes zero to three, and put value in byte four
		private void UpdatePointerLRC(){
			byte lrc = 0;
			// Example: bytes 0x10, 0x02, 0x05, 0x0E give 0x10 ^ 0x02 = 0x12, then ^ 0x05 = 0x17,
			// then ^ 0x0E = 0x19. Byte 4 is excluded, so the XOR over bytes 0–4 of a consistent
			// frame is zero.
			for( int i = 0; i < 4; ++i ){
				lrc ^= m_parameterframe[i];
			}
			m_parameterframe[ADDR_POINTER_LRC] = lrc;
		}
		#endregion

		#region UpdateParameterLRC

		// Establish LRC for bytes five to 62 (Podium parameters), and put value in byte 63
		private void UpdateParameterLRC(){
			byte lrc = 0;
			// Starts at 5 so the pointer LRC in byte 4 never feeds this sum. It also covers
			// read-only bytes and reserved bytes 50–62. Byte 63 is excluded, so the XOR over bytes
			// 5–63 of a consistent frame is zero.
			for( int i = 5; i < ADDR_PARAMETER_LRC; ++i ){
				lrc ^= m_parameterframe[i];
			}
			m_parameterframe[ADDR_PARAMETER_LRC] = lrc;
		}
		#endregion
	}
}
