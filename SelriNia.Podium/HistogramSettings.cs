/*
 * Stores histogram display settings for twelve data channels in a Windows registry subkey, with
 * five values per channel: a bin count, a minimum, a maximum, an overlay flag and a percent flag.
 * A static constructor opens the subkey once and, only when it had to create it, writes every
 * channel's built-in defaults into it. After that, each public property get or set goes directly
 * to the registry through the private ReadX and WriteX helpers, with nothing cached in memory.
 * Get...Defaults return a channel's defaults as a HistogramProperties without touching the
 * registry, while Set...Defaults write those same defaults into it. Read, Write, GetDefaults and
 * SetDefaults choose the channel from a HistogramPanel.HistogramStyles value, so a caller can move
 * one channel's whole set of values at once.
 */
using System.Xml.Serialization;
using Microsoft.Win32;

namespace SelriNia.Podium
{
	public class HistogramSettings
	{
		/// <summary>
		/// Name of the subkey holding every value in this class. The leading backslash separates it
		/// from the parent path when the two strings are joined in the static constructor.
		/// </summary>
		private const string PATH_HISTOGRAMS = @"\Histograms";
		/// <summary>
		/// Registry value names, five per channel, each one used by exactly one property getter and
		/// setter pair. If a name is changed, the value already stored under the old name stays in
		/// the registry but is no longer read. The getter then finds nothing under the new name and
		/// returns the matching default constant until the setter writes again.
		/// </summary>
		private const string KEY_BATTERY_BINS = "BatteryVoltageBins";
		private const string KEY_BATTERY_MINIMUM = "BatteryVoltageMinimum";
		private const string KEY_BATTERY_MAXIMUM = "BatteryVoltageMaximum";
		private const string KEY_BATTERY_OVERLAY = "BatteryVoltageOverlay";
		private const string KEY_BATTERY_PERCENT = "BatteryVoltagePercent";
		private const string KEY_ENGINE_SPEED_BINS = "EngineSpeedBins";
		private const string KEY_ENGINE_SPEED_MINIMUM = "EngineSpeedMinimum";
		private const string KEY_ENGINE_SPEED_MAXIMUM = "EngineSpeedMaximum";
		private const string KEY_ENGINE_SPEED_OVERLAY = "EngineSpeedOverlay";
		private const string KEY_ENGINE_SPEED_PERCENT = "EngineSpeedPercent";
		private const string KEY_FUEL_LEVEL_BINS = "FuelLevelBins";
		private const string KEY_FUEL_LEVEL_MINIMUM = "FuelLevelMinimum";
		private const string KEY_FUEL_LEVEL_MAXIMUM = "FuelLevelMaximum";
		private const string KEY_FUEL_LEVEL_OVERLAY = "FuelLevelOverlay";
		private const string KEY_FUEL_LEVEL_PERCENT = "FuelLevelPercent";
		private const string KEY_GEAR_RATIO_BINS = "GearRatioBins";
		private const string KEY_GEAR_RATIO_MINIMUM = "GearRatioMinimum";
		private const string KEY_GEAR_RATIO_MAXIMUM = "GearRatioMaximum";
		private const string KEY_GEAR_RATIO_OVERLAY = "GearRatioOverlay";
		private const string KEY_GEAR_RATIO_PERCENT = "GearRatioPercent";
		private const string KEY_LAT_G_BINS = "LateralGBins";
		private const string KEY_LAT_G_MINIMUM = "LateralGMinimum";
		private const string KEY_LAT_G_MAXIMUM = "LateralGMaximum";
		private const string KEY_LAT_G_OVERLAY = "LateralGOverlay";
		private const string KEY_LAT_G_PERCENT = "LateralGPercent";
		private const string KEY_LONG_G_BINS = "LongitudinalGBins";
		private const string KEY_LONG_G_MINIMUM = "LongitudinalGMinimum";
		private const string KEY_LONG_G_MAXIMUM = "LongitudinalGMaximum";
		private const string KEY_LONG_G_OVERLAY = "LongitudinalGOverlay";
		private const string KEY_LONG_G_PERCENT = "LongitudinalGPercent";
		private const string KEY_OIL_PRESS_BINS = "OilPressureBins";
		private const string KEY_OIL_PRESS_MINIMUM = "OilPressureMinimum";
		private const string KEY_OIL_PRESS_MAXIMUM = "OilPressureMaximum";
		private const string KEY_OIL_PRESS_OVERLAY = "OilPressureOverlay";
		private const string KEY_OIL_PRESS_PERCENT = "OilPressurePercent";
		private const string KEY_OIL_TEMP_BINS = "OilTemperatureBins";
		private const string KEY_OIL_TEMP_MINIMUM = "OilTemperatureMinimum";
		private const string KEY_OIL_TEMP_MAXIMUM = "OilTemperatureMaximum";
		private const string KEY_OIL_TEMP_OVERLAY = "OilTemperatureOverlay";
		private const string KEY_OIL_TEMP_PERCENT = "OilTemperaturePercent";
		private const string KEY_USER_1_BINS = "UserChannel1Bins";
		private const string KEY_USER_1_MINIMUM = "UserChannel1Minimum";
		private const string KEY_USER_1_MAXIMUM = "UserChannel1Maximum";
		private const string KEY_USER_1_OVERLAY = "UserChannel1Overlay";
		private const string KEY_USER_1_PERCENT = "UserChannel1Percent";
		private const string KEY_USER_2_BINS = "UserChannel2Bins";
		private const string KEY_USER_2_MINIMUM = "UserChannel2Minimum";
		private const string KEY_USER_2_MAXIMUM = "UserChannel2Maximum";
		private const string KEY_USER_2_OVERLAY = "UserChannel2Overlay";
		private const string KEY_USER_2_PERCENT = "UserChannel2Percent";
		private const string KEY_WATER_TEMP_BINS = "WaterTemperatureBins";
		private const string KEY_WATER_TEMP_MINIMUM = "WaterTemperatureMinimum";
		private const string KEY_WATER_TEMP_MAXIMUM = "WaterTemperatureMaximum";
		private const string KEY_WATER_TEMP_OVERLAY = "WaterTemperatureOverlay";
		private const string KEY_WATER_TEMP_PERCENT = "WaterTemperaturePercent";
		private const string KEY_WHEEL_SPEED_BINS = "WheelSpeedBins";
		private const string KEY_WHEEL_SPEED_MINIMUM = "WheelSpeedMinimum";
		private const string KEY_WHEEL_SPEED_MAXIMUM = "WheelSpeedMaximum";
		private const string KEY_WHEEL_SPEED_OVERLAY = "WheelSpeedOverlay";
		private const string KEY_WHEEL_SPEED_PERCENT = "WheelSpeedPercent";

