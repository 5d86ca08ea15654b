/*
 * Keeps program settings as values under a CurrentVersion subkey of a LocalMachine registry path,
 * shared through one static key. The static constructor opens that key once, writable where
 * allowed and read-only otherwise, and creates it filled with default values when it does not
 * exist. Each property reads or writes that key directly, falling back to its default only when no
 * key could be opened. Values that are not strings or ints are stored as text and read back with
 * Parse.
 */
using System;
using Microsoft.Win32;

namespace SelriNia.Podium
{
	public class ProgramSettings
	{
		#region constant definitions

		private	const string PATH_ROOT=@"SOFTWARE\SelriNia\Podium";
		private	const string PATH_CURRENT_VERSION=@"\CurrentVersion";
		private	const string KEY_DATA_PATH="DataPath";
		private	const string KEY_DEMONSTRATION_MODE="DemonstrationMode";
		private	const string KEY_LAST_CIRCUIT="LastCircuit";
		private	const string KEY_LAST_SESSION_DATE="LastSessionDate";
		private	const string KEY_LAST_SESSION_NAME="LastSessionName";
		private	const string KEY_LAST_DRIVER="LastDriver";
		private	const string KEY_LAST_WEATHER="LastWeather";
		private	const string KEY_LAST_TRACK="LastTrack";
		private	const string KEY_PORT="Port";
		private	const string KEY_SAVE_LAYOUT="SaveLayoutOnExit";
		private	const string KEY_SESSIONS_TODAY="SessionsToday";
		private	const string KEY_SYSTEM_TYPE="SystemType";

		private	const string DEFAULT_DATA_PATH=@"c:\Podium\";
		private	const bool DEFAULT_DEMONSTRATION_MODE=true;
		private	const string DEFAULT_LAST_CIRCUIT="";
		private	const string DEFAULT_LAST_SESSION_NAME="";
		private	const string DEFAULT_LAST_DRIVER="";
		private	const string DEFAULT_LAST_WEATHER="";
		private	const string DEFAULT_LAST_TRACK="";
		private	const int DEFAULT_PORT=1;
		private	const bool DEFAULT_SAVE_LAYOUT=false;
		private	const int DEFAULT_SESSIONS_TODAY=0;

		/// <summary>
		/// Bounds that the Port setter clamps to.
		/// </summary>
		public	const int MIN_PORT=1;
		public	const int MAX_PORT=9;

		#endregion

		#region public enumerated types

		public enum SystemType
		{
			None,
			LapTimer,
			SteeringWheel
		}

		#endregion

		#region local variable for loaded path
		/// <summary>
		/// Captured once when the class is first used, so later changes to the current directory do
		/// not affect it.
		/// </summary>
		static private	string m_workingdirectory;
		#endregion

		#region local variable for registry key
		static private	RegistryKey m_keysettings;
		#endregion

		#region static constructor
		/// <summary>
		/// Runs once, before the first use of any member. A newly created key receives a value for
		/// each setting through the property setters, so later getters find stored entries.
		/// </summary>
		static ProgramSettings()
		{
			m_workingdirectory=System.IO.Directory.GetCurrentDirectory();

			string path=PATH_ROOT+PATH_CURRENT_VERSION;
			m_keysettings=OpenKey(path);

			// initialize registry settings if they don't exist
			if(m_keysettings==null)
			{
				m_keysettings=Registry.LocalMachine.CreateSubKey(path);

				if(m_keysettings!=null)
				{
					DataLogger=SystemType.None;
					DataPath=DEFAULT_DATA_PATH;
					LastCircuit=DEFAULT_LAST_CIRCUIT;
					LastSessionDate=DateTime.MinValue;
					LastSessionName=DEFAULT_LAST_SESSION_NAME;
					LastDriver=DEFAULT_LAST_DRIVER;
					LastWeather=DEFAULT_LAST_WEATHER;
					LastTrack=DEFAULT_LAST_TRACK;
					Port=DEFAULT_PORT;
					DemonstrationMode=DEFAULT_DEMONSTRATION_MODE;
					SaveLayoutOnExit=DEFAULT_SAVE_LAYOUT;
					ResetSessionsToday();
				}
			}
		}

