using System;
using System.IO;

namespace SelriNia.Podium
{
	/// <summary>
	/// Wraps a fixed 32-byte parameter image. Each property reads or writes the byte at its ADDR_
	/// offset, except the wheel circumference, which spans three bytes, and the best lap time,
	/// which spans two.
	/// </summary>
	public class RCA40ParameterFrame
	{
		#region constants

		private const int PARAMETER_FRAME_START = 0;
		private const int PARAMETER_FRAME_LENGTH = 32;

		private const int ADDR_INPUT_FPOINTER_L = 0;
		private const int ADDR_INPUT_FPOINTER_H = 1;
		private const int ADDR_LAP_TABLE_CURRENT_TP = 2;
		private const int ADDR_LAP_TABLE_BEST_TP = 3;
		private const int ADDR_NO_OF_LAPS_STORED = 4;
		private const int ADDR_HOLD_TIME = 5;
		private const int ADDR_BLANK_TIME = 6;
		private const int ADDR_CHANNEL_NUMBER = 7;
		private const int ADDR_IN_CHANNEL = 8;
		private const int ADDR_REL_TIME_RANGE = 9;
		private const int ADDR_MAGNETS = 10;
		private const int ADDR_CIRC_C = 11;
		private const int ADDR_CIRC_D = 12;
		private const int ADDR_CIRC_U = 13;
		private const int ADDR_WHEEL_INTS = 14;
		private const int ADDR_NO_PULSES_PER_2REV = 15;
		private const int ADDR_CONFIG_0 = 16;
		private const int ADDR_CONFIG_1 = 17;
		private const int ADDR_EE_SESSION = 18;
		private const int ADDR_EE_DRIVER = 19;
		private const int ADDR_EE_TRACK = 20;
		private const int ADDR_BEST_LAPTIME_L = 21;
		private const int ADDR_BEST_LAPTIME_H = 22;
		private const int ADDR_SOFTWARE_REV = 23;
		/// <summary>
		/// Offsets 24 to 29 and 31 have no accessor. They pass through unchanged and are returned
		/// by ToByteArray.
		/// </summary>
		private const int ADDR_MIN_TACHO_PULSE = 30;

		private const byte CONFIG_0_BACKLIGHT_ON = 0x01;	// Backlight on during operation
		private const byte CONFIG_0_BACKLIGHT_HOLD = 0x02;	// Backlight on during Data Hold
		private const byte CONFIG_0_HOURS_MINS = 0x04;		// Display time as 00:00 when set
		private const byte CONFIG_0_PERFORMANCE = 0x08;		// Performance mode
		private const byte CONFIG_0_SPEED = 0x10;			// Display speed when set
		/// <summary>
		/// Bits 0x20 and 0x40 have no property. The flag setters below preserve them because they
		/// only touch their own bit.
		/// </summary>
		private const byte CONFIG_0_PERS_NEW_TRACK = 0x20;
		private const byte CONFIG_0_IN_LAP_DONE = 0x40;

		private const byte CONFIG_1_USER_CHANNEL_1 = 0x01;
		private const byte CONFIG_1_USER_CHANNEL_2 = 0x02;
		private const byte CONFIG_1_ENGINE_SPEED = 0x04;
		private const byte CONFIG_1_ELAPSED_TIME = 0x08;
		#endregion constants

		#region fields

		private byte[] m_parameterframe;

		#endregion fields

		#region constructors

		/// <summary>
		/// Construct a logger parameter frame by reading form the specified file stream
		/// </summary>
		/// <param name="stream"></param>
		public RCA40ParameterFrame(FileStream stream) 
		{
			
			// For a null or unreadable stream the frame stays null, so any later property or
			// ToByteArray use fails.
			if(stream != null && stream.CanRead)
			{
				try
				{
					// The frame is always the first 32 bytes of the file, whatever the stream's
					// current position was.
					stream.Seek(0, SeekOrigin.Begin);
					m_parameterframe = new byte[PARAMETER_FRAME_LENGTH];
					// A new array is zero-filled, so bytes a short read does not reach stay zero.
					stream.Read(m_parameterframe, 0, m_parameterframe.Length);
				}
				catch 
				{ 
					throw; 
				}
			}
		}