		/// <summary>
		/// Built-in defaults, each used in three places. A getter returns it when the value is
		/// absent or the subkey is not open, Get...Defaults copies it into a HistogramProperties,
		/// and Set...Defaults writes it into the registry. Editing a constant changes all three
		/// uses at once, but a value already stored in the registry still wins over the new
		/// constant when read.
		/// </summary>
		private const int    DEFAULT_BATTERY_BINS = 4;
		private const float  DEFAULT_BATTERY_MINIMUM = 10.0f;
		private const float  DEFAULT_BATTERY_MAXIMUM = 14.0f;
		private const bool   DEFAULT_BATTERY_OVERLAY = false;
		private const bool   DEFAULT_BATTERY_PERCENT = false;
		private const int    DEFAULT_ENGINE_SPEED_BINS = 6;
		private const float  DEFAULT_ENGINE_SPEED_MINIMUM = 2000.0f;
		private const float  DEFAULT_ENGINE_SPEED_MAXIMUM = 7000.0f;
		private const bool   DEFAULT_ENGINE_SPEED_OVERLAY = false;
		private const bool   DEFAULT_ENGINE_SPEED_PERCENT = false;
		private const int    DEFAULT_FUEL_LEVEL_BINS = 4;
		private const float  DEFAULT_FUEL_LEVEL_MINIMUM = 0.0f;
		private const float  DEFAULT_FUEL_LEVEL_MAXIMUM = 100.0f;
		private const bool   DEFAULT_FUEL_LEVEL_OVERLAY = false;
		private const bool   DEFAULT_FUEL_LEVEL_PERCENT = false;
		private const int    DEFAULT_GEAR_RATIO_BINS = 5;
		private const float  DEFAULT_GEAR_RATIO_MINIMUM = 10.0f;
		private const float  DEFAULT_GEAR_RATIO_MAXIMUM = 20.0f;
		private const bool   DEFAULT_GEAR_RATIO_OVERLAY = false;
		private const bool   DEFAULT_GEAR_RATIO_PERCENT = false;
		private const int    DEFAULT_LAT_G_BINS = 4;
		/// <summary>
		/// The two G channels default to a range centred on zero, -1.0 to 1.0, so their minimum is
		/// the only negative default in this class.
		/// </summary>
		private const float  DEFAULT_LAT_G_MINIMUM = -1.0f;
		private const float  DEFAULT_LAT_G_MAXIMUM = 1.0f;
		private const bool   DEFAULT_LAT_G_OVERLAY = false;
		private const bool   DEFAULT_LAT_G_PERCENT = false;
		private const int    DEFAULT_LONG_G_BINS = 4;
		private const float  DEFAULT_LONG_G_MINIMUM = -1.0f;
		private const float  DEFAULT_LONG_G_MAXIMUM = 1.0f;
		private const bool   DEFAULT_LONG_G_OVERLAY = false;
		private const bool   DEFAULT_LONG_G_PERCENT = false;
		private const int    DEFAULT_OIL_PRESS_BINS = 4;
		private const float  DEFAULT_OIL_PRESS_MINIMUM = 0.0f;
		private const float  DEFAULT_OIL_PRESS_MAXIMUM = 100.0f;
		private const bool   DEFAULT_OIL_PRESS_OVERLAY = false;
		private const bool   DEFAULT_OIL_PRESS_PERCENT = false;
		private const int    DEFAULT_OIL_TEMP_BINS = 4;
		private const float  DEFAULT_OIL_TEMP_MINIMUM = 0.0f;
		private const float  DEFAULT_OIL_TEMP_MAXIMUM = 100.0f;
		private const bool   DEFAULT_OIL_TEMP_OVERLAY = false;
		private const bool   DEFAULT_OIL_TEMP_PERCENT = false;
		private const int    DEFAULT_USER_1_BINS = 5;
		private const float  DEFAULT_USER_1_MINIMUM = 0.0f;
		private const float  DEFAULT_USER_1_MAXIMUM = 250.0f;
		private const bool   DEFAULT_USER_1_OVERLAY = false;
		private const bool   DEFAULT_USER_1_PERCENT = false;
		private const int    DEFAULT_USER_2_BINS = 5;
		private const float  DEFAULT_USER_2_MINIMUM = 0.0f;
		private const float  DEFAULT_USER_2_MAXIMUM = 250.0f;
		private const bool   DEFAULT_USER_2_OVERLAY = false;
		private const bool   DEFAULT_USER_2_PERCENT = false;
		private const int    DEFAULT_WATER_TEMP_BINS = 4;
		private const float  DEFAULT_WATER_TEMP_MINIMUM = 0.0f;
		private const float  DEFAULT_WATER_TEMP_MAXIMUM = 100.0f;
		private const bool   DEFAULT_WATER_TEMP_OVERLAY = false;
		private const bool   DEFAULT_WATER_TEMP_PERCENT = false;
		private const int    DEFAULT_WHEEL_SPEED_BINS = 6;
		private const float  DEFAULT_WHEEL_SPEED_MINIMUM = 20.0f;
		private const float  DEFAULT_WHEEL_SPEED_MAXIMUM = 120.0f;
		private const bool   DEFAULT_WHEEL_SPEED_OVERLAY = false;
		private const bool   DEFAULT_WHEEL_SPEED_PERCENT = false;

		/// <summary>
		/// The single open handle shared by every read and write helper, set only in the static
		/// constructor. While it is null, getters return the default constants and setters do
		/// nothing, so the rest of the class still works but nothing is persisted.
		/// </summary>
		static private RegistryKey m_keyhistograms;

		/// <summary>
		/// As a C# static constructor, this runs once before the first use of any static member of
		/// the class. That means the first property access or method call anywhere triggers the
		/// open-or-create step below.
		/// </summary>
		static HistogramSettings()
		{
			// For a parent path P, this yields P\Histograms, the subkey that holds all sixty
			// values.
			string path = ProgramSettings.Key + PATH_HISTOGRAMS;
			// A non-null result means the subkey was found, and no seeding happens. Values already
			// stored there are kept, and any value missing from that subkey is not filled in; it
			// reads back as its default constant instead.
			m_keyhistograms = ProgramSettings.OpenKey(path);
			if (null == m_keyhistograms)
			{
				// Creates the subkey under HKEY_LOCAL_MACHINE. CreateSubKey also opens the subkey
				// if it already exists there, rather than failing.
				m_keyhistograms = Registry.LocalMachine.CreateSubKey(path);
				// The field must hold the new key before the seeding calls run. Each
				// Set...Defaults call goes through WriteInt, WriteFloat and WriteBool, which skip
				// the write while the field is null.
				if (null != m_keyhistograms)
				{
					// Writes sixty values, five for each of the twelve channels. A newly created
					// subkey therefore holds every value explicitly, instead of relying on getters
					// to fall back to the constants.
					SetBatteryVoltageDefaults();
					SetEngineSpeedDefaults();
					SetFuelLevelDefaults();
					SetGearRatioDefaults();
					SetLateralGDefaults();
					SetLongitudinalGDefaults();
					SetOilPressureDefaults();
					SetOilTemperatureDefaults();
					SetUserChannel1Defaults();
					SetUserChannel2Defaults();
					SetWaterTemperatureDefaults();
					SetWheelSpeedDefaults();
				}
			}
		}

		/// <summary>
		/// Builds the battery voltage defaults only from constants, leaving the registry untouched:
		/// 4 bins over 10.0 to 14.0, with both flags false. Each call returns a new object, so a
		/// caller may change it without affecting later calls.
		/// </summary>
		static public HistogramProperties GetBatteryVoltageDefaults()
		{
			HistogramProperties properties = new HistogramProperties();
			properties.Bins = DEFAULT_BATTERY_BINS;
			properties.Minimum = DEFAULT_BATTERY_MINIMUM;
			properties.Maximum = DEFAULT_BATTERY_MAXIMUM;
			properties.Overlay = DEFAULT_BATTERY_OVERLAY;
			properties.Percent = DEFAULT_BATTERY_PERCENT;
			return properties;
		}

		/// <summary>
		/// Resets the battery voltage channel through its public setters, one registry write per
		/// value. Afterwards, Read(BatteryVoltage) returns the same five values that
		/// GetBatteryVoltageDefaults builds.
		/// </summary>
		static public void SetBatteryVoltageDefaults()
		{
			BatteryVoltageBins = DEFAULT_BATTERY_BINS;
			BatteryVoltageMinimum = DEFAULT_BATTERY_MINIMUM;
			BatteryVoltageMaximum = DEFAULT_BATTERY_MAXIMUM;
			BatteryVoltageOverlay = DEFAULT_BATTERY_OVERLAY;
			BatteryVoltagePercent = DEFAULT_BATTERY_PERCENT;
		}

		/// <summary>
		/// Engine speed defaults are 6 bins over 2000.0 to 7000.0, with both flags false. The
		/// result is built from constants, so it does not reflect anything stored in the registry.
		/// </summary>
		static public HistogramProperties GetEngineSpeedDefaults()
		{
			HistogramProperties properties = new HistogramProperties();
			properties.Bins = DEFAULT_ENGINE_SPEED_BINS;
			properties.Minimum = DEFAULT_ENGINE_SPEED_MINIMUM;
			properties.Maximum = DEFAULT_ENGINE_SPEED_MAXIMUM;
			properties.Overlay = DEFAULT_ENGINE_SPEED_OVERLAY;
			properties.Percent = DEFAULT_ENGINE_SPEED_PERCENT;
			return properties;
		}

