using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace SelriNia.Podium
{
	/// <summary>
	/// Panel that displays a single Histogram.
	/// </summary>
	public class HistogramPanel : Panel
	{
		#region HistogramStyles enum

		/// <summary>
		/// Identifiers for the styles of histograms displayed in chart panel.  
		/// This corresponds to the indexes of the tabs in the top tab control.
		/// </summary>
		public enum HistogramStyles
		{
			/// <summary>
			/// Identifies unknown or unsupported histogram.
			/// </summary>
			None           = 0,

			/// <summary>
			/// The wheel speed histogram.
			/// </summary>
			WheelSpeed     = 1,

			/// <summary>
			/// The engine speed histogram.
			/// </summary>
			EngineSpeed    = 2,
			
			/// <summary>
			/// The fuel level histogram.
			/// </summary>
			FuelLevel      = 3,
			
			/// <summary>
			/// The gear ratio histogram.
			/// </summary>
			GearRatio      = 4,
			
			/// <summary>
			/// The oil temperature histogram.
			/// </summary>
			OilTemperature = 5,
			
			/// <summary>
			/// The water temperature histogram.
			/// </summary>
			WaterTemperature = 6,
			
			/// <summary>
			/// The oil pressure histogram.
			/// </summary>
			OilPressure    = 7,
			
			/// <summary>
			/// The first user channel histogram.
			/// </summary>
			UserChannel1   = 8,
			
			/// <summary>
			/// The second user channel histogram.
			/// </summary>
			UserChannel2   = 9,
			
			/// <summary>
			/// The lateral g channel histogram.
			/// </summary>
			LateralG         = 10,
			
			/// <summary>
			/// The longitudinal g channel histogram.
			/// </summary>
			LongitudinalG    = 11,
			
			/// <summary>
			/// The battery voltage histogram.
			/// </summary>
			BatteryVoltage   = 12
		}

		#endregion

		#region Constants

		/// <summary>
		/// The size of the separator between the histogram axis and the axis labels.
		/// </summary>
		private const int AXIS_MARGIN   = 3;

		/// <summary>
		/// The length of the tick marks on the histogram axis.
		/// </summary>
		private const int TICK_LENGTH   = 5;

		#endregion

		//===============================================================================
		// Member Variables

		#region Menu Variables

		/// <summary>
		/// Holds the context menu for the chart.
		/// </summary>
		private ContextMenu mnuHistogramPanel;

		#endregion

		#region Properties Variables

		/// <summary>
		/// The style of histogram like WheelSpeed, EngineSpeed, etc.
		/// </summary>
		private HistogramStyles m_style = HistogramStyles.None;

		/// <summary>
		/// Contains the properties of the graph, like the number of bins, the minimum and 
		/// maximum, etc.
		/// </summary>
		private HistogramProperties m_properties;

		#endregion

		#region Layout Variables

		/// <summary>
		/// The size of the top margin in pixels.  This is the area of the panel that contains
		/// no text or graphics, and is just a blank border.
		/// </summary>
		private int m_topmargin;

		/// <summary>
		/// The size of the bottom margin in pixels.  This is the area of the panel that contains
		/// no text or graphics, and is just a blank border.
		/// </summary>
		private int m_bottommargin;

		/// <summary>
		/// The size of the left margin in pixels.  This is the area of the panel that contains
		/// no text or graphics, and is just a blank border.
		/// </summary>
		private int m_leftmargin;

		/// <summary>
		/// The size of the right margin in pixels.  This is the area of the panel that contains
		/// no text or graphics, and is just a blank border.
		/// </summary>
		private int m_rightmargin;

		/// <summary>
		/// The label shown underneath the graph bins.
		/// </summary>
		private string m_label;

		/// <summary>
		/// The units of the Minimum/Maximum properties.
		/// </summary>
		private string m_units;

		/// <summary>
		/// The proportion of the histogram width that is drawn.
		/// </summary>
		private float m_proportion;

		#endregion

		#region Histogram Variables

		/// <summary>
		/// The histogram displayed.  The current lap histogram is drawn below this, and
		/// the reference lap histogram is drawn on top of this, if it is drawn.
		/// </summary>
		private Histogram m_currenthistogram;

		/// <summary>
		/// The histogram displayed on top of this.  This is the reference lap histogram 
		/// data.
		/// </summary>
		private Histogram m_referencehistogram;

		#endregion

		#region Misc Variables

		/// <summary>
		///  The resource manager that holds the strings used in this panel.
		/// </summary>
		private ResourceManager ResMgr;

		#endregion

		//===============================================================================
		// Constructors

		public HistogramPanel(HistogramStyles style)
		{
			// Load the ResourceManager
			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", 
				typeof(PodiumPlus).Assembly);

			// Save the style
			m_style = style;

			// Get the properties
			m_properties = HistogramSettings.Read(m_style);

			// Dock it over the whole tabpage
			Dock        = DockStyle.Fill;

			// No border
			BorderStyle = BorderStyle.None;

			// Create the context menu
			mnuHistogramPanel         = new ContextMenu();
			// Assigning the menu makes it the panel's right-click menu. Its items are built in the
			// Popup handler each time it opens, so checks and enabled states reflect the state at
			// that moment.
			ContextMenu               = mnuHistogramPanel;
			mnuHistogramPanel.Popup  +=new EventHandler(mnuHistogramPanel_OnPopup);
		}

		//===============================================================================
		// Property Accessors

		#region Style

		/// <summary>
		/// The style determines which type of histogram is being displayed.  Valid 
		/// values are WheelSpeed, EngineSpeed, FuelLevel, GearRatio, LateralG, 
		/// LongitudinalG, OilPressure, OilTemperature, WaterTemperature, UserChannel1, 
		/// and UserChannel2.
		/// </summary>
		public HistogramStyles Style
		{
			get
			{
				return m_style;
			}
			set
			{
				m_style = value;
				// Properties are re-read for the new style before SettingsChanged, so the refresh
				// it triggers sees the new style's settings.
				m_properties = HistogramSettings.Read(m_style);
				PodiumPlus.Instance().SettingsChanged();
			}
		}

		#endregion

		#region TopMargin

		/// <summary>
		/// The area of the panel used as a margin and doesn't contain any data or graphics,
		/// just a blank empty space between the top of the panel and the graph area.
		/// </summary>
		public int TopMargin
		{
			get
			{
				return m_topmargin;
			}
			set
			{
				m_topmargin = value;
			}
		}

		#endregion

		#region BottomMargin

		/// <summary>
		/// The area of the panel used as a margin and doesn't contain any data or graphics,
		/// just a blank empty space between the bottom of the panel and the graph area.
		/// </summary>
		public int BottomMargin
		{
			get
			{
				return m_bottommargin;
			}
			set
			{
				m_bottommargin = value;
			}
		}

		#endregion

		#region LeftMargin

		/// <summary>
		/// The area of the panel used as a margin and doesn't contain any data or graphics,
		/// just a blank empty space between the left of the panel and the graph area.
		/// </summary>
		public int LeftMargin
		{
			get
			{
				return m_leftmargin;
			}
			set
			{
				m_leftmargin = value;
			}
		}

		#endregion

		#region RightMargin

		/// <summary>
		/// The area of the panel used as a margin and doesn't contain any data or graphics,
		/// just a blank empty space between the right of the panel and the graph area.
		/// </summary>
		public int RightMargin
		{
			get
			{
				return m_rightmargin;
			}
			set
			{
				m_rightmargin = value;
			}
		}

		#endregion

		#region Label

		/// <summary>
		/// The label is the text displayed at the bottom left of the panel.
		/// </summary>
		public string Label
		{
			get
			{
				return m_label;
			}
			set
			{
				m_label = value;
			}
		}

		#endregion

		#region Units

		/// <summary>
		/// The units is the text displayed at the left of the panel, level with the top 
		/// of the first bin, representing the units of the axis.
		/// </summary>
		public string Units
		{
			get
			{
				return m_units;
			}
			set
			{
				m_units = value;
			}
		}

		#endregion

		#region Proportion

		/// <summary>
		/// The proportion of the histogram width that is drawn.
		/// </summary>
		public float Proportion
		{
			get
			{
				return m_proportion;
			}
			set
			{
				m_proportion = value;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Contains the properties of the graph, like the number of bins, the minimum and 
		/// maximum, etc.
		/// </summary>
		public HistogramProperties Properties
		{
			get
			{
				return m_properties;
			}
		}

		#endregion

		#region CurrentLapHistogram

		/// <summary>
		/// The histogram displayed.  The current lap histogram is drawn below this, and
		/// the reference lap histogram is drawn on top of this, if it is drawn.  This is 
		/// the current lap histogram data.
		/// </summary>
		public Histogram CurrentLapHistogram
		{
			get
			{
				return m_currenthistogram;
			}
			set
			{
				m_currenthistogram = value;
			}
		}

		#endregion

		#region ReferenceLapHistogram

		/// <summary>
		/// The histogram displayed on top of this.  This is the reference lap histogram 
		/// data.
		/// </summary>
		public Histogram ReferenceLapHistogram
		{
			get
			{
				return m_referencehistogram;
			}
			set
			{
				m_referencehistogram = value;
			}
		}

		#endregion

		#region IsFiltered

		/// <summary>
		/// Indicates if we need to filter out non-cornering data for this style of 
		/// histogram.
		/// </summary>
		public bool IsFiltered
		{
			get
			{
				// Styles with no case here, such as None and GearRatio, always report unfiltered,
				// and the setter ignores them.
				bool filter = false;
				switch (Style)
				{
					case HistogramStyles.BatteryVoltage: filter = BatteryVoltageInput.Filter; break;
					case HistogramStyles.EngineSpeed:    filter = EngineSpeedInput.Filter;    break;
					case HistogramStyles.FuelLevel:      filter = FuelLevelInput.Filter;      break;
					case HistogramStyles.LateralG:       filter = LateralGInput.Filter;       break;
					case HistogramStyles.LongitudinalG:  filter = LongitudinalGInput.Filter;  break;
					case HistogramStyles.OilPressure:    filter = OilPressureInput.Filter;    break;
					case HistogramStyles.OilTemperature: filter = OilTemperatureInput.Filter; break;
					case HistogramStyles.UserChannel1:   filter = UserChannel1Input.Filter;   break;
					case HistogramStyles.UserChannel2:   filter = UserChannel2Input.Filter;   break;
					case HistogramStyles.WaterTemperature: filter = WaterTemperatureInput.Filter; break;
					case HistogramStyles.WheelSpeed:     filter = WheelSpeedInput.Filter;     break;
				}

				return filter;
			}
			set
			{
				// The flag is stored on the input for the style rather than on this panel, so it
				// belongs to the style.
				switch (Style)
				{
					case HistogramStyles.BatteryVoltage: BatteryVoltageInput.Filter = value; break;
					case HistogramStyles.EngineSpeed:    EngineSpeedInput.Filter    = value; break;
					case HistogramStyles.FuelLevel:      FuelLevelInput.Filter      = value; break;
					case HistogramStyles.LateralG:       LateralGInput.Filter       = value; break;
					case HistogramStyles.LongitudinalG:  LongitudinalGInput.Filter  = value; break;
					case HistogramStyles.OilPressure:    OilPressureInput.Filter    = value; break;
					case HistogramStyles.OilTemperature: OilTemperatureInput.Filter = value; break;
					case HistogramStyles.UserChannel1:   UserChannel1Input.Filter   = value; break;
					case HistogramStyles.UserChannel2:   UserChannel2Input.Filter   = value; break;
					case HistogramStyles.WaterTemperature: WaterTemperatureInput.Filter = value; break;
					case HistogramStyles.WheelSpeed:     WheelSpeedInput.Filter     = value; break;
				}

				// Save out settings and refresh charts
				PodiumPlus.Instance().SettingsChanged();
			}
		}

		#endregion

		//===============================================================================
		// Methods

		#region ClearHistograms

		/// <summary>
		/// Sets the current and reference histograms to null.
		/// </summary>
		public void ClearHistograms()
		{
			// With both histograms null, OnPaint draws only the background, axis line, label,
			// units and outline.
			CurrentLapHistogram = null;
			ReferenceLapHistogram = null;
		}

		#endregion

		//===============================================================================
		// Event Handlers

		#region Menu Events

		#region HistogramMenu

		private void mnuHistogramPanel_OnPopup(object sender, EventArgs e)
		{
			// Clearing first stops items from piling up, since every popup adds a fresh set of
			// items with fresh handlers.
			mnuHistogramPanel.MenuItems.Clear();

			// Close
			MenuItem close = new MenuItem(ResMgr.GetString("mnuClose"));
			close.Click +=new EventHandler(mnuClose_OnClick);
			mnuHistogramPanel.MenuItems.Add(close);
			// A "-" item is shown as a separator.
			mnuHistogramPanel.MenuItems.Add("-");

			// Histogram submenu
			MenuItem histogram = new MenuItem(ResMgr.GetString("mnuChannel"));
			histogram.Popup   +=new EventHandler(mnuChannel_OnPopup);
			mnuHistogramPanel.MenuItems.Add(histogram);
			// The disabled placeholder gives the submenu a child so it shows as a submenu and
			// raises Popup. mnuChannel_OnPopup then replaces it with the channel list.
			MenuItem empty     = new MenuItem(ResMgr.GetString("mnuEmpty"));
			empty.Enabled      = false;
			histogram.MenuItems.Add(empty);
			mnuHistogramPanel.MenuItems.Add("-");

			// Filter
			MenuItem filter = new MenuItem(ResMgr.GetString("mnuFilter"));
			filter.Click   +=new EventHandler(mnuFilter_OnClick);
			// The check mark shows the filter state when the menu opens, and mnuFilter_OnClick
			// relies on it to toggle.
			filter.Checked  = IsFiltered;
			mnuHistogramPanel.MenuItems.Add(filter);

			// Settings
			if (Style == HistogramStyles.FuelLevel || Style == HistogramStyles.LateralG 
				|| Style == HistogramStyles.LongitudinalG || Style == HistogramStyles.UserChannel1 
				|| Style == HistogramStyles.UserChannel2)
			{
				mnuHistogramPanel.MenuItems.Add("-");

				MenuItem settings = new MenuItem(ResMgr.GetString("mnuSettings"));
				settings.Click   += new EventHandler(mnuSettings_OnClick);
				mnuHistogramPanel.MenuItems.Add(settings);
			}
			mnuHistogramPanel.MenuItems.Add("-");

			// Properties
			MenuItem properties = new MenuItem(ResMgr.GetString("mnuProperties"));
			properties.Click   += new EventHandler(mnuProperties_OnClick);
			mnuHistogramPanel.MenuItems.Add(properties);

			// GraphColours
			MenuItem colours = new MenuItem(ResMgr.GetString("mnuSetupGraphColours"));
			colours.Popup   += new EventHandler(mnuGraphColours_OnPopup);
			mnuHistogramPanel.MenuItems.Add(colours);
			MenuItem emptyColours = new MenuItem(ResMgr.GetString("mnuEmpty"));
			emptyColours.Enabled  = false;
			colours.MenuItems.Add(emptyColours);
			mnuHistogramPanel.MenuItems.Add("-");

			// Print
			MenuItem print = new MenuItem(ResMgr.GetString("mnuFilePrint"));
			print.Click   += new EventHandler(mnuPrint_OnClick);
			mnuHistogramPanel.MenuItems.Add(print);
		}

		private void mnuClose_OnClick(object sender, EventArgs e)
		{
			// The tab control removes the panel by style. Style is unique per panel, as the
			// channel menu enforces.
			ChartTabControl.Instance().RemoveHistogram(this.Style);
		}

		#endregion

		#region Channel Menu

		private void mnuChannel_OnPopup(object sender, EventArgs e)
		{
			MenuItem channel = (MenuItem)sender;
			channel.MenuItems.Clear();
			MenuItem engineSpeed = new MenuItem(EngineSpeedInput.Name);
			engineSpeed.Checked  = Style == HistogramStyles.EngineSpeed;
			// A channel is enabled if it is this panel's own style or if no panel shows it yet, so
			// each style appears in at most one histogram.
			engineSpeed.Enabled  = engineSpeed.Checked || 
				!ChartTabControl.Instance().HistogramExists(HistogramStyles.EngineSpeed);
			engineSpeed.Click   += new EventHandler(mnuChannelEngineSpeed_OnClick);
			channel.MenuItems.Add(engineSpeed);
			MenuItem wheelSpeed  = new MenuItem(WheelSpeedInput.Name);
			wheelSpeed.Checked   = Style == HistogramStyles.WheelSpeed;
			wheelSpeed.Enabled   = wheelSpeed.Checked || 
				!ChartTabControl.Instance().HistogramExists(HistogramStyles.WheelSpeed);
			wheelSpeed.Click    += new EventHandler(mnuChannelWheelSpeed_OnClick);
			channel.MenuItems.Add(wheelSpeed);
			channel.MenuItems.Add("-");

			// --- START OF LICENCE TEST --- //
			if (ProgramSettings.IsSystemSteeringWheel)
			{
				// These channels are listed only when ProgramSettings.IsSystemSteeringWheel is
				// true. Otherwise the menu goes from the speed channels straight to the user
				// channels.
				MenuItem lateralg      = new MenuItem(LateralGInput.Name);
				lateralg.Checked       = Style == HistogramStyles.LateralG;
				lateralg.Enabled       = lateralg.Checked || 
					!ChartTabControl.Instance().HistogramExists(HistogramStyles.LateralG);
				lateralg.Click        += new EventHandler(mnuChannelLateralG_OnClick);
				channel.MenuItems.Add(lateralg);
				MenuItem longitudinalg = new MenuItem(LongitudinalGInput.Name);
				longitudinalg.Checked  = Style == HistogramStyles.LongitudinalG;
				longitudinalg.Enabled  = longitudinalg.Checked || 
					!ChartTabControl.Instance().HistogramExists(HistogramStyles.LongitudinalG);
				longitudinalg.Click   += new EventHandler(mnuChannelLongitudinalG_OnClick);
				channel.MenuItems.Add(longitudinalg);
				MenuItem batteryVoltage  = new MenuItem(BatteryVoltageInput.Name);
				batteryVoltage.Checked   = Style == HistogramStyles.BatteryVoltage;
				batteryVoltage.Enabled   = batteryVoltage.Checked || 
					!ChartTabControl.Instance().HistogramExists(HistogramStyles.BatteryVoltage);
				batteryVoltage.Click    += new EventHandler(mnuChannelBatteryVoltage_OnClick);
				channel.MenuItems.Add(batteryVoltage);
				MenuItem fuelLevel   = new MenuItem(FuelLevelInput.Name);
				fuelLevel.Checked    = Style == HistogramStyles.FuelLevel;
				fuelLevel.Enabled    = fuelLevel.Checked || 
					!ChartTabControl.Instance().HistogramExists(HistogramStyles.FuelLevel);
				fuelLevel.Click     += new EventHandler(mnuChannelFuelLevel_OnClick);
				channel.MenuItems.Add(fuelLevel);
				MenuItem oilPressure = new MenuItem(OilPressureInput.Name);
				oilPressure.Checked  = Style == HistogramStyles.OilPressure;
				oilPressure.Enabled  = oilPressure.Checked || 
					!ChartTabControl.Instance().HistogramExists(HistogramStyles.OilPressure);
				oilPressure.Click   += new EventHandler(mnuChannelOilPressure_OnClick);
				channel.MenuItems.Add(oilPressure);
				MenuItem oilTemperature = new MenuItem(OilTemperatureInput.Name);
				oilTemperature.Checked  = Style == HistogramStyles.OilTemperature;
				oilTemperature.Enabled  = oilTemperature.Checked || 
					!ChartTabControl.Instance().HistogramExists(HistogramStyles.OilTemperature);
				oilTemperature.Click   += new EventHandler(mnuChannelOilTemperature_OnClick);
				channel.MenuItems.Add(oilTemperature);
				MenuItem waterTemperature = new MenuItem(WaterTemperatureInput.Name);
				waterTemperature.Checked  = Style == HistogramStyles.WaterTemperature;
				waterTemperature.Enabled  = waterTemperature.Checked || 
					!ChartTabControl.Instance().HistogramExists(HistogramStyles.WaterTemperature);
				waterTemperature.Click   += new EventHandler(mnuChannelWaterTemperature_OnClick);
				channel.MenuItems.Add(waterTemperature);
				channel.MenuItems.Add("-");
			}
			// --- END OF LICENCE TEST --- //

			MenuItem userChannel1 = new MenuItem(UserChannel1Input.Name);
			userChannel1.Checked  = Style == HistogramStyles.UserChannel1;
			userChannel1.Enabled  = userChannel1.Checked || 
				!ChartTabControl.Instance().HistogramExists(HistogramStyles.UserChannel1);
			userChannel1.Click   += new EventHandler(mnuChannelUserChannel1_OnClick);
			channel.MenuItems.Add(userChannel1);
			MenuItem userChannel2 = new MenuItem(UserChannel2Input.Name);
			userChannel2.Checked  = Style == HistogramStyles.UserChannel2;
			userChannel2.Enabled  = userChannel2.Checked || 
				!ChartTabControl.Instance().HistogramExists(HistogramStyles.UserChannel2);
			userChannel2.Click   += new EventHandler(mnuChannelUserChannel2_OnClick);
			channel.MenuItems.Add(userChannel2);
			channel.MenuItems.Add("-");

			// Gear ratio has no case in IsFiltered, so the Filter item stays unchecked for it and
			// toggling has no effect.
			MenuItem gearratio    = new MenuItem(GearRatioInput.Name);
			gearratio.Checked     = Style == HistogramStyles.GearRatio;
			gearratio.Enabled     = gearratio.Checked || 
				!ChartTabControl.Instance().HistogramExists(HistogramStyles.GearRatio);
			gearratio.Click      += new EventHandler(mnuChannelGearRatio_OnClick);
			channel.MenuItems.Add(gearratio);
		}

		private void mnuChannelEngineSpeed_OnClick(object sender, EventArgs e)
		{
			// Each channel handler assigns Style only when it differs, because the setter re-reads
			// properties and calls SettingsChanged every time.
			if (Style != HistogramStyles.EngineSpeed)
			{
				Style = HistogramStyles.EngineSpeed;
			}
		}

		private void mnuChannelWheelSpeed_OnClick(object sender, EventArgs e)
		{
			if (Style != HistogramStyles.WheelSpeed)
			{
				Style = HistogramStyles.WheelSpeed;
			}
		}

		private void mnuChannelLateralG_OnClick(object sender, EventArgs e)
		{
			if (Style != HistogramStyles.LateralG)
			{
				Style = HistogramStyles.LateralG;
			}
		}

		private void mnuChannelLongitudinalG_OnClick(object sender, EventArgs e)
		{
			if (Style != HistogramStyles.LongitudinalG)
			{
				Style = HistogramStyles.LongitudinalG;
			}
		}

		private void mnuChannelBatteryVoltage_OnClick(object sender, EventArgs e)
		{
			if (Style != HistogramStyles.BatteryVoltage)
			{
				Style = HistogramStyles.BatteryVoltage;
			}
		}

		private void mnuChannelFuelLevel_OnClick(object sender, EventArgs e)
		{
			if (Style != HistogramStyles.FuelLevel)
			{
				Style = HistogramStyles.FuelLevel;
			}
		}

		private void mnuChannelOilPressure_OnClick(object sender, EventArgs e)
		{
			if (Style != HistogramStyles.OilPressure)
			{
				Style = HistogramStyles.OilPressure;
			}
		}

		private void mnuChannelOilTemperature_OnClick(object sender, EventArgs e)
		{
			if (Style != HistogramStyles.OilTemperature)
			{
				Style = HistogramStyles.OilTemperature;
			}
		}

		private void mnuChannelWaterTemperature_OnClick(object sender, EventArgs e)
		{
			if (Style != HistogramStyles.WaterTemperature)
			{
				Style = HistogramStyles.WaterTemperature;
			}
		}

		private void mnuChannelUserChannel1_OnClick(object sender, EventArgs e)
		{
			if (Style != HistogramStyles.UserChannel1)
			{
				Style = HistogramStyles.UserChannel1;
			}
		}

		private void mnuChannelUserChannel2_OnClick(object sender, EventArgs e)
		{
			if (Style != HistogramStyles.UserChannel2)
			{
				Style = HistogramStyles.UserChannel2;
			}
		}

		private void mnuChannelGearRatio_OnClick(object sender, EventArgs e)
		{
			if (Style != HistogramStyles.GearRatio)
			{
				Style = HistogramStyles.GearRatio;
			}
		}

		#endregion

		#region Filter

		private void mnuFilter_OnClick(object sender, EventArgs e)
		{
			MenuItem filter = (MenuItem)sender;
			// Checked holds the state at popup time, so a click turns the filter off when it is on
			// and on when it is off.
			if (filter.Checked)
			{		// Unfilter
				IsFiltered = false;
			}
			else
			{			// Filter
				IsFiltered = true;
			}
		}

		#endregion

		#region Settings

		private void mnuSettings_OnClick(object sender, EventArgs e)
		{
			// Show setup channels dialog
			SetupChannelsDialog dialog = new SetupChannelsDialog();
			// This opens the dialog on this histogram's own channel.
			dialog.HistogramSelectedTab = this.Style;

			// Save out settings if required
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// Settings are saved and charts refreshed only when the dialog returns OK.
				PodiumPlus.Instance().SettingsChanged();
			}
		}

		private void mnuGraphColours_OnPopup(object sender, EventArgs e)
		{
			MenuItem colours = (MenuItem)sender;
			colours.MenuItems.Clear();

			MenuItem currentLapColour = new MenuItem(
				ResMgr.GetString("mnuSetupGraphColoursCurrent"));
			currentLapColour.Click +=new EventHandler(mnuCurrentLapColour_OnClick);
			colours.MenuItems.Add(currentLapColour);
			MenuItem referenceLapColour = new MenuItem(
				ResMgr.GetString("mnuSetupGraphColoursReference"));
			referenceLapColour.Click +=new EventHandler(mnuReferenceLapColour_OnClick);
			colours.MenuItems.Add(referenceLapColour);
		}

		private void mnuCurrentLapColour_OnClick(object sender, EventArgs e)
		{
			ColorDialog dialog    = new ColorDialog();
			// SolidColorOnly limits the choice to solid colours.
			dialog.SolidColorOnly = true;
			dialog.Color          = DisplaySettings.CurrentLapColour;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				DisplaySettings.CurrentLapColour = dialog.Color;
				// Colour changes use GraphColoursChanged rather than SettingsChanged.
				PodiumPlus.Instance().GraphColoursChanged();
			}
		}

		private void mnuReferenceLapColour_OnClick(object sender, EventArgs e)
		{
			ColorDialog dialog    = new ColorDialog();
			dialog.SolidColorOnly = true;
			dialog.Color          = DisplaySettings.ReferenceLapColour;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				DisplaySettings.ReferenceLapColour = dialog.Color;
				PodiumPlus.Instance().GraphColoursChanged();
			}
		}

		#endregion

		#region Properties

		private void mnuProperties_OnClick(object sender, EventArgs e)
		{
			// Launch the Edit Properties dialog		
			EditHistogramPropertiesDialog dialog = new EditHistogramPropertiesDialog(Style);
			// On OK, the properties are re-read so this panel's Overlay and Percent reflect the
			// edit, and then every histogram is refreshed.
			if (dialog.ShowDialog() == DialogResult.OK)
			{      
				// Update the settings so the check mark is in the right place
				m_properties = HistogramSettings.Read(Style);
				
				// Refresh the charts
				ChartTabControl.Instance().Histograms.RefreshHistograms();
			}
		}

		#endregion

		#region Print

		private void mnuPrint_OnClick(object sender, EventArgs e)
		{
			// Printing uses the whole histogram tab page, so every panel is printed, not only this
			// one.
			PrintManager.Instance().Histograms = ChartTabControl.Instance().Histograms;
			PrintManager.Instance().Style      = PrintManager.OutputStyle.HistogramsOnly;
			PrintManager.Instance().Print();
		}

		#endregion

		#endregion

		#region PaintEvents

		/// <summary>
		/// When this control is painted, draws the histograms, the axis with its labels 
		/// and tick marks, the bin times or differences, and the label and units.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pea)
		{
			Graphics g     = pea.Graphics;
			Pen splitsPen  = new Pen(SystemColors.ControlDark);
			Pen borderPen  = new Pen(Color.Black);
			
			// Create a new rectangle for the interior of the chart including margins
			Rectangle rect = new Rectangle(LeftMargin, TopMargin, 
				Width-LeftMargin-RightMargin, Height-TopMargin-BottomMargin);
			// Only the plotting area inside the margins is filled white; the margins keep the
			// panel background.
			g.FillRectangle(Brushes.White, rect);
			
			// Draw the axis line and measure the space needed for the data on the right
			g.DrawLine(borderPen, LeftMargin-AXIS_MARGIN, TopMargin, 
				LeftMargin-AXIS_MARGIN, Height-BottomMargin);
			// The template reserves room on the right for the widest time or difference text plus
			// the filter asterisk. histframe below is rect lowered by AXIS_MARGIN and made 4
			// pixels shorter, the same inset the print layout uses.
			SizeF width = g.MeasureString(" 00:00.00* ", Font);
			
			// Create the inner frame for the histograms, giving extra space for the data 
			// on the right of the graph
			Rectangle histframe = new Rectangle(
				rect.X, rect.Y+AXIS_MARGIN, rect.Width - (int)width.Width, rect.Height - 4);
			
			// If the current lap histogram exists, calculate the scale and draw it
			if (CurrentLapHistogram != null)
			{
				CurrentLapHistogram.Frame = histframe;
				
				// If reference lap histogram is overlaid on the current lap, scale both 
				// histograms to the val of the maximum bin
				if (ReferenceLapHistogram != null)
				{
					float max = Math.Max(CurrentLapHistogram.Maximum, 
						ReferenceLapHistogram.Maximum);
					// Both laps share the larger maximum so bar lengths compare directly, and this
					// applies even with Overlay off. A zero maximum makes the float division give
					// an infinite or NaN Scale rather than throw.
					CurrentLapHistogram.Scale = 
						CurrentLapHistogram.Frame.Width / max;
				}
				// Otherwise scale to the current histograms max bin
				else
				{
					CurrentLapHistogram.Scale = 
						CurrentLapHistogram.Frame.Width / CurrentLapHistogram.Maximum;
				}
					
				// Draw the current lap histogram
				CurrentLapHistogram.Draw(g);
				
				// Create a StringFormat to format the axis labels on the right
				StringFormat format = new StringFormat();
				// Far alignment at the axis x puts the right end of each bin label on the axis
				// line.
				format.Alignment    = StringAlignment.Far;
				
				// Write axis labels
				foreach(HistogramBin bin in CurrentLapHistogram.Bins)
				{
					// The label is centred vertically on the bin, (bin height - font height)/2
					// below the bin top.
					Point point = new Point(
						LeftMargin-AXIS_MARGIN, bin.Frame.Top + (bin.Frame.Height-Font.Height)/2);
					g.DrawString(bin.Label, Font, Brushes.Black, point, format);
				}
			}
			
			// If the reference lap histogram exists and they are viewing the overlay style
			if (CurrentLapHistogram != null && ReferenceLapHistogram != null && Properties.Overlay)
			{
				// Calculate the scale and draw the reference lap histogram
				ReferenceLapHistogram.Frame = histframe;
				float max = Math.Max(CurrentLapHistogram.Maximum, 
					ReferenceLapHistogram.Maximum);
				ReferenceLapHistogram.Scale = ReferenceLapHistogram.Frame.Width / max;
				ReferenceLapHistogram.Draw(g);
				
				// For each histogram bin, draw the difference in time between the 
				// reference lap and current lap
				for(int i=0; i<CurrentLapHistogram.Bins.Length; i++)
				{
					// Bins are paired by index, so the reference histogram needs at least as many
					// bins as the current one.
					HistogramBin bin = CurrentLapHistogram.Bins[i];
					// X is set below to the end of the longer bar.
					Point point      = new Point(0, 
						bin.Frame.Top + (bin.Frame.Height-Font.Height)/2);
					
					// If current lap histogram is bigger than reference lap histogram, 
					// draw from its end
					if (CurrentLapHistogram.Bins[i].Time.Seconds > 
						ReferenceLapHistogram.Bins[i].Time.Seconds)
					{
						point.X = CurrentLapHistogram.Bins[i].Frame.Right;
					}
					// Otherwise draw from the reference laps end
					else
					{
						point.X = ReferenceLapHistogram.Bins[i].Frame.Right;
					}
					
					// Calculate and draw the difference
					float bindiff = CurrentLapHistogram.Bins[i].Time.Seconds - 
						ReferenceLapHistogram.Bins[i].Time.Seconds;
					// A positive value means the current lap spent longer in the bin, and it gets
					// an explicit "+". Negative values carry their own "-". So 1.234 prints "
					// +1.23s" and -0.5 prints " -0.50s".
					if (bindiff > 0)
					{
						g.DrawString(" +" + String.Format("{0:0.00}s", bindiff), 
							Font, Brushes.Black, point);
					}
					else
					{
						g.DrawString(" " + String.Format("{0:0.00}s", bindiff), 
							Font, Brushes.Black, point);
					}
				}
			}
			// Otherwise, just display the histograms total amount of time in the area 
			// to the right of the histogram
			else if (CurrentLapHistogram != null)
			{
				foreach(HistogramBin bin in CurrentLapHistogram.Bins)
				{
					Point point  = new Point(bin.Frame.Right, bin.Frame.Top + 
						(bin.Frame.Height-Font.Height)/2);
					if (Properties.Percent)
					{
						// This is the bin's share of the total lap time, as a percentage with one
						// decimal.
						float percent = bin.Time.Seconds /
							CurrentLapHistogram.TotalTime.Seconds * 100;
						g.DrawString(String.Format(" {0:0.0}%", percent), 
							Font, Brushes.Black, point);
					}
					else
					{
						g.DrawString(bin.ToString(), Font, Brushes.Black, point);
					}
				}
			}
			
			// Draw the axis
			for(int i=0; CurrentLapHistogram != null && i<CurrentLapHistogram.Bins.Length-1; i++)
			{
				// Ticks are drawn at each boundary between bins, with none after the last bin.
				g.DrawLine(borderPen, LeftMargin-AXIS_MARGIN, 
					CurrentLapHistogram.Bins[i].Frame.Bottom, 
					LeftMargin-AXIS_MARGIN-TICK_LENGTH, 
					CurrentLapHistogram.Bins[i].Frame.Bottom);
			}
			
			// Draw the label and units
			StringFormat center = new StringFormat();
			// Near alignment draws the label and units left-aligned from x = 0, in the left
			// margin.
			center.Alignment    = StringAlignment.Near;
			// The label's top is one font height above the panel bottom, so it sits on the last
			// text line.
			int labelheight     = Height-Font.Height;
			g.DrawString(Label, Font, Brushes.Black, 0, labelheight, center);    					
			// Units line up with the top of the first bin, or with histframe's top when there is
			// no histogram. A histogram then needs at least one bin.
			int unitheight      = CurrentLapHistogram != null ? 
				CurrentLapHistogram.Bins[0].Frame.Top : histframe.Top;
			// The asterisk marks filtered data, which is why the measured template includes one.
			if (IsFiltered)
			{
				g.DrawString(Units + " *", Font, Brushes.Black, 0, unitheight, center);
			}
			else
			{
				g.DrawString(Units, Font, Brushes.Black, 0, unitheight, center);  
			}
			
			// Draw the outline of the chart area
			g.DrawRectangle(splitsPen, rect);			
		}

		#endregion
	}
}
