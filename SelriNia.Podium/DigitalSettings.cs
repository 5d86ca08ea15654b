/*
 * Persists engine-speed and wheel-speed channel settings as named values under a Channels\Digital
 * subkey of the program's registry key. The static constructor opens that key, or creates it. Only
 * when it had to create the key does it write every default, so later reads find real values. Each
 * property goes through a typed Read/Write helper. When the key is unavailable, reads fall back to
 * the constants and writes are dropped. GetChannelCount and GetChannelNames work from the stored
 * value names rather than from the properties.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Resources;

using SelriNia.Analysis;
using SelriNia.Podium;
using SelriNia.Reporting;
using SelriNia.Utilities;

namespace SelriNia.Podium {
	public class DigitalSettings {

	    #region Constants
		/// <summary>
		/// Appended straight onto ProgramSettings.Key to form the subkey name, which is why it
		/// carries its leading backslash.
		/// </summary>
		private const string PATH_DIGITAL			= @"\Channels\Digital";

		/// <summary>
		/// Registry value names. Only the two ending in Name match the "Name" test used by
		/// GetChannelCount and GetChannelNames.
		/// </summary>
		private const string KEY_ENGINE_SPEED_AUTOFIT	= "EngineSpeedAutofit";
		private const string KEY_ENGINE_SPEED_CHECK		= "EngineSpeedCheck";
		private const string KEY_ENGINE_SPEED_FILTER	= "EngineSpeedFilter";
		private const string KEY_ENGINE_SPEED_LABEL		= "EngineSpeedLabel";
		private const string KEY_ENGINE_SPEED_NAME		= "EngineSpeedName";
		private const string KEY_ENGINE_SPEED_PEAK		= "EngineSpeedPeak";
		private const string KEY_ENGINE_SPEED_UNITS		= "EngineSpeedUnits";

		private const string KEY_WHEEL_SPEED_AUTOFIT	= "WheelSpeedAutofit";
		private const string KEY_WHEEL_SPEED_CHECK		= "WheelSpeedCheck";
		private const string KEY_WHEEL_SPEED_FILTER		= "WheelSpeedFilter";
		private const string KEY_WHEEL_SPEED_LABEL		= "WheelSpeedLabel";
		private const string KEY_WHEEL_SPEED_NAME		= "WheelSpeedName";
		private const string KEY_WHEEL_SPEED_PEAK		= "WheelSpeedPeak";
		private const string KEY_WHEEL_SPEED_UNITS		= "WheelSpeedUnits";
						
		/// <summary>
		/// These fallbacks are returned when the key or a value is missing, and are also the values
		/// seeded into a newly created key.
		/// </summary>
		private const bool DEFAULT_ENGINE_SPEED_AUTOFIT = false;
		private const float DEFAULT_ENGINE_SPEED_CHECK	= 0.2f;
		private const bool DEFAULT_ENGINE_SPEED_FILTER	= false;
		private const string DEFAULT_ENGINE_SPEED_LABEL	= "revs";
		private const string DEFAULT_ENGINE_SPEED_NAME	= "Engine speed";
		private const int DEFAULT_ENGINE_SPEED_PEAK		= 20000;
		private const string DEFAULT_ENGINE_SPEED_UNITS = "rpm";
				
		private const bool DEFAULT_WHEEL_SPEED_AUTOFIT	= false;
		private const float DEFAULT_WHEEL_SPEED_CHECK	= 0.1f;
		private const bool DEFAULT_WHEEL_SPEED_FILTER	= false;
		private const string DEFAULT_WHEEL_SPEED_LABEL	= "Speed";	
		private const string DEFAULT_WHEEL_SPEED_NAME	= "Wheel speed";
		private const int DEFAULT_WHEEL_SPEED_PEAK		= 200;
		private const string DEFAULT_WHEEL_SPEED_UNITS	= "mph";
		#endregion

        #region Fields
		/// <summary>
		/// Shared by every property and helper. It is null when the key could neither be opened nor
		/// created, which turns every read into its default and every write into a no-op.
		/// </summary>
		private static RegistryKey	m_keydigital;
        #endregion

		/// <summary>
		/// Runs once, before any member is first used, so the key is settled before any property
		/// reads or writes it.
		/// </summary>
		static DigitalSettings() {
            string keyname = ProgramSettings.Key + PATH_DIGITAL;
            m_keydigital = ProgramSettings.OpenKey (keyname);
            if (m_keydigital == null) {
                try {
                    // Falls back to creating the key under HKEY_LOCAL_MACHINE. Lacking rights
                    // there leaves the field null instead of letting the exception escape as a
                    // type initialization failure.
                    m_keydigital = Registry.LocalMachine.CreateSubKey (keyname);
                } catch (UnauthorizedAccessException) {
                    m_keydigital = null;
                } catch (System.Security.SecurityException) {
                    m_keydigital = null;
                }

                // Seeding goes through the property setters, which depend on m_keydigital already
                // being assigned above. Because seeding happens only here, an existing key keeps
                // whatever values it already holds.
                if (m_keydigital != null) {
                    EngineSpeedAutofit		= DEFAULT_ENGINE_SPEED_AUTOFIT;
                    EngineSpeedCheck		= DEFAULT_ENGINE_SPEED_CHECK;
                    EngineSpeedFilter		= DEFAULT_ENGINE_SPEED_FILTER;
                    EngineSpeedLabel		= DEFAULT_ENGINE_SPEED_LABEL;
                    EngineSpeedName			= DEFAULT_ENGINE_SPEED_NAME;
                    EngineSpeedPeak			= DEFAULT_ENGINE_SPEED_PEAK;
                    EngineSpeedUnits		= DEFAULT_ENGINE_SPEED_UNITS;
                    WheelSpeedAutofit		= DEFAULT_WHEEL_SPEED_AUTOFIT;
                    WheelSpeedCheck			= DEFAULT_WHEEL_SPEED_CHECK;
                    WheelSpeedFilter		= DEFAULT_WHEEL_SPEED_FILTER;
                    WheelSpeedLabel			= DEFAULT_WHEEL_SPEED_LABEL;
                    WheelSpeedName			= DEFAULT_WHEEL_SPEED_NAME;
                    WheelSpeedPeak			= DEFAULT_WHEEL_SPEED_PEAK;
                    WheelSpeedUnits			= DEFAULT_WHEEL_SPEED_UNITS;
                }
            }
		}

		// Used to get the number of defined channels
		public static int GetChannelCount() {
			// Counts value names containing "Name" anywhere, with a case-sensitive match. With the
			// seeded values, EngineSpeedName and WheelSpeedName match, giving 2; any other value
			// whose name contains Name would be counted too. Requires m_keydigital to be open.
			int nChannels = 0;
			string[] szKeys = m_keydigital.GetValueNames();
			foreach (string szKey in szKeys) {
				if (szKey.IndexOf("Name") >= 0) {
					nChannels++;
				}
			}
			return nChannels;
		}

		// Used to get the names of the defined channels
		public static string[] GetChannelNames() {
			string[] szKeys = m_keydigital.GetValueNames();
			// Sized by GetChannelCount, which applies the same "Name" test to a fresh value-name
			// list, so each match here gets one slot, filled in GetValueNames order.
			string[] szNames = new string[GetChannelCount()];
			int nChannel = 0;
			foreach (string szKey in szKeys) {
				if (szKey.IndexOf("Name") >= 0) {
					// Stores the data held under the value, such as "Engine speed", not the value
					// name itself.
					szNames[nChannel] = ReadString(szKey, "");
					nChannel++;
				}
			}
			return szNames;
		}

		#region Properties
		/// <summary>
		/// Each property pairs one key constant with its default. The property's type picks the
		/// helper and therefore the storage format.
		/// </summary>
		public static bool EngineSpeedAutofit {
			get {
				return ReadBool(KEY_ENGINE_SPEED_AUTOFIT, DEFAULT_ENGINE_SPEED_AUTOFIT);
			}
			set {
				WriteBool(KEY_ENGINE_SPEED_AUTOFIT, value);
			}
		}

		/// <summary>
		/// Float settings are stored as text and parsed back, so writing 0.2f and then reading
		/// returns 0.2f.
		/// </summary>
		public static float EngineSpeedCheck {
			get {
				return ReadFloat(KEY_ENGINE_SPEED_CHECK, DEFAULT_ENGINE_SPEED_CHECK);
			}
			set {
				WriteFloat(KEY_ENGINE_SPEED_CHECK, value);
			}
		}

		public static bool EngineSpeedFilter {
			get {
				return ReadBool(KEY_ENGINE_SPEED_FILTER, DEFAULT_ENGINE_SPEED_FILTER);
			}
			set {
				WriteBool(KEY_ENGINE_SPEED_FILTER, value);
			}
		}

		public static string EngineSpeedLabel {
			get {
				return ReadString(KEY_ENGINE_SPEED_LABEL, DEFAULT_ENGINE_SPEED_LABEL);
			}
			set {
				WriteString(KEY_ENGINE_SPEED_LABEL, value);
			}
		}

		public static string EngineSpeedName {
			get {
				return ReadString(KEY_ENGINE_SPEED_NAME, DEFAULT_ENGINE_SPEED_NAME);
			}
			set {
				WriteString(KEY_ENGINE_SPEED_NAME, value);
			}
		}

		/// <summary>
		/// Int settings are stored as a registry DWORD, unlike the bool and float settings, which
		/// are kept as text.
		/// </summary>
		public static int EngineSpeedPeak {
			get {
				return ReadInt(KEY_ENGINE_SPEED_PEAK, DEFAULT_ENGINE_SPEED_PEAK);
			}
			set {
				WriteInt(KEY_ENGINE_SPEED_PEAK, value);
			}
		}

		public static string EngineSpeedUnits {
			get {
				return ReadString(KEY_ENGINE_SPEED_UNITS, DEFAULT_ENGINE_SPEED_UNITS);
			}
			set {
				WriteString(KEY_ENGINE_SPEED_UNITS, value);
			}
		}

		public static bool WheelSpeedAutofit {
			get {
				return ReadBool(KEY_WHEEL_SPEED_AUTOFIT, DEFAULT_WHEEL_SPEED_AUTOFIT);
			}
			set {
				WriteBool(KEY_WHEEL_SPEED_AUTOFIT, value);
			}
		}

		public static float WheelSpeedCheck {
			get {
				return ReadFloat(KEY_WHEEL_SPEED_CHECK, DEFAULT_WHEEL_SPEED_CHECK);
			}
			set {
				WriteFloat(KEY_WHEEL_SPEED_CHECK, value);
			}
		}

		public static bool WheelSpeedFilter {
			get {
				return ReadBool(KEY_WHEEL_SPEED_FILTER, DEFAULT_WHEEL_SPEED_FILTER);
			}
			set {
				WriteBool(KEY_WHEEL_SPEED_FILTER, value);
			}
		}

		public static string WheelSpeedLabel {
			get {
				return ReadString(KEY_WHEEL_SPEED_LABEL, DEFAULT_WHEEL_SPEED_LABEL);
			}
			set {
				WriteString(KEY_WHEEL_SPEED_LABEL, value);
			}
		}

		public static string WheelSpeedName {
			get {
				return ReadString(KEY_WHEEL_SPEED_NAME, DEFAULT_WHEEL_SPEED_NAME);
			}
			set {
				WriteString(KEY_WHEEL_SPEED_NAME, value);
			}
		}

		public static int WheelSpeedPeak {
			get {
				return ReadInt(KEY_WHEEL_SPEED_PEAK, DEFAULT_WHEEL_SPEED_PEAK);
			}
			set {
				WriteInt(KEY_WHEEL_SPEED_PEAK, value);
			}
		}

		public static string WheelSpeedUnits {
			get {
				return ReadString(KEY_WHEEL_SPEED_UNITS, DEFAULT_WHEEL_SPEED_UNITS);
			}
			set {
				WriteString(KEY_WHEEL_SPEED_UNITS, value);
			}
		}
		#endregion

		#region IO
		// Reads a bool from the digital settings storage area
		private static bool ReadBool(string key, bool defaultvalue) {
			// Starting from the default means a missing key returns it unchanged.
			bool retvalue = defaultvalue;

			if (m_keydigital != null) {
				// A missing value yields the default's text (false becomes "False"), which
				// bool.Parse turns back into the default. A present value has to be text, which is
				// how WriteBool leaves it.
				retvalue = bool.Parse((string)m_keydigital.GetValue(key, defaultvalue.ToString()));
			}

			return retvalue;
		}

		// Writes a bool to the digital settings storage area
		private static void WriteBool(string key, bool newvalue) {
			if (m_keydigital != null) {
				// SetValue stores a bool as its text, "True" or "False", which is the form
				// ReadBool parses.
				m_keydigital.SetValue(key, newvalue);
			}
		}

		// Reads a float from the digital settings storage area
		private static float ReadFloat(string key, float defaultvalue) {
			float retvalue = defaultvalue;

			if (m_keydigital != null) {
				// A missing value parses back from the default's own text, e.g. 0.1f gives "0.1"
				// and then 0.1.
				retvalue = float.Parse((string)m_keydigital.GetValue(key, defaultvalue.ToString()));
			}

			return retvalue;
		}

		// Writes a float to the digital settings storage area
		private static void WriteFloat(string key, float newvalue) {
			if (m_keydigital != null) {
				// SetValue stores a float as its text, matching what ReadFloat parses.
				m_keydigital.SetValue(key, newvalue);
			}
		}

		// Reads an int from the digital settings storage area
		private static int ReadInt(string key, int defaultvalue) {
			int retvalue = defaultvalue;

			if (m_keydigital != null) {
				// WriteInt stores a DWORD, so GetValue returns a boxed int that the cast unboxes.
				// The default is boxed the same way when the value is absent.
				retvalue = (int)m_keydigital.GetValue(key, defaultvalue);
			}

			return retvalue;
		}

		// Writes an int to the digital settings storage area
		private static void WriteInt(string key, int newvalue) {
			if (m_keydigital != null) {
				m_keydigital.SetValue(key, newvalue);
			}
		}

		// Reads a string from the digital settings storage area
		private static string ReadString(string key, string defaultvalue) {
			string retvalue = defaultvalue;

			if (m_keydigital != null) {
				// Returns the stored text, or defaultvalue when the value is absent.
				retvalue = (string)m_keydigital.GetValue(key, defaultvalue);
			}

			return retvalue;
		}

		// Writes a string to the digital settings storage area
		private static void WriteString(string key, string newvalue) {
			if (m_keydigital != null) {
				m_keydigital.SetValue(key, newvalue);
			}
		}
		#endregion
	}
}