		/// <summary>
		/// The five writes are separate registry operations, not one combined update. If one of
		/// them throws, the values written before it stay written.
		/// </summary>
		static public void SetEngineSpeedDefaults()
		{
			EngineSpeedBins = DEFAULT_ENGINE_SPEED_BINS;
			EngineSpeedMinimum = DEFAULT_ENGINE_SPEED_MINIMUM;
			EngineSpeedMaximum = DEFAULT_ENGINE_SPEED_MAXIMUM;
			EngineSpeedOverlay = DEFAULT_ENGINE_SPEED_OVERLAY;
			EngineSpeedPercent = DEFAULT_ENGINE_SPEED_PERCENT;
		}

		/// <summary>
		/// Fuel level defaults are 4 bins over 0.0 to 100.0, with both flags false.
		/// </summary>
		static public HistogramProperties GetFuelLevelDefaults()
		{
			HistogramProperties properties = new HistogramProperties();
			properties.Bins = DEFAULT_FUEL_LEVEL_BINS;
			properties.Minimum = DEFAULT_FUEL_LEVEL_MINIMUM;
			properties.Maximum = DEFAULT_FUEL_LEVEL_MAXIMUM;
			properties.Overlay = DEFAULT_FUEL_LEVEL_OVERLAY;
			properties.Percent = DEFAULT_FUEL_LEVEL_PERCENT;
			return properties;
		}

		/// <summary>
		/// Writes the fuel level defaults through the setters. Other channels are not touched, so
		/// their stored values are kept.
		/// </summary>
		static public void SetFuelLevelDefaults()
		{
			FuelLevelBins = DEFAULT_FUEL_LEVEL_BINS;
			FuelLevelMinimum = DEFAULT_FUEL_LEVEL_MINIMUM;
			FuelLevelMaximum = DEFAULT_FUEL_LEVEL_MAXIMUM;
			FuelLevelOverlay = DEFAULT_FUEL_LEVEL_OVERLAY;
			FuelLevelPercent = DEFAULT_FUEL_LEVEL_PERCENT;
		}

		/// <summary>
		/// Gear ratio defaults are 5 bins over 10.0 to 20.0, with both flags false.
		/// </summary>
		static public HistogramProperties GetGearRatioDefaults()
		{
			HistogramProperties properties = new HistogramProperties();
			properties.Bins = DEFAULT_GEAR_RATIO_BINS;
			properties.Minimum = DEFAULT_GEAR_RATIO_MINIMUM;
			properties.Maximum = DEFAULT_GEAR_RATIO_MAXIMUM;
			properties.Overlay = DEFAULT_GEAR_RATIO_OVERLAY;
			properties.Percent = DEFAULT_GEAR_RATIO_PERCENT;
			return properties;
		}

		/// <summary>
		/// Writes the gear ratio defaults through the setters. Like every Set...Defaults method, it
		/// does nothing while the registry handle is null.
		/// </summary>
		static public void SetGearRatioDefaults()
		{
			GearRatioBins = DEFAULT_GEAR_RATIO_BINS;
			GearRatioMinimum = DEFAULT_GEAR_RATIO_MINIMUM;
			GearRatioMaximum = DEFAULT_GEAR_RATIO_MAXIMUM;
			GearRatioOverlay = DEFAULT_GEAR_RATIO_OVERLAY;
			GearRatioPercent = DEFAULT_GEAR_RATIO_PERCENT;
		}

		/// <summary>
		/// Lateral G defaults are 4 bins over -1.0 to 1.0, with both flags false.
		/// </summary>
		static public HistogramProperties GetLateralGDefaults()
		{
			HistogramProperties properties = new HistogramProperties();
			properties.Bins = DEFAULT_LAT_G_BINS;
			properties.Minimum = DEFAULT_LAT_G_MINIMUM;
			properties.Maximum = DEFAULT_LAT_G_MAXIMUM;
			properties.Overlay = DEFAULT_LAT_G_OVERLAY;
			properties.Percent = DEFAULT_LAT_G_PERCENT;
			return properties;
		}

		/// <summary>
		/// Writes the lateral G defaults, including the negative minimum. That minimum is stored as
		/// text, and ReadFloat parses it back with its sign.
		/// </summary>
		static public void SetLateralGDefaults()
		{
			LateralGBins = DEFAULT_LAT_G_BINS;
			LateralGMinimum = DEFAULT_LAT_G_MINIMUM;
			LateralGMaximum = DEFAULT_LAT_G_MAXIMUM;
			LateralGOverlay = DEFAULT_LAT_G_OVERLAY;
			LateralGPercent = DEFAULT_LAT_G_PERCENT;
		}

		/// <summary>
		/// Longitudinal G defaults match lateral G exactly. The two channels are still stored under
		/// separate value names, so each can be changed on its own.
		/// </summary>
		static public HistogramProperties GetLongitudinalGDefaults()
		{
			HistogramProperties properties = new HistogramProperties();
			properties.Bins = DEFAULT_LONG_G_BINS;
			properties.Minimum = DEFAULT_LONG_G_MINIMUM;
			properties.Maximum = DEFAULT_LONG_G_MAXIMUM;
			properties.Overlay = DEFAULT_LONG_G_OVERLAY;
			properties.Percent = DEFAULT_LONG_G_PERCENT;
			return properties;
		}

		static public void SetLongitudinalGDefaults()
		{
			LongitudinalGBins = DEFAULT_LONG_G_BINS;
			LongitudinalGMinimum = DEFAULT_LONG_G_MINIMUM;
			LongitudinalGMaximum = DEFAULT_LONG_G_MAXIMUM;
			LongitudinalGOverlay = DEFAULT_LONG_G_OVERLAY;
			LongitudinalGPercent = DEFAULT_LONG_G_PERCENT;
		}

		/// <summary>
		/// Oil pressure defaults are 4 bins over 0.0 to 100.0, with both flags false.
		/// </summary>
		static public HistogramProperties GetOilPressureDefaults()
		{
			HistogramProperties properties = new HistogramProperties();
			properties.Bins = DEFAULT_OIL_PRESS_BINS;
			properties.Minimum = DEFAULT_OIL_PRESS_MINIMUM;
			properties.Maximum = DEFAULT_OIL_PRESS_MAXIMUM;
			properties.Overlay = DEFAULT_OIL_PRESS_OVERLAY;
			properties.Percent = DEFAULT_OIL_PRESS_PERCENT;
			return properties;
		}

		static public void SetOilPressureDefaults()
		{
			OilPressureBins = DEFAULT_OIL_PRESS_BINS;
			OilPressureMinimum = DEFAULT_OIL_PRESS_MINIMUM;
			OilPressureMaximum = DEFAULT_OIL_PRESS_MAXIMUM;
			OilPressureOverlay = DEFAULT_OIL_PRESS_OVERLAY;
			OilPressurePercent = DEFAULT_OIL_PRESS_PERCENT;
		}

		/// <summary>
		/// Oil temperature defaults are 4 bins over 0.0 to 100.0, the same numbers as oil pressure
		/// and water temperature.
		/// </summary>
		static public HistogramProperties GetOilTemperatureDefaults()
		{
			HistogramProperties properties = new HistogramProperties();
			properties.Bins = DEFAULT_OIL_TEMP_BINS;
			properties.Minimum = DEFAULT_OIL_TEMP_MINIMUM;
			properties.Maximum = DEFAULT_OIL_TEMP_MAXIMUM;
			properties.Overlay = DEFAULT_OIL_TEMP_OVERLAY;
			properties.Percent = DEFAULT_OIL_TEMP_PERCENT;
			return properties;
		}

