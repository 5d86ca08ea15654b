/*
 * A tab page that lists name and value notes about the selected circuit, session or lap, with a
 * caption bar and an editable title combo above the list. The last instance constructed is kept in
 * a static field and returned by Instance. Each Display method stores its category in lvuNotes.Tag
 * and its arguments in fields. SettingsChanged and SessionDetailsChanged use these to rebuild a
 * lap or a session view. Each rebuild clears and refills the list inside BeginUpdate and
 * EndUpdate, then resizes the columns. Focus handlers colour the caption bar while the list has
 * focus.
 */
namespace SelriNia.Podium
{
#region NotesTabPage
	using System;
	using System.Resources;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	
	public class NotesTabPage : TabPage
	{
		public NotesTabPage()
		{
			// Each construction replaces the instance that Instance returns.
			m_instance = this;
			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);
			//
			// Localise all pages.
			//
			Text = ResMgr.GetString("tabNotes");
			//
			// Controls.
			//
			lvuNotes = new ListView();
			// Docked controls are laid out from the last one added to the first. pnlNotes, added
			// last, therefore sits at the top, followed by a 5 px spacer, the title combo and
			// another 5 px spacer, and the list fills the rest.
			lvuNotes.Parent = this;
			lvuNotes.BackColor = Color.White;
			lvuNotes.BorderStyle = BorderStyle.FixedSingle;
			lvuNotes.Dock = DockStyle.Fill;
			lvuNotes.View = View.Details;
			lvuNotes.HeaderStyle = ColumnHeaderStyle.None;
			lvuNotes.GridLines = true;
			lvuNotes.FullRowSelect = true;
			// A width of -2 sizes a column to fit the wider of its content and its header; AutoFit
			// applies it again after each refill.
			lvuNotes.Columns.Add("Item", -2, HorizontalAlignment.Left);
			lvuNotes.Columns.Add("Value", -2, HorizontalAlignment.Left);
			
			Panel pnlNotesLine2 = new Panel();
			pnlNotesLine2.Parent = this;
			pnlNotesLine2.Dock = DockStyle.Top;
			pnlNotesLine2.Height = 5;
			
			cboNotes = new ComboBox();
			cboNotes.Parent = this;
			cboNotes.Dock = DockStyle.Top;
			
			Panel pnlNotesLine1 = new Panel();
			pnlNotesLine1.Parent = this;
			pnlNotesLine1.Dock = DockStyle.Top;
			pnlNotesLine1.Height = 5;

			pnlNotes = new Panel();
			pnlNotes.Parent = this;
			pnlNotes.Dock = DockStyle.Top;
			pnlNotes.Height = 20;
			pnlNotes.BackColor = SystemColors.ControlDark;
			Label lblCaption = new Label();
			lblCaption.Parent = pnlNotes;
			lblCaption.Height = pnlNotes.Height;
			lblCaption.TextAlign = ContentAlignment.MiddleLeft;
			lblCaption.ForeColor = Color.White;
			lblCaption.Text = ResMgr.GetString("tabNotes");
			//
			// Focus control.
			//
			base.GotFocus			+= new EventHandler(tabNotes_OnGotFocus);
			// When the page gets focus, it hands focus to the list. The list's focus lights the
			// caption bar, and losing focus dims it again.
			lvuNotes.GotFocus		+= new EventHandler(tabNotes_OnGotFocus);
			lvuNotes.LostFocus		+= new EventHandler(tabNotes_OnLostFocus);
			// A mouse press on the caption, spacers, label or combo focuses the page, which passes
			// focus on to the list.
			pnlNotes.MouseDown		+= new MouseEventHandler(tabNotes_OnMouseDown);
			pnlNotesLine1.MouseDown	+= new MouseEventHandler(tabNotes_OnMouseDown);
			pnlNotesLine2.MouseDown	+= new MouseEventHandler(tabNotes_OnMouseDown);
			cboNotes.MouseDown		+= new MouseEventHandler(tabNotes_OnMouseDown);
			lblCaption.MouseDown	+= new MouseEventHandler(tabNotes_OnMouseDown);
			//
			// Initialisation.
			//
			lvuNotes.Tag = NotesCategory.Nothing;
		}
	
		public static NotesTabPage Instance()
		{
			return m_instance;
		}
		
		public void ClearNotes()
		{
			lvuNotes.Items.Clear();
		}

