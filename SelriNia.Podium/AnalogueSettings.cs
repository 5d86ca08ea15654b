/*
 * Stores the analogue channel settings as values under one registry key and exposes each setting
 * as a static property. The static constructor opens that key once into a shared field; if the key
 * is not there, the constructor creates it and seeds the values through the property setters.
 * Getters read the registry on every access through typed Read helpers, which fall back to the
 * passed default when a value is absent or the key is null, and setters write through matching
 * Write helpers. GChannelsSwapped is the exception: it is held in a field loaded at the end of the
 * static constructor. GetChannelCount and GetChannelNames count as a channel every value whose
 * name contains "Name".
 */
using System;
using Microsoft.Win32;

namespace SelriNia.Podium
{
	public class AnalogueSettings
	{
		/// <summary>
		/// Appended to ProgramSettings.Key in the static constructor to build the full key path
		/// used by every setting below.
		/// </summary>
		private const string PATH_ANALOGUE = @"\Channels\Analogue";
		
		/// <summary>
		/// Registry value names. Each channel uses the same seven suffixes, and only the Name
		/// suffix contains the text "Name". GetChannelCount and GetChannelNames search for that
		/// text, so any new value name containing "Name" would be counted as an extra channel.
		/// </summary>
		private const string KEY_BATTERY_AUTOFIT = "BatteryVoltageAutofit";
		private const string KEY_BATTERY_FILTER = "BatteryVoltageFilter";
		private const string KEY_BATTERY_LABEL = "BatteryVoltageLabel";
		private const string KEY_BATTERY_NAME = "BatteryVoltageName";
		private const string KEY_BATTERY_SCALE = "BatteryVoltageScale";
		private const string KEY_BATTERY_UNITS = "BatteryVoltageUnits";
		private const string KEY_BATTERY_ZERO = "BatteryVoltageZero";
				
		private const string KEY_FUEL_LEVEL_AUTOFIT = "FuelLevelAutofit";
		private const string KEY_FUEL_LEVEL_FILTER = "FuelLevelFilter";
		private const string KEY_FUEL_LEVEL_LABEL = "FuelLevelLabel";
		private const string KEY_FUEL_LEVEL_NAME = "FuelLevelName";
		private const string KEY_FUEL_LEVEL_SCALE = "FuelLevelScale";
		private const string KEY_FUEL_LEVEL_UNITS = "FuelLevelUnits";
		private const string KEY_FUEL_LEVEL_ZERO = "FuelLevelZero";

		/// <summary>
		/// A single flag rather than a channel; it has no Name value and so is not counted by
		/// GetChannelCount.
		/// </summary>
		private const string KEY_G_CHANNELS_SWAPPED = "GChannelsSwapped";
		
		private const string KEY_LAT_G_AUTOFIT = "LateralGAutofit";
		private const string KEY_LAT_G_FILTER = "LateralGFilter";
		private const string KEY_LAT_G_LABEL = "LateralGLabel";
		private const string KEY_LAT_G_NAME = "LateralGName";
		private const string KEY_LAT_G_SCALE = "LateralGScale";
		private const string KEY_LAT_G_UNITS = "LateralGUnits";
		private const string KEY_LAT_G_ZERO = "LateralGZero";
				
		private const string KEY_LONG_G_AUTOFIT = "LongitudinalGAutofit";
		private const string KEY_LONG_G_FILTER = "LongitudinalGFilter";
		private const string KEY_LONG_G_LABEL = "LongitudinalGLabel";
		private const string KEY_LONG_G_NAME = "LongitudinalGName";
		private const string KEY_LONG_G_SCALE = "LongitudinalGScale";
		private const string KEY_LONG_G_UNITS = "LongitudinalGUnits";
		private const string KEY_LONG_G_ZERO = "LongitudinalGZero";
				
		private const string KEY_OIL_PRESS_AUTOFIT = "OilPressureAutofit";
		private const string KEY_OIL_PRESS_FILTER = "OilPressureFilter";
		private const string KEY_OIL_PRESS_LABEL = "OilPressureLabel";
		private const string KEY_OIL_PRESS_NAME = "OilPressureName";
		private const string KEY_OIL_PRESS_SCALE = "OilPressureScale";
		private const string KEY_OIL_PRESS_UNITS = "OilPressureUnits";
		private const string KEY_OIL_PRESS_ZERO = "OilPressureZero";

		private const string KEY_OIL_TEMP_AUTOFIT = "OilTemperatureAutofit";
		private const string KEY_OIL_TEMP_FILTER = "OilTemperatureFilter";
		private const string KEY_OIL_TEMP_LABEL = "OilTemperatureLabel";
		private const string KEY_OIL_TEMP_NAME = "OilTemperatureName";
		private const string KEY_OIL_TEMP_SCALE = "OilTemperatureScale";
		private const string KEY_OIL_TEMP_UNITS = "OilTemperatureUnits";
		private const string KEY_OIL_TEMP_ZERO = "OilTemperatureZero";
		
		private const string KEY_USER_1_AUTOFIT = "UserChannel1Autofit";
		private const string KEY_USER_1_FILTER = "UserChannel1Filter";
		private const string KEY_USER_1_LABEL = "UserChannel1Label";
		private const string KEY_USER_1_NAME = "UserChannel1Name";
		private const string KEY_USER_1_SCALE = "UserChannel1Scale";
		private const string KEY_USER_1_UNITS = "UserChannel1Units";
		private const string KEY_USER_1_ZERO = "UserChannel1Zero";
		