		static public void SetOilTemperatureDefaults()
		{
			OilTemperatureBins = DEFAULT_OIL_TEMP_BINS;
			OilTemperatureMinimum = DEFAULT_OIL_TEMP_MINIMUM;
			OilTemperatureMaximum = DEFAULT_OIL_TEMP_MAXIMUM;
			OilTemperatureOverlay = DEFAULT_OIL_TEMP_OVERLAY;
			OilTemperaturePercent = DEFAULT_OIL_TEMP_PERCENT;
		}

		/// <summary>
		/// User channel 1 defaults are 5 bins over 0.0 to 250.0, with both flags false.
		/// </summary>
		static public HistogramProperties GetUserChannel1Defaults()
		{
			HistogramProperties properties = new HistogramProperties();
			properties.Bins = DEFAULT_USER_1_BINS;
			properties.Minimum = DEFAULT_USER_1_MINIMUM;
			properties.Maximum = DEFAULT_USER_1_MAXIMUM;
			properties.Overlay = DEFAULT_USER_1_OVERLAY;
			properties.Percent = DEFAULT_USER_1_PERCENT;
			return properties;
		}

		static public void SetUserChannel1Defaults()
		{
			UserChannel1Bins = DEFAULT_USER_1_BINS;
			UserChannel1Minimum = DEFAULT_USER_1_MINIMUM;
			UserChannel1Maximum = DEFAULT_USER_1_MAXIMUM;
			UserChannel1Overlay = DEFAULT_USER_1_OVERLAY;
			UserChannel1Percent = DEFAULT_USER_1_PERCENT;
		}

		/// <summary>
		/// User channel 2 has the same defaults as user channel 1 but separate value names, so the
		/// two are stored independently.
		/// </summary>
		static public HistogramProperties GetUserChannel2Defaults()
		{
			HistogramProperties properties = new HistogramProperties();
			properties.Bins = DEFAULT_USER_2_BINS;
			properties.Minimum = DEFAULT_USER_2_MINIMUM;
			properties.Maximum = DEFAULT_USER_2_MAXIMUM;
			properties.Overlay = DEFAULT_USER_2_OVERLAY;
			properties.Percent = DEFAULT_USER_2_PERCENT;
			return properties;
		}

		static public void SetUserChannel2Defaults()
		{
			UserChannel2Bins = DEFAULT_USER_2_BINS;
			UserChannel2Minimum = DEFAULT_USER_2_MINIMUM;
			UserChannel2Maximum = DEFAULT_USER_2_MAXIMUM;
			UserChannel2Overlay = DEFAULT_USER_2_OVERLAY;
			UserChannel2Percent = DEFAULT_USER_2_PERCENT;
		}

		/// <summary>
		/// Water temperature defaults are 4 bins over 0.0 to 100.0, with both flags false.
		/// </summary>
		static public HistogramProperties GetWaterTemperatureDefaults()
		{
			HistogramProperties properties = new HistogramProperties();
			properties.Bins = DEFAULT_WATER_TEMP_BINS;
			properties.Minimum = DEFAULT_WATER_TEMP_MINIMUM;
			properties.Maximum = DEFAULT_WATER_TEMP_MAXIMUM;
			properties.Overlay = DEFAULT_WATER_TEMP_OVERLAY;
			properties.Percent = DEFAULT_WATER_TEMP_PERCENT;
			return properties;
		}

		static public void SetWaterTemperatureDefaults()
		{
			WaterTemperatureBins = DEFAULT_WATER_TEMP_BINS;
			WaterTemperatureMinimum = DEFAULT_WATER_TEMP_MINIMUM;
			WaterTemperatureMaximum = DEFAULT_WATER_TEMP_MAXIMUM;
			WaterTemperatureOverlay = DEFAULT_WATER_TEMP_OVERLAY;
			WaterTemperaturePercent = DEFAULT_WATER_TEMP_PERCENT;
		}

		/// <summary>
		/// Wheel speed defaults are 6 bins over 20.0 to 120.0, with both flags false.
		/// </summary>
		static public HistogramProperties GetWheelSpeedDefaults()
		{
			HistogramProperties properties = new HistogramProperties();
			properties.Bins = DEFAULT_WHEEL_SPEED_BINS;
			properties.Minimum = DEFAULT_WHEEL_SPEED_MINIMUM;
			properties.Maximum = DEFAULT_WHEEL_SPEED_MAXIMUM;
			properties.Overlay = DEFAULT_WHEEL_SPEED_OVERLAY;
			properties.Percent = DEFAULT_WHEEL_SPEED_PERCENT;
			return properties;
		}

		/// <summary>
		/// This is the last of the twelve seeding calls made by the static constructor, and it can
		/// also be reached through SetDefaults(WheelSpeed).
		/// </summary>
		static public void SetWheelSpeedDefaults()
		{
			WheelSpeedBins = DEFAULT_WHEEL_SPEED_BINS;
			WheelSpeedMinimum = DEFAULT_WHEEL_SPEED_MINIMUM;
			WheelSpeedMaximum = DEFAULT_WHEEL_SPEED_MAXIMUM;
			WheelSpeedOverlay = DEFAULT_WHEEL_SPEED_OVERLAY;
			WheelSpeedPercent = DEFAULT_WHEEL_SPEED_PERCENT;
		}

		/// <summary>
		/// Each get is a live registry read through ReadInt. Two reads can therefore differ if the
		/// value was changed in between, and with no stored value the result is 4.
		/// </summary>
		static public int BatteryVoltageBins
		{
			get
			{
				int i = ReadInt(KEY_BATTERY_BINS, DEFAULT_BATTERY_BINS);
				return i;
			}
			set
			{
				// Stored as a DWORD value, because SetValue infers that kind from an int.
				WriteInt(KEY_BATTERY_BINS, value);
			}
		}

		/// <summary>
		/// Minimum and maximum are stored and read independently. Keeping the minimum below the
		/// maximum is left to the caller.
		/// </summary>
		static public float BatteryVoltageMinimum
		{
			get
			{
				float f = ReadFloat(KEY_BATTERY_MINIMUM, DEFAULT_BATTERY_MINIMUM);
				return f;
			}
			set
			{
				// Stored as text produced by float.ToString; for example, 10.0f is written as 10.
				WriteFloat(KEY_BATTERY_MINIMUM, value);
			}
		}

		static public float BatteryVoltageMaximum
		{
			get
			{
				float f = ReadFloat(KEY_BATTERY_MAXIMUM, DEFAULT_BATTERY_MAXIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_BATTERY_MAXIMUM, value);
			}
		}

		/// <summary>
		/// The flag round-trips through text. WriteBool stores True or False, and ReadBool parses
		/// that text back with bool.Parse.
		/// </summary>
		static public bool BatteryVoltageOverlay
		{
			get
			{
				bool b = ReadBool(KEY_BATTERY_OVERLAY, DEFAULT_BATTERY_OVERLAY);
				return b;
			}
			set
			{
				WriteBool(KEY_BATTERY_OVERLAY, value);
			}
		}

		static public bool BatteryVoltagePercent
		{
			get
			{
				bool b = ReadBool(KEY_BATTERY_PERCENT, DEFAULT_BATTERY_PERCENT);
				return b;
			}
			set
			{
				WriteBool(KEY_BATTERY_PERCENT, value);
			}
		}

		/// <summary>
		/// Same pattern as the battery properties, but falling back to 6 when the value name is
		/// absent.
		/// </summary>
		static public int EngineSpeedBins
		{
			get
			{
				int i = ReadInt(KEY_ENGINE_SPEED_BINS, DEFAULT_ENGINE_SPEED_BINS);
				return i;
			}
			set
			{
				WriteInt(KEY_ENGINE_SPEED_BINS, value);
			}
		}

		static public float EngineSpeedMinimum
		{
			get
			{
				float f = ReadFloat(KEY_ENGINE_SPEED_MINIMUM, DEFAULT_ENGINE_SPEED_MINIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_ENGINE_SPEED_MINIMUM, value);
			}
		}

