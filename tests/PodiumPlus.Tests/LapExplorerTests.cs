// The main form's own jobs (JOBS.md 1, 4-9, 22, 23): start, the lap explorer's tree, context menu and
// toolbar, the Notes page, Edit > Session details / Beacon position, File > Save layout on exit, Help.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static SelriNia.Podium.Tests.TestHost;

namespace SelriNia.Podium.Tests
{
	public class LapExplorerTests : IDisposable
	{
		/// <summary>
		/// Flags for reaching the forms' private instance fields and protected methods by
		/// reflection, which the helpers below use to act as the user would.
		/// </summary>
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own data folder from
		/// NewDataPath and starts without files left by other tests.
		/// </summary>
		readonly string m_data = NewDataPath();
		PodiumPlus m_form;

		// Circuit "Oulton" with session "s1": lap 1 in 65.43 s, lap 2 (fastest) in 63.21 s.
		public LapExplorerTests()
		{
			// A known data logger keeps the system-type dialog from appearing at start;
			// FirstStartAsksTheSystemTypeThenShowsTheMainWindow sets it back to None to make that
			// dialog appear.
			ProgramSettings.DataLogger = ProgramSettings.SystemType.LapTimer;
			// Off by default so closing the form in Dispose writes no layout;
			// SaveLayoutOnExitWritesTheLayoutThatTheNextStartReads switches it on through the File
			// menu and checks that it did.
			ProgramSettings.SaveLayoutOnExit = false;
			// The times are in hundredths of a second, so 6543 is 1:05.43 and 6321 is 1:03.21, as
			// the status bar checks below expect; a last argument of 2 instead of 40 makes
			// ALapWithTooFewSamplesIsNotOpened refuse the lap.
			WriteSession(m_data + "Oulton/s1.pdm", new[] { 6543, 6321 }, 40);
		}

		public void Dispose()
		{
			// Only tests that called Start have a form to close; Start keeps the last form it
			// made, so after a second Start only that one is closed here.
			if (m_form != null) m_form.Close();
		}

		// Starts the main form as Main does and lets its start-up timer fill the tree.
		PodiumPlus Start(Action beforeShow = null)
		{
			m_form = new PodiumPlus();
			// Runs after construction and before Show, so a handler can be attached before the
			// start-up timer fills and selects the tree.
			if (beforeShow != null) beforeShow();
			m_form.Show();
			// About 200 ms of pumped messages and sleeps gives the start-up timer time to fire; a
			// timer slower than that would leave the tree unfilled and the tests would fail on
			// missing nodes.
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			return m_form;
		}

		static TreeView Tree
		{
			// The tree is a private field of the tab page, reached through the page's single
			// instance.
			get { return (TreeView)typeof(LapExplorerTabPage).GetField("treLapExplorer", Private).GetValue(LapExplorerTabPage.Instance()); }
		}

		// Clicks the node found by the starts of its texts below the root, expanding on the way.
		static TreeNode Select(params string[] path)
		{
			Tree.Focus();
			// With no arguments the loop is skipped and the root node itself is selected, which
			// several tests use to act on the root.
			TreeNode node = Tree.Nodes[0];
			foreach (string text in path)
			{
				node.Expand();
				// StartsWith lets a lap be found as "Run 1 Lap 02" even though its node text goes
				// on; First throws when nothing matches, failing the test.
				node = node.Nodes.Cast<TreeNode>().First(n => n.Text.StartsWith(text));
			}
			// Setting SelectedNode raises the tree's selection events, which is what updates the
			// Notes page checked in SelectingANodeShowsItsNotes.
			Tree.SelectedNode = node;
			return node;
		}

		// Opens the tree's context menu on the selected node and clicks the item.
		static void ContextClick(string key)
		{
			ContextMenu menu = Tree.ContextMenu;
			// Raising the popup lets the menu adjust its items for the selected node as a real
			// right-click would, before one is looked up by its localized text.
			typeof(ContextMenu).GetMethod("OnPopup", Private).Invoke(menu, new object[] { EventArgs.Empty });
			menu.MenuItems.Cast<MenuItem>().First(item => item.Text == Text(key)).PerformClick();
		}