		private const string KEY_USER_2_AUTOFIT = "UserChannel2Autofit";
		private const string KEY_USER_2_FILTER = "UserChannel2Filter";
		private const string KEY_USER_2_LABEL = "UserChannel2Label";
		private const string KEY_USER_2_NAME = "UserChannel2Name";
		private const string KEY_USER_2_SCALE = "UserChannel2Scale";
		private const string KEY_USER_2_UNITS = "UserChannel2Units";
		private const string KEY_USER_2_ZERO = "UserChannel2Zero";
						
		private const string KEY_WATER_TEMP_AUTOFIT = "WaterTemperatureAutofit";
		private const string KEY_WATER_TEMP_FILTER = "WaterTemperatureFilter";
		private const string KEY_WATER_TEMP_LABEL = "WaterTemperatureLabel";
		private const string KEY_WATER_TEMP_NAME = "WaterTemperatureName";
		private const string KEY_WATER_TEMP_SCALE = "WaterTemperatureScale";
		private const string KEY_WATER_TEMP_UNITS = "WaterTemperatureUnits";
		private const string KEY_WATER_TEMP_ZERO = "WaterTemperatureZero";

		/// <summary>
		/// Each default is the fallback its getter passes to a Read helper when the value is
		/// absent, and most are also the values the static constructor seeds into a new key.
		/// Changing one here therefore changes both the seeded value and the fallback.
		/// </summary>
		private const bool DEFAULT_BATTERY_AUTOFIT = false;
		private const bool DEFAULT_BATTERY_FILTER = false;
		private const string DEFAULT_BATTERY_LABEL = "Batt.";
		private const string DEFAULT_BATTERY_NAME = "Battery voltage";
		private const float DEFAULT_BATTERY_SCALE = 0.1f;
		private const string DEFAULT_BATTERY_UNITS = "Volts";
		private const byte DEFAULT_BATTERY_ZERO = 0;
				
		private const bool DEFAULT_FUEL_LEVEL_AUTOFIT = false;
		private const bool DEFAULT_FUEL_LEVEL_FILTER = false;
		private const string DEFAULT_FUEL_LEVEL_LABEL = "Fuel";
		private const string DEFAULT_FUEL_LEVEL_NAME = "Fuel level";
		private const float DEFAULT_FUEL_LEVEL_SCALE = 0.392156870f;
		private const string DEFAULT_FUEL_LEVEL_UNITS = "%";
		private const byte DEFAULT_FUEL_LEVEL_ZERO = 0;

		private const bool DEFAULT_G_CHANNELS_SWAPPED = false;
		
		private const bool DEFAULT_LAT_G_AUTOFIT = false;
		private const bool DEFAULT_LAT_G_FILTER = false;
		private const string DEFAULT_LAT_G_LABEL = "Lat.G";
		private const string DEFAULT_LAT_G_NAME = "Lateral G";
		private const float DEFAULT_LAT_G_SCALE = 0.03f;
		private const string DEFAULT_LAT_G_UNITS = "G";
		/// <summary>
		/// Both G channels default their Zero to 128, while the other channels default to 0.
		/// </summary>
		private const byte DEFAULT_LAT_G_ZERO = 128;
				
		private const bool DEFAULT_LONG_G_AUTOFIT = false;
		private const bool DEFAULT_LONG_G_FILTER = false;
		private const string DEFAULT_LONG_G_LABEL = "Long.G";
		private const string DEFAULT_LONG_G_NAME = "Longitudinal G";
		private const float DEFAULT_LONG_G_SCALE = 0.03f;
		private const string DEFAULT_LONG_G_UNITS = "G";
		private const byte DEFAULT_LONG_G_ZERO = 128;
				
		private const bool DEFAULT_OIL_PRESS_AUTOFIT = false;
		private const bool DEFAULT_OIL_PRESS_FILTER = false;
		private const string DEFAULT_OIL_PRESS_LABEL = "Oil P.";
		private const string DEFAULT_OIL_PRESS_NAME = "Oil pressure";
		private const float DEFAULT_OIL_PRESS_SCALE = 1f;
		private const string DEFAULT_OIL_PRESS_UNITS = "psi";
		private const byte DEFAULT_OIL_PRESS_ZERO = 0;

		private const bool DEFAULT_OIL_TEMP_AUTOFIT = false;
		private const bool DEFAULT_OIL_TEMP_FILTER = false;
		private const string DEFAULT_OIL_TEMP_LABEL = "Oil T.";
		private const string DEFAULT_OIL_TEMP_NAME = "Oil temperature";
		private const float DEFAULT_OIL_TEMP_SCALE = 1f;
		private const string DEFAULT_OIL_TEMP_UNITS = "\u00B0C";
		private const byte DEFAULT_OIL_TEMP_ZERO = 0;
		
