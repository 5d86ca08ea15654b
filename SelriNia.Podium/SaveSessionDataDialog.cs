using System;
using System.IO;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;

using SelriNia.Utilities;

namespace SelriNia.Podium
{
	/// <summary>
	/// Form to save session data.
	/// </summary>
	public class SaveSessionDataDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Both the circuit name (used as a folder) and the session name (used in the file name)
		/// are checked against these characters. The list is also appended to the error message.
		/// </summary>
		private string m_illegal = @"\/:*?""<>|"; ///< Prohibited characters in file names.
		private byte[,] m_memorydump; ///< Memory to save.

		// UI
		private System.Windows.Forms.Label lblCircuit; ///< Circuit label.
		private System.Windows.Forms.ComboBox cboCircuit; ///< Circuit selector.
		private System.Windows.Forms.Label lblSession; ///< Session label.
		private System.Windows.Forms.Button btnCancel; ///< Cancel button.
		private System.Windows.Forms.Button btnSave; ///< Save button.
		private System.Windows.Forms.Label lblDriver; ///< Driver label.
		private System.Windows.Forms.TextBox txtDriver; ///< Driver textbox.
		private System.Windows.Forms.ComboBox cboWeather; ///< Weather selector.
		private System.Windows.Forms.ComboBox cboTrack; ///< Track type selector.
		private System.Windows.Forms.Label lblWeather; ///< Weather label.
		private System.Windows.Forms.Label lblTrack; ///< Track label.
		private System.Windows.Forms.Label lblComment; ///< Comment label.
		private System.Windows.Forms.TextBox txtComment; ///< Comment textbox.
		private System.Windows.Forms.TextBox txtSession; ///< Session textbox.
		private System.Windows.Forms.GroupBox grpDetails; ///< Details groupbox.

		// misc
		private ResourceManager ResMgr; ///< Language strings.
		private System.ComponentModel.Container components = null; ///< Form components.