		/// <summary>
		/// construct a parameter frame from the specified array of bytes
		/// </summary>
		/// <param name="parameters">array of parameters</param>
		public RCA40ParameterFrame(byte[] parameters) 
		{
			// The bytes are copied, so later changes to the caller's array do not reach this
			// frame. The source needs at least 32 bytes or indexing throws; bytes past 32 are
			// ignored.
			m_parameterframe = new byte[PARAMETER_FRAME_LENGTH];
			for (int i=0; i<PARAMETER_FRAME_LENGTH; i++) 
			{ 
				m_parameterframe[i] = parameters[i];
			}
		}

		/// <summary>
		/// construct a device parameter frame from a logger parameter frame
		/// </summary>
		/// <param name="parameters">parameter frame</param>
		public RCA40ParameterFrame(ParameterFrame parameters) 
		{
			// Anything not assigned below stays zero: input pointer, lap table, laps stored, best
			// lap time and the unused offsets.
			m_parameterframe = new byte[PARAMETER_FRAME_LENGTH];
			HoldTime = parameters.HoldTime;
			BlankTime = parameters.BlankTime;
			ChannelNumber = parameters.ChannelNumber;
			InChannel = parameters.InChannel;
			BarGraphRange = new RCA40BarGraphRange(parameters.RCA40RelativeTimeRange);
			WheelMagnets = parameters.WheelMagnets;
			WheelCircumference = parameters.WheelCircumference;
			WheelInterrupts = parameters.WheelTurnsPerSample;
			PulsesPer2Rev = parameters.PulsesPer2Rev;
			MinTachoPulse = parameters.MinTachoPulse;
			// Both config bytes are copied whole, including bits that have no property here.
			m_parameterframe[ADDR_CONFIG_0] = parameters.Config0;
			m_parameterframe[ADDR_CONFIG_1] = parameters.Config1;
			Session = parameters.RCA40SessionNumber;
			Driver = parameters.RCA40DriverCode;
			Track = parameters.RCA40TrackCode;
			SoftwareRevision = parameters.SoftwareRevision;
		}
		
		public void SetDefaults()
		{
			// Only these fields are reset. Speed, the CONFIG_1 flags, wheel settings, bar graph
			// range and tacho pulse keep their values.
			Session = 0;
			Driver = 0;
			Track = 0;
			ChannelNumber = 0x01;
			InChannel = 0x02;
			HoldTime = 30;
			BlankTime = 10;
			BacklightOn = false;
			BacklightHold = false;
			HoursMins = false;
			PerformanceMode = false;
		}
		#endregion constructors

		/// <summary>
		/// Get the fastest lap that is stored in the logger
		/// </summary>
		public int FastestLap
		{
			get 
			{
				// Integer division, so a stored 7 gives lap 3.
				return m_parameterframe[ADDR_LAP_TABLE_BEST_TP]/2;
			}
		}

		/// <summary>
		/// Zero the current and fastest lap for the logger
		/// </summary>
		public void ResetLapMemory()
		{
			// Zero the current and best lap tachometer pulses
			m_parameterframe[ADDR_LAP_TABLE_CURRENT_TP] = 0;
			// The laps-stored count and best lap time bytes are left as they are.
			m_parameterframe[ADDR_LAP_TABLE_BEST_TP] = 0;
		}

		/// <summary>
		/// Get the number of laps that have been stored so far
		/// </summary>
		public int LapCount
		{
			get 
			{
				return m_parameterframe[ADDR_NO_OF_LAPS_STORED];
			}
		}

		/// <summary>
		/// Get the hold time value(in seconds)
		/// </summary>
		public byte HoldTime
		{
			get 
			{
				return m_parameterframe[ADDR_HOLD_TIME];
			}
			set 
			{
				m_parameterframe[ADDR_HOLD_TIME] = value;
			}
		}

		/// <summary>
		/// Get the blank time value (in seconds)
		/// </summary>
		public byte BlankTime
		{
			get 
			{
				return m_parameterframe[ADDR_BLANK_TIME];
			}
			set 
			{
				m_parameterframe[ADDR_BLANK_TIME] = value;
			}
		}