		private const bool DEFAULT_USER_1_AUTOFIT = false;
		private const bool DEFAULT_USER_1_FILTER = false;
		private const string DEFAULT_USER_1_LABEL = "User1";
		private const string DEFAULT_USER_1_NAME = "User channel 1";
		private const float DEFAULT_USER_1_SCALE = 1f;
		private const string DEFAULT_USER_1_UNITS = "Units";
		private const byte DEFAULT_USER_1_ZERO = 0;
		
		private const bool DEFAULT_USER_2_AUTOFIT = false;
		private const bool DEFAULT_USER_2_FILTER = false;
		private const string DEFAULT_USER_2_LABEL = "User2";
		private const string DEFAULT_USER_2_NAME = "User channel 2";
		private const float DEFAULT_USER_2_SCALE = 1f;
		private const string DEFAULT_USER_2_UNITS = "Units";
		private const byte DEFAULT_USER_2_ZERO = 0;


		private const bool DEFAULT_WATER_TEMP_AUTOFIT = false;
		private const bool DEFAULT_WATER_TEMP_FILTER = false;
		private const string DEFAULT_WATER_TEMP_LABEL = "Water T.";
		private const string DEFAULT_WATER_TEMP_NAME = "Water temperature";
		private const float DEFAULT_WATER_TEMP_SCALE = 1f;
		private const string DEFAULT_WATER_TEMP_UNITS = "°C";
		private const byte DEFAULT_WATER_TEMP_ZERO = 0;

		/// <summary>
		/// Shared by every property and helper. It stays null when the key could neither be opened
		/// nor created; in that case reads return defaults and writes do nothing.
		/// </summary>
		private static RegistryKey m_keyanalogue;
		
		/// <summary>
		/// Cached copy of the swapped flag. GChannelsSwapped reads only this field, so the field
		/// has to be loaded from the registry when the type initialises.
		/// </summary>
		private static bool m_gchannelsswapped;

		/// <summary>
		/// Runs once, before any member is first used, so every property can rely on the
		/// open-or-create attempt having already happened.
		/// </summary>
		static AnalogueSettings()
		{
			string keypath = ProgramSettings.Key+PATH_ANALOGUE;
			// A null result is treated as the key not existing yet.
			m_keyanalogue = ProgramSettings.OpenKey(keypath);
			// Create entries if it doesn't already exist...
			if (m_keyanalogue == null)
			{
				// The key is created under Registry.LocalMachine at the same path built above.
				m_keyanalogue = Registry.LocalMachine.CreateSubKey(keypath);
				if (m_keyanalogue != null)
				{
					// Seeding goes through the property setters, which call the Write helpers. It
					// has to come after m_keyanalogue is assigned, or every write would be
					// skipped. After this block the key holds nine Name values, so GetChannelCount
					// would return 9.
					BatteryVoltageAutofit = false;
					BatteryVoltageFilter = false;
					BatteryVoltageLabel = DEFAULT_BATTERY_LABEL;
					BatteryVoltageName = DEFAULT_BATTERY_NAME;
					BatteryVoltageScale = DEFAULT_BATTERY_SCALE;
					BatteryVoltageUnits = DEFAULT_BATTERY_UNITS;
					BatteryVoltageZero = DEFAULT_BATTERY_ZERO;
					FuelLevelAutofit = false;
					FuelLevelFilter = false;
					FuelLevelLabel = DEFAULT_FUEL_LEVEL_LABEL;
					FuelLevelName = DEFAULT_FUEL_LEVEL_NAME;
					FuelLevelScale = DEFAULT_FUEL_LEVEL_SCALE;
					FuelLevelUnits = "%";
					FuelLevelZero = DEFAULT_FUEL_LEVEL_ZERO;
					GChannelsSwapped = false;
					LateralGAutofit = false;
					LateralGFilter = false;
					LateralGLabel = DEFAULT_LAT_G_LABEL;
					LateralGName = DEFAULT_LAT_G_NAME;
					LateralGScale = DEFAULT_LAT_G_SCALE;
					LateralGUnits = "G";
					LateralGZero = DEFAULT_LAT_G_ZERO;
					LongitudinalGAutofit = false;
					LongitudinalGFilter = false;
					LongitudinalGLabel = DEFAULT_LONG_G_LABEL;
					LongitudinalGName = DEFAULT_LONG_G_NAME;
					LongitudinalGScale = DEFAULT_LONG_G_SCALE;
					LongitudinalGUnits = "G";
					LongitudinalGZero = DEFAULT_LONG_G_ZERO;
					OilPressureAutofit = false;
					OilPressureFilter = false;
					OilPressureLabel = DEFAULT_OIL_PRESS_LABEL;
					OilPressureName = DEFAULT_OIL_PRESS_NAME;
					OilPressureScale = DEFAULT_OIL_PRESS_SCALE;
					OilPressureUnits = DEFAULT_OIL_PRESS_UNITS;
					OilPressureZero = DEFAULT_OIL_PRESS_ZERO;
					OilTemperatureAutofit = false;
					OilTemperatureFilter = false;
					OilTemperatureLabel = DEFAULT_OIL_TEMP_LABEL;
					OilTemperatureName = DEFAULT_OIL_TEMP_NAME;
					OilTemperatureScale = DEFAULT_OIL_TEMP_SCALE;
					OilTemperatureUnits = DEFAULT_OIL_TEMP_UNITS;
					OilTemperatureZero = DEFAULT_OIL_TEMP_ZERO;
					UserChannel1Autofit = false;
					UserChannel1Filter = false;
					UserChannel1Label = DEFAULT_USER_1_LABEL;
					UserChannel1Name = DEFAULT_USER_1_NAME;
					UserChannel1Scale = DEFAULT_USER_1_SCALE;
					UserChannel1Units = DEFAULT_USER_1_UNITS;
					UserChannel1Zero = DEFAULT_USER_1_ZERO;
					UserChannel2Autofit = false;
					UserChannel2Filter = false;
					UserChannel2Label = DEFAULT_USER_2_LABEL;
					UserChannel2Name = DEFAULT_USER_2_NAME;
					UserChannel2Scale = DEFAULT_USER_2_SCALE;
					UserChannel2Units = DEFAULT_USER_2_UNITS;
					UserChannel2Zero = DEFAULT_USER_2_ZERO;
					WaterTemperatureAutofit = false;
					WaterTemperatureFilter = false;
					WaterTemperatureLabel = DEFAULT_WATER_TEMP_LABEL;
					WaterTemperatureName = DEFAULT_WATER_TEMP_NAME;
					WaterTemperatureScale = DEFAULT_WATER_TEMP_SCALE;
					WaterTemperatureUnits = DEFAULT_WATER_TEMP_UNITS;
					WaterTemperatureZero = DEFAULT_WATER_TEMP_ZERO;
				}
			}

			// Loads the cache whether the key was just created or already existed, and a missing
			// value yields false. Without this line the property would report false whatever is
			// stored.
			m_gchannelsswapped = ReadBool(KEY_G_CHANNELS_SWAPPED, false);
						
		}

