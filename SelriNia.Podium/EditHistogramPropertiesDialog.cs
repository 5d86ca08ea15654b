/*
 * Edits and saves the histogram settings for one histogram style. The constructor reads the stored
 * settings for that style through HistogramSettings.Read and loads them into the controls. It puts
 * the matching input's name in the title and takes all captions from the PodiumStrings resources.
 * OK checks the values, then passes a fresh snapshot to HistogramSettings.Write. Defaults only
 * reloads the controls. Whenever a limit changes, that control's step size and decimal places are
 * rescaled to the value's magnitude.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelriNia.Podium
{
	public class EditHistogramPropertiesDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// The constructor applies these limits to numBins after InitializeComponent, which
		/// replaces the designer's minimum of 1.
		/// </summary>
		private const int MIN_BINS = 2;
		private const int MAX_BINS = 10;

		private System.Windows.Forms.Button btnDefaults;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.NumericUpDown numBins;
		private System.Windows.Forms.NumericUpDown numMinimum;
		private System.Windows.Forms.NumericUpDown numMaximum;
		private System.Windows.Forms.CheckBox chkOverlay;
		private System.Windows.Forms.CheckBox chkPercent;
		private System.Windows.Forms.Label lblBins;
		private System.Windows.Forms.Label lblMinimum;
		private System.Windows.Forms.Label lblMaximum;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Chooses which stored settings are read and written. Changing Style later does not reload
		/// the controls.
		/// </summary>
		private HistogramPanel.HistogramStyles m_style;
		private System.Resources.ResourceManager ResMgr;

		public EditHistogramPropertiesDialog(HistogramPanel.HistogramStyles style)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			//
			ResMgr = new System.Resources.ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);
			//
			m_style = style;
			//
			// Set some sane defaults.
			numBins.Minimum = MIN_BINS;
			numBins.Maximum = MAX_BINS;
			numBins.DecimalPlaces = 0;
			numBins.Increment = 1;
			//
			numMinimum.Minimum = numMaximum.Minimum = decimal.MinValue;
			// Both limits must be widened before Properties is assigned, because a NumericUpDown
			// throws when Value falls outside its Minimum..Maximum range.
			numMinimum.Maximum = numMaximum.Maximum = decimal.MaxValue;
			numMinimum.Increment = numMaximum.Increment = 1;
			//
			// Set the default.
			Properties = HistogramSettings.Read(style);
			//
			// Display the display name.
			string name = string.Empty;
			// Any style not listed here leaves the name empty, so the title is formatted with a
			// blank name.
			switch ( style )
			{
				case HistogramPanel.HistogramStyles.BatteryVoltage:
					name = BatteryVoltageInput.Name;
					break;
				case HistogramPanel.HistogramStyles.EngineSpeed:
					name = EngineSpeedInput.Name;
					break;
				case HistogramPanel.HistogramStyles.FuelLevel:
					name = FuelLevelInput.Name;
					break;
				case HistogramPanel.HistogramStyles.LateralG:
					name = LateralGInput.Name;
					break;
				case HistogramPanel.HistogramStyles.LongitudinalG:
					name = LongitudinalGInput.Name;
					break;
				case HistogramPanel.HistogramStyles.OilPressure:
					name = OilPressureInput.Name;
					break;
				case HistogramPanel.HistogramStyles.OilTemperature:
					name = OilTemperatureInput.Name;
					break;
				case HistogramPanel.HistogramStyles.UserChannel1:
					name = UserChannel1Input.Name;
					break;
				case HistogramPanel.HistogramStyles.UserChannel2:
					name = UserChannel2Input.Name;
					break;
				case HistogramPanel.HistogramStyles.WaterTemperature:
					name = WaterTemperatureInput.Name;
					break;
				case HistogramPanel.HistogramStyles.GearRatio:
					name = GearRatioInput.Name;
					break;
				case HistogramPanel.HistogramStyles.WheelSpeed:
					name = WheelSpeedInput.Name;
					break;
				default:
					name = string.Empty;
					break;
			}
			//
			this.Text = string.Format(ResMgr.GetString("frmEditHistogramProperties"), name);
			//
			lblBins.Text = ResMgr.GetString("lblBins");
			lblMinimum.Text = ResMgr.GetString("lblMinimum");
			lblMaximum.Text = ResMgr.GetString("lblMaximum");
			chkOverlay.Text = ResMgr.GetString("chkOverlay");
			chkPercent.Text = ResMgr.GetString("chkPercent");
			btnDefaults.Text = ResMgr.GetString("btnDefaults");
			btnCancel.Text = ResMgr.GetString("btnCancel");
			btnOK.Text = ResMgr.GetString("btnOK");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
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
			this.btnDefaults = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.numBins = new System.Windows.Forms.NumericUpDown();
			this.numMinimum = new System.Windows.Forms.NumericUpDown();
			this.numMaximum = new System.Windows.Forms.NumericUpDown();
			this.chkOverlay = new System.Windows.Forms.CheckBox();
			this.chkPercent = new System.Windows.Forms.CheckBox();
			this.lblBins = new System.Windows.Forms.Label();
			this.lblMinimum = new System.Windows.Forms.Label();
			this.lblMaximum = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numBins)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMinimum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMaximum)).BeginInit();
			this.SuspendLayout();
			//
			// btnDefaults
			//
			this.btnDefaults.Location = new System.Drawing.Point(8, 192);
			this.btnDefaults.Name = "btnDefaults";
			this.btnDefaults.TabIndex = 0;
			this.btnDefaults.Text = "Set Defaults";
			this.btnDefaults.Click += new System.EventHandler(this.btnDefaults_Click);
			//
			// btnOK
			//
			this.btnOK.Location = new System.Drawing.Point(88, 192);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(168, 192);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			//
			// numBins
			//
			this.numBins.Location = new System.Drawing.Point(144, 16);
			this.numBins.Maximum = new System.Decimal(new int[] {
        MAX_BINS,
        0,
        0,
        0});
			this.numBins.Minimum = new System.Decimal(new int[] {
        1,
        0,
        0,
        0});
			this.numBins.Name = "numBins";
			this.numBins.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.numBins.Size = new System.Drawing.Size(40, 20);
			this.numBins.TabIndex = 3;
			this.numBins.TextAlign = HorizontalAlignment.Center;
			this.numBins.Value = new System.Decimal(new int[] {
        1,
        0,
        0,
        0});
			//
			// numMinimum
			//
			this.numMinimum.Location = new System.Drawing.Point(144, 48);
			this.numMinimum.Name = "numMinimum";
			this.numMinimum.Size = new System.Drawing.Size(64, 20);
			this.numMinimum.TabIndex = 4;
			this.numMinimum.TextAlign = HorizontalAlignment.Center;
			this.numMinimum.ValueChanged += new System.EventHandler(this.numMinimum_ValueChanged);
			//
			// numMaximum
			//
			this.numMaximum.Location = new System.Drawing.Point(144, 80);
			this.numMaximum.Name = "numMaximum";
			this.numMaximum.Size = new System.Drawing.Size(64, 20);
			this.numMaximum.TabIndex = 5;
			this.numMaximum.TextAlign = HorizontalAlignment.Center;
			this.numMaximum.ValueChanged += new System.EventHandler(this.numMaximum_ValueChanged);
			//
			// chkOverlay
			//
			this.chkOverlay.Location = new System.Drawing.Point(72, 120);
			this.chkOverlay.Name = "chkOverlay";
			this.chkOverlay.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkOverlay.Size = new System.Drawing.Size(128, 24);
			this.chkOverlay.TabIndex = 6;
			this.chkOverlay.Text = "Overlay data";
			//
			// chkPercent
			//
			this.chkPercent.Location = new System.Drawing.Point(72, 152);
			this.chkPercent.Name = "chkPercent";
			this.chkPercent.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkPercent.Size = new System.Drawing.Size(128, 24);
			this.chkPercent.TabIndex = 7;
			this.chkPercent.Text = "Display values in %";
			//
			// lblBins
			//
			this.lblBins.Location = new System.Drawing.Point(56, 16);
			this.lblBins.Name = "lblBins";
			this.lblBins.Size = new System.Drawing.Size(88, 16);
			this.lblBins.TabIndex = 8;
			this.lblBins.Text = "Number of bins:";
			this.lblBins.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// lblMinimum
			//
			this.lblMinimum.Location = new System.Drawing.Point(56, 48);
			this.lblMinimum.Name = "lblMinimum";
			this.lblMinimum.Size = new System.Drawing.Size(88, 16);
			this.lblMinimum.TabIndex = 9;
			this.lblMinimum.Text = "Minimum value:";
			this.lblMinimum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// lblMaximum
			//
			this.lblMaximum.Location = new System.Drawing.Point(56, 80);
			this.lblMaximum.Name = "lblMaximum";
			this.lblMaximum.Size = new System.Drawing.Size(88, 16);
			this.lblMaximum.TabIndex = 10;
			this.lblMaximum.Text = "Maximum value:";
			this.lblMaximum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// EditHistogramPropertiesDialog
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(250, 224);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
        this.lblMaximum,
        this.lblMinimum,
        this.lblBins,
        this.chkPercent,
        this.chkOverlay,
        this.numMaximum,
        this.numMinimum,
        this.numBins,
        this.btnCancel,
        this.btnOK,
        this.btnDefaults});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditHistogramPropertiesDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "EditHistogramPropertiesDialog";
			((System.ComponentModel.ISupportInitialize)(this.numBins)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMinimum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMaximum)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public HistogramPanel.HistogramStyles Style
		{
			get { return m_style; }
			set { m_style = value; }
		}

		public HistogramProperties Properties
		{
			get
			{
				// Builds a new object on each call, so changing the returned object does not
				// change the dialog.
				HistogramProperties p = new HistogramProperties();
				p.Bins = (int)numBins.Value;
				//
				// Be sure the min and max values are correct.
				if ( numMinimum.Value < numMaximum.Value )
				{
					p.Minimum = (float)numMinimum.Value;
					p.Maximum = (float)numMaximum.Value;
				}
				else
				{
					// Reversed limits are swapped: min 50 and max 10 give Minimum 10 and Maximum
					// 50. Equal limits also end up here, and btnOK_Click rejects them.
					p.Minimum = (float)numMaximum.Value;
					p.Maximum = (float)numMinimum.Value;
				}
				//
				p.Overlay = chkOverlay.Checked;
				p.Percent = chkPercent.Checked;
				return p;
			}
			set
			{
				// Bins must lie within 2–10, or the assignment throws. Setting the two limits
				// raises ValueChanged, which rescales each control's step.
				numBins.Value = value.Bins;
				numMinimum.Value = (decimal)value.Minimum;
				numMaximum.Value = (decimal)value.Maximum;
				chkOverlay.Checked = value.Overlay;
				chkPercent.Checked = value.Percent;
			}
		}

		private void SetUpDownIncrement(NumericUpDown control)
		{
			// The step is 10^(exp-2), so it stays about two digits below the value's leading
			// digit. For 250, exp is 2, giving step 1 and 0 decimals. For 35, exp is 1, giving
			// step 0.1 and 1 decimal. For 0.05, Log10 is -1.3 and the cast truncates it to -1,
			// giving step 0.001 and 3 decimals. For 0, exp is 0, giving step 0.01 and 2 decimals.
			double absValue = Math.Abs((double)control.Value);
			int exp = absValue > 0 ? (int)Math.Log10(absValue) : 0;
			float val = (float)Math.Pow(10, exp - 2);
			// If the power underflows to zero as a float, the step falls back to 1.
			if ( val == 0 )
				control.Increment = 1;
			else
				control.Increment = (decimal)val;
			//
			if ( exp > 0 )
			{
				if ( exp == 1 )
					control.DecimalPlaces = 1;
				else
					control.DecimalPlaces = 0;
			}
			else
				control.DecimalPlaces = Math.Abs(exp) + 2; 
		}

		/// <summary>
		/// The minimum and maximum handlers share the same rescaling, applied to whichever control
		/// raised the event.
		/// </summary>
		private void numMinimum_ValueChanged(object sender, System.EventArgs e)
		{
			SetUpDownIncrement((NumericUpDown)sender);
		}

		private void numMaximum_ValueChanged(object sender, System.EventArgs e)
		{
			SetUpDownIncrement((NumericUpDown)sender);
		}

		private void btnDefaults_Click(object sender, System.EventArgs e)
		{
			// Only refreshes the controls; nothing is stored unless OK later succeeds.
			Properties = HistogramSettings.GetDefaults(Style);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Returning without setting DialogResult keeps a modal dialog open so the user can
			// correct the value.
			if ( numBins.Value < 1 || numBins.Value > MAX_BINS )
			{
				MessageBox.Show(string.Format(ResMgr.GetString("errBadBins"), MIN_BINS, MAX_BINS), ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			//
			if ( numMinimum.Value == numMaximum.Value )
			{
				// Only equal limits are rejected here, because the Properties getter puts reversed
				// limits in order.
				MessageBox.Show(ResMgr.GetString("errBadLimits"), ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			//
			HistogramSettings.Write(Style, Properties);
			//
			this.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Nothing is written; the stored settings stay as they were read.
			this.DialogResult = DialogResult.Cancel;
		}
	}
}