		/// <summary>
		/// Get the CAN channel number
		/// </summary>
		public byte ChannelNumber
		{
			get 
			{
				return m_parameterframe[ADDR_CHANNEL_NUMBER];
			}
			set 
			{
				m_parameterframe[ADDR_CHANNEL_NUMBER] = value;
			}
		}

		/// <summary>
		/// Get the CAN In channel
		/// </summary>
		public byte InChannel
		{
			get 
			{
				return m_parameterframe[ADDR_IN_CHANNEL];
			}
			set 
			{
				m_parameterframe[ADDR_IN_CHANNEL] = value;
			}
		}

		/// <summary>
		/// Get the relative time bar graph range
		/// </summary>
		public RCA40BarGraphRange BarGraphRange
		{
			get 
			{
				return new RCA40BarGraphRange(m_parameterframe[ADDR_REL_TIME_RANGE]);
			}
			set
			{
				m_parameterframe[ADDR_REL_TIME_RANGE] = value.Index;
			}
		}

		/// <summary>
		/// Get the Number of magnets in the wheel on which the wheel sensor is mounted
		/// </summary>
		public byte WheelMagnets
		{
			get 
			{
				return m_parameterframe[ADDR_MAGNETS];
			}
			set 
			{
				m_parameterframe[ADDR_MAGNETS] = value;
			}
		}

		/// <summary>
		/// Get the wheel circumference
		/// </summary>
		public int WheelCircumference
		{
			get 
			{
				// Stored as one decimal digit per byte, hundreds, tens and units; 203 is held as
				// 2, 0, 3.
				int result = m_parameterframe[ADDR_CIRC_C]*100;
				result += m_parameterframe[ADDR_CIRC_D]*10;
				result += m_parameterframe[ADDR_CIRC_U];
				return result;
			}
			set 
			{
				// Above 999 the hundreds byte exceeds 9: 1234 gives 12, 3, 4, which still reads
				// back as 1234. Values round-trip up to 25599, after which the hundreds byte
				// wraps.
				byte c = (byte)(value/100);
				byte d = (byte)((value-c*100)/10);
				byte u = (byte)(value-c*100-d*10);
				m_parameterframe[ADDR_CIRC_C] = c;
				m_parameterframe[ADDR_CIRC_D] = d;
				m_parameterframe[ADDR_CIRC_U] = u;
			}
		}

		/// <summary>
		/// Get number of wheel interrupts per telemetry sample
		/// </summary>
		public byte WheelInterrupts
		{
			get 
			{
				return m_parameterframe[ADDR_WHEEL_INTS];
			}
			set 
			{
				m_parameterframe[ADDR_WHEEL_INTS] = value;
			}
		}

		/// <summary>
		/// Get pulses per 2 revolutions.
		/// </summary>
		public byte PulsesPer2Rev
		{
			get 
			{
				return m_parameterframe[ADDR_NO_PULSES_PER_2REV];
			}
			set 
			{
				m_parameterframe[ADDR_NO_PULSES_PER_2REV] = value;
			}
		}

		/// <summary>
		/// Get the minimum tachometer pulse width (x2 ms)
		/// </summary>
		public int MinTachoPulse
		{
			get 
			{
				// The byte holds half the width, so readable values are even and range from 0 to
				// 510.
				return m_parameterframe[ADDR_MIN_TACHO_PULSE]*2;
			}
			set 
			{
				// Odd values lose one: 15 is stored as 7 and reads back as 14.
				m_parameterframe[ADDR_MIN_TACHO_PULSE] = (byte)(value/2);
			}
		}

		// CONFIG 0
		public bool BacklightOn
		{
			get 
			{ 
				return (m_parameterframe[ADDR_CONFIG_0] & CONFIG_0_BACKLIGHT_ON) != 0;
			}
			set 
			{
				// ~ on a byte constant yields a negative int, so unchecked is needed to narrow it
				// to a byte mask. The mask clears only this bit.
				if(value) m_parameterframe[ADDR_CONFIG_0] |= CONFIG_0_BACKLIGHT_ON;
				else m_parameterframe[ADDR_CONFIG_0] &= unchecked((byte)(~CONFIG_0_BACKLIGHT_ON));
			}
		}

