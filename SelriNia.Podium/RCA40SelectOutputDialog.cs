/*
 * Shows a fixed-size modal dialog where the user picks which graphs, reports and histograms to
 * produce, plus at most one X-Y plot. The caller sets Output before showing the dialog. That loads
 * every check box and the two plot radio buttons from a SelectedOutput and keeps the value as a
 * baseline. After the dialog closes, reading Output builds a new SelectedOutput from the controls,
 * and Changed reports whether any control now differs from that baseline. Clear All unchecks every
 * box and moves the X-Y choice back to None.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using RCA40 = SelriNia.Podium;

namespace SelriNia.Podium
{
	/// <summary>
	/// Dialog for choosing the graphs, reports, histograms and X-Y plots to output.
	/// </summary>
	public class RCA40SelectOutputDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnClearAll;
		private System.Windows.Forms.GroupBox grpGraphs;
		private System.Windows.Forms.GroupBox grpHistograms;
		private System.Windows.Forms.GroupBox grpXYPlots;
		private System.Windows.Forms.CheckBox chkGraphTimeDifference;
		private System.Windows.Forms.CheckBox chkGraphGearRatio;
		private System.Windows.Forms.CheckBox chkGraphUserChannel2;
		private System.Windows.Forms.CheckBox chkGraphWheelSpeed;
		private System.Windows.Forms.CheckBox chkGraphEngineSpeed;
		private System.Windows.Forms.CheckBox chkHistogramGearRatio;
		private System.Windows.Forms.CheckBox chkHistogramUserChannel2;
		private System.Windows.Forms.CheckBox chkHistogramUserChannel1;
		private System.Windows.Forms.CheckBox chkHistogramWheelSpeed;
		private System.Windows.Forms.CheckBox chkHistogramEngineSpeed;
		private System.Windows.Forms.GroupBox grpReports;
		private System.Windows.Forms.CheckBox chkReportSplit;
		private System.Windows.Forms.CheckBox chkReportSpeed;
		private System.Windows.Forms.CheckBox chkReportMinMax;
		/// <summary>
		/// These three radio buttons share grpXYPlots, so checking one unchecks the others. The
		/// designer makes None the starting choice.
		/// </summary>
		private System.Windows.Forms.RadioButton rdoXYPlotSpeedRPM;
		private System.Windows.Forms.RadioButton rdoXYPlotUser1User2;
		private System.Windows.Forms.RadioButton rdoXYPlotNone;
		private System.Windows.Forms.CheckBox chkGraphUserChannel1;
		private System.Windows.Forms.CheckBox chkReportSummary;
		/// <summary>
		/// Holds the value last assigned through Output. Changed compares the current control
		/// states against it, so it is only meaningful once Output has been set.
		/// </summary>
		private SelectedOutput m_output;

		/// <summary>
		/// Looks up localized text in the PodiumStrings resources of this assembly. It is used only
		/// by the constructor.
		/// </summary>
		private System.Resources.ResourceManager ResMgr;

		private System.ComponentModel.Container components = null;

		public RCA40SelectOutputDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This runs after InitializeComponent, because the designer assigns fixed English text
			// that the lines below overwrite with resource strings and channel names.
			ResMgr = new System.Resources.ResourceManager("SelriNia.Podium.PodiumStrings", System.Reflection.Assembly.GetExecutingAssembly());
			this.Text = ResMgr.GetString("frmSelectOutput");
			grpGraphs.Text = ResMgr.GetString("grpGraphs");
			// Graph and histogram boxes take their labels from each input type's Name rather than
			// from the resources, so they always match the channel names shown elsewhere.
			chkGraphWheelSpeed.Text = RCA40.WheelSpeedInput.Name;
			chkGraphEngineSpeed.Text = RCA40.EngineSpeedInput.Name;
			chkGraphUserChannel1.Text = RCA40.UserChannel1Input.Name;
			chkGraphUserChannel2.Text = RCA40.UserChannel2Input.Name;
			chkGraphGearRatio.Text = RCA40.GearRatioInput.Name;
			chkGraphTimeDifference.Text = RCA40.TimeDifferenceInput.Name;

			grpReports.Text = ResMgr.GetString("grpReports");
			chkReportMinMax.Text = ResMgr.GetString("tabMinMaxReport");
			chkReportSpeed.Text = ResMgr.GetString("tabSpeedReport");
			chkReportSplit.Text = ResMgr.GetString("tabSplitReport");
			chkReportSummary.Text = ResMgr.GetString("tabSummaryReport");

			grpHistograms.Text = ResMgr.GetString("grpHistograms");
			chkHistogramWheelSpeed.Text = RCA40.WheelSpeedInput.Name;
			chkHistogramEngineSpeed.Text = RCA40.EngineSpeedInput.Name;
			chkHistogramUserChannel1.Text = RCA40.UserChannel1Input.Name;
			chkHistogramUserChannel2.Text = RCA40.UserChannel2Input.Name;
			chkHistogramGearRatio.Text = RCA40.GearRatioInput.Name;

			grpXYPlots.Text = ResMgr.GetString("grpXYPlots");
			// X-Y labels join two channel names with " v ", for example "<wheel speed name> v
			// <engine speed name>". The None button is not relabeled and keeps the designer text.
			rdoXYPlotSpeedRPM.Text = RCA40.WheelSpeedInput.Name+" v "+RCA40.EngineSpeedInput.Name;
			rdoXYPlotUser1User2.Text = RCA40.UserChannel1Input.Name+" v "+RCA40.UserChannel2Input.Name;
			btnClearAll.Text = ResMgr.GetString("btnClearAll");
			btnCancel.Text = ResMgr.GetString("btnCancel");
			btnOK.Text = ResMgr.GetString("btnOK");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on explicit disposal. A finalizer-driven call
			// skips straight to the base class.
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.grpGraphs = new System.Windows.Forms.GroupBox();
            this.chkGraphTimeDifference = new System.Windows.Forms.CheckBox();
            this.chkGraphGearRatio = new System.Windows.Forms.CheckBox();
            this.chkGraphUserChannel2 = new System.Windows.Forms.CheckBox();
            this.chkGraphUserChannel1 = new System.Windows.Forms.CheckBox();
            this.chkGraphWheelSpeed = new System.Windows.Forms.CheckBox();
            this.chkGraphEngineSpeed = new System.Windows.Forms.CheckBox();
            this.grpHistograms = new System.Windows.Forms.GroupBox();
            this.chkHistogramGearRatio = new System.Windows.Forms.CheckBox();
            this.chkHistogramUserChannel2 = new System.Windows.Forms.CheckBox();
            this.chkHistogramUserChannel1 = new System.Windows.Forms.CheckBox();
            this.chkHistogramWheelSpeed = new System.Windows.Forms.CheckBox();
            this.chkHistogramEngineSpeed = new System.Windows.Forms.CheckBox();
            this.grpXYPlots = new System.Windows.Forms.GroupBox();
            this.grpReports = new System.Windows.Forms.GroupBox();
            this.chkReportSummary = new System.Windows.Forms.CheckBox();
            this.chkReportSplit = new System.Windows.Forms.CheckBox();
            this.chkReportSpeed = new System.Windows.Forms.CheckBox();
            this.chkReportMinMax = new System.Windows.Forms.CheckBox();
            this.rdoXYPlotSpeedRPM = new System.Windows.Forms.RadioButton();
            this.rdoXYPlotUser1User2 = new System.Windows.Forms.RadioButton();
            this.rdoXYPlotNone = new System.Windows.Forms.RadioButton();
            this.grpGraphs.SuspendLayout();
            this.grpHistograms.SuspendLayout();
            this.grpXYPlots.SuspendLayout();
            this.grpReports.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(440, 200);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(360, 200);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClearAll
            // 
            this.btnClearAll.Location = new System.Drawing.Point(280, 200);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.TabIndex = 2;
            this.btnClearAll.Text = "Clear All";
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // grpGraphs
            // 
            this.grpGraphs.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                    this.chkGraphTimeDifference,
                                                                                    this.chkGraphGearRatio,
                                                                                    this.chkGraphUserChannel2,
                                                                                    this.chkGraphUserChannel1,
                                                                                    this.chkGraphWheelSpeed,
                                                                                    this.chkGraphEngineSpeed});
            this.grpGraphs.Location = new System.Drawing.Point(8, 8);
            this.grpGraphs.Name = "grpGraphs";
            this.grpGraphs.Size = new System.Drawing.Size(248, 80);
            this.grpGraphs.TabIndex = 3;
            this.grpGraphs.TabStop = false;
            this.grpGraphs.Text = "Graphs";
            // 
            // chkGraphTimeDifference
            // 
            this.chkGraphTimeDifference.Location = new System.Drawing.Point(136, 56);
            this.chkGraphTimeDifference.Name = "chkGraphTimeDifference";
            this.chkGraphTimeDifference.Size = new System.Drawing.Size(104, 16);
            this.chkGraphTimeDifference.TabIndex = 12;
            this.chkGraphTimeDifference.Text = "Time difference";
            // 
            // chkGraphGearRatio
            // 
            this.chkGraphGearRatio.Location = new System.Drawing.Point(136, 40);
            this.chkGraphGearRatio.Name = "chkGraphGearRatio";
            this.chkGraphGearRatio.Size = new System.Drawing.Size(104, 16);
            this.chkGraphGearRatio.TabIndex = 11;
            this.chkGraphGearRatio.Text = "Gear ratio";
            // 
            // chkGraphUserChannel2
            // 
            this.chkGraphUserChannel2.Location = new System.Drawing.Point(136, 24);
            this.chkGraphUserChannel2.Name = "chkGraphUserChannel2";
            this.chkGraphUserChannel2.Size = new System.Drawing.Size(104, 16);
            this.chkGraphUserChannel2.TabIndex = 7;
            this.chkGraphUserChannel2.Text = "User channel 2";
            // 
            // chkGraphUserChannel1
            // 
            this.chkGraphUserChannel1.Location = new System.Drawing.Point(16, 56);
            this.chkGraphUserChannel1.Name = "chkGraphUserChannel1";
            this.chkGraphUserChannel1.Size = new System.Drawing.Size(104, 16);
            this.chkGraphUserChannel1.TabIndex = 6;
            this.chkGraphUserChannel1.Text = "User channel 1";
            // 
            // chkGraphWheelSpeed
            // 
            this.chkGraphWheelSpeed.Location = new System.Drawing.Point(16, 24);
            this.chkGraphWheelSpeed.Name = "chkGraphWheelSpeed";
            this.chkGraphWheelSpeed.Size = new System.Drawing.Size(104, 16);
            this.chkGraphWheelSpeed.TabIndex = 1;
            this.chkGraphWheelSpeed.Text = "Wheel speed";
            // 
            // chkGraphEngineSpeed
            // 
            this.chkGraphEngineSpeed.Location = new System.Drawing.Point(16, 40);
            this.chkGraphEngineSpeed.Name = "chkGraphEngineSpeed";
            this.chkGraphEngineSpeed.Size = new System.Drawing.Size(104, 16);
            this.chkGraphEngineSpeed.TabIndex = 0;
            this.chkGraphEngineSpeed.Text = "Engine speed";
            // 
            // grpHistograms
            // 
            this.grpHistograms.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                        this.chkHistogramGearRatio,
                                                                                        this.chkHistogramUserChannel2,
                                                                                        this.chkHistogramUserChannel1,
                                                                                        this.chkHistogramWheelSpeed,
                                                                                        this.chkHistogramEngineSpeed});
            this.grpHistograms.Location = new System.Drawing.Point(264, 8);
            this.grpHistograms.Name = "grpHistograms";
            this.grpHistograms.Size = new System.Drawing.Size(248, 80);
            this.grpHistograms.TabIndex = 4;
            this.grpHistograms.TabStop = false;
            this.grpHistograms.Text = "Histograms";
            // 
            // chkHistogramGearRatio
            // 
            this.chkHistogramGearRatio.Location = new System.Drawing.Point(136, 40);
            this.chkHistogramGearRatio.Name = "chkHistogramGearRatio";
            this.chkHistogramGearRatio.Size = new System.Drawing.Size(104, 16);
            this.chkHistogramGearRatio.TabIndex = 24;
            this.chkHistogramGearRatio.Text = "Gear ratio";
            // 
            // chkHistogramUserChannel2
            // 
            this.chkHistogramUserChannel2.Location = new System.Drawing.Point(136, 24);
            this.chkHistogramUserChannel2.Name = "chkHistogramUserChannel2";
            this.chkHistogramUserChannel2.Size = new System.Drawing.Size(104, 16);
            this.chkHistogramUserChannel2.TabIndex = 20;
            this.chkHistogramUserChannel2.Text = "User channel 2";
            // 
            // chkHistogramUserChannel1
            // 
            this.chkHistogramUserChannel1.Location = new System.Drawing.Point(16, 56);
            this.chkHistogramUserChannel1.Name = "chkHistogramUserChannel1";
            this.chkHistogramUserChannel1.Size = new System.Drawing.Size(104, 16);
            this.chkHistogramUserChannel1.TabIndex = 19;
            this.chkHistogramUserChannel1.Text = "User channel 1";
            // 
            // chkHistogramWheelSpeed
            // 
            this.chkHistogramWheelSpeed.Location = new System.Drawing.Point(16, 24);
            this.chkHistogramWheelSpeed.Name = "chkHistogramWheelSpeed";
            this.chkHistogramWheelSpeed.Size = new System.Drawing.Size(104, 16);
            this.chkHistogramWheelSpeed.TabIndex = 14;
            this.chkHistogramWheelSpeed.Text = "Wheel speed";
            // 
            // chkHistogramEngineSpeed
            // 
            this.chkHistogramEngineSpeed.Location = new System.Drawing.Point(16, 40);
            this.chkHistogramEngineSpeed.Name = "chkHistogramEngineSpeed";
            this.chkHistogramEngineSpeed.Size = new System.Drawing.Size(104, 16);
            this.chkHistogramEngineSpeed.TabIndex = 13;
            this.chkHistogramEngineSpeed.Text = "Engine speed";
            // 
            // grpXYPlots
            // 
            this.grpXYPlots.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                     this.rdoXYPlotNone,
                                                                                     this.rdoXYPlotUser1User2,
                                                                                     this.rdoXYPlotSpeedRPM});
            this.grpXYPlots.Location = new System.Drawing.Point(264, 96);
            this.grpXYPlots.Name = "grpXYPlots";
            this.grpXYPlots.Size = new System.Drawing.Size(248, 96);
            this.grpXYPlots.TabIndex = 6;
            this.grpXYPlots.TabStop = false;
            this.grpXYPlots.Text = "X-Y Plots";
            // 
            // grpReports
            // 
            this.grpReports.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                     this.chkReportSummary,
                                                                                     this.chkReportSplit,
                                                                                     this.chkReportSpeed,
                                                                                     this.chkReportMinMax});
            this.grpReports.Location = new System.Drawing.Point(8, 96);
            this.grpReports.Name = "grpReports";
            this.grpReports.Size = new System.Drawing.Size(248, 96);
            this.grpReports.TabIndex = 5;
            this.grpReports.TabStop = false;
            this.grpReports.Text = "Reports";
            // 
            // chkReportSummary
            // 
            this.chkReportSummary.Location = new System.Drawing.Point(64, 72);
            this.chkReportSummary.Name = "chkReportSummary";
            this.chkReportSummary.Size = new System.Drawing.Size(120, 16);
            this.chkReportSummary.TabIndex = 3;
            this.chkReportSummary.Text = "Session Summary";
            // 
            // chkReportSplit
            // 
            this.chkReportSplit.Location = new System.Drawing.Point(64, 56);
            this.chkReportSplit.Name = "chkReportSplit";
            this.chkReportSplit.Size = new System.Drawing.Size(120, 16);
            this.chkReportSplit.TabIndex = 2;
            this.chkReportSplit.Text = "Split Report";
            // 
            // chkReportSpeed
            // 
            this.chkReportSpeed.Location = new System.Drawing.Point(64, 40);
            this.chkReportSpeed.Name = "chkReportSpeed";
            this.chkReportSpeed.Size = new System.Drawing.Size(120, 16);
            this.chkReportSpeed.TabIndex = 1;
            this.chkReportSpeed.Text = "Speed Report";
            // 
            // chkReportMinMax
            // 
            this.chkReportMinMax.Location = new System.Drawing.Point(64, 24);
            this.chkReportMinMax.Name = "chkReportMinMax";
            this.chkReportMinMax.Size = new System.Drawing.Size(120, 16);
            this.chkReportMinMax.TabIndex = 0;
            this.chkReportMinMax.Text = "Min/Max Values";
            // 
            // rdoXYPlotSpeedRPM
            // 
            this.rdoXYPlotSpeedRPM.Location = new System.Drawing.Point(32, 48);
            this.rdoXYPlotSpeedRPM.Name = "rdoXYPlotSpeedRPM";
            this.rdoXYPlotSpeedRPM.Size = new System.Drawing.Size(192, 16);
            this.rdoXYPlotSpeedRPM.TabIndex = 6;
            this.rdoXYPlotSpeedRPM.Text = "Wheel speed v Engine speed";
            // 
            // rdoXYPlotUser1User2
            // 
            this.rdoXYPlotUser1User2.Location = new System.Drawing.Point(32, 64);
            this.rdoXYPlotUser1User2.Name = "rdoXYPlotUser1User2";
            this.rdoXYPlotUser1User2.Size = new System.Drawing.Size(192, 16);
            this.rdoXYPlotUser1User2.TabIndex = 7;
            this.rdoXYPlotUser1User2.Text = "User channel 1 v User channel 2";
            // 
            // rdoXYPlotNone
            // 
            this.rdoXYPlotNone.Checked = true;
            this.rdoXYPlotNone.Location = new System.Drawing.Point(32, 32);
            this.rdoXYPlotNone.Name = "rdoXYPlotNone";
            this.rdoXYPlotNone.Size = new System.Drawing.Size(192, 16);
            this.rdoXYPlotNone.TabIndex = 8;
            this.rdoXYPlotNone.TabStop = true;
            this.rdoXYPlotNone.Text = "None";
            // 
            // RCA40SelectOutputDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(522, 232);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.grpXYPlots,
                                                                          this.grpReports,
                                                                          this.grpHistograms,
                                                                          this.grpGraphs,
                                                                          this.btnClearAll,
                                                                          this.btnOK,
                                                                          this.btnCancel});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RCA40SelectOutputDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SWIS10SelectOutputDialog";
            this.grpGraphs.ResumeLayout(false);
            this.grpHistograms.ResumeLayout(false);
            this.grpXYPlots.ResumeLayout(false);
            this.grpReports.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		#region Properties

		/// <summary>
		/// This selects the output type
		/// </summary>
		public SelectedOutput Output
		{
			// Each read builds a new SelectedOutput from the live control states. The None radio
			// button has no field of its own, so choosing it shows up as both X-Y flags being
			// false.
			get 
			{
				SelectedOutput opt = new SelectedOutput();
				opt.WheelSpeedGraph = chkGraphWheelSpeed.Checked;
				opt.EngineSpeedGraph = chkGraphEngineSpeed.Checked;
				opt.UserChannel1Graph = chkGraphUserChannel1.Checked;
				opt.UserChannel2Graph = chkGraphUserChannel2.Checked;
				opt.GearRatioGraph = chkGraphGearRatio.Checked;
				opt.TimeDifferenceGraph = chkGraphTimeDifference.Checked;
				opt.MinMaxReport = chkReportMinMax.Checked;
				opt.SpeedReport = chkReportSpeed.Checked;
				opt.SplitReport = chkReportSplit.Checked;
				opt.SummaryReport = chkReportSummary.Checked;
				opt.WheelSpeedHistogram = chkHistogramWheelSpeed.Checked;
				opt.EngineSpeedHistogram = chkHistogramEngineSpeed.Checked;
				opt.UserChannel1Histogram = chkHistogramUserChannel1.Checked;
				opt.UserChannel2Histogram = chkHistogramUserChannel2.Checked;
				opt.GearRatioHistogram = chkHistogramGearRatio.Checked;
				opt.SpeedRPMXYPlot = rdoXYPlotSpeedRPM.Checked;
				opt.User1User2XYPlot = rdoXYPlotUser1User2.Checked;
				return opt;
			}
			// The incoming value becomes the baseline for Changed. The two X-Y flags are applied
			// in order, so if both are true, the second assignment unchecks the speed/RPM button
			// and leaves only User1/User2 selected.
			set
			{
				m_output = value;
				chkGraphWheelSpeed.Checked = value.WheelSpeedGraph;
				chkGraphEngineSpeed.Checked = value.EngineSpeedGraph;
				chkGraphUserChannel1.Checked = value.UserChannel1Graph;
				chkGraphUserChannel2.Checked = value.UserChannel2Graph;
				chkGraphGearRatio.Checked = value.GearRatioGraph;
				chkGraphTimeDifference.Checked = value.TimeDifferenceGraph;
				chkReportMinMax.Checked = value.MinMaxReport;
				chkReportSpeed.Checked = value.SpeedReport;
				chkReportSplit.Checked = value.SplitReport;
				chkReportSummary.Checked = value.SummaryReport;
				chkHistogramWheelSpeed.Checked = value.WheelSpeedHistogram;
				chkHistogramEngineSpeed.Checked = value.EngineSpeedHistogram;
				chkHistogramUserChannel1.Checked = value.UserChannel1Histogram;
				chkHistogramUserChannel2.Checked = value.UserChannel2Histogram;
				chkHistogramGearRatio.Checked = value.GearRatioHistogram;
				rdoXYPlotSpeedRPM.Checked = value.SpeedRPMXYPlot;
				rdoXYPlotUser1User2.Checked = value.User1User2XYPlot;
			}
		}


		/// <summary>
		/// Gives true as soon as any of the seventeen flags differs from the value last passed to
		/// Output. Changing a box and then changing it back gives false.
		/// </summary>
		public bool Changed
		{
			get
			{
				bool bRet = false;
				if( chkGraphWheelSpeed.Checked != m_output.WheelSpeedGraph ||
					chkGraphEngineSpeed.Checked != m_output.EngineSpeedGraph ||
					chkGraphUserChannel1.Checked != m_output.UserChannel1Graph ||
					chkGraphUserChannel2.Checked != m_output.UserChannel2Graph ||
					chkGraphGearRatio.Checked != m_output.GearRatioGraph ||
					chkGraphTimeDifference.Checked != m_output.TimeDifferenceGraph ||
					chkReportMinMax.Checked != m_output.MinMaxReport ||
					chkReportSpeed.Checked != m_output.SpeedReport ||
					chkReportSplit.Checked != m_output.SplitReport ||
					chkReportSummary.Checked != m_output.SummaryReport ||
					chkHistogramWheelSpeed.Checked != m_output.WheelSpeedHistogram ||
					chkHistogramEngineSpeed.Checked != m_output.EngineSpeedHistogram ||
					chkHistogramUserChannel1.Checked != m_output.UserChannel1Histogram ||
					chkHistogramUserChannel2.Checked != m_output.UserChannel2Histogram ||
					chkHistogramGearRatio.Checked != m_output.GearRatioHistogram ||
					rdoXYPlotSpeedRPM.Checked != m_output.SpeedRPMXYPlot ||
					rdoXYPlotUser1User2.Checked != m_output.User1User2XYPlot )
					bRet = true;
				return bRet;
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Clear all the checkboxes, yes all of them
		/// </summary>
		private void btnClearAll_Click(object sender, System.EventArgs e)
		{
			// loop through all the groups
			foreach( Control ctl in this.Controls )
			{
				// The exact type comparison means only direct GroupBox children are visited, and
				// subclasses of GroupBox would be skipped.
				if( ctl.GetType() == typeof(System.Windows.Forms.GroupBox) )
				{
					// loop through and clear ALL the checkmarks
					foreach( Control group in ctl.Controls )
					{
						// Radio buttons are not CheckBox instances, so they fail this test. After
						// each group box is cleared, the X-Y choice is reset by checking None,
						// which repeats harmlessly once per group box.
						if( group.GetType() == typeof(System.Windows.Forms.CheckBox) )
						{
							((System.Windows.Forms.CheckBox)group).Checked = false;
						}
					}

					// reset the X-Y plot choice to none
					this.rdoXYPlotNone.Checked = true;
				}
			}
		}

		#endregion

		#region DialogResults

		/// <summary>
		/// btnOK carries no DialogResult from the designer, so this handler sets one. Setting it on
		/// a modally shown form closes that form.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// btnCancel already carries DialogResult.Cancel and is the form's CancelButton, so this
		/// assignment repeats the same result that Escape would produce.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		#endregion
	}
}