		#endregion

		#region registry keys

		/// <summary>
		/// Opens a key of the machine's settings for writing, or read only where writing is refused.
		/// </summary>
		public static RegistryKey OpenKey(string path)
		{
			try
			{
				return Registry.LocalMachine.OpenSubKey(path,true);
			}
			catch(System.Security.SecurityException)
			{
				return Registry.LocalMachine.OpenSubKey(path);
			}
		}

		#endregion

		#region public properties

		/// <summary>
		/// Returns the root path only, without the CurrentVersion subkey the settings actually live
		/// under.
		/// </summary>
		public static string Key
		{
			get{return PATH_ROOT;}
		}

		public static string DataPath
		{
			get
			{
				string val=DEFAULT_DATA_PATH;

				if(m_keysettings!=null)
				{
					// When the key exists but the value is absent, GetValue returns null rather
					// than the default.
					val=(string)m_keysettings.GetValue(KEY_DATA_PATH);
				}

				return val;
			}
			set
			{
				if(m_keysettings!=null)
				{
					m_keysettings.SetValue(KEY_DATA_PATH,value);
				}
			}
		}

		public static bool DemonstrationMode
		{
			get
			{
				bool val=DEFAULT_DEMONSTRATION_MODE;

				if(m_keysettings!=null)
				{
					// A bool written by the setter is stored as the text "True" or "False", which
					// Boolean.Parse reads back.
					val=Boolean.Parse((string)m_keysettings.GetValue(KEY_DEMONSTRATION_MODE,val.ToString()));
				}

				return val;
			}
			set
			{
				if(m_keysettings!=null)
				{
					m_keysettings.SetValue(KEY_DEMONSTRATION_MODE,value);
				}
			}
		}

		public static string LastCircuit
		{
			get
			{
				string val=DEFAULT_LAST_CIRCUIT;

				if(m_keysettings!=null)
				{
					val=(string)m_keysettings.GetValue(KEY_LAST_CIRCUIT);
				}

				return val;
			}
			set
			{
				if(m_keysettings!=null)
				{
					m_keysettings.SetValue(KEY_LAST_CIRCUIT,value);
				}
			}
		}

		public static DateTime LastSessionDate
		{
			get
			{
				DateTime val=DateTime.MinValue;

				if(m_keysettings!=null)
				{
					// The date is stored through its ToString text and parsed with the current
					// culture, so a value written under a different culture may not parse.
					val=DateTime.Parse((string)m_keysettings.GetValue(KEY_LAST_SESSION_DATE,val.ToString()));
				}

				return val;
			}
			set
			{
				if(m_keysettings!=null)
				{
					m_keysettings.SetValue(KEY_LAST_SESSION_DATE,value);
				}
			}
		}

		public static string LastSessionName
		{
			get
			{
				string val=DEFAULT_LAST_SESSION_NAME;

				if(m_keysettings!=null)
				{
					val=(string)m_keysettings.GetValue(KEY_LAST_SESSION_NAME);
				}

				return val;
			}
			set
			{
				if(m_keysettings!=null)
				{
					m_keysettings.SetValue(KEY_LAST_SESSION_NAME,value);
				}
			}
		}

		public static string LastDriver
		{
			get
			{
				string val=DEFAULT_LAST_DRIVER;

				if(m_keysettings!=null)
				{
					val=(string)m_keysettings.GetValue(KEY_LAST_DRIVER);
				}

				return val;
			}
			set
			{
				if(m_keysettings!=null)
				{
					m_keysettings.SetValue(KEY_LAST_DRIVER,value);
				}
			}
		}

