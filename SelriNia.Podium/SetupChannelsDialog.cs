/*
 * Edits analogue channel calibration and filtering in a dialog: zero and gain for the
 * accelerometer, fuel level and two user channels, units, names and labels for the user channels,
 * and a filter flag for each input. The constructor builds the controls, replaces their captions
 * with localized strings, fills the unit lists, trims the layout for lap timer systems and then
 * calls DecodeChannelSettings to copy the static input settings into the controls. The change
 * handlers keep the Apply button in step with edits. btnApply_Click writes the controls back
 * through EncodeChannelSettings before setting DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

namespace SelriNia.Podium
{
    /// <summary>
    /// The controls are the only working copy of the settings between DecodeChannelSettings and
    /// EncodeChannelSettings, so closing without Apply discards edits simply by never calling
    /// EncodeChannelSettings.
    /// </summary>
    public class SetupChannelsDialog : System.Windows.Forms.Form
    {
        #region Attributes

        private System.Windows.Forms.GroupBox grpLateralG;
        private System.Windows.Forms.CheckBox chkGChannelsSwapped;
        private System.Windows.Forms.GroupBox grpLongitudinalG;
        private System.Windows.Forms.TabPage tabAccelerometers;
        private System.Windows.Forms.TabPage tabFuelLevel;
        private System.Windows.Forms.TabPage tabUserChannel1;
        private System.Windows.Forms.TabPage tabUserChannel2;
        private System.Windows.Forms.TabPage tabFiltering;
        private const int ASCII_BS = 8;
        /// <summary>
        /// Longest unit text that can be typed into any of the three units combo boxes; it is
        /// applied in the constructor.
        /// </summary>
        private const int MAX_UNITS_LEN = 8;
        /// <summary>
        /// Longest user channel name, applied to both name boxes in the constructor; the designer
        /// limits labels to 6 characters instead.
        /// </summary>
        private const int MAX_NAME_LEN = 20;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblLateralGZeroUnits;
        private System.Windows.Forms.Label lblLateralGZero;
        private System.Windows.Forms.NumericUpDown numLateralGZero;
        private System.Windows.Forms.Label lblLongitudinalGZeroUnits;
        private System.Windows.Forms.Label lblLongitudinalGZero;
        private System.Windows.Forms.NumericUpDown numLongitudinalGZero;
        private System.Windows.Forms.Label lblLateralGGainUnits;
        private System.Windows.Forms.Label lblLateralGGain;
        private System.Windows.Forms.NumericUpDown numLateralGGain;
        private System.Windows.Forms.Label lblLongitudinalGGainUnits;
        private System.Windows.Forms.Label lblLongitudinalGGain;
        private System.Windows.Forms.NumericUpDown numLongitudinalGGain;
        private System.Windows.Forms.Label lblFuelLevelGainUnits;
        private System.Windows.Forms.Label lblFuelLevelGain;
        private System.Windows.Forms.NumericUpDown numFuelLevelGain;
        private System.Windows.Forms.Label lblFuelLevelZeroUnits;
        private System.Windows.Forms.Label lblFuelLevelZero;
        private System.Windows.Forms.NumericUpDown numFuelLevelZero;
        private System.Windows.Forms.Label lblFuelLevelUnits;
        private System.Windows.Forms.ComboBox cboFuelLevelUnits;
        private System.Windows.Forms.Label lblUserChannel1Name;
        private System.Windows.Forms.TextBox txtUserChannel1Name;
        private System.Windows.Forms.Label lblUserChannel1Label;
        private System.Windows.Forms.TextBox txtUserChannel1Label;
        private System.Windows.Forms.Label lblUserChannel1Units;
        private System.Windows.Forms.ComboBox cboUserChannel1Units;
        private System.Windows.Forms.Label lblUserChannel1Zero;
        private System.Windows.Forms.NumericUpDown numUserChannel1Zero;
        private System.Windows.Forms.Label lblUserChannel1ZeroUnits;
        private System.Windows.Forms.Label lblUserChannel1Gain;
        private System.Windows.Forms.NumericUpDown numUserChannel1Gain;
        private System.Windows.Forms.Label lblUserChannel1GainUnits;
        private System.Windows.Forms.Label lblUserChannel2Name;
        private System.Windows.Forms.TextBox txtUserChannel2Name;
        private System.Windows.Forms.Label lblUserChannel2Label;
        private System.Windows.Forms.TextBox txtUserChannel2Label;
        private System.Windows.Forms.Label lblUserChannel2Units;
        private System.Windows.Forms.ComboBox cboUserChannel2Units;
        private System.Windows.Forms.Label lblUserChannel2Zero;
        private System.Windows.Forms.NumericUpDown numUserChannel2Zero;
        private System.Windows.Forms.Label lblUserChannel2ZeroUnits;
        private System.Windows.Forms.Label lblUserChannel2Gain;
        private System.Windows.Forms.NumericUpDown numUserChannel2Gain;
        private System.Windows.Forms.Label lblUserChannel2GainUnits;
        private System.Windows.Forms.CheckBox chkWheelSpeedFilter;
        private System.Windows.Forms.CheckBox chkEngineSpeedFilter;
        private System.Windows.Forms.CheckBox chkUserChannel2Filter;
        private System.Windows.Forms.CheckBox chkUserChannel1Filter;
        private System.Windows.Forms.CheckBox chkWaterTemperatureFilter;
        private System.Windows.Forms.CheckBox chkFuelLevelFilter;
        private System.Windows.Forms.CheckBox chkOilTemperatureFilter;
        private System.Windows.Forms.CheckBox chkOilPressureFilter;
        private System.Windows.Forms.CheckBox chkLongitudinalGFilter;
        private System.Windows.Forms.CheckBox chkLateralGFilter;
        private System.Windows.Forms.CheckBox chkBatteryVoltageFilter;
        /// <summary>
        /// Suggested fuel units. The combo box is sorted, so it shows them alphabetically rather
        /// than in this order, and because it is editable the user can still type other text up to
        /// MAX_UNITS_LEN.
        /// </summary>
        private string[] m_fuelunits = {"litre", "gallon", "%", "psi", "bar"};
        /// <summary>
        /// Suggested units for both user channels; the same array is added to both combo boxes.
        /// </summary>
        private string[] m_userunits = {"bit", "%", "psi", "bar", "mm", "G", "°C", "°", "Volt"};
        private System.Windows.Forms.TabControl tabChannelSetup;
        /// <summary>
        /// Looks up the localized captions; it is created after InitializeComponent, so the
        /// designer captions are overwritten.
        /// </summary>
        private System.Resources.ResourceManager ResMgr;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #endregion

        #region Operations

        public SetupChannelsDialog()
        {
            // Must run first, because every control field used below is null until this call
            // creates it.
            InitializeComponent();
            // Captions come from the PodiumStrings resources in the assembly that holds
            // PodiumPlus. Keys such as lblZero, lblGain and lblUnits are shared by every channel
            // tab.
            ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);
            this.Text = ResMgr.GetString("frmSetupChannels");
            btnApply.Text = ResMgr.GetString("btnApply");
            btnCancel.Text = ResMgr.GetString("btnCancel");
            tabAccelerometers.Text = ResMgr.GetString("tabAccelerometers");
            chkGChannelsSwapped.Text = ResMgr.GetString("chkGChannelsSwapped");
            grpLateralG.Text = ResMgr.GetString("grpLateralG");
            lblLateralGZero.Text = ResMgr.GetString("lblZero");
            lblLateralGZeroUnits.Text = ResMgr.GetString("lblZeroUnits");
            lblLateralGGain.Text = ResMgr.GetString("lblGain");
            lblLateralGGainUnits.Text = ResMgr.GetString("lblGPerBit");
            grpLongitudinalG.Text = ResMgr.GetString("grpLongitudinalG");
            lblLongitudinalGZero.Text = ResMgr.GetString("lblZero");
            lblLongitudinalGZeroUnits.Text = ResMgr.GetString("lblZeroUnits");
            lblLongitudinalGGain.Text = ResMgr.GetString("lblGain");
            lblLongitudinalGGainUnits.Text = ResMgr.GetString("lblGPerBit");
            tabFuelLevel.Text = ResMgr.GetString("tabFuelLevel");
            lblFuelLevelUnits.Text = ResMgr.GetString("lblUnits");
            lblFuelLevelZero.Text = ResMgr.GetString("lblZero");
            lblFuelLevelZeroUnits.Text = ResMgr.GetString("lblZeroUnits");
            lblFuelLevelGain.Text = ResMgr.GetString("lblGain");
            lblFuelLevelGainUnits.Text = ResMgr.GetString("lblUnitsPerBit");
            tabUserChannel1.Text = ResMgr.GetString("tabUserChannel1");
            lblUserChannel1Name.Text = ResMgr.GetString("lblName");
            lblUserChannel1Label.Text = ResMgr.GetString("lblLabel");
            lblUserChannel1Units.Text = ResMgr.GetString("lblUnits");
            lblUserChannel1Zero.Text = ResMgr.GetString("lblZero");
            lblUserChannel1ZeroUnits.Text = ResMgr.GetString("lblZeroUnits");
            lblUserChannel1Gain.Text = ResMgr.GetString("lblGain");
            lblUserChannel1GainUnits.Text = ResMgr.GetString("lblUnitsPerBit");
            tabUserChannel2.Text = ResMgr.GetString("tabUserChannel2");
            lblUserChannel2Name.Text = ResMgr.GetString("lblName");
            lblUserChannel2Label.Text = ResMgr.GetString("lblLabel");
            lblUserChannel2Units.Text = ResMgr.GetString("lblUnits");
            lblUserChannel2Zero.Text = ResMgr.GetString("lblZero");
            lblUserChannel2ZeroUnits.Text = ResMgr.GetString("lblZeroUnits");
            lblUserChannel2Gain.Text = ResMgr.GetString("lblGain");
            lblUserChannel2GainUnits.Text = ResMgr.GetString("lblUnitsPerBit");
            tabFiltering.Text = ResMgr.GetString("tabFiltering");
            chkBatteryVoltageFilter.Text = ResMgr.GetString("chkBatteryVoltageFilter");
            chkEngineSpeedFilter.Text = ResMgr.GetString("chkEngineSpeedFilter");
            chkFuelLevelFilter.Text = ResMgr.GetString("chkFuelLevelFilter");
            chkLateralGFilter.Text = ResMgr.GetString("chkLateralGFilter");
            chkLongitudinalGFilter.Text = ResMgr.GetString("chkLongitudinalGFilter");
            chkOilPressureFilter.Text = ResMgr.GetString("chkOilPressureFilter");
            chkOilTemperatureFilter.Text = ResMgr.GetString("chkOilTemperatureFilter");
            chkUserChannel1Filter.Text = ResMgr.GetString("chkUserChannel1Filter");
            chkUserChannel2Filter.Text = ResMgr.GetString("chkUserChannel2Filter");
            chkWaterTemperatureFilter.Text = ResMgr.GetString("chkWaterTemperatureFilter");
            chkWheelSpeedFilter.Text = ResMgr.GetString("chkWheelSpeedFilter");
            // Adding items does not set the text of the editable boxes; DecodeChannelSettings
            // fills that in afterwards from the stored units.
            cboFuelLevelUnits.Items.AddRange(m_fuelunits);
            cboUserChannel1Units.Items.AddRange(m_userunits);
            cboUserChannel2Units.Items.AddRange(m_userunits);
            // The fuel box and the second user channel box get their length limit only here.
            cboFuelLevelUnits.MaxLength = MAX_UNITS_LEN;
            cboUserChannel1Units.MaxLength = MAX_UNITS_LEN;
            cboUserChannel2Units.MaxLength = MAX_UNITS_LEN;
            txtUserChannel1Name.MaxLength = MAX_NAME_LEN;
            txtUserChannel2Name.MaxLength = MAX_NAME_LEN;

            // Lap timer systems lose the accelerometer and fuel tabs and seven of the filter
            // boxes. The four boxes that remain move up into two rows at Y 64 and 88, each keeping
            // its column: engine speed from 16 and wheel speed from 40 on the left, user channel 1
            // from 88 and user channel 2 from 112 on the right.
            if (ProgramSettings.IsSystemLapTimer)
            {
                tabChannelSetup.Controls.Remove(tabAccelerometers);
                tabChannelSetup.Controls.Remove(tabFuelLevel);
                // Hidden boxes still exist and are still read and written by DecodeChannelSettings
                // and EncodeChannelSettings, so the stored flags of those inputs pass through
                // unchanged.
                chkBatteryVoltageFilter.Visible = false;
                chkFuelLevelFilter.Visible = false;
                chkLateralGFilter.Visible = false;
                chkLongitudinalGFilter.Visible = false;
                chkOilPressureFilter.Visible = false;
                chkOilTemperatureFilter.Visible = false;
                chkWaterTemperatureFilter.Visible = false;

                // Point is a value type, so the location is copied, changed and assigned back;
                // assigning to Location.Y directly would not compile.
                System.Drawing.Point ptEngineSpeed = chkEngineSpeedFilter.Location;
                ptEngineSpeed.Y = 64;
                chkEngineSpeedFilter.Location = ptEngineSpeed;

                System.Drawing.Point ptWheelSpeed = chkWheelSpeedFilter.Location;
                ptWheelSpeed.Y = 88;
                chkWheelSpeedFilter.Location = ptWheelSpeed;

                System.Drawing.Point ptUC1 = chkUserChannel1Filter.Location;
                ptUC1.Y = 64;
                chkUserChannel1Filter.Location = ptUC1;

                System.Drawing.Point ptUC2 = chkUserChannel2Filter.Location;
                ptUC2.Y = 88;
                chkUserChannel2Filter.Location = ptUC2;
            }

            // Runs last so that it fills the final set of controls; its own assignments raise the
            // change handlers, whose effect it then undoes by disabling Apply.
            DecodeChannelSettings();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only on an explicit Dispose, not when called from a
            // finalizer.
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
            this.tabChannelSetup = new System.Windows.Forms.TabControl();
            this.tabAccelerometers = new System.Windows.Forms.TabPage();
            this.grpLateralG = new System.Windows.Forms.GroupBox();
            this.lblLateralGGainUnits = new System.Windows.Forms.Label();
            this.lblLateralGGain = new System.Windows.Forms.Label();
            this.numLateralGGain = new System.Windows.Forms.NumericUpDown();
            this.lblLateralGZeroUnits = new System.Windows.Forms.Label();
            this.lblLateralGZero = new System.Windows.Forms.Label();
            this.numLateralGZero = new System.Windows.Forms.NumericUpDown();
            this.chkGChannelsSwapped = new System.Windows.Forms.CheckBox();
            this.grpLongitudinalG = new System.Windows.Forms.GroupBox();
            this.lblLongitudinalGGainUnits = new System.Windows.Forms.Label();
            this.lblLongitudinalGGain = new System.Windows.Forms.Label();
            this.numLongitudinalGGain = new System.Windows.Forms.NumericUpDown();
            this.lblLongitudinalGZeroUnits = new System.Windows.Forms.Label();
            this.lblLongitudinalGZero = new System.Windows.Forms.Label();
            this.numLongitudinalGZero = new System.Windows.Forms.NumericUpDown();
            this.tabFuelLevel = new System.Windows.Forms.TabPage();
            this.cboFuelLevelUnits = new System.Windows.Forms.ComboBox();
            this.lblFuelLevelUnits = new System.Windows.Forms.Label();
            this.lblFuelLevelGainUnits = new System.Windows.Forms.Label();
            this.lblFuelLevelGain = new System.Windows.Forms.Label();
            this.numFuelLevelGain = new System.Windows.Forms.NumericUpDown();
            this.lblFuelLevelZeroUnits = new System.Windows.Forms.Label();
            this.lblFuelLevelZero = new System.Windows.Forms.Label();
            this.numFuelLevelZero = new System.Windows.Forms.NumericUpDown();
            this.tabUserChannel1 = new System.Windows.Forms.TabPage();
            this.txtUserChannel1Label = new System.Windows.Forms.TextBox();
            this.lblUserChannel1Label = new System.Windows.Forms.Label();
            this.lblUserChannel1Name = new System.Windows.Forms.Label();
            this.txtUserChannel1Name = new System.Windows.Forms.TextBox();
            this.cboUserChannel1Units = new System.Windows.Forms.ComboBox();
            this.lblUserChannel1Units = new System.Windows.Forms.Label();
            this.lblUserChannel1GainUnits = new System.Windows.Forms.Label();
            this.lblUserChannel1Gain = new System.Windows.Forms.Label();
            this.numUserChannel1Gain = new System.Windows.Forms.NumericUpDown();
            this.lblUserChannel1ZeroUnits = new System.Windows.Forms.Label();
            this.lblUserChannel1Zero = new System.Windows.Forms.Label();
            this.numUserChannel1Zero = new System.Windows.Forms.NumericUpDown();
            this.tabUserChannel2 = new System.Windows.Forms.TabPage();
            this.txtUserChannel2Label = new System.Windows.Forms.TextBox();
            this.lblUserChannel2Label = new System.Windows.Forms.Label();
            this.lblUserChannel2Name = new System.Windows.Forms.Label();
            this.txtUserChannel2Name = new System.Windows.Forms.TextBox();
            this.cboUserChannel2Units = new System.Windows.Forms.ComboBox();
            this.lblUserChannel2Units = new System.Windows.Forms.Label();
            this.lblUserChannel2GainUnits = new System.Windows.Forms.Label();
            this.lblUserChannel2Gain = new System.Windows.Forms.Label();
            this.numUserChannel2Gain = new System.Windows.Forms.NumericUpDown();
            this.lblUserChannel2ZeroUnits = new System.Windows.Forms.Label();
            this.lblUserChannel2Zero = new System.Windows.Forms.Label();
            this.numUserChannel2Zero = new System.Windows.Forms.NumericUpDown();
            this.tabFiltering = new System.Windows.Forms.TabPage();
            this.chkWheelSpeedFilter = new System.Windows.Forms.CheckBox();
            this.chkEngineSpeedFilter = new System.Windows.Forms.CheckBox();
            this.chkUserChannel2Filter = new System.Windows.Forms.CheckBox();
            this.chkUserChannel1Filter = new System.Windows.Forms.CheckBox();
            this.chkWaterTemperatureFilter = new System.Windows.Forms.CheckBox();
            this.chkFuelLevelFilter = new System.Windows.Forms.CheckBox();
            this.chkOilTemperatureFilter = new System.Windows.Forms.CheckBox();
            this.chkOilPressureFilter = new System.Windows.Forms.CheckBox();
            this.chkLongitudinalGFilter = new System.Windows.Forms.CheckBox();
            this.chkLateralGFilter = new System.Windows.Forms.CheckBox();
            this.chkBatteryVoltageFilter = new System.Windows.Forms.CheckBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabChannelSetup.SuspendLayout();
            this.tabAccelerometers.SuspendLayout();
            this.grpLateralG.SuspendLayout();
            (this.numLateralGGain).BeginInit();
            (this.numLateralGZero).BeginInit();
            this.grpLongitudinalG.SuspendLayout();
            (this.numLongitudinalGGain).BeginInit();
            (this.numLongitudinalGZero).BeginInit();
            this.tabFuelLevel.SuspendLayout();
            (this.numFuelLevelGain).BeginInit();
            (this.numFuelLevelZero).BeginInit();
            this.tabUserChannel1.SuspendLayout();
            (this.numUserChannel1Gain).BeginInit();
            (this.numUserChannel1Zero).BeginInit();
            this.tabUserChannel2.SuspendLayout();
            (this.numUserChannel2Gain).BeginInit();
            (this.numUserChannel2Zero).BeginInit();
            this.tabFiltering.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabChannelSetup
            // 
            this.tabChannelSetup.Controls.Add(this.tabAccelerometers);
            this.tabChannelSetup.Controls.Add(this.tabFuelLevel);
            this.tabChannelSetup.Controls.Add(this.tabUserChannel1);
            this.tabChannelSetup.Controls.Add(this.tabUserChannel2);
            this.tabChannelSetup.Controls.Add(this.tabFiltering);
            this.tabChannelSetup.Location = new System.Drawing.Point(4, 0);
            this.tabChannelSetup.Multiline = true;
            this.tabChannelSetup.Name = "tabChannelSetup";
            this.tabChannelSetup.SelectedIndex = 0;
            this.tabChannelSetup.Size = new System.Drawing.Size(328, 216);
            this.tabChannelSetup.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.tabChannelSetup.TabIndex = 1;
            // 
            // tabAccelerometers
            // 
            this.tabAccelerometers.Controls.Add(this.grpLateralG);
            this.tabAccelerometers.Controls.Add(this.chkGChannelsSwapped);
            this.tabAccelerometers.Controls.Add(this.grpLongitudinalG);
            this.tabAccelerometers.Location = new System.Drawing.Point(4, 40);
            this.tabAccelerometers.Name = "tabAccelerometers";
            this.tabAccelerometers.Size = new System.Drawing.Size(320, 172);
            this.tabAccelerometers.TabIndex = 3;
            this.tabAccelerometers.Text = "Accelerometers";
            // 
            // grpLateralG
            // 
            this.grpLateralG.Controls.Add(this.lblLateralGGainUnits);
            this.grpLateralG.Controls.Add(this.lblLateralGGain);
            this.grpLateralG.Controls.Add(this.numLateralGGain);
            this.grpLateralG.Controls.Add(this.lblLateralGZeroUnits);
            this.grpLateralG.Controls.Add(this.lblLateralGZero);
            this.grpLateralG.Controls.Add(this.numLateralGZero);
            this.grpLateralG.Location = new System.Drawing.Point(8, 32);
            this.grpLateralG.Name = "grpLateralG";
            this.grpLateralG.Size = new System.Drawing.Size(304, 64);
            this.grpLateralG.TabIndex = 1;
            this.grpLateralG.TabStop = false;
            this.grpLateralG.Text = "X Axis";
            // 
            // lblLateralGGainUnits
            // 
            this.lblLateralGGainUnits.Location = new System.Drawing.Point(248, 24);
            this.lblLateralGGainUnits.Name = "lblLateralGGainUnits";
            this.lblLateralGGainUnits.Size = new System.Drawing.Size(32, 16);
            this.lblLateralGGainUnits.TabIndex = 5;
            this.lblLateralGGainUnits.Text = "G/bit";
            this.lblLateralGGainUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLateralGGain
            // 
            this.lblLateralGGain.Location = new System.Drawing.Point(152, 24);
            this.lblLateralGGain.Name = "lblLateralGGain";
            this.lblLateralGGain.Size = new System.Drawing.Size(32, 16);
            this.lblLateralGGain.TabIndex = 3;
            this.lblLateralGGain.Text = "Gain:";
            this.lblLateralGGain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numLateralGGain
            // 
            this.numLateralGGain.DecimalPlaces = 4;
            this.numLateralGGain.Increment = new System.Decimal(new int[] {
                                                                               1,
                                                                               0,
                                                                               0,
                                                                               262144});
            this.numLateralGGain.Location = new System.Drawing.Point(184, 24);
            this.numLateralGGain.Maximum = new System.Decimal(new int[] {
                                                                            1,
                                                                            0,
                                                                            0,
                                                                            0});
            this.numLateralGGain.Minimum = new System.Decimal(new int[] {
                                                                            1,
                                                                            0,
                                                                            0,
                                                                            -2147483648});
            this.numLateralGGain.Name = "numLateralGGain";
            this.numLateralGGain.Size = new System.Drawing.Size(64, 20);
            this.numLateralGGain.TabIndex = 4;
            this.numLateralGGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numLateralGGain.Value = new System.Decimal(new int[] {
                                                                          26,
                                                                          0,
                                                                          0,
                                                                          196608});
            this.numLateralGGain.TextChanged += new System.EventHandler(this.NumericUpDown_OnTextChanged);
            this.numLateralGGain.ValueChanged += new System.EventHandler(this.NumericUpDown_OnValueChanged);
            // 
            // lblLateralGZeroUnits
            // 
            this.lblLateralGZeroUnits.Location = new System.Drawing.Point(112, 24);
            this.lblLateralGZeroUnits.Name = "lblLateralGZeroUnits";
            this.lblLateralGZeroUnits.Size = new System.Drawing.Size(32, 16);
            this.lblLateralGZeroUnits.TabIndex = 2;
            this.lblLateralGZeroUnits.Text = "bits";
            this.lblLateralGZeroUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLateralGZero
            // 
            this.lblLateralGZero.Location = new System.Drawing.Point(24, 24);
            this.lblLateralGZero.Name = "lblLateralGZero";
            this.lblLateralGZero.Size = new System.Drawing.Size(32, 16);
            this.lblLateralGZero.TabIndex = 0;
            this.lblLateralGZero.Text = "Zero:";
            this.lblLateralGZero.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numLateralGZero
            // 
            this.numLateralGZero.Location = new System.Drawing.Point(56, 24);
            this.numLateralGZero.Maximum = new System.Decimal(new int[] {
                                                                            255,
                                                                            0,
                                                                            0,
                                                                            0});
            this.numLateralGZero.Name = "numLateralGZero";
            this.numLateralGZero.Size = new System.Drawing.Size(56, 20);
            this.numLateralGZero.TabIndex = 1;
            this.numLateralGZero.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numLateralGZero.Value = new System.Decimal(new int[] {
                                                                          128,
                                                                          0,
                                                                          0,
                                                                          0});
            this.numLateralGZero.TextChanged += new System.EventHandler(this.NumericUpDown_OnTextChanged);
            this.numLateralGZero.ValueChanged += new System.EventHandler(this.NumericUpDown_OnValueChanged);
            // 
            // chkGChannelsSwapped
            // 
            this.chkGChannelsSwapped.Location = new System.Drawing.Point(104, 8);
            this.chkGChannelsSwapped.Name = "chkGChannelsSwapped";
            this.chkGChannelsSwapped.Size = new System.Drawing.Size(120, 24);
            this.chkGChannelsSwapped.TabIndex = 0;
            this.chkGChannelsSwapped.Text = "Channels swapped";
            this.chkGChannelsSwapped.CheckedChanged += new System.EventHandler(this.CheckBox_OnCheckedChanged);
            // 
            // grpLongitudinalG
            // 
            this.grpLongitudinalG.Controls.Add(this.lblLongitudinalGGainUnits);
            this.grpLongitudinalG.Controls.Add(this.lblLongitudinalGGain);
            this.grpLongitudinalG.Controls.Add(this.numLongitudinalGGain);
            this.grpLongitudinalG.Controls.Add(this.lblLongitudinalGZeroUnits);
            this.grpLongitudinalG.Controls.Add(this.lblLongitudinalGZero);
            this.grpLongitudinalG.Controls.Add(this.numLongitudinalGZero);
            this.grpLongitudinalG.Location = new System.Drawing.Point(8, 104);
            this.grpLongitudinalG.Name = "grpLongitudinalG";
            this.grpLongitudinalG.Size = new System.Drawing.Size(304, 64);
            this.grpLongitudinalG.TabIndex = 2;
            this.grpLongitudinalG.TabStop = false;
            this.grpLongitudinalG.Text = "Y Axis";
            // 
            // lblLongitudinalGGainUnits
            // 
            this.lblLongitudinalGGainUnits.Location = new System.Drawing.Point(248, 24);
            this.lblLongitudinalGGainUnits.Name = "lblLongitudinalGGainUnits";
            this.lblLongitudinalGGainUnits.Size = new System.Drawing.Size(32, 16);
            this.lblLongitudinalGGainUnits.TabIndex = 5;
            this.lblLongitudinalGGainUnits.Text = "G/bit";
            this.lblLongitudinalGGainUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLongitudinalGGain
            // 
            this.lblLongitudinalGGain.Location = new System.Drawing.Point(152, 24);
            this.lblLongitudinalGGain.Name = "lblLongitudinalGGain";
            this.lblLongitudinalGGain.Size = new System.Drawing.Size(32, 16);
            this.lblLongitudinalGGain.TabIndex = 3;
            this.lblLongitudinalGGain.Text = "Gain:";
            this.lblLongitudinalGGain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numLongitudinalGGain
            // 
            this.numLongitudinalGGain.DecimalPlaces = 4;
            this.numLongitudinalGGain.Increment = new System.Decimal(new int[] {
                                                                                   1,
                                                                                   0,
                                                                                   0,
                                                                                   262144});
            this.numLongitudinalGGain.Location = new System.Drawing.Point(184, 24);
            this.numLongitudinalGGain.Maximum = new System.Decimal(new int[] {
                                                                                 1,
                                                                                 0,
                                                                                 0,
                                                                                 0});
            this.numLongitudinalGGain.Minimum = new System.Decimal(new int[] {
                                                                                 1,
                                                                                 0,
                                                                                 0,
                                                                                 -2147483648});
            this.numLongitudinalGGain.Name = "numLongitudinalGGain";
            this.numLongitudinalGGain.Size = new System.Drawing.Size(64, 20);
            this.numLongitudinalGGain.TabIndex = 4;
            this.numLongitudinalGGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numLongitudinalGGain.Value = new System.Decimal(new int[] {
                                                                               26,
                                                                               0,
                                                                               0,
                                                                               196608});
            this.numLongitudinalGGain.TextChanged += new System.EventHandler(this.NumericUpDown_OnTextChanged);
            this.numLongitudinalGGain.ValueChanged += new System.EventHandler(this.NumericUpDown_OnValueChanged);
            // 
            // lblLongitudinalGZeroUnits
            // 
            this.lblLongitudinalGZeroUnits.Location = new System.Drawing.Point(112, 24);
            this.lblLongitudinalGZeroUnits.Name = "lblLongitudinalGZeroUnits";
            this.lblLongitudinalGZeroUnits.Size = new System.Drawing.Size(32, 16);
            this.lblLongitudinalGZeroUnits.TabIndex = 2;
            this.lblLongitudinalGZeroUnits.Text = "bits";
            this.lblLongitudinalGZeroUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLongitudinalGZero
            // 
            this.lblLongitudinalGZero.Location = new System.Drawing.Point(24, 24);
            this.lblLongitudinalGZero.Name = "lblLongitudinalGZero";
            this.lblLongitudinalGZero.Size = new System.Drawing.Size(32, 16);
            this.lblLongitudinalGZero.TabIndex = 0;
            this.lblLongitudinalGZero.Text = "Zero:";
            this.lblLongitudinalGZero.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numLongitudinalGZero
            // 
            this.numLongitudinalGZero.Location = new System.Drawing.Point(56, 24);
            this.numLongitudinalGZero.Maximum = new System.Decimal(new int[] {
                                                                                 255,
                                                                                 0,
                                                                                 0,
                                                                                 0});
            this.numLongitudinalGZero.Name = "numLongitudinalGZero";
            this.numLongitudinalGZero.Size = new System.Drawing.Size(56, 20);
            this.numLongitudinalGZero.TabIndex = 1;
            this.numLongitudinalGZero.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numLongitudinalGZero.Value = new System.Decimal(new int[] {
                                                                               128,
                                                                               0,
                                                                               0,
                                                                               0});
            this.numLongitudinalGZero.TextChanged += new System.EventHandler(this.NumericUpDown_OnTextChanged);
            this.numLongitudinalGZero.ValueChanged += new System.EventHandler(this.NumericUpDown_OnValueChanged);
            // 
            // tabFuelLevel
            // 
            this.tabFuelLevel.Controls.Add(this.cboFuelLevelUnits);
            this.tabFuelLevel.Controls.Add(this.lblFuelLevelUnits);
            this.tabFuelLevel.Controls.Add(this.lblFuelLevelGainUnits);
            this.tabFuelLevel.Controls.Add(this.lblFuelLevelGain);
            this.tabFuelLevel.Controls.Add(this.numFuelLevelGain);
            this.tabFuelLevel.Controls.Add(this.lblFuelLevelZeroUnits);
            this.tabFuelLevel.Controls.Add(this.lblFuelLevelZero);
            this.tabFuelLevel.Controls.Add(this.numFuelLevelZero);
            this.tabFuelLevel.Location = new System.Drawing.Point(4, 40);
            this.tabFuelLevel.Name = "tabFuelLevel";
            this.tabFuelLevel.Size = new System.Drawing.Size(320, 172);
            this.tabFuelLevel.TabIndex = 2;
            this.tabFuelLevel.Text = "Fuel Level";
            // 
            // cboFuelLevelUnits
            // 
            this.cboFuelLevelUnits.Location = new System.Drawing.Point(136, 32);
            this.cboFuelLevelUnits.Name = "cboFuelLevelUnits";
            this.cboFuelLevelUnits.Size = new System.Drawing.Size(72, 21);
            this.cboFuelLevelUnits.Sorted = true;
            this.cboFuelLevelUnits.TabIndex = 1;
            this.cboFuelLevelUnits.TextChanged += new System.EventHandler(this.cboUnits_OnTextChanged);
            // 
            // lblFuelLevelUnits
            // 
            this.lblFuelLevelUnits.Location = new System.Drawing.Point(104, 32);
            this.lblFuelLevelUnits.Name = "lblFuelLevelUnits";
            this.lblFuelLevelUnits.Size = new System.Drawing.Size(36, 16);
            this.lblFuelLevelUnits.TabIndex = 0;
            this.lblFuelLevelUnits.Text = "Units:";
            this.lblFuelLevelUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFuelLevelGainUnits
            // 
            this.lblFuelLevelGainUnits.Location = new System.Drawing.Point(192, 112);
            this.lblFuelLevelGainUnits.Name = "lblFuelLevelGainUnits";
            this.lblFuelLevelGainUnits.Size = new System.Drawing.Size(48, 16);
            this.lblFuelLevelGainUnits.TabIndex = 7;
            this.lblFuelLevelGainUnits.Text = "Units/bit";
            this.lblFuelLevelGainUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFuelLevelGain
            // 
            this.lblFuelLevelGain.Location = new System.Drawing.Point(104, 112);
            this.lblFuelLevelGain.Name = "lblFuelLevelGain";
            this.lblFuelLevelGain.Size = new System.Drawing.Size(32, 16);
            this.lblFuelLevelGain.TabIndex = 5;
            this.lblFuelLevelGain.Text = "Gain:";
            this.lblFuelLevelGain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numFuelLevelGain
            // 
            this.numFuelLevelGain.DecimalPlaces = 2;
            this.numFuelLevelGain.Increment = new System.Decimal(new int[] {
                                                                               1,
                                                                               0,
                                                                               0,
                                                                               131072});
            this.numFuelLevelGain.Location = new System.Drawing.Point(136, 112);
            this.numFuelLevelGain.Minimum = new System.Decimal(new int[] {
                                                                             100,
                                                                             0,
                                                                             0,
                                                                             -2147483648});
            this.numFuelLevelGain.Name = "numFuelLevelGain";
            this.numFuelLevelGain.Size = new System.Drawing.Size(56, 20);
            this.numFuelLevelGain.TabIndex = 6;
            this.numFuelLevelGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numFuelLevelGain.Value = new System.Decimal(new int[] {
                                                                           1,
                                                                           0,
                                                                           0,
                                                                           0});
            this.numFuelLevelGain.TextChanged += new System.EventHandler(this.NumericUpDown_OnTextChanged);
            this.numFuelLevelGain.ValueChanged += new System.EventHandler(this.NumericUpDown_OnValueChanged);
            // 
            // lblFuelLevelZeroUnits
            // 
            this.lblFuelLevelZeroUnits.Location = new System.Drawing.Point(192, 72);
            this.lblFuelLevelZeroUnits.Name = "lblFuelLevelZeroUnits";
            this.lblFuelLevelZeroUnits.Size = new System.Drawing.Size(32, 16);
            this.lblFuelLevelZeroUnits.TabIndex = 4;
            this.lblFuelLevelZeroUnits.Text = "bits";
            this.lblFuelLevelZeroUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFuelLevelZero
            // 
            this.lblFuelLevelZero.Location = new System.Drawing.Point(104, 72);
            this.lblFuelLevelZero.Name = "lblFuelLevelZero";
            this.lblFuelLevelZero.Size = new System.Drawing.Size(32, 16);
            this.lblFuelLevelZero.TabIndex = 2;
            this.lblFuelLevelZero.Text = "Zero:";
            this.lblFuelLevelZero.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numFuelLevelZero
            // 
            this.numFuelLevelZero.Location = new System.Drawing.Point(136, 72);
            this.numFuelLevelZero.Maximum = new System.Decimal(new int[] {
                                                                             255,
                                                                             0,
                                                                             0,
                                                                             0});
            this.numFuelLevelZero.Name = "numFuelLevelZero";
            this.numFuelLevelZero.Size = new System.Drawing.Size(56, 20);
            this.numFuelLevelZero.TabIndex = 3;
            this.numFuelLevelZero.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numFuelLevelZero.Value = new System.Decimal(new int[] {
                                                                           128,
                                                                           0,
                                                                           0,
                                                                           0});
            this.numFuelLevelZero.TextChanged += new System.EventHandler(this.NumericUpDown_OnTextChanged);
            this.numFuelLevelZero.ValueChanged += new System.EventHandler(this.NumericUpDown_OnValueChanged);
            // 
            // tabUserChannel1
            // 
            this.tabUserChannel1.Controls.Add(this.txtUserChannel1Label);
            this.tabUserChannel1.Controls.Add(this.lblUserChannel1Label);
            this.tabUserChannel1.Controls.Add(this.lblUserChannel1Name);
            this.tabUserChannel1.Controls.Add(this.txtUserChannel1Name);
            this.tabUserChannel1.Controls.Add(this.cboUserChannel1Units);
            this.tabUserChannel1.Controls.Add(this.lblUserChannel1Units);
            this.tabUserChannel1.Controls.Add(this.lblUserChannel1GainUnits);
            this.tabUserChannel1.Controls.Add(this.lblUserChannel1Gain);
            this.tabUserChannel1.Controls.Add(this.numUserChannel1Gain);
            this.tabUserChannel1.Controls.Add(this.lblUserChannel1ZeroUnits);
            this.tabUserChannel1.Controls.Add(this.lblUserChannel1Zero);
            this.tabUserChannel1.Controls.Add(this.numUserChannel1Zero);
            this.tabUserChannel1.Location = new System.Drawing.Point(4, 40);
            this.tabUserChannel1.Name = "tabUserChannel1";
            this.tabUserChannel1.Size = new System.Drawing.Size(320, 172);
            this.tabUserChannel1.TabIndex = 4;
            this.tabUserChannel1.Text = "User Channel 1";
            // 
            // txtUserChannel1Label
            // 
            this.txtUserChannel1Label.Location = new System.Drawing.Point(56, 72);
            this.txtUserChannel1Label.MaxLength = 6;
            this.txtUserChannel1Label.Name = "txtUserChannel1Label";
            this.txtUserChannel1Label.Size = new System.Drawing.Size(64, 20);
            this.txtUserChannel1Label.TabIndex = 3;
            this.txtUserChannel1Label.Text = "";
            this.txtUserChannel1Label.TextChanged += new System.EventHandler(this.txtLabel_OnTextChanged);
            // 
            // lblUserChannel1Label
            // 
            this.lblUserChannel1Label.Location = new System.Drawing.Point(16, 72);
            this.lblUserChannel1Label.Name = "lblUserChannel1Label";
            this.lblUserChannel1Label.Size = new System.Drawing.Size(40, 16);
            this.lblUserChannel1Label.TabIndex = 2;
            this.lblUserChannel1Label.Text = "Label:";
            this.lblUserChannel1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserChannel1Name
            // 
            this.lblUserChannel1Name.Location = new System.Drawing.Point(16, 32);
            this.lblUserChannel1Name.Name = "lblUserChannel1Name";
            this.lblUserChannel1Name.Size = new System.Drawing.Size(40, 16);
            this.lblUserChannel1Name.TabIndex = 0;
            this.lblUserChannel1Name.Text = "Name:";
            this.lblUserChannel1Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtUserChannel1Name
            // 
            this.txtUserChannel1Name.Location = new System.Drawing.Point(56, 32);
            this.txtUserChannel1Name.MaxLength = 20;
            this.txtUserChannel1Name.Name = "txtUserChannel1Name";
            this.txtUserChannel1Name.Size = new System.Drawing.Size(120, 20);
            this.txtUserChannel1Name.TabIndex = 1;
            this.txtUserChannel1Name.Text = "";
            this.txtUserChannel1Name.TextChanged += new System.EventHandler(this.txtName_OnTextChanged);
            // 
            // cboUserChannel1Units
            // 
            this.cboUserChannel1Units.Location = new System.Drawing.Point(184, 72);
            this.cboUserChannel1Units.MaxLength = 8;
            this.cboUserChannel1Units.Name = "cboUserChannel1Units";
            this.cboUserChannel1Units.Size = new System.Drawing.Size(72, 21);
            this.cboUserChannel1Units.Sorted = true;
            this.cboUserChannel1Units.TabIndex = 5;
            this.cboUserChannel1Units.TextChanged += new System.EventHandler(this.cboUnits_OnTextChanged);
            // 
            // lblUserChannel1Units
            // 
            this.lblUserChannel1Units.Location = new System.Drawing.Point(152, 72);
            this.lblUserChannel1Units.Name = "lblUserChannel1Units";
            this.lblUserChannel1Units.Size = new System.Drawing.Size(36, 16);
            this.lblUserChannel1Units.TabIndex = 4;
            this.lblUserChannel1Units.Text = "Units:";
            this.lblUserChannel1Units.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserChannel1GainUnits
            // 
            this.lblUserChannel1GainUnits.Location = new System.Drawing.Point(248, 112);
            this.lblUserChannel1GainUnits.Name = "lblUserChannel1GainUnits";
            this.lblUserChannel1GainUnits.Size = new System.Drawing.Size(48, 16);
            this.lblUserChannel1GainUnits.TabIndex = 11;
            this.lblUserChannel1GainUnits.Text = "Units/bit";
            this.lblUserChannel1GainUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserChannel1Gain
            // 
            this.lblUserChannel1Gain.Location = new System.Drawing.Point(152, 112);
            this.lblUserChannel1Gain.Name = "lblUserChannel1Gain";
            this.lblUserChannel1Gain.Size = new System.Drawing.Size(32, 16);
            this.lblUserChannel1Gain.TabIndex = 9;
            this.lblUserChannel1Gain.Text = "Gain:";
            this.lblUserChannel1Gain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numUserChannel1Gain
            // 
            this.numUserChannel1Gain.DecimalPlaces = 4;
            this.numUserChannel1Gain.Increment = new System.Decimal(new int[] {
                                                                                  1,
                                                                                  0,
                                                                                  0,
                                                                                  262144});
            this.numUserChannel1Gain.Location = new System.Drawing.Point(184, 112);
            this.numUserChannel1Gain.Minimum = new System.Decimal(new int[] {
                                                                                100,
                                                                                0,
                                                                                0,
                                                                                -2147483648});
            this.numUserChannel1Gain.Name = "numUserChannel1Gain";
            this.numUserChannel1Gain.Size = new System.Drawing.Size(64, 20);
            this.numUserChannel1Gain.TabIndex = 10;
            this.numUserChannel1Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numUserChannel1Gain.Value = new System.Decimal(new int[] {
                                                                              1,
                                                                              0,
                                                                              0,
                                                                              0});
            this.numUserChannel1Gain.TextChanged += new System.EventHandler(this.NumericUpDown_OnTextChanged);
            this.numUserChannel1Gain.ValueChanged += new System.EventHandler(this.NumericUpDown_OnValueChanged);
            // 
            // lblUserChannel1ZeroUnits
            // 
            this.lblUserChannel1ZeroUnits.Location = new System.Drawing.Point(112, 112);
            this.lblUserChannel1ZeroUnits.Name = "lblUserChannel1ZeroUnits";
            this.lblUserChannel1ZeroUnits.Size = new System.Drawing.Size(32, 16);
            this.lblUserChannel1ZeroUnits.TabIndex = 8;
            this.lblUserChannel1ZeroUnits.Text = "bits";
            this.lblUserChannel1ZeroUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserChannel1Zero
            // 
            this.lblUserChannel1Zero.Location = new System.Drawing.Point(24, 112);
            this.lblUserChannel1Zero.Name = "lblUserChannel1Zero";
            this.lblUserChannel1Zero.Size = new System.Drawing.Size(32, 16);
            this.lblUserChannel1Zero.TabIndex = 6;
            this.lblUserChannel1Zero.Text = "Zero:";
            this.lblUserChannel1Zero.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numUserChannel1Zero
            // 
            this.numUserChannel1Zero.Location = new System.Drawing.Point(56, 112);
            this.numUserChannel1Zero.Maximum = new System.Decimal(new int[] {
                                                                                255,
                                                                                0,
                                                                                0,
                                                                                0});
            this.numUserChannel1Zero.Name = "numUserChannel1Zero";
            this.numUserChannel1Zero.Size = new System.Drawing.Size(56, 20);
            this.numUserChannel1Zero.TabIndex = 7;
            this.numUserChannel1Zero.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numUserChannel1Zero.Value = new System.Decimal(new int[] {
                                                                              128,
                                                                              0,
                                                                              0,
                                                                              0});
            this.numUserChannel1Zero.TextChanged += new System.EventHandler(this.NumericUpDown_OnTextChanged);
            this.numUserChannel1Zero.ValueChanged += new System.EventHandler(this.NumericUpDown_OnValueChanged);
            // 
            // tabUserChannel2
            // 
            this.tabUserChannel2.Controls.Add(this.txtUserChannel2Label);
            this.tabUserChannel2.Controls.Add(this.lblUserChannel2Label);
            this.tabUserChannel2.Controls.Add(this.lblUserChannel2Name);
            this.tabUserChannel2.Controls.Add(this.txtUserChannel2Name);
            this.tabUserChannel2.Controls.Add(this.cboUserChannel2Units);
            this.tabUserChannel2.Controls.Add(this.lblUserChannel2Units);
            this.tabUserChannel2.Controls.Add(this.lblUserChannel2GainUnits);
            this.tabUserChannel2.Controls.Add(this.lblUserChannel2Gain);
            this.tabUserChannel2.Controls.Add(this.numUserChannel2Gain);
            this.tabUserChannel2.Controls.Add(this.lblUserChannel2ZeroUnits);
            this.tabUserChannel2.Controls.Add(this.lblUserChannel2Zero);
            this.tabUserChannel2.Controls.Add(this.numUserChannel2Zero);
            this.tabUserChannel2.Location = new System.Drawing.Point(4, 40);
            this.tabUserChannel2.Name = "tabUserChannel2";
            this.tabUserChannel2.Size = new System.Drawing.Size(320, 172);
            this.tabUserChannel2.TabIndex = 5;
            this.tabUserChannel2.Text = "User Channel 2";
            // 
            // txtUserChannel2Label
            // 
            this.txtUserChannel2Label.Location = new System.Drawing.Point(56, 72);
            this.txtUserChannel2Label.MaxLength = 6;
            this.txtUserChannel2Label.Name = "txtUserChannel2Label";
            this.txtUserChannel2Label.Size = new System.Drawing.Size(64, 20);
            this.txtUserChannel2Label.TabIndex = 3;
            this.txtUserChannel2Label.Text = "";
            this.txtUserChannel2Label.TextChanged += new System.EventHandler(this.txtLabel_OnTextChanged);
            // 
            // lblUserChannel2Label
            // 
            this.lblUserChannel2Label.Location = new System.Drawing.Point(16, 72);
            this.lblUserChannel2Label.Name = "lblUserChannel2Label";
            this.lblUserChannel2Label.Size = new System.Drawing.Size(40, 16);
            this.lblUserChannel2Label.TabIndex = 2;
            this.lblUserChannel2Label.Text = "Label:";
            this.lblUserChannel2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserChannel2Name
            // 
            this.lblUserChannel2Name.Location = new System.Drawing.Point(16, 32);
            this.lblUserChannel2Name.Name = "lblUserChannel2Name";
            this.lblUserChannel2Name.Size = new System.Drawing.Size(40, 16);
            this.lblUserChannel2Name.TabIndex = 0;
            this.lblUserChannel2Name.Text = "Name:";
            this.lblUserChannel2Name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtUserChannel2Name
            // 
            this.txtUserChannel2Name.Location = new System.Drawing.Point(56, 32);
            this.txtUserChannel2Name.MaxLength = 20;
            this.txtUserChannel2Name.Name = "txtUserChannel2Name";
            this.txtUserChannel2Name.Size = new System.Drawing.Size(120, 20);
            this.txtUserChannel2Name.TabIndex = 1;
            this.txtUserChannel2Name.Text = "";
            this.txtUserChannel2Name.TextChanged += new System.EventHandler(this.txtName_OnTextChanged);
            // 
            // cboUserChannel2Units
            // 
            this.cboUserChannel2Units.Location = new System.Drawing.Point(184, 72);
            this.cboUserChannel2Units.Name = "cboUserChannel2Units";
            this.cboUserChannel2Units.Size = new System.Drawing.Size(72, 21);
            this.cboUserChannel2Units.Sorted = true;
            this.cboUserChannel2Units.TabIndex = 5;
            this.cboUserChannel2Units.TextChanged += new System.EventHandler(this.cboUnits_OnTextChanged);
            // 
            // lblUserChannel2Units
            // 
            this.lblUserChannel2Units.Location = new System.Drawing.Point(152, 72);
            this.lblUserChannel2Units.Name = "lblUserChannel2Units";
            this.lblUserChannel2Units.Size = new System.Drawing.Size(36, 16);
            this.lblUserChannel2Units.TabIndex = 4;
            this.lblUserChannel2Units.Text = "Units:";
            this.lblUserChannel2Units.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserChannel2GainUnits
            // 
            this.lblUserChannel2GainUnits.Location = new System.Drawing.Point(248, 112);
            this.lblUserChannel2GainUnits.Name = "lblUserChannel2GainUnits";
            this.lblUserChannel2GainUnits.Size = new System.Drawing.Size(48, 16);
            this.lblUserChannel2GainUnits.TabIndex = 11;
            this.lblUserChannel2GainUnits.Text = "Units/bit";
            this.lblUserChannel2GainUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserChannel2Gain
            // 
            this.lblUserChannel2Gain.Location = new System.Drawing.Point(152, 112);
            this.lblUserChannel2Gain.Name = "lblUserChannel2Gain";
            this.lblUserChannel2Gain.Size = new System.Drawing.Size(32, 16);
            this.lblUserChannel2Gain.TabIndex = 9;
            this.lblUserChannel2Gain.Text = "Gain:";
            this.lblUserChannel2Gain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numUserChannel2Gain
            // 
            this.numUserChannel2Gain.DecimalPlaces = 4;
            this.numUserChannel2Gain.Increment = new System.Decimal(new int[] {
                                                                                  1,
                                                                                  0,
                                                                                  0,
                                                                                  262144});
            this.numUserChannel2Gain.Location = new System.Drawing.Point(184, 112);
            this.numUserChannel2Gain.Minimum = new System.Decimal(new int[] {
                                                                                100,
                                                                                0,
                                                                                0,
                                                                                -2147483648});
            this.numUserChannel2Gain.Name = "numUserChannel2Gain";
            this.numUserChannel2Gain.Size = new System.Drawing.Size(64, 20);
            this.numUserChannel2Gain.TabIndex = 10;
            this.numUserChannel2Gain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numUserChannel2Gain.Value = new System.Decimal(new int[] {
                                                                              1,
                                                                              0,
                                                                              0,
                                                                              0});
            this.numUserChannel2Gain.TextChanged += new System.EventHandler(this.NumericUpDown_OnTextChanged);
            this.numUserChannel2Gain.ValueChanged += new System.EventHandler(this.NumericUpDown_OnValueChanged);
            // 
            // lblUserChannel2ZeroUnits
            // 
            this.lblUserChannel2ZeroUnits.Location = new System.Drawing.Point(112, 112);
            this.lblUserChannel2ZeroUnits.Name = "lblUserChannel2ZeroUnits";
            this.lblUserChannel2ZeroUnits.Size = new System.Drawing.Size(32, 16);
            this.lblUserChannel2ZeroUnits.TabIndex = 8;
            this.lblUserChannel2ZeroUnits.Text = "bits";
            this.lblUserChannel2ZeroUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserChannel2Zero
            // 
            this.lblUserChannel2Zero.Location = new System.Drawing.Point(24, 112);
            this.lblUserChannel2Zero.Name = "lblUserChannel2Zero";
            this.lblUserChannel2Zero.Size = new System.Drawing.Size(32, 16);
            this.lblUserChannel2Zero.TabIndex = 6;
            this.lblUserChannel2Zero.Text = "Zero:";
            this.lblUserChannel2Zero.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numUserChannel2Zero
            // 
            this.numUserChannel2Zero.Location = new System.Drawing.Point(56, 112);
            this.numUserChannel2Zero.Maximum = new System.Decimal(new int[] {
                                                                                255,
                                                                                0,
                                                                                0,
                                                                                0});
            this.numUserChannel2Zero.Name = "numUserChannel2Zero";
            this.numUserChannel2Zero.Size = new System.Drawing.Size(56, 20);
            this.numUserChannel2Zero.TabIndex = 7;
            this.numUserChannel2Zero.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numUserChannel2Zero.Value = new System.Decimal(new int[] {
                                                                              128,
                                                                              0,
                                                                              0,
                                                                              0});
            this.numUserChannel2Zero.TextChanged += new System.EventHandler(this.NumericUpDown_OnTextChanged);
            this.numUserChannel2Zero.ValueChanged += new System.EventHandler(this.NumericUpDown_OnValueChanged);
            // 
            // tabFiltering
            // 
            this.tabFiltering.Controls.Add(this.chkWheelSpeedFilter);
            this.tabFiltering.Controls.Add(this.chkEngineSpeedFilter);
            this.tabFiltering.Controls.Add(this.chkUserChannel2Filter);
            this.tabFiltering.Controls.Add(this.chkUserChannel1Filter);
            this.tabFiltering.Controls.Add(this.chkWaterTemperatureFilter);
            this.tabFiltering.Controls.Add(this.chkFuelLevelFilter);
            this.tabFiltering.Controls.Add(this.chkOilTemperatureFilter);
            this.tabFiltering.Controls.Add(this.chkOilPressureFilter);
            this.tabFiltering.Controls.Add(this.chkLongitudinalGFilter);
            this.tabFiltering.Controls.Add(this.chkLateralGFilter);
            this.tabFiltering.Controls.Add(this.chkBatteryVoltageFilter);
            this.tabFiltering.Location = new System.Drawing.Point(4, 40);
            this.tabFiltering.Name = "tabFiltering";
            this.tabFiltering.Size = new System.Drawing.Size(320, 172);
            this.tabFiltering.TabIndex = 6;
            this.tabFiltering.Text = "Filtering";
            // 
            // chkWheelSpeedFilter
            // 
            this.chkWheelSpeedFilter.Location = new System.Drawing.Point(56, 40);
            this.chkWheelSpeedFilter.Name = "chkWheelSpeedFilter";
            this.chkWheelSpeedFilter.TabIndex = 21;
            this.chkWheelSpeedFilter.Text = "Wheel Speed";
            this.chkWheelSpeedFilter.CheckedChanged += new System.EventHandler(this.CheckBox_OnCheckedChanged);
            // 
            // chkEngineSpeedFilter
            // 
            this.chkEngineSpeedFilter.Location = new System.Drawing.Point(56, 16);
            this.chkEngineSpeedFilter.Name = "chkEngineSpeedFilter";
            this.chkEngineSpeedFilter.TabIndex = 20;
            this.chkEngineSpeedFilter.Text = "Engine Speed";
            this.chkEngineSpeedFilter.CheckedChanged += new System.EventHandler(this.CheckBox_OnCheckedChanged);
            // 
            // chkUserChannel2Filter
            // 
            this.chkUserChannel2Filter.Location = new System.Drawing.Point(168, 112);
            this.chkUserChannel2Filter.Name = "chkUserChannel2Filter";
            this.chkUserChannel2Filter.Size = new System.Drawing.Size(112, 24);
            this.chkUserChannel2Filter.TabIndex = 19;
            this.chkUserChannel2Filter.Text = "User Channel 2";
            this.chkUserChannel2Filter.CheckedChanged += new System.EventHandler(this.CheckBox_OnCheckedChanged);
            // 
            // chkUserChannel1Filter
            // 
            this.chkUserChannel1Filter.Location = new System.Drawing.Point(168, 88);
            this.chkUserChannel1Filter.Name = "chkUserChannel1Filter";
            this.chkUserChannel1Filter.Size = new System.Drawing.Size(112, 24);
            this.chkUserChannel1Filter.TabIndex = 18;
            this.chkUserChannel1Filter.Text = "User Channel 1";
            this.chkUserChannel1Filter.CheckedChanged += new System.EventHandler(this.CheckBox_OnCheckedChanged);
            // 
            // chkWaterTemperatureFilter
            // 
            this.chkWaterTemperatureFilter.Location = new System.Drawing.Point(168, 64);
            this.chkWaterTemperatureFilter.Name = "chkWaterTemperatureFilter";
            this.chkWaterTemperatureFilter.Size = new System.Drawing.Size(128, 24);
            this.chkWaterTemperatureFilter.TabIndex = 17;
            this.chkWaterTemperatureFilter.Text = "Water Temperature";
            this.chkWaterTemperatureFilter.CheckedChanged += new System.EventHandler(this.CheckBox_OnCheckedChanged);
            // 
            // chkFuelLevelFilter
            // 
            this.chkFuelLevelFilter.Location = new System.Drawing.Point(56, 136);
            this.chkFuelLevelFilter.Name = "chkFuelLevelFilter";
            this.chkFuelLevelFilter.TabIndex = 12;
            this.chkFuelLevelFilter.Text = "Fuel Level";
            this.chkFuelLevelFilter.CheckedChanged += new System.EventHandler(this.CheckBox_OnCheckedChanged);
            // 
            // chkOilTemperatureFilter
            // 
            this.chkOilTemperatureFilter.Location = new System.Drawing.Point(168, 40);
            this.chkOilTemperatureFilter.Name = "chkOilTemperatureFilter";
            this.chkOilTemperatureFilter.Size = new System.Drawing.Size(112, 24);
            this.chkOilTemperatureFilter.TabIndex = 16;
            this.chkOilTemperatureFilter.Text = "Oil Temperature";
            this.chkOilTemperatureFilter.CheckedChanged += new System.EventHandler(this.CheckBox_OnCheckedChanged);
            // 
            // chkOilPressureFilter
            // 
            this.chkOilPressureFilter.Location = new System.Drawing.Point(168, 16);
            this.chkOilPressureFilter.Name = "chkOilPressureFilter";
            this.chkOilPressureFilter.TabIndex = 15;
            this.chkOilPressureFilter.Text = "Oil Pressure";
            this.chkOilPressureFilter.CheckedChanged += new System.EventHandler(this.CheckBox_OnCheckedChanged);
            // 
            // chkLongitudinalGFilter
            // 
            this.chkLongitudinalGFilter.Location = new System.Drawing.Point(56, 88);
            this.chkLongitudinalGFilter.Name = "chkLongitudinalGFilter";
            this.chkLongitudinalGFilter.TabIndex = 14;
            this.chkLongitudinalGFilter.Text = "Longitudinal G";
            this.chkLongitudinalGFilter.CheckedChanged += new System.EventHandler(this.CheckBox_OnCheckedChanged);
            // 
            // chkLateralGFilter
            // 
            this.chkLateralGFilter.Location = new System.Drawing.Point(56, 64);
            this.chkLateralGFilter.Name = "chkLateralGFilter";
            this.chkLateralGFilter.TabIndex = 13;
            this.chkLateralGFilter.Text = "Lateral G";
            this.chkLateralGFilter.CheckedChanged += new System.EventHandler(this.CheckBox_OnCheckedChanged);
            // 
            // chkBatteryVoltageFilter
            // 
            this.chkBatteryVoltageFilter.Location = new System.Drawing.Point(56, 112);
            this.chkBatteryVoltageFilter.Name = "chkBatteryVoltageFilter";
            this.chkBatteryVoltageFilter.TabIndex = 11;
            this.chkBatteryVoltageFilter.Text = "Battery Voltage";
            this.chkBatteryVoltageFilter.CheckedChanged += new System.EventHandler(this.CheckBox_OnCheckedChanged);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(168, 224);
            this.btnApply.Name = "btnApply";
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(256, 224);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // SetupChannelsDialog
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(338, 256);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.tabChannelSetup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupChannelsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SetupChannelsDialog";
            this.tabChannelSetup.ResumeLayout(false);
            this.tabAccelerometers.ResumeLayout(false);
            this.grpLateralG.ResumeLayout(false);
            (this.numLateralGGain).EndInit();
            (this.numLateralGZero).EndInit();
            this.grpLongitudinalG.ResumeLayout(false);
            (this.numLongitudinalGGain).EndInit();
            (this.numLongitudinalGZero).EndInit();
            this.tabFuelLevel.ResumeLayout(false);
            (this.numFuelLevelGain).EndInit();
            (this.numFuelLevelZero).EndInit();
            this.tabUserChannel1.ResumeLayout(false);
            (this.numUserChannel1Gain).EndInit();
            (this.numUserChannel1Zero).EndInit();
            this.tabUserChannel2.ResumeLayout(false);
            (this.numUserChannel2Gain).EndInit();
            (this.numUserChannel2Zero).EndInit();
            this.tabFiltering.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Write-only, and it selects the tab that configures the given histogram channel. Both G
        /// styles open the shared accelerometer tab. Any style without a case here leaves the
        /// current tab selected.
        /// </summary>
        public HistogramPanel.HistogramStyles HistogramSelectedTab {
            set {
                switch (value) {
                    case HistogramPanel.HistogramStyles.FuelLevel:
                        tabChannelSetup.SelectedTab = tabFuelLevel;
                        break;
                    case HistogramPanel.HistogramStyles.LateralG:
                    case HistogramPanel.HistogramStyles.LongitudinalG:
                        tabChannelSetup.SelectedTab = tabAccelerometers;
                        break;
                    case HistogramPanel.HistogramStyles.UserChannel1:
                        tabChannelSetup.SelectedTab = tabUserChannel1;
                        break;
                    case HistogramPanel.HistogramStyles.UserChannel2:
                        tabChannelSetup.SelectedTab = tabUserChannel2;
                        break;
                }
            }
        }

        /// <summary>
        /// Same mapping as HistogramSelectedTab, keyed on the graph's Y axis style.
        /// </summary>
        public GraphPanel.YAxisStyles GraphSelectedTab {
            set {
                switch (value) {
                    case GraphPanel.YAxisStyles.FuelLevel:
                        tabChannelSetup.SelectedTab = tabFuelLevel;
                        break;
                    case GraphPanel.YAxisStyles.LateralG:
                    case GraphPanel.YAxisStyles.LongitudinalG:
                        tabChannelSetup.SelectedTab = tabAccelerometers;
                        break;
                    case GraphPanel.YAxisStyles.UserChannel1:
                        tabChannelSetup.SelectedTab = tabUserChannel1;
                        break;
                    case GraphPanel.YAxisStyles.UserChannel2:
                        tabChannelSetup.SelectedTab = tabUserChannel2;
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the static input settings into the controls. Zero values must lie in 0..255,
        /// accelerometer gains in -1..1, and fuel and user gains in -100..100, as the designer
        /// sets. NumericUpDown.Value throws ArgumentOutOfRangeException outside its range.
        /// DecimalPlaces only sets the display, so a G scale of 0.026 shows as 0.0260.
        /// </summary>
        private void DecodeChannelSettings()
        {
            // Without a steering wheel system, the accelerometer and fuel controls keep their
            // designer defaults (zero 128, G gain 0.026, fuel gain 1). The filter flags below are
            // loaded either way.
            if (ProgramSettings.IsSystemSteeringWheel) {
                chkGChannelsSwapped.Checked = AnalogueSettings.GChannelsSwapped;
                numLateralGZero.Value = LateralGInput.Zero;
                numLateralGGain.Value = (decimal)LateralGInput.Scale;
                numLongitudinalGZero.Value = LongitudinalGInput.Zero;
                numLongitudinalGGain.Value = (decimal)LongitudinalGInput.Scale;

                // The combo boxes are editable, so a stored unit that is not in the suggestion
                // list is shown as it is.
                cboFuelLevelUnits.Text = FuelLevelInput.Units;
                numFuelLevelZero.Value = FuelLevelInput.Zero;
                numFuelLevelGain.Value = (decimal)FuelLevelInput.Scale;
            }

            txtUserChannel1Name.Text = UserChannel1Input.Name;
            txtUserChannel1Label.Text = UserChannel1Input.Label;
            cboUserChannel1Units.Text = UserChannel1Input.Units;
            numUserChannel1Zero.Value = UserChannel1Input.Zero;
            numUserChannel1Gain.Value = (decimal)UserChannel1Input.Scale;

            txtUserChannel2Name.Text = UserChannel2Input.Name;
            txtUserChannel2Label.Text = UserChannel2Input.Label;
            cboUserChannel2Units.Text = UserChannel2Input.Units;
            numUserChannel2Zero.Value = UserChannel2Input.Zero;
            numUserChannel2Gain.Value = (decimal)UserChannel2Input.Scale;

            chkBatteryVoltageFilter.Checked = BatteryVoltageInput.Filter; 
            chkEngineSpeedFilter.Checked = EngineSpeedInput.Filter; 
            chkFuelLevelFilter.Checked = FuelLevelInput.Filter; 
            chkLateralGFilter.Checked = LateralGInput.Filter; 
            chkLongitudinalGFilter.Checked = LongitudinalGInput.Filter; 
            chkOilPressureFilter.Checked = OilPressureInput.Filter; 
            chkOilTemperatureFilter.Checked = OilTemperatureInput.Filter; 
            chkUserChannel1Filter.Checked = UserChannel1Input.Filter; 
            chkUserChannel2Filter.Checked = UserChannel2Input.Filter; 
            chkWaterTemperatureFilter.Checked = WaterTemperatureInput.Filter; 
            chkWheelSpeedFilter.Checked = WheelSpeedInput.Filter;

            // Must stay last. Each assignment above can raise a change event that enables Apply,
            // and the dialog would then open with Apply already on.
            btnApply.Enabled = false; // grey out Apply button
        }

        /// <summary>
        /// Writes the controls back to the static input settings, and only btnApply_Click calls it.
        /// The (byte) cast drops any fractional part, so 12.7 would become 12, and the 0..255 limit
        /// keeps it in range. The (float) cast can round the gain slightly: 0.026 is stored as the
        /// nearest float.
        /// </summary>
        private void EncodeChannelSettings()
        {
            if (ProgramSettings.IsSystemSteeringWheel) {
                AnalogueSettings.GChannelsSwapped = chkGChannelsSwapped.Checked;
                LateralGInput.Zero = (byte)numLateralGZero.Value;
                LateralGInput.Scale = (float)numLateralGGain.Value;
                LongitudinalGInput.Zero = (byte)numLongitudinalGZero.Value;
                LongitudinalGInput.Scale = (float)numLongitudinalGGain.Value;

                FuelLevelInput.Units = cboFuelLevelUnits.Text;
                FuelLevelInput.Zero = (byte)numFuelLevelZero.Value;
                FuelLevelInput.Scale = (float)numFuelLevelGain.Value;
            }

            // The user channel fields and all filter flags are written whatever the system type;
            // only the accelerometer and fuel calibration above depend on it.
            UserChannel1Input.Name = txtUserChannel1Name.Text;
            UserChannel1Input.Label = txtUserChannel1Label.Text;
            UserChannel1Input.Units = cboUserChannel1Units.Text;
            UserChannel1Input.Zero = (byte)numUserChannel1Zero.Value;
            UserChannel1Input.Scale = (float)numUserChannel1Gain.Value;

            UserChannel2Input.Name = txtUserChannel2Name.Text;
            UserChannel2Input.Label = txtUserChannel2Label.Text;
            UserChannel2Input.Units = cboUserChannel2Units.Text;
            UserChannel2Input.Zero = (byte)numUserChannel2Zero.Value;
            UserChannel2Input.Scale = (float)numUserChannel2Gain.Value;

            BatteryVoltageInput.Filter = chkBatteryVoltageFilter.Checked; 
            EngineSpeedInput.Filter = chkEngineSpeedFilter.Checked; 
            FuelLevelInput.Filter = chkFuelLevelFilter.Checked; 
            LateralGInput.Filter = chkLateralGFilter.Checked; 
            LongitudinalGInput.Filter = chkLongitudinalGFilter.Checked; 
            OilPressureInput.Filter = chkOilPressureFilter.Checked; 
            OilTemperatureInput.Filter = chkOilTemperatureFilter.Checked; 
            UserChannel1Input.Filter = chkUserChannel1Filter.Checked; 
            UserChannel2Input.Filter = chkUserChannel2Filter.Checked; 
            WaterTemperatureInput.Filter = chkWaterTemperatureFilter.Checked;
            WheelSpeedInput.Filter = chkWheelSpeedFilter.Checked; 
        }

        /// <summary>
        /// Any toggle of a filter box or the swap box counts as an edit. Toggling back to the
        /// original state does not grey Apply out again.
        /// </summary>
        private void CheckBox_OnCheckedChanged(Object sender, System.EventArgs e)
        {
            btnApply.Enabled = true; // un-greyed the Apply button
        }

        private void NumericUpDown_OnValueChanged(Object sender, System.EventArgs e)
        {
            btnApply.Enabled = true; // un-greyed the Apply button
        }

        /// <summary>
        /// Fires while the user types, before the typed text is committed to Value, so Apply is
        /// offered during the edit.
        /// </summary>
        private void NumericUpDown_OnTextChanged(Object sender, System.EventArgs e)
        {
            btnApply.Enabled = true; // un-greyed the Apply button
        }

        /// <summary>
        /// Shared by all three units boxes: Apply is enabled only while the sender has text. Only
        /// the box that raised the event is checked, so the button follows the most recent edit.
        /// </summary>
        private void cboUnits_OnTextChanged(Object sender, System.EventArgs e)
        {
            ComboBox cbo = (ComboBox)sender;

            if (cbo.Text.Length > 0)
            {
                btnApply.Enabled = true; // un-greyed the Apply button
            }
            else
            {
                btnApply.Enabled = false; // greyed the Apply button
            }
        }

        /// <summary>
        /// Same rule as cboUnits_OnTextChanged, applied to both name boxes.
        /// </summary>
        private void txtName_OnTextChanged(Object sender, System.EventArgs e)
        {
            TextBox txt = (TextBox)sender;

            if (txt.Text.Length > 0)
            {
                btnApply.Enabled = true; // un-greyed the Apply button
            }
            else
            {
                btnApply.Enabled = false; // greyed the Apply button
            }
        }

        /// <summary>
        /// Same rule again, for both label boxes.
        /// </summary>
        private void txtLabel_OnTextChanged(Object sender, System.EventArgs e)
        {
            TextBox txt = (TextBox)sender;

            if (txt.Text.Length > 0)
            {
                btnApply.Enabled = true; // un-greyed the Apply button
            }
            else
            {
                btnApply.Enabled = false; // greyed the Apply button
            }
        }
        
        /// <summary>
        /// Greys Apply out, writes the controls back and then sets DialogResult to OK, which closes
        /// a form shown with ShowDialog. Cancel carries DialogResult.Cancel and is the
        /// CancelButton, so Cancel or Escape leaves without calling EncodeChannelSettings.
        /// </summary>
        private void btnApply_Click(object sender, System.EventArgs e)
        {
            btnApply.Enabled = false; // greyed the Apply button
            EncodeChannelSettings();
            DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