		/// <summary>
		/// With nothing stored, this returns 7000.0. The value is read anew on each access, so a
		/// change made through the setter shows on the next get.
		/// </summary>
		static public float EngineSpeedMaximum
		{
			get
			{
				float f = ReadFloat(KEY_ENGINE_SPEED_MAXIMUM, DEFAULT_ENGINE_SPEED_MAXIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_ENGINE_SPEED_MAXIMUM, value);
			}
		}

		static public bool EngineSpeedOverlay
		{
			get
			{
				bool b = ReadBool(KEY_ENGINE_SPEED_OVERLAY, DEFAULT_ENGINE_SPEED_OVERLAY);
				return b;
			}
			set
			{
				WriteBool(KEY_ENGINE_SPEED_OVERLAY, value);
			}
		}

		static public bool EngineSpeedPercent
		{
			get
			{
				bool b = ReadBool(KEY_ENGINE_SPEED_PERCENT, DEFAULT_ENGINE_SPEED_PERCENT);
				return b;
			}
			set
			{
				WriteBool(KEY_ENGINE_SPEED_PERCENT, value);
			}
		}

		/// <summary>
		/// Falls back to 4 when the value is absent or the subkey is not open.
		/// </summary>
		static public int FuelLevelBins
		{
			get
			{
				int i = ReadInt(KEY_FUEL_LEVEL_BINS, DEFAULT_FUEL_LEVEL_BINS);
				return i;
			}
			set
			{
				WriteInt(KEY_FUEL_LEVEL_BINS, value);
			}
		}

		static public float FuelLevelMinimum
		{
			get
			{
				float f = ReadFloat(KEY_FUEL_LEVEL_MINIMUM, DEFAULT_FUEL_LEVEL_MINIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_FUEL_LEVEL_MINIMUM, value);
			}
		}

		static public float FuelLevelMaximum
		{
			get
			{
				float f = ReadFloat(KEY_FUEL_LEVEL_MAXIMUM, DEFAULT_FUEL_LEVEL_MAXIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_FUEL_LEVEL_MAXIMUM, value);
			}
		}

		static public bool FuelLevelOverlay
		{
			get
			{
				bool b = ReadBool(KEY_FUEL_LEVEL_OVERLAY, DEFAULT_FUEL_LEVEL_OVERLAY);
				return b;
			}
			set
			{
				WriteBool(KEY_FUEL_LEVEL_OVERLAY, value);
			}
		}

		static public bool FuelLevelPercent
		{
			get
			{
				bool b = ReadBool(KEY_FUEL_LEVEL_PERCENT, DEFAULT_FUEL_LEVEL_PERCENT);
				return b;
			}
			set
			{
				WriteBool(KEY_FUEL_LEVEL_PERCENT, value);
			}
		}

		/// <summary>
		/// Gear ratio bins fall back to 5, one of the three channels whose default is not 4 or 6.
		/// </summary>
		static public int GearRatioBins
		{
			get
			{
				int i = ReadInt(KEY_GEAR_RATIO_BINS, DEFAULT_GEAR_RATIO_BINS);
				return i;
			}
			set
			{
				WriteInt(KEY_GEAR_RATIO_BINS, value);
			}
		}

		static public float GearRatioMinimum
		{
			get
			{
				float f = ReadFloat(KEY_GEAR_RATIO_MINIMUM, DEFAULT_GEAR_RATIO_MINIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_GEAR_RATIO_MINIMUM, value);
			}
		}

		static public float GearRatioMaximum
		{
			get
			{
				float f = ReadFloat(KEY_GEAR_RATIO_MAXIMUM, DEFAULT_GEAR_RATIO_MAXIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_GEAR_RATIO_MAXIMUM, value);
			}
		}

		static public bool GearRatioOverlay
		{
			get
			{
				bool b = ReadBool(KEY_GEAR_RATIO_OVERLAY, DEFAULT_GEAR_RATIO_OVERLAY);
				return b;
			}
			set
			{
				WriteBool(KEY_GEAR_RATIO_OVERLAY, value);
			}
		}

		static public bool GearRatioPercent
		{
			get
			{
				bool b = ReadBool(KEY_GEAR_RATIO_PERCENT, DEFAULT_GEAR_RATIO_PERCENT);
				return b;
			}
			set
			{
				WriteBool(KEY_GEAR_RATIO_PERCENT, value);
			}
		}

		/// <summary>
		/// Lateral G bin count is read from the registry and falls back to 4.
		/// </summary>
		static public int LateralGBins
		{
			get
			{
				int i = ReadInt(KEY_LAT_G_BINS, DEFAULT_LAT_G_BINS);
				return i;
			}
			set
			{
				WriteInt(KEY_LAT_G_BINS, value);
			}
		}

		/// <summary>
		/// With nothing stored, the minimum comes back as the negative default, -1.0.
		/// </summary>
		static public float LateralGMinimum
		{
			get
			{
				float f = ReadFloat(KEY_LAT_G_MINIMUM, DEFAULT_LAT_G_MINIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_LAT_G_MINIMUM, value);
			}
		}

		static public float LateralGMaximum
		{
			get
			{
				float f = ReadFloat(KEY_LAT_G_MAXIMUM, DEFAULT_LAT_G_MAXIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_LAT_G_MAXIMUM, value);
			}
		}

		static public bool LateralGOverlay
		{
			get
			{
				bool b = ReadBool(KEY_LAT_G_OVERLAY, DEFAULT_LAT_G_OVERLAY);
				return b;
			}
			set
			{
				WriteBool(KEY_LAT_G_OVERLAY, value);
			}
		}

		static public bool LateralGPercent
		{
			get
			{
				bool b = ReadBool(KEY_LAT_G_PERCENT, DEFAULT_LAT_G_PERCENT);
				return b;
			}
			set
			{
				WriteBool(KEY_LAT_G_PERCENT, value);
			}
		}

		/// <summary>
		/// Longitudinal G bin count is stored under its own value name, separate from the lateral G
		/// count.
		/// </summary>
		static public int LongitudinalGBins
		{
			get
			{
				int i = ReadInt(KEY_LONG_G_BINS, DEFAULT_LONG_G_BINS);
				return i;
			}
			set
			{
				WriteInt(KEY_LONG_G_BINS, value);
			}
		}

		static public float LongitudinalGMinimum
		{
			get
			{
				float f = ReadFloat(KEY_LONG_G_MINIMUM, DEFAULT_LONG_G_MINIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_LONG_G_MINIMUM, value);
			}
		}

		static public float LongitudinalGMaximum
		{
			get
			{
				float f = ReadFloat(KEY_LONG_G_MAXIMUM, DEFAULT_LONG_G_MAXIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_LONG_G_MAXIMUM, value);
			}
		}

		static public bool LongitudinalGOverlay
		{
			get
			{
				bool b = ReadBool(KEY_LONG_G_OVERLAY, DEFAULT_LONG_G_OVERLAY);
				return b;
			}
			set
			{
				WriteBool(KEY_LONG_G_OVERLAY, value);
			}
		}

		static public bool LongitudinalGPercent
		{
			get
			{
				bool b = ReadBool(KEY_LONG_G_PERCENT, DEFAULT_LONG_G_PERCENT);
				return b;
			}
			set
			{
				WriteBool(KEY_LONG_G_PERCENT, value);
			}
		}

		/// <summary>
		/// Oil pressure bin count falls back to 4.
		/// </summary>
		static public int OilPressureBins
		{
			get
			{
				int i = ReadInt(KEY_OIL_PRESS_BINS, DEFAULT_OIL_PRESS_BINS);
				return i;
			}
			set
			{
				WriteInt(KEY_OIL_PRESS_BINS, value);
			}
		}

		static public float OilPressureMinimum
		{
			get
			{
				float f = ReadFloat(KEY_OIL_PRESS_MINIMUM, DEFAULT_OIL_PRESS_MINIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_OIL_PRESS_MINIMUM, value);
			}
		}

