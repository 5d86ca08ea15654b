/*
 * Shows a modal dialog where the user picks which graphs, histograms, reports and X-Y plot to
 * produce, and converts between those control states and a SelectedOutput object. The caller
 * assigns Output to load the controls and record a baseline, shows the form, then reads Output for
 * a fresh snapshot and Changed to learn whether anything differs from that baseline. At
 * construction every label is replaced, either from a resource table or from the Name of each
 * input type. Clear All unchecks every check box in the group boxes and resets the X-Y choice to
 * None.
 */
namespace SelriNia.Podium
{
	using System;
    using System.Windows.Forms;
	using System.Drawing;
    using System.ComponentModel;
	using System.Resources;

	/// <summary>
	/// Fixed-size dialog centred on its parent. InitializeComponent sets AcceptButton and
	/// CancelButton, so Enter clicks OK and Escape clicks Cancel.
	/// </summary>
	public class SWIS10SelectOutputDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnClearAll;
		private System.Windows.Forms.GroupBox grpGraphs;
		private System.Windows.Forms.GroupBox grpHistograms;
		private System.Windows.Forms.GroupBox grpXYPlots;
		/// <summary>
		/// This is the only graph check box without a matching histogram box, so the graph group
		/// has thirteen boxes and the histogram group twelve.
		/// </summary>
		private System.Windows.Forms.CheckBox chkGraphTimeDifference;
		private System.Windows.Forms.CheckBox chkGraphGearRatio;
		private System.Windows.Forms.CheckBox chkGraphBatteryVoltage;
		private System.Windows.Forms.CheckBox chkGraphLongitudinalG;
		private System.Windows.Forms.CheckBox chkGraphLateralG;
		private System.Windows.Forms.CheckBox chkGraphUserChannel2;
		private System.Windows.Forms.CheckBox chkGraphOilPressure;
		private System.Windows.Forms.CheckBox chkGraphWaterTemperature;
		private System.Windows.Forms.CheckBox chkGraphOilTemperature;
		private System.Windows.Forms.CheckBox chkGraphFuelLevel;
		private System.Windows.Forms.CheckBox chkGraphWheelSpeed;
		private System.Windows.Forms.CheckBox chkGraphEngineSpeed;
		private System.Windows.Forms.CheckBox chkHistogramGearRatio;
		private System.Windows.Forms.CheckBox chkHistogramBatteryVoltage;
		private System.Windows.Forms.CheckBox chkHistogramLongitudinalG;
		private System.Windows.Forms.CheckBox chkHistogramLateralG;
		private System.Windows.Forms.CheckBox chkHistogramUserChannel2;
		private System.Windows.Forms.CheckBox chkHistogramUserChannel1;
		private System.Windows.Forms.CheckBox chkHistogramOilPressure;
		private System.Windows.Forms.CheckBox chkHistogramWaterTemperature;
		private System.Windows.Forms.CheckBox chkHistogramOilTemperature;
		private System.Windows.Forms.CheckBox chkHistogramFuelLevel;
		private System.Windows.Forms.CheckBox chkHistogramWheelSpeed;
		private System.Windows.Forms.CheckBox chkHistogramEngineSpeed;
		private System.Windows.Forms.GroupBox grpReports;
		private System.Windows.Forms.CheckBox chkReportSplit;
		private System.Windows.Forms.CheckBox chkReportSpeed;
		private System.Windows.Forms.CheckBox chkReportMinMax;
		private System.Windows.Forms.CheckBox chkGraphUserChannel1;
		private System.Windows.Forms.CheckBox chkReportSummary;
		/// <summary>
		/// The four radio buttons share grpXYPlots as their parent, so at most one X-Y plot is
		/// selected. The designer checks None, and None has no flag of its own in SelectedOutput.
		/// </summary>
		private System.Windows.Forms.RadioButton rdoXYPlotSpeedRPM;
		private System.Windows.Forms.RadioButton rdoXYPlotUser1User2;
		private System.Windows.Forms.RadioButton rdoXYPlotLatGLongG;
		/// <summary>
		/// Baseline recorded by the Output setter. Changed compares the live controls against it,
		/// so Output must be assigned before Changed is read.
		/// </summary>
		private SelectedOutput m_output;
		private System.Windows.Forms.RadioButton rdoXYPlotNone;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.Resources.ResourceManager ResMgr;
		/// <summary>
		/// Stays null unless a container is assigned, which is why Dispose tests it before use.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the controls, then overwrites their designer text with localized or input-derived
		/// labels.
		/// </summary>
		public SWIS10SelectOutputDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// InitializeComponent must run first because it creates the controls whose Text is
			// overwritten here. The string table is looked up in the assembly that holds
			// PodiumPlus, and GetString returns null for a key it cannot find.
			ResMgr = new System.Resources.ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);
			this.Text = ResMgr.GetString("frmSelectOutput");
			grpGraphs.Text = ResMgr.GetString("grpGraphs");
			//   Set dialog items to registered input names
			this.chkGraphWheelSpeed.Text = WheelSpeedInput.Name;
			this.chkGraphEngineSpeed.Text = EngineSpeedInput.Name;
			this.chkGraphFuelLevel.Text = FuelLevelInput.Name;
			this.chkGraphOilTemperature.Text = OilTemperatureInput.Name;
			this.chkGraphWaterTemperature.Text = WaterTemperatureInput.Name;
			this.chkGraphOilPressure.Text = OilPressureInput.Name;
			this.chkGraphUserChannel1.Text = UserChannel1Input.Name;
			this.chkGraphUserChannel2.Text = UserChannel2Input.Name;
			this.chkGraphLateralG.Text = LateralGInput.Name;
			this.chkGraphLongitudinalG.Text = LongitudinalGInput.Name;
			this.chkGraphBatteryVoltage.Text = BatteryVoltageInput.Name;
			this.chkGraphGearRatio.Text = GearRatioInput.Name;
			this.chkGraphTimeDifference.Text = TimeDifferenceInput.Name;
			grpReports.Text = ResMgr.GetString("grpReports");
			this.chkReportMinMax.Text = ResMgr.GetString("tabMinMaxReport");
			this.chkReportSpeed.Text = ResMgr.GetString("tabSpeedReport");
			this.chkReportSplit.Text = ResMgr.GetString("tabSplitReport");
			this.chkReportSummary.Text = ResMgr.GetString("tabSummaryReport");
			grpHistograms.Text = ResMgr.GetString("grpHistograms");
			// Histogram labels reuse the same input names as the graph boxes, so both groups line
			// up row for row. Time difference has no histogram.
			this.chkHistogramWheelSpeed.Text = WheelSpeedInput.Name;
			this.chkHistogramEngineSpeed.Text = EngineSpeedInput.Name;
			this.chkHistogramFuelLevel.Text = FuelLevelInput.Name;
			this.chkHistogramOilTemperature.Text = OilTemperatureInput.Name;
			this.chkHistogramWaterTemperature.Text = WaterTemperatureInput.Name;
			this.chkHistogramOilPressure.Text = OilPressureInput.Name;
			this.chkHistogramUserChannel1.Text = UserChannel1Input.Name;
			this.chkHistogramUserChannel2.Text = UserChannel2Input.Name;
			this.chkHistogramLateralG.Text = LateralGInput.Name;
			this.chkHistogramLongitudinalG.Text = LongitudinalGInput.Name;
			this.chkHistogramBatteryVoltage.Text = BatteryVoltageInput.Name;
			this.chkHistogramGearRatio.Text = GearRatioInput.Name;
			grpXYPlots.Text = ResMgr.GetString("grpXYPlots");
			// Joins two input names with " v ". With names Wheel speed and Engine speed this gives
			// Wheel speed v Engine speed, the same as the designer's placeholder text.
			this.rdoXYPlotSpeedRPM.Text = WheelSpeedInput.Name+" v "+EngineSpeedInput.Name;
			this.rdoXYPlotUser1User2.Text = UserChannel1Input.Name+" v "+UserChannel2Input.Name;
			this.rdoXYPlotLatGLongG.Text = LateralGInput.Name+" v "+LongitudinalGInput.Name;
			this.btnClearAll.Text = ResMgr.GetString("btnClearAll");
			this.btnCancel.Text = ResMgr.GetString("btnCancel");
			this.btnOK.Text = ResMgr.GetString("btnOK");
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard disposal pattern: owned components are released only on an explicit
			// Dispose, not from the finalizer. base.Dispose then releases the form and its child
			// controls.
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
			this.chkGraphBatteryVoltage = new System.Windows.Forms.CheckBox();
			this.chkGraphLongitudinalG = new System.Windows.Forms.CheckBox();
			this.chkGraphLateralG = new System.Windows.Forms.CheckBox();
			this.chkGraphUserChannel2 = new System.Windows.Forms.CheckBox();
			this.chkGraphUserChannel1 = new System.Windows.Forms.CheckBox();
			this.chkGraphOilPressure = new System.Windows.Forms.CheckBox();
			this.chkGraphWaterTemperature = new System.Windows.Forms.CheckBox();
			this.chkGraphOilTemperature = new System.Windows.Forms.CheckBox();
			this.chkGraphFuelLevel = new System.Windows.Forms.CheckBox();
			this.chkGraphWheelSpeed = new System.Windows.Forms.CheckBox();
			this.chkGraphEngineSpeed = new System.Windows.Forms.CheckBox();
			this.grpHistograms = new System.Windows.Forms.GroupBox();
			this.chkHistogramGearRatio = new System.Windows.Forms.CheckBox();
			this.chkHistogramBatteryVoltage = new System.Windows.Forms.CheckBox();
			this.chkHistogramLongitudinalG = new System.Windows.Forms.CheckBox();
			this.chkHistogramLateralG = new System.Windows.Forms.CheckBox();
			this.chkHistogramUserChannel2 = new System.Windows.Forms.CheckBox();
			this.chkHistogramUserChannel1 = new System.Windows.Forms.CheckBox();
			this.chkHistogramOilPressure = new System.Windows.Forms.CheckBox();
			this.chkHistogramWaterTemperature = new System.Windows.Forms.CheckBox();
			this.chkHistogramOilTemperature = new System.Windows.Forms.CheckBox();
			this.chkHistogramFuelLevel = new System.Windows.Forms.CheckBox();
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
			this.rdoXYPlotLatGLongG = new System.Windows.Forms.RadioButton();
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
			this.btnCancel.Location = new System.Drawing.Point(440, 264);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(360, 264);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnClearAll
			// 
			this.btnClearAll.Location = new System.Drawing.Point(280, 264);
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
																					this.chkGraphBatteryVoltage,
																					this.chkGraphLongitudinalG,
																					this.chkGraphLateralG,
																					this.chkGraphUserChannel2,
																					this.chkGraphUserChannel1,
																					this.chkGraphOilPressure,
																					this.chkGraphWaterTemperature,
																					this.chkGraphOilTemperature,
																					this.chkGraphFuelLevel,
																					this.chkGraphWheelSpeed,
																					this.chkGraphEngineSpeed});
			this.grpGraphs.Location = new System.Drawing.Point(8, 8);
			this.grpGraphs.Name = "grpGraphs";
			this.grpGraphs.Size = new System.Drawing.Size(248, 144);
			this.grpGraphs.TabIndex = 3;
			this.grpGraphs.TabStop = false;
			this.grpGraphs.Text = "Graphs";
			// 
			// chkGraphTimeDifference
			// 
			this.chkGraphTimeDifference.Location = new System.Drawing.Point(136, 120);
			this.chkGraphTimeDifference.Name = "chkGraphTimeDifference";
			this.chkGraphTimeDifference.Size = new System.Drawing.Size(104, 16);
			this.chkGraphTimeDifference.TabIndex = 12;
			this.chkGraphTimeDifference.Text = "Time difference";
			// 
			// chkGraphGearRatio
			// 
			this.chkGraphGearRatio.Location = new System.Drawing.Point(136, 104);
			this.chkGraphGearRatio.Name = "chkGraphGearRatio";
			this.chkGraphGearRatio.Size = new System.Drawing.Size(104, 16);
			this.chkGraphGearRatio.TabIndex = 11;
			this.chkGraphGearRatio.Text = "Gear ratio";
			// 
			// chkGraphBatteryVoltage
			// 
			this.chkGraphBatteryVoltage.Location = new System.Drawing.Point(136, 88);
			this.chkGraphBatteryVoltage.Name = "chkGraphBatteryVoltage";
			this.chkGraphBatteryVoltage.Size = new System.Drawing.Size(104, 16);
			this.chkGraphBatteryVoltage.TabIndex = 10;
			this.chkGraphBatteryVoltage.Text = "Battery voltage";
			// 
			// chkGraphLongitudinalG
			// 
			this.chkGraphLongitudinalG.Location = new System.Drawing.Point(136, 72);
			this.chkGraphLongitudinalG.Name = "chkGraphLongitudinalG";
			this.chkGraphLongitudinalG.Size = new System.Drawing.Size(104, 16);
			this.chkGraphLongitudinalG.TabIndex = 9;
			this.chkGraphLongitudinalG.Text = "Longitudinal G";
			// 
			// chkGraphLateralG
			// 
			this.chkGraphLateralG.Location = new System.Drawing.Point(136, 56);
			this.chkGraphLateralG.Name = "chkGraphLateralG";
			this.chkGraphLateralG.Size = new System.Drawing.Size(104, 16);
			this.chkGraphLateralG.TabIndex = 8;
			this.chkGraphLateralG.Text = "Lateral G";
			// 
			// chkGraphUserChannel2
			// 
			this.chkGraphUserChannel2.Location = new System.Drawing.Point(136, 40);
			this.chkGraphUserChannel2.Name = "chkGraphUserChannel2";
			this.chkGraphUserChannel2.Size = new System.Drawing.Size(104, 16);
			this.chkGraphUserChannel2.TabIndex = 7;
			this.chkGraphUserChannel2.Text = "User channel 2";
			// 
			// chkGraphUserChannel1
			// 
			this.chkGraphUserChannel1.Location = new System.Drawing.Point(136, 24);
			this.chkGraphUserChannel1.Name = "chkGraphUserChannel1";
			this.chkGraphUserChannel1.Size = new System.Drawing.Size(104, 16);
			this.chkGraphUserChannel1.TabIndex = 6;
			this.chkGraphUserChannel1.Text = "User channel 1";
			// 
			// chkGraphOilPressure
			// 
			this.chkGraphOilPressure.Location = new System.Drawing.Point(16, 104);
			this.chkGraphOilPressure.Name = "chkGraphOilPressure";
			this.chkGraphOilPressure.Size = new System.Drawing.Size(120, 16);
			this.chkGraphOilPressure.TabIndex = 5;
			this.chkGraphOilPressure.Text = "Oil pressure";
			// 
			// chkGraphWaterTemperature
			// 
			this.chkGraphWaterTemperature.Location = new System.Drawing.Point(16, 88);
			this.chkGraphWaterTemperature.Name = "chkGraphWaterTemperature";
			this.chkGraphWaterTemperature.Size = new System.Drawing.Size(120, 16);
			this.chkGraphWaterTemperature.TabIndex = 4;
			this.chkGraphWaterTemperature.Text = "Water temperature";
			// 
			// chkGraphOilTemperature
			// 
			this.chkGraphOilTemperature.Location = new System.Drawing.Point(16, 72);
			this.chkGraphOilTemperature.Name = "chkGraphOilTemperature";
			this.chkGraphOilTemperature.Size = new System.Drawing.Size(120, 16);
			this.chkGraphOilTemperature.TabIndex = 3;
			this.chkGraphOilTemperature.Text = "Oil temperature";
			// 
			// chkGraphFuelLevel
			// 
			this.chkGraphFuelLevel.Location = new System.Drawing.Point(16, 56);
			this.chkGraphFuelLevel.Name = "chkGraphFuelLevel";
			this.chkGraphFuelLevel.Size = new System.Drawing.Size(120, 16);
			this.chkGraphFuelLevel.TabIndex = 2;
			this.chkGraphFuelLevel.Text = "Fuel level";
			// 
			// chkGraphWheelSpeed
			// 
			this.chkGraphWheelSpeed.Location = new System.Drawing.Point(16, 24);
			this.chkGraphWheelSpeed.Name = "chkGraphWheelSpeed";
			this.chkGraphWheelSpeed.Size = new System.Drawing.Size(120, 16);
			this.chkGraphWheelSpeed.TabIndex = 1;
			this.chkGraphWheelSpeed.Text = "Wheel speed";
			// 
			// chkGraphEngineSpeed
			// 
			this.chkGraphEngineSpeed.Location = new System.Drawing.Point(16, 40);
			this.chkGraphEngineSpeed.Name = "chkGraphEngineSpeed";
			this.chkGraphEngineSpeed.Size = new System.Drawing.Size(120, 16);
			this.chkGraphEngineSpeed.TabIndex = 0;
			this.chkGraphEngineSpeed.Text = "Engine speed";
			// 
			// grpHistograms
			// 
			this.grpHistograms.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.chkHistogramGearRatio,
																						this.chkHistogramBatteryVoltage,
																						this.chkHistogramLongitudinalG,
																						this.chkHistogramLateralG,
																						this.chkHistogramUserChannel2,
																						this.chkHistogramUserChannel1,
																						this.chkHistogramOilPressure,
																						this.chkHistogramWaterTemperature,
																						this.chkHistogramOilTemperature,
																						this.chkHistogramFuelLevel,
																						this.chkHistogramWheelSpeed,
																						this.chkHistogramEngineSpeed});
			this.grpHistograms.Location = new System.Drawing.Point(264, 8);
			this.grpHistograms.Name = "grpHistograms";
			this.grpHistograms.Size = new System.Drawing.Size(248, 144);
			this.grpHistograms.TabIndex = 4;
			this.grpHistograms.TabStop = false;
			this.grpHistograms.Text = "Histograms";
			// 
			// chkHistogramGearRatio
			// 
			this.chkHistogramGearRatio.Location = new System.Drawing.Point(136, 104);
			this.chkHistogramGearRatio.Name = "chkHistogramGearRatio";
			this.chkHistogramGearRatio.Size = new System.Drawing.Size(104, 16);
			this.chkHistogramGearRatio.TabIndex = 24;
			this.chkHistogramGearRatio.Text = "Gear ratio";
			// 
			// chkHistogramBatteryVoltage
			// 
			this.chkHistogramBatteryVoltage.Location = new System.Drawing.Point(136, 88);
			this.chkHistogramBatteryVoltage.Name = "chkHistogramBatteryVoltage";
			this.chkHistogramBatteryVoltage.Size = new System.Drawing.Size(104, 16);
			this.chkHistogramBatteryVoltage.TabIndex = 23;
			this.chkHistogramBatteryVoltage.Text = "Battery voltage";
			// 
			// chkHistogramLongitudinalG
			// 
			this.chkHistogramLongitudinalG.Location = new System.Drawing.Point(136, 72);
			this.chkHistogramLongitudinalG.Name = "chkHistogramLongitudinalG";
			this.chkHistogramLongitudinalG.Size = new System.Drawing.Size(104, 16);
			this.chkHistogramLongitudinalG.TabIndex = 22;
			this.chkHistogramLongitudinalG.Text = "Longitudinal G";
			// 
			// chkHistogramLateralG
			// 
			this.chkHistogramLateralG.Location = new System.Drawing.Point(136, 56);
			this.chkHistogramLateralG.Name = "chkHistogramLateralG";
			this.chkHistogramLateralG.Size = new System.Drawing.Size(104, 16);
			this.chkHistogramLateralG.TabIndex = 21;
			this.chkHistogramLateralG.Text = "Lateral G";
			// 
			// chkHistogramUserChannel2
			// 
			this.chkHistogramUserChannel2.Location = new System.Drawing.Point(136, 40);
			this.chkHistogramUserChannel2.Name = "chkHistogramUserChannel2";
			this.chkHistogramUserChannel2.Size = new System.Drawing.Size(104, 16);
			this.chkHistogramUserChannel2.TabIndex = 20;
			this.chkHistogramUserChannel2.Text = "User channel 2";
			// 
			// chkHistogramUserChannel1
			// 
			this.chkHistogramUserChannel1.Location = new System.Drawing.Point(136, 24);
			this.chkHistogramUserChannel1.Name = "chkHistogramUserChannel1";
			this.chkHistogramUserChannel1.Size = new System.Drawing.Size(104, 16);
			this.chkHistogramUserChannel1.TabIndex = 19;
			this.chkHistogramUserChannel1.Text = "User channel 1";
			// 
			// chkHistogramOilPressure
			// 
			this.chkHistogramOilPressure.Location = new System.Drawing.Point(16, 104);
			this.chkHistogramOilPressure.Name = "chkHistogramOilPressure";
			this.chkHistogramOilPressure.Size = new System.Drawing.Size(120, 16);
			this.chkHistogramOilPressure.TabIndex = 18;
			this.chkHistogramOilPressure.Text = "Oil pressure";
			// 
			// chkHistogramWaterTemperature
			// 
			this.chkHistogramWaterTemperature.Location = new System.Drawing.Point(16, 88);
			this.chkHistogramWaterTemperature.Name = "chkHistogramWaterTemperature";
			this.chkHistogramWaterTemperature.Size = new System.Drawing.Size(120, 16);
			this.chkHistogramWaterTemperature.TabIndex = 17;
			this.chkHistogramWaterTemperature.Text = "Water temperature";
			// 
			// chkHistogramOilTemperature
			// 
			this.chkHistogramOilTemperature.Location = new System.Drawing.Point(16, 72);
			this.chkHistogramOilTemperature.Name = "chkHistogramOilTemperature";
			this.chkHistogramOilTemperature.Size = new System.Drawing.Size(120, 16);
			this.chkHistogramOilTemperature.TabIndex = 16;
			this.chkHistogramOilTemperature.Text = "Oil temperature";
			// 
			// chkHistogramFuelLevel
			// 
			this.chkHistogramFuelLevel.Location = new System.Drawing.Point(16, 56);
			this.chkHistogramFuelLevel.Name = "chkHistogramFuelLevel";
			this.chkHistogramFuelLevel.Size = new System.Drawing.Size(120, 16);
			this.chkHistogramFuelLevel.TabIndex = 15;
			this.chkHistogramFuelLevel.Text = "Fuel level";
			// 
			// chkHistogramWheelSpeed
			// 
			this.chkHistogramWheelSpeed.Location = new System.Drawing.Point(16, 24);
			this.chkHistogramWheelSpeed.Name = "chkHistogramWheelSpeed";
			this.chkHistogramWheelSpeed.Size = new System.Drawing.Size(120, 16);
			this.chkHistogramWheelSpeed.TabIndex = 14;
			this.chkHistogramWheelSpeed.Text = "Wheel speed";
			// 
			// chkHistogramEngineSpeed
			// 
			this.chkHistogramEngineSpeed.Location = new System.Drawing.Point(16, 40);
			this.chkHistogramEngineSpeed.Name = "chkHistogramEngineSpeed";
			this.chkHistogramEngineSpeed.Size = new System.Drawing.Size(120, 16);
			this.chkHistogramEngineSpeed.TabIndex = 13;
			this.chkHistogramEngineSpeed.Text = "Engine speed";
			// 
			// grpXYPlots
			// 
			this.grpXYPlots.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.rdoXYPlotNone,
																					 this.rdoXYPlotLatGLongG,
																					 this.rdoXYPlotUser1User2,
																					 this.rdoXYPlotSpeedRPM});
			this.grpXYPlots.Location = new System.Drawing.Point(264, 160);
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
			this.grpReports.Location = new System.Drawing.Point(8, 160);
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
			this.rdoXYPlotSpeedRPM.Location = new System.Drawing.Point(32, 40);
			this.rdoXYPlotSpeedRPM.Name = "rdoXYPlotSpeedRPM";
			this.rdoXYPlotSpeedRPM.Size = new System.Drawing.Size(192, 16);
			this.rdoXYPlotSpeedRPM.TabIndex = 7;
			this.rdoXYPlotSpeedRPM.Text = "Wheel speed v Engine speed";
			// 
			// rdoXYPlotUser1User2
			// 
			this.rdoXYPlotUser1User2.Location = new System.Drawing.Point(32, 56);
			this.rdoXYPlotUser1User2.Name = "rdoXYPlotUser1User2";
			this.rdoXYPlotUser1User2.Size = new System.Drawing.Size(192, 16);
			this.rdoXYPlotUser1User2.TabIndex = 8;
			this.rdoXYPlotUser1User2.Text = "User channel 1 v User channel 2";
			// 
			// rdoXYPlotLatGLongG
			// 
			this.rdoXYPlotLatGLongG.Location = new System.Drawing.Point(32, 72);
			this.rdoXYPlotLatGLongG.Name = "rdoXYPlotLatGLongG";
			this.rdoXYPlotLatGLongG.Size = new System.Drawing.Size(192, 16);
			this.rdoXYPlotLatGLongG.TabIndex = 9;
			this.rdoXYPlotLatGLongG.Text = "Lateral G v Longitudinal G";
			// 
			// rdoXYPlotNone
			// 
			this.rdoXYPlotNone.Checked = true;
			this.rdoXYPlotNone.Location = new System.Drawing.Point(32, 24);
			this.rdoXYPlotNone.Name = "rdoXYPlotNone";
			this.rdoXYPlotNone.Size = new System.Drawing.Size(192, 16);
			this.rdoXYPlotNone.TabIndex = 10;
			this.rdoXYPlotNone.TabStop = true;
			this.rdoXYPlotNone.Text = "None";
			// 
			// SWIS10SelectOutputDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(522, 296);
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
			this.Name = "SWIS10SelectOutputDialog";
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

		/// <summary>
		/// Two-way bridge between the dialog's controls and a SelectedOutput.
		/// </summary>
		public SelectedOutput Output
		{
			get
			{
				// Builds a new SelectedOutput on every read, so snapshots taken at different times
				// are independent. Reading never alters the baseline held in m_output.
				SelectedOutput output = new SelectedOutput();
				output.WheelSpeedGraph = chkGraphWheelSpeed.Checked;
				output.EngineSpeedGraph = chkGraphEngineSpeed.Checked;
				output.FuelLevelGraph = chkGraphFuelLevel.Checked;
				output.OilTemperatureGraph = chkGraphOilTemperature.Checked;
				output.WaterTemperatureGraph = chkGraphWaterTemperature.Checked;
				output.OilPressureGraph = chkGraphOilPressure.Checked;
				output.UserChannel1Graph = chkGraphUserChannel1.Checked;
				output.UserChannel2Graph = chkGraphUserChannel2.Checked;
				output.LateralGGraph = chkGraphLateralG.Checked;
				output.LongitudinalGGraph = chkGraphLongitudinalG.Checked;
				output.BatteryVoltageGraph = chkGraphBatteryVoltage.Checked;
				output.GearRatioGraph = chkGraphGearRatio.Checked;
				output.TimeDifferenceGraph = chkGraphTimeDifference.Checked;
				output.MinMaxReport = chkReportMinMax.Checked;
				output.SpeedReport = chkReportSpeed.Checked;
				output.SplitReport = chkReportSplit.Checked;
				output.SummaryReport = chkReportSummary.Checked;
				output.WheelSpeedHistogram = chkHistogramWheelSpeed.Checked;
				output.EngineSpeedHistogram = chkHistogramEngineSpeed.Checked;
				output.FuelLevelHistogram = chkHistogramFuelLevel.Checked;
				output.OilTemperatureHistogram = chkHistogramOilTemperature.Checked;
				output.WaterTemperatureHistogram = chkHistogramWaterTemperature.Checked;
				output.OilPressureHistogram = chkHistogramOilPressure.Checked;
				output.UserChannel1Histogram = chkHistogramUserChannel1.Checked;
				output.UserChannel2Histogram = chkHistogramUserChannel2.Checked;
				output.LateralGHistogram = chkHistogramLateralG.Checked;
				output.LongitudinalGHistogram = chkHistogramLongitudinalG.Checked;
				output.BatteryVoltageHistogram = chkHistogramBatteryVoltage.Checked;
				output.GearRatioHistogram = chkHistogramGearRatio.Checked;
				// None has no flag: when it is selected all three X-Y flags come out false.
				// Readers must treat all-false as meaning no X-Y plot.
				output.SpeedRPMXYPlot = (rdoXYPlotSpeedRPM.Checked);
				output.User1User2XYPlot = (rdoXYPlotUser1User2.Checked);
				output.LatGLongGXYPlot = (rdoXYPlotLatGLongG.Checked);
				return output;
			}
			set
			{
				// Stored before the controls are updated and becomes the reference point for
				// Changed. Assigning Output again resets that baseline.
				m_output = value;
				chkGraphWheelSpeed.Checked = value.WheelSpeedGraph;
				chkGraphEngineSpeed.Checked = value.EngineSpeedGraph;
				chkGraphFuelLevel.Checked = value.FuelLevelGraph;
				chkGraphOilTemperature.Checked = value.OilTemperatureGraph;
				chkGraphWaterTemperature.Checked = value.WaterTemperatureGraph;
				chkGraphOilPressure.Checked = value.OilPressureGraph;
				chkGraphUserChannel1.Checked = value.UserChannel1Graph;
				chkGraphUserChannel2.Checked = value.UserChannel2Graph;
				chkGraphLateralG.Checked = value.LateralGGraph;
				chkGraphLongitudinalG.Checked = value.LongitudinalGGraph;
				chkGraphBatteryVoltage.Checked = value.BatteryVoltageGraph;
				chkGraphGearRatio.Checked = value.GearRatioGraph;
				chkGraphTimeDifference.Checked = value.TimeDifferenceGraph;
				chkReportMinMax.Checked = value.MinMaxReport;
				chkReportSpeed.Checked = value.SpeedReport;
				chkReportSplit.Checked = value.SplitReport;
				chkReportSummary.Checked = value.SummaryReport;
				chkHistogramWheelSpeed.Checked = value.WheelSpeedHistogram;
				chkHistogramEngineSpeed.Checked = value.EngineSpeedHistogram;
				chkHistogramFuelLevel.Checked = value.FuelLevelHistogram;
				chkHistogramOilTemperature.Checked = value.OilTemperatureHistogram;
				chkHistogramWaterTemperature.Checked = value.WaterTemperatureHistogram;
				chkHistogramOilPressure.Checked = value.OilPressureHistogram;
				chkHistogramUserChannel1.Checked = value.UserChannel1Histogram;
				chkHistogramUserChannel2.Checked = value.UserChannel2Histogram;
				chkHistogramLateralG.Checked = value.LateralGHistogram;
				chkHistogramLongitudinalG.Checked = value.LongitudinalGHistogram;
				chkHistogramBatteryVoltage.Checked = value.BatteryVoltageHistogram;
				chkHistogramGearRatio.Checked = value.GearRatioHistogram;
				// Setting a radio button to true unchecks its siblings, so if several X-Y flags
				// are true the last one assigned wins. With SpeedRPMXYPlot and LatGLongGXYPlot
				// both true, only Lateral G v Longitudinal G ends up checked. Setting a flag to
				// false does not select None.
				rdoXYPlotSpeedRPM.Checked = value.SpeedRPMXYPlot;
				rdoXYPlotUser1User2.Checked = value.User1User2XYPlot;
				rdoXYPlotLatGLongG.Checked = value.LatGLongGXYPlot;
			}
		}

		public bool Changed
		{
			get
			{
				// Short-circuit OR over all 32 flags. It returns true at the first control whose
				// state differs from m_output, and false only when every check box and the three
				// named X-Y radios match. The None radio is not compared itself.
				return (
					chkGraphWheelSpeed.Checked != m_output.WheelSpeedGraph ||
					chkGraphEngineSpeed.Checked != m_output.EngineSpeedGraph ||
					chkGraphFuelLevel.Checked != m_output.FuelLevelGraph ||
					chkGraphOilTemperature.Checked != m_output.OilTemperatureGraph ||
					chkGraphWaterTemperature.Checked != m_output.WaterTemperatureGraph ||
					chkGraphOilPressure.Checked != m_output.OilPressureGraph ||
					chkGraphUserChannel1.Checked != m_output.UserChannel1Graph ||
					chkGraphUserChannel2.Checked != m_output.UserChannel2Graph ||
					chkGraphLateralG.Checked != m_output.LateralGGraph ||
					chkGraphLongitudinalG.Checked != m_output.LongitudinalGGraph ||
					chkGraphBatteryVoltage.Checked != m_output.BatteryVoltageGraph ||
					chkGraphGearRatio.Checked != m_output.GearRatioGraph ||
					chkGraphTimeDifference.Checked != m_output.TimeDifferenceGraph ||
					chkReportMinMax.Checked != m_output.MinMaxReport ||
					chkReportSpeed.Checked != m_output.SpeedReport ||
					chkReportSplit.Checked != m_output.SplitReport ||
					chkReportSummary.Checked != m_output.SummaryReport ||
					chkHistogramWheelSpeed.Checked != m_output.WheelSpeedHistogram ||
					chkHistogramEngineSpeed.Checked != m_output.EngineSpeedHistogram ||
					chkHistogramFuelLevel.Checked != m_output.FuelLevelHistogram ||
					chkHistogramOilTemperature.Checked != m_output.OilTemperatureHistogram ||
					chkHistogramWaterTemperature.Checked != m_output.WaterTemperatureHistogram ||
					chkHistogramOilPressure.Checked != m_output.OilPressureHistogram ||
					chkHistogramUserChannel1.Checked != m_output.UserChannel1Histogram ||
					chkHistogramUserChannel2.Checked != m_output.UserChannel2Histogram ||
					chkHistogramLateralG.Checked != m_output.LateralGHistogram ||
					chkHistogramLongitudinalG.Checked != m_output.LongitudinalGHistogram ||
					chkHistogramBatteryVoltage.Checked != m_output.BatteryVoltageHistogram ||
					chkHistogramGearRatio.Checked != m_output.GearRatioHistogram ||
					rdoXYPlotSpeedRPM.Checked != m_output.SpeedRPMXYPlot ||
					rdoXYPlotUser1User2.Checked != m_output.User1User2XYPlot ||
					rdoXYPlotLatGLongG.Checked != m_output.LatGLongGXYPlot
					);
			}
		}

		private void btnClearAll_Click(object sender, System.EventArgs e)
		{
			// Walks only the form's direct children and then one level into each GroupBox. A check
			// box placed straight on the form, or nested deeper, would not be cleared.
			foreach (Control c1 in Controls)
			{
				if (c1.GetType() == typeof(GroupBox))
				{
					foreach (Control c2 in c1.Controls)
					{
						// This is an exact type test, so a subclass of CheckBox would be skipped.
						// Radio buttons are not check boxes and are handled below.
						if (c2.GetType() == typeof(CheckBox))
						{
							((CheckBox)c2).Checked = false;
						}
					}
					// Runs once per group box, four times in all, with the same effect each time.
					// Checking None clears the other three X-Y radios. The dialog stays open and
					// the baseline is untouched, so Changed reports true if anything had been
					// selected.
					rdoXYPlotNone.Checked = true;
				}
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Assigning DialogResult on a form shown with ShowDialog closes it and hands OK back
			// to the caller, which then reads Output and Changed.
			DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The button's own DialogResult is already Cancel from InitializeComponent, so this
			// assignment yields the same result. Escape also arrives here, because CancelButton
			// clicks this button.
			DialogResult = DialogResult.Cancel;
		}
	}
}
