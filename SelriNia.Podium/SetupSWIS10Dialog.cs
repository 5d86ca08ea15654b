/*
 * Shows a tabbed modal form for viewing and editing the settings held in a ParameterFrame, and for
 * sending them back to the unit. The form opens with its tabs and its Load, Save and OK buttons
 * disabled. Assigning a non-null frame to Parameters fills every control through
 * DecodeParameterFrame and enables them. Edits stay in the controls until EncodeParameterFrame
 * copies them into that same frame object, which happens before a save to file and before OK
 * passes the frame to SWIS10DataTransferDialog. The speed window choice is held in a separate
 * field that the radio buttons' handler keeps current.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace SelriNia.Podium
{
	/// <summary>
	/// User dialog to configure parameters for the Farringdon SWIS10
	/// </summary>
	public class SetupSWIS10Dialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabPage tabGeneral;
		private System.Windows.Forms.TabPage tabLapTiming;
		private System.Windows.Forms.TabPage tabGearIndicator;
		private System.Windows.Forms.TabPage tabDisplay;
		private System.Windows.Forms.TabPage tabGauges;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSaveSetup;
		private System.Windows.Forms.Button btnLoadSetup;
		private System.Windows.Forms.Label lblSoftwareRevision;
		private System.Windows.Forms.GroupBox grpOdometer;
		private System.Windows.Forms.TextBox txtOdometer;
		private System.Windows.Forms.Button btnResetOdometer;
		private System.Windows.Forms.GroupBox grpSession;
		private System.Windows.Forms.GroupBox grpSpeedWindow;
		/// <summary>
		/// The digit at the end of each of these eight names is parsed by
		/// rdoSpeedWindow_CheckedChanged and cast to SpeedWindowOption, so renaming a button
		/// changes the value that gets encoded.
		/// </summary>
		private System.Windows.Forms.RadioButton rdoSpeedWindow0;
		private System.Windows.Forms.RadioButton rdoSpeedWindow1;
		private System.Windows.Forms.RadioButton rdoSpeedWindow2;
		private System.Windows.Forms.RadioButton rdoSpeedWindow3;
		private System.Windows.Forms.RadioButton rdoSpeedWindow4;
		private System.Windows.Forms.RadioButton rdoSpeedWindow5;
		private System.Windows.Forms.RadioButton rdoSpeedWindow6;
		private System.Windows.Forms.RadioButton rdoSpeedWindow7;
		private System.Windows.Forms.TextBox txtSession;
		private System.Windows.Forms.Label lblOdometer;
		private System.Windows.Forms.CheckBox chkMetricUnits;
		private System.Windows.Forms.GroupBox grpTellTale;
		private System.Windows.Forms.Label lblTellTale;
		private System.Windows.Forms.TextBox txtTellTale;
		private System.Windows.Forms.Button btnResetTellTale;
		private System.Windows.Forms.GroupBox grpGaugeLimits;
		private System.Windows.Forms.NumericUpDown numGauge4;
		private System.Windows.Forms.NumericUpDown numGauge3;
		private System.Windows.Forms.NumericUpDown numGauge2;
		private System.Windows.Forms.NumericUpDown numGauge1;
		private System.Windows.Forms.Label lblGauge4;
		private System.Windows.Forms.Label lblGauge3;
		private System.Windows.Forms.Label lblGauge2;
		private System.Windows.Forms.Label lblGauge1;
		private System.Windows.Forms.GroupBox grpFuelSensor;
		private System.Windows.Forms.CheckBox chkInvertFuel;
		private System.Windows.Forms.CheckBox chkDelayFuel;
		private System.Windows.Forms.NumericUpDown numMainChannel;
		private System.Windows.Forms.NumericUpDown numInChannel;
		private System.Windows.Forms.NumericUpDown numHoldTime;
		private System.Windows.Forms.NumericUpDown numBlankTime;
		private System.Windows.Forms.Label lblMainChannel;
		private System.Windows.Forms.Label lblInChannel;
		private System.Windows.Forms.Label lblHoldTime;
		private System.Windows.Forms.Label lblBlankTime;
		private System.Windows.Forms.GroupBox grpRPMLights;
		/// <summary>
		/// These boxes take rpm in hundreds, as the label text says, and are parsed with Byte.Parse
		/// on encode. Three typed digits allow up to 999, but only 0 to 255 parse; a larger value
		/// or an empty box makes the parse throw.
		/// </summary>
		private System.Windows.Forms.TextBox txtRPMLight9;
		private System.Windows.Forms.TextBox txtRPMLight8;
		private System.Windows.Forms.TextBox txtRPMLight7;
		private System.Windows.Forms.TextBox txtRPMLight6;
		private System.Windows.Forms.TextBox txtRPMLight5;
		private System.Windows.Forms.TextBox txtRPMLight4;
		private System.Windows.Forms.TextBox txtRPMLight3;
		private System.Windows.Forms.TextBox txtRPMLight2;
		private System.Windows.Forms.TextBox txtRPMLight1;
		/// <summary>
		/// Checked state decides whether chkNeutralLow is enabled, through
		/// chkGearFromUser2_CheckedChanged.
		/// </summary>
		private System.Windows.Forms.CheckBox chkGearFromUser2;
		private System.Windows.Forms.CheckBox chkNeutralLow;
		private System.Windows.Forms.TabPage tabDataLogging;
		private System.Windows.Forms.CheckBox chkClearMemory;
		private System.Windows.Forms.CheckBox chkDataLogging;
		private System.Windows.Forms.GroupBox grpGearRatios;
		private System.Windows.Forms.Label lblGear8;
		private System.Windows.Forms.TextBox txtGear8;
		private System.Windows.Forms.Label lblGear7;
		private System.Windows.Forms.TextBox txtGear7;
		private System.Windows.Forms.Label lblGear6;
		private System.Windows.Forms.TextBox txtGear6;
		private System.Windows.Forms.Label lblGear5;
		private System.Windows.Forms.TextBox txtGear5;
		private System.Windows.Forms.Label lblGear4;
		private System.Windows.Forms.TextBox txtGear4;
		private System.Windows.Forms.Label lblGear3;
		private System.Windows.Forms.TextBox txtGear3;
		private System.Windows.Forms.Label lblGear2;
		private System.Windows.Forms.TextBox txtGear2;
		private System.Windows.Forms.Label lblGear1;
		private System.Windows.Forms.TextBox txtGear1;
		private System.Windows.Forms.Label lblGearRatios;
		private System.Windows.Forms.CheckBox chkPerformanceDisplay;
		private System.Windows.Forms.CheckBox chkHoursMins;
		private System.Windows.Forms.CheckBox chkDisplayTacho;
		private System.Windows.Forms.GroupBox grpGearSensor;
		private System.Windows.Forms.NumericUpDown numMagnets;
		private System.Windows.Forms.NumericUpDown numEnginePulses;
		private System.Windows.Forms.Label lblMagnets;
		private System.Windows.Forms.Label lblEnginePulses;
		private System.Windows.Forms.TabControl tabSetupDataLogger;
		private System.Windows.Forms.Label lblTurnsPerSample;
		private System.Windows.Forms.Label lblCircumference;
		private System.Windows.Forms.CheckBox chkStopSetup;
		private System.Windows.Forms.NumericUpDown numCircumference;
		private System.Windows.Forms.NumericUpDown numTurnsPerSample;
		private System.Windows.Forms.Label lblRPMLights;
		private System.Windows.Forms.Label lblSerialNumber;
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Label lblSessionNumber;
		private System.Windows.Forms.Button btnResetSession;
		private System.Windows.Forms.GroupBox grpTachoPulse;
		private System.Windows.Forms.Label lblMinTachoPulse;
		private System.Windows.Forms.CheckBox chkPositiveTachoPulse;
		/// <summary>
		/// Allows 0 to 510 in steps of 2, so unlike the other numeric controls it is encoded as an
		/// int rather than a byte.
		/// </summary>
		private System.Windows.Forms.NumericUpDown numMinTachoPulse;

		// Private fields
		private ParameterFrame m_parameterframe;
		/// <summary>
		/// Used only for display. DecodeParameterFrame reads it, so SerialNumber must be set before
		/// Parameters, or the label shows whatever value the field held then (zero if never set).
		/// </summary>
		private int m_serialnumber;
		/// <summary>
		/// Set only by rdoSpeedWindow_CheckedChanged and read only by EncodeParameterFrame. It
		/// follows the radio buttons because checking a button in DecodeParameterFrame fires that
		/// handler.
		/// </summary>
		private ParameterFrame.SpeedWindowOption m_speedwindowoption;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		// Constants
		private const int ASCII_0 = 48;
		/// <summary>
		/// Character codes compared with KeyPressEventArgs.KeyChar by both key press handlers: '0',
		/// '9' and backspace.
		/// </summary>
		private const int ASCII_9 = 57;
		private const int ASCII_BS = 8;
		/// <summary>
		/// Three characters match the MaxLength the designer already gives these boxes; it allows
		/// 999, of which only 0 to 255 survive Byte.Parse.
		/// </summary>
		private const int MAX_GEAR_LEN = 3;
		private const int MAX_RPM_LEN = 3;

		/// <summary>
		/// Looked up from the assembly that holds PodiumPlus and used for every caption and message
		/// the dialog shows, including those built after construction.
		/// </summary>
		private System.Resources.ResourceManager ResMgr;


		/// <summary>
		/// Default constructor
		/// </summary>
		public SetupSWIS10Dialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Get the localised strings
			ResMgr = new ResourceManager( "SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly );

			// Every designer caption is overwritten here with the localised string under its
			// resource key, so visible text is changed in the resource file, not in
			// InitializeComponent.
			Text = ResMgr.GetString( "frmSetupDataLogger" );

			// Update all the child controls
			
			// Tabbed page controls
			tabGeneral.Text = ResMgr.GetString( "tabGeneral" );
			lblProduct.Text = ResMgr.GetString( "lblProductSWIS10" );
			// The " ?" suffix marks serial number and revision as unknown until
			// DecodeParameterFrame rewrites these two labels.
			lblSerialNumber.Text = ResMgr.GetString( "lblSerialNumber" ) + " ?";
			lblSoftwareRevision.Text = ResMgr.GetString( "lblSoftwareRevision" ) + " ?";
			grpSession.Text = ResMgr.GetString( "grpSession" );
			lblSessionNumber.Text = ResMgr.GetString( "lblCurrentSession" );
			btnResetSession.Text = ResMgr.GetString( "btnReset" );
			grpOdometer.Text = ResMgr.GetString( "grpOdometer" );
			lblOdometer.Text = ResMgr.GetString( "lblOdometer" );
			btnResetOdometer.Text = ResMgr.GetString( "btnReset" );
			grpTellTale.Text = ResMgr.GetString( "grpTellTale" );
			lblTellTale.Text = ResMgr.GetString( "lblTellTale" );
			btnResetTellTale.Text = ResMgr.GetString( "btnReset" );
			chkStopSetup.Text = ResMgr.GetString( "chkStopSetup" );

			tabDisplay.Text = ResMgr.GetString( "tabDisplay" );
			chkPerformanceDisplay.Text = ResMgr.GetString( "chkPerformanceDisplay" );
			chkHoursMins.Text = ResMgr.GetString( "chkHoursMins" );
			chkMetricUnits.Text = ResMgr.GetString( "chkMetricUnits" );
			chkDisplayTacho.Text = ResMgr.GetString( "chkDisplayTacho" );
			rdoSpeedWindow0.Text = ResMgr.GetString( "rdoSpeedWindow0" );
			rdoSpeedWindow1.Text = ResMgr.GetString( "rdoSpeedWindow1" );
			rdoSpeedWindow2.Text = ResMgr.GetString( "rdoSpeedWindow2" );
			rdoSpeedWindow3.Text = ResMgr.GetString( "rdoSpeedWindow3" );
			rdoSpeedWindow4.Text = ResMgr.GetString( "rdoSpeedWindow4" );
			rdoSpeedWindow5.Text = ResMgr.GetString( "rdoSpeedWindow5" );
			rdoSpeedWindow6.Text = ResMgr.GetString( "rdoSpeedWindow6" );
			rdoSpeedWindow7.Text = ResMgr.GetString( "rdoSpeedWindow7" );
			grpRPMLights.Text = ResMgr.GetString( "grpRPMLights" );
			lblRPMLights.Text = ResMgr.GetString( "lblRPMLights" );

			tabGauges.Text = ResMgr.GetString( "tabGauges" );
			grpGaugeLimits.Text = ResMgr.GetString( "grpGaugeLimits" );
			lblGauge1.Text = ResMgr.GetString( "lblGauge1" );
			lblGauge2.Text = ResMgr.GetString( "lblGauge2" );
			lblGauge3.Text = ResMgr.GetString( "lblGauge3" );
			lblGauge4.Text = ResMgr.GetString( "lblGauge4" );
			grpFuelSensor.Text = ResMgr.GetString( "grpFuelSensor" );
			chkInvertFuel.Text = ResMgr.GetString( "chkInvertFuel" );
			chkDelayFuel.Text = ResMgr.GetString( "chkDelayFuel" );
			
			tabLapTiming.Text = ResMgr.GetString( "tabLapTiming" );
			lblMainChannel.Text = ResMgr.GetString( "lblMainChannel" );
			lblInChannel.Text = ResMgr.GetString( "lblInChannel" );
			lblHoldTime.Text = ResMgr.GetString( "lblHoldTime" );
			lblBlankTime.Text = ResMgr.GetString( "lblBlankTime" );

			tabDataLogging.Text = ResMgr.GetString( "tabDataLogging" );
			chkDataLogging.Text = ResMgr.GetString( "chkDataLogging" );
			chkClearMemory.Text = ResMgr.GetString( "chkClearMemory" );
			lblMagnets.Text = ResMgr.GetString( "lblMagnets" );
			lblTurnsPerSample.Text = ResMgr.GetString( "lblTurnsPerSample" );
			lblCircumference.Text = ResMgr.GetString( "lblCircumference" );
			lblEnginePulses.Text = ResMgr.GetString( "lblEnginePulses" );
			grpTachoPulse.Text = ResMgr.GetString( "grpTachoPulse" );
			lblMinTachoPulse.Text = ResMgr.GetString( "lblMinTachoPulse" );
			chkPositiveTachoPulse.Text = ResMgr.GetString( "chkPositiveTachoPulse" );

			tabGearIndicator.Text = ResMgr.GetString( "tabGearIndicator" );
			grpGearSensor.Text = ResMgr.GetString( "grpGearSensor" );
			chkGearFromUser2.Text = ResMgr.GetString( "chkGearFromUser2" );
			chkNeutralLow.Text = ResMgr.GetString( "chkNeutralLow" );
			grpGearRatios.Text = ResMgr.GetString( "grpGearRatios" );
			lblGearRatios.Text = ResMgr.GetString( "lblGearRatios" );
			lblGear1.Text = ResMgr.GetString( "lblGear1" );
			lblGear2.Text = ResMgr.GetString( "lblGear2" );
			lblGear3.Text = ResMgr.GetString( "lblGear3" );
			lblGear4.Text = ResMgr.GetString( "lblGear4" );
			lblGear5.Text = ResMgr.GetString( "lblGear5" );
			lblGear6.Text = ResMgr.GetString( "lblGear6" );
			lblGear7.Text = ResMgr.GetString( "lblGear7" );
			lblGear8.Text = ResMgr.GetString( "lblGear8" );

			// Main dialog controls
			btnOK.Text = ResMgr.GetString( "btnOK" );
			btnCancel.Text = ResMgr.GetString( "btnCancel" );
			btnLoadSetup.Text = ResMgr.GetString( "btnLoadSetup" );
			btnSaveSetup.Text = ResMgr.GetString( "btnSaveSetup" );

			// Restrict the length of the numeric text boxes
			txtGear1.MaxLength = MAX_GEAR_LEN;
			txtGear2.MaxLength = MAX_GEAR_LEN;
			txtGear3.MaxLength = MAX_GEAR_LEN;
			txtGear4.MaxLength = MAX_GEAR_LEN;
			txtGear5.MaxLength = MAX_GEAR_LEN;
			txtGear6.MaxLength = MAX_GEAR_LEN;

			txtRPMLight1.MaxLength = MAX_RPM_LEN;
			txtRPMLight2.MaxLength = MAX_RPM_LEN;
			txtRPMLight3.MaxLength = MAX_RPM_LEN;
			txtRPMLight4.MaxLength = MAX_RPM_LEN;
			txtRPMLight5.MaxLength = MAX_RPM_LEN;
			txtRPMLight6.MaxLength = MAX_RPM_LEN;
			txtRPMLight7.MaxLength = MAX_RPM_LEN;
			txtRPMLight8.MaxLength = MAX_RPM_LEN;
			txtRPMLight9.MaxLength = MAX_RPM_LEN;

			// Disable tabs until user clicks 'setup'
			tabSetupDataLogger.Enabled = false;
			// These stay disabled until the Parameters setter gets a non-null frame, so nothing
			// can be encoded into or read from a missing frame. Cancel stays enabled so the form
			// can always be closed.
			btnLoadSetup.Enabled = false;
			btnSaveSetup.Enabled = false;
			btnOK.Enabled = false;
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Only the designer container is released above; the base call disposes the form and
			// its child controls.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabSetupDataLogger = new System.Windows.Forms.TabControl();
			this.tabGeneral = new System.Windows.Forms.TabPage();
			this.lblProduct = new System.Windows.Forms.Label();
			this.lblSerialNumber = new System.Windows.Forms.Label();
			this.grpTellTale = new System.Windows.Forms.GroupBox();
			this.btnResetTellTale = new System.Windows.Forms.Button();
			this.txtTellTale = new System.Windows.Forms.TextBox();
			this.lblTellTale = new System.Windows.Forms.Label();
			this.chkStopSetup = new System.Windows.Forms.CheckBox();
			this.grpSession = new System.Windows.Forms.GroupBox();
			this.btnResetSession = new System.Windows.Forms.Button();
			this.txtSession = new System.Windows.Forms.TextBox();
			this.lblSessionNumber = new System.Windows.Forms.Label();
			this.grpOdometer = new System.Windows.Forms.GroupBox();
			this.btnResetOdometer = new System.Windows.Forms.Button();
			this.txtOdometer = new System.Windows.Forms.TextBox();
			this.lblOdometer = new System.Windows.Forms.Label();
			this.lblSoftwareRevision = new System.Windows.Forms.Label();
			this.tabDisplay = new System.Windows.Forms.TabPage();
			this.chkDisplayTacho = new System.Windows.Forms.CheckBox();
			this.chkHoursMins = new System.Windows.Forms.CheckBox();
			this.chkPerformanceDisplay = new System.Windows.Forms.CheckBox();
			this.chkMetricUnits = new System.Windows.Forms.CheckBox();
			this.grpSpeedWindow = new System.Windows.Forms.GroupBox();
			this.rdoSpeedWindow7 = new System.Windows.Forms.RadioButton();
			this.rdoSpeedWindow6 = new System.Windows.Forms.RadioButton();
			this.rdoSpeedWindow5 = new System.Windows.Forms.RadioButton();
			this.rdoSpeedWindow4 = new System.Windows.Forms.RadioButton();
			this.rdoSpeedWindow3 = new System.Windows.Forms.RadioButton();
			this.rdoSpeedWindow2 = new System.Windows.Forms.RadioButton();
			this.rdoSpeedWindow1 = new System.Windows.Forms.RadioButton();
			this.rdoSpeedWindow0 = new System.Windows.Forms.RadioButton();
			this.grpRPMLights = new System.Windows.Forms.GroupBox();
			this.lblRPMLights = new System.Windows.Forms.Label();
			this.txtRPMLight9 = new System.Windows.Forms.TextBox();
			this.txtRPMLight8 = new System.Windows.Forms.TextBox();
			this.txtRPMLight7 = new System.Windows.Forms.TextBox();
			this.txtRPMLight6 = new System.Windows.Forms.TextBox();
			this.txtRPMLight5 = new System.Windows.Forms.TextBox();
			this.txtRPMLight4 = new System.Windows.Forms.TextBox();
			this.txtRPMLight3 = new System.Windows.Forms.TextBox();
			this.txtRPMLight2 = new System.Windows.Forms.TextBox();
			this.txtRPMLight1 = new System.Windows.Forms.TextBox();
			this.tabGauges = new System.Windows.Forms.TabPage();
			this.grpFuelSensor = new System.Windows.Forms.GroupBox();
			this.chkDelayFuel = new System.Windows.Forms.CheckBox();
			this.chkInvertFuel = new System.Windows.Forms.CheckBox();
			this.grpGaugeLimits = new System.Windows.Forms.GroupBox();
			this.lblGauge1 = new System.Windows.Forms.Label();
			this.lblGauge2 = new System.Windows.Forms.Label();
			this.lblGauge3 = new System.Windows.Forms.Label();
			this.lblGauge4 = new System.Windows.Forms.Label();
			this.numGauge1 = new System.Windows.Forms.NumericUpDown();
			this.numGauge2 = new System.Windows.Forms.NumericUpDown();
			this.numGauge3 = new System.Windows.Forms.NumericUpDown();
			this.numGauge4 = new System.Windows.Forms.NumericUpDown();
			this.tabDataLogging = new System.Windows.Forms.TabPage();
			this.grpTachoPulse = new System.Windows.Forms.GroupBox();
			this.chkPositiveTachoPulse = new System.Windows.Forms.CheckBox();
			this.numMinTachoPulse = new System.Windows.Forms.NumericUpDown();
			this.lblMinTachoPulse = new System.Windows.Forms.Label();
			this.lblEnginePulses = new System.Windows.Forms.Label();
			this.lblCircumference = new System.Windows.Forms.Label();
			this.lblTurnsPerSample = new System.Windows.Forms.Label();
			this.lblMagnets = new System.Windows.Forms.Label();
			this.numEnginePulses = new System.Windows.Forms.NumericUpDown();
			this.numCircumference = new System.Windows.Forms.NumericUpDown();
			this.numTurnsPerSample = new System.Windows.Forms.NumericUpDown();
			this.numMagnets = new System.Windows.Forms.NumericUpDown();
			this.chkClearMemory = new System.Windows.Forms.CheckBox();
			this.chkDataLogging = new System.Windows.Forms.CheckBox();
			this.tabGearIndicator = new System.Windows.Forms.TabPage();
			this.grpGearSensor = new System.Windows.Forms.GroupBox();
			this.chkGearFromUser2 = new System.Windows.Forms.CheckBox();
			this.chkNeutralLow = new System.Windows.Forms.CheckBox();
			this.grpGearRatios = new System.Windows.Forms.GroupBox();
			this.lblGear8 = new System.Windows.Forms.Label();
			this.txtGear8 = new System.Windows.Forms.TextBox();
			this.lblGear7 = new System.Windows.Forms.Label();
			this.txtGear7 = new System.Windows.Forms.TextBox();
			this.lblGear6 = new System.Windows.Forms.Label();
			this.txtGear6 = new System.Windows.Forms.TextBox();
			this.lblGear5 = new System.Windows.Forms.Label();
			this.txtGear5 = new System.Windows.Forms.TextBox();
			this.lblGear4 = new System.Windows.Forms.Label();
			this.txtGear4 = new System.Windows.Forms.TextBox();
			this.lblGear3 = new System.Windows.Forms.Label();
			this.txtGear3 = new System.Windows.Forms.TextBox();
			this.lblGear2 = new System.Windows.Forms.Label();
			this.txtGear2 = new System.Windows.Forms.TextBox();
			this.lblGear1 = new System.Windows.Forms.Label();
			this.txtGear1 = new System.Windows.Forms.TextBox();
			this.lblGearRatios = new System.Windows.Forms.Label();
			this.tabLapTiming = new System.Windows.Forms.TabPage();
			this.lblBlankTime = new System.Windows.Forms.Label();
			this.numBlankTime = new System.Windows.Forms.NumericUpDown();
			this.lblMainChannel = new System.Windows.Forms.Label();
			this.lblHoldTime = new System.Windows.Forms.Label();
			this.numHoldTime = new System.Windows.Forms.NumericUpDown();
			this.numInChannel = new System.Windows.Forms.NumericUpDown();
			this.numMainChannel = new System.Windows.Forms.NumericUpDown();
			this.lblInChannel = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSaveSetup = new System.Windows.Forms.Button();
			this.btnLoadSetup = new System.Windows.Forms.Button();
			this.tabSetupDataLogger.SuspendLayout();
			this.tabGeneral.SuspendLayout();
			this.grpTellTale.SuspendLayout();
			this.grpSession.SuspendLayout();
			this.grpOdometer.SuspendLayout();
			this.tabDisplay.SuspendLayout();
			this.grpSpeedWindow.SuspendLayout();
			this.grpRPMLights.SuspendLayout();
			this.tabGauges.SuspendLayout();
			this.grpFuelSensor.SuspendLayout();
			this.grpGaugeLimits.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numGauge1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numGauge2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numGauge3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numGauge4)).BeginInit();
			this.tabDataLogging.SuspendLayout();
			this.grpTachoPulse.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMinTachoPulse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numEnginePulses)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCircumference)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numTurnsPerSample)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMagnets)).BeginInit();
			this.tabGearIndicator.SuspendLayout();
			this.grpGearSensor.SuspendLayout();
			this.grpGearRatios.SuspendLayout();
			this.tabLapTiming.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numBlankTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHoldTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numInChannel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMainChannel)).BeginInit();
			this.SuspendLayout();
			// 
			// tabSetupDataLogger
			// 
			this.tabSetupDataLogger.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.tabGeneral,
																							 this.tabDisplay,
																							 this.tabGauges,
																							 this.tabDataLogging,
																							 this.tabGearIndicator,
																							 this.tabLapTiming});
			this.tabSetupDataLogger.Location = new System.Drawing.Point(4, 0);
			this.tabSetupDataLogger.Multiline = true;
			this.tabSetupDataLogger.Name = "tabSetupDataLogger";
			this.tabSetupDataLogger.Padding = new System.Drawing.Point(10, 3);
			this.tabSetupDataLogger.SelectedIndex = 0;
			this.tabSetupDataLogger.Size = new System.Drawing.Size(320, 304);
			this.tabSetupDataLogger.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
			this.tabSetupDataLogger.TabIndex = 0;
			// 
			// tabGeneral
			// 
			this.tabGeneral.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.lblProduct,
																					 this.lblSerialNumber,
																					 this.grpTellTale,
																					 this.chkStopSetup,
																					 this.grpSession,
																					 this.grpOdometer,
																					 this.lblSoftwareRevision});
			this.tabGeneral.Location = new System.Drawing.Point(4, 40);
			this.tabGeneral.Name = "tabGeneral";
			this.tabGeneral.Size = new System.Drawing.Size(312, 260);
			this.tabGeneral.TabIndex = 0;
			this.tabGeneral.Text = "General";
			// 
			// lblProduct
			// 
			this.lblProduct.Location = new System.Drawing.Point(8, 8);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(296, 16);
			this.lblProduct.TabIndex = 0;
			this.lblProduct.Text = "Farringdon Instruments SWIS10";
			this.lblProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblSerialNumber
			// 
			this.lblSerialNumber.Location = new System.Drawing.Point(8, 32);
			this.lblSerialNumber.Name = "lblSerialNumber";
			this.lblSerialNumber.Size = new System.Drawing.Size(144, 16);
			this.lblSerialNumber.TabIndex = 1;
			this.lblSerialNumber.Text = "Serial number";
			this.lblSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// grpTellTale
			// 
			this.grpTellTale.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.btnResetTellTale,
																					  this.txtTellTale,
																					  this.lblTellTale});
			this.grpTellTale.Location = new System.Drawing.Point(8, 168);
			this.grpTellTale.Name = "grpTellTale";
			this.grpTellTale.Size = new System.Drawing.Size(296, 48);
			this.grpTellTale.TabIndex = 5;
			this.grpTellTale.TabStop = false;
			this.grpTellTale.Text = "Tell Tale";
			// 
			// btnResetTellTale
			// 
			this.btnResetTellTale.Location = new System.Drawing.Point(208, 14);
			this.btnResetTellTale.Name = "btnResetTellTale";
			this.btnResetTellTale.TabIndex = 2;
			this.btnResetTellTale.Text = "Reset";
			this.btnResetTellTale.Click += new System.EventHandler(this.btnResetTellTale_Click);
			// 
			// txtTellTale
			// 
			this.txtTellTale.Enabled = false;
			this.txtTellTale.Location = new System.Drawing.Point(136, 16);
			this.txtTellTale.Name = "txtTellTale";
			this.txtTellTale.Size = new System.Drawing.Size(40, 20);
			this.txtTellTale.TabIndex = 1;
			this.txtTellTale.Text = "0";
			this.txtTellTale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblTellTale
			// 
			this.lblTellTale.Location = new System.Drawing.Point(8, 16);
			this.lblTellTale.Name = "lblTellTale";
			this.lblTellTale.Size = new System.Drawing.Size(128, 24);
			this.lblTellTale.TabIndex = 0;
			this.lblTellTale.Text = "Current reading in rpm:";
			this.lblTellTale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chkStopSetup
			// 
			this.chkStopSetup.Location = new System.Drawing.Point(56, 232);
			this.chkStopSetup.Name = "chkStopSetup";
			this.chkStopSetup.Size = new System.Drawing.Size(200, 16);
			this.chkStopSetup.TabIndex = 6;
			this.chkStopSetup.Text = "Disable set up from steering wheel";
			this.chkStopSetup.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// grpSession
			// 
			this.grpSession.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.btnResetSession,
																					 this.txtSession,
																					 this.lblSessionNumber});
			this.grpSession.Location = new System.Drawing.Point(8, 56);
			this.grpSession.Name = "grpSession";
			this.grpSession.Size = new System.Drawing.Size(296, 48);
			this.grpSession.TabIndex = 3;
			this.grpSession.TabStop = false;
			this.grpSession.Text = "Session";
			// 
			// btnResetSession
			// 
			this.btnResetSession.Location = new System.Drawing.Point(208, 14);
			this.btnResetSession.Name = "btnResetSession";
			this.btnResetSession.TabIndex = 2;
			this.btnResetSession.Text = "Reset";
			this.btnResetSession.Click += new System.EventHandler(this.btnResetSession_Click);
			// 
			// txtSession
			// 
			this.txtSession.Enabled = false;
			this.txtSession.Location = new System.Drawing.Point(136, 16);
			this.txtSession.Name = "txtSession";
			this.txtSession.Size = new System.Drawing.Size(40, 20);
			this.txtSession.TabIndex = 1;
			this.txtSession.Text = "0";
			this.txtSession.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblSessionNumber
			// 
			this.lblSessionNumber.Location = new System.Drawing.Point(8, 16);
			this.lblSessionNumber.Name = "lblSessionNumber";
			this.lblSessionNumber.Size = new System.Drawing.Size(128, 24);
			this.lblSessionNumber.TabIndex = 0;
			this.lblSessionNumber.Text = "Current session number:";
			this.lblSessionNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grpOdometer
			// 
			this.grpOdometer.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.btnResetOdometer,
																					  this.txtOdometer,
																					  this.lblOdometer});
			this.grpOdometer.Location = new System.Drawing.Point(8, 112);
			this.grpOdometer.Name = "grpOdometer";
			this.grpOdometer.Size = new System.Drawing.Size(296, 48);
			this.grpOdometer.TabIndex = 4;
			this.grpOdometer.TabStop = false;
			this.grpOdometer.Text = "Odometer";
			// 
			// btnResetOdometer
			// 
			this.btnResetOdometer.Location = new System.Drawing.Point(208, 14);
			this.btnResetOdometer.Name = "btnResetOdometer";
			this.btnResetOdometer.TabIndex = 2;
			this.btnResetOdometer.Text = "Reset";
			this.btnResetOdometer.Click += new System.EventHandler(this.btnResetOdometer_Click);
			// 
			// txtOdometer
			// 
			this.txtOdometer.Enabled = false;
			this.txtOdometer.Location = new System.Drawing.Point(136, 16);
			this.txtOdometer.Name = "txtOdometer";
			this.txtOdometer.Size = new System.Drawing.Size(40, 20);
			this.txtOdometer.TabIndex = 1;
			this.txtOdometer.Text = "0";
			this.txtOdometer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblOdometer
			// 
			this.lblOdometer.Location = new System.Drawing.Point(8, 16);
			this.lblOdometer.Name = "lblOdometer";
			this.lblOdometer.Size = new System.Drawing.Size(128, 24);
			this.lblOdometer.TabIndex = 0;
			this.lblOdometer.Text = "Current reading in miles:";
			this.lblOdometer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblSoftwareRevision
			// 
			this.lblSoftwareRevision.Location = new System.Drawing.Point(160, 32);
			this.lblSoftwareRevision.Name = "lblSoftwareRevision";
			this.lblSoftwareRevision.Size = new System.Drawing.Size(136, 16);
			this.lblSoftwareRevision.TabIndex = 2;
			this.lblSoftwareRevision.Text = "Software revision";
			this.lblSoftwareRevision.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tabDisplay
			// 
			this.tabDisplay.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.chkDisplayTacho,
																					 this.chkHoursMins,
																					 this.chkPerformanceDisplay,
																					 this.chkMetricUnits,
																					 this.grpSpeedWindow,
																					 this.grpRPMLights});
			this.tabDisplay.Location = new System.Drawing.Point(4, 22);
			this.tabDisplay.Name = "tabDisplay";
			this.tabDisplay.Size = new System.Drawing.Size(312, 278);
			this.tabDisplay.TabIndex = 5;
			this.tabDisplay.Text = "Display";
			// 
			// chkDisplayTacho
			// 
			this.chkDisplayTacho.Location = new System.Drawing.Point(168, 32);
			this.chkDisplayTacho.Name = "chkDisplayTacho";
			this.chkDisplayTacho.Size = new System.Drawing.Size(104, 16);
			this.chkDisplayTacho.TabIndex = 3;
			this.chkDisplayTacho.Text = "Display tacho";
			// 
			// chkHoursMins
			// 
			this.chkHoursMins.Location = new System.Drawing.Point(168, 8);
			this.chkHoursMins.Name = "chkHoursMins";
			this.chkHoursMins.Size = new System.Drawing.Size(136, 16);
			this.chkHoursMins.TabIndex = 1;
			this.chkHoursMins.Text = "Display hours/minutes";
			// 
			// chkPerformanceDisplay
			// 
			this.chkPerformanceDisplay.Location = new System.Drawing.Point(24, 8);
			this.chkPerformanceDisplay.Name = "chkPerformanceDisplay";
			this.chkPerformanceDisplay.Size = new System.Drawing.Size(128, 16);
			this.chkPerformanceDisplay.TabIndex = 0;
			this.chkPerformanceDisplay.Text = "Performance display";
			// 
			// chkMetricUnits
			// 
			this.chkMetricUnits.Location = new System.Drawing.Point(24, 32);
			this.chkMetricUnits.Name = "chkMetricUnits";
			this.chkMetricUnits.Size = new System.Drawing.Size(128, 16);
			this.chkMetricUnits.TabIndex = 2;
			this.chkMetricUnits.Text = "Use metric units";
			// 
			// grpSpeedWindow
			// 
			this.grpSpeedWindow.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.rdoSpeedWindow7,
																						 this.rdoSpeedWindow6,
																						 this.rdoSpeedWindow5,
																						 this.rdoSpeedWindow4,
																						 this.rdoSpeedWindow3,
																						 this.rdoSpeedWindow2,
																						 this.rdoSpeedWindow1,
																						 this.rdoSpeedWindow0});
			this.grpSpeedWindow.Location = new System.Drawing.Point(8, 56);
			this.grpSpeedWindow.Name = "grpSpeedWindow";
			this.grpSpeedWindow.Size = new System.Drawing.Size(296, 112);
			this.grpSpeedWindow.TabIndex = 4;
			this.grpSpeedWindow.TabStop = false;
			this.grpSpeedWindow.Text = "Speed Window Display";
			// 
			// rdoSpeedWindow7
			// 
			this.rdoSpeedWindow7.Location = new System.Drawing.Point(152, 88);
			this.rdoSpeedWindow7.Name = "rdoSpeedWindow7";
			this.rdoSpeedWindow7.Size = new System.Drawing.Size(128, 16);
			this.rdoSpeedWindow7.TabIndex = 7;
			this.rdoSpeedWindow7.Text = "User channel 2";
			this.rdoSpeedWindow7.CheckedChanged += new System.EventHandler(this.rdoSpeedWindow_CheckedChanged);
			// 
			// rdoSpeedWindow6
			// 
			this.rdoSpeedWindow6.Location = new System.Drawing.Point(152, 64);
			this.rdoSpeedWindow6.Name = "rdoSpeedWindow6";
			this.rdoSpeedWindow6.Size = new System.Drawing.Size(128, 16);
			this.rdoSpeedWindow6.TabIndex = 5;
			this.rdoSpeedWindow6.Text = "User channel 1";
			this.rdoSpeedWindow6.CheckedChanged += new System.EventHandler(this.rdoSpeedWindow_CheckedChanged);
			// 
			// rdoSpeedWindow5
			// 
			this.rdoSpeedWindow5.Location = new System.Drawing.Point(152, 40);
			this.rdoSpeedWindow5.Name = "rdoSpeedWindow5";
			this.rdoSpeedWindow5.Size = new System.Drawing.Size(128, 16);
			this.rdoSpeedWindow5.TabIndex = 3;
			this.rdoSpeedWindow5.Text = "Engine speed";
			this.rdoSpeedWindow5.CheckedChanged += new System.EventHandler(this.rdoSpeedWindow_CheckedChanged);
			// 
			// rdoSpeedWindow4
			// 
			this.rdoSpeedWindow4.Location = new System.Drawing.Point(152, 16);
			this.rdoSpeedWindow4.Name = "rdoSpeedWindow4";
			this.rdoSpeedWindow4.Size = new System.Drawing.Size(128, 16);
			this.rdoSpeedWindow4.TabIndex = 1;
			this.rdoSpeedWindow4.Text = "Battery voltage";
			this.rdoSpeedWindow4.CheckedChanged += new System.EventHandler(this.rdoSpeedWindow_CheckedChanged);
			// 
			// rdoSpeedWindow3
			// 
			this.rdoSpeedWindow3.Location = new System.Drawing.Point(32, 88);
			this.rdoSpeedWindow3.Name = "rdoSpeedWindow3";
			this.rdoSpeedWindow3.Size = new System.Drawing.Size(120, 16);
			this.rdoSpeedWindow3.TabIndex = 6;
			this.rdoSpeedWindow3.Text = "Oil temperature";
			this.rdoSpeedWindow3.CheckedChanged += new System.EventHandler(this.rdoSpeedWindow_CheckedChanged);
			// 
			// rdoSpeedWindow2
			// 
			this.rdoSpeedWindow2.Location = new System.Drawing.Point(32, 64);
			this.rdoSpeedWindow2.Name = "rdoSpeedWindow2";
			this.rdoSpeedWindow2.Size = new System.Drawing.Size(120, 16);
			this.rdoSpeedWindow2.TabIndex = 4;
			this.rdoSpeedWindow2.Text = "Water temperature";
			this.rdoSpeedWindow2.CheckedChanged += new System.EventHandler(this.rdoSpeedWindow_CheckedChanged);
			// 
			// rdoSpeedWindow1
			// 
			this.rdoSpeedWindow1.Location = new System.Drawing.Point(32, 40);
			this.rdoSpeedWindow1.Name = "rdoSpeedWindow1";
			this.rdoSpeedWindow1.Size = new System.Drawing.Size(120, 16);
			this.rdoSpeedWindow1.TabIndex = 2;
			this.rdoSpeedWindow1.Text = "Oil pressure";
			this.rdoSpeedWindow1.CheckedChanged += new System.EventHandler(this.rdoSpeedWindow_CheckedChanged);
			// 
			// rdoSpeedWindow0
			// 
			this.rdoSpeedWindow0.Location = new System.Drawing.Point(32, 16);
			this.rdoSpeedWindow0.Name = "rdoSpeedWindow0";
			this.rdoSpeedWindow0.Size = new System.Drawing.Size(120, 16);
			this.rdoSpeedWindow0.TabIndex = 0;
			this.rdoSpeedWindow0.Text = "Wheel speed";
			this.rdoSpeedWindow0.CheckedChanged += new System.EventHandler(this.rdoSpeedWindow_CheckedChanged);
			// 
			// grpRPMLights
			// 
			this.grpRPMLights.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.lblRPMLights,
																					   this.txtRPMLight9,
																					   this.txtRPMLight8,
																					   this.txtRPMLight7,
																					   this.txtRPMLight6,
																					   this.txtRPMLight5,
																					   this.txtRPMLight4,
																					   this.txtRPMLight3,
																					   this.txtRPMLight2,
																					   this.txtRPMLight1});
			this.grpRPMLights.Location = new System.Drawing.Point(8, 176);
			this.grpRPMLights.Name = "grpRPMLights";
			this.grpRPMLights.Size = new System.Drawing.Size(296, 72);
			this.grpRPMLights.TabIndex = 5;
			this.grpRPMLights.TabStop = false;
			this.grpRPMLights.Text = "RPM Lights";
			// 
			// lblRPMLights
			// 
			this.lblRPMLights.Location = new System.Drawing.Point(8, 16);
			this.lblRPMLights.Name = "lblRPMLights";
			this.lblRPMLights.Size = new System.Drawing.Size(280, 16);
			this.lblRPMLights.TabIndex = 0;
			this.lblRPMLights.Text = "Enter rpm in 100s (e.g. 8000 rpm = 80)";
			this.lblRPMLights.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtRPMLight9
			// 
			this.txtRPMLight9.BackColor = System.Drawing.Color.Red;
			this.txtRPMLight9.Location = new System.Drawing.Point(264, 40);
			this.txtRPMLight9.MaxLength = 3;
			this.txtRPMLight9.Name = "txtRPMLight9";
			this.txtRPMLight9.Size = new System.Drawing.Size(24, 20);
			this.txtRPMLight9.TabIndex = 9;
			this.txtRPMLight9.Text = "009";
			this.txtRPMLight9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtRPMLight9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRPMLight_OnKeyPress);
			// 
			// txtRPMLight8
			// 
			this.txtRPMLight8.BackColor = System.Drawing.Color.Red;
			this.txtRPMLight8.Location = new System.Drawing.Point(232, 40);
			this.txtRPMLight8.MaxLength = 3;
			this.txtRPMLight8.Name = "txtRPMLight8";
			this.txtRPMLight8.Size = new System.Drawing.Size(24, 20);
			this.txtRPMLight8.TabIndex = 8;
			this.txtRPMLight8.Text = "008";
			this.txtRPMLight8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtRPMLight8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRPMLight_OnKeyPress);
			// 
			// txtRPMLight7
			// 
			this.txtRPMLight7.BackColor = System.Drawing.Color.Red;
			this.txtRPMLight7.Location = new System.Drawing.Point(200, 40);
			this.txtRPMLight7.MaxLength = 3;
			this.txtRPMLight7.Name = "txtRPMLight7";
			this.txtRPMLight7.Size = new System.Drawing.Size(24, 20);
			this.txtRPMLight7.TabIndex = 7;
			this.txtRPMLight7.Text = "007";
			this.txtRPMLight7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtRPMLight7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRPMLight_OnKeyPress);
			// 
			// txtRPMLight6
			// 
			this.txtRPMLight6.BackColor = System.Drawing.Color.Yellow;
			this.txtRPMLight6.Location = new System.Drawing.Point(168, 40);
			this.txtRPMLight6.MaxLength = 3;
			this.txtRPMLight6.Name = "txtRPMLight6";
			this.txtRPMLight6.Size = new System.Drawing.Size(24, 20);
			this.txtRPMLight6.TabIndex = 6;
			this.txtRPMLight6.Text = "006";
			this.txtRPMLight6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtRPMLight6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRPMLight_OnKeyPress);
			// 
			// txtRPMLight5
			// 
			this.txtRPMLight5.BackColor = System.Drawing.Color.Yellow;
			this.txtRPMLight5.Location = new System.Drawing.Point(136, 40);
			this.txtRPMLight5.MaxLength = 3;
			this.txtRPMLight5.Name = "txtRPMLight5";
			this.txtRPMLight5.Size = new System.Drawing.Size(24, 20);
			this.txtRPMLight5.TabIndex = 5;
			this.txtRPMLight5.Text = "005";
			this.txtRPMLight5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtRPMLight5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRPMLight_OnKeyPress);
			// 
			// txtRPMLight4
			// 
			this.txtRPMLight4.BackColor = System.Drawing.Color.Yellow;
			this.txtRPMLight4.Location = new System.Drawing.Point(104, 40);
			this.txtRPMLight4.MaxLength = 3;
			this.txtRPMLight4.Name = "txtRPMLight4";
			this.txtRPMLight4.Size = new System.Drawing.Size(24, 20);
			this.txtRPMLight4.TabIndex = 4;
			this.txtRPMLight4.Text = "004";
			this.txtRPMLight4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtRPMLight4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRPMLight_OnKeyPress);
			// 
			// txtRPMLight3
			// 
			this.txtRPMLight3.BackColor = System.Drawing.Color.Yellow;
			this.txtRPMLight3.Location = new System.Drawing.Point(72, 40);
			this.txtRPMLight3.MaxLength = 3;
			this.txtRPMLight3.Name = "txtRPMLight3";
			this.txtRPMLight3.Size = new System.Drawing.Size(24, 20);
			this.txtRPMLight3.TabIndex = 3;
			this.txtRPMLight3.Text = "003";
			this.txtRPMLight3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtRPMLight3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRPMLight_OnKeyPress);
			// 
			// txtRPMLight2
			// 
			this.txtRPMLight2.BackColor = System.Drawing.Color.Lime;
			this.txtRPMLight2.Location = new System.Drawing.Point(40, 40);
			this.txtRPMLight2.MaxLength = 3;
			this.txtRPMLight2.Name = "txtRPMLight2";
			this.txtRPMLight2.Size = new System.Drawing.Size(24, 20);
			this.txtRPMLight2.TabIndex = 2;
			this.txtRPMLight2.Text = "002";
			this.txtRPMLight2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtRPMLight2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRPMLight_OnKeyPress);
			// 
			// txtRPMLight1
			// 
			this.txtRPMLight1.BackColor = System.Drawing.Color.Lime;
			this.txtRPMLight1.Location = new System.Drawing.Point(8, 40);
			this.txtRPMLight1.MaxLength = 3;
			this.txtRPMLight1.Name = "txtRPMLight1";
			this.txtRPMLight1.Size = new System.Drawing.Size(24, 20);
			this.txtRPMLight1.TabIndex = 1;
			this.txtRPMLight1.Text = "001";
			this.txtRPMLight1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtRPMLight1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRPMLight_OnKeyPress);
			// 
			// tabGauges
			// 
			this.tabGauges.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.grpFuelSensor,
																					this.grpGaugeLimits});
			this.tabGauges.Location = new System.Drawing.Point(4, 22);
			this.tabGauges.Name = "tabGauges";
			this.tabGauges.Size = new System.Drawing.Size(312, 278);
			this.tabGauges.TabIndex = 6;
			this.tabGauges.Text = "Gauges";
			// 
			// grpFuelSensor
			// 
			this.grpFuelSensor.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.chkDelayFuel,
																						this.chkInvertFuel});
			this.grpFuelSensor.Location = new System.Drawing.Point(8, 176);
			this.grpFuelSensor.Name = "grpFuelSensor";
			this.grpFuelSensor.Size = new System.Drawing.Size(296, 56);
			this.grpFuelSensor.TabIndex = 1;
			this.grpFuelSensor.TabStop = false;
			this.grpFuelSensor.Text = "Fuel Sensor";
			// 
			// chkDelayFuel
			// 
			this.chkDelayFuel.Location = new System.Drawing.Point(160, 16);
			this.chkDelayFuel.Name = "chkDelayFuel";
			this.chkDelayFuel.Size = new System.Drawing.Size(96, 32);
			this.chkDelayFuel.TabIndex = 1;
			this.chkDelayFuel.Text = "Delay warning";
			// 
			// chkInvertFuel
			// 
			this.chkInvertFuel.Location = new System.Drawing.Point(40, 16);
			this.chkInvertFuel.Name = "chkInvertFuel";
			this.chkInvertFuel.Size = new System.Drawing.Size(96, 32);
			this.chkInvertFuel.TabIndex = 0;
			this.chkInvertFuel.Text = "Invert input";
			// 
			// grpGaugeLimits
			// 
			this.grpGaugeLimits.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.lblGauge1,
																						 this.lblGauge2,
																						 this.lblGauge3,
																						 this.lblGauge4,
																						 this.numGauge1,
																						 this.numGauge2,
																						 this.numGauge3,
																						 this.numGauge4});
			this.grpGaugeLimits.Location = new System.Drawing.Point(8, 8);
			this.grpGaugeLimits.Name = "grpGaugeLimits";
			this.grpGaugeLimits.Size = new System.Drawing.Size(296, 160);
			this.grpGaugeLimits.TabIndex = 0;
			this.grpGaugeLimits.TabStop = false;
			this.grpGaugeLimits.Text = "Gauge Limits";
			// 
			// lblGauge1
			// 
			this.lblGauge1.Location = new System.Drawing.Point(40, 24);
			this.lblGauge1.Name = "lblGauge1";
			this.lblGauge1.Size = new System.Drawing.Size(160, 23);
			this.lblGauge1.TabIndex = 0;
			this.lblGauge1.Text = "Fuel level/pressure minimum:";
			this.lblGauge1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGauge2
			// 
			this.lblGauge2.Location = new System.Drawing.Point(40, 56);
			this.lblGauge2.Name = "lblGauge2";
			this.lblGauge2.Size = new System.Drawing.Size(160, 23);
			this.lblGauge2.TabIndex = 2;
			this.lblGauge2.Text = "Oil temperature maximum:";
			this.lblGauge2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGauge3
			// 
			this.lblGauge3.Location = new System.Drawing.Point(40, 88);
			this.lblGauge3.Name = "lblGauge3";
			this.lblGauge3.Size = new System.Drawing.Size(160, 23);
			this.lblGauge3.TabIndex = 4;
			this.lblGauge3.Text = "Water temperature maximum:";
			this.lblGauge3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblGauge4
			// 
			this.lblGauge4.Location = new System.Drawing.Point(40, 120);
			this.lblGauge4.Name = "lblGauge4";
			this.lblGauge4.Size = new System.Drawing.Size(160, 23);
			this.lblGauge4.TabIndex = 6;
			this.lblGauge4.Text = "Oil pressure minimum:";
			this.lblGauge4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numGauge1
			// 
			this.numGauge1.Location = new System.Drawing.Point(200, 24);
			this.numGauge1.Maximum = new System.Decimal(new int[] {
																	  255,
																	  0,
																	  0,
																	  0});
			this.numGauge1.Name = "numGauge1";
			this.numGauge1.Size = new System.Drawing.Size(48, 20);
			this.numGauge1.TabIndex = 1;
			this.numGauge1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numGauge2
			// 
			this.numGauge2.Location = new System.Drawing.Point(200, 56);
			this.numGauge2.Maximum = new System.Decimal(new int[] {
																	  255,
																	  0,
																	  0,
																	  0});
			this.numGauge2.Name = "numGauge2";
			this.numGauge2.Size = new System.Drawing.Size(48, 20);
			this.numGauge2.TabIndex = 3;
			this.numGauge2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numGauge3
			// 
			this.numGauge3.Location = new System.Drawing.Point(200, 88);
			this.numGauge3.Maximum = new System.Decimal(new int[] {
																	  255,
																	  0,
																	  0,
																	  0});
			this.numGauge3.Name = "numGauge3";
			this.numGauge3.Size = new System.Drawing.Size(48, 20);
			this.numGauge3.TabIndex = 5;
			this.numGauge3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numGauge4
			// 
			this.numGauge4.Location = new System.Drawing.Point(200, 120);
			this.numGauge4.Maximum = new System.Decimal(new int[] {
																	  255,
																	  0,
																	  0,
																	  0});
			this.numGauge4.Name = "numGauge4";
			this.numGauge4.Size = new System.Drawing.Size(48, 20);
			this.numGauge4.TabIndex = 7;
			this.numGauge4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// tabDataLogging
			// 
			this.tabDataLogging.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.grpTachoPulse,
																						 this.lblEnginePulses,
																						 this.lblCircumference,
																						 this.lblTurnsPerSample,
																						 this.lblMagnets,
																						 this.numEnginePulses,
																						 this.numCircumference,
																						 this.numTurnsPerSample,
																						 this.numMagnets,
																						 this.chkClearMemory,
																						 this.chkDataLogging});
			this.tabDataLogging.Location = new System.Drawing.Point(4, 40);
			this.tabDataLogging.Name = "tabDataLogging";
			this.tabDataLogging.Size = new System.Drawing.Size(312, 260);
			this.tabDataLogging.TabIndex = 7;
			this.tabDataLogging.Text = "Data Logging";
			// 
			// grpTachoPulse
			// 
			this.grpTachoPulse.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.chkPositiveTachoPulse,
																						this.numMinTachoPulse,
																						this.lblMinTachoPulse});
			this.grpTachoPulse.Location = new System.Drawing.Point(24, 184);
			this.grpTachoPulse.Name = "grpTachoPulse";
			this.grpTachoPulse.Size = new System.Drawing.Size(256, 64);
			this.grpTachoPulse.TabIndex = 10;
			this.grpTachoPulse.TabStop = false;
			this.grpTachoPulse.Text = "Tacho Pulse";
			// 
			// chkPositiveTachoPulse
			// 
			this.chkPositiveTachoPulse.Location = new System.Drawing.Point(40, 40);
			this.chkPositiveTachoPulse.Name = "chkPositiveTachoPulse";
			this.chkPositiveTachoPulse.Size = new System.Drawing.Size(160, 16);
			this.chkPositiveTachoPulse.TabIndex = 2;
			this.chkPositiveTachoPulse.Text = "Positive tacho pulse";
			// 
			// numMinTachoPulse
			// 
			this.numMinTachoPulse.Increment = new System.Decimal(new int[] {
																			   2,
																			   0,
																			   0,
																			   0});
			this.numMinTachoPulse.Location = new System.Drawing.Point(200, 16);
			this.numMinTachoPulse.Maximum = new System.Decimal(new int[] {
																			 510,
																			 0,
																			 0,
																			 0});
			this.numMinTachoPulse.Name = "numMinTachoPulse";
			this.numMinTachoPulse.Size = new System.Drawing.Size(40, 20);
			this.numMinTachoPulse.TabIndex = 1;
			this.numMinTachoPulse.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// lblMinTachoPulse
			// 
			this.lblMinTachoPulse.Location = new System.Drawing.Point(16, 16);
			this.lblMinTachoPulse.Name = "lblMinTachoPulse";
			this.lblMinTachoPulse.Size = new System.Drawing.Size(184, 23);
			this.lblMinTachoPulse.TabIndex = 0;
			this.lblMinTachoPulse.Text = "Minimum tacho pulse width in ms:";
			this.lblMinTachoPulse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblEnginePulses
			// 
			this.lblEnginePulses.Location = new System.Drawing.Point(40, 152);
			this.lblEnginePulses.Name = "lblEnginePulses";
			this.lblEnginePulses.Size = new System.Drawing.Size(184, 23);
			this.lblEnginePulses.TabIndex = 6;
			this.lblEnginePulses.Text = "Number of pulses for 2 engine revs:";
			this.lblEnginePulses.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCircumference
			// 
			this.lblCircumference.Location = new System.Drawing.Point(40, 120);
			this.lblCircumference.Name = "lblCircumference";
			this.lblCircumference.Size = new System.Drawing.Size(184, 23);
			this.lblCircumference.TabIndex = 4;
			this.lblCircumference.Text = "Wheel circumference in cm:";
			this.lblCircumference.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTurnsPerSample
			// 
			this.lblTurnsPerSample.Location = new System.Drawing.Point(40, 88);
			this.lblTurnsPerSample.Name = "lblTurnsPerSample";
			this.lblTurnsPerSample.Size = new System.Drawing.Size(184, 23);
			this.lblTurnsPerSample.TabIndex = 2;
			this.lblTurnsPerSample.Text = "Number of wheel turns per sample:";
			this.lblTurnsPerSample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMagnets
			// 
			this.lblMagnets.Location = new System.Drawing.Point(40, 56);
			this.lblMagnets.Name = "lblMagnets";
			this.lblMagnets.Size = new System.Drawing.Size(184, 23);
			this.lblMagnets.TabIndex = 0;
			this.lblMagnets.Text = "Number of magnets:";
			this.lblMagnets.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numEnginePulses
			// 
			this.numEnginePulses.Location = new System.Drawing.Point(224, 152);
			this.numEnginePulses.Name = "numEnginePulses";
			this.numEnginePulses.Size = new System.Drawing.Size(40, 20);
			this.numEnginePulses.TabIndex = 7;
			this.numEnginePulses.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numCircumference
			// 
			this.numCircumference.Location = new System.Drawing.Point(224, 120);
			this.numCircumference.Maximum = new System.Decimal(new int[] {
																			 255,
																			 0,
																			 0,
																			 0});
			this.numCircumference.Name = "numCircumference";
			this.numCircumference.Size = new System.Drawing.Size(40, 20);
			this.numCircumference.TabIndex = 5;
			this.numCircumference.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numTurnsPerSample
			// 
			this.numTurnsPerSample.Location = new System.Drawing.Point(224, 88);
			this.numTurnsPerSample.Maximum = new System.Decimal(new int[] {
																			  255,
																			  0,
																			  0,
																			  0});
			this.numTurnsPerSample.Name = "numTurnsPerSample";
			this.numTurnsPerSample.Size = new System.Drawing.Size(40, 20);
			this.numTurnsPerSample.TabIndex = 3;
			this.numTurnsPerSample.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numMagnets
			// 
			this.numMagnets.Location = new System.Drawing.Point(224, 56);
			this.numMagnets.Maximum = new System.Decimal(new int[] {
																	   255,
																	   0,
																	   0,
																	   0});
			this.numMagnets.Name = "numMagnets";
			this.numMagnets.Size = new System.Drawing.Size(40, 20);
			this.numMagnets.TabIndex = 1;
			this.numMagnets.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chkClearMemory
			// 
			this.chkClearMemory.Location = new System.Drawing.Point(80, 32);
			this.chkClearMemory.Name = "chkClearMemory";
			this.chkClearMemory.Size = new System.Drawing.Size(160, 24);
			this.chkClearMemory.TabIndex = 9;
			this.chkClearMemory.Text = "Clear data logging memory";
			// 
			// chkDataLogging
			// 
			this.chkDataLogging.Location = new System.Drawing.Point(80, 8);
			this.chkDataLogging.Name = "chkDataLogging";
			this.chkDataLogging.Size = new System.Drawing.Size(160, 24);
			this.chkDataLogging.TabIndex = 8;
			this.chkDataLogging.Text = "Enable data logging";
			// 
			// tabGearIndicator
			// 
			this.tabGearIndicator.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.grpGearSensor,
																						   this.grpGearRatios});
			this.tabGearIndicator.Location = new System.Drawing.Point(4, 40);
			this.tabGearIndicator.Name = "tabGearIndicator";
			this.tabGearIndicator.Size = new System.Drawing.Size(312, 260);
			this.tabGearIndicator.TabIndex = 4;
			this.tabGearIndicator.Text = "Gear Indicator";
			// 
			// grpGearSensor
			// 
			this.grpGearSensor.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.chkGearFromUser2,
																						this.chkNeutralLow});
			this.grpGearSensor.Location = new System.Drawing.Point(8, 8);
			this.grpGearSensor.Name = "grpGearSensor";
			this.grpGearSensor.Size = new System.Drawing.Size(296, 72);
			this.grpGearSensor.TabIndex = 0;
			this.grpGearSensor.TabStop = false;
			this.grpGearSensor.Text = "Gear Position Sensor";
			// 
			// chkGearFromUser2
			// 
			this.chkGearFromUser2.Location = new System.Drawing.Point(32, 16);
			this.chkGearFromUser2.Name = "chkGearFromUser2";
			this.chkGearFromUser2.Size = new System.Drawing.Size(232, 24);
			this.chkGearFromUser2.TabIndex = 0;
			this.chkGearFromUser2.Text = "Gear indicator driven from user channel 2";
			this.chkGearFromUser2.CheckedChanged += new System.EventHandler(this.chkGearFromUser2_CheckedChanged);
			// 
			// chkNeutralLow
			// 
			this.chkNeutralLow.Enabled = false;
			this.chkNeutralLow.Location = new System.Drawing.Point(56, 40);
			this.chkNeutralLow.Name = "chkNeutralLow";
			this.chkNeutralLow.Size = new System.Drawing.Size(96, 24);
			this.chkNeutralLow.TabIndex = 1;
			this.chkNeutralLow.Text = "Neutral is low";
			// 
			// grpGearRatios
			// 
			this.grpGearRatios.Controls.AddRange(new System.Windows.Forms.Control[] {
																						lblGear8,
																						txtGear8,
																						lblGear7,
																						txtGear7,
																						lblGear6,
																						txtGear6,
																						lblGear5,
																						txtGear5,
																						lblGear4,
																						txtGear4,
																						lblGear3,
																						txtGear3,
																						lblGear2,
																						txtGear2,
																						lblGear1,
																						txtGear1,
																						lblGearRatios});
			this.grpGearRatios.Location = new System.Drawing.Point(8, 88);
			this.grpGearRatios.Name = "grpGearRatios";
			this.grpGearRatios.Size = new System.Drawing.Size(296, 152);
			this.grpGearRatios.TabIndex = 1;
			this.grpGearRatios.TabStop = false;
			this.grpGearRatios.Text = "Gear Ratios";
			// 
			// lblGear8
			// 
			this.lblGear8.Location = new System.Drawing.Point(232, 104);
			this.lblGear8.Name = "lblGear8";
			this.lblGear8.Size = new System.Drawing.Size(48, 16);
			this.lblGear8.TabIndex = 15;
			this.lblGear8.Text = "Reverse";
			this.lblGear8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtGear8
			// 
			this.txtGear8.Location = new System.Drawing.Point(240, 120);
			this.txtGear8.MaxLength = 3;
			this.txtGear8.Name = "txtGear8";
			this.txtGear8.Size = new System.Drawing.Size(32, 20);
			this.txtGear8.TabIndex = 16;
			this.txtGear8.Text = "008";
			this.txtGear8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtGear8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGear_OnKeyPress);
			// 
			// lblGear7
			// 
			this.lblGear7.Location = new System.Drawing.Point(160, 104);
			this.lblGear7.Name = "lblGear7";
			this.lblGear7.Size = new System.Drawing.Size(48, 16);
			this.lblGear7.TabIndex = 13;
			this.lblGear7.Text = "Neutral";
			this.lblGear7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtGear7
			// 
			this.txtGear7.Location = new System.Drawing.Point(168, 120);
			this.txtGear7.MaxLength = 3;
			this.txtGear7.Name = "txtGear7";
			this.txtGear7.Size = new System.Drawing.Size(32, 20);
			this.txtGear7.TabIndex = 14;
			this.txtGear7.Text = "007";
			this.txtGear7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtGear7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGear_OnKeyPress);
			// 
			// lblGear6
			// 
			this.lblGear6.Location = new System.Drawing.Point(96, 104);
			this.lblGear6.Name = "lblGear6";
			this.lblGear6.Size = new System.Drawing.Size(32, 16);
			this.lblGear6.TabIndex = 11;
			this.lblGear6.Text = "6th";
			this.lblGear6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtGear6
			// 
			this.txtGear6.Location = new System.Drawing.Point(96, 120);
			this.txtGear6.MaxLength = 3;
			this.txtGear6.Name = "txtGear6";
			this.txtGear6.Size = new System.Drawing.Size(32, 20);
			this.txtGear6.TabIndex = 12;
			this.txtGear6.Text = "006";
			this.txtGear6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtGear6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGear_OnKeyPress);
			// 
			// lblGear5
			// 
			this.lblGear5.Location = new System.Drawing.Point(24, 104);
			this.lblGear5.Name = "lblGear5";
			this.lblGear5.Size = new System.Drawing.Size(32, 16);
			this.lblGear5.TabIndex = 9;
			this.lblGear5.Text = "5th";
			this.lblGear5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtGear5
			// 
			this.txtGear5.Location = new System.Drawing.Point(24, 120);
			this.txtGear5.MaxLength = 3;
			this.txtGear5.Name = "txtGear5";
			this.txtGear5.Size = new System.Drawing.Size(32, 20);
			this.txtGear5.TabIndex = 10;
			this.txtGear5.Text = "005";
			this.txtGear5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtGear5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGear_OnKeyPress);
			// 
			// lblGear4
			// 
			this.lblGear4.Location = new System.Drawing.Point(240, 56);
			this.lblGear4.Name = "lblGear4";
			this.lblGear4.Size = new System.Drawing.Size(32, 16);
			this.lblGear4.TabIndex = 7;
			this.lblGear4.Text = "4th";
			this.lblGear4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtGear4
			// 
			this.txtGear4.Location = new System.Drawing.Point(240, 72);
			this.txtGear4.MaxLength = 3;
			this.txtGear4.Name = "txtGear4";
			this.txtGear4.Size = new System.Drawing.Size(32, 20);
			this.txtGear4.TabIndex = 8;
			this.txtGear4.Text = "004";
			this.txtGear4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtGear4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGear_OnKeyPress);
			// 
			// lblGear3
			// 
			this.lblGear3.Location = new System.Drawing.Point(168, 56);
			this.lblGear3.Name = "lblGear3";
			this.lblGear3.Size = new System.Drawing.Size(32, 16);
			this.lblGear3.TabIndex = 5;
			this.lblGear3.Text = "3rd";
			this.lblGear3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtGear3
			// 
			this.txtGear3.Location = new System.Drawing.Point(168, 72);
			this.txtGear3.MaxLength = 3;
			this.txtGear3.Name = "txtGear3";
			this.txtGear3.Size = new System.Drawing.Size(32, 20);
			this.txtGear3.TabIndex = 6;
			this.txtGear3.Text = "003";
			this.txtGear3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtGear3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGear_OnKeyPress);
			// 
			// lblGear2
			// 
			this.lblGear2.Location = new System.Drawing.Point(96, 56);
			this.lblGear2.Name = "lblGear2";
			this.lblGear2.Size = new System.Drawing.Size(32, 14);
			this.lblGear2.TabIndex = 3;
			this.lblGear2.Text = "2nd";
			this.lblGear2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtGear2
			// 
			this.txtGear2.Location = new System.Drawing.Point(96, 72);
			this.txtGear2.MaxLength = 3;
			this.txtGear2.Name = "txtGear2";
			this.txtGear2.Size = new System.Drawing.Size(32, 20);
			this.txtGear2.TabIndex = 4;
			this.txtGear2.Text = "002";
			this.txtGear2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtGear2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGear_OnKeyPress);
			// 
			// lblGear1
			// 
			this.lblGear1.Location = new System.Drawing.Point(24, 56);
			this.lblGear1.Name = "lblGear1";
			this.lblGear1.Size = new System.Drawing.Size(32, 16);
			this.lblGear1.TabIndex = 1;
			this.lblGear1.Text = "1st";
			this.lblGear1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtGear1
			// 
			this.txtGear1.Location = new System.Drawing.Point(24, 72);
			this.txtGear1.MaxLength = 3;
			this.txtGear1.Name = "txtGear1";
			this.txtGear1.Size = new System.Drawing.Size(32, 20);
			this.txtGear1.TabIndex = 2;
			this.txtGear1.Text = "001";
			this.txtGear1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtGear1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGear_OnKeyPress);
			// 
			// lblGearRatios
			// 
			this.lblGearRatios.Location = new System.Drawing.Point(48, 16);
			this.lblGearRatios.Name = "lblGearRatios";
			this.lblGearRatios.Size = new System.Drawing.Size(184, 32);
			this.lblGearRatios.TabIndex = 0;
			this.lblGearRatios.Text = "Enter user channel 2 reading or mph per 5000 rpm for each gear:";
			this.lblGearRatios.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tabLapTiming
			// 
			this.tabLapTiming.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.lblBlankTime,
																						this.numBlankTime,
																						this.lblMainChannel,
																						this.lblHoldTime,
																						this.numHoldTime,
																						this.numInChannel,
																						this.numMainChannel,
																						this.lblInChannel});
			this.tabLapTiming.Location = new System.Drawing.Point(4, 40);
			this.tabLapTiming.Name = "tabLapTiming";
			this.tabLapTiming.Size = new System.Drawing.Size(312, 260);
			this.tabLapTiming.TabIndex = 1;
			this.tabLapTiming.Text = "Lap Timing";
			// 
			// lblBlankTime
			// 
			this.lblBlankTime.Location = new System.Drawing.Point(72, 152);
			this.lblBlankTime.Name = "lblBlankTime";
			this.lblBlankTime.Size = new System.Drawing.Size(120, 23);
			this.lblBlankTime.TabIndex = 6;
			this.lblBlankTime.Text = "Blank time in seconds:";
			this.lblBlankTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numBlankTime
			// 
			this.numBlankTime.Location = new System.Drawing.Point(192, 152);
			this.numBlankTime.Maximum = new System.Decimal(new int[] {
																		 255,
																		 0,
																		 0,
																		 0});
			this.numBlankTime.Name = "numBlankTime";
			this.numBlankTime.Size = new System.Drawing.Size(40, 20);
			this.numBlankTime.TabIndex = 7;
			this.numBlankTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// lblMainChannel
			// 
			this.lblMainChannel.Location = new System.Drawing.Point(72, 56);
			this.lblMainChannel.Name = "lblMainChannel";
			this.lblMainChannel.Size = new System.Drawing.Size(120, 23);
			this.lblMainChannel.TabIndex = 0;
			this.lblMainChannel.Text = "Main channel:";
			this.lblMainChannel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblHoldTime
			// 
			this.lblHoldTime.Location = new System.Drawing.Point(72, 120);
			this.lblHoldTime.Name = "lblHoldTime";
			this.lblHoldTime.Size = new System.Drawing.Size(120, 23);
			this.lblHoldTime.TabIndex = 4;
			this.lblHoldTime.Text = "Hold time in seconds:";
			this.lblHoldTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numHoldTime
			// 
			this.numHoldTime.Location = new System.Drawing.Point(192, 120);
			this.numHoldTime.Maximum = new System.Decimal(new int[] {
																		255,
																		0,
																		0,
																		0});
			this.numHoldTime.Name = "numHoldTime";
			this.numHoldTime.Size = new System.Drawing.Size(40, 20);
			this.numHoldTime.TabIndex = 5;
			this.numHoldTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numInChannel
			// 
			this.numInChannel.Location = new System.Drawing.Point(192, 88);
			this.numInChannel.Maximum = new System.Decimal(new int[] {
																		 255,
																		 0,
																		 0,
																		 0});
			this.numInChannel.Name = "numInChannel";
			this.numInChannel.Size = new System.Drawing.Size(40, 20);
			this.numInChannel.TabIndex = 3;
			this.numInChannel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// numMainChannel
			// 
			this.numMainChannel.Location = new System.Drawing.Point(192, 56);
			this.numMainChannel.Maximum = new System.Decimal(new int[] {
																		   255,
																		   0,
																		   0,
																		   0});
			this.numMainChannel.Name = "numMainChannel";
			this.numMainChannel.Size = new System.Drawing.Size(40, 20);
			this.numMainChannel.TabIndex = 1;
			this.numMainChannel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// lblInChannel
			// 
			this.lblInChannel.Location = new System.Drawing.Point(72, 88);
			this.lblInChannel.Name = "lblInChannel";
			this.lblInChannel.Size = new System.Drawing.Size(120, 23);
			this.lblInChannel.TabIndex = 2;
			this.lblInChannel.Text = "IN channel:";
			this.lblInChannel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(168, 312);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(248, 312);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// btnSaveSetup
			// 
			this.btnSaveSetup.Location = new System.Drawing.Point(88, 312);
			this.btnSaveSetup.Name = "btnSaveSetup";
			this.btnSaveSetup.TabIndex = 4;
			this.btnSaveSetup.Text = "Save...";
			this.btnSaveSetup.Click += new System.EventHandler(this.btnSaveSetup_Click);
			// 
			// btnLoadSetup
			// 
			this.btnLoadSetup.Location = new System.Drawing.Point(8, 312);
			this.btnLoadSetup.Name = "btnLoadSetup";
			this.btnLoadSetup.TabIndex = 5;
			this.btnLoadSetup.Text = "Load...";
			this.btnLoadSetup.Click += new System.EventHandler(this.btnLoadSetup_Click);
			// 
			// SetupSWIS10Dialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(330, 344);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnLoadSetup,
																		  this.btnSaveSetup,
																		  this.btnCancel,
																		  this.btnOK,
																		  this.tabSetupDataLogger});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SetupSWIS10Dialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SetupSWIS10Dialog";
			this.tabSetupDataLogger.ResumeLayout(false);
			this.tabGeneral.ResumeLayout(false);
			this.grpTellTale.ResumeLayout(false);
			this.grpSession.ResumeLayout(false);
			this.grpOdometer.ResumeLayout(false);
			this.tabDisplay.ResumeLayout(false);
			this.grpSpeedWindow.ResumeLayout(false);
			this.grpRPMLights.ResumeLayout(false);
			this.tabGauges.ResumeLayout(false);
			this.grpFuelSensor.ResumeLayout(false);
			this.grpGaugeLimits.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numGauge1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numGauge2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numGauge3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numGauge4)).EndInit();
			this.tabDataLogging.ResumeLayout(false);
			this.grpTachoPulse.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numMinTachoPulse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numEnginePulses)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCircumference)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numTurnsPerSample)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMagnets)).EndInit();
			this.tabGearIndicator.ResumeLayout(false);
			this.grpGearSensor.ResumeLayout(false);
			this.grpGearRatios.ResumeLayout(false);
			this.tabLapTiming.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numBlankTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHoldTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numInChannel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMainChannel)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion


		/// <summary>
		/// Property to access parameter frame ie implement a write function
		/// to initiliase everything when new frame is written instead of a function call
		/// </summary>
		public ParameterFrame Parameters
		{
			set
			{
				// A null value is stored but leaves the controls as they were; nothing here
				// disables them again.
				m_parameterframe = value;
				// Only active if the dialog is online
				if( m_parameterframe != null )
				{
					// Enable the tabs, buttons and decode the parameters
					tabSetupDataLogger.Enabled = true;
					btnLoadSetup.Enabled = true;
					btnSaveSetup.Enabled = true;
					btnOK.Enabled = true;
					// Decoding runs on every assignment, which is how a frame read from a file
					// reaches the controls.
					DecodeParameterFrame();
					// If older version of firmware then do not require tacho pulse setup
					if( m_parameterframe.SoftwareRevision < 14 )
						grpTachoPulse.Visible = false;
				}
			}
			get
			{
				return m_parameterframe;
			}
		}


		// Serial number property
		public int SerialNumber
		{
			set
			{
				m_serialnumber = value;
			}
			get
			{
				return m_serialnumber;
			}
		}


		/// <summary>
		/// Stop any parameter updates- eg while the dialog is displayed
		/// </summary>
		public void StopUpdates()
		{
			// Hides Load and OK so the frame can only be viewed or saved. Save takes OK's
			// position, and Cancel is relabelled with the close string; its DialogResult stays
			// Cancel.
			btnLoadSetup.Visible = false;
			btnOK.Visible = false;
			// Make SAVE button fill the same space as OK
			btnSaveSetup.Bounds = btnOK.Bounds;
			btnCancel.Text = ResMgr.GetString( "btnClose" );
		}


		public string Title
		{
			set
			{
				this.Text = value;
			}
			get
			{
				return this.Text;
			}
		}


		/// <summary>
		/// Decodes parameter frame into the control fields
		/// </summary>
		private void DecodeParameterFrame()
		{
			// Read only fields
			lblSerialNumber.Text = ResMgr.GetString( "lblSerialNumber" ) + " " + SerialNumber.ToString();
			// These labels are rebuilt from the resource text plus the value, replacing the " ?"
			// set in the constructor.
			lblSoftwareRevision.Text = ResMgr.GetString( "lblSoftwareRevision" ) + " " + Parameters.SoftwareRevision.ToString();
			txtSession.Text = Parameters.SessionNumber.ToString();
			txtOdometer.Text = Parameters.Odometer.ToString();
			txtTellTale.Text = Parameters.RPMTellTale.RPM.ToString();

			// Other general parameters
			chkStopSetup.Checked = Parameters.StopSetup;

			// Display
			chkPerformanceDisplay.Checked = Parameters.PerformanceDisplay;
			chkHoursMins.Checked = Parameters.HoursMins;
			chkMetricUnits.Checked = Parameters.Metric;
			chkDisplayTacho.Checked = Parameters.DisplayTacho;		// V1.4 firmware

			// Speed window radio buttons
			switch( Parameters.SpeedWindowDisplay )
			{
				// Checking a button fires rdoSpeedWindow_CheckedChanged, which updates
				// m_speedwindowoption. A value matching none of these cases checks no button and
				// leaves that field unchanged.
				case ParameterFrame.SpeedWindowOption.WheelSpeed:
					rdoSpeedWindow0.Checked = true;
					break;
				case ParameterFrame.SpeedWindowOption.OilPressure:
					rdoSpeedWindow1.Checked = true;
					break;
				case ParameterFrame.SpeedWindowOption.WaterTemperature:
					rdoSpeedWindow2.Checked = true;
					break;
				case ParameterFrame.SpeedWindowOption.OilTemperature:
					rdoSpeedWindow3.Checked = true;
					break;
				case ParameterFrame.SpeedWindowOption.BatteryVoltage:
					rdoSpeedWindow4.Checked = true;
					break;
				case ParameterFrame.SpeedWindowOption.EngineSpeed:
					rdoSpeedWindow5.Checked = true;
					break;
				case ParameterFrame.SpeedWindowOption.UserChannel1:
					rdoSpeedWindow6.Checked = true;
					break;
				case ParameterFrame.SpeedWindowOption.UserChannel2:
					rdoSpeedWindow7.Checked = true;
					break;
			}

			// RPM lights
			txtRPMLight1.Text = Parameters.RPMLight1.ToString();
			txtRPMLight2.Text = Parameters.RPMLight2.ToString();
			txtRPMLight3.Text = Parameters.RPMLight3.ToString();
			txtRPMLight4.Text = Parameters.RPMLight4.ToString();
			txtRPMLight5.Text = Parameters.RPMLight5.ToString();
			txtRPMLight6.Text = Parameters.RPMLight6.ToString();
			txtRPMLight7.Text = Parameters.RPMLight7.ToString();
			txtRPMLight8.Text = Parameters.RPMLight8.ToString();
			txtRPMLight9.Text = Parameters.RPMLight9.ToString();			
	
			// Gauges
			numGauge1.Value = Parameters.FuelGaugeLimit;
			numGauge2.Value = Parameters.OilTemperatureGaugeLimit;
			numGauge3.Value = Parameters.WaterTemperatureGaugeLimit;
			numGauge4.Value = Parameters.OilPressureGaugeLimit;
			chkInvertFuel.Checked = Parameters.FuelNeg;
			chkDelayFuel.Checked = Parameters.FuelDelay;

			// Lapper
			numMainChannel.Value = Parameters.ChannelNumber;
			numInChannel.Value = Parameters.InChannel;
			numHoldTime.Value = Parameters.HoldTime;
			numBlankTime.Value = Parameters.BlankTime;

			// Data logging
			chkDataLogging.Checked = Parameters.DataLogging;
			numMagnets.Value = Parameters.WheelMagnets;
			numTurnsPerSample.Value = Parameters.WheelTurnsPerSample;
			numCircumference.Value = Parameters.WheelCircumference;
			numEnginePulses.Value = Parameters.PulsesPer2Rev;
			// V1.4 firmware
			numMinTachoPulse.Value = Parameters.MinTachoPulse;
			chkPositiveTachoPulse.Checked = Parameters.PositiveTachoPulse;

			// Gear indicator
			chkGearFromUser2.Checked = Parameters.GearFromUser2;
			chkNeutralLow.Checked = Parameters.NeutralLow;
			txtGear1.Text = Parameters.Gear1.ToString();
			txtGear2.Text = Parameters.Gear2.ToString();
			txtGear3.Text = Parameters.Gear3.ToString();
			txtGear4.Text = Parameters.Gear4.ToString();
			txtGear5.Text = Parameters.Gear5.ToString();
			txtGear6.Text = Parameters.Gear6.ToString();
			txtGear7.Text = Parameters.Gear7.ToString();
			txtGear8.Text = Parameters.Gear8.ToString();
		}


		/// <summary>
		/// Encodes user selections into the parameter frame
		/// </summary>
		private void EncodeParameterFrame()
		{
			// Clear memory when selected
			if( chkClearMemory.Checked )
			{
				// The reset is applied to the frame before any other field is copied. It happens
				// on every encode while the box is ticked, including the encode done by Save.
				Parameters.ResetLapMemory();
			}

			// Lapper
			Parameters.HoldTime = (byte)numHoldTime.Value;
			Parameters.BlankTime = (byte)numBlankTime.Value;
			Parameters.ChannelNumber = (byte)numMainChannel.Value;
			Parameters.InChannel = (byte)numInChannel.Value;

			// Data logging
			Parameters.DataLogging = chkDataLogging.Checked;
			Parameters.WheelMagnets = (byte)numMagnets.Value;
			Parameters.WheelCircumference = (byte)numCircumference.Value;
			Parameters.WheelTurnsPerSample = (byte)numTurnsPerSample.Value;
			Parameters.PulsesPer2Rev = (byte)numEnginePulses.Value;
			Parameters.MinTachoPulse = (int)numMinTachoPulse.Value;	// V1.4 firmware
			Parameters.PositiveTachoPulse = chkPositiveTachoPulse.Checked;	// V1.4 firmware

			// Gear indicator
			Parameters.GearFromUser2 = chkGearFromUser2.Checked;
			Parameters.NeutralLow = chkNeutralLow.Checked;

			// Display
			Parameters.HoursMins = chkHoursMins.Checked;
			Parameters.FuelDelay = chkDelayFuel.Checked;
			Parameters.PerformanceDisplay = chkPerformanceDisplay.Checked;
			// The speed window comes from the tracked field rather than from the radio buttons
			// themselves.
			Parameters.SpeedWindowDisplay = m_speedwindowoption;
			Parameters.StopSetup = chkStopSetup.Checked;
			Parameters.DisplayTacho = chkDisplayTacho.Checked;		// V1.4 firmware
			Parameters.Metric = chkMetricUnits.Checked;
			Parameters.FuelNeg = chkInvertFuel.Checked;
	
			// Gauges
			Parameters.FuelGaugeLimit = (byte)numGauge1.Value;
			Parameters.OilTemperatureGaugeLimit = (byte)numGauge2.Value;
			Parameters.WaterTemperatureGaugeLimit = (byte)numGauge3.Value;
			Parameters.OilPressureGaugeLimit = (byte)numGauge4.Value;

			// RPM lights
			Parameters.RPMLight1 = Byte.Parse(txtRPMLight1.Text);
			Parameters.RPMLight2 = Byte.Parse(txtRPMLight2.Text);
			Parameters.RPMLight3 = Byte.Parse(txtRPMLight3.Text);
			Parameters.RPMLight4 = Byte.Parse(txtRPMLight4.Text);
			Parameters.RPMLight5 = Byte.Parse(txtRPMLight5.Text);
			Parameters.RPMLight6 = Byte.Parse(txtRPMLight6.Text);
			Parameters.RPMLight7 = Byte.Parse(txtRPMLight7.Text);
			Parameters.RPMLight8 = Byte.Parse(txtRPMLight8.Text);
			Parameters.RPMLight9 = Byte.Parse(txtRPMLight9.Text);

			// Gear indicator
			Parameters.Gear1 = Byte.Parse(txtGear1.Text);
			Parameters.Gear2 = Byte.Parse(txtGear2.Text);
			Parameters.Gear3 = Byte.Parse(txtGear3.Text);
			Parameters.Gear4 = Byte.Parse(txtGear4.Text);
			Parameters.Gear5 = Byte.Parse(txtGear5.Text);
			Parameters.Gear6 = Byte.Parse(txtGear6.Text);
			Parameters.Gear7 = Byte.Parse(txtGear7.Text);
			Parameters.Gear8 = Byte.Parse(txtGear8.Text);
		}


		/// <summary>
		/// Resets session number and updates display
		/// </summary>
		private void btnResetSession_Click(object sender, System.EventArgs e)
		{
			// The reset changes the frame immediately, not on OK. The box is then refreshed from
			// the frame, so it shows whatever value the reset left.
			Parameters.ResetSessionNumber();
			txtSession.Text = Parameters.SessionNumber.ToString();
		}


		/// <summary>
		/// Resets odometer and updates display
		/// </summary>
		private void btnResetOdometer_Click(object sender, System.EventArgs e)
		{
			Parameters.ResetOdometer();
			txtOdometer.Text = Parameters.Odometer.ToString();
		}


		/// <summary>
		/// Reset the max rpm recorded for the tell tale display
		/// </summary>
		private void btnResetTellTale_Click(object sender, System.EventArgs e)
		{
			// As with the other resets, the frame changes at once and the display is read back
			// from RPMTellTale.
			Parameters.ResetRPMTellTale();
			txtTellTale.Text = Parameters.RPMTellTale.RPM.ToString();
		}


		/// <summary>
		/// Unticking only disables chkNeutralLow. Its Checked value is kept and is still written by
		/// EncodeParameterFrame.
		/// </summary>
		private void chkGearFromUser2_CheckedChanged(object sender, System.EventArgs e)
		{
			// Make sure that the 'neutral is low' option can only be selected when
			// the gear indicator is driven from user channel 2. This option is
			// not available for user channel 1.
			if( chkGearFromUser2.Checked )
				chkNeutralLow.Enabled = true;
			else
				chkNeutralLow.Enabled = false;
		}

		/// <summary>
		/// Load setup from a file
		/// </summary>
		private void btnLoadSetup_Click(object sender, System.EventArgs e)
		{
			// Create a dialog to open an INI file
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = ResMgr.GetString( "frmLoadSWIS10Setup" );
			dlg.Filter = "Podium Configuration Files (*.pcf)|*.pcf";
			dlg.InitialDirectory = "C:\\Podium";
			dlg.Multiselect = false;
			// Any result other than OK, such as the user cancelling, leaves the frame and the
			// controls untouched.
			if( dlg.ShowDialog() == DialogResult.OK )
			{
				// Parameter Frame is passed to configuration file, updated from INI file,
				// returned and then displayed
				try
				{
					// The current frame is given to the file object before Read, so values the
					// file does not set keep their current values.
					SWIS10ConfigurationFile file = new SWIS10ConfigurationFile();
					file.Filename = dlg.FileName;
					file.Parameters = this.Parameters;
					file.Read();
					// Assigning through the setter enables the controls and decodes again. The
					// dialog then holds the frame object returned by the file.
					this.Parameters = file.Parameters;
					DecodeParameterFrame();
				}
				catch( Exception e2 )
				{
					// The localised message is formatted with the file name, and the exception
					// text is appended directly after it.
					string s = string.Format( ResMgr.GetString( "errLoadSetup" ), dlg.FileName );
					MessageBox.Show( s + e2.Message, ResMgr.GetString( "ProgramName" ),
						MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}
		}


		/// <summary>
		/// Save setup to a file 
		/// </summary>
		private void btnSaveSetup_Click(object sender, System.EventArgs e)
		{
			// Create a dialog to save an INI file 
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Title = ResMgr.GetString( "frmSaveSWIS10Setup" );
			dlg.Filter = "Podium Configuration Files (*.pcf)|*.pcf";
			dlg.OverwritePrompt = true;
			dlg.FileName = "SWIS10Setup";
			dlg.InitialDirectory = "C:\\Podium";
			if( dlg.ShowDialog() == DialogResult.OK )
			{
				// Returns the user selections as an Ini file with an error trapping function
				try
				{
					// Encoding first makes the file hold the values shown on screen. A parse
					// failure during encoding is caught below and reported as a save error.
					EncodeParameterFrame();
					SWIS10ConfigurationFile file = new SWIS10ConfigurationFile();
					file.Parameters = this.Parameters;
					file.Filename = dlg.FileName;
					file.Write();
				}
				catch( Exception e2 )
				{
					string s = string.Format( ResMgr.GetString( "errSaveSetup" ), dlg.FileName );
					MessageBox.Show( s + e2.Message, ResMgr.GetString( "ProgramName" ),
						MessageBoxButtons.OK, MessageBoxIcon.Error );
				}
			}
		}


		/// <summary>
		/// Checks user input and writes new frame to Podium
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Check for divide by zero
			if( (numTurnsPerSample.Value * numMagnets.Value % 4 != 0) ||
				(numTurnsPerSample.Value * numMagnets.Value) == 0 )
			{
				// The product of turns per sample and magnets must be a non-zero multiple of 4.
				// For example, 2 × 2 = 4 passes, while 3 × 1 = 3 and 0 × 5 = 0 are rejected. The
				// form then switches to the Data Logging tab so the user can correct the values.
				MessageBox.Show( ResMgr.GetString( "errWheelTurnsPerSample" ),
					ResMgr.GetString( "ProgramName" ),
					MessageBoxButtons.OK, MessageBoxIcon.Error );	
				tabSetupDataLogger.SelectedTab = tabDataLogging;
				return;
			}

			try
			{
				// Any parse exception stops here with its message shown, before anything is sent;
				// the form stays open.
				EncodeParameterFrame();
			}
			catch( Exception e2 )
			{
				MessageBox.Show( e2.Message, ResMgr.GetString( "ProgramName" ),
					MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}
			SWIS10DataTransferDialog dlgDT = new SWIS10DataTransferDialog();
			// The transfer dialog receives the same frame object that was just encoded, with the
			// action set to write parameters.
			dlgDT.Action = SWIS10DataTransferDialog.DataTransfer.WriteParameters;
			dlgDT.ShowProgressBar = false;
			dlgDT.Parameters = Parameters;
			
			if( dlgDT.ShowDialog() == DialogResult.OK )
			{
				// Setting DialogResult closes this modal form, and only after a successful
				// transfer. Otherwise the form stays open with the encoded frame.
				DialogResult = DialogResult.OK;
			}
		}


		/// <summary>
		/// Event handler for radio buttons 'Click' selection event
		/// This is a strange work around due to column shifting in INI file
		/// </summary>
		private void rdoSpeedWindow_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton rdoSel = (RadioButton)sender;
			// CheckedChanged also fires on the button being unchecked, so only the newly checked
			// button updates the option.
			if( rdoSel.Checked )
			{
				// Rdo button name format is rdoSpeedWindow3, so last character is a digit.
				int x = Int32.Parse( rdoSel.Name.Substring( rdoSel.Name.Length - 1, 1) );
				// For example, rdoSpeedWindow3 gives 3. This cast relies on the enum's numeric
				// values following the same order as the button digits in DecodeParameterFrame's
				// switch.
				m_speedwindowoption = (ParameterFrame.SpeedWindowOption)x;
			}
		}


		/// <summary>
		/// Event handler for RPM Light controls onkey press event
		/// Ensure only numbers have been entered
		/// </summary>
		private void txtRPMLight_OnKeyPress( object sender, KeyPressEventArgs kpea )
		{
			// Digits and backspace pass through unchanged. Every other typed character falls
			// through to be suppressed.
			if( (kpea.KeyChar >= ASCII_0 && kpea.KeyChar <= ASCII_9 ) ||		// 0 to 9
			        kpea.KeyChar == ASCII_BS )									// Backspace
				return;
			
			// Setting Handled stops the text box from inserting the character.
			kpea.Handled = true;
		}


		/// <summary>
		/// Event handler for Gear Indicator controls onkey press event
		/// Ensure only numbers have been entered
		/// </summary>
		private void txtGear_OnKeyPress( object sender, KeyPressEventArgs kpea )
		{
			// Same filter as the RPM light boxes, so only digits and backspace are accepted from
			// the keyboard.
			if( (kpea.KeyChar >= ASCII_0 && kpea.KeyChar <= ASCII_9 ) ||		// 0 to 9
				kpea.KeyChar == ASCII_BS )										// Backspace
				return;
			
			kpea.Handled = true;
		}

	}
}