		/// <summary>
		/// Constructs the SaveSessionDataDialog UI form and populates it's controls.
		/// </summary>
		/// <param name="memorydump">The memorydump data to save.</param>
		public SaveSessionDataDialog(byte[,] memorydump)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Load the and set form text from the main string resource file.
			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);
			// Resource keys match the control names, except the form's own key.
			this.Text = ResMgr.GetString("frmSaveSessionDataDialog");
			this.lblCircuit.Text = ResMgr.GetString("lblCircuit");
			this.lblSession.Text = ResMgr.GetString("lblSession");
			this.grpDetails.Text = ResMgr.GetString("grpDetails");
			this.lblDriver.Text = ResMgr.GetString("lblDriver");
			this.lblWeather.Text = ResMgr.GetString("lblWeather");
			this.lblTrack.Text = ResMgr.GetString("lblTrack");
			this.lblComment.Text = ResMgr.GetString("lblComment");
			this.btnSave.Text = ResMgr.GetString("btnSave");
			this.btnCancel.Text = ResMgr.GetString("btnCancel");

			m_memorydump = memorydump;

			// details
			cboCircuit.Items.AddRange(CircuitSettings.GetCircuits());
			// Runs after the built-in list so that folders already named there are not added
			// twice.
			AddUserCircuits();
			cboWeather.Items.AddRange(SessionDetails.WeatherOptions());
			cboTrack.Items.AddRange(SessionDetails.TrackOptions());

			// populate with last used
			cboCircuit.Text = ProgramSettings.LastCircuit;
			// This can reset the day's session counter even if the dialog is then cancelled.
			txtSession.Text = GetNextSessionName();
			txtDriver.Text = ProgramSettings.LastDriver;
			cboWeather.Text = ProgramSettings.LastWeather;
			cboTrack.Text = ProgramSettings.LastTrack;
		}

		/// <summary>
		/// Cleanup activity.
		/// </summary>
		/// <remarks>
		/// Do not modify the contents of this function.
		/// </remarks>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// clean up stuff
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for designer support.
		/// </summary>
		/// <remarks>
		/// Modify the contents of this function with the form editor.
		/// </remarks>
		private void InitializeComponent()
		{
			this.lblCircuit = new System.Windows.Forms.Label();
			this.cboCircuit = new System.Windows.Forms.ComboBox();
			this.lblSession = new System.Windows.Forms.Label();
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
			this.txtSession = new System.Windows.Forms.TextBox();
			this.grpDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblCircuit
			// 
			this.lblCircuit.Location = new System.Drawing.Point(8, 8);
			this.lblCircuit.Name = "lblCircuit";
			this.lblCircuit.Size = new System.Drawing.Size(48, 24);
			this.lblCircuit.TabIndex = 0;
			this.lblCircuit.Text = "&Circuit:";
			this.lblCircuit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboCircuit
			// 
			this.cboCircuit.Location = new System.Drawing.Point(64, 8);
			this.cboCircuit.Name = "cboCircuit";
			this.cboCircuit.Size = new System.Drawing.Size(176, 21);
			this.cboCircuit.Sorted = true;
			this.cboCircuit.TabIndex = 1;
			this.cboCircuit.TextChanged += new System.EventHandler(this.cboCircuit_TextChanged);
			// 
			// lblSession
			// 
			this.lblSession.Location = new System.Drawing.Point(8, 32);
			this.lblSession.Name = "lblSession";
			this.lblSession.Size = new System.Drawing.Size(48, 24);
			this.lblSession.TabIndex = 2;
			this.lblSession.Text = "&Session:";
			this.lblSession.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
			this.grpDetails.Location = new System.Drawing.Point(8, 64);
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
			this.btnCancel.Location = new System.Drawing.Point(168, 200);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 23);
			this.btnCancel.TabIndex = 14;
			this.btnCancel.Text = "Cancel";
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(88, 200);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(72, 23);
			this.btnSave.TabIndex = 13;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// txtSession
			// 
			this.txtSession.Location = new System.Drawing.Point(64, 32);
			this.txtSession.Name = "txtSession";
			this.txtSession.Size = new System.Drawing.Size(176, 20);
			this.txtSession.TabIndex = 3;
			this.txtSession.Text = "";
			this.txtSession.TextChanged += new System.EventHandler(this.txtSession_TextChanged);
			// 
			// SaveSessionDataDialog
			// 
			this.AcceptButton = this.btnSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(250, 232);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		   this.txtSession,
																		   this.btnSave,
																		   this.btnCancel,
																		   this.grpDetails,
																		   this.lblSession,
																		   this.cboCircuit,
																		   this.lblCircuit});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveSessionDataDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SaveSessionDataDialog";
			this.grpDetails.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Gets or sets the circuit type.
		/// </summary>
		public string Circuit
		{
			get { return cboCircuit.Text; }
			// An empty value is ignored, so the current text stays.
			set { if (value != String.Empty) cboCircuit.Text = value; }
		}

		/// <summary>
		/// Gets or sets the session name.
		/// </summary>
		public string Session
		{
			get { return txtSession.Text; }
			// An empty value is ignored, so the suggested session name stays.
			set { if (value != String.Empty) txtSession.Text = value; }
		}

		/// <summary>
		/// Calculates an new session name of the form <c>YYMMDDn</c> where n is a
		/// an incremented letter depending on how many sessions for the date exist
		/// currently.
		/// </summary>
		/// <returns>The next session name of <c>YYMMDDn</c>.</returns>
		private string GetNextSessionName()
		{
			// base name
			DateTime today = DateTime.Today;
			string datestring = GetDateCode(today);

			// add letter if needed
			string sessionname;
			string lastdatestring = GetDateCode(ProgramSettings.LastSessionDate);
			if (datestring == lastdatestring) {
				// The day's session count becomes a letter offset: 0 gives 'a' and 2 gives 'c'.
				// Past 25 sessions the letter would go beyond 'z', so the name is left empty
				// instead.
				char namechar = Convert.ToChar(ProgramSettings.SessionsToday);
				namechar += 'a';
				if (namechar <= 'z') {
					sessionname = datestring + namechar.ToString();
				}
				else {
					sessionname = String.Empty;
				}
			}
			else {
				// On a new day the counter restarts and the first session takes 'a'.
				ProgramSettings.ResetSessionsToday();
				sessionname = datestring + "a";
			}

			return sessionname;
		}

		/// <summary>
		/// Creates a datecode YYMMDD from the system datetime.
		/// </summary>
		/// <param name="date">The datetime to encode.</param>
		/// <returns>The datcode string YYMMDD.</returns>
		private string GetDateCode(DateTime date)
		{
			string year = string.Format("{0,4:0000}", date.Year.ToString());
			// Keeps the last two characters of the year string, so a four-digit year leaves its
			// last two digits.
			year = year.Substring(2, 2);
			string month = string.Format("{0:00}", date.Month);
			string day = string.Format("{0:00}", date.Day);

			return year + month + day;
		}

		/// <summary>
		/// Check for errors in input and write data file if ok.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSave_Click(object sender, EventArgs e)
		{
			// don't want to write the file twice!
			btnSave.Enabled = false;

			// check circuit name
			if (cboCircuit.Text.IndexOfAny(m_illegal.ToCharArray()) >= 0) {
				MessageBox.Show(ResMgr.GetString("errBadCircuitName") + m_illegal,
								ResMgr.GetString("ProgramName"),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
				// Each early exit re-enables Save so the user can correct the name and retry.
				btnSave.Enabled = true;
				return;
			}

			// check session name
			if (txtSession.Text.IndexOfAny(m_illegal.ToCharArray()) >= 0) {
				MessageBox.Show(ResMgr.GetString("errBadSessionName") + m_illegal,
								ResMgr.GetString("ProgramName"),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
				btnSave.Enabled = true;
				return;
			}

			try {
				// overwrite check
				FileInfo fi = new FileInfo(SessionFile.FileName(ProgramSettings.DataPath,
																cboCircuit.Text,
																txtSession.Text));
				if (fi.Exists) {
					// overwrite existing file?
					DialogResult result = MessageBox.Show(ResMgr.GetString("errSessionFileExists"),
															ResMgr.GetString("ProgramName"),
															MessageBoxButtons.YesNo,
															MessageBoxIcon.Question);
					// Answering No keeps the dialog open with Save enabled again.
					if (result == DialogResult.Yes) {
						// overwrite
						fi.Delete();
						// The old file must be deleted first, because SaveSession opens with
						// CreateNew, which fails when the file exists.
						SaveSession(fi);
						this.DialogResult = DialogResult.OK;
					}
					else {
						// don't overwrite, leave dialog active
						btnSave.Enabled = true;
					}
				}
				else {
					// check circuit folder exists - create if not
					DirectoryInfo dir = new DirectoryInfo(ProgramSettings.DataPath + @"\" + cboCircuit.Text);
					// The folder is created only on this branch; an existing session file implies
					// its folder already exists.
					if (!dir.Exists) {
						dir.Create();
					}

					// save new file
					SaveSession(fi);
					// Setting DialogResult closes the modal dialog.
					this.DialogResult = DialogResult.OK;
				}
			}
			catch(Exception ioe) {
				// Any failure, including one rethrown from SaveSession, shows its message and
				// leaves the dialog open for a retry.
				MessageBox.Show(ResMgr.GetString("errUnableToSaveSession") + ioe.Message,
								ResMgr.GetString("ProgramName"),
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);
				btnSave.Enabled = true;
			}

		}
		
		/// <summary>
		/// Writes the memory data and session information to storage.
		/// </summary>
		/// <param name="fi">The FileInfo object reference to the file to 
		/// write.</param>
		private void SaveSession(FileInfo fi)
		{
			try {
				// CreateNew throws an IOException if the file already exists.
				FileStream fs = new FileStream(fi.FullName, FileMode.CreateNew);
				BinaryWriter bw = new BinaryWriter(fs);
				// Bytes are written row by row, first index outermost, one byte per element. Upper
				// bounds are inclusive, so a 4 x 256 dump writes 1024 bytes.
				for(int i = 0; i <= m_memorydump.GetUpperBound(0); i++) {
					for (int j = 0; j <= m_memorydump.GetUpperBound(1); j++) {
						bw.Write(m_memorydump[i,j]);
					}
				}
				bw.Flush();
				fs.Flush();
				bw.Close();
				fs.Close();

				// save session details
				SessionDetails sd = new SessionDetails(cboCircuit.Text, txtSession.Text);
				sd.Driver = txtDriver.Text;
				sd.Weather = cboWeather.Text;
				sd.Track = cboTrack.Text;
				sd.Comment = txtComment.Text;
				// The details file is written only after the dump is closed, so a failed dump
				// leaves no details behind.
				SessionDetailsFile.Write(sd);

				// update program settings
				ProgramSettings.LastCircuit = cboCircuit.Text;
				ProgramSettings.LastSessionDate = DateTime.Now;
				ProgramSettings.LastSessionName = txtSession.Text;
				ProgramSettings.LastDriver = txtDriver.Text;
				ProgramSettings.LastWeather = cboWeather.Text;
				ProgramSettings.LastTrack = cboTrack.Text;
				// The counter is raised only after a successful save, and it sets the next
				// suggested letter.
				ProgramSettings.IncrementSessionsToday();
			}
			catch(Exception e) {
				// The failure is passed on to btnSave_Click, which reports it.
				throw e;
			}
		}

		/// <summary>
		/// Searches the user's data path for existing circuit folders and add
		/// them to the cboCircuit list.
		/// </summary>
		private void AddUserCircuits()
		{
			// want to preserve sorted entries
			cboCircuit.BeginUpdate();

			DirectoryInfo dir = new DirectoryInfo(ProgramSettings.DataPath);
			// DataPath must exist when the dialog is built, otherwise this throws from the
			// constructor.
			DirectoryInfo[] folders = dir.GetDirectories();
			foreach (DirectoryInfo folder in folders) {
				// FindStringExact ignores case, so a folder that differs from a listed circuit
				// only in case is not added.
				if (cboCircuit.FindStringExact(folder.Name) == -1) {
					cboCircuit.Items.Add(folder.Name);
				}
			}

			cboCircuit.EndUpdate();
		}

		/// <summary>
		/// Enable the save button if the circuit and session name boxes
		/// have text.
		/// </summary>
		private void cboCircuit_TextChanged(object sender, System.EventArgs e)
		{
			// Save is enabled only while both circuit and session are non-empty; the session
			// handler applies the same rule.
			if (cboCircuit.Text.Length == 0) {
				this.btnSave.Enabled = false;
			}
			else {
				if (txtSession.Text.Length > 0) {
					this.btnSave.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Enable the save button if the circuit and session name boxes
		/// have text.
		/// </summary>
		private void txtSession_TextChanged(object sender, System.EventArgs e)
		{
			if (txtSession.Text.Length == 0) {
				this.btnSave.Enabled = false;
			}
			else {
				if (cboCircuit.Text.Length > 0) {
					this.btnSave.Enabled = true;
				}
			}		
		}
	}
}