		/// <summary>
		/// Counts the value names that contain "Name", using a case-sensitive match. For example,
		/// on a freshly seeded key only the nine channel Name values match, giving 9. Unlike the
		/// Read and Write helpers, this method has no null check, so m_keyanalogue must be
		/// non-null.
		/// </summary>
		public static int GetChannelCount()
		{
			int count = 0;
			
			string[] keynames = m_keyanalogue.GetValueNames();
			
			// Look for entries which contain 'Name'. This will indicate the channel has data...
			foreach (string keyname in keynames)
			{
				if (keyname.IndexOf("Name") >= 0)
				{
					++count;
				}
			}

			return count;

		}

		/// <summary>
		/// Returns the stored text of each Name value, in the order GetValueNames lists them. The
		/// array is sized by GetChannelCount, which fetches the value names itself, and is then
		/// filled from this method's own fetch. On a seeded key the entries are strings such as
		/// "Battery voltage" and "Fuel level".
		/// </summary>
		public static string[] GetChannelNames()
		{
			string[] keynames = m_keyanalogue.GetValueNames();
			string[] channelnames = new string[GetChannelCount()];

			int i = 0;
			// Look for entries which contain 'Name'. This will indicate the channel has data...
			foreach (string keyname in keynames)
			{
				if (keyname.IndexOf("Name") >= 0)
				{
					// Reads the channel's display text, not the value name. The "" fallback
					// applies only if the value is no longer present when it is read.
					channelnames[i] = ReadString(keyname, "");
					++i;
				}
			}

			return channelnames;

		}

		#region PROPERTIES
		
		/// <summary>
		/// Every channel property follows this pattern. The getter reads the registry on each
		/// access and returns its DEFAULT constant when the value is missing, and the setter writes
		/// straight through. There is no in-memory copy to keep in sync.
		/// </summary>
		public static bool BatteryVoltageAutofit
		{
			get
			{
				return ReadBool(KEY_BATTERY_AUTOFIT, DEFAULT_BATTERY_AUTOFIT);
			}
			set
			{
				WriteBool(KEY_BATTERY_AUTOFIT, value);
			}
		}

		public static bool BatteryVoltageFilter
		{
			get
			{
				return ReadBool(KEY_BATTERY_FILTER, DEFAULT_BATTERY_FILTER);
			}
			set
			{
				WriteBool(KEY_BATTERY_FILTER, value);
			}
		}

		public static string BatteryVoltageLabel
		{
			get
			{
				return ReadString(KEY_BATTERY_LABEL, DEFAULT_BATTERY_LABEL);
			}
			set
			{
				WriteString(KEY_BATTERY_LABEL, value);
			}
		}
		
		public static string BatteryVoltageName
		{
			get
			{
				return ReadString(KEY_BATTERY_NAME, DEFAULT_BATTERY_NAME);
			}
			set
			{
				WriteString(KEY_BATTERY_NAME, value);
			}
		}

		/// <summary>
		/// Scale is kept as text and parsed back by ReadFloat. For example, 0.1f is written as its
		/// ToString form and parsed back to 0.1f under the same culture.
		/// </summary>
		public static float BatteryVoltageScale
		{
			get
			{
				return ReadFloat(KEY_BATTERY_SCALE, DEFAULT_BATTERY_SCALE);
			}
			set
			{
				WriteFloat(KEY_BATTERY_SCALE, value);
			}
		}

		public static string BatteryVoltageUnits
		{
			get
			{
				return ReadString(KEY_BATTERY_UNITS, DEFAULT_BATTERY_UNITS);
			}
			set
			{
				WriteString(KEY_BATTERY_UNITS, value);
			}
		}

