/*
 * A modal dialog for viewing and changing the beacon offset recorded for one session of a circuit.
 * The constructor localises the captions and shows the circuit, the session name and the file
 * date. It then loads the session details and splits the stored signed offset into a direction and
 * a magnitude. Save recombines them into a signed offset, writes the details back and closes with
 * OK; Cancel closes without writing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using SelriNia.Analysis;
using SelriNia.Podium;
using SelriNia.Utilities;

namespace SelriNia.Podium {
	public class EditBeaconPositionDialog : System.Windows.Forms.Form {

        #region Fields
		private System.Windows.Forms.GroupBox grpSession;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Label lblSession;
		private System.Windows.Forms.Label lblCircuit;
		private System.Windows.Forms.GroupBox grpBeaconPosition;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblUnits;
		private System.Windows.Forms.GroupBox grpDirection;
		private System.Windows.Forms.GroupBox grpOffset;
		private System.Windows.Forms.RadioButton rdoDirection0;
		private System.Windows.Forms.RadioButton rdoDirection1;
		private System.Windows.Forms.NumericUpDown numOffset;
		private string m_circuit;
		private string m_session;
		private SessionDetails m_details;
		private System.Windows.Forms.Button btnReset;
		private ResourceManager ResMgr;
        #endregion
		
		#region Construction

		/// <summary>
		/// session is used as a file path: SessionFile supplies the display name and FileInfo
		/// supplies the date.
		/// </summary>
		public EditBeaconPositionDialog(string circuit, string session)
		{
			// Build the form's controls
			InitializeComponent();
			// InitializeComponent must run first so the controls exist. These lines then replace
			// the designer's English captions with strings from the PodiumStrings resources in the
			// assembly that holds PodiumPlus.
			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings",typeof(PodiumPlus).Assembly);
			this.Text = ResMgr.GetString("frmEditBeaconPosition");
			grpSession.Text = ResMgr.GetString("grpSession");
			grpBeaconPosition.Text = ResMgr.GetString("grpBeaconPosition");
			grpDirection.Text = ResMgr.GetString("grpDirection");
			rdoDirection0.Text = ResMgr.GetString("rdoDirection0");
			rdoDirection1.Text = ResMgr.GetString("rdoDirection1");
			grpOffset.Text = ResMgr.GetString("grpOffset");
			btnReset.Text = ResMgr.GetString("btnReset");
			btnSave.Text = ResMgr.GetString("btnSave");
			btnCancel.Text = ResMgr.GetString("btnCancel");

			m_circuit = circuit;
			m_session = session;

			SessionFile sessionfile = new SessionFile(session);
			System.IO.FileInfo info = new System.IO.FileInfo(session);

			// Fill the circuit, session and date fields
			lblCircuit.Text = circuit;
			// The details are looked up by circuit and by this display name, not by the path.
			lblSession.Text = sessionfile.Name;
			// Shows the file's last-write time as day name, day, month name and year.
			lblDate.Text = info.LastWriteTime.ToString("dddd, dd MMMM yyyy");

			// Try to get a value for the offset
			m_details = SessionDetailsFile.Read(lblCircuit.Text, lblSession.Text);

			// Select the appropriate direction
			if (m_details.Offset >= 0) {
				// A zero or positive offset selects Forwards and a negative one selects Backwards;
				// e.g. -120 gives Backwards with 120 in the box.
				rdoDirection0.Checked = true;
			}
			else {
				rdoDirection1.Checked = true;
			}

			// The box accepts 0 to 500, so the stored magnitude has to lie in that range for this
			// assignment to succeed.
			numOffset.Value = (decimal)System.Math.Abs(m_details.Offset);
		}
		#endregion
 
		#region Destruction
		// Dispose of resources
		protected override void Dispose( bool disposing ) {
			if (disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// This method is called from the constructor to initialize the form.
		/// </summary>
		private void InitializeComponent() {
			this.grpSession = new System.Windows.Forms.GroupBox();
			this.lblDate = new System.Windows.Forms.Label();
			this.lblSession = new System.Windows.Forms.Label();
			this.lblCircuit = new System.Windows.Forms.Label();
			this.grpBeaconPosition = new System.Windows.Forms.GroupBox();
			this.grpOffset = new System.Windows.Forms.GroupBox();
			this.btnReset = new System.Windows.Forms.Button();
			this.lblUnits = new System.Windows.Forms.Label();
			this.numOffset = new System.Windows.Forms.NumericUpDown();
			this.grpDirection = new System.Windows.Forms.GroupBox();
			this.rdoDirection0 = new System.Windows.Forms.RadioButton();
			this.rdoDirection1 = new System.Windows.Forms.RadioButton();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpSession.SuspendLayout();
			this.grpBeaconPosition.SuspendLayout();
			this.grpOffset.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numOffset)).BeginInit();
			this.grpDirection.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpSession
			// 
			this.grpSession.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.lblDate,
																					 this.lblSession,
																					 this.lblCircuit});
			this.grpSession.Location = new System.Drawing.Point(8, 8);
			this.grpSession.Name = "grpSession";
			this.grpSession.Size = new System.Drawing.Size(232, 72);
			this.grpSession.TabIndex = 0;
			this.grpSession.TabStop = false;
			this.grpSession.Text = "Session";
			// 
			// lblDate
			// 
			this.lblDate.Location = new System.Drawing.Point(8, 32);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(216, 16);
			this.lblDate.TabIndex = 1;
			this.lblDate.Text = "Date";
			this.lblDate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblSession
			// 
			this.lblSession.Location = new System.Drawing.Point(8, 48);
			this.lblSession.Name = "lblSession";
			this.lblSession.Size = new System.Drawing.Size(216, 16);
			this.lblSession.TabIndex = 2;
			this.lblSession.Text = "Session";
			this.lblSession.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblCircuit
			// 
			this.lblCircuit.Location = new System.Drawing.Point(8, 16);
			this.lblCircuit.Name = "lblCircuit";
			this.lblCircuit.Size = new System.Drawing.Size(216, 16);
			this.lblCircuit.TabIndex = 0;
			this.lblCircuit.Text = "Circuit";
			this.lblCircuit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// grpBeaconPosition
			// 
			this.grpBeaconPosition.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.grpOffset,
																							 this.grpDirection});
			this.grpBeaconPosition.Location = new System.Drawing.Point(8, 88);
			this.grpBeaconPosition.Name = "grpBeaconPosition";
			this.grpBeaconPosition.Size = new System.Drawing.Size(232, 120);
			this.grpBeaconPosition.TabIndex = 1;
			this.grpBeaconPosition.TabStop = false;
			this.grpBeaconPosition.Text = "Beacon Position";
			// 
			// grpOffset
			// 
			this.grpOffset.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.btnReset,
																					this.lblUnits,
																					this.numOffset});
			this.grpOffset.Location = new System.Drawing.Point(120, 24);
			this.grpOffset.Name = "grpOffset";
			this.grpOffset.Size = new System.Drawing.Size(104, 88);
			this.grpOffset.TabIndex = 1;
			this.grpOffset.TabStop = false;
			this.grpOffset.Text = "Offset";
			// 
			// btnReset
			// 
			this.btnReset.Location = new System.Drawing.Point(16, 56);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(72, 23);
			this.btnReset.TabIndex = 2;
			this.btnReset.Text = "Reset";
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// lblUnits
			// 
			this.lblUnits.Location = new System.Drawing.Point(80, 24);
			this.lblUnits.Name = "lblUnits";
			this.lblUnits.Size = new System.Drawing.Size(16, 16);
			this.lblUnits.TabIndex = 1;
			this.lblUnits.Text = "m";
			this.lblUnits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numOffset
			// 
			this.numOffset.Location = new System.Drawing.Point(16, 24);
			this.numOffset.Maximum = new System.Decimal(new int[] {
																	  500,
																	  0,
																	  0,
																	  0});
			this.numOffset.Name = "numOffset";
			this.numOffset.Size = new System.Drawing.Size(64, 20);
			this.numOffset.TabIndex = 0;
			this.numOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// grpDirection
			// 
			this.grpDirection.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.rdoDirection0,
																					   this.rdoDirection1});
			this.grpDirection.Location = new System.Drawing.Point(8, 24);
			this.grpDirection.Name = "grpDirection";
			this.grpDirection.Size = new System.Drawing.Size(104, 88);
			this.grpDirection.TabIndex = 0;
			this.grpDirection.TabStop = false;
			this.grpDirection.Text = "Direction";
			// 
			// rdoDirection0
			// 
			this.rdoDirection0.Location = new System.Drawing.Point(16, 24);
			this.rdoDirection0.Name = "rdoDirection0";
			this.rdoDirection0.Size = new System.Drawing.Size(80, 16);
			this.rdoDirection0.TabIndex = 0;
			this.rdoDirection0.Text = "Forwards";
			// 
			// rdoDirection1
			// 
			this.rdoDirection1.Location = new System.Drawing.Point(16, 56);
			this.rdoDirection1.Name = "rdoDirection1";
			this.rdoDirection1.Size = new System.Drawing.Size(80, 16);
			this.rdoDirection1.TabIndex = 1;
			this.rdoDirection1.Text = "Backwards";
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(88, 216);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(72, 23);
			this.btnSave.TabIndex = 2;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(168, 216);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// EditBeaconPositionDialog
			// 
			this.AcceptButton = this.btnSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(250, 248);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btnSave,
																		  this.btnCancel,
																		  this.grpBeaconPosition,
																		  this.grpSession});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditBeaconPositionDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Beacon Position";
			this.grpSession.ResumeLayout(false);
			this.grpBeaconPosition.ResumeLayout(false);
			this.grpOffset.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numOffset)).EndInit();
			this.grpDirection.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#region Windows Forms designer generated code
		/// <summary>
		/// Released by Dispose when it is non-null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		/// <summary>
		/// Disabling Save first stops a second click from writing the file again before the dialog
		/// closes.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e) {
			// Disable the save button
			btnSave.Enabled = false;

			int offset = (int)numOffset.Value;
			// Backwards turns the magnitude negative, so 75 with Backwards is saved as -75.
			if (rdoDirection1.Checked) {
				offset *= -1;
			}

			m_details.Offset = offset;
			SessionDetailsFile.Write(m_details);

			// Setting DialogResult closes the modal dialog and makes ShowDialog return OK.
			this.DialogResult = DialogResult.OK;
		}

		private void btnReset_Click(object sender, System.EventArgs e) {
			// Only the magnitude is cleared. With Backwards still selected, Save writes 0, and the
			// dialog reopens showing Forwards because 0 is not negative.
			numOffset.Value = 0;
		}

	}
}
