/*
 * Reads and writes one steering-wheel parameter set as an XML file whose "config" root holds one
 * child element per ParameterFrame value, stored as text. A caller sets Filename and Parameters
 * and then calls Read, which fills the existing ParameterFrame from the file, or Write, which
 * saves that frame to the file. Read checks the stored system type and the 0x80 bit of the
 * software revision before it applies any value. It reports problems through message boxes rather
 * than return values or exceptions. Both methods work through a static XmlDocument and resource
 * manager that the constructor sets up, so every instance shares them.
 */
using System;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace SelriNia.Podium
{
	/// <summary>
	/// Loads and saves the settings file for one ParameterFrame; nothing is read or written until
	/// Read or Write is called.
	/// </summary>
	public class SWIS10ConfigurationFile
	{
		#region Constants

		private const string CONFIG_FILE_EXTENSION = ".pcf";

		/// <summary>
		/// Write creates this root empty, closes the file, then reloads it and appends every value
		/// element beneath it.
		/// </summary>
		private const string ELEMENT_ROOT = "config";
		/// <summary>
		/// Read scans these two elements first and rejects the whole file if they do not match the
		/// connected unit.
		/// </summary>
		private const string ELEMENT_SYSTEM_TYPE = "systemtype";
		private const string ELEMENT_SOFTWARE_REVISION = "softwarerevision";
		/// <summary>
		/// Read's switch and Write's element creation both key on these strings, so renaming one
		/// makes Read silently skip that value in files that carry the old name.
		/// </summary>
		private const string ELEMENT_MAIN_CHANNEL = "mainchannel";
		private const string ELEMENT_IN_CHANNEL = "inchannel";
		private const string ELEMENT_HOLD_TIME = "holdtime";
		private const string ELEMENT_BLANK_TIME = "blanktime";
		private const string ELEMENT_MAGNETS = "magnets";
		private const string ELEMENT_CIRCUMFERENCE = "circumference";
		private const string ELEMENT_TURNS_PER_SAMPLE = "turnspersample";
		private const string ELEMENT_PULSES_PER_2_REV = "pulsesper2rev";
		private const string ELEMENT_MIN_TACHO_PULSE = "mintachopulse";
		private const string ELEMENT_PERFORMANCE = "performance";
		private const string ELEMENT_DATA_LOGGING = "datalogging";
		private const string ELEMENT_GEAR_FROM_USER2 = "gearfromuser2";
		private const string ELEMENT_NEUTRAL_LOW = "neutrallow";
		private const string ELEMENT_HOURS_MINS = "hoursmins";
		private const string ELEMENT_FUEL_DELAY = "fueldelay";
		private const string ELEMENT_FUEL_INVERT = "fuelinvert";
		private const string ELEMENT_BRIGHTNESS = "brightness";
		private const string ELEMENT_FUEL_LIMIT = "fuellimit";
		private const string ELEMENT_OIL_TEMP_LIMIT = "oiltemplimit";
		private const string ELEMENT_WATER_TEMP_LIMIT = "watertemplimit";
		private const string ELEMENT_OIL_PRESS_LIMIT = "oilpresslimit";
		private const string ELEMENT_METRIC_UNITS = "metric";
		private const string ELEMENT_SHOW_TACHO = "tacho";
		private const string ELEMENT_SPEED_WINDOW = "speedwindow";
		private const string ELEMENT_RPM_LIGHT_1 = "rpmlight1";
		private const string ELEMENT_RPM_LIGHT_2 = "rpmlight2";
		private const string ELEMENT_RPM_LIGHT_3 = "rpmlight3";
		private const string ELEMENT_RPM_LIGHT_4 = "rpmlight4";
		private const string ELEMENT_RPM_LIGHT_5 = "rpmlight5";
		private const string ELEMENT_RPM_LIGHT_6 = "rpmlight6";
		private const string ELEMENT_RPM_LIGHT_7 = "rpmlight7";
		private const string ELEMENT_RPM_LIGHT_8 = "rpmlight8";
		private const string ELEMENT_RPM_LIGHT_9 = "rpmlight9";
		private const string ELEMENT_GEAR_1 = "gear1";
		private const string ELEMENT_GEAR_2 = "gear2";
		private const string ELEMENT_GEAR_3 = "gear3";
		private const string ELEMENT_GEAR_4 = "gear4";
		private const string ELEMENT_GEAR_5 = "gear5";
		private const string ELEMENT_GEAR_6 = "gear6";
		private const string ELEMENT_GEAR_7 = "gear7";
		private const string ELEMENT_GEAR_8 = "gear8";

		#endregion

		#region Variables

		/// <summary>
		/// Static, and replaced by every constructor call; GetString supplies all message box texts
		/// and the program name and version written into file comments.
		/// </summary>
		static ResourceManager ResMgr;

		/// <summary>
		/// Read assigns into this object's properties in place, so whoever handed it in sees the
		/// loaded values directly.
		/// </summary>
		private ParameterFrame m_parameters = null;
		private string m_filename = string.Empty;
		/// <summary>
		/// Static, so all instances load into and save from the same document; creating a new
		/// instance swaps it out for every other instance too.
		/// </summary>
		private static System.Xml.XmlDocument m_document = null;
		private string m_comment = string.Empty;

		#endregion

		#region Constructors

		/// <summary>
		/// Builds the shared resource manager and a fresh XmlDocument, which is why Read and Write
		/// expect at least one instance to have been constructed first.
		/// </summary>
		public SWIS10ConfigurationFile()
		{
			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);
			m_document = new System.Xml.XmlDocument();
			// With no resolver, loading a file does not fetch external DTDs or entities it refers
			// to.
			m_document.XmlResolver = null;

		}

		#endregion

		#region Properties

		/// <summary>
		/// False for a path that does not exist, and also false for a null or empty Filename, which
		/// makes Read do nothing.
		/// </summary>
		private bool Exists
		{
			get
			{
				return File.Exists(m_filename);
			}
		}

		/// <summary>
		/// Must be set before Read or Write; Read returns silently when it is null, and Write then
		/// saves only an empty root.
		/// </summary>
		public ParameterFrame Parameters
		{
			get
			{
				return m_parameters;
			}
			set
			{
				m_parameters = value;
			}
		}

		/// <summary>
		/// Full path used both for loading and for overwriting; nothing here adds an extension.
		/// </summary>
		public string Filename
		{
			get
			{
				return m_filename;
			}
			set
			{
				m_filename = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Works in two passes over the root's children. The first pass finds the system type and
		/// revision, and the checks below can reject the file. The second pass copies each
		/// recognised element into Parameters. Nothing happens unless the file exists and
		/// Parameters is set.
		/// </summary>
		public void Read()
		{
			if ((Exists)
				&& (Parameters != null))
			{
				// Load is outside both try blocks, so a malformed file or one with no root element
				// throws to the caller and no message box appears.
				m_document.Load(Filename);

				// These defaults stay if an element is missing or fails to parse, so such a file
				// is refused at the system type check below.
				ProgramSettings.SystemType systemType = ProgramSettings.SystemType.None;
				int softwareRevision = 0;
				// Errors here are swallowed; a bad revision leaves 0 while an already parsed
				// system type is kept.
				try
				{
					foreach (System.Xml.XmlNode xmlNode in m_document.DocumentElement.ChildNodes)
					{
						if (xmlNode.Name == ELEMENT_SYSTEM_TYPE)
						{
							systemType = (ProgramSettings.SystemType)System.Enum.Parse(typeof(ProgramSettings.SystemType), xmlNode.InnerText);
						}
						else if (xmlNode.Name == ELEMENT_SOFTWARE_REVISION)
						{
							// Byte.Parse limits the revision to 0 to 255, so "256" throws and is
							// ignored by the empty catch.
							softwareRevision = Byte.Parse(xmlNode.InnerText);
						}
					}
				}
				catch
				{
				}

				// Only a file tagged SteeringWheel gets past this point; any other type, including
				// None, is refused with a warning.
				if (systemType != ProgramSettings.SystemType.SteeringWheel)
				{
					MessageBox.Show(ResMgr.GetString("errNotSWIS10Setup"), ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// Only bit 0x80 is compared, so the remaining bits may differ freely. For example,
				// a file revision of 133 (0x85) against a unit revision of 5 (0x05) gives 0x80
				// versus 0x00 and is refused, while 133 against 129 (0x81) passes.
				if ((softwareRevision & 0x80) != (m_parameters.SoftwareRevision & 0x80))
				{
					MessageBox.Show(ResMgr.GetString("errWrongSWIS10Version"), ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				ParameterFrame parametersBackup = m_parameters;
				try
				{
					// Second pass in document order: each value is assigned as soon as it parses,
					// so if an element appears twice the later one wins.
					foreach (System.Xml.XmlNode xmlNode in m_document.DocumentElement.ChildNodes)
					{
						// Names with no case here, including systemtype and softwarerevision, fall
						// through and are skipped without any error.
						switch (xmlNode.Name)
						{
							// Byte.Parse accepts only 0 to 255; a value such as "300" throws an
							// OverflowException, which ends the loop in the catch below.
							case ELEMENT_MAIN_CHANNEL: m_parameters.ChannelNumber = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_IN_CHANNEL: m_parameters.InChannel = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_HOLD_TIME: m_parameters.HoldTime = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_BLANK_TIME: m_parameters.BlankTime = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_MAGNETS: m_parameters.WheelMagnets = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_CIRCUMFERENCE: m_parameters.WheelCircumference = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_TURNS_PER_SAMPLE: m_parameters.WheelTurnsPerSample = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_PULSES_PER_2_REV: m_parameters.PulsesPer2Rev = Byte.Parse(xmlNode.InnerText);
								break;
							// This is the one numeric setting parsed as Int32 rather than Byte,
							// matching the int text that Write stores.
							case ELEMENT_MIN_TACHO_PULSE: m_parameters.MinTachoPulse = Int32.Parse(xmlNode.InnerText);
								break;
							// Boolean.Parse accepts "True" or "False" in any letter case plus
							// surrounding whitespace, which covers what bool.ToString writes.
							case ELEMENT_PERFORMANCE: m_parameters.PerformanceDisplay = Boolean.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_DATA_LOGGING: m_parameters.DataLogging = Boolean.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_GEAR_FROM_USER2: m_parameters.GearFromUser2 = Boolean.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_NEUTRAL_LOW: m_parameters.NeutralLow = Boolean.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_HOURS_MINS: m_parameters.HoursMins = Boolean.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_FUEL_DELAY: m_parameters.FuelDelay = Boolean.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_FUEL_INVERT: m_parameters.FuelNeg = Boolean.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_BRIGHTNESS: m_parameters.BrightnessSetting = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_FUEL_LIMIT: m_parameters.FuelGaugeLimit = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_OIL_TEMP_LIMIT: m_parameters.OilTemperatureGaugeLimit = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_WATER_TEMP_LIMIT: m_parameters.WaterTemperatureGaugeLimit = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_OIL_PRESS_LIMIT: m_parameters.OilPressureGaugeLimit = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_METRIC_UNITS: m_parameters.Metric = Boolean.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_SHOW_TACHO: m_parameters.DisplayTacho = Boolean.Parse(xmlNode.InnerText);
								break;
							// Enum.Parse is case-sensitive here and also accepts a numeric string,
							// even one that matches no named option.
							case ELEMENT_SPEED_WINDOW: m_parameters.SpeedWindowDisplay = (ParameterFrame.SpeedWindowOption)System.Enum.Parse(typeof(ParameterFrame.SpeedWindowOption), xmlNode.InnerText);
								break;
							case ELEMENT_RPM_LIGHT_1: m_parameters.RPMLight1 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_RPM_LIGHT_2: m_parameters.RPMLight2 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_RPM_LIGHT_3: m_parameters.RPMLight3 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_RPM_LIGHT_4: m_parameters.RPMLight4 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_RPM_LIGHT_5: m_parameters.RPMLight5 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_RPM_LIGHT_6: m_parameters.RPMLight6 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_RPM_LIGHT_7: m_parameters.RPMLight7 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_RPM_LIGHT_8: m_parameters.RPMLight8 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_RPM_LIGHT_9: m_parameters.RPMLight9 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_GEAR_1: m_parameters.Gear1 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_GEAR_2: m_parameters.Gear2 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_GEAR_3: m_parameters.Gear3 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_GEAR_4: m_parameters.Gear4 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_GEAR_5: m_parameters.Gear5 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_GEAR_6: m_parameters.Gear6 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_GEAR_7: m_parameters.Gear7 = Byte.Parse(xmlNode.InnerText);
								break;
							case ELEMENT_GEAR_8: m_parameters.Gear8 = Byte.Parse(xmlNode.InnerText);
								break;
						}
					}
				}
				catch (Exception)
				{
					// The first element that fails to parse stops the loop, so elements after it
					// in the file are never applied.
					MessageBox.Show(ResMgr.GetString("errSetupFileError"), ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					m_parameters = parametersBackup;
				}
			}
		}

		/// <summary>
		/// Writes in two stages: it first creates the file containing only header comments and an
		/// empty root, then reloads it into the shared document, appends one element per value and
		/// saves again.
		/// </summary>
		public void Write()
		{
			// A null encoding makes the writer use UTF-8; an existing file at Filename is
			// overwritten.
			System.Xml.XmlTextWriter xmlTextWriter = new System.Xml.XmlTextWriter(Filename, null);
			xmlTextWriter.Formatting = System.Xml.Formatting.Indented;
			xmlTextWriter.WriteStartDocument();
			xmlTextWriter.WriteComment("Configuration for SWIS10");
			// The program name and version come from the resource manager, so missing resources
			// leave gaps in this comment text.
			xmlTextWriter.WriteComment("Created by " + ResMgr.GetString("ProgramName") + " " + ResMgr.GetString("Version"));
			xmlTextWriter.WriteStartElement(ELEMENT_ROOT);
			xmlTextWriter.WriteEndElement();
			xmlTextWriter.WriteEndDocument();
			xmlTextWriter.Flush();
			// The writer must be closed before the reload below, or loading the same path could
			// fail because the file is still open.
			xmlTextWriter.Close();

			// Without parameters the file keeps only the comments and an empty config root, which
			// Read would later refuse because it has no system type.
			if (Parameters != null)
			{
				// Reloading puts the new root into the shared document so that CreateElement and
				// AppendChild work on the file just written.
				m_document.Load(Filename);
				System.Xml.XmlNode root = m_document.DocumentElement;

				System.Xml.XmlElement systemType = m_document.CreateElement(ELEMENT_SYSTEM_TYPE);
				// The tag comes from ProgramSettings.DataLogger and not from the parameter frame,
				// written as an enum member name for Enum.Parse to read back.
				systemType.InnerText = System.Enum.GetName(typeof(ProgramSettings.SystemType), ProgramSettings.DataLogger);
				root.AppendChild(systemType);

				System.Xml.XmlElement softwareRevision = m_document.CreateElement(ELEMENT_SOFTWARE_REVISION);
				// Written as a decimal number, such as 133 rather than 0x85, because Read parses
				// it with Byte.Parse.
				softwareRevision.InnerText = m_parameters.SoftwareRevision.ToString();
				root.AppendChild(softwareRevision);

				// Elements are appended in this fixed order, but Read matches by name, so the
				// order inside the file does not matter to it.
				System.Xml.XmlElement mainChannel = m_document.CreateElement(ELEMENT_MAIN_CHANNEL);
				mainChannel.InnerText = m_parameters.ChannelNumber.ToString();
				root.AppendChild(mainChannel);

				System.Xml.XmlElement inChannel = m_document.CreateElement(ELEMENT_IN_CHANNEL);
				inChannel.InnerText = m_parameters.InChannel.ToString();
				root.AppendChild(inChannel);

				System.Xml.XmlElement holdTime = m_document.CreateElement(ELEMENT_HOLD_TIME);
				holdTime.InnerText = m_parameters.HoldTime.ToString();
				root.AppendChild(holdTime);

				System.Xml.XmlElement blankTime = m_document.CreateElement(ELEMENT_BLANK_TIME);
				blankTime.InnerText = m_parameters.BlankTime.ToString();
				root.AppendChild(blankTime);

				System.Xml.XmlElement magnets = m_document.CreateElement(ELEMENT_MAGNETS);
				magnets.InnerText = m_parameters.WheelMagnets.ToString();
				root.AppendChild(magnets);

				System.Xml.XmlElement circumference = m_document.CreateElement(ELEMENT_CIRCUMFERENCE);
				circumference.InnerText = m_parameters.WheelCircumference.ToString();
				root.AppendChild(circumference);

				System.Xml.XmlElement turnsPerSample = m_document.CreateElement(ELEMENT_TURNS_PER_SAMPLE);
				turnsPerSample.InnerText = m_parameters.WheelTurnsPerSample.ToString();
				root.AppendChild(turnsPerSample);

				System.Xml.XmlElement pulsesPer2Rev = m_document.CreateElement(ELEMENT_PULSES_PER_2_REV);
				pulsesPer2Rev.InnerText = m_parameters.PulsesPer2Rev.ToString();
				root.AppendChild(pulsesPer2Rev);

				System.Xml.XmlElement minTachoPulse = m_document.CreateElement(ELEMENT_MIN_TACHO_PULSE);
				// Int32 text, so values above 255 round-trip here, unlike the byte fields.
				minTachoPulse.InnerText = m_parameters.MinTachoPulse.ToString();
				root.AppendChild(minTachoPulse);

				System.Xml.XmlElement performance = m_document.CreateElement(ELEMENT_PERFORMANCE);
				// bool.ToString gives "True" or "False", the form Read passes to Boolean.Parse.
				performance.InnerText = m_parameters.PerformanceDisplay.ToString();
				root.AppendChild(performance);

				System.Xml.XmlElement dataLogging = m_document.CreateElement(ELEMENT_DATA_LOGGING);
				dataLogging.InnerText = m_parameters.DataLogging.ToString();
				root.AppendChild(dataLogging);

				System.Xml.XmlElement gearFromUser2 = m_document.CreateElement(ELEMENT_GEAR_FROM_USER2);
				gearFromUser2.InnerText = m_parameters.GearFromUser2.ToString();
				root.AppendChild(gearFromUser2);

				System.Xml.XmlElement neutralLow = m_document.CreateElement(ELEMENT_NEUTRAL_LOW);
				neutralLow.InnerText = m_parameters.NeutralLow.ToString();
				root.AppendChild(neutralLow);

				System.Xml.XmlElement hoursMins = m_document.CreateElement(ELEMENT_HOURS_MINS);
				hoursMins.InnerText = m_parameters.HoursMins.ToString();
				root.AppendChild(hoursMins);

				System.Xml.XmlElement fuelDelay = m_document.CreateElement(ELEMENT_FUEL_DELAY);
				fuelDelay.InnerText = m_parameters.FuelDelay.ToString();
				root.AppendChild(fuelDelay);

				System.Xml.XmlElement fuelInvert = m_document.CreateElement(ELEMENT_FUEL_INVERT);
				fuelInvert.InnerText = m_parameters.FuelNeg.ToString();
				root.AppendChild(fuelInvert);

				System.Xml.XmlElement brightness = m_document.CreateElement(ELEMENT_BRIGHTNESS);
				brightness.InnerText = m_parameters.BrightnessSetting.ToString();
				root.AppendChild(brightness);

				System.Xml.XmlElement fuelLimit = m_document.CreateElement(ELEMENT_FUEL_LIMIT);
				fuelLimit.InnerText = m_parameters.FuelGaugeLimit.ToString();
				root.AppendChild(fuelLimit);

				System.Xml.XmlElement oilTempLimit = m_document.CreateElement(ELEMENT_OIL_TEMP_LIMIT);
				oilTempLimit.InnerText = m_parameters.OilTemperatureGaugeLimit.ToString();
				root.AppendChild(oilTempLimit);

				System.Xml.XmlElement waterTempLimit = m_document.CreateElement(ELEMENT_WATER_TEMP_LIMIT);
				waterTempLimit.InnerText = m_parameters.WaterTemperatureGaugeLimit.ToString();
				root.AppendChild(waterTempLimit);

				System.Xml.XmlElement oilPressLimit = m_document.CreateElement(ELEMENT_OIL_PRESS_LIMIT);
				oilPressLimit.InnerText = m_parameters.OilPressureGaugeLimit.ToString();
				root.AppendChild(oilPressLimit);

				System.Xml.XmlElement metric = m_document.CreateElement(ELEMENT_METRIC_UNITS);
				metric.InnerText = m_parameters.Metric.ToString();
				root.AppendChild(metric);

				System.Xml.XmlElement showTacho = m_document.CreateElement(ELEMENT_SHOW_TACHO);
				showTacho.InnerText = m_parameters.DisplayTacho.ToString();
				root.AppendChild(showTacho);

				System.Xml.XmlElement speedWindow = m_document.CreateElement(ELEMENT_SPEED_WINDOW);
				// The member name is stored instead of the number, matching the Enum.Parse call in
				// Read.
				speedWindow.InnerText = System.Enum.GetName(typeof(ParameterFrame.SpeedWindowOption), m_parameters.SpeedWindowDisplay);
				root.AppendChild(speedWindow);

				System.Xml.XmlElement rpmlight1 = m_document.CreateElement(ELEMENT_RPM_LIGHT_1);
				// Nine light thresholds, each saved as a decimal byte and read back by its own
				// case in Read.
				rpmlight1.InnerText = m_parameters.RPMLight1.ToString();
				root.AppendChild(rpmlight1);

				System.Xml.XmlElement rpmlight2 = m_document.CreateElement(ELEMENT_RPM_LIGHT_2);
				rpmlight2.InnerText = m_parameters.RPMLight2.ToString();
				root.AppendChild(rpmlight2);

				System.Xml.XmlElement rpmlight3 = m_document.CreateElement(ELEMENT_RPM_LIGHT_3);
				rpmlight3.InnerText = m_parameters.RPMLight3.ToString();
				root.AppendChild(rpmlight3);

				System.Xml.XmlElement rpmlight4 = m_document.CreateElement(ELEMENT_RPM_LIGHT_4);
				rpmlight4.InnerText = m_parameters.RPMLight4.ToString();
				root.AppendChild(rpmlight4);

				System.Xml.XmlElement rpmlight5 = m_document.CreateElement(ELEMENT_RPM_LIGHT_5);
				rpmlight5.InnerText = m_parameters.RPMLight5.ToString();
				root.AppendChild(rpmlight5);

				System.Xml.XmlElement rpmlight6 = m_document.CreateElement(ELEMENT_RPM_LIGHT_6);
				rpmlight6.InnerText = m_parameters.RPMLight6.ToString();
				root.AppendChild(rpmlight6);

				System.Xml.XmlElement rpmlight7 = m_document.CreateElement(ELEMENT_RPM_LIGHT_7);
				rpmlight7.InnerText = m_parameters.RPMLight7.ToString();
				root.AppendChild(rpmlight7);

				System.Xml.XmlElement rpmlight8 = m_document.CreateElement(ELEMENT_RPM_LIGHT_8);
				rpmlight8.InnerText = m_parameters.RPMLight8.ToString();
				root.AppendChild(rpmlight8);

				System.Xml.XmlElement rpmlight9 = m_document.CreateElement(ELEMENT_RPM_LIGHT_9);
				rpmlight9.InnerText = m_parameters.RPMLight9.ToString();
				root.AppendChild(rpmlight9);

				System.Xml.XmlElement gear1 = m_document.CreateElement(ELEMENT_GEAR_1);
				// Eight gear values, written the same way as the light thresholds and read back
				// with Byte.Parse.
				gear1.InnerText = m_parameters.Gear1.ToString();
				root.AppendChild(gear1);

				System.Xml.XmlElement gear2 = m_document.CreateElement(ELEMENT_GEAR_2);
				gear2.InnerText = m_parameters.Gear2.ToString();
				root.AppendChild(gear2);

				System.Xml.XmlElement gear3 = m_document.CreateElement(ELEMENT_GEAR_3);
				gear3.InnerText = m_parameters.Gear3.ToString();
				root.AppendChild(gear3);

				System.Xml.XmlElement gear4 = m_document.CreateElement(ELEMENT_GEAR_4);
				gear4.InnerText = m_parameters.Gear4.ToString();
				root.AppendChild(gear4);

				System.Xml.XmlElement gear5 = m_document.CreateElement(ELEMENT_GEAR_5);
				gear5.InnerText = m_parameters.Gear5.ToString();
				root.AppendChild(gear5);

				System.Xml.XmlElement gear6 = m_document.CreateElement(ELEMENT_GEAR_6);
				gear6.InnerText = m_parameters.Gear6.ToString();
				root.AppendChild(gear6);

				System.Xml.XmlElement gear7 = m_document.CreateElement(ELEMENT_GEAR_7);
				gear7.InnerText = m_parameters.Gear7.ToString();
				root.AppendChild(gear7);

				System.Xml.XmlElement gear8 = m_document.CreateElement(ELEMENT_GEAR_8);
				gear8.InnerText = m_parameters.Gear8.ToString();
				root.AppendChild(gear8);

				// Saving replaces the empty-root file from the first stage with the full document.
				m_document.Save(Filename);
			}
		}
		#endregion
	}
}