		static public float OilPressureMaximum
		{
			get
			{
				float f = ReadFloat(KEY_OIL_PRESS_MAXIMUM, DEFAULT_OIL_PRESS_MAXIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_OIL_PRESS_MAXIMUM, value);
			}
		}

		static public bool OilPressureOverlay
		{
			get
			{
				bool b = ReadBool(KEY_OIL_PRESS_OVERLAY, DEFAULT_OIL_PRESS_OVERLAY);
				return b;
			}
			set
			{
				  WriteBool(KEY_OIL_PRESS_OVERLAY, value);
			}
		}

		static public bool OilPressurePercent
		{
			get
			{
				bool b = ReadBool(KEY_OIL_PRESS_PERCENT, DEFAULT_OIL_PRESS_PERCENT);
				return b;
			}
			set
			{
				WriteBool(KEY_OIL_PRESS_PERCENT, value);
			}
		}

		/// <summary>
		/// Oil temperature bin count falls back to 4.
		/// </summary>
		static public int OilTemperatureBins
		{
			get
			{
				int i = ReadInt(KEY_OIL_TEMP_BINS, DEFAULT_OIL_TEMP_BINS);
				return i;
			}
			set
			{
				WriteInt(KEY_OIL_TEMP_BINS, value);
			}
		}

		static public float OilTemperatureMinimum
		{
			get
			{
				float f = ReadFloat(KEY_OIL_TEMP_MINIMUM, DEFAULT_OIL_TEMP_MINIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_OIL_TEMP_MINIMUM, value);
			}
		}

		static public float OilTemperatureMaximum
		{
			get
			{
				float f = ReadFloat(KEY_OIL_TEMP_MAXIMUM, DEFAULT_OIL_TEMP_MAXIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_OIL_TEMP_MAXIMUM, value);
			}
		}

		static public bool OilTemperatureOverlay
		{
			get
			{
				bool b = ReadBool(KEY_OIL_TEMP_OVERLAY, DEFAULT_OIL_TEMP_OVERLAY);
				return b;
			}
			set
			{
				WriteBool(KEY_OIL_TEMP_OVERLAY, value);
			}
		}

		static public bool OilTemperaturePercent
		{
			get
			{
				bool b = ReadBool(KEY_OIL_TEMP_PERCENT, DEFAULT_OIL_TEMP_PERCENT);
				return b;
			}
			set
			{
				WriteBool(KEY_OIL_TEMP_PERCENT, value);
			}
		}

		/// <summary>
		/// User channel 1 bin count falls back to 5.
		/// </summary>
		static public int UserChannel1Bins
		{
			get
			{
				int i = ReadInt(KEY_USER_1_BINS, DEFAULT_USER_1_BINS);
				return i;
			}
			set
			{
				WriteInt(KEY_USER_1_BINS, value);
			}
		}

		static public float UserChannel1Minimum
		{
			get
			{
				float f = ReadFloat(KEY_USER_1_MINIMUM, DEFAULT_USER_1_MINIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_USER_1_MINIMUM, value);
			}
		}

		static public float UserChannel1Maximum
		{
			get
			{
				float f = ReadFloat(KEY_USER_1_MAXIMUM, DEFAULT_USER_1_MAXIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_USER_1_MAXIMUM, value);
			}
		}

		static public bool UserChannel1Overlay
		{
			get
			{
				bool b = ReadBool(KEY_USER_1_OVERLAY, DEFAULT_USER_1_OVERLAY);
				return b;
			}
			set
			{
				WriteBool(KEY_USER_1_OVERLAY, value);
			}
		}

		static public bool UserChannel1Percent
		{
			get
			{
				bool b = ReadBool(KEY_USER_1_PERCENT, DEFAULT_USER_1_PERCENT);
				return b;
			}
			set
			{
				WriteBool(KEY_USER_1_PERCENT, value);
			}
		}

		/// <summary>
		/// User channel 2 bin count falls back to 5, independent of user channel 1.
		/// </summary>
		static public int UserChannel2Bins
		{
			get
			{
				int i = ReadInt(KEY_USER_2_BINS, DEFAULT_USER_2_BINS);
				return i;
			}
			set
			{
				WriteInt(KEY_USER_2_BINS, value);
			}
		}

		static public float UserChannel2Minimum
		{
			get
			{
				float f = ReadFloat(KEY_USER_2_MINIMUM, DEFAULT_USER_2_MINIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_USER_2_MINIMUM, value);
			}
		}

		static public float UserChannel2Maximum
		{
			get
			{
				float f = ReadFloat(KEY_USER_2_MAXIMUM, DEFAULT_USER_2_MAXIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_USER_2_MAXIMUM, value);
			}
		}

		static public bool UserChannel2Overlay
		{
			get
			{
				bool b = ReadBool(KEY_USER_2_OVERLAY, DEFAULT_USER_2_OVERLAY);
				return b;
			}
			set
			{
				WriteBool(KEY_USER_2_OVERLAY, value);
			}
		}

		static public bool UserChannel2Percent
		{
			get
			{
				bool b = ReadBool(KEY_USER_2_PERCENT, DEFAULT_USER_2_PERCENT);
				return b;
			}
			set
			{
				WriteBool(KEY_USER_2_PERCENT, value);
			}
		}

		/// <summary>
		/// Water temperature bin count falls back to 4.
		/// </summary>
		static public int WaterTemperatureBins
		{
			get
			{
				int i = ReadInt(KEY_WATER_TEMP_BINS, DEFAULT_WATER_TEMP_BINS);
				return i;
			}
			set
			{
				WriteInt(KEY_WATER_TEMP_BINS, value);
			}
		}

		static public float WaterTemperatureMinimum
		{
			get
			{
				float f = ReadFloat(KEY_WATER_TEMP_MINIMUM, DEFAULT_WATER_TEMP_MINIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_WATER_TEMP_MINIMUM, value);
			}
		}

		static public float WaterTemperatureMaximum
		{
			get
			{
				float f = ReadFloat(KEY_WATER_TEMP_MAXIMUM, DEFAULT_WATER_TEMP_MAXIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_WATER_TEMP_MAXIMUM, value);
			}
		}

		static public bool WaterTemperatureOverlay
		{
			get
			{
				bool b = ReadBool(KEY_WATER_TEMP_OVERLAY, DEFAULT_WATER_TEMP_OVERLAY);
				return b;
			}
			set
			{
				WriteBool(KEY_WATER_TEMP_OVERLAY, value);
			}
		}

		static public bool WaterTemperaturePercent
		{
			get
			{
				bool b = ReadBool(KEY_WATER_TEMP_PERCENT, DEFAULT_WATER_TEMP_PERCENT);
				return b;
			}
			set
			{
				WriteBool(KEY_WATER_TEMP_PERCENT, value);
			}
		}

		/// <summary>
		/// Wheel speed bin count falls back to 6.
		/// </summary>
		static public int WheelSpeedBins
		{
			get
			{
				int i = ReadInt(KEY_WHEEL_SPEED_BINS, DEFAULT_WHEEL_SPEED_BINS);
				return i;
			}
			set
			{
				WriteInt(KEY_WHEEL_SPEED_BINS, value);
			}
		}

		static public float WheelSpeedMinimum
		{
			get
			{
				float f = ReadFloat(KEY_WHEEL_SPEED_MINIMUM, DEFAULT_WHEEL_SPEED_MINIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_WHEEL_SPEED_MINIMUM, value);
			}
		}

		static public float WheelSpeedMaximum
		{
			get
			{
				float f = ReadFloat(KEY_WHEEL_SPEED_MAXIMUM, DEFAULT_WHEEL_SPEED_MAXIMUM);
				return f;
			}
			set
			{
				WriteFloat(KEY_WHEEL_SPEED_MAXIMUM, value);
			}
		}