		/// <summary>
		/// Zero is a byte, so stored text outside 0 to 255 makes ReadByte throw when read.
		/// </summary>
		public static byte BatteryVoltageZero
		{
			get
			{
				return ReadByte(KEY_BATTERY_ZERO, DEFAULT_BATTERY_ZERO);
			}
			set
			{
				WriteByte(KEY_BATTERY_ZERO, value);
			}
		}

		/// <summary>
		/// Fuel level channel: same read-through and write-through pattern as battery voltage,
		/// backed by the DEFAULT_FUEL_LEVEL constants.
		/// </summary>
		public static bool FuelLevelAutofit
		{
			get
			{
				return ReadBool(KEY_FUEL_LEVEL_AUTOFIT, DEFAULT_FUEL_LEVEL_AUTOFIT);
			}
			set
			{
				WriteBool(KEY_FUEL_LEVEL_AUTOFIT, value);
			}
		}

		public static bool FuelLevelFilter
		{
			get
			{
				return ReadBool(KEY_FUEL_LEVEL_FILTER, DEFAULT_FUEL_LEVEL_FILTER);
			}
			set
			{
				WriteBool(KEY_FUEL_LEVEL_FILTER, value);
			}
		}

		public static string FuelLevelLabel
		{
			get
			{
				return ReadString(KEY_FUEL_LEVEL_LABEL, DEFAULT_FUEL_LEVEL_LABEL);
			}
			set
			{
				WriteString(KEY_FUEL_LEVEL_LABEL, value);
			}
		}
		
		public static string FuelLevelName
		{
			get
			{
				return ReadString(KEY_FUEL_LEVEL_NAME, DEFAULT_FUEL_LEVEL_NAME);
			}
			set
			{
				WriteString(KEY_FUEL_LEVEL_NAME, value);
			}
		}

		public static float FuelLevelScale
		{
			get
			{
				return ReadFloat(KEY_FUEL_LEVEL_SCALE, DEFAULT_FUEL_LEVEL_SCALE);
			}
			set
			{
				WriteFloat(KEY_FUEL_LEVEL_SCALE, value);
			}
		}

		public static string FuelLevelUnits
		{
			get
			{
				// The literal "%" equals DEFAULT_FUEL_LEVEL_UNITS and the constructor also seeds
				// "%". Keep the literal and the constant equal so the seeded value and the
				// fallback match.
				return ReadString(KEY_FUEL_LEVEL_UNITS, "%");
			}
			set
			{
				WriteString(KEY_FUEL_LEVEL_UNITS, value);
			}
		}

		public static byte FuelLevelZero
		{
			get
			{
				return ReadByte(KEY_FUEL_LEVEL_ZERO, DEFAULT_FUEL_LEVEL_ZERO);
			}
			set
			{
				WriteByte(KEY_FUEL_LEVEL_ZERO, value);
			}
		}

		/// <summary>
		/// Reads come only from the cached field, so a change made directly in the registry after
		/// type initialisation is not seen. The setter updates the field first and then persists
		/// the value.
		/// </summary>
		public static bool GChannelsSwapped
		{
			get
			{
				return m_gchannelsswapped;
			}
			set
			{
				m_gchannelsswapped = value;
				WriteBool(KEY_G_CHANNELS_SWAPPED, value);
			}
		}
		
		/// <summary>
		/// Lateral G channel: same pattern as the other channels, with a 0.03 scale and a zero of
		/// 128 by default.
		/// </summary>
		public static bool LateralGAutofit
		{
			get
			{
				return ReadBool(KEY_LAT_G_AUTOFIT, DEFAULT_LAT_G_AUTOFIT);
			}
			set
			{
				WriteBool(KEY_LAT_G_AUTOFIT, value);
			}
		}

		public static bool LateralGFilter
		{
			get
			{
				return ReadBool(KEY_LAT_G_FILTER, DEFAULT_LAT_G_FILTER);
			}
			set
			{
				WriteBool(KEY_LAT_G_FILTER, value);
			}
		}

		public static string LateralGLabel
		{
			get
			{
				return ReadString(KEY_LAT_G_LABEL, DEFAULT_LAT_G_LABEL);
			}
			set
			{
				WriteString(KEY_LAT_G_LABEL, value);
			}
		}
		
		public static string LateralGName
		{
			get
			{
				return ReadString(KEY_LAT_G_NAME, DEFAULT_LAT_G_NAME);
			}
			set
			{
				WriteString(KEY_LAT_G_NAME, value);
			}
		}

		public static float LateralGScale
		{
			get
			{
				return ReadFloat(KEY_LAT_G_SCALE, DEFAULT_LAT_G_SCALE);
			}
			set
			{
				WriteFloat(KEY_LAT_G_SCALE, value);
			}
		}

		public static string LateralGUnits
		{
			get
			{
				// The literal "G" equals DEFAULT_LAT_G_UNITS, which is also the value the
				// constructor seeds.
				return ReadString(KEY_LAT_G_UNITS, "G");
			}
			set
			{
				WriteString(KEY_LAT_G_UNITS, value);
			}
		}

