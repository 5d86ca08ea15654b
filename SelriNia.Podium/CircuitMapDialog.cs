/*
 * A dialog that builds a circuit map from one recorded lap and saves it under that lap's circuit
 * name. Setting SourceLap loads the lap's data from its session file and draws a first map at
 * once. The zero and gain boxes set the calibration for the sensor channel whose samples are
 * combined with wheel speed. Draw Map rebuilds the map with the current settings, and Save writes
 * the map shown on the panel through CircuitMapFile. SourceLap must be set before either button is
 * used, because both read the loaded lap data.
 */
using System;
using System.Resources;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace SelriNia.Podium
{
	/// <summary>
	/// Summary description for CircuitMapDialog.
	/// </summary>
	public class CircuitMapDialog : System.Windows.Forms.Form
	{
		private SelriNia.Podium.CircuitMapPanel pnlMap;
		private System.Windows.Forms.GroupBox grpSettings;
		private System.Windows.Forms.NumericUpDown numZero;
		private System.Windows.Forms.NumericUpDown numGain;
		private System.Windows.Forms.Label lblZero;
		private System.Windows.Forms.Label lblZeroUnits;
		private System.Windows.Forms.Label lblGain;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnDrawMap;
		private System.Windows.Forms.Label lblGainUnits;
		private System.Windows.Forms.GroupBox grpSource;
		private System.Windows.Forms.RadioButton rdoUserChannel1;
		private System.Windows.Forms.RadioButton rdoUserChannel2;

		/// <summary>
		/// The lap set through SourceLap, and the lap data read from its session file, which
		/// CreateCircuitMap uses.
		/// </summary>
		private LapSpecification m_sourcelap;
		private LapData m_lapdata;

		private ResourceManager ResMgr;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CircuitMapDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Strings from the resource set replace the designer's default English texts below.
			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);

			grpSettings.Text = ResMgr.GetString("grpSettings");
			lblZero.Text = ResMgr.GetString("lblZero");
			lblZeroUnits.Text = ResMgr.GetString("lblZeroUnits");
			lblGain.Text = ResMgr.GetString("lblGain");
			lblGainUnits.Text = ResMgr.GetString("lblGPerBit");
			btnDrawMap.Text = ResMgr.GetString("btnDrawMap");
			grpSource.Text = ResMgr.GetString("grpSource");
			rdoUserChannel1.Text = ResMgr.GetString("rdoUserChannel1");
			rdoUserChannel2.Text = ResMgr.GetString("rdoUserChannel2");
			btnSave.Text = ResMgr.GetString("btnSave");
			btnCancel.Text = ResMgr.GetString("btnCancel");

			// A lap-timer system lets the user pick a user channel as the source and starts with
			// channel 1's calibration; any other system hides the choice and starts from the
			// lateral G calibration.
			if (ProgramSettings.IsSystemLapTimer)
			{
				grpSource.Visible = true;
				rdoUserChannel1.Checked = true;

				numZero.Value = UserChannel1Input.Zero;
				numGain.Value = (decimal) UserChannel1Input.Scale;
			}
			else
			{
				grpSource.Visible = false;

				numZero.Value = LateralGInput.Zero;
				numGain.Value = (decimal) LateralGInput.Scale;
			}

			// These replace the designer values, so the map is drawn with a thick line and a start
			// marker but no cursor.
			pnlMap.PenWidth = 8;
			pnlMap.ShowBeacon = true;
			pnlMap.ShowCursor = false;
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
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlMap = new SelriNia.Podium.CircuitMapPanel();
			this.grpSettings = new System.Windows.Forms.GroupBox();
			this.lblGainUnits = new System.Windows.Forms.Label();
			this.lblGain = new System.Windows.Forms.Label();
			this.lblZeroUnits = new System.Windows.Forms.Label();
			this.lblZero = new System.Windows.Forms.Label();
			this.numGain = new System.Windows.Forms.NumericUpDown();
			this.numZero = new System.Windows.Forms.NumericUpDown();
			this.btnDrawMap = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpSource = new System.Windows.Forms.GroupBox();
			this.rdoUserChannel2 = new System.Windows.Forms.RadioButton();
			this.rdoUserChannel1 = new System.Windows.Forms.RadioButton();
			this.grpSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numGain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numZero)).BeginInit();
			this.grpSource.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMap
			// 
			this.pnlMap.BackColor = System.Drawing.Color.White;
			this.pnlMap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlMap.CircuitMap = null;
			this.pnlMap.Location = new System.Drawing.Point(160, 8);
			this.pnlMap.Name = "pnlMap";
			this.pnlMap.PenWidth = 0F;
			this.pnlMap.ShowBeacon = false;
			this.pnlMap.ShowCursor = false;
			this.pnlMap.ShowSegments = false;
			this.pnlMap.Size = new System.Drawing.Size(312, 312);
			this.pnlMap.TabIndex = 1;
			// 
			// grpSettings
			// 
			this.grpSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.lblGainUnits,
																					  this.lblGain,
																					  this.lblZeroUnits,
																					  this.lblZero,
																					  this.numGain,
																					  this.numZero});
			this.grpSettings.Location = new System.Drawing.Point(8, 8);
			this.grpSettings.Name = "grpSettings";
			this.grpSettings.Size = new System.Drawing.Size(144, 96);
			this.grpSettings.TabIndex = 0;
			this.grpSettings.TabStop = false;
			this.grpSettings.Text = "Settings";
			// 
			// lblGainUnits
			// 
			this.lblGainUnits.Location = new System.Drawing.Point(104, 56);
			this.lblGainUnits.Name = "lblGainUnits";
			this.lblGainUnits.Size = new System.Drawing.Size(32, 16);
			this.lblGainUnits.TabIndex = 7;
			this.lblGainUnits.Text = "G/bit";
			this.lblGainUnits.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblGain
			// 
			this.lblGain.Location = new System.Drawing.Point(8, 56);
			this.lblGain.Name = "lblGain";
			this.lblGain.Size = new System.Drawing.Size(32, 16);
			this.lblGain.TabIndex = 3;
			this.lblGain.Text = "Gain:";
			this.lblGain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblZeroUnits
			// 
			this.lblZeroUnits.Location = new System.Drawing.Point(104, 24);
			this.lblZeroUnits.Name = "lblZeroUnits";
			this.lblZeroUnits.Size = new System.Drawing.Size(32, 16);
			this.lblZeroUnits.TabIndex = 2;
			this.lblZeroUnits.Text = "bits";
			this.lblZeroUnits.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblZero
			// 
			this.lblZero.Location = new System.Drawing.Point(8, 24);
			this.lblZero.Name = "lblZero";
			this.lblZero.Size = new System.Drawing.Size(32, 16);
			this.lblZero.TabIndex = 0;
			this.lblZero.Text = "Zero:";
			this.lblZero.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numGain
			// 
			this.numGain.DecimalPlaces = 4;
			this.numGain.Increment = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  262144});
			this.numGain.Location = new System.Drawing.Point(40, 56);
			this.numGain.Maximum = new System.Decimal(new int[] {
																	1,
																	0,
																	0,
																	0});
			this.numGain.Minimum = new System.Decimal(new int[] {
																	1,
																	0,
																	0,
																	-2147483648});
			this.numGain.Name = "numGain";
			this.numGain.Size = new System.Drawing.Size(64, 20);
			this.numGain.TabIndex = 4;
			this.numGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numGain.Value = new System.Decimal(new int[] {
																  26,
																  0,
																  0,
																  196608});
			// 
			// numZero
			// 
			this.numZero.Location = new System.Drawing.Point(40, 24);
			this.numZero.Maximum = new System.Decimal(new int[] {
																	255,
																	0,
																	0,
																	0});
			this.numZero.Name = "numZero";
			this.numZero.Size = new System.Drawing.Size(64, 20);
			this.numZero.TabIndex = 1;
			this.numZero.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numZero.Value = new System.Decimal(new int[] {
																  128,
																  0,
																  0,
																  0});
			// 
			// btnDrawMap
			// 
			this.btnDrawMap.Location = new System.Drawing.Point(44, 208);
			this.btnDrawMap.Name = "btnDrawMap";
			this.btnDrawMap.TabIndex = 6;
			this.btnDrawMap.Text = "Draw Map";
			this.btnDrawMap.Click += new System.EventHandler(this.btnDrawMap_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(44, 248);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 2;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(44, 288);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// grpSource
			// 
			this.grpSource.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.rdoUserChannel2,
																				   this.rdoUserChannel1});
			this.grpSource.Location = new System.Drawing.Point(8, 112);
			this.grpSource.Name = "grpSource";
			this.grpSource.Size = new System.Drawing.Size(144, 80);
			this.grpSource.TabIndex = 4;
			this.grpSource.TabStop = false;
			this.grpSource.Text = "Source";
			// 
			// rdoUserChannel2
			// 
			this.rdoUserChannel2.Location = new System.Drawing.Point(24, 48);
			this.rdoUserChannel2.Name = "rdoUserChannel2";
			this.rdoUserChannel2.Size = new System.Drawing.Size(104, 16);
			this.rdoUserChannel2.TabIndex = 1;
			this.rdoUserChannel2.Text = "User Channel 2";
			this.rdoUserChannel2.CheckedChanged += new System.EventHandler(this.rdoUserChannel2_CheckedChanged);
			// 
			// rdoUserChannel1
			// 
			this.rdoUserChannel1.Location = new System.Drawing.Point(24, 24);
			this.rdoUserChannel1.Name = "rdoUserChannel1";
			this.rdoUserChannel1.Size = new System.Drawing.Size(104, 16);
			this.rdoUserChannel1.TabIndex = 0;
			this.rdoUserChannel1.Text = "User Channel 1";
			this.rdoUserChannel1.CheckedChanged += new System.EventHandler(this.rdoUserChannel1_CheckedChanged);
			// 
			// CircuitMapDialog
			// 
			this.AcceptButton = this.btnDrawMap;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(482, 328);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.grpSource,
																		  this.btnCancel,
																		  this.grpSettings,
																		  this.pnlMap,
																		  this.btnSave,
																		  this.btnDrawMap});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CircuitMapDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CircuitMapDialog";
			this.grpSettings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numGain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numZero)).EndInit();
			this.grpSource.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public LapSpecification SourceLap
		{
			get { return m_sourcelap; }
			set 
			{
				// A null value is ignored, so the previous lap and map stay in place.
				if (value != null)
				{
					m_sourcelap = value;
					this.Text = "New map for " + m_sourcelap.Circuit;

					SessionFile session = new SessionFile(m_sourcelap.Session);
					session.Read();
					// FileIndex picks this lap's data out of the session that was just read.
					m_lapdata = session.GetLapData(m_sourcelap.Lap.FileIndex);

					CreateCircuitMap();
				}
			}
		}

		/// <summary>
		/// Each change to a channel button loads that channel's stored calibration, which replaces
		/// any values the user had typed.
		/// </summary>
		private void rdoUserChannel1_CheckedChanged(object sender, System.EventArgs e)
		{
			numZero.Value = UserChannel1Input.Zero;
			numGain.Value = (decimal) UserChannel1Input.Scale;
		}

		private void rdoUserChannel2_CheckedChanged(object sender, System.EventArgs e)
		{
			numZero.Value = UserChannel2Input.Zero;
			numGain.Value = (decimal) UserChannel2Input.Scale;
		}

		private void btnDrawMap_Click(object sender, System.EventArgs e)
		{
			CreateCircuitMap();
			// A new map object is assigned, and the panel is repainted so it shows that map.
			pnlMap.Invalidate();
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// The button stays disabled while the file is written, and is enabled again if the
			// user declines to overwrite or the write fails.
			btnSave.Enabled = false;

			// Only the map is set, so the file's segment array is the empty one that
			// CircuitMapFile creates.
			CircuitMapFile circuitmapfile = new CircuitMapFile(SourceLap.Circuit);
			circuitmapfile.Map = pnlMap.CircuitMap;
			
			try
			{
				if (circuitmapfile.Exists)
				{
					DialogResult response = MessageBox.Show(ResMgr.GetString("errCircuitMapFileExists"),
					                                        ResMgr.GetString("ProgramName"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (response == DialogResult.Yes)
					{
						circuitmapfile.Write();
						// Setting DialogResult closes the modal dialog and reports success to the
						// caller.
						DialogResult = DialogResult.OK;
					}
					else btnSave.Enabled = true;
				}
				else
				{
					circuitmapfile.Write();
					DialogResult = DialogResult.OK;
				}
			}
			catch (Exception oy)
			{
				MessageBox.Show(ResMgr.GetString("errUnableToSaveCircuitMap") + "\n" + oy.Message, ResMgr.GetString("ProgramName"),
				                MessageBoxButtons.OK, MessageBoxIcon.Error);
				btnSave.Enabled = true;
			}
		}

		private void CreateCircuitMap()
		{
			int[] bits;
			// Steering-wheel systems use the lateral G channel; other systems use whichever user
			// channel is selected.
			if (!ProgramSettings.IsSystemSteeringWheel)
			{
				if (rdoUserChannel1.Checked)
					bits = m_lapdata.UserChannel1.Bits;
				else bits = m_lapdata.UserChannel2.Bits;
			}
			else bits = m_lapdata.LateralG.Bits;

			// Wheel speed gives the distance covered between samples, and the chosen channel's
			// bits are turned into G using numZero as the zero offset in bits and numGain as the G
			// per bit.
			pnlMap.CircuitMap = new CircuitMap(m_lapdata.WheelSpeed.MetresPerSecond, bits,
			                                   WheelSpeedInput.SampleDistance, (int) numZero.Value, (float) numGain.Value);
		}
	}
}
