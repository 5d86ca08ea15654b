/*
 * Copies an existing session file into the data folder under a chosen circuit and writes a details
 * record alongside it. The constructor takes the session name from the file name minus
 * SessionFile.Extension. It fills the circuit list from CircuitSettings and from the data folder's
 * subfolders. Callers set Details before showing the dialog, because btnSave_Click and its error
 * text read m_details.Session. Saving checks the circuit name, asks before replacing an existing
 * file and creates the circuit folder when needed. ImportSession then copies the file and writes
 * the details.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace SelriNia.Podium
{
	public class ImportSessionDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblCircuit;
		private System.Windows.Forms.ComboBox cboCircuit;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Label lblDriver;
		private System.Windows.Forms.TextBox txtDriver;
		private System.Windows.Forms.ComboBox cboWeather;
		private System.Windows.Forms.ComboBox cboTrack;
		private System.Windows.Forms.Label lblWeather;
		private System.Windows.Forms.Label lblTrack;
		private System.Windows.Forms.Label lblComment;
		private System.Windows.Forms.TextBox txtComment;
		private System.Windows.Forms.GroupBox grpDetails;
		private System.Windows.Forms.GroupBox grpSession;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Label lblSession;
		private string m_filename;
		private SessionDetails m_details;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The circuit name becomes a folder in the destination path, so these characters are
		/// refused there; the same string is appended to the error message.
		/// </summary>
		private string m_illegal = @"\/:*?""<>|"; // illegal characters for a filename

		private System.Resources.ResourceManager ResMgr;

		public ImportSessionDialog(string filename)
		{
			InitializeComponent();

			// Retrieve resources
			ResMgr = new System.Resources.ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);
			
			m_filename = filename;

			FileInfo fi = new FileInfo(m_filename);

			// Replace removes every occurrence of the extension text, not just a trailing one.
			string sessionname = fi.Name.Replace(SessionFile.Extension, "");

			this.Text = string.Format(ResMgr.GetString("frmImportSessionDialog"), sessionname);
			// The source file's last write time is shown as the session date.
			lblDate.Text = File.GetLastWriteTime(filename).ToString("dddd, dd MMMM yyyy");
			lblSession.Text = sessionname;

			lblCircuit.Text = ResMgr.GetString("lblCircuit");
			lblDriver.Text = ResMgr.GetString("lblDriver");
			lblWeather.Text = ResMgr.GetString("lblWeather");
			lblTrack.Text = ResMgr.GetString("lblTrack");
			lblComment.Text = ResMgr.GetString("lblComment");

			btnSave.Text = ResMgr.GetString("btnSave");
			btnCancel.Text = ResMgr.GetString("btnCancel");

			// Populate cboCircuit
			cboCircuit.Items.AddRange(CircuitSettings.GetCircuits());
			
			// User Circuits
			this.AddUserCircuits();

			// Populate cboWeather
			cboWeather.Items.AddRange(SessionDetails.WeatherOptions());

			// Populate cboTrack
			cboTrack.Items.AddRange(SessionDetails.TrackOptions());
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
			this.lblCircuit = new System.Windows.Forms.Label();
			this.cboCircuit = new System.Windows.Forms.ComboBox();
			this.grpDetails = new System.Windows.Forms.GroupBox();
			this.txtComment = new System.Windows.Forms.TextBox();
			this.lblComment = new System.Windows.Forms.Label();
			this.lblTrack = new System.Windows.Forms.Label();
			this.lblWeather = new System.Windows.Forms.Label();
			this.cboTrack = new System.Windows.Forms.ComboBox();
			this.cboWeather = new System.Windows.Forms.ComboBox();
			this.txtDriver = new System.Windows.Forms.TextBox();
			this.lblDriver = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.grpSession = new System.Windows.Forms.GroupBox();
			this.lblDate = new System.Windows.Forms.Label();
			this.lblSession = new System.Windows.Forms.Label();
			this.grpDetails.SuspendLayout();
			this.grpSession.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblCircuit
			// 
			this.lblCircuit.Location = new System.Drawing.Point(8, 72);
			this.lblCircuit.Name = "lblCircuit";
			this.lblCircuit.Size = new System.Drawing.Size(48, 24);
			this.lblCircuit.TabIndex = 0;
			this.lblCircuit.Text = "&Circuit:";
			this.lblCircuit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboCircuit
			// 
			this.cboCircuit.Location = new System.Drawing.Point(64, 72);
			this.cboCircuit.Name = "cboCircuit";
			this.cboCircuit.Size = new System.Drawing.Size(176, 21);
			this.cboCircuit.Sorted = true;
			this.cboCircuit.TabIndex = 1;
			this.cboCircuit.TextChanged += new System.EventHandler(this.cboCircuit_TextChanged);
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
			this.grpDetails.Location = new System.Drawing.Point(8, 104);
			this.grpDetails.Name = "grpDetails";
			this.grpDetails.Size = new System.Drawing.Size(232, 128);
			this.grpDetails.TabIndex = 4;
			this.grpDetails.TabStop = false;
			this.grpDetails.Text = "Details";
			// 
			// txtComment
			// 
			this.txtComment.Location = new System.Drawing.Point(64, 96);
			this.txtComment.Name = "txtComment";
			this.txtComment.Size = new System.Drawing.Size(152, 20);
			this.txtComment.TabIndex = 12;
			this.txtComment.Text = "";
			// 
			// lblComment
			// 
			this.lblComment.Location = new System.Drawing.Point(8, 96);
			this.lblComment.Name = "lblComment";
			this.lblComment.Size = new System.Drawing.Size(56, 16);
			this.lblComment.TabIndex = 11;
			this.lblComment.Text = "Comment:";
			this.lblComment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblTrack
			// 
			this.lblTrack.Location = new System.Drawing.Point(8, 72);
			this.lblTrack.Name = "lblTrack";
			this.lblTrack.Size = new System.Drawing.Size(56, 16);
			this.lblTrack.TabIndex = 9;
			this.lblTrack.Text = "Track:";
			this.lblTrack.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblWeather
			// 
			this.lblWeather.Location = new System.Drawing.Point(8, 48);
			this.lblWeather.Name = "lblWeather";
			this.lblWeather.Size = new System.Drawing.Size(56, 16);
			this.lblWeather.TabIndex = 7;
			this.lblWeather.Text = "Weather:";
			this.lblWeather.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboTrack
			// 
			this.cboTrack.Location = new System.Drawing.Point(64, 72);
			this.cboTrack.Name = "cboTrack";
			this.cboTrack.Size = new System.Drawing.Size(88, 21);
			this.cboTrack.TabIndex = 10;
			// 
			// cboWeather
			// 
			this.cboWeather.Location = new System.Drawing.Point(64, 48);
			this.cboWeather.Name = "cboWeather";
			this.cboWeather.Size = new System.Drawing.Size(88, 21);
			this.cboWeather.TabIndex = 8;
			// 
			// txtDriver
			// 
			this.txtDriver.Location = new System.Drawing.Point(64, 24);
			this.txtDriver.Name = "txtDriver";
			this.txtDriver.Size = new System.Drawing.Size(152, 20);
			this.txtDriver.TabIndex = 6;
			this.txtDriver.Text = "";
			// 
			// lblDriver
			// 
			this.lblDriver.Location = new System.Drawing.Point(8, 24);
			this.lblDriver.Name = "lblDriver";
			this.lblDriver.Size = new System.Drawing.Size(56, 16);
			this.lblDriver.TabIndex = 5;
			this.lblDriver.Text = "Driver:";
			this.lblDriver.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(168, 240);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 23);
			this.btnCancel.TabIndex = 14;
			this.btnCancel.Text = "Cancel";
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(88, 240);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(72, 23);
			this.btnSave.TabIndex = 13;
			this.btnSave.Text = "Import";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// grpSession
			// 
			this.grpSession.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.lblDate,
																					  this.lblSession});
			this.grpSession.Location = new System.Drawing.Point(8, 8);
			this.grpSession.Name = "grpSession";
			this.grpSession.Size = new System.Drawing.Size(232, 56);
			this.grpSession.TabIndex = 15;
			this.grpSession.TabStop = false;
			this.grpSession.Text = "Session";
			// 
			// lblDate
			// 
			this.lblDate.Location = new System.Drawing.Point(8, 16);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(216, 16);
			this.lblDate.TabIndex = 2;
			this.lblDate.Text = "Date";
			this.lblDate.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// lblSession
			// 
			this.lblSession.Location = new System.Drawing.Point(8, 32);
			this.lblSession.Name = "lblSession";
			this.lblSession.Size = new System.Drawing.Size(216, 16);
			this.lblSession.TabIndex = 1;
			this.lblSession.Text = "Session";
			this.lblSession.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// ImportSessionDialog
			// 
			this.AcceptButton = this.btnSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(250, 272);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.grpSession,
																		  this.btnSave,
																		  this.btnCancel,
																		  this.grpDetails,
																		  this.cboCircuit,
																		  this.lblCircuit});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportSessionDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ImportSessionDataDialog";
			this.grpDetails.ResumeLayout(false);
			this.grpSession.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The getter writes the current control texts into the same m_details object and returns
		/// it, so the object the caller passed in is changed.
		/// </summary>
		public SessionDetails Details
		{
			get
			{
				m_details.Circuit = cboCircuit.Text;
				m_details.Session = lblSession.Text;
				m_details.Driver = txtDriver.Text;
				m_details.Weather = cboWeather.Text;
				m_details.Track = cboTrack.Text;
				m_details.Comment = txtComment.Text;

				return m_details;
			}
			set
			{
				m_details = value;
				m_details.Session = lblSession.Text;
				cboCircuit.Text = m_details.Circuit;
				txtDriver.Text = m_details.Driver;
				cboWeather.Text = m_details.Weather;
				cboTrack.Text = m_details.Track;
				txtComment.Text = m_details.Comment;
				// Setting a null circuit may not raise TextChanged when the box is already empty,
				// so Save is disabled here as well.
				if(m_details.Circuit == null) 
				{
					btnSave.Enabled = false;
				}
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// Disabled to block a second click while importing; every path that leaves the dialog
			// open enables it again.
			btnSave.Enabled = false;
			
			// Check for legal circuit name
			if (cboCircuit.Text.IndexOfAny(m_illegal.ToCharArray()) >= 0)
			{
				MessageBox.Show(ResMgr.GetString("errBadCircuitName")+m_illegal, ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				btnSave.Enabled = true;
				return;
			}

			try
			{
				FileInfo fiDestination;
				fiDestination = new FileInfo(SessionFile.FileName(ProgramSettings.DataPath, cboCircuit.Text, m_details.Session));

				if(fiDestination.Exists)
				{
					DialogResult result = MessageBox.Show(
						ResMgr.GetString("errSessionFileExists"),
						ResMgr.GetString("ProgramName"),
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Warning);
					if(result == DialogResult.Yes)
					{
						// The old file is deleted first because CopyTo is called without the
						// overwrite flag.
						fiDestination.Delete();
						this.ImportSession(fiDestination);
						this.DialogResult = DialogResult.OK;
					} 
					else
					{
						btnSave.Enabled = true;
					}
				}
				else
				{
					// Only a new destination needs this; an existing file means the circuit folder
					// is already there.
					DirectoryInfo circuitdir = new DirectoryInfo(ProgramSettings.DataPath+@"\"+cboCircuit.Text);
					if(!circuitdir.Exists) circuitdir.Create();
					this.ImportSession(fiDestination);
					this.DialogResult = DialogResult.OK;
				}

			}
			catch (Exception ex)
			{
				// Any failure in the copy or the details write ends up here, with the exception
				// message appended.
				string error = String.Format(ResMgr.GetString("errUnableToImportSession"), m_details.Session);
				MessageBox.Show(error+ex.Message, ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				btnSave.Enabled = true;
			}
		}

		private void ImportSession(FileInfo fiDestination)
		{
			// Save Session data
			try
			{
				FileInfo filename = new FileInfo(m_filename);
				// The copy happens first, so a failure while writing the details leaves the copied
				// file in place.
				filename.CopyTo(fiDestination.FullName);

				// Save Session Details
				SessionDetails details = new SessionDetails(cboCircuit.Text, lblSession.Text);
				details.Driver = txtDriver.Text;
				details.Weather = cboWeather.Text;
				details.Track = cboTrack.Text;
				details.Comment = txtComment.Text;
				SessionDetailsFile.Write(details);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		private void AddUserCircuits()
		{
			cboCircuit.BeginUpdate();
			DirectoryInfo di = new DirectoryInfo(ProgramSettings.DataPath);
			DirectoryInfo[] array = di.GetDirectories();
			foreach (DirectoryInfo d in array)
			{
				// Only folder names not already in the list are added.
				if(cboCircuit.FindStringExact(d.Name) == -1) 
				{
					cboCircuit.Items.Add(d.Name);
				}
			}
			cboCircuit.EndUpdate();
		}

		private void cboCircuit_TextChanged(object sender, System.EventArgs e)
		{
			// Save is enabled exactly when the circuit box holds text.
			if(cboCircuit.Text.Length == 0)
			{
				btnSave.Enabled = false;
			} else
			{
				btnSave.Enabled = true;
			}
		}
	}
}
