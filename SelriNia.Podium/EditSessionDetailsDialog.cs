/*
 * Shows a session's circuit, name and file date, and lets the user edit its driver, weather, track
 * and comment. The constructor fills the labels, loads the stored details through
 * SessionDetailsFile using the displayed circuit and session name, and puts those details into the
 * controls. Save copies the controls back into the same details object and writes it. The dialog
 * ends with OK after a save, or with Cancel from the Cancel button.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace SelriNia.Podium
{
	/// <summary>
	/// Summary description for EditSessionDetailsDialog.
	/// </summary>
	public class EditSessionDetailsDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpDetails;
		private System.Windows.Forms.TextBox txtComment;
		private System.Windows.Forms.Label lblComment;
		private System.Windows.Forms.Label lblTrack;
		private System.Windows.Forms.Label lblWeather;
		private System.Windows.Forms.ComboBox cboTrack;
		private System.Windows.Forms.ComboBox cboWeather;
		private System.Windows.Forms.TextBox txtDriver;
		private System.Windows.Forms.Label lblDriver;
		private System.Windows.Forms.Label lblCircuit;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblSession;
		private System.Windows.Forms.GroupBox grpSession;

		private string m_circuit;
		private string m_session;
		/// <summary>
		/// Loaded in the constructor and reused by Save, so whatever identifies the record when it
		/// is read is carried into the write.
		/// </summary>
		private SessionDetails m_details;

		private ResourceManager ResMgr;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EditSessionDetailsDialog(string circuit, string session)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);

			this.Text = ResMgr.GetString("frmEditSessionDetails");
			grpSession.Text = ResMgr.GetString("grpSession");
			grpDetails.Text = ResMgr.GetString("grpDetails");
			lblDriver.Text = ResMgr.GetString("lblDriver");
			lblWeather.Text = ResMgr.GetString("lblWeather");
			lblTrack.Text = ResMgr.GetString("lblTrack");
			lblComment.Text = ResMgr.GetString("lblComment");
			btnSave.Text = ResMgr.GetString("btnSave");
			btnCancel.Text = ResMgr.GetString("btnCancel");

			// Initialize dialog options.
			cboWeather.Items.AddRange(SessionDetails.WeatherOptions());
			// The combo boxes keep the default editable style, so a stored value set below still
			// shows even when it is not one of these options.
			cboTrack.Items.AddRange(SessionDetails.TrackOptions());

			// Variables
			m_circuit = circuit;
			m_session = session;

			// Display static data
			SessionFile sessionfile = new SessionFile(session);
			// The session argument is used as a file path, so the date shown is the file's last
			// write time rather than a value from the session's contents.
			System.IO.FileInfo info = new System.IO.FileInfo(session);

			lblCircuit.Text = circuit;
			lblSession.Text = sessionfile.Name;
			lblDate.Text = info.LastWriteTime.ToString("dddd, dd MMMM yyyy");

			// Read details and display them
			m_details = SessionDetailsFile.Read(lblCircuit.Text, lblSession.Text);
			txtDriver.Text = m_details.Driver;
			cboWeather.Text = m_details.Weather;
			cboTrack.Text = m_details.Track;
			txtComment.Text = m_details.Comment;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.grpDetails = new System.Windows.Forms.GroupBox();
			this.txtComment = new System.Windows.Forms.TextBox();
			this.lblComment = new System.Windows.Forms.Label();
			this.lblTrack = new System.Windows.Forms.Label();
			this.lblWeather = new System.Windows.Forms.Label();
			this.cboTrack = new System.Windows.Forms.ComboBox();
			this.cboWeather = new System.Windows.Forms.ComboBox();
			this.txtDriver = new System.Windows.Forms.TextBox();
			this.lblDriver = new System.Windows.Forms.Label();
			this.lblCircuit = new System.Windows.Forms.Label();
			this.lblDate = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblSession = new System.Windows.Forms.Label();
			this.grpSession = new System.Windows.Forms.GroupBox();
			this.grpDetails.SuspendLayout();
			this.grpSession.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpDetails
			// 
			this.grpDetails.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.txtComment,
																					 this.lblComment,
																					 this.lblTrack,
																					 this.lblWeather,
																					 this.cboTrack,
																					 this.cboWeather,
																					 this.txtDriver,
																					 this.lblDriver});
			this.grpDetails.Location = new System.Drawing.Point(8, 88);
			this.grpDetails.Name = "grpDetails";
			this.grpDetails.Size = new System.Drawing.Size(232, 128);
			this.grpDetails.TabIndex = 1;
			this.grpDetails.TabStop = false;
			this.grpDetails.Text = "Details";
			// 
			// txtComment
			// 
			this.txtComment.Location = new System.Drawing.Point(64, 96);
			this.txtComment.Name = "txtComment";
			this.txtComment.Size = new System.Drawing.Size(152, 20);
			this.txtComment.TabIndex = 7;
			this.txtComment.Text = "";
			// 
			// lblComment
			// 
			this.lblComment.Location = new System.Drawing.Point(8, 96);
			this.lblComment.Name = "lblComment";
			this.lblComment.Size = new System.Drawing.Size(56, 16);
			this.lblComment.TabIndex = 6;
			this.lblComment.Text = "Comment:";
			this.lblComment.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// lblTrack
			// 
			this.lblTrack.Location = new System.Drawing.Point(8, 72);
			this.lblTrack.Name = "lblTrack";
			this.lblTrack.Size = new System.Drawing.Size(56, 16);
			this.lblTrack.TabIndex = 4;
			this.lblTrack.Text = "Track:";
			this.lblTrack.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// lblWeather
			// 
			this.lblWeather.Location = new System.Drawing.Point(8, 48);
			this.lblWeather.Name = "lblWeather";
			this.lblWeather.Size = new System.Drawing.Size(56, 16);
			this.lblWeather.TabIndex = 2;
			this.lblWeather.Text = "Weather:";
			this.lblWeather.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// cboTrack
			// 
			this.cboTrack.Location = new System.Drawing.Point(64, 72);
			this.cboTrack.Name = "cboTrack";
			this.cboTrack.Size = new System.Drawing.Size(88, 21);
			this.cboTrack.TabIndex = 5;
			// 
			// cboWeather
			// 
			this.cboWeather.Location = new System.Drawing.Point(64, 48);
			this.cboWeather.Name = "cboWeather";
			this.cboWeather.Size = new System.Drawing.Size(88, 21);
			this.cboWeather.TabIndex = 3;
			// 
			// txtDriver
			// 
			this.txtDriver.Location = new System.Drawing.Point(64, 24);
			this.txtDriver.Name = "txtDriver";
			this.txtDriver.Size = new System.Drawing.Size(152, 20);
			this.txtDriver.TabIndex = 1;
			this.txtDriver.Text = "";
			// 
			// lblDriver
			// 
			this.lblDriver.Location = new System.Drawing.Point(8, 24);
			this.lblDriver.Name = "lblDriver";
			this.lblDriver.Size = new System.Drawing.Size(56, 16);
			this.lblDriver.TabIndex = 0;
			this.lblDriver.Text = "Driver:";
			this.lblDriver.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// lblCircuit
			// 
			this.lblCircuit.Location = new System.Drawing.Point(8, 16);
			this.lblCircuit.Name = "lblCircuit";
			this.lblCircuit.Size = new System.Drawing.Size(216, 16);
			this.lblCircuit.TabIndex = 0;
			this.lblCircuit.Text = "Circuit";
			this.lblCircuit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDate
			// 
			this.lblDate.Location = new System.Drawing.Point(8, 32);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(216, 16);
			this.lblDate.TabIndex = 2;
			this.lblDate.Text = "Date";
			this.lblDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(88, 224);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(72, 23);
			this.btnSave.TabIndex = 2;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(168, 224);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// lblSession
			// 
			this.lblSession.Location = new System.Drawing.Point(8, 48);
			this.lblSession.Name = "lblSession";
			this.lblSession.Size = new System.Drawing.Size(216, 16);
			this.lblSession.TabIndex = 1;
			this.lblSession.Text = "Session";
			this.lblSession.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			// EditSessionDetailsDialog
			// 
			this.AcceptButton = this.btnSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(250, 256);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.grpSession,
																		  this.btnSave,
																		  this.btnCancel,
																		  this.grpDetails});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditSessionDetailsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Session Details";
			this.grpDetails.ResumeLayout(false);
			this.grpSession.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Button Events

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// Disabled at once, so a second click or Enter press cannot write the file again
			// before the dialog closes.
			btnSave.Enabled = false;

			// Read form values
			m_details.Driver = txtDriver.Text;
			// The combo Text is used rather than the selected item, so typed values are saved as
			// well as listed ones.
			m_details.Weather = cboWeather.Text;
			m_details.Track = cboTrack.Text;
			m_details.Comment = txtComment.Text;

			// Save
			SessionDetailsFile.Write(m_details);

			// Done
			this.DialogResult = DialogResult.OK;
		}

		#endregion
	}
}