		public bool BacklightHold 
		{ 
			get 
			{ 
				return (m_parameterframe[ADDR_CONFIG_0] & CONFIG_0_BACKLIGHT_HOLD) != 0;
			}
			set 
			{
				if(value) m_parameterframe[ADDR_CONFIG_0] |= CONFIG_0_BACKLIGHT_HOLD;
				else m_parameterframe[ADDR_CONFIG_0] &= unchecked((byte)(~CONFIG_0_BACKLIGHT_HOLD));
			}
		}

		public bool HoursMins 
		{ 
			get 
			{ 
				return (m_parameterframe[ADDR_CONFIG_0] & CONFIG_0_HOURS_MINS) != 0;
			}
			set 
			{
				if(value) m_parameterframe[ADDR_CONFIG_0] |= CONFIG_0_HOURS_MINS;
				else m_parameterframe[ADDR_CONFIG_0] &= unchecked((byte)(~CONFIG_0_HOURS_MINS));
			}
		}

		public bool PerformanceMode 
		{ 
			get 
			{ 
				return (m_parameterframe[ADDR_CONFIG_0] & CONFIG_0_PERFORMANCE) != 0;
			}
			set 
			{
				if(value) m_parameterframe[ADDR_CONFIG_0] |= CONFIG_0_PERFORMANCE;
				else m_parameterframe[ADDR_CONFIG_0] &= unchecked((byte)(~CONFIG_0_PERFORMANCE));
			}
		}

		public bool Speed 
		{ 
			get 
			{ 
				return (m_parameterframe[ADDR_CONFIG_0] & CONFIG_0_SPEED) != 0;
			}
			set 
			{
				if(value) m_parameterframe[ADDR_CONFIG_0] |= CONFIG_0_SPEED;
				else m_parameterframe[ADDR_CONFIG_0] &= unchecked((byte)(~CONFIG_0_SPEED));
			}
		}

		public bool LapsCompleted
		{
			get
			{
				// True only when every bit of CONFIG_1 is clear, not just one flag.
				return (m_parameterframe[ADDR_CONFIG_1] == 0);
			}
			set
			{
				// Setting true zeroes all of CONFIG_1, which also clears UserChannel1,
				// UserChannel2, EngineSpeed and ElapsedTime. Setting false changes nothing.
				if(value)
					m_parameterframe[ADDR_CONFIG_1] = 0;
			}
		}

		public bool UserChannel1
		{
			get 
			{ 
				return (m_parameterframe[ADDR_CONFIG_1] & CONFIG_1_USER_CHANNEL_1) != 0;
			}
			set 
			{
				if(value) m_parameterframe[ADDR_CONFIG_1] |= CONFIG_1_USER_CHANNEL_1;
				else m_parameterframe[ADDR_CONFIG_1] &= unchecked((byte)(~CONFIG_1_USER_CHANNEL_1));
			}
		}

		public bool UserChannel2
		{
			get 
			{ 
				return (m_parameterframe[ADDR_CONFIG_1] & CONFIG_1_USER_CHANNEL_2) != 0;
			}
			set 
			{
				if(value) m_parameterframe[ADDR_CONFIG_1] |= CONFIG_1_USER_CHANNEL_2;
				else m_parameterframe[ADDR_CONFIG_1] &= unchecked((byte)(~CONFIG_1_USER_CHANNEL_2));
			}
		}

		public bool EngineSpeed
		{
			get 
			{ 
				return (m_parameterframe[ADDR_CONFIG_1] & CONFIG_1_ENGINE_SPEED) != 0;
			}
			set 
			{
				if(value) m_parameterframe[ADDR_CONFIG_1] |= CONFIG_1_ENGINE_SPEED;
				else m_parameterframe[ADDR_CONFIG_1] &= unchecked((byte)(~CONFIG_1_ENGINE_SPEED));
			}
		}