		static public bool WheelSpeedOverlay
		{
			get
			{
				bool b = ReadBool(KEY_WHEEL_SPEED_OVERLAY, DEFAULT_WHEEL_SPEED_OVERLAY);
				return b;
			}
			set
			{
				  WriteBool(KEY_WHEEL_SPEED_OVERLAY, value);
			}
		}

		/// <summary>
		/// This is the last of the sixty per-value properties. All of them follow the same
		/// read-with-fallback and write-through pattern.
		/// </summary>
		static public bool WheelSpeedPercent
		{
			get
			{
				bool b = ReadBool(KEY_WHEEL_SPEED_PERCENT, DEFAULT_WHEEL_SPEED_PERCENT);
				return b;
			}
			set
			{
				WriteBool(KEY_WHEEL_SPEED_PERCENT, value);
			}
		}

		/// <summary>
		/// Copies one channel's five stored values into a new HistogramProperties. This costs five
		/// separate registry reads, made in the order Bins, Minimum, Maximum, Overlay, Percent.
		/// </summary>
		static public HistogramProperties Read(HistogramPanel.HistogramStyles style)
		{
			HistogramProperties properties = new HistogramProperties();
			switch (style)
			{
				case HistogramPanel.HistogramStyles.BatteryVoltage:
					properties.Bins = BatteryVoltageBins;
					properties.Minimum = BatteryVoltageMinimum;
					properties.Maximum = BatteryVoltageMaximum;
					properties.Overlay = BatteryVoltageOverlay;
					properties.Percent = BatteryVoltagePercent;
					break;
				case HistogramPanel.HistogramStyles.EngineSpeed:
					properties.Bins = EngineSpeedBins;
					properties.Minimum = EngineSpeedMinimum;
					properties.Maximum = EngineSpeedMaximum;
					properties.Overlay = EngineSpeedOverlay;
					properties.Percent = EngineSpeedPercent;
					break;
				case HistogramPanel.HistogramStyles.FuelLevel:
					properties.Bins = FuelLevelBins;
					properties.Minimum = FuelLevelMinimum;
					properties.Maximum = FuelLevelMaximum;
					properties.Overlay = FuelLevelOverlay;
					properties.Percent = FuelLevelPercent;
					break;
				case HistogramPanel.HistogramStyles.GearRatio:
					properties.Bins = GearRatioBins;
					properties.Minimum = GearRatioMinimum;
					properties.Maximum = GearRatioMaximum;
					properties.Overlay = GearRatioOverlay;
					properties.Percent = GearRatioPercent;
					break;
				case HistogramPanel.HistogramStyles.LateralG:
					properties.Bins = LateralGBins;
					properties.Minimum = LateralGMinimum;
					properties.Maximum = LateralGMaximum;
					properties.Overlay = LateralGOverlay;
					properties.Percent = LateralGPercent;
					break;
				case HistogramPanel.HistogramStyles.LongitudinalG:
					properties.Bins = LongitudinalGBins;
					properties.Minimum = LongitudinalGMinimum;
					properties.Maximum = LongitudinalGMaximum;
					properties.Overlay = LongitudinalGOverlay;
					properties.Percent = LongitudinalGPercent;
					break;
				case HistogramPanel.HistogramStyles.OilPressure:
					properties.Bins = OilPressureBins;
					properties.Minimum = OilPressureMinimum;
					properties.Maximum = OilPressureMaximum;
					properties.Overlay = OilPressureOverlay;
					properties.Percent = OilPressurePercent;
					break;
				case HistogramPanel.HistogramStyles.OilTemperature:
					properties.Bins = OilTemperatureBins;
					properties.Minimum = OilTemperatureMinimum;
					properties.Maximum = OilTemperatureMaximum;
					properties.Overlay = OilTemperatureOverlay;
					properties.Percent = OilTemperaturePercent;
					break;
				case HistogramPanel.HistogramStyles.UserChannel1:
					properties.Bins = UserChannel1Bins;
					properties.Minimum = UserChannel1Minimum;
					properties.Maximum = UserChannel1Maximum;
					properties.Overlay = UserChannel1Overlay;
					properties.Percent = UserChannel1Percent;
					break;
				case HistogramPanel.HistogramStyles.UserChannel2:
					properties.Bins = UserChannel2Bins;
					properties.Minimum = UserChannel2Minimum;
					properties.Maximum = UserChannel2Maximum;
					properties.Overlay = UserChannel2Overlay;
					properties.Percent = UserChannel2Percent;
					break;
				case HistogramPanel.HistogramStyles.WaterTemperature:
					properties.Bins = WaterTemperatureBins;
					properties.Minimum = WaterTemperatureMinimum;
					properties.Maximum = WaterTemperatureMaximum;
					properties.Overlay = WaterTemperatureOverlay;
					properties.Percent = WaterTemperaturePercent;
					break;
				case HistogramPanel.HistogramStyles.WheelSpeed:
					properties.Bins = WheelSpeedBins;
					properties.Minimum = WheelSpeedMinimum;
					properties.Maximum = WheelSpeedMaximum;
					properties.Overlay = WheelSpeedOverlay;
					properties.Percent = WheelSpeedPercent;
					break;
				// A style not listed above ends up here. The caller then gets the
				// HistogramProperties exactly as its constructor left it, not any channel's
				// values.
				default:
					break;
			}
			return properties;
		}

		/// <summary>
		/// Writes one channel's five values from properties, each as its own registry write. For
		/// any listed style, properties must be non-null, because its members are read directly.
		/// For an unlisted style, the argument is never used.
		/// </summary>
		static public void Write(HistogramPanel.HistogramStyles style, HistogramProperties properties)
		{
			switch (style)
			{
				case HistogramPanel.HistogramStyles.BatteryVoltage:
					BatteryVoltageBins = properties.Bins;
					BatteryVoltageMinimum = properties.Minimum;
					BatteryVoltageMaximum = properties.Maximum;
					BatteryVoltageOverlay = properties.Overlay;
					BatteryVoltagePercent = properties.Percent;
					break;
				case HistogramPanel.HistogramStyles.EngineSpeed:
					EngineSpeedBins = properties.Bins;
					EngineSpeedMinimum = properties.Minimum;
					EngineSpeedMaximum = properties.Maximum;
					EngineSpeedOverlay = properties.Overlay;
					EngineSpeedPercent = properties.Percent;
					break;
				case HistogramPanel.HistogramStyles.FuelLevel:
					FuelLevelBins = properties.Bins;
					FuelLevelMinimum = properties.Minimum;
					FuelLevelMaximum = properties.Maximum;
					FuelLevelOverlay = properties.Overlay;
					FuelLevelPercent = properties.Percent;
					break;
				case HistogramPanel.HistogramStyles.GearRatio:
					GearRatioBins = properties.Bins;
					GearRatioMinimum = properties.Minimum;
					GearRatioMaximum = properties.Maximum;
					GearRatioOverlay = properties.Overlay;
					GearRatioPercent = properties.Percent;
					break;
				case HistogramPanel.HistogramStyles.LateralG:
					LateralGBins = properties.Bins;
					LateralGMinimum = properties.Minimum;
					LateralGMaximum = properties.Maximum;
					LateralGOverlay = properties.Overlay;
					LateralGPercent = properties.Percent;
					break;
				case HistogramPanel.HistogramStyles.LongitudinalG:
					LongitudinalGBins = properties.Bins;
					LongitudinalGMinimum = properties.Minimum;
					LongitudinalGMaximum = properties.Maximum;
					LongitudinalGOverlay = properties.Overlay;
					LongitudinalGPercent = properties.Percent;
					break;
				case HistogramPanel.HistogramStyles.OilPressure:
					OilPressureBins = properties.Bins;
					OilPressureMinimum = properties.Minimum;
					OilPressureMaximum = properties.Maximum;
					OilPressureOverlay = properties.Overlay;
					OilPressurePercent = properties.Percent;
					break;
				case HistogramPanel.HistogramStyles.OilTemperature:
					OilTemperatureBins = properties.Bins;
					OilTemperatureMinimum = properties.Minimum;
					OilTemperatureMaximum = properties.Maximum;
					OilTemperatureOverlay = properties.Overlay;
					OilTemperaturePercent = properties.Percent;
					break;
				case HistogramPanel.HistogramStyles.UserChannel1:
					UserChannel1Bins = properties.Bins;
					UserChannel1Minimum = properties.Minimum;
					UserChannel1Maximum = properties.Maximum;
					UserChannel1Overlay = properties.Overlay;
					UserChannel1Percent = properties.Percent;
					break;
				case HistogramPanel.HistogramStyles.UserChannel2:
					UserChannel2Bins = properties.Bins;
					UserChannel2Minimum = properties.Minimum;
					UserChannel2Maximum = properties.Maximum;
					UserChannel2Overlay = properties.Overlay;
					UserChannel2Percent = properties.Percent;
					break;
				case HistogramPanel.HistogramStyles.WaterTemperature:
					WaterTemperatureBins = properties.Bins;
					WaterTemperatureMinimum = properties.Minimum;
					WaterTemperatureMaximum = properties.Maximum;
					WaterTemperatureOverlay = properties.Overlay;
					WaterTemperaturePercent = properties.Percent;
					break;
				case HistogramPanel.HistogramStyles.WheelSpeed:
					WheelSpeedBins = properties.Bins;
					WheelSpeedMinimum = properties.Minimum;
					WheelSpeedMaximum = properties.Maximum;
					WheelSpeedOverlay = properties.Overlay;
					WheelSpeedPercent = properties.Percent;
					break;
				// For an unlisted style nothing is written, and no error is raised.
				default:
					break;
			}
		}

