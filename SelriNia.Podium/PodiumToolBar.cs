/*
 * Builds a toolbar docked at the top with fifteen image buttons cut from one embedded bitmap
 * strip, separators between groups, tooltips from the string resources, and four drop-down buttons
 * whose menus add or remove graphs, reports, histograms and XY plots. A button press is passed on
 * to the matching main-menu item when PodiumMainMenu supplies one, so the toolbar and the menu run
 * the same action; of the fallback cases, only Excel export does anything. The drop-down menus
 * start with placeholder items that have no click handlers. The Update methods rebuild them with
 * live check marks and handlers, and the ActiveLap setter calls them when the first lap arrives.
 * The ActiveLap setter and the main form's current lap decide whether the four drop-downs are
 * enabled, and UpdateZoomButtons enables zoom from the graph page's zoom level.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;

using SelriNia.Podium.LogFileFormat;
using SelriNia.Podium.GraphFormat;

namespace SelriNia.Podium
{
	/// <summary>
	/// The last instance constructed is kept in a static field and returned by Instance(), so other
	/// classes reach the toolbar without holding a reference.
	/// </summary>
	public class PodiumToolBar : ToolBar
	{
		/// <summary>
		/// Each value serves as the button's image index in the strip, the suffix of its tooltip
		/// resource key, and the key given to PodiumMainMenu.GetToolBarMenuItem. Last marks the end
		/// and gets no button.
		/// </summary>
		public enum MainToolBarButtons
		{
			Download,
			Print,
			PrintPreview,
			ExcelExport,
			LapExplorer,
			CursorValues,
			Notes,
			CircuitMap,
			Graphs,
			Reports,
			Histograms,
			XYPlots,
			ZoomIn,
			ZoomOut,
			Help,
			Last,
		}

		/// <summary>
		/// Equals the number of enum values before Last (Download is 0, Help is 14), so the loop
		/// creates exactly one button per real command.
		/// </summary>
		const int ToolBarCommands	= 15;

		/// <summary>
		/// Set at the end of the constructor and never cleared; Instance() returns null until a
		/// toolbar has been built.
		/// </summary>
		static private PodiumToolBar m_instance	= null;
		/// <summary>
		/// Compared against null in the ActiveLap setter to detect the first lap being set, which
		/// triggers the one-time menu rebuild.
		/// </summary>
		private LapSpecification m_activelap		= null;

		/// <summary>
		/// The four drop-down menus are created once in the constructor and attached as
		/// DropDownMenu. Later rebuilds only clear and refill their items, so the buttons keep
		/// pointing at the same menu objects. The Update methods dereference these fields and so
		/// need the constructor to have run.
		/// </summary>
		private ContextMenu mnuGraphs;
		private ContextMenu mnuReports;
		private ContextMenu mnuHistograms;
		private ContextMenu mnuXYPlots;

		/// <summary>
		/// Looks up localized text for tooltips and menu captions from the PodiumStrings resources
		/// in the assembly that holds PodiumPlus.
		/// </summary>
		private ResourceManager ResMgr;
		
		public PodiumToolBar()
		: base()
		{
			Bitmap bmp;
			ImageList imgList = new ImageList();
		
			// The Bitmap(Type, string) overload loads an embedded resource named by the type's
			// namespace plus the file name, so the bitmap must be embedded under that namespace.
			bmp = new Bitmap(GetType(), "maintoolbar.bmp");
			// AddStrip cuts the bitmap into tiles of the list's ImageSize width, so tile n becomes
			// image n. The tiles must appear in the same order as the MainToolBarButtons values,
			// because each button uses its enum value as ImageIndex.
			imgList.Images.AddStrip(bmp);

			imgList.TransparentColor = Color.Magenta;
			ImageList = imgList;
		
			ShowToolTips = true;
			Appearance = ToolBarAppearance.Flat;


			Dock = DockStyle.Top;
			DropDownArrows = true;

			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);

			// nIndex runs over the enum values 0 to 14 in order. Each pass may first add a
			// separator, then always adds one button.
			for (int nIndex = 0; nIndex < ToolBarCommands; nIndex++)
			{
				ToolBarButton tbButton = new ToolBarButton();

				// Each separator goes in front of the first button of a new group: before
				// LapExplorer (4), Graphs (8), ZoomIn (12) and Help (14). The groups are therefore
				// 0-3, 4-7, 8-11, 12-13 and 14.
				const int separator1 = (int)MainToolBarButtons.ExcelExport + 1;
				const int separator2 = (int)MainToolBarButtons.CircuitMap + 1;
				const int separator3 = (int)MainToolBarButtons.XYPlots + 1;
				const int separator4 = (int)MainToolBarButtons.ZoomOut + 1;

				// The separator is added before the button of this pass, so it lands to that
				// button's left. From here on, a button's position in Buttons runs ahead of its
				// enum value by the number of separators before it: Graphs (8) sits at position
				// 10, ZoomIn (12) at 15 and Help (14) at 18, giving 19 items in all.
				if ((nIndex == separator1) || (nIndex == separator2) || (nIndex == separator3) || (nIndex == separator4))
				{
					ToolBarButton tbSep = new ToolBarButton();

					tbSep.Style = ToolBarButtonStyle.Separator;
					Buttons.Add(tbSep);
				}

				switch (nIndex)
				{
				// These items only give the drop-down its shape before any data exists. They have
				// no Click handlers, so choosing one does nothing until UpdateGraphsMenu replaces
				// them.
				case (int)MainToolBarButtons.Graphs:
					{
						tbButton.Style = ToolBarButtonStyle.DropDownButton;

						mnuGraphs = new ContextMenu();

						mnuGraphs.MenuItems.Add(ResMgr.GetString("mnuViewGraphsTime"));
						mnuGraphs.MenuItems.Add(ResMgr.GetString("mnuViewGraphsDistance"));
						mnuGraphs.MenuItems.Add("-");

						// The extra sensor channels are listed only when the steering-wheel system
						// setting is on. The setting is read again at every rebuild, so later
						// rebuilds follow its current value.
						if (ProgramSettings.IsSystemSteeringWheel)
						{
							mnuGraphs.MenuItems.Add(EngineSpeedInput.Name);
							mnuGraphs.MenuItems.Add(WheelSpeedInput.Name);
							mnuGraphs.MenuItems.Add("-");
							mnuGraphs.MenuItems.Add(LateralGInput.Name);
							mnuGraphs.MenuItems.Add(LongitudinalGInput.Name);
							mnuGraphs.MenuItems.Add(BatteryVoltageInput.Name);
							mnuGraphs.MenuItems.Add(FuelLevelInput.Name);
							mnuGraphs.MenuItems.Add(OilPressureInput.Name);
							mnuGraphs.MenuItems.Add(OilTemperatureInput.Name);
							mnuGraphs.MenuItems.Add(WaterTemperatureInput.Name);
							mnuGraphs.MenuItems.Add("-");
						}

						mnuGraphs.MenuItems.Add(UserChannel1Input.Name);
						mnuGraphs.MenuItems.Add(UserChannel2Input.Name);
						mnuGraphs.MenuItems.Add("-");
						mnuGraphs.MenuItems.Add(GearRatioInput.Name);
						mnuGraphs.MenuItems.Add(TimeDifferenceInput.Name);

						tbButton.DropDownMenu = mnuGraphs;
					}
					break;

				// Placeholder captions from the resources; UpdateReportsMenu later rebuilds them
				// with check marks and handlers.
				case (int)MainToolBarButtons.Reports:
					{
						tbButton.Style = ToolBarButtonStyle.DropDownButton;

						mnuReports = new ContextMenu();

						mnuReports.MenuItems.Add(ResMgr.GetString("tabMinMaxReport"));
						mnuReports.MenuItems.Add(ResMgr.GetString("tabSpeedReport"));
						mnuReports.MenuItems.Add(ResMgr.GetString("tabSplitReport"));
						mnuReports.MenuItems.Add(ResMgr.GetString("tabSummaryReport"));

						tbButton.DropDownMenu = mnuReports;
					}
					break;
				// Holds a single placeholder item until UpdateHistogramsMenu fills in the real
				// channel list.
				case (int)MainToolBarButtons.Histograms:
					{
						tbButton.Style = ToolBarButtonStyle.DropDownButton;

						mnuHistograms = new ContextMenu();

						mnuHistograms.MenuItems.Add(ResMgr.GetString("mnuEmpty"));

						tbButton.DropDownMenu = mnuHistograms;
					}
					break;
				// Each caption joins two channel names with " v "; the same text is built again by
				// UpdateXYPlotsMenu.
				case (int)MainToolBarButtons.XYPlots:
					{
						tbButton.Style = ToolBarButtonStyle.DropDownButton;

						mnuXYPlots = new ContextMenu();

						mnuXYPlots.MenuItems.Add(WheelSpeedInput.Name   + " v " + EngineSpeedInput.Name);
						mnuXYPlots.MenuItems.Add(UserChannel1Input.Name + " v " + UserChannel2Input.Name);

						if (ProgramSettings.IsSystemSteeringWheel)
						{
							mnuXYPlots.MenuItems.Add(LateralGInput.Name + " v " + LongitudinalGInput.Name);
						}

						tbButton.DropDownMenu = mnuXYPlots;
					}
					break;
				// Both zoom buttons start disabled, and only UpdateZoomButtons turns them on,
				// based on the graph page's state.
				case (int)MainToolBarButtons.ZoomIn:
					tbButton.Enabled = false;
					break;
				case (int)MainToolBarButtons.ZoomOut:
					tbButton.Enabled = false;
					break;
				}

				// The click handler and GetButtonIndex identify a button by this value, not by its
				// position in Buttons, because the separators shift the positions.
				tbButton.ImageIndex   = nIndex;
				// The tooltip key is "btnMain" followed by the enum value, for example "btnMain8"
				// for Graphs, so the resource file needs one entry per index from 0 to 14.
				tbButton.ToolTipText  = ResMgr.GetString("btnMain" + nIndex.ToString());

				Buttons.Add(tbButton);
			}

			// Runs the setter with null. This sets the initial enabled state of the four drop-down
			// buttons, based on whether the main form already has a current lap, and it skips the
			// menu rebuild because the value is null.
			ActiveLap = null;

			// Added after every button exists, so the handler never sees a partly built Buttons
			// collection.
			ButtonClick += new ToolBarButtonClickEventHandler(tooMainToolBar_OnClick);

			m_instance = this;
		}

		/// <summary>
		/// Returns the most recently constructed toolbar, or null before the first construction.
		/// </summary>
		static public PodiumToolBar Instance()
		{
			return m_instance;
		}

		/// <summary>
		/// Setting this property first checks for a first lap (the old value is null and the new
		/// one is not) and rebuilds all four menus; swapping one lap for another does not rebuild.
		/// It then enables or disables the Graphs, Reports, Histograms and XYPlots buttons.
		/// </summary>
		public LapSpecification ActiveLap
		{
			get { return m_activelap; }

			set 
			{
				// The test must read m_activelap before the assignment below. Once the field holds
				// the new value, a first lap could no longer be told apart.
				if (m_activelap == null && value != null)
				{	//When we have data synch the menus up...
					UpdateGraphsMenu();
					UpdateReportsMenu();
					UpdateHistogramsMenu();
					UpdateXYPlotsMenu();
				}

				m_activelap = value;

				// A null lap specification and one whose Lap is null are handled alike. In both
				// cases the main form's current lap decides the enabled state.
				if (m_activelap == null || m_activelap.Lap == null)
				{
					//The following four graph-related menu options should be enabled when there's at least 
					//one lap added, not when the most recently spawned lap is loaded (which might not have
					//the data we're looking for
					if (MainForm != null && MainForm.CurrentLap != null)
					{
						Buttons[GetButtonIndex((int)MainToolBarButtons.Graphs)].Enabled		= true;
						Buttons[GetButtonIndex((int)MainToolBarButtons.Reports)].Enabled		= true;
						Buttons[GetButtonIndex((int)MainToolBarButtons.Histograms)].Enabled	= true;
						Buttons[GetButtonIndex((int)MainToolBarButtons.XYPlots)].Enabled		= true;
					}
					else
					{
						// Reached when there is no main form yet, as during construction, or when
						// the main form has no current lap. The drop-downs stay off until a lap
						// exists.
						Buttons[GetButtonIndex((int)MainToolBarButtons.Graphs)].Enabled		= false;
						Buttons[GetButtonIndex((int)MainToolBarButtons.Reports)].Enabled		= false;
						Buttons[GetButtonIndex((int)MainToolBarButtons.Histograms)].Enabled	= false;
						Buttons[GetButtonIndex((int)MainToolBarButtons.XYPlots)].Enabled		= false;
					}
				}
				else
				{
					// A lap specification with its Lap present always enables all four drop-downs.
					Buttons[GetButtonIndex((int)MainToolBarButtons.Graphs)].Enabled		= true;
					Buttons[GetButtonIndex((int)MainToolBarButtons.Reports)].Enabled		= true;
					Buttons[GetButtonIndex((int)MainToolBarButtons.Histograms)].Enabled	= true;
					Buttons[GetButtonIndex((int)MainToolBarButtons.XYPlots)].Enabled		= true;
				}
			}
		}

		/// <summary>
		/// Fetched on every access rather than cached, so it reflects the main form's current
		/// singleton and may be null.
		/// </summary>
		private PodiumPlus MainForm
		{
			get { return PodiumPlus.Instance(); }
		}

		/// <summary>
		/// Maps an enum value to its position in Buttons by finding the button whose ImageIndex
		/// matches. For example, 12 (ZoomIn) gives 15, because three separators come before it.
		/// </summary>
		private int GetButtonIndex(int index)
		{
			int idx = 0;

			// Separators never get an ImageIndex set, so they keep the default of -1 and never
			// match an enum value.
			for (int n = 0; n < Buttons.Count; ++n)
			{
				if (Buttons[n].ImageIndex == index)
				{
					idx = n;
					break;
				}
			}

			// When no button matches, the result stays 0, which is the position of the Download
			// button.
			return idx;
		}

		/// <summary>
		/// Handles every button press on the toolbar, including presses on the main part of a
		/// drop-down button.
		/// </summary>
		private void tooMainToolBar_OnClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// The main menu decides which commands have a menu equivalent, keyed by the enum value
			// stored in ImageIndex.
			MenuItem mItem = PodiumMainMenu.Instance().GetToolBarMenuItem(e.Button.ImageIndex);

			if (mItem != null)
			{
				// PerformClick raises the menu item's Click event, so the toolbar reuses the
				// menu's handler instead of repeating its logic.
				mItem.PerformClick();
			}
			else
			{
				// Only reached when the main menu returned no item for this button.
				switch((MainToolBarButtons)e.Button.ImageIndex)
				{
				case MainToolBarButtons.ExcelExport:
					{
						//This call will verify that a report is being displayed
						ReportTabControl.Instance().ExportToExcel();
					}
					break;
					
				// These buttons do nothing in the fallback. The drop-downs act through the Click
				// handlers on their menu items, not through the button press.
				case MainToolBarButtons.LapExplorer:
				case MainToolBarButtons.CursorValues:
				case MainToolBarButtons.Notes:
				case MainToolBarButtons.CircuitMap:
				case MainToolBarButtons.Graphs:
				case MainToolBarButtons.Reports:
				case MainToolBarButtons.Histograms:
				case MainToolBarButtons.XYPlots:
					break;
				case MainToolBarButtons.Print:				//Standard Menu Option
				case MainToolBarButtons.PrintPreview:		//Standard Menu Option
				case MainToolBarButtons.Download:			//Standard Menu Option
				case MainToolBarButtons.ZoomIn:				//Standard Menu Option
				case MainToolBarButtons.ZoomOut:			//Standard Menu Option
				case MainToolBarButtons.Help:				//Standard Menu Option
				case MainToolBarButtons.Last: 
				default:
					break;
				}
			}
		}

		/// <summary>
		/// Re-reads the graph page's state and sets both zoom buttons. The toolbar does not watch
		/// the graph page, so this must be called to change the zoom buttons after they start
		/// disabled.
		/// </summary>
		public void UpdateZoomButtons()
		{
			// Each operand calls ChartTabControl.Instance() again. The null test comes first so
			// that the && short-circuit stops before CanFocus or ZoomLevel is read on a missing
			// page. Zoom in is enabled unless the level is X4.
			bool bZoomIn	=	ChartTabControl.Instance().Graphs != null 
							&&	ChartTabControl.Instance().Graphs.CanFocus 
							&&	ChartTabControl.Instance().Graphs.ZoomLevel != GraphTabPage.ZoomLevels.X4;

			Buttons[GetButtonIndex((int)MainToolBarButtons.ZoomIn)].Enabled  = bZoomIn;

			// Same test as above, except zoom out is enabled unless the level is Normal. At Normal
			// only zoom in is on, and at X4 only zoom out is on.
			bool bZoomOut	=	ChartTabControl.Instance().Graphs != null 
							&&	ChartTabControl.Instance().Graphs.CanFocus 
							&&	ChartTabControl.Instance().Graphs.ZoomLevel != GraphTabPage.ZoomLevels.Normal;

			Buttons[GetButtonIndex((int)MainToolBarButtons.ZoomOut)].Enabled  = bZoomOut;
		}

		/// <summary>
		/// Rebuilds the Graphs drop-down from scratch. Each item's check mark is read from
		/// ChartTabControl at call time, and each item gets its own Click handler. The check marks
		/// go stale when graphs change elsewhere, until this method runs again.
		/// </summary>
		public void UpdateGraphsMenu()
		{
			// The items are discarded and new ones created on every call, so Click handlers never
			// pile up on a reused item.
			mnuGraphs.MenuItems.Clear();

			MenuItem menuGraphsTime	= new MenuItem(ResMgr.GetString("mnuViewGraphsTime"));
			// Exactly one of Time and Distance is checked, whichever equals the current x-axis
			// style, so the pair behaves like radio items.
			menuGraphsTime.Checked	= (ChartTabControl.Instance().GraphXAxis == GraphTabPage.XAxisStyles.Time);
			menuGraphsTime.Click		+= new EventHandler(mnuGraphsTime_OnClick);
			mnuGraphs.MenuItems.Add(menuGraphsTime);

			MenuItem menuGraphsDistance		= new MenuItem(ResMgr.GetString("mnuViewGraphsDistance"));
			menuGraphsDistance.Checked		= (ChartTabControl.Instance().GraphXAxis == GraphTabPage.XAxisStyles.Distance);
			menuGraphsDistance.Click		+= new EventHandler(mnuGraphsDistance_OnClick);
			mnuGraphs.MenuItems.Add(menuGraphsDistance);

			// A "-" caption makes the menu show a separator line rather than a clickable item.
			mnuGraphs.MenuItems.Add("-");

			MenuItem menuGraphsWheelSpeed	= new MenuItem(WheelSpeedInput.Name);
			menuGraphsWheelSpeed.Checked	= ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.WheelSpeed);
			menuGraphsWheelSpeed.Click		+= new EventHandler(mnuGraphsWheelSpeed_OnClick);
			mnuGraphs.MenuItems.Add(menuGraphsWheelSpeed);

			MenuItem menuGraphsEngineSpeed	= new MenuItem(EngineSpeedInput.Name);
			menuGraphsEngineSpeed.Checked	= ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.EngineSpeed);
			menuGraphsEngineSpeed.Click		+= new EventHandler(mnuGraphsEngineSpeed_OnClick);
			mnuGraphs.MenuItems.Add(menuGraphsEngineSpeed);

			mnuGraphs.MenuItems.Add("-");

			// The same steering-wheel check as in the constructor; when it is off, these seven
			// channels and their trailing separator are left out.
			if (ProgramSettings.IsSystemSteeringWheel)
			{
				MenuItem menuGraphsLateralG	= new MenuItem(LateralGInput.Name);
				menuGraphsLateralG.Checked	= ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.LateralG);
				menuGraphsLateralG.Click	+= new EventHandler(mnuGraphsLateralG_OnClick);
				mnuGraphs.MenuItems.Add(menuGraphsLateralG);

				MenuItem menuGraphsLongitudinalG	= new MenuItem(LongitudinalGInput.Name);
				menuGraphsLongitudinalG.Checked		= ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.LongitudinalG);
				menuGraphsLongitudinalG.Click		+= new EventHandler(mnuGraphsLongitudinalG_OnClick);
				mnuGraphs.MenuItems.Add(menuGraphsLongitudinalG);

				MenuItem menuGraphsBatteryVoltage	= new MenuItem(BatteryVoltageInput.Name);
				menuGraphsBatteryVoltage.Checked	= ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.BatteryVoltage);
				menuGraphsBatteryVoltage.Click		+= new EventHandler(mnuGraphsBatteryVoltage_OnClick);
				mnuGraphs.MenuItems.Add(menuGraphsBatteryVoltage);

				MenuItem menuGraphsFuelLevel	= new MenuItem(FuelLevelInput.Name);
				menuGraphsFuelLevel.Checked		= ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.FuelLevel);
				menuGraphsFuelLevel.Click		+= new EventHandler(mnuGraphsFuelLevel_OnClick);
				mnuGraphs.MenuItems.Add(menuGraphsFuelLevel);

				MenuItem menuGraphsOilPressure	= new MenuItem(OilPressureInput.Name);
				menuGraphsOilPressure.Checked	= ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.OilPressure);
				menuGraphsOilPressure.Click		+= new EventHandler(mnuGraphsOilPressure_OnClick);
				mnuGraphs.MenuItems.Add(menuGraphsOilPressure);

				MenuItem menuGraphsOilTemperature	= new MenuItem(OilTemperatureInput.Name);
				menuGraphsOilTemperature.Checked	= ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.OilTemperature);
				menuGraphsOilTemperature.Click		+= new EventHandler(mnuGraphsOilTemperature_OnClick);
				mnuGraphs.MenuItems.Add(menuGraphsOilTemperature);

				MenuItem menuGraphsWaterTemperature	= new MenuItem(WaterTemperatureInput.Name);
				menuGraphsWaterTemperature.Checked	= ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.WaterTemperature);
				menuGraphsWaterTemperature.Click	+= new EventHandler(mnuGraphsWaterTemperature_OnClick);
				mnuGraphs.MenuItems.Add(menuGraphsWaterTemperature);

				mnuGraphs.MenuItems.Add("-");
			}

			// The user channels, gear ratio and time difference appear whatever the system setting
			// is.
			MenuItem menuGraphsUserChannel1	= new MenuItem(UserChannel1Input.Name);
			menuGraphsUserChannel1.Checked	= ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.UserChannel1);
			menuGraphsUserChannel1.Click	+= new EventHandler(mnuGraphsUserChannel1_OnClick);
			mnuGraphs.MenuItems.Add(menuGraphsUserChannel1);

			MenuItem menuGraphsUserChannel2	= new MenuItem(UserChannel2Input.Name);
			menuGraphsUserChannel2.Checked	= ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.UserChannel2);
			menuGraphsUserChannel2.Click	+= new EventHandler(mnuGraphsUserChannel2_OnClick);
			mnuGraphs.MenuItems.Add(menuGraphsUserChannel2);

			mnuGraphs.MenuItems.Add("-");

			MenuItem menuGraphsGearRatio	= new MenuItem(GearRatioInput.Name);
			menuGraphsGearRatio.Checked	= ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.GearRatio);
			menuGraphsGearRatio.Click	+= new EventHandler(mnuGraphsGearRatio_OnClick);
			mnuGraphs.MenuItems.Add(menuGraphsGearRatio);

			// The x-axis style is read only at rebuild time. Switching the axis through the Time
			// or Distance items does not by itself add or remove the time-difference item.
			if (ChartTabControl.Instance().GraphXAxis == GraphTabPage.XAxisStyles.Distance)
			{
				//Only show this option when the X-axis is set to lap distance...

				MenuItem menuGraphsTimeDifference = new MenuItem(TimeDifferenceInput.Name);
				menuGraphsTimeDifference.Checked	= ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.TimeDifference);
				menuGraphsTimeDifference.Click	+= new EventHandler(mnuGraphsTimeDifference_OnClick);
				mnuGraphs.MenuItems.Add(menuGraphsTimeDifference);
			}
		}

		/// <summary>
		/// Changes only the x-axis style. This menu's check marks and its time-difference item stay
		/// as they are until UpdateGraphsMenu runs again.
		/// </summary>
		private void mnuGraphsTime_OnClick(object sender, EventArgs e)
		{
			ChartTabControl.Instance().GraphXAxis = GraphTabPage.XAxisStyles.Time;
		}

		private void mnuGraphsDistance_OnClick(object sender, EventArgs e)
		{
			ChartTabControl.Instance().GraphXAxis = GraphTabPage.XAxisStyles.Distance;
		}

		/// <summary>
		/// Toggles a graph: if the item was checked at the last rebuild the graph is removed,
		/// otherwise it is added. The handler does not change Checked itself, so the next decision
		/// depends on a fresh rebuild. The cast holds because this handler is attached only to
		/// MenuItem objects.
		/// </summary>
		private void mnuGraphsEngineSpeed_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.EngineSpeed);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.EngineSpeed);
			}
		}

		private void mnuGraphsWheelSpeed_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.WheelSpeed);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.WheelSpeed);
			}
		}

		/// <summary>
		/// This handler is attached only while the steering-wheel setting is on, which also applies
		/// to the longitudinal G, battery, fuel, oil and water handlers that follow.
		/// </summary>
		private void mnuGraphsLateralG_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.LateralG);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.LateralG);
			}
		}

		private void mnuGraphsLongitudinalG_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.LongitudinalG);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.LongitudinalG);
			}
		}

		private void mnuGraphsBatteryVoltage_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.BatteryVoltage);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.BatteryVoltage);
			}
		}
		
		private void mnuGraphsFuelLevel_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.FuelLevel);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.FuelLevel);
			}
		}

		private void mnuGraphsOilPressure_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.OilPressure);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.OilPressure);
			}
		}

		private void mnuGraphsOilTemperature_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.OilTemperature);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.OilTemperature);
			}
		}

		private void mnuGraphsWaterTemperature_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.WaterTemperature);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.WaterTemperature);
			}
		}

		/// <summary>
		/// Same toggle pattern for the first user channel, which is offered whatever the system
		/// setting is.
		/// </summary>
		private void mnuGraphsUserChannel1_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.UserChannel1);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.UserChannel1);
			}
		}

		private void mnuGraphsUserChannel2_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.UserChannel2);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.UserChannel2);
			}
		}

		private void mnuGraphsGearRatio_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.GearRatio);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.GearRatio);
			}
		}

		/// <summary>
		/// This item exists only when the x-axis was Distance at the last rebuild, so this handler
		/// runs only in that mode.
		/// </summary>
		private void mnuGraphsTimeDifference_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.TimeDifference);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.TimeDifference);
			}
		}

		/// <summary>
		/// Rebuilds the Reports drop-down with four fixed items. Each is checked when
		/// ReportTabControl already shows that report style.
		/// </summary>
		public void UpdateReportsMenu()
		{
			mnuReports.MenuItems.Clear();


			MenuItem menuViewReportsMinMax	= new MenuItem(ResMgr.GetString("tabMinMaxReport"));
			menuViewReportsMinMax.Checked	= ReportTabControl.Instance().ReportExists(ReportTabPage.ReportStyles.MinMax);
			menuViewReportsMinMax.Click		+= new EventHandler(mnuViewReportsMinMax_OnClick);
			mnuReports.MenuItems.Add(menuViewReportsMinMax);

			MenuItem menuViewReportsSpeed	= new MenuItem(ResMgr.GetString("tabSpeedReport"));
			menuViewReportsSpeed.Checked	= ReportTabControl.Instance().ReportExists(ReportTabPage.ReportStyles.Speed);
			menuViewReportsSpeed.Click		+= new EventHandler(mnuViewReportsSpeed_OnClick);
			mnuReports.MenuItems.Add(menuViewReportsSpeed);

			MenuItem menuViewReportsSplit	= new MenuItem(ResMgr.GetString("tabSplitReport"));
			menuViewReportsSplit.Checked	= ReportTabControl.Instance().ReportExists(ReportTabPage.ReportStyles.Split);
			menuViewReportsSplit.Click		+= new EventHandler(mnuViewReportsSplit_OnClick);
			mnuReports.MenuItems.Add(menuViewReportsSplit);

			MenuItem menuViewReportsSummary	= new MenuItem(ResMgr.GetString("tabSummaryReport"));
			menuViewReportsSummary.Checked	= ReportTabControl.Instance().ReportExists(ReportTabPage.ReportStyles.Summary);
			menuViewReportsSummary.Click	+= new EventHandler(mnuViewReportsSummary_OnClick);
			mnuReports.MenuItems.Add(menuViewReportsSummary);
		}

		/// <summary>
		/// Removes the report when its item was checked at the last rebuild and adds it otherwise.
		/// As with the graph items, Checked is left unchanged here.
		/// </summary>
		private void mnuViewReportsMinMax_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ReportTabControl.Instance().RemoveReport(ReportTabPage.ReportStyles.MinMax);
			}
			else
			{
				ReportTabControl.Instance().AddReport(ReportTabPage.ReportStyles.MinMax);
			}
		}

		private void mnuViewReportsSpeed_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ReportTabControl.Instance().RemoveReport(ReportTabPage.ReportStyles.Speed);
			}
			else
			{
				ReportTabControl.Instance().AddReport(ReportTabPage.ReportStyles.Speed);
			}
		}

		private void mnuViewReportsSplit_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ReportTabControl.Instance().RemoveReport(ReportTabPage.ReportStyles.Split);
			}
			else
			{
				ReportTabControl.Instance().AddReport(ReportTabPage.ReportStyles.Split);
			}
		}

		private void mnuViewReportsSummary_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ReportTabControl.Instance().RemoveReport(ReportTabPage.ReportStyles.Summary);
			}
			else
			{
				ReportTabControl.Instance().AddReport(ReportTabPage.ReportStyles.Summary);
			}
		}

		/// <summary>
		/// Rebuilds the Histograms drop-down, replacing the single placeholder. It lists the same
		/// channels as the Graphs menu but has no axis choice and no time-difference item.
		/// </summary>
		public void UpdateHistogramsMenu()
		{
			mnuHistograms.MenuItems.Clear();


			MenuItem menuHistogramsEngineSpeed	= new MenuItem(EngineSpeedInput.Name);
			menuHistogramsEngineSpeed.Checked	= ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.EngineSpeed);
			menuHistogramsEngineSpeed.Click		+= new EventHandler(mnuHistogramsEngineSpeed_OnClick);
			mnuHistograms.MenuItems.Add(menuHistogramsEngineSpeed);

			MenuItem menuHistogramsWheelSpeed	= new MenuItem(WheelSpeedInput.Name);
			menuHistogramsWheelSpeed.Checked	= ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.WheelSpeed);
			menuHistogramsWheelSpeed.Click		+= new EventHandler(mnuHistogramsWheelSpeed_OnClick);
			mnuHistograms.MenuItems.Add(menuHistogramsWheelSpeed);

			mnuHistograms.MenuItems.Add("-");

			// The extra sensor channels appear only when the steering-wheel setting is on, as in
			// the Graphs menu.
			if (ProgramSettings.IsSystemSteeringWheel)
			{
				MenuItem menuHistogramsLateralG	= new MenuItem(LateralGInput.Name);
				menuHistogramsLateralG.Checked	= ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.LateralG);
				menuHistogramsLateralG.Click	+= new EventHandler(mnuHistogramsLateralG_OnClick);
				mnuHistograms.MenuItems.Add(menuHistogramsLateralG);

				MenuItem menuHistogramsLongitudinalG	= new MenuItem(LongitudinalGInput.Name);
				menuHistogramsLongitudinalG.Checked	= ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.LongitudinalG);
				menuHistogramsLongitudinalG.Click	+= new EventHandler(mnuHistogramsLongitudinalG_OnClick);
				mnuHistograms.MenuItems.Add(menuHistogramsLongitudinalG);

				MenuItem menuHistogramsBatteryVoltage	= new MenuItem(BatteryVoltageInput.Name);
				menuHistogramsBatteryVoltage.Checked	= ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.BatteryVoltage);
				menuHistogramsBatteryVoltage.Click		+= new EventHandler(mnuHistogramsBatteryVoltage_OnClick);
				mnuHistograms.MenuItems.Add(menuHistogramsBatteryVoltage);

				MenuItem menuHistogramsFuelLevel	= new MenuItem(FuelLevelInput.Name);
				menuHistogramsFuelLevel.Checked		= ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.FuelLevel);
				menuHistogramsFuelLevel.Click		+= new EventHandler(mnuHistogramsFuelLevel_OnClick);
				mnuHistograms.MenuItems.Add(menuHistogramsFuelLevel);

				MenuItem menuHistogramsOilPressure	= new MenuItem(OilPressureInput.Name);
				menuHistogramsOilPressure.Checked	= ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.OilPressure);
				menuHistogramsOilPressure.Click		+= new EventHandler(mnuHistogramsOilPressure_OnClick);
				mnuHistograms.MenuItems.Add(menuHistogramsOilPressure);

				MenuItem menuHistogramsOilTemperature	= new MenuItem(OilTemperatureInput.Name);
				menuHistogramsOilTemperature.Checked	= ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.OilTemperature);
				menuHistogramsOilTemperature.Click		+= new EventHandler(mnuHistogramsOilTemperature_OnClick);
				mnuHistograms.MenuItems.Add(menuHistogramsOilTemperature);

				MenuItem menuHistogramsWaterTemperature	= new MenuItem(WaterTemperatureInput.Name);
				menuHistogramsWaterTemperature.Checked	= ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.WaterTemperature);
				menuHistogramsWaterTemperature.Click	+= new EventHandler(mnuHistogramsWaterTemperature_OnClick);
				mnuHistograms.MenuItems.Add(menuHistogramsWaterTemperature);

				mnuHistograms.MenuItems.Add("-");
			}

			MenuItem menuHistogramsUserChannel1	= new MenuItem(UserChannel1Input.Name);
			menuHistogramsUserChannel1.Checked	= ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.UserChannel1);
			menuHistogramsUserChannel1.Click	+= new EventHandler(mnuHistogramsUserChannel1_OnClick);
			mnuHistograms.MenuItems.Add(menuHistogramsUserChannel1);

			MenuItem menuHistogramsUserChannel2	= new MenuItem(UserChannel2Input.Name);
			menuHistogramsUserChannel2.Checked	= ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.UserChannel2);
			menuHistogramsUserChannel2.Click	+= new EventHandler(mnuHistogramsUserChannel2_OnClick);
			mnuHistograms.MenuItems.Add(menuHistogramsUserChannel2);

			mnuHistograms.MenuItems.Add("-");

			// Gear ratio closes the list; unlike the Graphs menu, it has no entry that depends on
			// the x-axis style.
			MenuItem menuHistogramsGearRatio	= new MenuItem(GearRatioInput.Name);
			menuHistogramsGearRatio.Checked		= ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.GearRatio);
			menuHistogramsGearRatio.Click		+= new EventHandler(mnuHistogramsGearRatio_OnClick);
			mnuHistograms.MenuItems.Add(menuHistogramsGearRatio);
		}

		/// <summary>
		/// Toggles a histogram based on the check mark set at the last UpdateHistogramsMenu call.
		/// </summary>
		private void mnuHistogramsEngineSpeed_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveHistogram(HistogramPanel.HistogramStyles.EngineSpeed);
			}
			else
			{
				ChartTabControl.Instance().AddHistogram(HistogramPanel.HistogramStyles.EngineSpeed);
			}
		}

		private void mnuHistogramsWheelSpeed_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveHistogram(HistogramPanel.HistogramStyles.WheelSpeed);
			}
			else
			{
				ChartTabControl.Instance().AddHistogram(HistogramPanel.HistogramStyles.WheelSpeed);
			}
		}

		/// <summary>
		/// Reachable only when the steering-wheel setting was on at the last rebuild, which also
		/// applies to the other sensor-channel histogram handlers.
		/// </summary>
		private void mnuHistogramsLateralG_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveHistogram(HistogramPanel.HistogramStyles.LateralG);
			}
			else
			{
				ChartTabControl.Instance().AddHistogram(HistogramPanel.HistogramStyles.LateralG);
			}
		}

		private void mnuHistogramsLongitudinalG_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveHistogram(HistogramPanel.HistogramStyles.LongitudinalG);
			}
			else
			{
				ChartTabControl.Instance().AddHistogram(HistogramPanel.HistogramStyles.LongitudinalG);
			}
		}

		private void mnuHistogramsBatteryVoltage_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveHistogram(HistogramPanel.HistogramStyles.BatteryVoltage);
			}
			else
			{
				ChartTabControl.Instance().AddHistogram(HistogramPanel.HistogramStyles.BatteryVoltage);
			}
		}

		private void mnuHistogramsFuelLevel_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveHistogram(HistogramPanel.HistogramStyles.FuelLevel);
			}
			else
			{
				ChartTabControl.Instance().AddHistogram(HistogramPanel.HistogramStyles.FuelLevel);
			}
		}

		private void mnuHistogramsOilPressure_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveHistogram(HistogramPanel.HistogramStyles.OilPressure);
			}
			else
			{
				ChartTabControl.Instance().AddHistogram(HistogramPanel.HistogramStyles.OilPressure);
			}
		}

		private void mnuHistogramsOilTemperature_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveHistogram(HistogramPanel.HistogramStyles.OilTemperature);
			}
			else
			{
				ChartTabControl.Instance().AddHistogram(HistogramPanel.HistogramStyles.OilTemperature);
			}
		}

		private void mnuHistogramsWaterTemperature_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveHistogram(HistogramPanel.HistogramStyles.WaterTemperature);
			}
			else
			{
				ChartTabControl.Instance().AddHistogram(HistogramPanel.HistogramStyles.WaterTemperature);
			}
		}
		
		private void mnuHistogramsUserChannel1_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveHistogram(HistogramPanel.HistogramStyles.UserChannel1);
			}
			else
			{
				ChartTabControl.Instance().AddHistogram(HistogramPanel.HistogramStyles.UserChannel1);
			}
		}

		private void mnuHistogramsUserChannel2_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveHistogram(HistogramPanel.HistogramStyles.UserChannel2);
			}
			else
			{
				ChartTabControl.Instance().AddHistogram(HistogramPanel.HistogramStyles.UserChannel2);
			}
		}

		private void mnuHistogramsGearRatio_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveHistogram(HistogramPanel.HistogramStyles.GearRatio);
			}
			else
			{
				ChartTabControl.Instance().AddHistogram(HistogramPanel.HistogramStyles.GearRatio);
			}
		}

		/// <summary>
		/// Rebuilds the XY Plots drop-down. Two pairings are always offered, and the lateral
		/// against longitudinal G pairing is added only when the steering-wheel setting is on.
		/// </summary>
		public void UpdateXYPlotsMenu()
		{
			mnuXYPlots.MenuItems.Clear();

			// The caption is put together from the channel names in the same way as in the
			// constructor, so the placeholder and the live item read the same.
			MenuItem mnuXYPlotsSpeedRPM		= new MenuItem(WheelSpeedInput.Name + " v " + EngineSpeedInput.Name);
			mnuXYPlotsSpeedRPM.Checked		= ChartTabControl.Instance().XYPlotExists(XYPlotPanel.XYPlotStyles.SpeedRPM);
			mnuXYPlotsSpeedRPM.Click		+= new EventHandler(mnuViewXYPlotsSpeedRPM_OnClick);
			mnuXYPlots.MenuItems.Add(mnuXYPlotsSpeedRPM);

			MenuItem mnuXYPlotsUser1User2	= new MenuItem(UserChannel1Input.Name + " v " + UserChannel2Input.Name);
			mnuXYPlotsUser1User2.Checked	= ChartTabControl.Instance().XYPlotExists(XYPlotPanel.XYPlotStyles.User1User2);
			mnuXYPlotsUser1User2.Click		+= new EventHandler(mnuViewXYPlotsUser1User2_OnClick);
			mnuXYPlots.MenuItems.Add(mnuXYPlotsUser1User2);

			if (ProgramSettings.IsSystemSteeringWheel)
			{
				MenuItem mnuXYPlotsLatGLongG	= new MenuItem(LateralGInput.Name + " v " + LongitudinalGInput.Name);
				mnuXYPlotsLatGLongG.Checked		= ChartTabControl.Instance().XYPlotExists(XYPlotPanel.XYPlotStyles.LatGLongG);
				mnuXYPlotsLatGLongG.Click		+= new EventHandler(mnuViewXYPlotsLatGLongG_OnClick);
				mnuXYPlots.MenuItems.Add(mnuXYPlotsLatGLongG);
			}
		}

		/// <summary>
		/// Adds or removes the wheel speed against engine speed plot, depending on the check mark
		/// from the last rebuild.
		/// </summary>
		private void mnuViewXYPlotsSpeedRPM_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveXYPlot(XYPlotPanel.XYPlotStyles.SpeedRPM);
			}
			else
			{
				ChartTabControl.Instance().AddXYPlot(XYPlotPanel.XYPlotStyles.SpeedRPM);
			}
		}

		private void mnuViewXYPlotsUser1User2_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveXYPlot(XYPlotPanel.XYPlotStyles.User1User2);
			}
			else
			{
				ChartTabControl.Instance().AddXYPlot(XYPlotPanel.XYPlotStyles.User1User2);
			}
		}

		/// <summary>
		/// Attached only when the steering-wheel setting was on at the last rebuild, because only
		/// then does this item exist.
		/// </summary>
		private void mnuViewXYPlotsLatGLongG_OnClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;

			if (menuItem.Checked)
			{
				ChartTabControl.Instance().RemoveXYPlot(XYPlotPanel.XYPlotStyles.LatGLongG);
			}
			else
			{
				ChartTabControl.Instance().AddXYPlot(XYPlotPanel.XYPlotStyles.LatGLongG);
			}
		}
	}
}