		public void AddNote(string item, string text)
		{
			// Rows with empty text are skipped, so, for example, a blank Driver or Comment adds no
			// row.
			if (text.Length > 0)
			{
				// The two trailing spaces leave a gap after the item once the column is sized to
				// its content.
				ListViewItem note = new ListViewItem(item + "  ");
				note.SubItems.Add(text);
				lvuNotes.Items.Add(note);
			}
		}

		public void AutoFit()
		{
			foreach (ColumnHeader column in lvuNotes.Columns)
			{
				column.Width = -2;
			}
		}

		public string Title
		{
			get
			{
				return cboNotes.Text;
			}
			set
			{
				cboNotes.Text = value;
			}
		}
		
		public void DisplayCircuitDetails(string circuit)
		{
			//
			// Keep track in case the user changes settings.
			//
			lvuNotes.Tag = NotesCategory.Circuit;
			// The circuit is stored here, but neither refresh method rebuilds the Circuit
			// category.
			m_circuit = circuit;
			//
			// Find all the session files for this circuit.
			//
			string mydocs = ProgramSettings.DataPath;
			// The circuit name is appended directly to DataPath, with no separator added here.
			DirectoryInfo path = new DirectoryInfo(mydocs + circuit);
			// Only files ending in SessionFile.Extension count as sessions, and their last write
			// times serve as the session dates.
			FileInfo[] files = path.GetFiles("*" + SessionFile.Extension);
			//
			// Determine the first and last session for this circuit.
			//
			DateTime firstSession = DateTime.MaxValue;
			DateTime lastSession = DateTime.MinValue;
			foreach (FileInfo file in files)
			{
				DateTime session = file.LastWriteTime;
				if (session < firstSession)
				{
					firstSession = session;
				}
				if (session > lastSession)
				{
					lastSession = session;
				}
			}
			//
			// Update notes.
			//
			Title = circuit;
			lvuNotes.BeginUpdate();
			ClearNotes();
			string name = "Sessions";
			AddNote(name, files.Length.ToString());
			// With no files the extremes are never replaced, so only the "Sessions" row with 0 is
			// shown.
			if (files.Length > 0)
			{
				AddNote("First session", firstSession.ToString("dd MMMM yyyy"));
				AddNote("Last session", lastSession.ToString("dd MMMM yyyy"));
			}
			AutoFit();
			lvuNotes.EndUpdate();
		}
		
		public void DisplaySessionDetails(string circuit, string session)
		{
			//
			// Keep track in case the user changes settings.
			//
			lvuNotes.Tag = NotesCategory.Session;
			m_circuit = circuit;
			m_session = session;
			//
			// Read the session.
			//
			SessionFile sessionFile = new SessionFile(session);
			sessionFile.Read();
			//
			// Get the date of the session.
			//
			FileInfo file = new FileInfo(session);
			DateTime fileDate = file.LastWriteTime;
			//
			// Find the number of laps in session.
			//
			int lapCount = 0;
			LapInfo[] lapInfo = sessionFile.GetLapDetails();
			// Laps whose time reports IsInLap are left out of the count.
			foreach (LapInfo lap in lapInfo)
				if (lap.Time.IsInLap == false)
					++lapCount;
			//
			// Read session details.
			//
			SessionDetails details = new SessionDetails(circuit, sessionFile.Name);
			// The constructed details supply only the circuit and session name for the read, and
			// the read's result replaces them.
			details = SessionDetailsFile.Read(details.Circuit, details.Session);
			//
			// Update notes.
			//
			Title = "Session " + sessionFile.Name;
			lvuNotes.BeginUpdate();
			ClearNotes();
			AddNote("Session date", fileDate.ToString("dddd, dd MMMM yyyy"));
			// "t" is the current culture's short time pattern, which shows the file's last write
			// time.
			AddNote("Session time", fileDate.ToString("t"));
			AddNote("Laps", lapCount.ToString());
			AddNote("Best lap time", sessionFile.ParameterFrame.BestLapTime.ToString());
			// Odometer and tell-tale rows appear only for the steering wheel system.
			if (ProgramSettings.IsSystemSteeringWheel)
			{
				AddNote("Odometer", sessionFile.ParameterFrame.Odometer + " miles");
				AddNote("RPM tell-tale", sessionFile.ParameterFrame.RPMTellTale.ToString());
			}
			AddNote("Driver", details.Driver);
			AddNote("Weather", details.Weather);
			AddNote("Track", details.Track);
			AddNote("Comment", details.Comment);
			//
			// Offset is strange, don't display zeros.
			//
			if (details.Offset != 0)
			{
				AddNote("Beacon offset", details.Offset + " m");
			}
			AutoFit();
			lvuNotes.EndUpdate();
		}