		public static byte LateralGZero
		{
			get
			{
				// A missing value yields 128, the G channels' zero default.
				return ReadByte(KEY_LAT_G_ZERO, DEFAULT_LAT_G_ZERO);
			}
			set
			{
				WriteByte(KEY_LAT_G_ZERO, value);
			}
		}

		/// <summary>
		/// Longitudinal G channel: mirrors the lateral G defaults exactly.
		/// </summary>
		public static bool LongitudinalGAutofit
		{
			get
			{
				return ReadBool(KEY_LONG_G_AUTOFIT, DEFAULT_LONG_G_AUTOFIT);
			}
			set
			{
				WriteBool(KEY_LONG_G_AUTOFIT, value);
			}
		}

		public static bool LongitudinalGFilter
		{
			get
			{
				return ReadBool(KEY_LONG_G_FILTER, DEFAULT_LONG_G_FILTER);
			}
			set
			{
				WriteBool(KEY_LONG_G_FILTER, value);
			}
		}

		public static string LongitudinalGLabel
		{
			get
			{
				return ReadString(KEY_LONG_G_LABEL, DEFAULT_LONG_G_LABEL);
			}
			set
			{
				WriteString(KEY_LONG_G_LABEL, value);
			}
		}
		
		public static string LongitudinalGName
		{
			get
			{
				return ReadString(KEY_LONG_G_NAME, DEFAULT_LONG_G_NAME);
			}
			set
			{
				WriteString(KEY_LONG_G_NAME, value);
			}
		}

		public static float LongitudinalGScale
		{
			get
			{
				return ReadFloat(KEY_LONG_G_SCALE, DEFAULT_LONG_G_SCALE);
			}
			set
			{
				WriteFloat(KEY_LONG_G_SCALE, value);
			}
		}

		public static string LongitudinalGUnits
		{
			get
			{
				// The literal "G" equals DEFAULT_LONG_G_UNITS; keep the two equal.
				return ReadString(KEY_LONG_G_UNITS, "G");
			}
			set
			{
				WriteString(KEY_LONG_G_UNITS, value);
			}
		}

		public static byte LongitudinalGZero
		{
			get
			{
				return ReadByte(KEY_LONG_G_ZERO, DEFAULT_LONG_G_ZERO);
			}
			set
			{
				WriteByte(KEY_LONG_G_ZERO, value);
			}
		}

		/// <summary>
		/// Oil pressure channel: scale 1 and zero 0 by default, with units "psi".
		/// </summary>
		public static bool OilPressureAutofit
		{
			get
			{
				return ReadBool(KEY_OIL_PRESS_AUTOFIT, DEFAULT_OIL_PRESS_AUTOFIT);
			}
			set
			{
				WriteBool(KEY_OIL_PRESS_AUTOFIT, value);
			}
		}

		public static bool OilPressureFilter
		{
			get
			{
				return ReadBool(KEY_OIL_PRESS_FILTER, DEFAULT_OIL_PRESS_FILTER);
			}
			set
			{
				WriteBool(KEY_OIL_PRESS_FILTER, value);
			}
		}

		public static string OilPressureLabel
		{
			get
			{
				return ReadString(KEY_OIL_PRESS_LABEL, DEFAULT_OIL_PRESS_LABEL);
			}
			set
			{
				WriteString(KEY_OIL_PRESS_LABEL, value);
			}
		}
		
		public static string OilPressureName
		{
			get
			{
				return ReadString(KEY_OIL_PRESS_NAME, DEFAULT_OIL_PRESS_NAME);
			}
			set
			{
				WriteString(KEY_OIL_PRESS_NAME, value);
			}
		}

		public static float OilPressureScale
		{
			get
			{
				return ReadFloat(KEY_OIL_PRESS_SCALE, DEFAULT_OIL_PRESS_SCALE);
			}
			set
			{
				WriteFloat(KEY_OIL_PRESS_SCALE, value);
			}
		}

		public static string OilPressureUnits
		{
			get
			{
				return ReadString(KEY_OIL_PRESS_UNITS, DEFAULT_OIL_PRESS_UNITS);
			}
			set
			{
				WriteString(KEY_OIL_PRESS_UNITS, value);
			}
		}

		public static byte OilPressureZero
		{
			get
			{
				return ReadByte(KEY_OIL_PRESS_ZERO, DEFAULT_OIL_PRESS_ZERO);
			}
			set
			{
				WriteByte(KEY_OIL_PRESS_ZERO, value);
			}
		}

		/// <summary>
		/// Oil temperature channel: scale 1 and zero 0 by default.
		/// </summary>
		public static bool OilTemperatureAutofit
		{
			get
			{
				return ReadBool(KEY_OIL_TEMP_AUTOFIT, DEFAULT_OIL_TEMP_AUTOFIT);
			}
			set
			{
				WriteBool(KEY_OIL_TEMP_AUTOFIT, value);
			}
		}

		public static bool OilTemperatureFilter
		{
			get
			{
				return ReadBool(KEY_OIL_TEMP_FILTER, DEFAULT_OIL_TEMP_FILTER);
			}
			set
			{
				WriteBool(KEY_OIL_TEMP_FILTER, value);
			}
		}

		public static string OilTemperatureLabel
		{
			get
			{
				return ReadString(KEY_OIL_TEMP_LABEL, DEFAULT_OIL_TEMP_LABEL);
			}
			set
			{
				WriteString(KEY_OIL_TEMP_LABEL, value);
			}
		}
		
