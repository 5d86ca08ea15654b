/*
 * Builds the application's main menu bar and handles all of its commands. The constructor creates
 * the top-level menus and stores a static handle to the menu. Each submenu is cleared and rebuilt
 * in its Popup handler, so its enabled, checked and visible items match the program state at the
 * moment it opens. That state comes from other singletons (PodiumPlus, ChartTabControl,
 * ReportTabControl, CircuitMapTabPage, ProgramSettings, DisplaySettings, LicenceCollection) and
 * from the ActiveLap field, which outside code sets. Click handlers forward to those singletons,
 * or open a modal dialog and notify the main form on OK. GetToolBarMenuItem lends the same click
 * handlers to the toolbar, so toolbar buttons and menu entries run the same code.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using SelriNia;
using SelriNia.Common;

namespace SelriNia.Podium
{
	/// <summary>
	/// Derives from MainMenu so it can be attached to a form's Menu property. The inherited
	/// GetForm, used by the exit handler, returns the form that hosts it.
	/// </summary>
	public class PodiumMainMenu : MainMenu
	{
		/// <summary>
		/// Looks up every localized caption and message by key. It is created once in the
		/// constructor and shared by every popup and click handler, so it exists before any menu
		/// can open.
		/// </summary>
		private System.Resources.ResourceManager ResMgr;

		public PodiumMainMenu() : base()
		{
			// Loads the PodiumStrings resources from the assembly that contains PodiumPlus.
			// GetString returns null for a key those resources lack.
			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);

			// Every top-level menu except Help gets a disabled placeholder child. The child makes
			// the item open as a submenu and raise Popup, and the Popup handler then clears the
			// placeholder and builds the real items.
			MenuItem ItemFile = new MenuItem(ResMgr.GetString("mnuFile"));
				ItemFile.Popup += new EventHandler(mnuFile_OnPopup);
				MenuItems.Add(ItemFile);
				MenuItem ItemEmptyFile = new MenuItem(ResMgr.GetString("mnuEmpty"));
					ItemEmptyFile.Enabled = false;
					ItemFile.MenuItems.Add(ItemEmptyFile);
			MenuItem ItemEdit = new MenuItem(ResMgr.GetString("mnuEdit"));
				ItemEdit.Popup += new EventHandler(mnuEdit_OnPopup);
				MenuItems.Add(ItemEdit);
				MenuItem ItemEmptyEdit = new MenuItem(ResMgr.GetString("mnuEmpty"));
					ItemEmptyEdit.Enabled = false;
					ItemEdit.MenuItems.Add(ItemEmptyEdit);
			MenuItem ItemView = new MenuItem(ResMgr.GetString("mnuView"));
				ItemView.Popup += new EventHandler(mnuView_OnPopup);
				MenuItems.Add(ItemView);
				MenuItem ItemEmptyView = new MenuItem(ResMgr.GetString("mnuEmpty"));
					ItemEmptyView.Enabled = false;
					ItemView.MenuItems.Add(ItemEmptyView);
			MenuItem ItemMap = new MenuItem(ResMgr.GetString("mnuMap"));
				ItemMap.Popup += new EventHandler(mnuMap_OnPopup);
				MenuItems.Add(ItemMap);
				MenuItem ItemEmptyMap = new MenuItem(ResMgr.GetString("mnuEmpty"));
					ItemEmptyMap.Enabled = false;
					ItemMap.MenuItems.Add(ItemEmptyMap);
			MenuItem ItemSetup = new MenuItem(ResMgr.GetString("mnuSetup"));
				ItemSetup.Popup += new EventHandler(mnuSetup_OnPopup);
				MenuItems.Add(ItemSetup);
				MenuItem ItemEmptySetup = new MenuItem(ResMgr.GetString("mnuEmpty"));
					ItemEmptySetup.Enabled = false;
					ItemSetup.MenuItems.Add(ItemEmptySetup);
			// Help has no Popup handler, so its three entries and two separators stay exactly as
			// built here for the life of the menu.
			MenuItem ItemHelp = new MenuItem(ResMgr.GetString("mnuHelp"));
				MenuItems.Add(ItemHelp);

				MenuItem ItemHelpHelp = new MenuItem(ResMgr.GetString("mnuHelpHelp"));
					ItemHelpHelp.Click += new EventHandler(mnuHelpHelp_OnClick);
					// F1 runs this handler even while the Help menu is closed. The toolbar reaches
					// the same handler through index 14 of GetToolBarMenuItem.
					ItemHelpHelp.Shortcut = Shortcut.F1;
					ItemHelp.MenuItems.Add(ItemHelpHelp);

					// In a WinForms menu, adding the text "-" creates a separator line rather than
					// a clickable item.
					ItemHelp.MenuItems.Add("-");

				MenuItem ItemHelpAbout = new MenuItem(ResMgr.GetString("mnuHelpAbout"));
					ItemHelpAbout.Click += new EventHandler(mnuHelpAbout_OnClick);
					ItemHelp.MenuItems.Add(ItemHelpAbout);

					ItemHelp.MenuItems.Add("-");

				MenuItem ItemHelpLicences = new MenuItem(ResMgr.GetString("mnuHelpLicences"));
					ItemHelpLicences.Click += new EventHandler(mnuHelpLicences_OnClick);
					ItemHelp.MenuItems.Add(ItemHelpLicences);

			// Set only after every menu has been added, so Instance() returns null until a menu is
			// fully built. Constructing a second menu replaces the stored one.
			m_instance = this;
		}
		/// <summary>
		/// Static accessor that returns the most recently constructed menu; it never creates one.
		/// </summary>
		public static PodiumMainMenu Instance()
		{
			return m_instance;
		}
		public MenuItem GetToolBarMenuItem(int index)
		{
			// Returns a bare MenuItem that carries only a Click handler, so the caller can run the
			// menu's handlers through it without any caption or popup. For example, index 5 wires
			// mnuViewCursorValues_OnClick. An index with no case, such as 3 or 8, sets item to
			// null, and the caller receives null.
			MenuItem item = new MenuItem();
			switch(index)
			{
				case 0:
					item.Click += new EventHandler(mnuFileDownload_OnClick);
					break;
				case 1:
					item.Click += new EventHandler(mnuFilePrint_OnClick);
					break;
				case 2:
					item.Click += new EventHandler(mnuFilePrintPreview_OnClick);
					break;
				case 4:
					item.Click += new EventHandler(mnuViewLapExplorer_OnClick);
					break;
				case 5:
					item.Click += new EventHandler(mnuViewCursorValues_OnClick);
					break;
				case 7:
					item.Click += new EventHandler(mnuViewCircuitMap_OnClick);
					break;
				case 6:
					item.Click += new EventHandler(mnuViewNotes_OnClick);
					break;
				case 12:
					item.Click += new EventHandler(mnuViewZoomIn_OnClick);
					break;
				case 13:
					item.Click += new EventHandler(mnuViewZoomOut_OnClick);
					break;
				case 14:
					item.Click += new EventHandler(mnuHelpHelp_OnClick);
					break;
				default:
					item = null;
					break;
			}
			return item;
		}
// locals
		public LapSpecification ActiveLap
		{
			// Lap selected elsewhere in the program; this class only stores and reads it. It
			// decides which Edit, View, Map and Setup items are enabled, and which circuit or
			// session the segment and session-setup handlers use. It may be null, and when it is
			// set its Lap may be null and its Session empty.
			get
			{
				return m_activelap;
			}
			set
			{
				m_activelap = value;
			}
		}
		/// <summary>
		/// Fetches the main form singleton on every access instead of caching it, so each handler
		/// works with whatever PodiumPlus.Instance() returns at the time of the click.
		/// </summary>
		private PodiumPlus MainForm
		{
			get
			{
				return PodiumPlus.Instance();
			}
		}
		/// <summary>
		/// Backing field for ActiveLap. It starts null, so until outside code sets it the items
		/// that need a lap open disabled.
		/// </summary>
		private LapSpecification m_activelap = null;
// event handlers
		private void mnuFile_OnPopup(object sender, EventArgs e)
		{
			// Sender is the File item itself. Clearing its children removes the placeholder, or
			// the items from the previous opening, so items never accumulate across openings.
			MenuItem ItemFile = (MenuItem)sender;
			ItemFile.MenuItems.Clear();

			// Download
			MenuItem ItemFileDownload = new MenuItem(ResMgr.GetString("mnuFileDownload"));
				// The download entry is always enabled. The same handler is toolbar index 0.
				ItemFileDownload.Click += new EventHandler(mnuFileDownload_OnClick);
				ItemFile.MenuItems.Add(ItemFileDownload);
				ItemFile.MenuItems.Add("-");

			// Import old data
			if(ProgramSettings.IsSystemLapTimer)
			{
				// The import entry and its separator are added only when ProgramSettings reports
				// the lap-timer system type.
				MenuItem ItemFileImportOldData = new MenuItem(ResMgr.GetString("mnuFileImportOldData"));
					ItemFileImportOldData.Click += new EventHandler(mnuFileImportOldData_OnClick);
					ItemFile.MenuItems.Add(ItemFileImportOldData);
					ItemFile.MenuItems.Add("-");
			}

			// Export
			MenuItem ItemFileExport = new MenuItem(ResMgr.GetString("mnuFileExport"));
				ItemFileExport.Popup += new EventHandler(mnuFileExport_OnPopup);
				// Export is usable only while at least one report tab exists, since its only child
				// exports reports.
				ItemFileExport.Enabled = ReportTabControl.Instance().Count > 0;
				ItemFile.MenuItems.Add(ItemFileExport);
				// Placeholder so that Export opens as a submenu and raises its own Popup, which
				// replaces it with the export item.
				MenuItem ItemEmptyExport = new MenuItem(ResMgr.GetString("mnuEmpty"));
					ItemEmptyExport.Enabled = false;
					ItemFileExport.MenuItems.Add(ItemEmptyExport);

			ItemFile.MenuItems.Add("-");
			
			// Page setup
			MenuItem ItemFilePageSetup = new MenuItem(ResMgr.GetString("mnuFilePageSetup"));
				ItemFilePageSetup.Click += new EventHandler(mnuFilePageSetup_OnClick);
				ItemFile.MenuItems.Add(ItemFilePageSetup);

			// Print preview
			MenuItem ItemFilePrintPreview = new MenuItem(ResMgr.GetString("mnuFilePrintPreview"));
				ItemFilePrintPreview.Click += new EventHandler(mnuFilePrintPreview_OnClick);
				// Print preview and print need a lap loaded on the main form. Their handlers check
				// CurrentLap again, because the toolbar can call them without this popup having
				// run.
				ItemFilePrintPreview.Enabled = MainForm.CurrentLap != null;
				ItemFile.MenuItems.Add(ItemFilePrintPreview);
			// Print
			MenuItem ItemFilePrint = new MenuItem(ResMgr.GetString("mnuFilePrint"));
				ItemFilePrint.Click += new EventHandler(mnuFilePrint_OnClick);
				ItemFilePrint.Enabled = MainForm.CurrentLap != null;
				ItemFile.MenuItems.Add(ItemFilePrint);

			ItemFile.MenuItems.Add("-");
			// The system-type entry, with its trailing separator, appears only when the licence
			// allows user configuration for this product.
			if(LicenceCollection.Check(Licence.Products.Podium, Licence.Features.UserConfigurable))
			{
				MenuItem ItemFileSystemType = new MenuItem(ResMgr.GetString("mnuFileSystemType"));
					ItemFileSystemType.Click += new EventHandler(mnuFileSystemType_OnClick);
					// do not allow to change system type if already open a log file
					if(MainForm.CurrentLap != null)
					{
						// Once a lap is loaded on the main form, the entry is shown but greyed
						// out, so the data logger type cannot change under an open log.
						ItemFileSystemType.Enabled = false;
					}
					ItemFile.MenuItems.Add(ItemFileSystemType);

				ItemFile.MenuItems.Add("-");
			}
			// Save layout on exit
			MenuItem ItemFileSaveLayout = new MenuItem(ResMgr.GetString("mnuFileSaveLayout"));
				ItemFileSaveLayout.Click += new EventHandler(mnuFileSaveLayout_OnClick);
				// The check mark mirrors the stored setting each time the menu opens. The click
				// handler flips the setting itself, and the next opening shows the new mark.
				ItemFileSaveLayout.Checked = ProgramSettings.SaveLayoutOnExit;
				ItemFile.MenuItems.Add(ItemFileSaveLayout);

			ItemFile.MenuItems.Add("-");

			// Exit
			MenuItem ItemFileExit = new MenuItem(ResMgr.GetString("mnuFileExit"));
				// Exit is always the last item, after a separator.
				ItemFileExit.Click += new EventHandler(mnuFileExit_OnClick);
				ItemFile.MenuItems.Add(ItemFileExit);
		}

		private void mnuFileDownload_OnClick(object sender, EventArgs e)
		{
			// Shared by the File menu and toolbar index 0. The lap explorer page carries out the
			// whole download.
			LapExplorerTabPage.Instance().DownloadSessionData();
		}
		private void mnuFileImportOldData_OnClick(object sender, EventArgs e)
		{
			// The import item is offered without any licence check, but running it requires the
			// DownloadData feature. Without that feature only a warning box appears and no file
			// dialog opens.
			if(LicenceCollection.Check(Licence.Products.Podium, Licence.Features.DownloadData))
			{
				OpenFileDialog Dialog = new OpenFileDialog();
				Dialog.Title = ResMgr.GetString("frmOpenRCA40DumpFile");
				Dialog.Filter = "RCA40 Dump Files (*.dmp) | *.dmp";
				Dialog.InitialDirectory = "C:\\";
				// Nothing happens unless a file is picked and the dialog returns OK.
				if(Dialog.ShowDialog() == DialogResult.OK)
				{
					try
					{
						string fileName = Dialog.FileName;
						// The dump file is converted by ToSessionFile and handed to the save
						// dialog. The dialog receives a proposed session name and afterwards
						// reports the circuit and session it used.
						RCA40DumpFile DumpFile = new RCA40DumpFile(fileName);
						// add session
						SaveSessionDataDialog SSD = new SaveSessionDataDialog(DumpFile.ToSessionFile());
							// Strips the folder and then the extension to propose a session name.
							// For example, "data\race1.dmp" becomes "race1.dmp" after the last
							// separator, then "race1". With no separator, LastIndexOfAny returns
							// -1, the +1 gives 0, and the whole name is kept. A name with no dot
							// makes the second Substring throw ArgumentOutOfRangeException, which
							// the catch passes on unchanged.
							fileName = fileName.Substring(fileName.LastIndexOfAny(new char[] {'\\', '/'}) + 1);
							SSD.Session = fileName.Substring(0, fileName.LastIndexOf("."));
						if(SSD.ShowDialog() == DialogResult.OK)
						{
							// After a successful save the tree is reloaded first, so the new node
							// exists, and then expanded to the circuit and session the dialog
							// returned.
							LapExplorerTabPage.Instance().RefreshTree();
							LapExplorerTabPage.Instance().ExpandNode(SSD.Circuit, SSD.Session);
						}
					}
					catch
					{
						throw;
					}
				}
			}
			else
			{
				// The message box uses the localized program name as its caption and shows only an
				// OK button.
				MessageBox.Show(ResMgr.GetString("msgLicenceRequired"), ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void mnuFileExport_OnPopup(object sender, EventArgs e)
		{
			MenuItem ItemFileExport = (MenuItem)sender;
			// Rebuilt on each opening and replaces the placeholder added by the File popup. It
			// holds a single export item.
			ItemFileExport.MenuItems.Clear();

			// export to Excel
			MenuItem ItemFileExportReportToExcel = new MenuItem(ResMgr.GetString("mnuFileExportReportToExcel"));
				ItemFileExportReportToExcel.Click += new EventHandler(mnuFileExportReportToExcel_OnClick);
				ItemFileExport.MenuItems.Add(ItemFileExportReportToExcel);
		}
		private void mnuFileExportReportToExcel_OnClick(object sender, EventArgs e)
		{
			ReportTabControl.Instance().ExportToExcel();
		}
		private void mnuFilePageSetup_OnClick(object sender, EventArgs e)
		{
			// Passes the original sender and event arguments straight to the print manager's own
			// page-setup handler.
			PrintManager.Instance().OnPageSetup(sender, e);
		}
		private void mnuFilePrintPreview_OnClick(object sender, EventArgs e)
		{
			// Repeats the CurrentLap check because toolbar index 2 reaches this handler without
			// the File popup having disabled it. With no lap loaded, the click does nothing.
			if(MainForm.CurrentLap != null)
			{
				// The print manager receives the current graphs, histograms, X-Y plots, reports,
				// cursor values and circuit map on every click, so output follows the display as
				// it is now. All of these are assigned before the preview call, so it starts with
				// them set.
				PrintManager.Instance().Graphs = ChartTabControl.Instance().Graphs;
				PrintManager.Instance().Histograms = ChartTabControl.Instance().Histograms;
				PrintManager.Instance().XYPlots = ChartTabControl.Instance().XYPlots;
				PrintManager.Instance().Reports = ReportTabControl.Instance();
				PrintManager.Instance().CursorValues = CursorValuesTabPage.Instance();
				PrintManager.Instance().CircuitMap = CircuitMapTabPage.Instance();
				PrintManager.Instance().Style = SelriNia.Podium.PrintManager.OutputStyle.ChartsAndReports;
				PrintManager.Instance().OnPrintPreview(sender, e);
			}
		}
		private void mnuFilePrint_OnClick(object sender, EventArgs e)
		{
			// Same preparation as print preview, ending in Print instead of a preview. Toolbar
			// index 1 also lands here, which is why CurrentLap is checked again.
			if(MainForm.CurrentLap != null)
			{
				PrintManager.Instance().Graphs = ChartTabControl.Instance().Graphs;
				PrintManager.Instance().Histograms = ChartTabControl.Instance().Histograms;
				PrintManager.Instance().XYPlots = ChartTabControl.Instance().XYPlots;
				PrintManager.Instance().Reports = ReportTabControl.Instance();
				PrintManager.Instance().CursorValues = CursorValuesTabPage.Instance();
				PrintManager.Instance().CircuitMap = CircuitMapTabPage.Instance();
				PrintManager.Instance().Style = SelriNia.Podium.PrintManager.OutputStyle.ChartsAndReports;
				PrintManager.Instance().Print();
			}
		}

		private void mnuFileSystemType_OnClick(object sender, EventArgs e)
		{
			SelectDataLoggerDialog Dialog = new SelectDataLoggerDialog();
			if(Dialog.ShowDialog() == DialogResult.OK)
			{
				// The choice is stored only on OK; cancelling leaves ProgramSettings.DataLogger
				// unchanged.
				ProgramSettings.DataLogger = Dialog.DataLogger;
			}
		}

		private void mnuFileSaveLayout_OnClick(object sender, EventArgs e)
		{
			// Reads the check mark that the popup set from ProgramSettings. Checked means saving
			// is on, so the click turns it off, and unchecked turns it on.
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ProgramSettings.SaveLayoutOnExit = false;
			}
			else
			{
				ProgramSettings.SaveLayoutOnExit = true;
			}
		}

		private void mnuFileExit_OnClick(object sender, EventArgs e)
		{
			// Closes the form that hosts this menu, then asks the application to end its message
			// loops.
			GetForm().Close();
			Application.Exit();
		}

		private void mnuEdit_OnPopup(object sender, EventArgs e)
		{
			MenuItem ItemEdit = (MenuItem)sender;
			// Sender is the Edit item; clearing it removes the placeholder or earlier items before
			// rebuilding.
			ItemEdit.MenuItems.Clear();

			MenuItem ItemEditBeaconPosition = new MenuItem(ResMgr.GetString("mnuEditBeaconPosition"));
				ItemEditBeaconPosition.Click += new EventHandler(mnuEditBeaconPosition_OnClick);
				ItemEdit.MenuItems.Add(ItemEditBeaconPosition);
				
				ItemEdit.MenuItems.Add("-");

			MenuItem ItemEditSessionDetails = new MenuItem(ResMgr.GetString("mnuEditSessionDetails"));
				ItemEditSessionDetails.Click += new EventHandler(mnuEditSessionDetails_OnClick);
				ItemEdit.MenuItems.Add(ItemEditSessionDetails);

				// Both edit items need an ActiveLap with a non-empty Session. If either is
				// missing, both are disabled; otherwise they keep the default enabled state of a
				// new item.
				if(ActiveLap == null)
				{
					ItemEditBeaconPosition.Enabled = false;
					ItemEditSessionDetails.Enabled = false;
				}
				else
				{
					if(ActiveLap.Session == string.Empty)
					{
						ItemEditBeaconPosition.Enabled = false;
						ItemEditSessionDetails.Enabled = false;
					}
				}
		}
		private void mnuEditBeaconPosition_OnClick(object sender, EventArgs e)
		{
			// The dialog is built from the main form's ActiveLap circuit and session, not from
			// this menu's field. On OK the main form is told first that session details changed,
			// then that the beacon offset changed.
			EditBeaconPositionDialog Dialog = new EditBeaconPositionDialog(MainForm.ActiveLap.Circuit, MainForm.ActiveLap.Session);
			if(Dialog.ShowDialog() == DialogResult.OK)
			{
				MainForm.SessionDetailsChanged();
				MainForm.BeaconOffsetChanged();
			}
		}
		private void mnuEditSessionDetails_OnClick(object sender, EventArgs e)
		{
			// Unlike the beacon handler, only SessionDetailsChanged is called after OK.
			EditSessionDetailsDialog Dialog = new EditSessionDetailsDialog(MainForm.ActiveLap.Circuit, MainForm.ActiveLap.Session);
				if(Dialog.ShowDialog() == DialogResult.OK)
				{
					MainForm.SessionDetailsChanged();
				}
		}

		private void mnuView_OnPopup(object sender, EventArgs e)
		{
			MenuItem ItemView = (MenuItem)sender;
			// Sender is the View item; it is rebuilt on each opening so that zoom and chart
			// availability reflect the current state.
			ItemView.MenuItems.Clear();

			// Zoom in
			MenuItem ItemViewZoomIn = new MenuItem(ResMgr.GetString("mnuViewZoomIn"));
				ItemViewZoomIn.Click += new EventHandler(mnuViewZoomIn_OnClick);
				// Zoom in is offered only when the graphs page exists, can take focus, and is not
				// already at ZoomLevels.X4. The && chain stops before ZoomLevel is read when
				// Graphs is null.
				ItemViewZoomIn.Enabled = ChartTabControl.Instance().Graphs != null && ChartTabControl.Instance().Graphs.CanFocus && ChartTabControl.Instance().Graphs.ZoomLevel != GraphTabPage.ZoomLevels.X4;
				ItemView.MenuItems.Add(ItemViewZoomIn);
			// Zoom out
			MenuItem ItemViewZoomOut = new MenuItem(ResMgr.GetString("mnuViewZoomOut"));
				ItemViewZoomOut.Click += new EventHandler(mnuViewZoomOut_OnClick);
				// Zoom out mirrors zoom in, but it is blocked at ZoomLevels.Normal instead of X4.
				ItemViewZoomOut.Enabled = ChartTabControl.Instance().Graphs != null && ChartTabControl.Instance().Graphs.CanFocus && ChartTabControl.Instance().Graphs.ZoomLevel != GraphTabPage.ZoomLevels.Normal;
				ItemView.MenuItems.Add(ItemViewZoomOut);

				ItemView.MenuItems.Add("-");
			// Lap explorer
			MenuItem ItemViewLapExplorer = new MenuItem(ResMgr.GetString("mnuViewLapExplorer"));
				ItemViewLapExplorer.Click += new EventHandler(mnuViewLapExplorer_OnClick);
				ItemView.MenuItems.Add(ItemViewLapExplorer);
			// Cursor values
			MenuItem ItemViewCursorValues = new MenuItem(ResMgr.GetString("mnuViewCursorValues"));
				ItemViewCursorValues.Click += new EventHandler(mnuViewCursorValues_OnClick);
				ItemView.MenuItems.Add(ItemViewCursorValues);
			// Graph notes
			MenuItem ItemViewGraphNotes = new MenuItem(ResMgr.GetString("mnuViewNotes"));
				ItemViewGraphNotes.Click += new EventHandler(mnuViewNotes_OnClick);
				ItemView.MenuItems.Add(ItemViewGraphNotes);
			// Circuit map
			MenuItem ItemViewCircuitMap = new MenuItem(ResMgr.GetString("mnuViewCircuitMap"));
				ItemViewCircuitMap.Click += new EventHandler(mnuViewCircuitMap_OnClick);
				ItemView.MenuItems.Add(ItemViewCircuitMap);

				ItemView.MenuItems.Add("-");
			
			// Select output
			MenuItem ItemViewSelectOutput = new MenuItem(ResMgr.GetString("mnuViewSelectOutput"));
				ItemViewSelectOutput.Click += new EventHandler(mnuViewSelectOutput_OnClick);
				ItemView.MenuItems.Add(ItemViewSelectOutput);
				// Output selection needs an ActiveLap that carries lap data. With a null ActiveLap
				// the && stops before Lap is read.
				ItemViewSelectOutput.Enabled = ActiveLap != null && ActiveLap.Lap != null;

				ItemView.MenuItems.Add("-");

			// Graphs
			MenuItem ItemViewGraphs = new MenuItem(ResMgr.GetString("mnuViewGraphs"));
				ItemViewGraphs.Popup += new EventHandler(mnuViewGraphs_OnPopup);
				ItemView.MenuItems.Add(ItemViewGraphs);
				// Each chart-type submenu gets the same kind of placeholder, so it raises its own
				// Popup and builds its items only when opened.
				MenuItem ItemEmptyViewGraphs = new MenuItem(ResMgr.GetString("mnuEmpty"));
					ItemEmptyViewGraphs.Enabled = false;
					ItemViewGraphs.MenuItems.Add(ItemEmptyViewGraphs);
			// Reports
			MenuItem ItemViewReports = new MenuItem(ResMgr.GetString("mnuViewReports"));
				ItemViewReports.Popup += new EventHandler(mnuViewReports_OnPopup);
				ItemView.MenuItems.Add(ItemViewReports);
				MenuItem ItemEmptyViewReports = new MenuItem(ResMgr.GetString("mnuEmpty"));
					ItemEmptyViewReports.Enabled = false;
					ItemViewReports.MenuItems.Add(ItemEmptyViewReports);
			// Histograms
			MenuItem ItemViewHistograms = new MenuItem(ResMgr.GetString("mnuViewHistograms"));
				ItemViewHistograms.Popup += new EventHandler(mnuViewHistograms_OnPopup);
				ItemView.MenuItems.Add(ItemViewHistograms);
				MenuItem ItemEmptyViewHistograms = new MenuItem(ResMgr.GetString("mnuEmpty"));
					ItemEmptyViewHistograms.Enabled = false;
					ItemViewHistograms.MenuItems.Add(ItemEmptyViewHistograms);
			// X-Y Plots
			MenuItem ItemViewXYPlots = new MenuItem(ResMgr.GetString("mnuViewXYPlots"));
				ItemViewXYPlots.Popup += new EventHandler(mnuViewXYPlots_OnPopup);
				ItemView.MenuItems.Add(ItemViewXYPlots);
				MenuItem ItemEmptyViewXYPlots = new MenuItem(ResMgr.GetString("mnuEmpty"));
					ItemEmptyViewXYPlots.Enabled = false;
					ItemViewXYPlots.MenuItems.Add(ItemEmptyViewXYPlots);

			// With no lap data in ActiveLap, the four chart submenus are disabled only if the main
			// form also has no current lap. For example, an ActiveLap whose Lap is null while
			// CurrentLap is set leaves all four enabled. With lap data present, reports,
			// histograms and X-Y plots are set enabled, and Graphs keeps the default enabled state
			// of a new item.
			if(m_activelap == null || m_activelap.Lap == null)
			{
				if(MainForm == null || MainForm.CurrentLap == null)
				{
					ItemViewGraphs.Enabled = false;
					ItemViewReports.Enabled = false;
					ItemViewXYPlots.Enabled = false;
					ItemViewHistograms.Enabled = false;
				}
			}
			else
			{
				ItemViewReports.Enabled = true;
				ItemViewHistograms.Enabled = true;
				ItemViewXYPlots.Enabled = true;
			}
		}
		private void mnuViewZoomIn_OnClick(object sender, EventArgs e)
		{
			ChartTabControl.Instance().ZoomIn();
			// The toolbar's zoom buttons are refreshed after each zoom, because this path, whether
			// from the menu or toolbar index 12, never reruns the View popup that works out the
			// menu's zoom state.
			PodiumToolBar.Instance().UpdateZoomButtons();
		}
		private void mnuViewZoomOut_OnClick(object sender, EventArgs e)
		{
			ChartTabControl.Instance().ZoomOut();
			// Same refresh after zooming out; toolbar index 13 reaches this handler as well.
			PodiumToolBar.Instance().UpdateZoomButtons();
		}
		private void mnuViewLapExplorer_OnClick(object sender, EventArgs e)
		{
			// Toolbar index 4 reaches this handler. Indices 5, 6 and 7 reach the cursor values,
			// notes and circuit map handlers that follow.
			MainForm.ShowLapExplorerTab();
		}
		private void mnuViewCursorValues_OnClick(object sender, EventArgs e)
		{
			MainForm.ShowCursorValuesTab();
		}
		private void mnuViewNotes_OnClick(object sender, EventArgs e)
		{
			MainForm.ShowNotesTab();
		}
		private void mnuViewCircuitMap_OnClick(object sender, EventArgs e)
		{
			MainForm.ShowCircuitMapTab();
		}
		private void mnuViewSelectOutput_OnClick(object sender, EventArgs e)
		{
			// Takes the main form's current output and, when a lap is loaded, refreshes it from
			// what the display shows, so the dialog opens on the on-screen selection.
			SelectedOutput oldOutput = PodiumPlus.Instance().Output;
			if(PodiumPlus.Instance().CurrentLap != null)
				oldOutput.SetFromDisplay();

			// Steering-wheel systems use the SWIS10 dialog; every other data logger type goes to
			// the RCA40 branch.
			if(ProgramSettings.DataLogger == ProgramSettings.SystemType.SteeringWheel)
			{
				SWIS10SelectOutputDialog Dialog = new SWIS10SelectOutputDialog();
				Dialog.Output = oldOutput;
				// Nothing is applied unless the user confirms and the dialog reports a change.
				if(Dialog.ShowDialog() == DialogResult.OK && Dialog.Changed)
				{
					PodiumPlus.Instance().Output = Dialog.Output;
					if(PodiumPlus.Instance().CurrentLap != null)
					{
						Dialog.Output.UpdateDisplay();
					}
					else
					{
						// With no lap loaded, the menu's ActiveLap becomes the main form's current
						// lap before the display is updated, so a first selection brings a lap
						// into view. If ActiveLap is also null, the output is stored but nothing
						// is displayed.
						if(ActiveLap != null)
						{
							PodiumPlus.Instance().CurrentLap = ActiveLap;
							Dialog.Output.UpdateDisplay();
						}
					}

					// Choosing no outputs at all clears both the current and the reference lap on
					// the main form. This runs after the display update above.
					if(Dialog.Output.NothingSelected == true)
					{
						PodiumPlus.Instance().CurrentLap = null;
						PodiumPlus.Instance().ReferenceLap = null;
					}
				}
				
			}
			else	// RCA40
			{
				RCA40SelectOutputDialog Dialog = new RCA40SelectOutputDialog();
				Dialog.Output = oldOutput;
				// The RCA40 path stores the output and redraws only an already loaded lap. It
				// neither loads ActiveLap nor clears any lap.
				if(Dialog.ShowDialog() == DialogResult.OK && Dialog.Changed)
				{
					PodiumPlus.Instance().Output = Dialog.Output;
					if(PodiumPlus.Instance().CurrentLap != null)
					{
						Dialog.Output.UpdateDisplay();
					}
				}
			}
		}

		private void mnuViewGraphs_OnPopup(object sender, EventArgs e)
		{
			MenuItem ItemViewGraphs = (MenuItem)sender;
			// Rebuilt on each opening so the check marks come from ChartTabControl. Time or
			// Distance marks the active X axis, and each channel item is checked when a graph with
			// that Y axis style exists.
			ItemViewGraphs.MenuItems.Clear();

			MenuItem ItemViewGraphsTime = new MenuItem(ResMgr.GetString("mnuViewGraphsTime"));
				ItemViewGraphsTime.Checked = ChartTabControl.Instance().GraphXAxis == GraphTabPage.XAxisStyles.Time;
				ItemViewGraphsTime.Click += new EventHandler(mnuViewGraphsTime_OnClick);
				ItemViewGraphs.MenuItems.Add(ItemViewGraphsTime);

			MenuItem ItemViewGraphsDistance = new MenuItem(ResMgr.GetString("mnuViewGraphsDistance"));
				ItemViewGraphsDistance.Checked = ChartTabControl.Instance().GraphXAxis == GraphTabPage.XAxisStyles.Distance;
				ItemViewGraphsDistance.Click += new EventHandler(mnuViewGraphsDistance_OnClick);
				ItemViewGraphs.MenuItems.Add(ItemViewGraphsDistance);

			ItemViewGraphs.MenuItems.Add("-");

			// Channel captions come from each input type's Name rather than from the resource
			// file.
			MenuItem ItemViewGraphsWheelSpeed = new MenuItem(WheelSpeedInput.Name);
				ItemViewGraphsWheelSpeed.Checked = ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.WheelSpeed);
				ItemViewGraphsWheelSpeed.Click += new EventHandler(mnuViewGraphsWheelSpeed_OnClick);
				ItemViewGraphs.MenuItems.Add(ItemViewGraphsWheelSpeed);

			MenuItem ItemViewGraphsEngineSpeed = new MenuItem(EngineSpeedInput.Name);
				ItemViewGraphsEngineSpeed.Checked = ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.EngineSpeed);
				ItemViewGraphsEngineSpeed.Click += new EventHandler(mnuViewGraphsEngineSpeed_OnClick);
				ItemViewGraphs.MenuItems.Add(ItemViewGraphsEngineSpeed);

			ItemViewGraphs.MenuItems.Add("-");

			// The lateral and longitudinal G, battery, fuel, oil and water channels, with their
			// separator, are listed only for steering-wheel systems.
			if(ProgramSettings.IsSystemSteeringWheel)
			{
				MenuItem ItemViewGraphsLateralG = new MenuItem(LateralGInput.Name);
					ItemViewGraphsLateralG.Checked = ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.LateralG);
					ItemViewGraphsLateralG.Click += new EventHandler(mnuViewGraphsLateralG_OnClick);
					ItemViewGraphs.MenuItems.Add(ItemViewGraphsLateralG);

				MenuItem ItemViewGraphsLongitudinalG = new MenuItem(LongitudinalGInput.Name);
					ItemViewGraphsLongitudinalG.Checked = ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.LongitudinalG);
					ItemViewGraphsLongitudinalG.Click += new EventHandler(mnuViewGraphsLongitudinalG_OnClick);
					ItemViewGraphs.MenuItems.Add(ItemViewGraphsLongitudinalG);

					MenuItem ItemViewGraphsBatteryVoltage = new MenuItem(BatteryVoltageInput.Name);
						ItemViewGraphsBatteryVoltage.Checked = ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.BatteryVoltage);
						ItemViewGraphsBatteryVoltage.Click += new EventHandler(mnuViewGraphsBatteryVoltage_OnClick);
						ItemViewGraphs.MenuItems.Add(ItemViewGraphsBatteryVoltage);

					MenuItem ItemViewGraphsFuelLevel = new MenuItem(FuelLevelInput.Name);
						ItemViewGraphsFuelLevel.Checked = ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.FuelLevel);
						ItemViewGraphsFuelLevel.Click += new EventHandler(mnuViewGraphsFuelLevel_OnClick);
						ItemViewGraphs.MenuItems.Add(ItemViewGraphsFuelLevel);

					MenuItem ItemViewGraphsOilPressure = new MenuItem(OilPressureInput.Name);
						ItemViewGraphsOilPressure.Checked = ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.OilPressure);
						ItemViewGraphsOilPressure.Click += new EventHandler(mnuViewGraphsOilPressure_OnClick);
						ItemViewGraphs.MenuItems.Add(ItemViewGraphsOilPressure);

					MenuItem ItemViewGraphsOilTemperature = new MenuItem(OilTemperatureInput.Name);
						ItemViewGraphsOilTemperature.Checked = ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.OilTemperature);
						ItemViewGraphsOilTemperature.Click += new EventHandler(mnuViewGraphsOilTemperature_OnClick);
						ItemViewGraphs.MenuItems.Add(ItemViewGraphsOilTemperature);

					MenuItem ItemViewGraphsWaterTemperature = new MenuItem(WaterTemperatureInput.Name);
						ItemViewGraphsWaterTemperature.Checked = ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.WaterTemperature);
						ItemViewGraphsWaterTemperature.Click += new EventHandler(mnuViewGraphsWaterTemperature_OnClick);
						ItemViewGraphs.MenuItems.Add(ItemViewGraphsWaterTemperature);

					ItemViewGraphs.MenuItems.Add("-");
			}

			// The two user channels and gear ratio are listed for every system type.
			MenuItem ItemViewGraphsUserChannel1 = new MenuItem(UserChannel1Input.Name);
				ItemViewGraphsUserChannel1.Checked = ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.UserChannel1);
				ItemViewGraphsUserChannel1.Click += new EventHandler(mnuViewGraphsUserChannel1_OnClick);
				ItemViewGraphs.MenuItems.Add(ItemViewGraphsUserChannel1);

				MenuItem ItemViewGraphsUserChannel2 = new MenuItem(UserChannel2Input.Name);
					ItemViewGraphsUserChannel2.Checked = ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.UserChannel2);
					ItemViewGraphsUserChannel2.Click += new EventHandler(mnuViewGraphsUserChannel2_OnClick);
					ItemViewGraphs.MenuItems.Add(ItemViewGraphsUserChannel2);
				ItemViewGraphs.MenuItems.Add("-");
				MenuItem ItemViewGraphsGearRatio = new MenuItem(GearRatioInput.Name);
					ItemViewGraphsGearRatio.Checked = ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.GearRatio);
					ItemViewGraphsGearRatio.Click += new EventHandler(mnuViewGraphsGearRatio_OnClick);
					ItemViewGraphs.MenuItems.Add(ItemViewGraphsGearRatio);
				// Time difference is offered only while the graphs use distance as their X axis,
				// so switching to time removes it from the next opening.
				if(ChartTabControl.Instance().GraphXAxis == GraphTabPage.XAxisStyles.Distance)
				{
					MenuItem ItemViewGraphsTimeDifference = new MenuItem(TimeDifferenceInput.Name);
					ItemViewGraphsTimeDifference.Checked = ChartTabControl.Instance().GraphExists(GraphPanel.YAxisStyles.TimeDifference);
					ItemViewGraphsTimeDifference.Click += new EventHandler(mnuViewGraphsTimeDifference_OnClick);
					ItemViewGraphs.MenuItems.Add(ItemViewGraphsTimeDifference);
				}
		}
		private void mnuViewGraphsTime_OnClick(object sender, EventArgs e)
		{
			// Only sets the axis; the check marks move on the next popup because the menu is
			// rebuilt then.
			ChartTabControl.Instance().GraphXAxis = GraphTabPage.XAxisStyles.Time;
		}
		private void mnuViewGraphsDistance_OnClick(object sender, EventArgs e)
		{
			ChartTabControl.Instance().GraphXAxis = GraphTabPage.XAxisStyles.Distance;
		}
		private void mnuViewGraphsEngineSpeed_OnClick(object sender, EventArgs e)
		{
			// Checked was set at popup time from GraphExists, and the click does not change it.
			// Checked therefore means the graph is shown and the click removes it; unchecked adds
			// it. Every graph toggle below follows this rule with its own Y axis style.
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.EngineSpeed);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.EngineSpeed);
			}
		}
		private void mnuViewGraphsWheelSpeed_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.WheelSpeed);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.WheelSpeed);
			}
		}
		private void mnuViewGraphsLateralG_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.LateralG);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.LateralG);
			}
		}
		private void mnuViewGraphsLongitudinalG_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.LongitudinalG);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.LongitudinalG);
			}
		}
		private void mnuViewGraphsBatteryVoltage_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.BatteryVoltage);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.BatteryVoltage);
			}
		}
		private void mnuViewGraphsFuelLevel_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.FuelLevel);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.FuelLevel);
			}
		}
		private void mnuViewGraphsOilPressure_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.OilPressure);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.OilPressure);
			}
		}
		private void mnuViewGraphsOilTemperature_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.OilTemperature);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.OilTemperature);
			}
		}
		private void mnuViewGraphsWaterTemperature_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.WaterTemperature);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.WaterTemperature);
			}
		}
		private void mnuViewGraphsUserChannel1_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.UserChannel1);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.UserChannel1);
			}
		}
		private void mnuViewGraphsUserChannel2_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.UserChannel2);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.UserChannel2);
			}
		}
		private void mnuViewGraphsGearRatio_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.GearRatio);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.GearRatio);
			}
		}
		private void mnuViewGraphsTimeDifference_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveGraph(GraphPanel.YAxisStyles.TimeDifference);
			}
			else
			{
				ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.TimeDifference);
			}
		}
		private void mnuViewReports_OnPopup(object sender, EventArgs e)
		{
			MenuItem ItemViewSummary = (MenuItem)sender;
			// Sender is the Reports submenu. Each of the four report items is checked when
			// ReportExists finds a tab of that style.
			ItemViewSummary.MenuItems.Clear();

			MenuItem ItemViewMinMax = new MenuItem(ResMgr.GetString("tabMinMaxReport"));
				ItemViewMinMax.Checked = ReportTabControl.Instance().ReportExists(ReportTabPage.ReportStyles.MinMax);
				ItemViewMinMax.Click += new EventHandler(mnuViewReportsMinMax_OnClick);
				ItemViewSummary.MenuItems.Add(ItemViewMinMax);

			MenuItem ItemViewSpeeds = new MenuItem(ResMgr.GetString("tabSpeedReport"));
				ItemViewSpeeds.Checked = ReportTabControl.Instance().ReportExists(ReportTabPage.ReportStyles.Speed);
				ItemViewSpeeds.Click += new EventHandler(mnuViewReportsSpeed_OnClick);
				ItemViewSummary.MenuItems.Add(ItemViewSpeeds);

			MenuItem ItemViewSplits = new MenuItem(ResMgr.GetString("tabSplitReport"));
				ItemViewSplits.Checked = ReportTabControl.Instance().ReportExists(ReportTabPage.ReportStyles.Split);
				ItemViewSplits.Click += new EventHandler(mnuViewReportsSplit_OnClick);
				ItemViewSummary.MenuItems.Add(ItemViewSplits);

			MenuItem ItemViewSummary2 = new MenuItem(ResMgr.GetString("tabSummaryReport"));
				ItemViewSummary2.Checked = ReportTabControl.Instance().ReportExists(ReportTabPage.ReportStyles.Summary);
				ItemViewSummary2.Click += new EventHandler(mnuViewReportsSummary_OnClick);
				ItemViewSummary.MenuItems.Add(ItemViewSummary2);
		}
		private void mnuViewReportsMinMax_OnClick(object sender, EventArgs e)
		{
			// Same checked-means-shown toggle as the graph items, applied to report tabs through
			// ReportTabControl; the summary, speed and split handlers below match it.
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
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
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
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
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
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
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ReportTabControl.Instance().RemoveReport(ReportTabPage.ReportStyles.Summary);
			}
			else
			{
				ReportTabControl.Instance().AddReport(ReportTabPage.ReportStyles.Summary);
			}
		}

		private void mnuViewHistograms_OnPopup(object sender, EventArgs e)
		{
			MenuItem ItemViewHistogram = (MenuItem)sender;
			// Built like the Graphs submenu with the same steering-wheel-only group, but the
			// checks come from HistogramExists and there is no axis choice or time difference
			// item.
			ItemViewHistogram.MenuItems.Clear();

			MenuItem ItemViewHistogramsEngineSpeed = new MenuItem(EngineSpeedInput.Name);
				ItemViewHistogramsEngineSpeed.Checked = ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.EngineSpeed);
				ItemViewHistogramsEngineSpeed.Click += new EventHandler(mnuHistogramsEngineSpeed_OnClick);
				ItemViewHistogram.MenuItems.Add(ItemViewHistogramsEngineSpeed);

			MenuItem ItemViewHistogramsWheelSpeed = new MenuItem(WheelSpeedInput.Name);
				ItemViewHistogramsWheelSpeed.Checked = ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.WheelSpeed);
				ItemViewHistogramsWheelSpeed.Click += new EventHandler(mnuHistogramsWheelSpeed_OnClick);
				ItemViewHistogram.MenuItems.Add(ItemViewHistogramsWheelSpeed);

			ItemViewHistogram.MenuItems.Add("-");

			if(ProgramSettings.IsSystemSteeringWheel)
			{
				MenuItem ItemViewHistogramsLateralG = new MenuItem(LateralGInput.Name);
					ItemViewHistogramsLateralG.Checked = ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.LateralG);
					ItemViewHistogramsLateralG.Click += new EventHandler(mnuHistogramsLateralG_OnClick);
					ItemViewHistogram.MenuItems.Add(ItemViewHistogramsLateralG);

				MenuItem ItemViewHistogramsLongitudinalG = new MenuItem(LongitudinalGInput.Name);
					ItemViewHistogramsLongitudinalG.Checked = ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.LongitudinalG);
					ItemViewHistogramsLongitudinalG.Click += new EventHandler(mnuHistogramsLongitudinalG_OnClick);
					ItemViewHistogram.MenuItems.Add(ItemViewHistogramsLongitudinalG);
					MenuItem ItemViewHistogramsBatteryVoltage = new MenuItem(BatteryVoltageInput.Name);
						ItemViewHistogramsBatteryVoltage.Checked = ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.BatteryVoltage);
						ItemViewHistogramsBatteryVoltage.Click += new EventHandler(mnuHistogramsBatteryVoltage_OnClick);
						ItemViewHistogram.MenuItems.Add(ItemViewHistogramsBatteryVoltage);
					MenuItem ItemViewHistogramsFuelLevel = new MenuItem(FuelLevelInput.Name);
						ItemViewHistogramsFuelLevel.Checked = ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.FuelLevel);
						ItemViewHistogramsFuelLevel.Click += new EventHandler(mnuHistogramsFuelLevel_OnClick);
						ItemViewHistogram.MenuItems.Add(ItemViewHistogramsFuelLevel);
					MenuItem ItemViewHistogramsOilPressure = new MenuItem(OilPressureInput.Name);
						ItemViewHistogramsOilPressure.Checked = ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.OilPressure);
						ItemViewHistogramsOilPressure.Click += new EventHandler(mnuHistogramsOilPressure_OnClick);
						ItemViewHistogram.MenuItems.Add(ItemViewHistogramsOilPressure);
					MenuItem ItemViewHistogramsOilTemperature = new MenuItem(OilTemperatureInput.Name);
						ItemViewHistogramsOilTemperature.Checked = ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.OilTemperature);
						ItemViewHistogramsOilTemperature.Click += new EventHandler(mnuHistogramsOilTemperature_OnClick);
						ItemViewHistogram.MenuItems.Add(ItemViewHistogramsOilTemperature);
					MenuItem ItemViewHistogramsWaterTemperature = new MenuItem(WaterTemperatureInput.Name);
						ItemViewHistogramsWaterTemperature.Checked = ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.WaterTemperature);
						ItemViewHistogramsWaterTemperature.Click += new EventHandler(mnuHistogramsWaterTemperature_OnClick);
						ItemViewHistogram.MenuItems.Add(ItemViewHistogramsWaterTemperature);
					ItemViewHistogram.MenuItems.Add("-");
			}

			MenuItem ItemViewHistogramsUserChannel1 = new MenuItem(UserChannel1Input.Name);
				ItemViewHistogramsUserChannel1.Checked = ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.UserChannel1);
				ItemViewHistogramsUserChannel1.Click += new EventHandler(mnuHistogramsUserChannel1_OnClick);
				ItemViewHistogram.MenuItems.Add(ItemViewHistogramsUserChannel1);
			MenuItem ItemViewHistogramsUserChannel2 = new MenuItem(UserChannel2Input.Name);
				ItemViewHistogramsUserChannel2.Checked = ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.UserChannel2);
				ItemViewHistogramsUserChannel2.Click += new EventHandler(mnuHistogramsUserChannel2_OnClick);
				ItemViewHistogram.MenuItems.Add(ItemViewHistogramsUserChannel2);

			ItemViewHistogram.MenuItems.Add("-");
			MenuItem ItemViewHistogramsGearRatio = new MenuItem(GearRatioInput.Name);
				ItemViewHistogramsGearRatio.Checked = ChartTabControl.Instance().HistogramExists(HistogramPanel.HistogramStyles.GearRatio);
				ItemViewHistogramsGearRatio.Click += new EventHandler(mnuHistogramsGearRatio_OnClick);
				ItemViewHistogram.MenuItems.Add(ItemViewHistogramsGearRatio);
		}
		private void mnuHistogramsEngineSpeed_OnClick(object sender, EventArgs e)
		{
			// Toggle rule as for graphs, acting on histograms through ChartTabControl; each
			// histogram handler below differs only in style.
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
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
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveHistogram(HistogramPanel.HistogramStyles.WheelSpeed);
			}
			else
			{
				ChartTabControl.Instance().AddHistogram(HistogramPanel.HistogramStyles.WheelSpeed);
			}
		}
		private void mnuHistogramsLateralG_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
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
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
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
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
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
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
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
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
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
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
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
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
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
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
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
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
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
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveHistogram(HistogramPanel.HistogramStyles.GearRatio);
			}
			else
			{
				ChartTabControl.Instance().AddHistogram(HistogramPanel.HistogramStyles.GearRatio);
			}
		}

		private void mnuViewXYPlots_OnPopup(object sender, EventArgs e)
		{
			MenuItem ItemViewXYPlots = (MenuItem)sender;
			// Sender is the X-Y Plots submenu, rebuilt on each opening.
			ItemViewXYPlots.MenuItems.Clear();

			// Captions join two input names with " v ". The lateral-against-longitudinal plot is
			// listed only for steering-wheel systems.
			MenuItem ItemViewXYPlotsSpeedRPM = new MenuItem(WheelSpeedInput.Name + " v " + EngineSpeedInput.Name);
				ItemViewXYPlotsSpeedRPM.Checked = ChartTabControl.Instance().XYPlotExists(XYPlotPanel.XYPlotStyles.SpeedRPM);
				ItemViewXYPlotsSpeedRPM.Click += new EventHandler(mnuViewXYPlotsSpeedRPM_OnClick);
				ItemViewXYPlots.MenuItems.Add(ItemViewXYPlotsSpeedRPM);
			MenuItem ItemViewXYPlotsUser1User2 = new MenuItem(UserChannel1Input.Name + " v " + UserChannel2Input.Name);
				ItemViewXYPlotsUser1User2.Checked = ChartTabControl.Instance().XYPlotExists(XYPlotPanel.XYPlotStyles.User1User2);
				ItemViewXYPlotsUser1User2.Click += new EventHandler(mnuViewXYPlotsUser1User2_OnClick);
				ItemViewXYPlots.MenuItems.Add(ItemViewXYPlotsUser1User2);

			if(ProgramSettings.IsSystemSteeringWheel)
			{
				MenuItem ItemViewXYPlotsLatGLongG = new MenuItem(LateralGInput.Name + " v " + LongitudinalGInput.Name);
				ItemViewXYPlotsLatGLongG.Checked = ChartTabControl.Instance().XYPlotExists(XYPlotPanel.XYPlotStyles.LatGLongG);
				ItemViewXYPlotsLatGLongG.Click += new EventHandler(mnuViewXYPlotsLatGLongG_OnClick);
				ItemViewXYPlots.MenuItems.Add(ItemViewXYPlotsLatGLongG);
			}
		}
		private void mnuViewXYPlotsSpeedRPM_OnClick(object sender, EventArgs e)
		{
			// Same checked-means-shown toggle, acting on X-Y plots; the other two plot handlers
			// follow it.
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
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
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveXYPlot(XYPlotPanel.XYPlotStyles.User1User2);
			}
			else
			{
				ChartTabControl.Instance().AddXYPlot(XYPlotPanel.XYPlotStyles.User1User2);
			}
		}
		private void mnuViewXYPlotsLatGLongG_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if(item.Checked == true)
			{
				ChartTabControl.Instance().RemoveXYPlot(XYPlotPanel.XYPlotStyles.LatGLongG);
			}
			else
			{
				ChartTabControl.Instance().AddXYPlot(XYPlotPanel.XYPlotStyles.LatGLongG);
			}
		}
		private void mnuMap_OnPopup(object sender, EventArgs e)
		{
			MenuItem ItemMap = (MenuItem)sender;
			// Sender is the Map item, rebuilt on each opening because map availability changes as
			// laps and maps come and go.
			ItemMap.MenuItems.Clear();

			MenuItem ItemMapNew = new MenuItem(ResMgr.GetString("mnuMapNew"));
				ItemMapNew.Click += new EventHandler(mnuMapNew_OnClick);
				ItemMap.MenuItems.Add(ItemMapNew);

			ItemMap.MenuItems.Add("-");

			MenuItem ItemMapShowSegments = new MenuItem(ResMgr.GetString("mnuMapShowSegments"));
				ItemMapShowSegments.Click += new EventHandler(mnuMapShowSegments_OnClick);
				ItemMap.MenuItems.Add(ItemMapShowSegments);
			MenuItem ItemMapEditSegments = new MenuItem(ResMgr.GetString("mnuMapEditSegments"));
				ItemMapEditSegments.Click += new EventHandler(mnuMapEditSegments_OnClick);
				ItemMap.MenuItems.Add(ItemMapEditSegments);

			ItemMap.MenuItems.Add("-");

			MenuItem ItemMapRotate = new MenuItem(ResMgr.GetString("mnuMapRotate"));
				ItemMapRotate.Click += new EventHandler(mnuMapRotate_OnClick);
				ItemMap.MenuItems.Add(ItemMapRotate);

			// Without an ActiveLap every map item is disabled. With one, New needs lap data, while
			// segments and rotation need an existing map. For example, a lap with data but no map
			// enables only New.
			if(this.ActiveLap == null)
			{
				ItemMapNew.Enabled = false;
				ItemMapShowSegments.Enabled = false;
				ItemMapEditSegments.Enabled = false;
				ItemMapRotate.Enabled = false;
			}
			else
			{
				if(ActiveLap.Lap == null)
				{
					ItemMapNew.Enabled = false;
				}
				if(CircuitMapTabPage.Instance().HasMap == false)
				{
					ItemMapEditSegments.Enabled = false;
					ItemMapShowSegments.Enabled = false;
					ItemMapRotate.Enabled = false;
				}
				else
				{
					// The Show Segments check mark is set only when a map exists, read from the
					// circuit map page.
					ItemMapShowSegments.Checked = CircuitMapTabPage.Instance().ShowSegments;
				}
			}
		}
		private void mnuMapNew_OnClick(object sender, EventArgs e)
		{
			// Whether a map existed is read before the dialog runs. After OK, the main form is
			// told that segments changed when a map was already there, and that the layout changed
			// when this created the first map.
			bool ShouldUpdate = CircuitMapTabPage.Instance().HasMap;
			CircuitMapDialog Dialog = new CircuitMapDialog();

			// The dialog is seeded from the main form's ActiveLap.
			Dialog.SourceLap = MainForm.ActiveLap;
			if(Dialog.ShowDialog() == DialogResult.OK)
			{
				if(ShouldUpdate == true)
				{
					MainForm.MapSegmentsChanged();
				}
				else
				{
					MainForm.MapLayoutChanged();
				}
			}
		}
		private void mnuMapShowSegments_OnClick(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			// Switches segment display on the circuit map page and the charts together, keyed off
			// the check mark set at popup time. The main form is then told the map layout changed,
			// whichever way it went.
			if(item.Checked == true)
			{
				CircuitMapTabPage.Instance().ShowSegments = false;
				ChartTabControl.Instance().ShowSegments = false;
			}
			else
			{
				CircuitMapTabPage.Instance().ShowSegments = true;
				ChartTabControl.Instance().ShowSegments = true;
			}
			MainForm.MapLayoutChanged();
		}
		private void mnuMapEditSegments_OnClick(object sender, EventArgs e)
		{
			// Edits the segments of the circuit of this menu's ActiveLap. The popup enables the
			// item only when ActiveLap is set and a map exists, and on OK the main form is told
			// segments changed.
			EditSegmentsDialog Dialog = new EditSegmentsDialog();
			Dialog.Circuit = ActiveLap.Circuit;
				if(Dialog.ShowDialog() == DialogResult.OK)
				{
					MainForm.MapSegmentsChanged();
				}
		}
		
		private void mnuMapRotate_OnClick(object sender, EventArgs e)
		{
			// The circuit map page performs the whole rotation; the main form is not notified
			// here.
			CircuitMapTabPage.Instance().RotateMap();
		}

		private void mnuSetup_OnPopup(object sender, EventArgs e)
		{
			MenuItem ItemSetup = (MenuItem)sender;
			// Sender is the Setup item; its placeholder or earlier items are cleared before
			// rebuilding.
			ItemSetup.MenuItems.Clear();

			MenuItem ItemSetupDataLogger = new MenuItem(ResMgr.GetString("mnuSetupDataLogger"));
				ItemSetupDataLogger.Click += new EventHandler(mnuSetupDataLogger_OnClick);
				ItemSetup.MenuItems.Add(ItemSetupDataLogger);
			MenuItem ItemSetupShowSetupForSessions = new MenuItem(ResMgr.GetString("mnuShowSetupForSession"));
				ItemSetupShowSetupForSessions.Click += new EventHandler(mnuSetupShowSetupForSession_OnClick);
				ItemSetup.MenuItems.Add(ItemSetupShowSetupForSessions);
		
			ItemSetup.MenuItems.Add("-");

			MenuItem ItemSetupUploadHexFile = new MenuItem(ResMgr.GetString("mnuSetupUploadHexFile"));
				ItemSetupUploadHexFile.Click += new EventHandler(mnuUploadHexFile_OnClick);
				ItemSetup.MenuItems.Add(ItemSetupUploadHexFile);
				
				ItemSetup.MenuItems.Add("-");

			MenuItem ItemSetupChannels = new MenuItem(ResMgr.GetString("mnuSetupChannels"));
				ItemSetupChannels.Click += new EventHandler(mnuSetupChannels_OnClick);
				ItemSetup.MenuItems.Add(ItemSetupChannels);
			MenuItem ItemSetupSerialPort = new MenuItem(ResMgr.GetString("mnuSetupSerialPort"));
				ItemSetupSerialPort.Click += new EventHandler(mnuSetupSerialPort_OnClick);
				ItemSetup.MenuItems.Add(ItemSetupSerialPort);

				ItemSetup.MenuItems.Add("-");

			MenuItem ItemSetupGraphColours = new MenuItem(ResMgr.GetString("mnuSetupGraphColours"));
				ItemSetupGraphColours.Popup += new EventHandler(mnuSetupGraphColours_OnPopup);
				ItemSetup.MenuItems.Add(ItemSetupGraphColours);
				// Placeholders give the two colour submenus their own Popup, where their real
				// items are built.
				MenuItem ItemEmptySetupGraphColours = new MenuItem(ResMgr.GetString("mnuEmpty"));
					ItemEmptySetupGraphColours.Enabled = false;
					ItemSetupGraphColours.MenuItems.Add(ItemEmptySetupGraphColours);
			MenuItem ItemSetupMapColours = new MenuItem(ResMgr.GetString("mnuSetupMapColours"));
				ItemSetupMapColours.Popup += new EventHandler(mnuSetupMapColours_OnPopup);
				ItemSetup.MenuItems.Add(ItemSetupMapColours);
				MenuItem ItemEmptySetupMapColours = new MenuItem(ResMgr.GetString("mnuEmpty"));
					ItemEmptySetupMapColours.Enabled = false;
					ItemSetupMapColours.MenuItems.Add(ItemEmptySetupMapColours);

			// Showing a session's setup needs an ActiveLap with a non-empty Session. Every other
			// item in this menu stays enabled.
			if(ActiveLap == null || ActiveLap.Session == "")
			{
				ItemSetupShowSetupForSessions.Enabled = false;
			}
		}
		private void mnuSetupDataLogger_OnClick(object sender, EventArgs e)
		{
			// Runs two dialogs in sequence. A transfer dialog reads the logger's parameters
			// without a progress bar, and only if it returns OK is the matching setup dialog
			// opened on the parameters it read.
			if(SelriNia.Podium.ProgramSettings.IsSystemLapTimer)
			{
				RCA40DataTransferDialog ReadParameters = new RCA40DataTransferDialog();
					ReadParameters.Action = RCA40DataTransferDialog.DataTransfer.ReadParameters;
					ReadParameters.ShowProgressBar = false;
					if(ReadParameters.ShowDialog() == DialogResult.OK)
					{
						SetupRCA40Dialog EditParameters = new SetupRCA40Dialog();
							EditParameters.Parameters = ReadParameters.Parameters;
							EditParameters.ShowDialog();
					}
			}
			else
			{
				SWIS10DataTransferDialog ReadParameters = new SWIS10DataTransferDialog();
					ReadParameters.Action = SWIS10DataTransferDialog.DataTransfer.ReadParameters;
					ReadParameters.ShowProgressBar = false;
					if(ReadParameters.ShowDialog() == DialogResult.OK)
					{
						SetupSWIS10Dialog EditParameters = new SetupSWIS10Dialog();
							// The SWIS10 setup dialog also receives the serial number read by the
							// transfer; the RCA40 one receives parameters only.
							EditParameters.SerialNumber = ReadParameters.SerialNumber;
							EditParameters.Parameters = ReadParameters.Parameters;
							EditParameters.ShowDialog();
					}
			}
		}
		private void mnuSetupShowSetupForSession_OnClick(object sender, EventArgs e)
		{
			// Reads the stored session file for ActiveLap's session and shows its saved parameter
			// frame in the setup dialog for the current system type. StopUpdates is called before
			// ShowDialog, and the dialog's result is not used.
			SessionFile Session = new SessionFile(ActiveLap.Session);
			Session.Read();
			if(ProgramSettings.IsSystemSteeringWheel)
			{
				SetupSWIS10Dialog EditParameters = new SetupSWIS10Dialog();
				EditParameters.Parameters = Session.ParameterFrame;
				EditParameters.Title = "Setup for session " + Session.Name;
				EditParameters.StopUpdates();
				EditParameters.ShowDialog();
			}
			else
			{
				SetupRCA40Dialog EditParameters = new SetupRCA40Dialog();
				// The RCA40 dialog takes the frame wrapped in an RCA40ParameterFrame, while the
				// SWIS10 dialog takes it directly.
				EditParameters.Parameters = new RCA40ParameterFrame(Session.ParameterFrame);
				EditParameters.Title = "Setup for session " + Session.Name;
				EditParameters.StopUpdates();
				EditParameters.ShowDialog();
			}
		}
		private void mnuUploadHexFile_OnClick(object sender, EventArgs e)
		{
			OpenFileDialog OpenHexDialog = new OpenFileDialog();
			OpenHexDialog.Filter = "Garralix Hex Files (*.hex)|*.hex";
			if(OpenHexDialog.ShowDialog() == DialogResult.OK)
			{
				// Whatever the configured system type, the chosen hex file is sent through the
				// SWIS10 transfer dialog with the WriteHexFile action.
				SWIS10DataTransferDialog Downloader = new SWIS10DataTransferDialog();
				Downloader.Action = SWIS10DataTransferDialog.DataTransfer.WriteHexFile;
				Downloader.HexFile = new IntelHex32File(OpenHexDialog.FileName);
				Downloader.ShowDialog();
			}
		}
		private void mnuSetupChannels_OnClick(object sender, EventArgs e)
		{
			SetupChannelsDialog Dialog = new SetupChannelsDialog();
			if(Dialog.ShowDialog() == DialogResult.OK)
			{
				// Only an OK result notifies the main form that settings changed.
				MainForm.SettingsChanged();
			}
		}
		private void mnuSetupSerialPort_OnClick(object sender, EventArgs e)
		{
			SetupSerialPortDialog Dialog = new SetupSerialPortDialog();
			// The dialog's result is not inspected, so nothing else is notified from here.
			Dialog.ShowDialog();
		}

		private void mnuSetupGraphColours_OnPopup(object sender, EventArgs e)
		{
			MenuItem ItemSetupGraphColours = (MenuItem)sender;
			// Rebuilt on each opening with one item for the current lap colour and one for the
			// reference lap colour.
			ItemSetupGraphColours.MenuItems.Clear();

			MenuItem ItemSetupGraphColoursCurrent = new MenuItem(ResMgr.GetString("mnuSetupGraphColoursCurrent"));
				ItemSetupGraphColoursCurrent.Click += new EventHandler(mnuSetupGraphColoursCurrent_OnClick);
				ItemSetupGraphColours.MenuItems.Add(ItemSetupGraphColoursCurrent);

			MenuItem ItemSetupGraphColoursReference = new MenuItem(ResMgr.GetString("mnuSetupGraphColoursReference"));
				ItemSetupGraphColoursReference.Click += new EventHandler(mnuSetupGraphColoursReference_OnClick);
				ItemSetupGraphColours.MenuItems.Add(ItemSetupGraphColoursReference);
		}
		private void mnuSetupGraphColoursCurrent_OnClick(object sender, EventArgs e)
		{
			// The colour dialog starts at the stored current-lap colour and offers solid colours
			// only. Only on OK is the new colour saved to DisplaySettings and the main form
			// notified through GraphColoursChanged.
			ColorDialog Dialog = new ColorDialog();
			Dialog.SolidColorOnly = true;
			Dialog.Color = DisplaySettings.CurrentLapColour;

			if(Dialog.ShowDialog() == DialogResult.OK)
			{
				DisplaySettings.CurrentLapColour = Dialog.Color;
				MainForm.GraphColoursChanged();
			}
		}
		private void mnuSetupGraphColoursReference_OnClick(object sender, EventArgs e)
		{
			// Same steps for the reference lap colour, with the same GraphColoursChanged
			// notification.
			ColorDialog Dialog = new ColorDialog();
			Dialog.SolidColorOnly = true;
			Dialog.Color = DisplaySettings.ReferenceLapColour;

			if(Dialog.ShowDialog() == DialogResult.OK)
			{
				DisplaySettings.ReferenceLapColour = Dialog.Color;
				MainForm.GraphColoursChanged();
			}
		}
		private void mnuSetupMapColours_OnPopup(object sender, EventArgs e)
		{
			MenuItem ItemSetupMapColours = (MenuItem)sender;
			// Rebuilt on each opening with the track and segment colour items.
			ItemSetupMapColours.MenuItems.Clear();

			MenuItem ItemSetupMapColoursTrack = new MenuItem(ResMgr.GetString("mnuSetupMapColoursTrack"));
				ItemSetupMapColoursTrack.Click += new EventHandler(mnuSetupMapColoursTrack_OnClick);
				ItemSetupMapColours.MenuItems.Add(ItemSetupMapColoursTrack);

			MenuItem ItemSetupMapColoursSegment = new MenuItem(ResMgr.GetString("mnuSetupMapColoursSegment"));
				ItemSetupMapColoursSegment.Click += new EventHandler(mnuSetupMapColoursSegment_OnClick);
				ItemSetupMapColours.MenuItems.Add(ItemSetupMapColoursSegment);
		}
		private void mnuSetupMapColoursTrack_OnClick(object sender, EventArgs e)
		{
			// Same colour-dialog steps for the circuit map track colour, notifying through
			// MapColoursChanged.
			ColorDialog Dialog = new ColorDialog();
			Dialog.SolidColorOnly = true;
			Dialog.Color = DisplaySettings.CircuitMapTrackColour;

			if(Dialog.ShowDialog() == DialogResult.OK)
			{
				DisplaySettings.CircuitMapTrackColour = Dialog.Color;
				MainForm.MapColoursChanged();
			}
		}
		private void mnuSetupMapColoursSegment_OnClick(object sender, EventArgs e)
		{
			// Same steps for the segment colour, also notifying through MapColoursChanged.
			ColorDialog Dialog = new ColorDialog();
			Dialog.SolidColorOnly = true;
			Dialog.Color = DisplaySettings.CircuitMapSegmentColour;

			if(Dialog.ShowDialog() == DialogResult.OK)
			{
				DisplaySettings.CircuitMapSegmentColour = Dialog.Color;
				MainForm.MapColoursChanged();
			}
		}

		private void mnuHelpHelp_OnClick(object sender, EventArgs e)
		{
			// The help file is chosen by system type and looked for in the working directory:
			// steering-wheel systems get the SWIS10 file, all others the RCA40 file. The main form
			// is passed as the parent of the help window.
			if(ProgramSettings.IsSystemSteeringWheel)
			{
				Help.ShowHelp(MainForm, ProgramSettings.WorkingDirectory + "\\PodiumPlusSWIS10.chm");
			}
			else
			{
                Help.ShowHelp(MainForm, ProgramSettings.WorkingDirectory + "\\PodiumPlusRCA40.chm");
			}
		}
		private void mnuHelpAbout_OnClick(object sender, EventArgs e)
		{
			// Shown modally; its result is not used.
			HelpAboutDialog about = new HelpAboutDialog();
			about.ShowDialog();
		}
		private void mnuHelpLicences_OnClick(object sender, EventArgs e )
		{
			LicenceDetailsDialog ld = new LicenceDetailsDialog();
			// The title is the localized program name followed by " Licences", and the dialog
			// lists details for the Podium product.
			ld.Title = ResMgr.GetString("ProgramName")+ " Licences";
			ld.Product = Licence.Products.Podium;
			ld.ShowDialog();
		}

		/// <summary>
		/// Holds the last menu built by the constructor. Being static, it is shared across the
		/// program and read through Instance().
		/// </summary>
		private static PodiumMainMenu m_instance = null;
	}
}