		/// <summary>
		/// Picks the matching Get...Defaults method, so the result comes from constants only and
		/// never from the registry.
		/// </summary>
		static public HistogramProperties GetDefaults(HistogramPanel.HistogramStyles style)
		{
			// This object is returned only for an unlisted style; every listed case replaces it
			// with a fresh defaults object.
			HistogramProperties properties = new HistogramProperties();
			switch (style)
			{
				case HistogramPanel.HistogramStyles.BatteryVoltage:
					properties = GetBatteryVoltageDefaults();
					break;
				case HistogramPanel.HistogramStyles.EngineSpeed:
					properties = GetEngineSpeedDefaults();
					break;
				case HistogramPanel.HistogramStyles.FuelLevel:
					properties = GetFuelLevelDefaults();
					break;
				case HistogramPanel.HistogramStyles.GearRatio:
					properties = GetGearRatioDefaults();
					break;
				case HistogramPanel.HistogramStyles.LateralG:
					properties = GetLateralGDefaults();
					break;
				case HistogramPanel.HistogramStyles.LongitudinalG:
					properties = GetLongitudinalGDefaults();
					break;
				case HistogramPanel.HistogramStyles.OilPressure:
					properties = GetOilPressureDefaults();
					break;
				case HistogramPanel.HistogramStyles.OilTemperature:
					properties = GetOilTemperatureDefaults();
					break;
				case HistogramPanel.HistogramStyles.UserChannel1:
					properties = GetUserChannel1Defaults();
					break;
				case HistogramPanel.HistogramStyles.UserChannel2:
					properties = GetUserChannel2Defaults();
					break;
				case HistogramPanel.HistogramStyles.WaterTemperature:
					properties = GetWaterTemperatureDefaults();
					break;
				case HistogramPanel.HistogramStyles.WheelSpeed:
					properties = GetWheelSpeedDefaults();
					break;
				// An unlisted style returns the object created before the switch.
				default:
					break;
			}
			return properties;
		}

		/// <summary>
		/// Picks the matching Set...Defaults method, overwriting only that channel's five stored
		/// values.
		/// </summary>
		static public void SetDefaults(HistogramPanel.HistogramStyles style)
		{
			switch (style)
			{
				case HistogramPanel.HistogramStyles.BatteryVoltage:
					SetBatteryVoltageDefaults();
					break;
				case HistogramPanel.HistogramStyles.EngineSpeed:
					SetEngineSpeedDefaults();
					break;
				case HistogramPanel.HistogramStyles.FuelLevel:
					SetFuelLevelDefaults();
					break;
				case HistogramPanel.HistogramStyles.GearRatio:
					SetGearRatioDefaults();
					break;
				case HistogramPanel.HistogramStyles.LateralG:
					SetLateralGDefaults();
					break;
				case HistogramPanel.HistogramStyles.LongitudinalG:
					SetLongitudinalGDefaults();
					break;
				case HistogramPanel.HistogramStyles.OilPressure:
					SetOilPressureDefaults();
					break;
				case HistogramPanel.HistogramStyles.OilTemperature:
					SetOilTemperatureDefaults();
					break;
				case HistogramPanel.HistogramStyles.UserChannel1:
					SetUserChannel1Defaults();
					break;
				case HistogramPanel.HistogramStyles.UserChannel2:
					SetUserChannel2Defaults();
					break;
				case HistogramPanel.HistogramStyles.WaterTemperature:
					SetWaterTemperatureDefaults();
					break;
				case HistogramPanel.HistogramStyles.WheelSpeed:
					SetWheelSpeedDefaults();
					break;
				// An unlisted style leaves the registry unchanged.
				default:
					break;
			}
		}

		/// <summary>
		/// Returns defaultvalue when the subkey is not open. Otherwise it reads the stored text, or
		/// the default's text if the value name is absent, and parses it as a bool.
		/// </summary>
		static private bool ReadBool(string key, bool defaultvalue)
		{
			bool value = defaultvalue;
			if (null != m_keyhistograms)
			{
				// When the value is absent, GetValue returns the default's ToString text, for
				// example False, which bool.Parse turns back into false. The string cast relies on
				// the stored value being a string value, which is what WriteBool produces.
				value = bool.Parse( (string) m_keyhistograms.GetValue(key, defaultvalue.ToString()) );
			}
			return value;
		}

		static private void WriteBool(string key, bool newvalue)
		{
			if (null != m_keyhistograms)
			{
				// SetValue with a bool argument stores a string registry value containing True or
				// False, the text that ReadBool parses.
				m_keyhistograms.SetValue(key, newvalue);
			}
		}

		/// <summary>
		/// Same shape as ReadBool: the default is used when the subkey is not open, and otherwise
		/// the stored or default text is parsed.
		/// </summary>
		static private float ReadFloat(string key, float defaultvalue)
		{
			float value = defaultvalue;
			if (null != m_keyhistograms)
			{
				// Example: 14.0f written by WriteFloat is stored as the text 14, which float.Parse
				// reads back as 14.0. Both ToString and Parse use the current culture's number
				// format.
				value = float.Parse((string) m_keyhistograms.GetValue(key, defaultvalue.ToString()));
			}
			return value;
		}

		static private void WriteFloat(string key, float newvalue)
		{
			if (null != m_keyhistograms)
			{
				// The float is stored as a string value taken from its ToString output, not as a
				// binary or DWORD value.
				m_keyhistograms.SetValue(key, newvalue);
			}
		}

		/// <summary>
		/// Unlike the bool and float helpers, this one reads a native integer value with no text
		/// parsing step.
		/// </summary>
		static private int ReadInt(string key, int defaultvalue)
		{
			int value = defaultvalue;
			if (null != m_keyhistograms)
			{
				// An int written by WriteInt comes back from GetValue as a boxed int, so the
				// unboxing cast matches it. If the value name is absent, the boxed default is
				// returned and cast instead.
				value = (int) m_keyhistograms.GetValue(key, defaultvalue);
			}
			return value;
		}

		static private void WriteInt(string key, int newvalue)
		{
			if (null != m_keyhistograms)
			{
				// SetValue infers the DWORD kind from an int argument, which is the form that
				// ReadInt's cast expects.
				m_keyhistograms.SetValue(key, newvalue);
			}
		}
	} // class HistogramSettings
} // namespace SelriNia.Podium