		public static string OilTemperatureName
		{
			get
			{
				return ReadString(KEY_OIL_TEMP_NAME, DEFAULT_OIL_TEMP_NAME);
			}
			set
			{
				WriteString(KEY_OIL_TEMP_NAME, value);
			}
		}

		public static float OilTemperatureScale
		{
			get
			{
				return ReadFloat(KEY_OIL_TEMP_SCALE, DEFAULT_OIL_TEMP_SCALE);
			}
			set
			{
				WriteFloat(KEY_OIL_TEMP_SCALE, value);
			}
		}

		public static string OilTemperatureUnits
		{
			get
			{
				return ReadString(KEY_OIL_TEMP_UNITS, DEFAULT_OIL_TEMP_UNITS);
			}
			set
			{
				WriteString(KEY_OIL_TEMP_UNITS, value);
			}
		}

		public static byte OilTemperatureZero
		{
			get
			{
				return ReadByte(KEY_OIL_TEMP_ZERO, DEFAULT_OIL_TEMP_ZERO);
			}
			set
			{
				WriteByte(KEY_OIL_TEMP_ZERO, value);
			}
		}

		/// <summary>
		/// User channel 1: scale 1, zero 0 and units "Units" by default, the same as user channel
		/// 2.
		/// </summary>
		public static bool UserChannel1Autofit
		{
			get
			{
				return ReadBool(KEY_USER_1_AUTOFIT, DEFAULT_USER_1_AUTOFIT);
			}
			set
			{
				WriteBool(KEY_USER_1_AUTOFIT, value);
			}
		}

		public static bool UserChannel1Filter
		{
			get
			{
				return ReadBool(KEY_USER_1_FILTER, DEFAULT_USER_1_FILTER);
			}
			set
			{
				WriteBool(KEY_USER_1_FILTER, value);
			}
		}

		public static string UserChannel1Label
		{
			get
			{
				return ReadString(KEY_USER_1_LABEL, DEFAULT_USER_1_LABEL);
			}
			set
			{
				WriteString(KEY_USER_1_LABEL, value);
			}
		}
		
		public static string UserChannel1Name
		{
			get
			{
				return ReadString(KEY_USER_1_NAME, DEFAULT_USER_1_NAME);
			}
			set
			{
				WriteString(KEY_USER_1_NAME, value);
			}
		}

		public static float UserChannel1Scale
		{
			get
			{
				return ReadFloat(KEY_USER_1_SCALE, DEFAULT_USER_1_SCALE);
			}
			set
			{
				WriteFloat(KEY_USER_1_SCALE, value);
			}
		}

		public static string UserChannel1Units
		{
			get
			{
				return ReadString(KEY_USER_1_UNITS, DEFAULT_USER_1_UNITS);
			}
			set
			{
				WriteString(KEY_USER_1_UNITS, value);
			}
		}

		public static byte UserChannel1Zero
		{
			get
			{
				return ReadByte(KEY_USER_1_ZERO, DEFAULT_USER_1_ZERO);
			}
			set
			{
				WriteByte(KEY_USER_1_ZERO, value);
			}
		}

		/// <summary>
		/// User channel 2: identical defaults to user channel 1 apart from its label and name.
		/// </summary>
		public static bool UserChannel2Autofit
		{
			get
			{
				return ReadBool(KEY_USER_2_AUTOFIT, DEFAULT_USER_2_AUTOFIT);
			}
			set
			{
				WriteBool(KEY_USER_2_AUTOFIT, value);
			}
		}

		public static bool UserChannel2Filter
		{
			get
			{
				return ReadBool(KEY_USER_2_FILTER, DEFAULT_USER_2_FILTER);
			}
			set
			{
				WriteBool(KEY_USER_2_FILTER, value);
			}
		}

		public static string UserChannel2Label
		{
			get
			{
				return ReadString(KEY_USER_2_LABEL, DEFAULT_USER_2_LABEL);
			}
			set
			{
				WriteString(KEY_USER_2_LABEL, value);
			}
		}
		
		public static string UserChannel2Name
		{
			get
			{
				return ReadString(KEY_USER_2_NAME, DEFAULT_USER_2_NAME);
			}
			set
			{
				WriteString(KEY_USER_2_NAME, value);
			}
		}

		public static float UserChannel2Scale
		{
			get
			{
				return ReadFloat(KEY_USER_2_SCALE, DEFAULT_USER_2_SCALE);
			}
			set
			{
				WriteFloat(KEY_USER_2_SCALE, value);
			}
		}

		public static string UserChannel2Units
		{
			get
			{
				return ReadString(KEY_USER_2_UNITS, DEFAULT_USER_2_UNITS);
			}
			set
			{
				WriteString(KEY_USER_2_UNITS, value);
			}
		}

		public static byte UserChannel2Zero
		{
			get
			{
				return ReadByte(KEY_USER_2_ZERO, DEFAULT_USER_2_ZERO);
			}
			set
			{
				WriteByte(KEY_USER_2_ZERO, value);
			}
		}