		public static string LastWeather
		{
			get
			{
				string val=DEFAULT_LAST_WEATHER;

				if(m_keysettings!=null)
				{
					val=(string)m_keysettings.GetValue(KEY_LAST_WEATHER);
				}

				return val;
			}
			set
			{
				if(m_keysettings!=null)
				{
					m_keysettings.SetValue(KEY_LAST_WEATHER,value);
				}
			}
		}

		public static string LastTrack
		{
			get
			{
				string val=DEFAULT_LAST_TRACK;

				if(m_keysettings!=null)
				{
					val=(string)m_keysettings.GetValue(KEY_LAST_TRACK);
				}

				return val;
			}
			set
			{
				if(m_keysettings!=null)
				{
					m_keysettings.SetValue(KEY_LAST_TRACK,value);
				}
			}
		}

		public static int Port
		{
			get
			{
				int val=DEFAULT_PORT;

				if(m_keysettings!=null)
				{
					// Yields 0 when the value is absent; DEFAULT_PORT applies only when there is
					// no key.
					val=(int)m_keysettings.GetValue(KEY_PORT,0);
				}

				return val;
			}
			set
			{
				// clamp value
				// MIN_PORT <= value <= MAX_PORT
				if(m_keysettings!=null)
				{
					// Out-of-range values are clamped, not rejected: 0 is stored as 1 and 12 as 9.
					if(value<MIN_PORT){value=MIN_PORT;}
					if(value>MAX_PORT){value=MAX_PORT;}
					m_keysettings.SetValue(KEY_PORT,value);
				}
			}
		}

		public static int SessionsToday
		{
			get
			{
				int val=DEFAULT_SESSIONS_TODAY;

				if(m_keysettings!=null)
				{
					val=(int)m_keysettings.GetValue(KEY_SESSIONS_TODAY,0);
				}

				return val;
			}
		}

		public static void ResetSessionsToday()
		{
			if(m_keysettings!=null)
			{
				m_keysettings.SetValue(KEY_SESSIONS_TODAY,0);
			}
		}

		/// <summary>
		/// Reads the stored count through SessionsToday and writes back one more, so 3 becomes 4.
		/// </summary>
		public static void IncrementSessionsToday()
		{
			if(m_keysettings!=null)
			{
				int sessionstoday=SessionsToday;
				sessionstoday++;
				m_keysettings.SetValue(KEY_SESSIONS_TODAY,sessionstoday);
			}
		}

		public static SystemType DataLogger
		{
			get
			{
				SystemType val=SystemType.None;

				if(m_keysettings!=null)
				{
					// The enum is stored as an int, which the cast turns back into a SystemType.
					val=(SystemType)m_keysettings.GetValue(KEY_SYSTEM_TYPE,SystemType.None);
				}

				return val;
			}
			set
			{
				if(m_keysettings!=null)
				{
					m_keysettings.SetValue(KEY_SYSTEM_TYPE,(int)value);
				}
			}
		}

		public static bool IsSystemTypeDefined
		{
			get{return (DataLogger!=SystemType.None);}
		}

		public static bool IsSystemLapTimer
		{
			get{return (DataLogger==SystemType.LapTimer);}
		}

		public static bool IsSystemSteeringWheel
		{
			get{return (DataLogger==SystemType.SteeringWheel);}
		}
	
		public static string WorkingDirectory
		{
			get{return m_workingdirectory;}
		}

		public static bool SaveLayoutOnExit
		{
			get
			{
				bool val=DEFAULT_SAVE_LAYOUT;

				if(m_keysettings!=null)
				{
					val=Boolean.Parse((string)m_keysettings.GetValue(KEY_SAVE_LAYOUT,val.ToString()));
				}

				return val;
			}
			set
			{
				if(m_keysettings!=null)
				{
					m_keysettings.SetValue(KEY_SAVE_LAYOUT,value);
				}
			}
		}

		#endregion

	}
}