		public void DisplayLapDetails(string session, LapInfo lap)
		{
			//
			// Keep track in case the user changes settings.
			//
			lvuNotes.Tag = NotesCategory.Lap;
			m_session = session;
			m_lap = lap;
			//
			// Read the session and lap data.
			//
			SessionFile sessionFile = new SessionFile(session);
			sessionFile.Read();
			Title = "Session " + sessionFile.Name + ", " + lap.ToString();
			// lap.FileIndex selects the lap-end frame whose per-lap extremes are listed below.
			LapEndFrame lapFrame = sessionFile.GetLapEndFrame(lap.FileIndex);
			//
			// Update notes.
			//
			lvuNotes.BeginUpdate();
			ClearNotes();
			// The gap is this lap's time minus the session's best lap time, found with LapTime
			// subtraction.
			LapTime gap = lap.Time - sessionFile.ParameterFrame.BestLapTime;
			AddNote("Gap to fastest lap", gap.ToString());
			if (ProgramSettings.IsSystemSteeringWheel)
			{
				// Row labels use the channel names held by the input classes, so renamed channels
				// show their new names after a refresh.
				AddNote("Maximum " + EngineSpeedInput.Name, lapFrame.RPMTellTale.ToString());
				AddNote("Minimum " + BatteryVoltageInput.Name, lapFrame.BatteryVoltage.ToString());
				AddNote("Minimum " + FuelLevelInput.Name, lapFrame.FuelLevel.ToString());
				AddNote("Maximum " + OilTemperatureInput.Name, lapFrame.OilTemperature.ToString());
				AddNote("Maximum " + WaterTemperatureInput.Name, lapFrame.WaterTemperature.ToString());
				AddNote("Minimum " + OilPressureInput.Name, lapFrame.OilPressure.ToString());
				AddNote("Minimum " + UserChannel1Input.Name, lapFrame.MinUser1.ToString());
				AddNote("Maximum " + UserChannel1Input.Name, lapFrame.MaxUser1.ToString());
			}
			AutoFit();
			lvuNotes.EndUpdate();
		}

		public void SettingsChanged()
		{
			//
			// Keep the notes up to date.
			//
			if ((NotesCategory)lvuNotes.Tag == NotesCategory.Lap)
			{
				DisplayLapDetails(m_session, m_lap);
			}
		}
		
		public void SessionDetailsChanged()
		{
			//
			// Keep the notes up to date.
			//
			if ((NotesCategory)lvuNotes.Tag == NotesCategory.Session)
			{
				DisplaySessionDetails(m_circuit, m_session);
			}
		}
		
		private void tabNotes_OnGotFocus(object sender, EventArgs e)
		{
			// When the list itself gets focus, this runs again and only refocuses the list.
			pnlNotes.BackColor = SystemColors.ActiveCaption;
			lvuNotes.Focus();
		}

		private void tabNotes_OnLostFocus(object sender, EventArgs e)
		{
			pnlNotes.BackColor = SystemColors.ControlDark;
		}
		
		private void tabNotes_OnMouseDown(object sender, MouseEventArgs mea)
		{
			// Focusing the page raises GotFocus, which passes focus on to the list.
			Focus();
		}

		private ListView lvuNotes;
		private Panel pnlNotes;
		private ComboBox cboNotes;
		private ResourceManager ResMgr;
		/// <summary>
		/// These hold the arguments of the last display, which the refresh methods reuse.
		/// </summary>
		private	string m_circuit = "";
		private	string m_session = "";
		private	LapInfo m_lap = null;
		
		/// <summary>
		/// Values stored in lvuNotes.Tag to record what the list currently shows.
		/// </summary>
		private enum NotesCategory
		{
			Nothing	= 0,
			Circuit	= 1,
			Session	= 2,
			Lap		= 3
		}
		
		//
		// Singleton reference.
		//
		private static NotesTabPage m_instance = null;
	}
#endregion
}