		/// <summary>
		/// Water temperature channel: scale 1 and zero 0 by default, the last of the nine channels.
		/// </summary>
		public static bool WaterTemperatureAutofit
		{
			get
			{
				return ReadBool(KEY_WATER_TEMP_AUTOFIT, DEFAULT_WATER_TEMP_AUTOFIT);
			}
			set
			{
				WriteBool(KEY_WATER_TEMP_AUTOFIT, value);
			}
		}

		public static bool WaterTemperatureFilter
		{
			get
			{
				return ReadBool(KEY_WATER_TEMP_FILTER, DEFAULT_WATER_TEMP_FILTER);
			}
			set
			{
				WriteBool(KEY_WATER_TEMP_FILTER, value);
			}
		}

		public static string WaterTemperatureLabel
		{
			get
			{
				return ReadString(KEY_WATER_TEMP_LABEL, DEFAULT_WATER_TEMP_LABEL);
			}
			set
			{
				WriteString(KEY_WATER_TEMP_LABEL, value);
			}
		}
		
		public static string WaterTemperatureName
		{
			get
			{
				return ReadString(KEY_WATER_TEMP_NAME, DEFAULT_WATER_TEMP_NAME);
			}
			set
			{
				WriteString(KEY_WATER_TEMP_NAME, value);
			}
		}

		public static float WaterTemperatureScale
		{
			get
			{
				return ReadFloat(KEY_WATER_TEMP_SCALE, DEFAULT_WATER_TEMP_SCALE);
			}
			set
			{
				WriteFloat(KEY_WATER_TEMP_SCALE, value);
			}
		}

		public static string WaterTemperatureUnits
		{
			get
			{
				return ReadString(KEY_WATER_TEMP_UNITS, DEFAULT_WATER_TEMP_UNITS);
			}
			set
			{
				WriteString(KEY_WATER_TEMP_UNITS, value);
			}
		}

		public static byte WaterTemperatureZero
		{
			get
			{
				return ReadByte(KEY_WATER_TEMP_ZERO, DEFAULT_WATER_TEMP_ZERO);
			}
			set
			{
				WriteByte(KEY_WATER_TEMP_ZERO, value);
			}
		}


		#endregion PROPERTIES

		/// <summary>
		/// Values are kept as text: WriteBool's SetValue stores a bool as the string "True" or
		/// "False", and this method parses it back. For example, an absent value makes GetValue
		/// return defaultvalue.ToString(), "False", which parses to false. A value of another
		/// registry type fails the string cast, and unparsable text makes Boolean.Parse throw.
		/// </summary>
		private static bool ReadBool(string key, bool defaultvalue)
		{
			bool b = defaultvalue;

			if (m_keyanalogue != null)
			{
				b = Boolean.Parse((string)m_keyanalogue.GetValue(key, defaultvalue.ToString()));
			}
			return b;
		}

		/// <summary>
		/// When the key is null the write is a silent no-op and the value is not persisted
		/// anywhere.
		/// </summary>
		private static void WriteBool(string key, bool newvalue)
		{
			if (m_keyanalogue != null)
			{
				m_keyanalogue.SetValue(key, newvalue);
			}
		}
		
		/// <summary>
		/// Uses the same text round trip as ReadBool. SetValue stores a byte as its decimal string,
		/// so 128 becomes "128" and parses back to 128. Text outside 0 to 255 makes Byte.Parse
		/// throw an OverflowException.
		/// </summary>
		private static byte ReadByte(string key, byte defaultvalue)
		{
			byte b = defaultvalue;

			if (m_keyanalogue != null)
			{
				b = Byte.Parse((string)m_keyanalogue.GetValue(key, defaultvalue.ToString()));
			}
			return b;
		}

		private static void WriteByte(string key, byte newvalue)
		{
			if (m_keyanalogue != null)
			{
				m_keyanalogue.SetValue(key, newvalue);
			}
		}
		
		/// <summary>
		/// The stored text is produced by ToString and read back by Single.Parse, and both use the
		/// current culture. A stored value therefore round-trips only under a culture with the same
		/// number format. An absent value falls back to defaultvalue's own text.
		/// </summary>
		private static float ReadFloat(string key, float defaultvalue)
		{
			float b = defaultvalue;

			if (m_keyanalogue != null)
			{
				b = Single.Parse((string)m_keyanalogue.GetValue(key, defaultvalue.ToString()));
			}
			return b;
		}

		/// <summary>
		/// Stores the float as its text form, which is the form ReadFloat parses.
		/// </summary>
		private static void WriteFloat(string key, float newvalue)
		{
			if (m_keyanalogue != null)
			{
				m_keyanalogue.SetValue(key, newvalue);
			}
		}

		/// <summary>
		/// No parsing is done: the stored value is cast to string and returned as is, and an absent
		/// value gives defaultvalue.
		/// </summary>
		private static string ReadString(string key, string defaultvalue)
		{
			string b = defaultvalue;

			if (m_keyanalogue != null)
			{
				b = (string)m_keyanalogue.GetValue(key, defaultvalue);
			}
			return b;
		}

		/// <summary>
		/// Stored as a registry string value, with no conversion, which is the form ReadString
		/// casts back.
		/// </summary>
		private static void WriteString(string key, string newvalue)
		{
			if (m_keyanalogue != null)
			{
				m_keyanalogue.SetValue(key, newvalue);
			}
		}

	}
}
