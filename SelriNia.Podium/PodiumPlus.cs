/*
 * Builds the main analysis window and acts as the hub that keeps its parts in step. The
 * constructor lays out four docked areas (chart and optional reports on the left, map or notes and
 * lap data on the right) separated by splitters, then adds the toolbar, status bar and tab pages,
 * and may ask for a data logger type before the window first appears. The active, current and
 * reference lap properties, together with the change notification methods, pass each new lap or
 * setting to every widget that shows it. The splitter handlers track panel sizes as fractions of
 * the client area, which resizing reapplies and closing can save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Security.Cryptography;
using System.Reflection;

namespace SelriNia.Podium {
	/// <summary>
	/// PodiumPlus - A graphical analysis application for viewing lap times, data sample
	/// values and motor racing circuit maps.		
	/// </summary>
	public class PodiumPlus : Form {
	
		#region Program Startup
		/// <summary>
		/// Entry point: runs the single main window, and any exception escaping the message loop is
		/// shown with its stack trace as the text and its message as the caption, after which the
		/// program ends.
		/// </summary>
		[STAThread]
		public static void Main() {
			try {
				System.Windows.Forms.Application.Run(new PodiumPlus());
			}
			catch(Exception ex) {
				MessageBox.Show(ex.StackTrace, ex.Message);				
			}
		}
		#endregion Program Startup
		
		#region Constructor
		public PodiumPlus() {
			// Sets the static instance first so that other code reaching Instance() while the
			// window is being built gets this form rather than null.
			m_instance = this;
			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings",typeof(PodiumPlus).Assembly);
			
			this.Text = ResMgr.GetString("ProgramName");
			
			/*
			 *	Set up the form's properties 
			 */
			this.Font = new Font("Tahoma",(float)8.0);
			this.Icon = new Icon(typeof(PodiumPlus),"selrinia.ico");
			// Layout stays suspended until every docked control and tab page has been added, so
			// docking is worked out once at ResumeLayout.
			this.SuspendLayout();
					
			/*
			 *	Set up the menu bar
			 */
			this.Menu = new PodiumMainMenu();
		
			/*
			 *	Set up the left and right halves
			 */
			pnlLeft = new Panel();
			// Docking is applied starting from the control added last, so this fill panel, added
			// first, takes whatever the right-docked splitter and panel added after it leave.
			pnlLeft.Parent = this;
			pnlLeft.Dock = DockStyle.Fill;		

			Splitter spl0 = new Splitter();
			spl0.Parent = this;
			spl0.Dock = DockStyle.Right;
			// Neither the right panel nor the left area can be dragged below 150 pixels.
			spl0.MinSize = 150;
			spl0.MinExtra = 150;
			// Only the left-right splitter reports on Moved, after the drag ends; the two vertical
			// splitters report on Moving.
			spl0.SplitterMoved += new SplitterEventHandler(splLeftRight_OnMoved);

			pnlRight = new Panel();
			pnlRight.Parent = this;
			pnlRight.Dock = DockStyle.Right;
		
			/*
			 *	Set up the panels and tab controls for the chart (top left)
			 */
			pnlChart = new Panel();
			pnlChart.Parent = pnlLeft;
			pnlChart.Dock = DockStyle.Fill;
			pnlChart.Resize += new EventHandler(PanelOnResize);
		
			tabChart = new ChartTabControl();
			tabChart.Parent = pnlChart;
			tabChart.Dock = DockStyle.Fill;
			tabChart.Alignment = TabAlignment.Top;
			tabChart.GotFocus += new EventHandler(tabChart_OnGotFocus);

			/*
			 *	Set up the splitter between the chart and reports
			 */	
			splChartReport = new Splitter();
			splChartReport.Parent = pnlLeft;
			splChartReport.Dock = DockStyle.Bottom;
			splChartReport.MinSize = 100;
			splChartReport.MinExtra = 100;
			splChartReport.SplitterMoving += new SplitterEventHandler(splChartReport_OnMoving);

			/*
			 *	Set up the panels and tab controls for the report (bottom left)
			 */
			pnlReport = new Panel();
			pnlReport.Parent = pnlLeft;
			pnlReport.Dock = DockStyle.Bottom;
			pnlReport.Resize += new EventHandler(PanelOnResize);
			
			tabReport = new ReportTabControl();
			tabReport.Parent = pnlReport;
			tabReport.Dock = DockStyle.Fill;
			tabReport.Alignment = TabAlignment.Bottom;
			tabReport.GotFocus += new EventHandler(tabReport_OnGotFocus);
			
			// The reports area starts hidden and its splitter disabled; ShowReportsTab brings both
			// back.
			HideReportsTab();
					
			/* 
			 *	Set up the Map tab pages panel (top right)
			 */
			pnlMap = new Panel();
			pnlMap.Parent = pnlRight;
			pnlMap.Dock = DockStyle.Fill;	
			pnlMap.Resize += new EventHandler(PanelOnResize);
			
			tabMap = new TabControl();
			tabMap.Parent = pnlMap;
			tabMap.Dock = DockStyle.Fill;
			tabMap.Alignment = TabAlignment.Bottom;
			tabMap.SelectedIndexChanged += new EventHandler(tabMap_OnSelectedIndexChanged);

			Bitmap bmpMapTabImages = new Bitmap(this.GetType(),"maptabicons.bmp");
			ImageList ilstMapTabs = new ImageList();
			// AddStrip cuts the strip into images of the list's image size, so the bitmap's icon
			// order must follow the MapTabPages enum, which the loop below uses as ImageIndex.
			ilstMapTabs.Images.AddStrip(bmpMapTabImages);
			ilstMapTabs.TransparentColor = Color.Magenta;
			tabMap.ImageList = ilstMapTabs;

			/*
			 *	Set up the splitter between the map and data
			 */	
			Splitter spl1 = new Splitter();
			spl1.Parent = pnlRight;
			spl1.Dock = DockStyle.Top;
			spl1.MinSize = 150;
			spl1.MinExtra = 150;
			spl1.SplitterMoving += new SplitterEventHandler(splMapData_OnMoving);

			/* 
			 *	Set up the data tab pages panel (bottom right)
			 */
			pnlData = new Panel();
			pnlData.Parent = pnlRight;
			pnlData.Dock = DockStyle.Top;	
			pnlData.Resize += new EventHandler(PanelOnResize);
		
			tabData = new TabControl();
			tabData.Parent = pnlData;
			tabData.Dock = DockStyle.Fill;	
			tabData.Alignment = TabAlignment.Bottom;
			tabData.SelectedIndexChanged += new EventHandler(tabData_OnSelectedIndexChanged);
		
			Bitmap bmpDataTabImages = new Bitmap(this.GetType(),"datatabicons.bmp");
			ImageList ilstDataTabs = new ImageList();
			ilstDataTabs.Images.AddStrip(bmpDataTabImages);
			ilstDataTabs.TransparentColor = Color.Magenta;
			tabData.ImageList = ilstDataTabs;


			/*
			 *	Set up the toolbar
			 */
			tooToolBar = new PodiumToolBar();
			tooToolBar.Parent = this;
											
			/*
			 *	Set up the status bar
			 */
			stbStatusBar = new PodiumStatusBar();
			stbStatusBar.Parent = this;
			
			/* 
			 *	Select the proportions of the panels so that we can see
			 *	all of the map.
			 */
			fHProportion = DisplaySettings.HorizontalProportion;
			fLeftVProportion = DisplaySettings.LeftVerticalProportion;
			fRightVProportion = DisplaySettings.RightVerticalProportion;
			
			/* 
			 * 	Set the window to the full size of the screen...
			 */
			Rectangle workArea = Screen.GetWorkingArea(this);
			// Sizes the window to the working area of its screen, which excludes the taskbar, and
			// places it at the top-left corner.
			this.Height = workArea.Height;
			this.Width = workArea.Width;
			this.Top = 0;
			this.Left = 0;
			
			// Need to do this after the main window dimensions have been sorted.
			pnlRight.Width = (int) (fHProportion * ClientSize.Width);
			
			/*
			 * 	Add the tab pages
			 */
			int iLoopCount;

			// Each pass adds one page whose position in tabData and ImageIndex both equal the enum
			// value, which ShowLapExplorerTab and ShowCursorValuesTab rely on; Last only bounds
			// the loop.
			for (iLoopCount = (int) DataTabPages.LapExplorer; iLoopCount < (int) DataTabPages.Last; iLoopCount++) {
				switch (iLoopCount) {
					case (int) DataTabPages.LapExplorer:
						LapExplorerTabPage lap = new LapExplorerTabPage();
						lap.Parent = tabData;
						lap.ImageIndex = iLoopCount;
						break;
					case (int) DataTabPages.CursorValues:
						CursorValuesTabPage cursor = new CursorValuesTabPage();
						cursor.Parent = tabData;
						cursor.ImageIndex = iLoopCount;
						break;
				}
			}
			
			// Same pattern for the map tabs: Notes is page 0 and CircuitMap page 1, the indexes
			// used by the map selection code further down.
			for (iLoopCount = (int) MapTabPages.Notes; iLoopCount < (int) MapTabPages.Last; iLoopCount++) {
				switch (iLoopCount) {
					case (int) MapTabPages.Notes:
						NotesTabPage note = new NotesTabPage();
						note.Parent = tabMap;
						note.ImageIndex = iLoopCount;
						break;
					case (int) MapTabPages.CircuitMap:
						CircuitMapTabPage map = new CircuitMapTabPage();
						map.Parent = tabMap;
						map.ImageIndex = iLoopCount;
						break;
				}
			}
						
			this.ResumeLayout();

			/* 
			 * Print Manager
			 */
			m_printmgr = new PrintManager();

			/*
			 * Event handling for activate, deactivate and closing.
			 */
			this.Activated += new EventHandler(Podium_OnActivate);
			this.Deactivate += new EventHandler(Podium_OnDeactivate);
			this.Closed += new EventHandler(Podium_OnClosed);
			
			/*
			 * Set default system type if none is defined
			 */
			if ( ! ProgramSettings.IsSystemTypeDefined ) {
				// When no system type is stored, LapTimer is set first so that cancelling the
				// dialog still leaves a defined type; the dialog appears before the window does.
				ProgramSettings.DataLogger = ProgramSettings.SystemType.LapTimer;
				SelectDataLoggerDialog sysdlg = new SelectDataLoggerDialog();
				if ( sysdlg.ShowDialog() == DialogResult.OK ) {
					ProgramSettings.DataLogger = sysdlg.DataLogger;
				}
			}
		}
		#endregion Constructor
	  
		#region Instance Accessor
		/// <summary>
		/// Returns the one window set by the constructor, or null if none has been built yet.
		/// </summary>
		public static PodiumPlus Instance() {
			return m_instance;
		}
		#endregion Instance Accessor

		#region Top Left Panel Methods
		public void ShowReportsTab() {
			// Height comes from the stored display setting, not the live splitter fraction; for
			// example a 0.6 setting on an 800-pixel client gives the report 800 × 0.4 = 320
			// pixels.
			pnlReport.Height = (int)(ClientSize.Height * (1-DisplaySettings.LeftVerticalProportion));
			pnlReport.Visible = true;
			splChartReport.Enabled = true;
		}
		
		public void HideReportsTab() {
			pnlReport.Visible = false;
			splChartReport.Enabled = false;
		}
		#endregion Top Left Panel Methods
		
		#region Bottom Right Panel Methods
		public void ShowLapExplorerTab() {
			int TabPage = (int) DataTabPages.LapExplorer; 
			// Works because tab page index equals the DataTabPages value, as set up in the
			// constructor.
			tabData.SelectedIndex = TabPage;
			tabData.TabPages[TabPage].Focus();
		}
		 
		public void ShowCursorValuesTab() {
			int TabPage = (int) DataTabPages.CursorValues;
			tabData.SelectedIndex = TabPage; 
			tabData.TabPages[TabPage].Focus();
		}
		#endregion Bottom Right Panel Methods
		
		
		#region Top Right Panel Methods
		public void ShowCircuitMapTab() {
			int TabPage = (int) MapTabPages.CircuitMap;
			tabMap.SelectedIndex = TabPage; 
			tabMap.TabPages[TabPage].Focus();	
		}
		
		public void ShowNotesTab() {
			int TabPage = (int) MapTabPages.Notes;
			tabMap.SelectedIndex = TabPage; 
			tabMap.TabPages[TabPage].Focus();
		}
		#endregion Top Right Panel Methods




		/// <summary>
		/// Copies the active lap into the current lap only when both the specification and its Lap
		/// exist, so an empty selection leaves the current lap and every widget fed by it
		/// unchanged.
		/// </summary>
		public void UpdateCurrentLap() {
			// Replaces the current lap with the active lap
			// If the active lap is not undefined..
			if (ActiveLap != null && ActiveLap.Lap != null) {
				CurrentLap = ActiveLap;
			}
		}
		
		#region Active, Current and Reference Lap Properties
		
		private LapSpecification m_activelap;
		
		/// <summary>
		/// Setting the active lap updates only the menu and toolbar; the rest of the window changes
		/// only when UpdateCurrentLap copies it into CurrentLap.
		/// </summary>
		public LapSpecification ActiveLap {
			set {
				m_activelap = value;
				PodiumMainMenu.Instance().ActiveLap = m_activelap;
				tooToolBar.ActiveLap = m_activelap;
			}
			get {
				return m_activelap;
			}
		}
		
		private LapSpecification m_currentlap;
		
		public LapSpecification CurrentLap {
			set {
				m_currentlap = value;
				// The title is reset to the bare program name before the circuit is appended, so
				// repeated assignments give "name - circuit" and not a growing chain; a null lap
				// leaves just the name.
				this.Text = ResMgr.GetString("ProgramName");
				if (m_currentlap != null) {
					string path = this.Text + " - " + m_currentlap.Circuit;
					this.Text = path;
				}
				
				stbStatusBar.CurrentLap = m_currentlap;
				tabChart.CurrentLap = m_currentlap;
				tabReport.CurrentLap = m_currentlap;
				LapExplorer.CurrentLap = m_currentlap;
				CircuitMap.CurrentLap = m_currentlap;
				m_printmgr.CurrentLap = m_currentlap;
				
				// After every lap change the map area shows the circuit map if one is loaded,
				// otherwise the notes page.
				if (CircuitMap.HasMap) {
					tabMap.SelectedIndex = (int) MapTabPages.CircuitMap;
				} else {
					tabMap.SelectedIndex = (int) MapTabPages.Notes;
				}
			}
			get {
				return m_currentlap;
			}
		}
		
		private LapSpecification m_referencelap;
		
		/// <summary>
		/// Unlike CurrentLap, the reference lap goes only to the status bar, chart, report tabs and
		/// print manager, and leaves the title and map tab alone.
		/// </summary>
		public LapSpecification ReferenceLap {
			set {
				m_referencelap = value;
				stbStatusBar.ReferenceLap = m_referencelap;
				tabChart.ReferenceLap = m_referencelap;
				tabReport.ReferenceLap = m_referencelap;
				m_printmgr.ReferenceLap = m_referencelap;
			}
			get {
				return m_referencelap;
			}
		}
		#endregion
		
		private SelectedOutput m_output = new SelectedOutput();

		public SelectedOutput Output {
			get {
				return m_output;
			}
			set {
				m_output = value;
			}
		}
		
		#region Accessors
		/// <summary>
		/// These accessors return the tab pages through their own static Instance methods instead
		/// of fields kept on this form.
		/// </summary>
		private LapExplorerTabPage LapExplorer {
			get {
				return LapExplorerTabPage.Instance();
			}
		}
		
		private CursorValuesTabPage CursorValues {
			get {
				return CursorValuesTabPage.Instance();
			}
		}
	
		private CircuitMapTabPage CircuitMap {
			get {
				return CircuitMapTabPage.Instance();
			}
		}
		
		private NotesTabPage Notes {
			get {
				return NotesTabPage.Instance();
			}
		}
		#endregion
		
		#region Change Notification Methods
		/// <summary>
		/// Sends the colour change to every view that draws laps in the graph colours, including
		/// the status bar legend icons.
		/// </summary>
		public void GraphColoursChanged() {
			stbStatusBar.GraphColoursChanged();
			tabChart.GraphColoursChanged();
			tabReport.GraphColoursChanged();
			LapExplorer.GraphColoursChanged();
			CursorValues.GraphColoursChanged();
		}
		
		public void MapColoursChanged() {
			CircuitMap.MapColoursChanged();
			tabChart.MapColoursChanged();
		}
	
		//Unified handler for when a map is assigned or created
		public void MapLayoutChanged() {
			CircuitMap.MapChanged();
			if (CircuitMap.HasMap) {
				tabMap.SelectedIndex = (int) MapTabPages.CircuitMap;
			} else {
				tabMap.SelectedIndex = (int) MapTabPages.Notes;
			}
		}
	
		public void MapSegmentsChanged() {
			CircuitMap.MapChanged();
			tabReport.MapSegmentsChanged();
			tabChart.MapSegmentsChanged();
		}
		
		public void GraphsChanged() {
			tooToolBar.UpdateGraphsMenu();
			tooToolBar.UpdateReportsMenu();
			tooToolBar.UpdateHistogramsMenu();
			tooToolBar.UpdateXYPlotsMenu();
			tooToolBar.UpdateZoomButtons();
		}
		
		public void ReportsChanged() {
			tooToolBar.UpdateReportsMenu();
		}
		
		public void SettingsChanged() {
			// Reassigning the same laps makes the chart and report tabs rebuild their contents
			// under the new settings.
			tabChart.CurrentLap = CurrentLap;
			tabChart.ReferenceLap = ReferenceLap;
			tooToolBar.UpdateGraphsMenu();
			Notes.SettingsChanged();
			tabReport.CurrentLap = CurrentLap;
			tabReport.ReferenceLap = ReferenceLap;
			tabReport.SettingsChanged();
			CursorValues.SettingsChanged();
		}
		
		public void SessionDetailsChanged() {
			Notes.SessionDetailsChanged();
		}
		
		public void BeaconOffsetChanged() {
			tabChart.CurrentLap = CurrentLap;
			tabChart.ReferenceLap = ReferenceLap;
		}
		#endregion Change Notification Methods

		#region Form Event Handlers
		/// <summary>
		/// Keeps the chart and data panels at their stored fractions of the client height; for
		/// example 0.55 of a 900-pixel client gives 495 pixels.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			pnlChart.Height = (int) (fLeftVProportion * ClientSize.Height);
			pnlData.Height = (int) (fRightVProportion * ClientSize.Height);
		}
		#endregion
		
		#region Widget Event Handlers

		private void splChartReport_OnMoving(object sender, SplitterEventArgs e) {
			// Note: e.SplitY is zero when the controls are being created
			fLeftVProportion = (float) e.SplitY / ClientSize.Height;			
		}
		
		private void splMapData_OnMoving(object sender, SplitterEventArgs e) {
			// Note: e.SplitY is zero when the controls are being created
			fRightVProportion = (float) e.SplitY / ClientSize.Height;
		}
		
		private void splLeftRight_OnMoved(object sender, SplitterEventArgs e) {
			// Note: e.SplitX is zero when the controls are being created
			fHProportion = (float) pnlRight.Width / ClientSize.Width;
		}
		
		private void PanelOnResize(object sender, EventArgs e) {
			((Panel)sender).Invalidate();
		}
		
		private void tabChart_OnGotFocus(object sender, EventArgs e) {
		}
		
		private void tabReport_OnGotFocus(object sender, EventArgs e) {
		}
		
		private void tabData_OnSelectedIndexChanged(object sender, EventArgs e) {
			// Relies on the order of pages in Controls matching the tab order set up by the
			// constructor.
			int SelectedPage = ((TabControl)sender).SelectedIndex;
			tabData.Controls[SelectedPage].Focus();
		}
		
		private void tabMap_OnSelectedIndexChanged(object sender, EventArgs e) {
			int SelectedPage = ((TabControl)sender).SelectedIndex;
			tabMap.Controls[SelectedPage].Focus();
		}
		
		private void Podium_OnActivate(object sender, EventArgs e) {
			// The map and graph cursors show only while this window is active; deactivation and
			// closing hide them again.
			CircuitMap.ShowCursor = true;
			CircuitMap.Invalidate(true);
			tabChart.ShowGraphCursor(true);
		}
		
		private void Podium_OnDeactivate(object sender, EventArgs e) {
			CircuitMap.ShowCursor = false;
			tabChart.ShowGraphCursor(false);
		}

		private void Podium_OnClosed(object sender, EventArgs e) {
			CircuitMap.ShowCursor = false;
			tabChart.ShowGraphCursor(false);
			// Layout is kept only when the program setting asks for it; otherwise the next start
			// uses the proportions stored before.
			if (ProgramSettings.SaveLayoutOnExit) {
				ScreenLayoutFile.Write();
				DisplaySettings.HorizontalProportion = fHProportion;
				DisplaySettings.LeftVerticalProportion = fLeftVProportion;
				DisplaySettings.RightVerticalProportion = fRightVProportion;
			}
		}
		#endregion
		
		#region Enums
		/// <summary>
		/// Values double as tab page indexes and icon positions in the strip images; Last marks the
		/// count and is never a page.
		/// </summary>
		private enum DataTabPages { 
			LapExplorer, 
			CursorValues, 
			Last
		} ;
		
		private enum MapTabPages { 
			Notes, 
			CircuitMap, 
			Last 
		} ;
		
		private enum ReportTabPages { 
			Split, 
			Segment, 
			Limits, 
			Last 
		} ;
		#endregion
		
		#region Attributes
		private ResourceManager ResMgr;
		
		private Panel pnlRight;
		private Panel pnlLeft;
		private Panel pnlChart;
		private Panel pnlReport;
		private Panel pnlData;
		private Panel pnlMap;
		
		private ChartTabControl tabChart;
		private ReportTabControl tabReport;
    	private TabControl tabData;
	    private TabControl tabMap;
		private Splitter splChartReport;
		
		/// <summary>
		/// Live panel proportions as fractions between 0 and 1, updated by the splitter handlers
		/// and reapplied by OnResize.
		/// </summary>
		private float fHProportion;
		private float fLeftVProportion;
		private float fRightVProportion;
		
		private PodiumStatusBar stbStatusBar;
		private PodiumToolBar tooToolBar;	
		
		private PrintManager m_printmgr;
		
		private static PodiumPlus m_instance = null;
		#endregion Attributes		
	}
}