		public bool ElapsedTime
		{
			get 
			{ 
				return (m_parameterframe[ADDR_CONFIG_1] & CONFIG_1_ELAPSED_TIME) != 0;
			}
			set 
			{
				if(value) m_parameterframe[ADDR_CONFIG_1] |= CONFIG_1_ELAPSED_TIME;
				else m_parameterframe[ADDR_CONFIG_1] &= unchecked((byte)(~CONFIG_1_ELAPSED_TIME));
			}
		}

		/// <summary>
		/// Get the session number stored in EEPROM
		/// </summary>
		public byte Session
		{
			get 
			{
				return m_parameterframe[ADDR_EE_SESSION];
			}
			set 
			{
				m_parameterframe[ADDR_EE_SESSION] = value;
			}
		}

		/// <summary>
		/// Get the driver code stored in EEPROM
		/// </summary>
		public byte Driver
		{
			get 
			{
				return m_parameterframe[ADDR_EE_DRIVER];
			}
			set 
			{
				m_parameterframe[ADDR_EE_DRIVER] = value;
			}
		}

		/// <summary>
		/// Get the track code stored in EEPROM
		/// </summary>
		public byte Track
		{
			get 
			{
				return m_parameterframe[ADDR_EE_TRACK];
			}
			set 
			{
				m_parameterframe[ADDR_EE_TRACK] = value;
			}
		}

		public LapTime BestLapTime
		{
			get
			{
				// set the tachometer pulses to zero 
				byte highTP = 0x00;
				// set the milliseconds to the ones stored in parameter frame
				byte highTime = m_parameterframe[ADDR_BEST_LAPTIME_H];
				byte lowTime = m_parameterframe[ADDR_BEST_LAPTIME_L];

				// The tacho pulse part is always zero here, so the result never identifies a lap.
				LapTime result = new LapTime(highTP, highTime, lowTime);
				return result;
			}
		}

		/// <summary>
		/// Get the software revision of the device
		/// </summary>
		public byte SoftwareRevision
		{
			get 
			{
				return m_parameterframe[ADDR_SOFTWARE_REV];
			}
			set 
			{
				m_parameterframe[ADDR_SOFTWARE_REV] = value;
			}
		}

		/// <summary>
		/// Get the values stored in the parameter frame
		/// </summary>
		/// <returns>Returns the array of bytes of the parameter frame</returns>
		public byte[] ToByteArray()
		{
			// This is the internal array, not a copy; writing into it changes this frame directly.
			return m_parameterframe;
		}

		/// <summary>
		/// Write a string containing the values stored in the parameter frame
		/// </summary>
		/// <returns>Returns a string containing the contents of the parameter frame</returns>
		public override string ToString()
		{
			string result = "Fastest lap is lap " + FastestLap + "\n";
			result += "Number of laps stored is " + LapCount + "\n";
			result += "Hold time is " + HoldTime + " seconds\n";
			result += "Blank time is " + BlankTime + " seconds\n";
			result += "Channel number is " + ChannelNumber + "\n";
			result += "In channel is " + InChannel + "\n";
			result += "Wheel magnets is " + WheelMagnets + "\n";
			result += "Wheel circumference is " + WheelCircumference + " cm\n";
			result += "Wheel interrupts per sample is " + WheelInterrupts + "\n";
			result += "Pulses per 2 revs is " + PulsesPer2Rev + "\n";
			result += "Backlight on is " + BacklightOn + "\n";
			result += "Backlight hold is " + BacklightHold + "\n";
			result += "Show hours and minutes is " + HoursMins + "\n";
			result += "Performance mode is " + PerformanceMode + "\n";
			result += "Show speed is " + Speed + "\n";
			result += "Show user channel 1 is " + UserChannel1 + "\n";
			result += "Show user channel 2 is " + UserChannel2 + "\n";
			result += "Show engine speed is " + EngineSpeed + "\n";
			result += "Show elapsed time is " + ElapsedTime + "\n";
			result += "Session number is " + Session + "\n";
			result += "Driver code is " + Driver + "\n";
			result += "Track code is " + Track + "\n";
			result += "Best lap time is " + BestLapTime + "\n";
			result += "Software revision is " + SoftwareRevision + "\n";
			// MinTachoPulse has already been doubled from the stored byte.
			result += "Minimum tacho pulse width is " + MinTachoPulse + "ms\n";

			return result;
		}
	}
}