		// Clicks the lap explorer's toolbar button: 1 set reference, 2 clear reference, 3 refresh.
		static void ToolClick(int image)
		{
			ToolBar bar = (ToolBar)typeof(LapExplorerTabPage).GetField("tooLapExplorer", Private).GetValue(LapExplorerTabPage.Instance());
			// Only push buttons are matched, so separators or other styles that share an image
			// index are skipped.
			ToolBarButton button = bar.Buttons.Cast<ToolBarButton>().First(b => b.ImageIndex == image && b.Style == ToolBarButtonStyle.PushButton);
			// ToolBar has no PerformClick, so the protected click handler is called with the
			// button wrapped in its event arguments.
			typeof(ToolBar).GetMethod("OnButtonClick", Private).Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(button) });
		}

		// Renames the selected node as the user does: Rename from the context menu, type, Enter.
		static void Rename(string name)
		{
			ContextClick("mnuRename");
			// The label-edit box is a child control of the tree and is only visible while an edit
			// is under way.
			TextBox box = Tree.Controls.OfType<TextBox>().First(b => b.Visible);
			box.Text = name;
			// Passing false commits the typed name rather than cancelling, so the tree's rename
			// handling runs.
			Tree.SelectedNode.EndEdit(false);
		}

		// Answers a message box with its button of that text ("Yes", "No"); others are closed.
		static Func<Form, bool> Answer(string button)
		{
			return delegate(Form form)
			{
				// Ampersands are mnemonic markers, removed so "&Yes" matches "Yes".
				Button choice = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == button);
				if (choice == null) return false;
				// The message text is recorded before the click so tests can assert on what the
				// box said.
				Messages.Add("MessageBoxForm: " + form.GetType().GetField("msgbox_text", Private).GetValue(form));
				choice.PerformClick();
				return true;
			};
		}

		// Drags the session node onto the circuit node and drops it there, answering the question.
		static void Drop(TreeNode session, string circuit, string answer)
		{
			// Bounds are client coordinates while drag events carry screen coordinates, hence
			// PointToScreen.
			System.Drawing.Point target = Tree.PointToScreen(Select(circuit).Bounds.Location);
			// The point sits 2 pixels inside the circuit node so a hit test at it lands on that
			// node.
			DragEventArgs drop = new DragEventArgs(new DataObject(session), 0, target.X + 2, target.Y + 2, DragDropEffects.Move, DragDropEffects.Move);
			// The drop handler is called directly inside Drive so the confirmation box it opens is
			// answered with the given button.
			Drive(delegate { typeof(LapExplorerTabPage).GetMethod("treLapExplorer_OnDragDrop", Private).Invoke(LapExplorerTabPage.Instance(), new object[] { Tree, drop }); }, Answer(answer));
		}

		static string Note(string name)
		{
			ListView notes = (ListView)typeof(NotesTabPage).GetField("lvuNotes", Private).GetValue(NotesTabPage.Instance());
			// Note labels are shown with two trailing spaces; a missing label gives null rather
			// than an exception.
			ListViewItem item = notes.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == name + "  ");
			return item == null ? null : item.SubItems[1].Text;
		}

		string Status(int panel)
		{
			// Panel 1 shows the reference lap and panel 2 the current lap, as the assertions below
			// rely on.
			return m_form.Controls.OfType<PodiumStatusBar>().First().Panels[panel].Text;
		}

		[Fact]
		public void FirstStartAsksTheSystemTypeThenShowsTheMainWindow()
		{
			ProgramSettings.DataLogger = ProgramSettings.SystemType.None;
			Drive(delegate { Start(); }, delegate(Form form)
			{
				// Any form other than the dialog counts as handled only when it is the main form
				// itself, which Start shows while Drive is running.
				if (!(form is SelectDataLoggerDialog)) return form is PodiumPlus;
				((RadioButton)Find(form, "rdoSteeringWheel")).Checked = true;
				Click(form, "btnOK");
				return true;
			});
			Assert.Empty(Messages);
			Assert.True(ProgramSettings.IsSystemSteeringWheel);
			Assert.NotNull(m_form.Menu);
			Assert.Single(m_form.Controls.OfType<PodiumToolBar>());
			Assert.Equal(Text("stsNoCurrentLap"), Status(2));
			foreach (TabPage page in new TabPage[] { LapExplorerTabPage.Instance(), CursorValuesTabPage.Instance(), NotesTabPage.Instance(), CircuitMapTabPage.Instance() })
			{
				Assert.Same(m_form, page.FindForm());
			}
			// One circuit because only the session folder written in the constructor exists.
			Assert.Equal(Text("tabLapExplorer") + " (1 circuit)", Tree.Nodes[0].Text);
		}

		[Fact]
		public void ImportFromTheTreeCopiesTheSessionWithItsDetails()
		{
			string folder = NewFolder();
			WriteSession(folder + "race.pdm", new[] { 6100 }, 20);
			File.WriteAllText(folder + "race.xml", "<session><circuit>Brands</circuit><driver>Bob</driver></session>");
			Start();
			Select();
			Drive(delegate { ContextClick("mnuImport"); }, delegate(Form form)
			{
				// Import first opens a file dialog, answered with the session file; the import
				// dialog that follows is filled in from the side file's circuit.
				if (!(form is ImportSessionDialog)) return AnswerFileDialog(form, folder + "race.pdm");
				Assert.Equal("Brands", Find(form, "cboCircuit").Text);
				Click(form, "btnSave");
				return true;
			});
			Assert.Empty(Messages);
			// The session is copied into the data folder under the circuit named in the side file.
			Assert.True(File.Exists(m_data + "Brands/race.pdm"));
			Assert.Equal("Bob", SessionDetailsFile.Read("Brands", "race").Driver);
			Assert.Equal("race", Tree.SelectedNode.Text);
		}

		[Fact]
		public void ExportFromTheTreeWritesTheSessionAndItsDetails()
		{
			SessionDetails details = SessionDetailsFile.Read("Oulton", "s1");
			details.Driver = "Ann";
			SessionDetailsFile.Write(details);
			string folder = NewFolder();
			Start();
			Select("Oulton", "s1");
			Drive(delegate { ContextClick("mnuExport"); }, delegate(Form form) { return AnswerFileDialog(form, folder + "race1.pdm"); });
			Assert.Empty(Messages);
			// The exported session must be byte for byte the same as the stored one, with its
			// details written next to it under the export name.
			Assert.Equal(File.ReadAllBytes(m_data + "Oulton/s1.pdm"), File.ReadAllBytes(folder + "race1.pdm"));
			SessionDetails exported = SessionDetailsFile.Import(folder + "race1.xml");
			Assert.Equal("Oulton", exported.Circuit);
			Assert.Equal("Ann", exported.Driver);
		}

		[Fact]
		public void NewCircuitThenRefreshFromTheRoot()
		{
			Start();
			Select();
			Drive(delegate { ContextClick("mnuNewCircuit"); }, delegate(Form form)
			{
				if (!(form is NewCircuitDialog)) return false;
				Find(form, "cboCircuit").Text = "Brands";
				Click(form, "btnOK");
				return true;
			});
			Assert.True(Directory.Exists(m_data + "Brands"));
			Assert.Equal("Brands", Tree.SelectedNode.Text);
			Directory.CreateDirectory(m_data + "Snetterton");
			Select();
			ToolClick(3);
			// Three circuits: the original one, the one created by the dialog, and the folder made
			// on disk that only the refresh picks up.
			Assert.Equal(Text("tabLapExplorer") + " (3 circuits)", Tree.Nodes[0].Text);
		}

		[Fact]
		public void RenamingTheCircuitAndSessionOfTheOpenLapsMovesThemAlong()
		{
			Start();
			// Lap 2 becomes the current lap and lap 1 the reference lap in the same session, so
			// both stored paths must follow each rename.
			Select("Oulton", "s1", "Run 1 Lap 02");
			ContextClick("mnuCurrentLap");
			Select("Oulton", "s1", "Run 1 Lap 01");
			ContextClick("mnuReferenceLap");

			Select("Oulton");
			Rename("Oulton Park");
			Assert.True(File.Exists(m_data + "Oulton Park/s1.pdm"));
			Assert.Equal(m_data + "Oulton Park/s1.pdm", m_form.CurrentLap.Session);
			Assert.Equal(m_data + "Oulton Park/s1.pdm", m_form.ReferenceLap.Session);

			Select("Oulton Park", "s1");
			Rename("race1");
			Assert.True(File.Exists(m_data + "Oulton Park/race1.pdm"));
			Assert.Equal(m_data + "Oulton Park/race1.pdm", m_form.CurrentLap.Session);
			Assert.Equal(m_data + "Oulton Park/race1.pdm", m_form.ReferenceLap.Session);
			Assert.StartsWith(Text("stsCurrentLap") + "race1 Run 1 Lap 02", Status(2));
		}

		[Fact]
		public void RenamingACircuitKeepsTheOpenSessionNamedAfterIt()
		{
			// A session sharing the circuit's name checks that a circuit rename changes only the
			// folder part of the path, not the file name.
			WriteSession(m_data + "Oulton/Oulton.pdm", new[] { 6000 }, 20);
			Start();
			Select("Oulton", "Oulton", "Run 1 Lap 01");
			ContextClick("mnuCurrentLap");
			Select("Oulton");
			Rename("Oulton Park");
			Assert.Equal(m_data + "Oulton Park/Oulton.pdm", m_form.CurrentLap.Session);
		}

		[Fact]
		public void DeletingTheSessionAndCircuitOfTheOpenLapClosesIt()
		{
			// A second session keeps the circuit non-empty after s1 is deleted, so the circuit's
			// own delete confirmation (Messages[1]) names the session it still contains.
			WriteSession(m_data + "Oulton/s2.pdm", new[] { 6000 }, 20);
			Start();
			Select("Oulton", "s1", "Run 1 Lap 01");
			ContextClick("mnuCurrentLap");
			Select("Oulton", "s1");
			Drive(delegate { ContextClick("mnuDelete"); }, Answer("Yes"));
			Assert.False(File.Exists(m_data + "Oulton/s1.pdm"));
			Assert.Null(m_form.CurrentLap);

			Select("Oulton");
			Drive(delegate { ContextClick("mnuDelete"); }, Answer("Yes"));
			Assert.False(Directory.Exists(m_data + "Oulton"));
			Assert.Equal(Text("tabLapExplorer") + " (0 circuits)", Tree.Nodes[0].Text);
			Assert.Contains("and the session it contains", Messages[1]);
		}

		[Fact]
		public void DeletingTheOpenLapsSessionWithSplitSpeedAndSummaryReportsAndATimeDifferenceGraphShown()
		{
			// Writing the details creates the side file, so the test can check that deleting the
			// session also removes it.
			SessionDetailsFile.Write(SessionDetailsFile.Read("Oulton", "s1"));
			Start();
			Select("Oulton", "s1", "Run 1 Lap 01");
			ContextClick("mnuCurrentLap");
			// The same lap is opened as both current and reference lap, so the deletion must close
			// both while reports and a graph that use them are shown.
			ContextClick("mnuReferenceLap");
			ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.TimeDifference);
			foreach (ReportTabPage.ReportStyles style in new[] { ReportTabPage.ReportStyles.Split, ReportTabPage.ReportStyles.Speed, ReportTabPage.ReportStyles.Summary })
				ReportTabControl.Instance().AddReport(style);
			Select("Oulton", "s1");
			Drive(delegate { ContextClick("mnuDelete"); }, Answer("Yes"));
			// Only the delete confirmation appears; any error box raised by the open reports or
			// graph would add a second message.
			Assert.Single(Messages);
			Assert.False(File.Exists(m_data + "Oulton/s1.xml"));
			Assert.Null(m_form.CurrentLap);
			Assert.Null(m_form.ReferenceLap);
		}

		[Fact]
		public void DroppingASessionOnAnotherCircuitMovesItWithTheOpenLap()
		{
			Directory.CreateDirectory(m_data + "Snetterton");
			Start();
			TreeNode lap = Select("Oulton", "s1", "Run 1 Lap 01");
			ContextClick("mnuCurrentLap");
			// The lap node's parent is its session node, which is what gets dragged.
			Drop(lap.Parent, "Snetterton", "Yes");
			Assert.True(File.Exists(m_data + "Snetterton/s1.pdm"));
			Assert.Equal(m_data + "Snetterton/s1.pdm", m_form.CurrentLap.Session);
			Assert.Equal("Snetterton", m_form.CurrentLap.Circuit);
		}

		[Fact]
		public void SelectingANodeShowsItsNotes()
		{
			SessionDetails details = SessionDetailsFile.Read("Oulton", "s1");
			details.Driver = "Ann";
			SessionDetailsFile.Write(details);
			Start();
			Select("Oulton");
			Assert.Equal("Oulton", NotesTabPage.Instance().Title);
			Assert.Equal("1", Note("Sessions"));
			Select("Oulton", "s1");
			Assert.Equal("Session s1", NotesTabPage.Instance().Title);
			Assert.Equal("2", Note("Laps"));
			Assert.Equal("Ann", Note("Driver"));
			Select("Oulton", "s1", "Run 1 Lap 01");
			Assert.Equal("Session s1, Run 1 Lap 01", NotesTabPage.Instance().Title);
			// The gap is 65.43 s minus the fastest 63.21 s, that is 2.22 s, shown as 0:02.22.
			Assert.Equal("0:02.22", Note("Gap to fastest lap"));
		}

		[Fact]
		public void OpenALapThenSetAndClearTheReferenceLap()
		{
			Start();
			Select("Oulton", "s1", "Run 1 Lap 02");
			ContextClick("mnuCurrentLap");
			// The status bar shows the session, the lap and its time, 6321 hundredths shown as
			// 1:03.21.
			Assert.Equal(Text("stsCurrentLap") + "s1 Run 1 Lap 02  1:03.21", Status(2));
			Assert.NotNull(ChartTabControl.Instance().Graphs);
			Select("Oulton", "s1", "Run 1 Lap 01");
			ContextClick("mnuReferenceLap");
			Assert.Equal(Text("stsReferenceLap") + "s1 Run 1 Lap 01  1:05.43", Status(1));
			// Image 2 is the clear-reference button.
			ToolClick(2);
			Assert.Null(m_form.ReferenceLap);
			Assert.Equal(Text("stsNoReferenceLap"), Status(1));
		}

		[Fact]
		public void EditMenuEditsTheSessionDetailsAndBeaconPosition()
		{
			Start();
			Select("Oulton", "s1");
			// Edit menu, third item: the session details dialog for the selected session.
			Drive(delegate { MenuClick(1, 2); }, delegate(Form form)
			{
				if (!(form is EditSessionDetailsDialog)) return false;
				Find(form, "txtDriver").Text = "Ann";
				Find(form, "cboWeather").Text = "Rain";
				Click(form, "btnSave");
				return true;
			});
			Assert.Equal("Ann", Note("Driver"));
			Assert.Equal("Rain", Note("Weather"));
			// Edit menu, first item: the beacon position dialog.
			Drive(delegate { MenuClick(1, 0); }, delegate(Form form)
			{
				if (!(form is EditBeaconPositionDialog)) return false;
				((RadioButton)Find(form, "rdoDirection1")).Checked = true;
				((NumericUpDown)Find(form, "numOffset")).Value = 12;
				Click(form, "btnSave");
				return true;
			});
			Assert.Empty(Messages);
			// Choosing direction 1 with an offset of 12 shows the offset as -12 m.
			Assert.Equal("-12 m", Note("Beacon offset"));
			Assert.Equal("Ann", SessionDetailsFile.Read("Oulton", "s1").Driver);
		}

		[Fact]
		public void SaveLayoutOnExitWritesTheLayoutThatTheNextStartReads()
		{
			Start();
			// File menu item 10 switches layout saving on and item 12 exits, which writes the
			// layout file as the form closes.
			MenuClick(0, 10);
			Assert.True(ProgramSettings.SaveLayoutOnExit);
			Select("Oulton", "s1", "Run 1 Lap 02");
			ContextClick("mnuCurrentLap");
			Select("Oulton", "s1", "Run 1 Lap 01");
			ContextClick("mnuReferenceLap");
			MenuClick(0, 12);
			Application.DoEvents();
			Assert.False(m_form.Visible);
			Assert.True(File.Exists(m_data + "layout.xml"));

			bool loading = false;
			// The handler is attached before Show and records whether the layout-loading dialog is
			// open during any selection while the saved layout is restored.
			Start(delegate { Tree.AfterSelect += delegate { loading |= Application.OpenForms.OfType<LoadingScreenLayoutDialog>().Any(); }; });
			Assert.True(loading);
			// File indexes count from zero, so 1 is lap 2 (the current lap saved above) and 0 is
			// lap 1.
			Assert.Equal(1, m_form.CurrentLap.Lap.FileIndex);
			Assert.Equal(0, m_form.ReferenceLap.Lap.FileIndex);
			Assert.NotNull(ChartTabControl.Instance().Graphs);
		}

		[Fact]
		public void FileMenuHidesSystemTypeBehindTheLicence()
		{
			Start();
			MenuItem file = m_form.Menu.MenuItems[0];
			// The File menu's items are settled by its popup, so it is raised before looking for
			// the system-type item.
			typeof(MenuItem).GetMethod("OnPopup", Private).Invoke(file, new object[] { EventArgs.Empty });
			Assert.DoesNotContain(file.MenuItems.Cast<MenuItem>(), item => item.Text == Text("mnuFileSystemType"));
		}

		[Fact]
		public void HelpShowsAboutAndHandsTheHelpFileToTheViewer()
		{
			Start();
			// Sixth menu, third item: the about dialog, whose title is recorded as the only
			// message.
			Drive(delegate { MenuClick(5, 2); });
			Assert.Equal(new[] { "HelpAboutDialog: " + Text("frmHelpAbout") }, Messages);
			string cwd = Directory.GetCurrentDirectory();
			// Moving the current directory checks that the help file is still looked for under the
			// directory current before the move.
			Directory.SetCurrentDirectory(m_data);	// as a file dialog leaves it
			try
			{
				Drive(delegate { MenuClick(5, 0); });
			}
			finally
			{
				Directory.SetCurrentDirectory(cwd);
			}
			Assert.Contains(Path.Combine(cwd, "PodiumPlusRCA40.chm"), Messages[1]);
		}

		[Fact]
		public void DroppingOnACircuitWithThatSessionNameMovesNothing()
		{
			WriteSession(m_data + "Snetterton/s1.pdm", new[] { 6000 }, 20);
			Start();
			Drop(Select("Oulton", "s1"), "Snetterton", "Yes");
			// Messages[0] is the move confirmation; the second message reports the name clash in
			// the target circuit.
			Assert.Equal("MessageBoxForm: " + string.Format(Text("errSessionNotUnique"), "Snetterton", "s1"), Messages[1]);
			Assert.True(File.Exists(m_data + "Oulton/s1.pdm"));
		}

		[Fact]
		public void RenameRefusesAnIllegalOrTakenCircuitName()
		{
			Directory.CreateDirectory(m_data + "Snetterton");
			Start();
			Select("Oulton");
			// No answerer is passed, so Drive handles each error box; the first name fails on its
			// slash, the second because that circuit folder already exists.
			Drive(delegate { Rename("Oulton/GP"); Rename("Snetterton"); });
			// The bad-name message lists the characters that a circuit name may not contain.
			Assert.Equal(new[] { "MessageBoxForm: " + Text("errBadCircuitName") + @"\/:*?""<>|", "MessageBoxForm: " + string.Format(Text("errDuplicateCircuit"), "Snetterton") }, Messages);
			Assert.True(File.Exists(m_data + "Oulton/s1.pdm"));
		}

		[Fact]
		public void ALapWithTooFewSamplesIsNotOpened()
		{
			WriteSession(m_data + "Oulton/short.pdm", new[] { 5000 }, 2);
			Start();
			Select("Oulton", "short", "Run 1 Lap 01");
			Drive(delegate { ContextClick("mnuCurrentLap"); });
			Assert.Equal(new[] { "MessageBoxForm: " + Text("errNoDataForLap") }, Messages);
			Assert.Null(m_form.CurrentLap);
		}

		static string NewFolder()
		{
			// A unique temporary folder ending in a slash, so callers can append file names
			// directly.
			string folder = Path.Combine(Path.GetTempPath(), "podium-files-" + Guid.NewGuid().ToString("N")) + "/";
			Directory.CreateDirectory(folder);
			return folder;
		}
	}
}
