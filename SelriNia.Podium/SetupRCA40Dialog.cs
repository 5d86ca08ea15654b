/*
 * A modal dialog that shows and edits an RCA40ParameterFrame across four tabs. Its controls start
 * disabled. Assigning Parameters enables them and copies the frame's fields into the controls
 * through DecodeParameterFrame. OK checks the wheel settings, copies the controls back into the
 * same frame object through EncodeParameterFrame, and then runs an RCA40DataTransferDialog in
 * WriteParameters mode. The dialog closes with OK only if that transfer returns OK. Set Defaults
 * resets the frame and redisplays it, and StopUpdates removes the ways of writing anything back.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace SelriNia.Podium
{
	/// <summary>
	/// Summary description for SetupRCA40.
	/// </summary>
	public class SetupRCA40Dialog : System.Windows.Forms.Form
	{
		private const int ASCII_0 = 48;
		private const int ASCII_9 = 57;
		private const int ASCII_BS = 8;

		private System.Windows.Forms.TabPage tabGeneral;
		private System.Windows.Forms.TabPage tabLapTiming;
		private System.Windows.Forms.TabPage tabDisplay;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblSoftwareRevision;
		private System.Windows.Forms.NumericUpDown numMainChannel;
		private System.Windows.Forms.NumericUpDown numInChannel;
		private System.Windows.Forms.NumericUpDown numHoldTime;
		private System.Windows.Forms.NumericUpDown numBlankTime;
		private System.Windows.Forms.Label lblMainChannel;
		private System.Windows.Forms.Label lblInChannel;
		private System.Windows.Forms.Label lblHoldTime;
		private System.Windows.Forms.Label lblBlankTime;
		private System.Windows.Forms.TabPage tabDataLogging;
		private System.Windows.Forms.CheckBox chkClearMemory;
		private System.Windows.Forms.CheckBox chkHoursMins;
		private System.Windows.Forms.NumericUpDown numMagnets;
		private System.Windows.Forms.NumericUpDown numEnginePulses;
		private System.Windows.Forms.Label lblMagnets;
		private System.Windows.Forms.Label lblEnginePulses;
		private System.Windows.Forms.TabControl tabSetupDataLogger;
		private System.Windows.Forms.Button btnSetDefaults;
		private System.Windows.Forms.Label lblTurnsPerSample;
		private System.Windows.Forms.Label lblCircumference;
		private System.Windows.Forms.NumericUpDown numCircumference;
		private System.Windows.Forms.NumericUpDown numTurnsPerSample;
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Label lblSessionNumber;
		private System.Windows.Forms.NumericUpDown numSessionNumber;
		private System.Windows.Forms.Label lblDriverCode;
		private System.Windows.Forms.NumericUpDown numDriverCode;
		private System.Windows.Forms.Label lblTrackCode;
		private System.Windows.Forms.CheckBox chkBacklightOn;
		private System.Windows.Forms.CheckBox chkBacklightHold;
		private System.Windows.Forms.Label lblBarGraphRange;
		private System.Windows.Forms.ComboBox cboBarGraphRange;
		private System.Windows.Forms.GroupBox grpTopLeftDisplay;
		private System.Windows.Forms.RadioButton rdoLapsCompleted;
		private System.Windows.Forms.RadioButton rdoElapsedTime;
		private System.Windows.Forms.RadioButton rdoUserChannel1;
		private System.Windows.Forms.RadioButton rdoUserChannel2;
		private System.Windows.Forms.RadioButton rdoWheelSpeed;
		private System.Windows.Forms.RadioButton rdoRelativeTime;
		private System.Windows.Forms.RadioButton rdoEngineSpeed;
		private System.Windows.Forms.CheckBox chkPerformanceMode;
		private System.Windows.Forms.GroupBox grpPerformanceDisplay;
		private System.Windows.Forms.GroupBox grpTopRightDisplay;
		private System.Windows.Forms.NumericUpDown numTrackCode;
		private System.Windows.Forms.NumericUpDown numMinTachoPulse;
		private System.Windows.Forms.Label lblMinTachoPulse;

		/// <summary>
		/// The frame being edited, which stays null until Parameters is set. EncodeParameterFrame
		/// writes into this same object before the transfer runs, so the frame already holds the
		/// edited values even when the transfer dialog does not return OK.
		/// </summary>
		private RCA40ParameterFrame m_parameterframe;

		private System.Resources.ResourceManager ResMgr;

        private System.ComponentModel.Container components = null;

		public SetupRCA40Dialog()
		{
			InitializeComponent();

			// Every caption below is looked up by key in the PodiumStrings resources of the
			// PodiumPlus assembly. ResourceManager.GetString returns null for a key that is not
			// present.
			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);

			//
			// Localised string resources
			//
			this.Text = ResMgr.GetString("frmSetupDataLogger");
			this.tabGeneral.Text = ResMgr.GetString("tabGeneral");
			lblProduct.Text = ResMgr.GetString("lblProductRCA40");
			// The " ?" stays in place until DecodeParameterFrame replaces it with the frame's
			// actual SoftwareRevision.
			lblSoftwareRevision.Text = ResMgr.GetString("lblSoftwareRevision") + " ?";
			lblSessionNumber.Text = ResMgr.GetString("lblSessionNumber");
			lblDriverCode.Text = ResMgr.GetString("lblDriverCode");
			lblTrackCode.Text = ResMgr.GetString("lblTrackCode");
			this.tabLapTiming.Text = ResMgr.GetString("tabLapTiming");
			lblMainChannel.Text = ResMgr.GetString("lblMainChannel");
			lblInChannel.Text = ResMgr.GetString("lblInChannel");
			lblHoldTime.Text = ResMgr.GetString("lblHoldTime");
			lblBlankTime.Text = ResMgr.GetString("lblBlankTime");
			this.tabDisplay.Text = ResMgr.GetString("tabDisplay");
			chkBacklightOn.Text = ResMgr.GetString("chkBacklightOn");
			chkBacklightHold.Text = ResMgr.GetString("chkBacklightHold");
			chkHoursMins.Text = ResMgr.GetString("chkHoursMins");
			grpPerformanceDisplay.Text = ResMgr.GetString("grpPerformanceDisplay");
			lblBarGraphRange.Text = ResMgr.GetString("lblBarGraphRange");
			grpTopLeftDisplay.Text = ResMgr.GetString("grpTopLeftDisplay");
			rdoLapsCompleted.Text = ResMgr.GetString("rdoLapsCompleted");
			rdoElapsedTime.Text = ResMgr.GetString("rdoElapsedTime");
			rdoUserChannel1.Text = ResMgr.GetString("rdoUserChannel1");
			rdoUserChannel2.Text = ResMgr.GetString("rdoUserChannel2");
			rdoEngineSpeed.Text = ResMgr.GetString("rdoEngineSpeed");
			grpTopRightDisplay.Text = ResMgr.GetString("grpTopRightDisplay");
			rdoWheelSpeed.Text = ResMgr.GetString("rdoWheelSpeed");
			rdoRelativeTime.Text = ResMgr.GetString("rdoRelativeTime");
			tabDataLogging.Text = ResMgr.GetString("tabDataLogging");
			lblMagnets.Text = ResMgr.GetString("lblMagnets");
			lblTurnsPerSample.Text = ResMgr.GetString("lblTurnsPerSample");
			lblCircumference.Text = ResMgr.GetString("lblCircumference");
			lblEnginePulses.Text = ResMgr.GetString("lblEnginePulses");
		    lblMinTachoPulse.Text = ResMgr.GetString("lblMinTachoPulse");
			chkPerformanceMode.Text = ResMgr.GetString("chkPerformanceMode");
			chkClearMemory.Text = ResMgr.GetString("chkClearMemory");
			btnSetDefaults.Text = ResMgr.GetString("btnSetDefaults");
			btnOK.Text = ResMgr.GetString("btnOK");
			btnCancel.Text = ResMgr.GetString("btnCancel");

			// The items must be added before DecodeParameterFrame sets SelectedIndex from
			// BarGraphRange.Index. EncodeParameterFrame builds the range back from SelectedIndex,
			// so the list order must match the range index.
			cboBarGraphRange.Items.AddRange(RCA40BarGraphRange.BarGraphRangeOptions());

			// Until comms is established and parameter frame is setup.
			tabSetupDataLogger.Enabled = false;
			btnSetDefaults.Enabled = false;
			btnOK.Enabled = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}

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
            this.numTrackCode = new System.Windows.Forms.NumericUpDown();
            this.lblTrackCode = new System.Windows.Forms.Label();
            this.numDriverCode = new System.Windows.Forms.NumericUpDown();
            this.lblDriverCode = new System.Windows.Forms.Label();
            this.numSessionNumber = new System.Windows.Forms.NumericUpDown();
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblSoftwareRevision = new System.Windows.Forms.Label();
            this.lblSessionNumber = new System.Windows.Forms.Label();
            this.tabLapTiming = new System.Windows.Forms.TabPage();
            this.lblBlankTime = new System.Windows.Forms.Label();
            this.numBlankTime = new System.Windows.Forms.NumericUpDown();
            this.lblMainChannel = new System.Windows.Forms.Label();
            this.lblHoldTime = new System.Windows.Forms.Label();
            this.numHoldTime = new System.Windows.Forms.NumericUpDown();
            this.numInChannel = new System.Windows.Forms.NumericUpDown();
            this.numMainChannel = new System.Windows.Forms.NumericUpDown();
            this.lblInChannel = new System.Windows.Forms.Label();
            this.tabDisplay = new System.Windows.Forms.TabPage();
            this.chkBacklightHold = new System.Windows.Forms.CheckBox();
            this.chkBacklightOn = new System.Windows.Forms.CheckBox();
            this.chkHoursMins = new System.Windows.Forms.CheckBox();
            this.grpPerformanceDisplay = new System.Windows.Forms.GroupBox();
            this.grpTopRightDisplay = new System.Windows.Forms.GroupBox();
            this.rdoRelativeTime = new System.Windows.Forms.RadioButton();
            this.rdoWheelSpeed = new System.Windows.Forms.RadioButton();
            this.grpTopLeftDisplay = new System.Windows.Forms.GroupBox();
            this.rdoEngineSpeed = new System.Windows.Forms.RadioButton();
            this.rdoUserChannel2 = new System.Windows.Forms.RadioButton();
            this.rdoUserChannel1 = new System.Windows.Forms.RadioButton();
            this.rdoElapsedTime = new System.Windows.Forms.RadioButton();
            this.rdoLapsCompleted = new System.Windows.Forms.RadioButton();
            this.cboBarGraphRange = new System.Windows.Forms.ComboBox();
            this.lblBarGraphRange = new System.Windows.Forms.Label();
            this.tabDataLogging = new System.Windows.Forms.TabPage();
            this.lblEnginePulses = new System.Windows.Forms.Label();
            this.lblCircumference = new System.Windows.Forms.Label();
            this.lblTurnsPerSample = new System.Windows.Forms.Label();
            this.lblMagnets = new System.Windows.Forms.Label();
            this.numEnginePulses = new System.Windows.Forms.NumericUpDown();
            this.numCircumference = new System.Windows.Forms.NumericUpDown();
            this.numTurnsPerSample = new System.Windows.Forms.NumericUpDown();
            this.numMagnets = new System.Windows.Forms.NumericUpDown();
            this.chkClearMemory = new System.Windows.Forms.CheckBox();
            this.chkPerformanceMode = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSetDefaults = new System.Windows.Forms.Button();
            this.numMinTachoPulse = new System.Windows.Forms.NumericUpDown();
            this.lblMinTachoPulse = new System.Windows.Forms.Label();
            this.tabSetupDataLogger.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTrackCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDriverCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSessionNumber)).BeginInit();
            this.tabLapTiming.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBlankTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHoldTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInChannel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMainChannel)).BeginInit();
            this.tabDisplay.SuspendLayout();
            this.grpPerformanceDisplay.SuspendLayout();
            this.grpTopRightDisplay.SuspendLayout();
            this.grpTopLeftDisplay.SuspendLayout();
            this.tabDataLogging.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEnginePulses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCircumference)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTurnsPerSample)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMagnets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinTachoPulse)).BeginInit();
            this.SuspendLayout();
            // 
            // tabSetupDataLogger
            // 
            this.tabSetupDataLogger.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.tabGeneral,
            this.tabLapTiming,
            this.tabDisplay,
            this.tabDataLogging});
            this.tabSetupDataLogger.Location = new System.Drawing.Point(4, 0);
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
            this.numTrackCode,
            this.lblTrackCode,
            this.numDriverCode,
            this.lblDriverCode,
            this.numSessionNumber,
            this.lblProduct,
            this.lblSoftwareRevision,
            this.lblSessionNumber});
            this.tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Size = new System.Drawing.Size(312, 278);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = "General";
            // 
            // numTrackCode
            // 
            this.numTrackCode.Location = new System.Drawing.Point(176, 176);
            this.numTrackCode.Maximum = new System.Decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numTrackCode.Name = "numTrackCode";
            this.numTrackCode.Size = new System.Drawing.Size(40, 20);
            this.numTrackCode.TabIndex = 9;
            this.numTrackCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblTrackCode
            // 
            this.lblTrackCode.Location = new System.Drawing.Point(80, 176);
            this.lblTrackCode.Name = "lblTrackCode";
            this.lblTrackCode.TabIndex = 8;
            this.lblTrackCode.Text = "Track code:";
            this.lblTrackCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numDriverCode
            // 
            this.numDriverCode.Location = new System.Drawing.Point(176, 144);
            this.numDriverCode.Maximum = new System.Decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numDriverCode.Name = "numDriverCode";
            this.numDriverCode.Size = new System.Drawing.Size(40, 20);
            this.numDriverCode.TabIndex = 7;
            this.numDriverCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblDriverCode
            // 
            this.lblDriverCode.Location = new System.Drawing.Point(80, 144);
            this.lblDriverCode.Name = "lblDriverCode";
            this.lblDriverCode.TabIndex = 6;
            this.lblDriverCode.Text = "Driver code:";
            this.lblDriverCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numSessionNumber
            // 
            this.numSessionNumber.Location = new System.Drawing.Point(176, 112);
            this.numSessionNumber.Maximum = new System.Decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numSessionNumber.Name = "numSessionNumber";
            this.numSessionNumber.Size = new System.Drawing.Size(40, 20);
            this.numSessionNumber.TabIndex = 5;
            this.numSessionNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblProduct
            // 
            this.lblProduct.Location = new System.Drawing.Point(8, 8);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(296, 16);
            this.lblProduct.TabIndex = 0;
            this.lblProduct.Text = "Farringdon Instruments RCA40";
            this.lblProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSoftwareRevision
            // 
            this.lblSoftwareRevision.Location = new System.Drawing.Point(80, 48);
            this.lblSoftwareRevision.Name = "lblSoftwareRevision";
            this.lblSoftwareRevision.Size = new System.Drawing.Size(136, 16);
            this.lblSoftwareRevision.TabIndex = 2;
            this.lblSoftwareRevision.Text = "Software revision";
            this.lblSoftwareRevision.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSessionNumber
            // 
            this.lblSessionNumber.Location = new System.Drawing.Point(80, 112);
            this.lblSessionNumber.Name = "lblSessionNumber";
            this.lblSessionNumber.Size = new System.Drawing.Size(96, 24);
            this.lblSessionNumber.TabIndex = 4;
            this.lblSessionNumber.Text = "Session number:";
            this.lblSessionNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.tabLapTiming.Location = new System.Drawing.Point(4, 22);
            this.tabLapTiming.Name = "tabLapTiming";
            this.tabLapTiming.Size = new System.Drawing.Size(312, 278);
            this.tabLapTiming.TabIndex = 1;
            this.tabLapTiming.Text = "Lap Timing";
            // 
            // lblBlankTime
            // 
            this.lblBlankTime.Location = new System.Drawing.Point(72, 160);
            this.lblBlankTime.Name = "lblBlankTime";
            this.lblBlankTime.Size = new System.Drawing.Size(120, 23);
            this.lblBlankTime.TabIndex = 6;
            this.lblBlankTime.Text = "Blank time in seconds:";
            this.lblBlankTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numBlankTime
            // 
            this.numBlankTime.Location = new System.Drawing.Point(192, 160);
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
            this.lblMainChannel.Location = new System.Drawing.Point(72, 64);
            this.lblMainChannel.Name = "lblMainChannel";
            this.lblMainChannel.Size = new System.Drawing.Size(120, 23);
            this.lblMainChannel.TabIndex = 0;
            this.lblMainChannel.Text = "Main channel:";
            this.lblMainChannel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblHoldTime
            // 
            this.lblHoldTime.Location = new System.Drawing.Point(72, 128);
            this.lblHoldTime.Name = "lblHoldTime";
            this.lblHoldTime.Size = new System.Drawing.Size(120, 23);
            this.lblHoldTime.TabIndex = 4;
            this.lblHoldTime.Text = "Hold time in seconds:";
            this.lblHoldTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numHoldTime
            // 
            this.numHoldTime.Location = new System.Drawing.Point(192, 128);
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
            this.numInChannel.Location = new System.Drawing.Point(192, 96);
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
            this.numMainChannel.Location = new System.Drawing.Point(192, 64);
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
            this.lblInChannel.Location = new System.Drawing.Point(72, 96);
            this.lblInChannel.Name = "lblInChannel";
            this.lblInChannel.Size = new System.Drawing.Size(120, 23);
            this.lblInChannel.TabIndex = 2;
            this.lblInChannel.Text = "IN channel:";
            this.lblInChannel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabDisplay
            // 
            this.tabDisplay.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.chkBacklightHold,
            this.chkBacklightOn,
            this.chkHoursMins,
            this.grpPerformanceDisplay});
            this.tabDisplay.Location = new System.Drawing.Point(4, 22);
            this.tabDisplay.Name = "tabDisplay";
            this.tabDisplay.Size = new System.Drawing.Size(312, 278);
            this.tabDisplay.TabIndex = 5;
            this.tabDisplay.Text = "Display";
            // 
            // chkBacklightHold
            // 
            this.chkBacklightHold.Location = new System.Drawing.Point(24, 40);
            this.chkBacklightHold.Name = "chkBacklightHold";
            this.chkBacklightHold.Size = new System.Drawing.Size(176, 16);
            this.chkBacklightHold.TabIndex = 3;
            this.chkBacklightHold.Text = "Backlight on for hold time only";
            // 
            // chkBacklightOn
            // 
            this.chkBacklightOn.Location = new System.Drawing.Point(24, 16);
            this.chkBacklightOn.Name = "chkBacklightOn";
            this.chkBacklightOn.Size = new System.Drawing.Size(104, 16);
            this.chkBacklightOn.TabIndex = 2;
            this.chkBacklightOn.Text = "Backlight on";
            // 
            // chkHoursMins
            // 
            this.chkHoursMins.Location = new System.Drawing.Point(160, 16);
            this.chkHoursMins.Name = "chkHoursMins";
            this.chkHoursMins.Size = new System.Drawing.Size(136, 16);
            this.chkHoursMins.TabIndex = 1;
            this.chkHoursMins.Text = "Display hours/minutes";
            // 
            // grpPerformanceDisplay
            // 
            this.grpPerformanceDisplay.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.grpTopRightDisplay,
            this.grpTopLeftDisplay,
            this.cboBarGraphRange,
            this.lblBarGraphRange});
            this.grpPerformanceDisplay.Location = new System.Drawing.Point(8, 72);
            this.grpPerformanceDisplay.Name = "grpPerformanceDisplay";
            this.grpPerformanceDisplay.Size = new System.Drawing.Size(296, 200);
            this.grpPerformanceDisplay.TabIndex = 4;
            this.grpPerformanceDisplay.TabStop = false;
            this.grpPerformanceDisplay.Text = "Performance Display";
            // 
            // grpTopRightDisplay
            // 
            this.grpTopRightDisplay.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.rdoRelativeTime,
            this.rdoWheelSpeed});
            this.grpTopRightDisplay.Location = new System.Drawing.Point(152, 48);
            this.grpTopRightDisplay.Name = "grpTopRightDisplay";
            this.grpTopRightDisplay.Size = new System.Drawing.Size(136, 144);
            this.grpTopRightDisplay.TabIndex = 3;
            this.grpTopRightDisplay.TabStop = false;
            this.grpTopRightDisplay.Text = "Top Right";
            // 
            // rdoRelativeTime
            // 
            this.rdoRelativeTime.Location = new System.Drawing.Point(16, 48);
            this.rdoRelativeTime.Name = "rdoRelativeTime";
            this.rdoRelativeTime.Size = new System.Drawing.Size(104, 16);
            this.rdoRelativeTime.TabIndex = 1;
            this.rdoRelativeTime.Text = "Relative time";
            // 
            // rdoWheelSpeed
            // 
            this.rdoWheelSpeed.Location = new System.Drawing.Point(16, 24);
            this.rdoWheelSpeed.Name = "rdoWheelSpeed";
            this.rdoWheelSpeed.Size = new System.Drawing.Size(104, 16);
            this.rdoWheelSpeed.TabIndex = 0;
            this.rdoWheelSpeed.Text = "Wheel speed";
            // 
            // grpTopLeftDisplay
            // 
            this.grpTopLeftDisplay.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.rdoEngineSpeed,
            this.rdoUserChannel2,
            this.rdoUserChannel1,
            this.rdoElapsedTime,
            this.rdoLapsCompleted});
            this.grpTopLeftDisplay.Location = new System.Drawing.Point(8, 48);
            this.grpTopLeftDisplay.Name = "grpTopLeftDisplay";
            this.grpTopLeftDisplay.Size = new System.Drawing.Size(136, 144);
            this.grpTopLeftDisplay.TabIndex = 2;
            this.grpTopLeftDisplay.TabStop = false;
            this.grpTopLeftDisplay.Text = "Top Left";
            // 
            // rdoEngineSpeed
            // 
            this.rdoEngineSpeed.Location = new System.Drawing.Point(16, 120);
            this.rdoEngineSpeed.Name = "rdoEngineSpeed";
            this.rdoEngineSpeed.Size = new System.Drawing.Size(104, 16);
            this.rdoEngineSpeed.TabIndex = 4;
            this.rdoEngineSpeed.Text = "Engine speed";
            // 
            // rdoUserChannel2
            // 
            this.rdoUserChannel2.Location = new System.Drawing.Point(16, 96);
            this.rdoUserChannel2.Name = "rdoUserChannel2";
            this.rdoUserChannel2.Size = new System.Drawing.Size(104, 16);
            this.rdoUserChannel2.TabIndex = 3;
            this.rdoUserChannel2.Text = "User channel 2";
            // 
            // rdoUserChannel1
            // 
            this.rdoUserChannel1.Location = new System.Drawing.Point(16, 72);
            this.rdoUserChannel1.Name = "rdoUserChannel1";
            this.rdoUserChannel1.Size = new System.Drawing.Size(104, 16);
            this.rdoUserChannel1.TabIndex = 2;
            this.rdoUserChannel1.Text = "User channel 1";
            // 
            // rdoElapsedTime
            // 
            this.rdoElapsedTime.Location = new System.Drawing.Point(16, 48);
            this.rdoElapsedTime.Name = "rdoElapsedTime";
            this.rdoElapsedTime.Size = new System.Drawing.Size(104, 16);
            this.rdoElapsedTime.TabIndex = 1;
            this.rdoElapsedTime.Text = "Elapsed time";
            // 
            // rdoLapsCompleted
            // 
            this.rdoLapsCompleted.Location = new System.Drawing.Point(16, 24);
            this.rdoLapsCompleted.Name = "rdoLapsCompleted";
            this.rdoLapsCompleted.Size = new System.Drawing.Size(104, 16);
            this.rdoLapsCompleted.TabIndex = 0;
            this.rdoLapsCompleted.Text = "Laps completed";
            // 
            // cboBarGraphRange
            // 
            this.cboBarGraphRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBarGraphRange.Location = new System.Drawing.Point(192, 16);
            this.cboBarGraphRange.Name = "cboBarGraphRange";
            this.cboBarGraphRange.Size = new System.Drawing.Size(88, 21);
            this.cboBarGraphRange.TabIndex = 1;
            // 
            // lblBarGraphRange
            // 
            this.lblBarGraphRange.Location = new System.Drawing.Point(40, 16);
            this.lblBarGraphRange.Name = "lblBarGraphRange";
            this.lblBarGraphRange.Size = new System.Drawing.Size(152, 23);
            this.lblBarGraphRange.TabIndex = 0;
            this.lblBarGraphRange.Text = "Bar graph range in seconds:";
            this.lblBarGraphRange.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabDataLogging
            // 
            this.tabDataLogging.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblMinTachoPulse,
            this.numMinTachoPulse,
            this.lblEnginePulses,
            this.lblCircumference,
            this.lblTurnsPerSample,
            this.lblMagnets,
            this.numEnginePulses,
            this.numCircumference,
            this.numTurnsPerSample,
            this.numMagnets,
            this.chkClearMemory,
            this.chkPerformanceMode});
            this.tabDataLogging.Location = new System.Drawing.Point(4, 22);
            this.tabDataLogging.Name = "tabDataLogging";
            this.tabDataLogging.Size = new System.Drawing.Size(312, 278);
            this.tabDataLogging.TabIndex = 7;
            this.tabDataLogging.Text = "Data Logging";
            // 
            // lblEnginePulses
            // 
            this.lblEnginePulses.Location = new System.Drawing.Point(40, 120);
            this.lblEnginePulses.Name = "lblEnginePulses";
            this.lblEnginePulses.Size = new System.Drawing.Size(184, 23);
            this.lblEnginePulses.TabIndex = 6;
            this.lblEnginePulses.Text = "Number of pulses for 2 engine revs:";
            this.lblEnginePulses.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCircumference
            // 
            this.lblCircumference.Location = new System.Drawing.Point(40, 88);
            this.lblCircumference.Name = "lblCircumference";
            this.lblCircumference.Size = new System.Drawing.Size(184, 23);
            this.lblCircumference.TabIndex = 4;
            this.lblCircumference.Text = "Wheel circumference in cm:";
            this.lblCircumference.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTurnsPerSample
            // 
            this.lblTurnsPerSample.Location = new System.Drawing.Point(40, 56);
            this.lblTurnsPerSample.Name = "lblTurnsPerSample";
            this.lblTurnsPerSample.Size = new System.Drawing.Size(184, 23);
            this.lblTurnsPerSample.TabIndex = 2;
            this.lblTurnsPerSample.Text = "Number of wheel turns per sample:";
            this.lblTurnsPerSample.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMagnets
            // 
            this.lblMagnets.Location = new System.Drawing.Point(40, 24);
            this.lblMagnets.Name = "lblMagnets";
            this.lblMagnets.Size = new System.Drawing.Size(184, 23);
            this.lblMagnets.TabIndex = 0;
            this.lblMagnets.Text = "Number of magnets:";
            this.lblMagnets.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numEnginePulses
            // 
            this.numEnginePulses.Location = new System.Drawing.Point(224, 120);
            this.numEnginePulses.Name = "numEnginePulses";
            this.numEnginePulses.Size = new System.Drawing.Size(40, 20);
            this.numEnginePulses.TabIndex = 7;
            this.numEnginePulses.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // numCircumference
            // 
            this.numCircumference.Location = new System.Drawing.Point(224, 88);
            this.numCircumference.Maximum = new System.Decimal(new int[] {
            999,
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
            this.numTurnsPerSample.Location = new System.Drawing.Point(224, 56);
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
            this.numMagnets.Location = new System.Drawing.Point(224, 24);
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
            this.chkClearMemory.Location = new System.Drawing.Point(32, 224);
            this.chkClearMemory.Name = "chkClearMemory";
            this.chkClearMemory.Size = new System.Drawing.Size(160, 24);
            this.chkClearMemory.TabIndex = 9;
            this.chkClearMemory.Text = "Clear data logging memory";
            // 
            // chkPerformanceMode
            // 
            this.chkPerformanceMode.Location = new System.Drawing.Point(32, 192);
            this.chkPerformanceMode.Name = "chkPerformanceMode";
            this.chkPerformanceMode.Size = new System.Drawing.Size(256, 24);
            this.chkPerformanceMode.TabIndex = 8;
            this.chkPerformanceMode.Text = "Enable performance display and data logging";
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
            // btnSetDefaults
            // 
            this.btnSetDefaults.Location = new System.Drawing.Point(88, 312);
            this.btnSetDefaults.Name = "btnSetDefaults";
            this.btnSetDefaults.TabIndex = 1;
            this.btnSetDefaults.Text = "Set Defaults";
            this.btnSetDefaults.Click += new System.EventHandler(this.btnSetDefaults_Click);
            // 
            // numMinTachoPulse
            // 
            this.numMinTachoPulse.Increment = new System.Decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numMinTachoPulse.Location = new System.Drawing.Point(224, 152);
            this.numMinTachoPulse.Maximum = new System.Decimal(new int[] {
            510,
            0,
            0,
            0});
            this.numMinTachoPulse.Name = "numMinTachoPulse";
            this.numMinTachoPulse.Size = new System.Drawing.Size(40, 20);
            this.numMinTachoPulse.TabIndex = 10;
            this.numMinTachoPulse.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblMinTachoPulse
            // 
            this.lblMinTachoPulse.Location = new System.Drawing.Point(40, 152);
            this.lblMinTachoPulse.Name = "lblMinTachoPulse";
            this.lblMinTachoPulse.Size = new System.Drawing.Size(176, 23);
            this.lblMinTachoPulse.TabIndex = 11;
            this.lblMinTachoPulse.Text = "Minimum tacho pulse width in ms:";
            this.lblMinTachoPulse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SetupRCA40Dialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(330, 344);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.btnSetDefaults,
            this.btnCancel,
            this.btnOK,
            this.tabSetupDataLogger});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupRCA40Dialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SetupRCA40Dialog";
            this.tabSetupDataLogger.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numTrackCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDriverCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSessionNumber)).EndInit();
            this.tabLapTiming.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numBlankTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHoldTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInChannel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMainChannel)).EndInit();
            this.tabDisplay.ResumeLayout(false);
            this.grpPerformanceDisplay.ResumeLayout(false);
            this.grpTopRightDisplay.ResumeLayout(false);
            this.grpTopLeftDisplay.ResumeLayout(false);
            this.tabDataLogging.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numEnginePulses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCircumference)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTurnsPerSample)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMagnets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinTachoPulse)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

		public RCA40ParameterFrame Parameters
		{
			get
			{
				return m_parameterframe;
			} 
			set
			{
				m_parameterframe = value;
				// Assigning null stores null but leaves the controls in whatever enabled state
				// they already had.
				if (m_parameterframe != null)
				{
					this.tabSetupDataLogger.Enabled = true;
					this.btnSetDefaults.Enabled = true;
					this.btnOK.Enabled = true;

					DecodeParameterFrame();
					// On revisions below 40 the minimum tacho pulse field is hidden. Its control
					// was still loaded from the frame just above, so EncodeParameterFrame writes
					// that loaded value back unchanged.
					if (m_parameterframe.SoftwareRevision < 40)
					{
						lblMinTachoPulse.Visible = false;
						numMinTachoPulse.Visible = false;
					}
				}
			}
		}

		/// <summary>
		/// Hides OK and Set Defaults and relabels Cancel as Close. Cancel keeps
		/// DialogResult.Cancel, so closing the dialog this way always returns Cancel and nothing is
		/// written to the logger.
		/// </summary>
		public void StopUpdates()
		{
			btnSetDefaults.Visible = false;
			btnOK.Visible = false;
			btnCancel.Text = ResMgr.GetString("btnClose");
		}

		/// <summary>
		/// Setting this replaces the localised caption that the constructor assigned.
		/// </summary>
		public String Title
		{
			get
			{
				return this.Text;
			}
			set
			{
				this.Text = value;
			}
		}

		/// <summary>
		/// Copies every frame field into its control. NumericUpDown.Value throws
		/// ArgumentOutOfRangeException outside Minimum..Maximum. Minimum is 0 for every field here,
		/// and the maximums are 255 for most fields, 999 for circumference and 510 for minimum
		/// tacho pulse. numEnginePulses keeps the NumericUpDown default maximum of 100, so a frame
		/// with PulsesPer2Rev of 120 throws here.
		/// </summary>
		private void DecodeParameterFrame()
		{
			lblSoftwareRevision.Text = ResMgr.GetString("lblSoftwareRevision") + " " + Parameters.SoftwareRevision.ToString();

			numSessionNumber.Value = Parameters.Session;
			numDriverCode.Value = Parameters.Driver;
			numTrackCode.Value = Parameters.Track;
			numMainChannel.Value = Parameters.ChannelNumber;
			numInChannel.Value = Parameters.InChannel;
			numHoldTime.Value = Parameters.HoldTime;
			numBlankTime.Value = Parameters.BlankTime;
			chkBacklightOn.Checked = Parameters.BacklightOn;
			chkBacklightHold.Checked = Parameters.BacklightHold;
			chkHoursMins.Checked = Parameters.HoursMins;
			cboBarGraphRange.SelectedIndex = Parameters.BarGraphRange.Index;
			// These five radio buttons share grpTopLeftDisplay, so checking one unchecks the
			// others. If the frame has several of these flags true, the last one assigned in this
			// order stays checked. If none is true, none is checked.
			rdoLapsCompleted.Checked = Parameters.LapsCompleted;
			rdoElapsedTime.Checked = Parameters.ElapsedTime;
			rdoUserChannel1.Checked = Parameters.UserChannel1;
			rdoUserChannel2.Checked = Parameters.UserChannel2;
			rdoEngineSpeed.Checked = Parameters.EngineSpeed;
			// Both buttons are derived from the single Speed flag, so exactly one of the top-right
			// pair is checked: Speed true selects wheel speed and false selects relative time.
			rdoRelativeTime.Checked = Parameters.Speed == false;
			rdoWheelSpeed.Checked = Parameters.Speed;
			numMagnets.Value = Parameters.WheelMagnets;
			numTurnsPerSample.Value = Parameters.WheelInterrupts;
			numCircumference.Value = Parameters.WheelCircumference;
			numEnginePulses.Value = Parameters.PulsesPer2Rev;
			numMinTachoPulse.Value = Parameters.MinTachoPulse;
			chkPerformanceMode.Checked = Parameters.PerformanceMode;
		}

		/// <summary>
		/// Copies the controls back into the frame. The byte casts cannot overflow because each of
		/// those controls has a maximum of at most 255. Circumference and tacho pulse go into int
		/// fields because their ranges reach 999 and 510.
		/// </summary>
		private void EncodeParameterFrame()
		{
			Parameters.Session = (byte)numSessionNumber.Value;
			Parameters.Driver = (byte)numDriverCode.Value;
			Parameters.Track = (byte)numTrackCode.Value;
			Parameters.HoldTime = (byte)numHoldTime.Value;
			Parameters.BlankTime = (byte)numBlankTime.Value;
			Parameters.ChannelNumber = (byte)numMainChannel.Value;
			Parameters.InChannel = (byte)numInChannel.Value;
			Parameters.BacklightOn = chkBacklightOn.Checked;
			Parameters.BacklightHold = chkBacklightHold.Checked;
			Parameters.HoursMins = chkHoursMins.Checked;
			Parameters.BarGraphRange = new RCA40BarGraphRange((byte)cboBarGraphRange.SelectedIndex);
			Parameters.PerformanceMode = chkPerformanceMode.Checked;
			Parameters.LapsCompleted = rdoLapsCompleted.Checked;
			Parameters.ElapsedTime = rdoElapsedTime.Checked;
			Parameters.UserChannel1 = rdoUserChannel1.Checked;
			Parameters.UserChannel2 = rdoUserChannel2.Checked;
			Parameters.EngineSpeed = rdoEngineSpeed.Checked;
			// Only the wheel-speed button is read. Relative time is simply the false value of
			// Speed.
			Parameters.Speed = rdoWheelSpeed.Checked;
			Parameters.WheelMagnets = (byte)numMagnets.Value;
			Parameters.WheelCircumference = (int)numCircumference.Value;
			Parameters.WheelInterrupts = (byte)numTurnsPerSample.Value;
			Parameters.PulsesPer2Rev = (byte)numEnginePulses.Value;
			Parameters.MinTachoPulse = (int)numMinTachoPulse.Value;
			Parameters.PerformanceMode = chkPerformanceMode.Checked;
			// The clear-memory box is never loaded from the frame, so it starts unchecked. Ticking
			// it only asks the frame to reset its lap memory as part of this write.
			if (chkClearMemory.Checked)
			{
				Parameters.ResetLapMemory();
			}
		}

		/// <summary>
		/// Resets the in-memory frame and then redisplays it. Nothing reaches the logger until OK
		/// is pressed.
		/// </summary>
		private void btnSetDefaults_Click(object sender, System.EventArgs e)
		{
			Parameters.SetDefaults();
			DecodeParameterFrame();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The product of wheel turns per sample and magnets must be a non-zero multiple of 4.
			// For example, 2 magnets × 2 turns = 4 passes, 3 × 1 = 3 is rejected, and any zero
			// value gives 0, which is rejected.
			if (((numTurnsPerSample.Value * numMagnets.Value) % 4 != 0) ||
				(numTurnsPerSample.Value * numMagnets.Value == 0))
			{
				MessageBox.Show(ResMgr.GetString("errWheelTurnsPerSample"), ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				// Switches to the Data Logging tab, where both offending fields are, and keeps the
				// dialog open.
				tabSetupDataLogger.SelectedTab = this.tabDataLogging;
				return;
			}
			EncodeParameterFrame();
			RCA40DataTransferDialog RCA40DataTransferDlg = new RCA40DataTransferDialog();
			RCA40DataTransferDlg.Action = RCA40DataTransferDialog.DataTransfer.WriteParameters;
			RCA40DataTransferDlg.ShowProgressBar = false;
			RCA40DataTransferDlg.Parameters = Parameters;
			// btnOK has no DialogResult of its own, so the setup dialog stays open after a failed
			// or cancelled transfer. Setting DialogResult to OK here is what closes it.
			if (RCA40DataTransferDlg.ShowDialog() == DialogResult.OK) 
			{
				this.DialogResult = DialogResult.OK;
			}
		}
    }
}
