/*
 * Offers a choice between two data logger types, opens with the one matching
 * ProgramSettings.IsSystemSteeringWheel already selected, and reports the user's choice through
 * DataLogger. The constructor builds the controls, swaps their designer captions for localized
 * strings, and then sets the starting radio button. DataLogger is worked out from the radio
 * buttons each time it is read.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace SelriNia.Podium
{
	/// <summary>
	/// Summary description for SelectDataLogger.
	/// </summary>
	public class SelectDataLoggerDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpDataLogger;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.RadioButton rdoLapTimer;
		private System.Windows.Forms.RadioButton rdoSteeringWheel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Looks up captions by key in the PodiumStrings resources of the assembly that contains
		/// PodiumPlus.
		/// </summary>
		private ResourceManager ResMgr;

		public SelectDataLoggerDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Load language-dependent strings
			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);

			// Set Text property of controls with strings from resource manager
			this.Text = ResMgr.GetString("ProgramName");
			// These assignments have to come after InitializeComponent, which creates the
			// controls, and they replace the English captions set in the designer code.
			this.grpDataLogger.Text = ResMgr.GetString("grpDataLogger");
			this.rdoLapTimer.Text = ResMgr.GetString("rdoLapTimer");
			this.rdoSteeringWheel.Text = ResMgr.GetString("rdoSteeringWheel");
			this.btnCancel.Text = ResMgr.GetString("btnCancel");
			this.btnOK.Text = ResMgr.GetString("btnOK");

			// set initial
			if (ProgramSettings.IsSystemSteeringWheel)
			{
					// Both radio buttons sit inside grpDataLogger, so WinForms keeps at most one
					// of them checked, and this line makes the dialog open showing the current
					// system.
					rdoSteeringWheel.Checked = true;
			}
			else
			{
					rdoLapTimer.Checked = true;
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on an explicit Dispose (disposing true), not from a
			// finalizer; InitializeComponent never assigns it, so it stays null and the check
			// skips it.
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
			this.rdoLapTimer = new System.Windows.Forms.RadioButton();
			this.rdoSteeringWheel = new System.Windows.Forms.RadioButton();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpDataLogger = new System.Windows.Forms.GroupBox();
			this.grpDataLogger.SuspendLayout();
			this.SuspendLayout();
			// 
			// rdoLapTimer
			// 
			this.rdoLapTimer.Location = new System.Drawing.Point(24, 24);
			this.rdoLapTimer.Name = "rdoLapTimer";
			this.rdoLapTimer.Size = new System.Drawing.Size(120, 16);
			this.rdoLapTimer.TabIndex = 1;
			this.rdoLapTimer.Text = "Lap Timer (RCA40)";
			// 
			// rdoSteeringWheel
			// 
			this.rdoSteeringWheel.Location = new System.Drawing.Point(24, 48);
			this.rdoSteeringWheel.Name = "rdoSteeringWheel";
			this.rdoSteeringWheel.Size = new System.Drawing.Size(168, 16);
			this.rdoSteeringWheel.TabIndex = 2;
			this.rdoSteeringWheel.Text = "Steering Wheel (SWIS10-3)";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(48, 96);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(132, 96);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// grpDataLogger
			// 
			this.grpDataLogger.Controls.AddRange(new System.Windows.Forms.Control[] {
																										this.rdoLapTimer,
																										this.rdoSteeringWheel});
			this.grpDataLogger.Location = new System.Drawing.Point(8, 8);
			this.grpDataLogger.Name = "grpDataLogger";
			this.grpDataLogger.Size = new System.Drawing.Size(200, 80);
			this.grpDataLogger.TabIndex = 5;
			this.grpDataLogger.TabStop = false;
			this.grpDataLogger.Text = "Data Logger";
			// 
			// SelectDataLoggerDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(218, 128);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																this.grpDataLogger,
																																this.btnCancel,
																																this.btnOK});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectDataLoggerDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SelectDataLoggerDialog";
			this.grpDataLogger.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns SteeringWheel when rdoSteeringWheel is checked and LapTimer in every other case,
		/// so a pair with neither button checked also gives LapTimer.
		/// </summary>
		public ProgramSettings.SystemType DataLogger
		{
			get
			{
					ProgramSettings.SystemType system = ProgramSettings.SystemType.LapTimer;

					if (rdoSteeringWheel.Checked)
					{
							system = ProgramSettings.SystemType.SteeringWheel;
					}

					return system;

			}
		}


	}
}
