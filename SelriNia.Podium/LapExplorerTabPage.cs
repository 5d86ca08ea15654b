using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using SelriNia.Circuit.Mapping;
using SelriNia.Common;

namespace SelriNia.Podium
{
	/// <summary>
	/// Management of lap selection via an expandable tree view.
	/// </summary>
	public class LapExplorerTabPage : TabPage
	{
		/// <summary>
		/// Values double as toolbar image indices and button identities. The order must match the
		/// toolbar bitmap strip and the btnLapExplorerN resource strings.
		/// </summary>
		private enum LapExplorerButton
		{
			Download = 0,		// From RCA-40
			SetReference,		// Set current lap highlighted as reference lap
			ClearReference,		// Free up any reference lap
			Refresh,			// Update list of circuits, sessions and laps
			Notes,				// Open notes tab
			Last
		}

		/// <summary>
		/// Values match the node icon strip indices and the depth computed by GetNodeLevel.
		/// </summary>
		private enum LapExplorerLevel
		{
			Root = 0,
			Circuit,
			Session,
			Lap
		}

		/// <summary>
		/// The pixel band at the top or bottom edge of the tree where a drag auto-scrolls. It is
		/// also used as the start-up refresh delay in milliseconds.
		/// </summary>
		private const int SCROLL_REGION = 10;
		/// <summary>
		/// A lap needs more than this many samples, i.e. at least 4, before it can be opened.
		/// </summary>
		private const int MIN_SAMPLE_COUNT = 3;
		private static LapExplorerTabPage m_instance = null;
		private Panel pnlLapExplorer;
		private Label lblLapExplorer;
		private TreeView treLapExplorer;
		private ToolBar tooLapExplorer;
		private ContextMenu mnuLapExplorer;
		private Timer tmrScroll;

		private LapSpecification m_lap;
		private TreeNode m_activenode = null;
		private TreeNode m_dropnode;
		private int m_direction;
		/// <summary>
		/// Characters not allowed in file or directory names. Circuits and sessions are stored as
		/// directories and files, so renames reject these.
		/// </summary>
		private string m_illegal = @"\/:*?""<>|";
		private ResourceManager ResMgr;

		public LapExplorerTabPage()
		{
			// Instance() returns the most recently constructed page.
			m_instance = this;

			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);

			this.Text = ResMgr.GetString("tabLapExplorer");

			// treLapExplorer
			this.treLapExplorer = new TreeView();
			this.treLapExplorer.Parent = this;
			this.treLapExplorer.Dock = DockStyle.Fill;
			// Sorted keeps circuits, sessions and laps in label order regardless of insertion
			// order.
			this.treLapExplorer.Sorted = true;
			this.treLapExplorer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.treLapExplorer.AllowDrop = true;

			// Set up an imagelist for the nodes:
			Bitmap bmpLapExplorerNodeIcons = new Bitmap(this.GetType(), "lapexplorernodeicons.bmp");
			ImageList imlLapExplorerNodeIcons = new ImageList();
			imlLapExplorerNodeIcons.Images.AddStrip(bmpLapExplorerNodeIcons);
			imlLapExplorerNodeIcons.TransparentColor = Color.Magenta;
			this.treLapExplorer.ImageList = imlLapExplorerNodeIcons;

			this.treLapExplorer.AfterSelect += new TreeViewEventHandler(treLapExplorer_OnAfterSelect);
			this.treLapExplorer.BeforeExpand += new TreeViewCancelEventHandler(treLapExplorer_OnBeforeExpand);
			this.treLapExplorer.DoubleClick += new EventHandler(treLapExplorer_OnDoubleClick);
			this.treLapExplorer.KeyDown += new KeyEventHandler(treLapExplorer_OnKeyDown);
			this.treLapExplorer.MouseDown += new MouseEventHandler(treLapExplorer_OnMouseDown);
			this.treLapExplorer.MouseUp += new MouseEventHandler(treLapExplorer_OnMouseUp);
			this.treLapExplorer.AfterLabelEdit += new NodeLabelEditEventHandler(treLapExplorer_OnAfterLabelEdit);
			this.treLapExplorer.ItemDrag += new ItemDragEventHandler(treLapExplorer_OnItemDrag);
			this.treLapExplorer.DragOver += new DragEventHandler(treLapExplorer_OnDragOver);
			this.treLapExplorer.DragLeave += new EventHandler(treLapExplorer_OnDragLeave);
			this.treLapExplorer.QueryContinueDrag += new QueryContinueDragEventHandler(treLapExplorer_OnQueryContinueDrag);
			this.treLapExplorer.DragDrop += new DragEventHandler(treLapExplorer_OnDragDrop);

			this.tmrScroll = new Timer();
			this.tmrScroll.Enabled = false;
			this.tmrScroll.Interval = 200;
			this.tmrScroll.Tick += new EventHandler(tmrScroll_OnTick);

			this.mnuLapExplorer = new ContextMenu();
			this.treLapExplorer.ContextMenu = this.mnuLapExplorer;
			this.mnuLapExplorer.Popup += new EventHandler(mnuLapExplorer_OnPopup);

			// tooLapExplorer
			Bitmap bmplapexplorertoolbar = new Bitmap(this.GetType(), "lapexplorertoolbar.bmp");
			ImageList imlLapExplorerToolBar = new ImageList();
			imlLapExplorerToolBar.Images.AddStrip(bmplapexplorertoolbar);
			imlLapExplorerToolBar.TransparentColor = Color.Magenta;
			this.tooLapExplorer = new ToolBar();
			this.tooLapExplorer.Parent = this;
			this.tooLapExplorer.Dock = DockStyle.Top;
			this.tooLapExplorer.ButtonClick += new ToolBarButtonClickEventHandler(tooLapExplorer_OnClick);
			this.tooLapExplorer.ImageList = imlLapExplorerToolBar;
			this.tooLapExplorer.ShowToolTips = true;
			this.tooLapExplorer.Appearance = ToolBarAppearance.Flat;
			int UsefulFrom = (int)LapExplorerButton.SetReference;
			int UsefulTo = (int)LapExplorerButton.ClearReference;
			// Each button except the last is followed by a separator. So the button for enum value
			// i sits at index i*2 and its separator at i*2+1. treLapExplorer_OnAfterSelect relies
			// on this layout.
			for (int i = 0; i < (int)LapExplorerButton.Last; i++)
			{
				ToolBarButton lapExplorerButton = new ToolBarButton();
				// ImageIndex doubles as the button's identity, read by tooLapExplorer_OnClick,
				// EnableButton and DisableButton. Separators are given no image index.
				lapExplorerButton.ImageIndex = i;
				lapExplorerButton.ToolTipText = ResMgr.GetString("btnLapExplorer" + i);
				this.tooLapExplorer.Buttons.Add(lapExplorerButton);
				// Hide buttons not currently useful:
				if ((i >= UsefulFrom) && (i <= UsefulTo))
				{
					// SetReference and ClearReference start hidden, along with their separators,
					// until a lap node is selected.
					lapExplorerButton.Visible = false;
				}
				if (i < (int)LapExplorerButton.Last - 1)
				{
					ToolBarButton blankButton = new ToolBarButton();
					blankButton.Style = ToolBarButtonStyle.Separator;
					this.tooLapExplorer.Buttons.Add(blankButton);
					// Hide buttons not currently useful:
					if ((i >= UsefulFrom) && (i <= UsefulTo))
					{
						blankButton.Visible = false;
					}
				}
			}

			// Add colour to TabPage header:
			this.pnlLapExplorer = new Panel();
			// Docking is laid out from the last-added control, so this header panel sits above the
			// toolbar and the fill-docked tree takes the remaining space.
			this.pnlLapExplorer.Parent = this;
			this.pnlLapExplorer.Dock = DockStyle.Top;
			this.pnlLapExplorer.Height = 20;
			this.pnlLapExplorer.BackColor = SystemColors.ControlDark;

			this.lblLapExplorer = new Label();
			this.lblLapExplorer.Parent = this.pnlLapExplorer;
			this.lblLapExplorer.Height = 20;
			this.lblLapExplorer.Dock = DockStyle.Fill;
			this.lblLapExplorer.TextAlign = ContentAlignment.MiddleLeft;
			this.lblLapExplorer.ForeColor = Color.White;
			this.lblLapExplorer.Text = ResMgr.GetString("tabLapExplorer");

			/*
			 * Windows stupidly doesn't reflect the focus properly.
			 * When focus is in the tree view, the selected node appears
			 * highlighted even when the tree view does not have focus.
			 * This is most noticeable in TabPages other than the Lap Explorer.
			 * To handle this, treat getting or losing focus at any level as
			 * if it were at the top-level.
			 */
			this.GotFocus += new EventHandler(tabLapExplorer_OnGotFocus);
			this.treLapExplorer.GotFocus += new EventHandler(tabLapExplorer_OnGotFocus);
			this.treLapExplorer.LostFocus += new EventHandler(tabLapExplorer_OnLostFocus);
			this.tooLapExplorer.MouseDown += new MouseEventHandler(tabLapExplorer_OnMouseDown);
			this.pnlLapExplorer.MouseDown += new MouseEventHandler(tabLapExplorer_OnMouseDown);
			this.lblLapExplorer.MouseDown += new MouseEventHandler(tabLapExplorer_OnMouseDown);

			// Give display time to settle before drawing:
			Timer tmrRefresh = new Timer();
			// One-shot delay: the tick handler disables the timer, so the tree is built once after
			// the page is created.
			tmrRefresh.Interval = SCROLL_REGION;
			tmrRefresh.Tick += new EventHandler(tmrRefresh_OnTick);
			tmrRefresh.Enabled = true;
		}

		/// <summary>
		/// Return the single Lap Explorer instance
		/// </summary>
		public static LapExplorerTabPage Instance()
		{
			return m_instance;
		}

		/// <summary>
		/// Return the currently selected lap specification
		/// </summary>
		public LapSpecification Lap
		{
			get
			{
				return m_lap;
			}
		}

		/// <summary>
		/// Set the current lap, important for updating shown ForeColour
		/// </summary>
		public LapSpecification CurrentLap
		{
			set
			{
				// The value is not stored. It only recolours nodes and enables SetReference when a
				// current lap exists.
				UpdateNodeForeColours();
				if (value != null)
				{
					EnableButton(LapExplorerButton.SetReference);
				}
				else
				{
					DisableButton(LapExplorerButton.SetReference);
				}
			}
		}

		/// <summary>
		/// Update the list of circuits, sessions and laps.
		/// </summary>
		public void RefreshTree()
		{
			this.treLapExplorer.BeginUpdate();
			this.treLapExplorer.Nodes.Clear();
			string dataPath = ProgramSettings.DataPath;
			if (Directory.Exists(dataPath))
			{
				DirectoryInfo di = new DirectoryInfo(dataPath);
				DirectoryInfo[] dic = di.GetDirectories();
				string rootLabel = ResMgr.GetString("tabLapExplorer");
				// Each subdirectory of the data path is one circuit. For example, 1 directory
				// gives "(1 circuit)" and 3 give "(3 circuits)".
				rootLabel += " (" + dic.Length;
				rootLabel += (dic.Length == 1) ? " circuit)" : " circuits)";
				TreeNode tnRoot = new TreeNode(rootLabel, (int)LapExplorerLevel.Root, (int)LapExplorerLevel.Root);
				this.treLapExplorer.Nodes.Add(tnRoot);

				TreeNode tnCircuit;
				foreach (DirectoryInfo d in dic)
				{
					tnCircuit = new TreeNode(d.Name, (int)LapExplorerLevel.Circuit, (int)LapExplorerLevel.Circuit);
					tnRoot.Nodes.Add(tnCircuit);
					// Only session nodes are added here; lap nodes are built later in
					// treLapExplorer_OnBeforeExpand.
					AddBranch(tnCircuit);
				}
				tnRoot.Expand();
			}
			this.treLapExplorer.EndUpdate();
			treLapExplorer.Select();
		}

		/// <summary>
		/// Selects a circuit node.
		/// </summary>
		/// <param name="circuit">The name of the circuit to select</param>
		public void SelectNode(string circuit)
		{
			SelectNode(circuit, null, null);
		}

		/// <summary>
		/// Selects a session node.
		/// </summary>
		/// <param name="circuit">The name of the circuit containing the session</param>
		/// <param name="session">The path and filename of the session to select</param>
		public void SelectNode(string circuit, string session)
		{
			SelectNode(circuit, session, null);
		}

		/// <summary>
		/// Selects a lap node.
		/// </summary>
		/// <param name="circuit">The name of the circuit containing the session</param>
		/// <param name="session">The path and filename of the session to select</param>
		/// <param name="lap">The LapInfo containing details of the lap to select</param>
		public void SelectNode(string circuit, string session, LapInfo lap)
		{
			this.treLapExplorer.BeginUpdate();
			// Needs the root node, which RefreshTree creates only when the data directory exists.
			// Falls back to the root when no circuit matches.
			m_activenode = this.treLapExplorer.Nodes[0];
			foreach (TreeNode tnCircuit in this.treLapExplorer.Nodes[0].Nodes)
			{
				if (circuit == tnCircuit.Text)
				{
					// m_lap is replaced only when a circuit matches, then narrowed to session and
					// lap as deeper nodes match.
					m_lap = new LapSpecification(circuit, "", null);
					m_activenode = tnCircuit;
					if (session != null)
					{
						foreach (TreeNode tnSession in tnCircuit.Nodes)
						{
							// The session may be given either as the full file path held in Tag or
							// as the label without extension.
							if ((session == (string)tnSession.Tag) ||
								(session == tnSession.Text))
							{
								m_lap.Session = (string)tnSession.Tag;
								m_activenode = tnSession;
								if (lap != null)
								{
									tnSession.Expand();
									foreach (TreeNode tnLaps in tnSession.Nodes)
									{
										// Laps are matched by their text form, because lap nodes
										// are rebuilt with new LapInfo objects every time the
										// circuit expands.
										if (lap.ToString() == ((LapInfo)tnLaps.Tag).ToString())
										{
											m_lap.Lap = lap;
											m_activenode = tnLaps;
										}
									}
								}
							}
						}
					}
				}
			}
			this.treLapExplorer.SelectedNode = m_activenode;
			// EnsureVisible is skipped when the node is first among its siblings, which includes
			// the root.
			if (m_activenode.Index != 0)
			{
				m_activenode.EnsureVisible();
			}
			this.treLapExplorer.EndUpdate();
		}

		/// <summary>
		/// Expands a circuit node.
		/// </summary>
		/// <param name="circuit">The name of the circuit containing the session</param>
		public void ExpandNode(string circuit)
		{
			ExpandNode(circuit, null);
		}

		/// <summary>
		/// Expands a session node.
		/// </summary>
		/// <param name="circuit">The name of the circuit containing the session</param>
		/// <param name="session">The path and filename of the session to select</param>
		public void ExpandNode(string circuit, string session)
		{
			SelectNode(circuit, session);
			// Expanding a circuit triggers treLapExplorer_OnBeforeExpand, which reads every
			// session file and builds the lap nodes.
			m_activenode.Expand();
		}

		/// <summary>
		/// Attach to main COM port and download new session.
		/// </summary>
		public void DownloadSessionData()
		{
			bool HasLicence = false;
			// The lap-timer licence is checked first, and the steering-wheel licence only if that
			// fails. Which dialog opens below depends only on IsSystemLapTimer.
			if (ProgramSettings.IsSystemLapTimer)
			{
				HasLicence = LicenceCollection.Check(Licence.Products.PodiumRCA40, Licence.Features.DataTransfer);
			}
			if (!HasLicence && ProgramSettings.IsSystemSteeringWheel)
			{
				HasLicence = LicenceCollection.Check(Licence.Products.PodiumRCA40, Licence.Features.TelemetryDataTransfer);
			}

			if (HasLicence)
			{
				DialogResult result = 0;
				byte[,] MemoryDump;
				if (ProgramSettings.IsSystemLapTimer)
				{
					RCA40DataTransferDialog ddialog = new RCA40DataTransferDialog();
					ddialog.Action = RCA40DataTransferDialog.DataTransfer.MemoryDump;
					result = ddialog.ShowDialog();
					MemoryDump = ddialog.MemoryDump;
				}
				else
				{
					SWIS10DataTransferDialog ddialog = new SWIS10DataTransferDialog();
					ddialog.Action = SWIS10DataTransferDialog.DataTransfer.MemoryDump;
					result = ddialog.ShowDialog();
					MemoryDump = ddialog.MemoryDump;
				}
				if (result == DialogResult.OK)
				{
					SaveSessionDataDialog sdialog = new SaveSessionDataDialog(MemoryDump);
					if (m_lap != null)
					{
						sdialog.Circuit = m_lap.Circuit;
					}
					if (sdialog.ShowDialog() == DialogResult.OK)
					{
						RefreshTree();
						ExpandNode(sdialog.Circuit, sdialog.Session);
					}
				}
			}
			else
			{
				MessageBox.Show(ResMgr.GetString("msgLicenceRequired"), ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// React to user changes in graph colours
		/// </summary>
		public void GraphColoursChanged()
		{
			UpdateNodeForeColours();
		}

		/// <summary>
		/// Builds all sessions within a circuit.
		/// </summary>
		/// <param name="tn"></param>
		private void AddBranch(TreeNode tn)
		{
			tn.Nodes.Clear();
			try
			{
				string dataPath = ProgramSettings.DataPath;
				// DataPath is joined directly to the circuit name, so it must end with a path
				// separator for this path to resolve.
				DirectoryInfo di = new DirectoryInfo(dataPath + tn.Text);
				FileInfo[] fic = di.GetFiles("*" + SessionFile.Extension);
				TreeNode tnSession;
				SessionFile sessionFile;
				foreach (FileInfo fi in fic)
				{
					// The label is the file name without extension. Tag keeps the full path, which
					// is what other code compares against lap specifications. Image 2 is the
					// Session icon.
					tnSession = new TreeNode(fi.Name.Replace(fi.Extension, ""), 2, 2);
					sessionFile = new SessionFile(fi.FullName);
					tnSession.Tag = sessionFile.FullName;
					tn.Nodes.Add(tnSession);
				}
			}
			catch
			{
				throw;
			}
		}

		#region View management

		private void tabLapExplorer_OnGotFocus(object sender, EventArgs e)
		{
			pnlLapExplorer.BackColor = SystemColors.ActiveCaption;
			if (m_activenode != null)
			{
				m_activenode.BackColor = treLapExplorer.BackColor;
			}
			treLapExplorer.Select();
		}

		private void tabLapExplorer_OnLostFocus(object sender, System.EventArgs e)
		{
			pnlLapExplorer.BackColor = SystemColors.ControlDark;
			if (m_activenode != null)
			{
				// Without focus the active node keeps a grey background, so the selection still
				// shows; tabLapExplorer_OnGotFocus clears it again.
				m_activenode.BackColor = SystemColors.Control;
			}
		}

		private void tabLapExplorer_OnMouseDown(object sender, MouseEventArgs mea)
		{
			// Clicks on the header or toolbar are routed to the page, so focus colouring updates
			// as if the tree itself had been clicked.
			this.Focus();
		}

		#endregion

		#region Button actions


		private void tooLapExplorer_OnClick(object sender, ToolBarButtonClickEventArgs e)
		{
			ToolBarButton tbb = e.Button;
			// ImageIndex is cast back to LapExplorerButton, so it must equal the enum value set in
			// the constructor.
			LapExplorerButton button = (LapExplorerButton)tbb.ImageIndex;

			switch (button)
			{
				case LapExplorerButton.Download:
					DownloadSessionData();
					break;
				case LapExplorerButton.SetReference:
					ActivateReferenceLap();
					break;
				case LapExplorerButton.ClearReference:
					ClearReferenceLap();
					break;
				case LapExplorerButton.Notes:
					MainForm.ShowNotesTab();
					break;
				case LapExplorerButton.Refresh:
					if (m_lap == null || m_activenode == null)
					{
						RefreshTree();
						break;
					}
					// Captured before RefreshTree, which discards every node and the current
					// selection with them.
					string oldcircuit = m_lap.Circuit;
					string oldsession = m_lap.Session;
					LapInfo oldlap = m_lap.Lap;
					// An expanded node is restored by expanding its session. Otherwise the exact
					// circuit, session or lap is reselected.
					bool IsExpanded = m_activenode.IsExpanded;
					RefreshTree();
					if (IsExpanded)
					{
						ExpandNode(oldcircuit, oldsession);
					}
					else
					{
						SelectNode(oldcircuit, oldsession, oldlap);
					}
					break;
			}
		}

		private void EnableButton(LapExplorerButton index)
		{
			foreach (ToolBarButton button in this.tooLapExplorer.Buttons)
			{
				// The first button with a matching image index wins; separators never match.
				if (button.ImageIndex == (int)index)
				{
					button.Enabled = true;
					break;
				}
			}
		}

		private void DisableButton(LapExplorerButton index)
		{
			foreach (ToolBarButton button in this.tooLapExplorer.Buttons)
			{
				if (button.ImageIndex == (int)index)
				{
					button.Enabled = false;
					break;
				}
			}
		}
		#endregion

		#region Timer events

		private void tmrRefresh_OnTick(object sender, EventArgs e)
		{
			((Timer)sender).Enabled = false;
			RefreshTree();
			// And action any options...
			if (ProgramSettings.SaveLayoutOnExit)
			{
				ScreenLayoutFile.Read();
			}
		}
		#endregion

		#region Lap Explorer event handlers

		private void treLapExplorer_OnAfterSelect(object sender, TreeViewEventArgs e)
		{
			m_activenode = e.Node;
			// Button- and menu- dependent on selection level:
			bool[,] bLevel = new bool[,] {	{true, false, false},
											{true, false, false},
											{false, false, false},
											{false, true, true} };
			LapExplorerLevel eLevel = GetNodeLevel(e.Node);
			// Rows are LapExplorerLevel (Root, Circuit, Session, Lap). Columns are the first three
			// buttons (Download, SetReference, ClearReference). Each button shares its visibility
			// with its separator. Refresh and Notes are never changed here.
			for (int i = 0; i < 3; i++)
			{
				this.tooLapExplorer.Buttons[i * 2].Visible = bLevel[(int)eLevel, i];
				this.tooLapExplorer.Buttons[i * 2 + 1].Visible = bLevel[(int)eLevel, i];
			}

			// show daisy-chain of node created active item
			this.lblLapExplorer.Text = ResMgr.GetString("tabLapExplorer");
			if (eLevel == LapExplorerLevel.Session)
			{
				this.lblLapExplorer.Text += " - " + e.Node.Text;
			}
			else if (eLevel == LapExplorerLevel.Lap)
			{
				this.lblLapExplorer.Text += " - " + e.Node.Parent.Text;
			}

			// Update any notes, and record the new node:
			DisplayNotes(e.Node);

			// DisplayNotes has just rebuilt m_lap from the selected node, so this publishes the
			// new selection.
			MainForm.ActiveLap = m_lap;
		}

		private void treLapExplorer_OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			// Laps are loaded lazily, on every expansion of a circuit, by reading each of its
			// session files. Sessions are not read before that.
			if (GetNodeLevel(e.Node) == LapExplorerLevel.Circuit)
			{
				this.treLapExplorer.BeginUpdate();
				foreach (TreeNode tnSession in e.Node.Nodes)
				{
					tnSession.Nodes.Clear();
					SessionFile sessionFile = new SessionFile((string)tnSession.Tag);
					sessionFile.Read();
					LapInfo[] laps = sessionFile.GetLapDetails();
					// This placeholder is not attached to the tree. If no lap beats the starting
					// bound, the marker below lands on it and is never shown.
					TreeNode tnFastest = new TreeNode();
					LapTime fastest = new LapTime(119999);
					LapInfo lap = new LapInfo(-1, 1, 1, new LapTime(0));

					// lap tracks the latest lap that is not an in-lap and has a positive number.
					// Only laps with that same run and number are listed.
					foreach (LapInfo li in laps)
					{
						// Check for laps belonging to current window
						if (!li.Time.IsInLap && li.Number > 0)
						{
							lap = li;
						}

						if ((li.Run == lap.Run) && (li.Number == lap.Number))
						{
							// An in-lap is shown as the lap after the one it follows
							if (li.Time.IsInLap)
							{
								li.Number += 1;
							}

							string nodeLabel = li + "  " + li.Time;
							TreeNode tnLap = new TreeNode(nodeLabel, 3, 3);
							tnLap.Tag = li;
							tnSession.Nodes.Add(tnLap);

							if (li.Time < fastest)
							{
								fastest = li.Time;
								tnFastest = tnLap;
							}
						}

					}
					// The fastest listed lap in each session is marked with a trailing asterisk.
					tnFastest.Text += " *";
				}
				this.treLapExplorer.EndUpdate();
			}


			// Runs for every level, because newly built lap nodes need the current and reference
			// colours.
			this.UpdateNodeForeColours();
		}

		private void treLapExplorer_OnDoubleClick(object sender, EventArgs e)
		{
			if (GetNodeLevel(m_activenode) == LapExplorerLevel.Lap)
			{
				ActivateCurrentLap();
			}
		}

		private void treLapExplorer_OnKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Enter:
					if (GetNodeLevel(m_activenode) == LapExplorerLevel.Lap)
					{
						ActivateCurrentLap();
						e.Handled = true;
					}
					break;
				case Keys.Delete:
					LapExplorerLevel level = GetNodeLevel(m_activenode);
					if (level == LapExplorerLevel.Circuit)
					{
						DeleteCircuitNode();
					}
					else if (level == LapExplorerLevel.Session)
					{
						DeleteSessionNode();
					}
					break;
			}
		}

		private void treLapExplorer_OnMouseDown(object sender, MouseEventArgs e)
		{
			this.Focus();
			if (m_activenode != null)
			{
				m_activenode.BackColor = treLapExplorer.BackColor;
			}
			// GetNodeAt returns null over empty space, which leaves no active node and clears the
			// selection.
			m_activenode = this.treLapExplorer.GetNodeAt(e.X, e.Y);
			this.treLapExplorer.SelectedNode = m_activenode;
		}

		private void treLapExplorer_OnMouseUp(object sender, MouseEventArgs e)
		{
			// Stops any auto-scroll started during a drag.
			tmrScroll.Enabled = false;
		}

		#endregion

		#region Lap Explorer context menu

		private void mnuLapExplorer_OnPopup(object sender, EventArgs e)
		{
			// The menu is rebuilt on each popup to match the level of the active node. Nothing is
			// shown when no node is active.
			this.mnuLapExplorer.MenuItems.Clear();

			if (m_activenode != null)
			{
				MenuItem menuLapExplDownload = new MenuItem(ResMgr.GetString("mnuDownload"));
				menuLapExplDownload.Click += new EventHandler(mnuDownload_OnClick);

				MenuItem menuLapExplRename = new MenuItem(ResMgr.GetString("mnuRename"));
				menuLapExplRename.Click += new EventHandler(mnuRename_OnClick);

				LapExplorerLevel level = GetNodeLevel(m_activenode);

				switch (level)
				{
					case LapExplorerLevel.Root:
						MenuItem menuLapExplNewCircuit = new MenuItem(ResMgr.GetString("mnuNewCircuit"));
						menuLapExplNewCircuit.Click += new EventHandler(mnuNewCircuit_OnClick);

						MenuItem LapExplorerMenuImport = new MenuItem(ResMgr.GetString("mnuImport"));
						LapExplorerMenuImport.Click += new EventHandler(mnuImport_OnClick);

						this.mnuLapExplorer.MenuItems.Add(menuLapExplDownload);
						this.mnuLapExplorer.MenuItems.Add("-");
						this.mnuLapExplorer.MenuItems.Add(menuLapExplNewCircuit);
						this.mnuLapExplorer.MenuItems.Add("-");
						this.mnuLapExplorer.MenuItems.Add(LapExplorerMenuImport);
						break;
					case LapExplorerLevel.Circuit:
						MenuItem menuLapExplDeleteCircuit = new MenuItem(ResMgr.GetString("mnuDelete"));
						menuLapExplDeleteCircuit.Click += new EventHandler(mnuDeleteCircuit_OnClick);

						this.mnuLapExplorer.MenuItems.Add(menuLapExplDownload);
						this.mnuLapExplorer.MenuItems.Add("-");
						this.mnuLapExplorer.MenuItems.Add(menuLapExplRename);
						this.mnuLapExplorer.MenuItems.Add(menuLapExplDeleteCircuit);
						break;
					case LapExplorerLevel.Session:
						MenuItem menuLapExplDeleteSession = new MenuItem(ResMgr.GetString("mnuDelete"));
						menuLapExplDeleteSession.Click += new EventHandler(mnuDeleteSession_OnClick);

						MenuItem LapExplorerMenuExport = new MenuItem(ResMgr.GetString("mnuExport"));
						LapExplorerMenuExport.Click += new EventHandler(mnuExport_OnClick);

						MenuItem LapExplorerMenuEditDetails = new MenuItem(ResMgr.GetString("mnuEditDetails"));
						LapExplorerMenuEditDetails.Click += new EventHandler(mnuEditDetails_OnClick);

						MenuItem LapExplorerMenuBeaconPosition = new MenuItem(ResMgr.GetString("mnuEditBeaconPosition"));
						LapExplorerMenuBeaconPosition.Click += new EventHandler(mnuBeaconPosition_OnClick);

						MenuItem LapExplorerMenuShowSessionSetup = new MenuItem(ResMgr.GetString("mnuShowSetupForSession"));
						LapExplorerMenuShowSessionSetup.Click += new EventHandler(mnuShowSessionSetup_OnClick);

						this.mnuLapExplorer.MenuItems.Add(menuLapExplRename);
						this.mnuLapExplorer.MenuItems.Add(menuLapExplDeleteSession);
						this.mnuLapExplorer.MenuItems.Add("-");
						this.mnuLapExplorer.MenuItems.Add(LapExplorerMenuExport);
						this.mnuLapExplorer.MenuItems.Add("-");
						this.mnuLapExplorer.MenuItems.Add(LapExplorerMenuEditDetails);
						this.mnuLapExplorer.MenuItems.Add(LapExplorerMenuBeaconPosition);
						this.mnuLapExplorer.MenuItems.Add("-");
						this.mnuLapExplorer.MenuItems.Add(LapExplorerMenuShowSessionSetup);
						break;
					case LapExplorerLevel.Lap:
						MenuItem menuLapExplCurrentLap = new MenuItem(ResMgr.GetString("mnuCurrentLap"));
						menuLapExplCurrentLap.Click += new EventHandler(mnuCurrentLap_OnClick);

						MenuItem menuLapExplReferenceLap = new MenuItem(ResMgr.GetString("mnuReferenceLap"));
						menuLapExplReferenceLap.Click += new EventHandler(mnuReferenceLap_OnClick);

						if (MainForm.CurrentLap != null)
						{
							// Tag is typed object, so == compares references. The item is checked
							// only when the node holds the very LapInfo instance of the current
							// lap.
							menuLapExplCurrentLap.Checked = ((string)m_activenode.Parent.Tag == MainForm.CurrentLap.Session &&
								m_activenode.Tag == MainForm.CurrentLap.Lap);

							if (MainForm.ReferenceLap != null)
							{
								menuLapExplReferenceLap.Checked = ((string)m_activenode.Parent.Tag == MainForm.ReferenceLap.Session &&
									m_activenode.Tag == MainForm.ReferenceLap.Lap);
							}
						}
						else
						{
							// A reference lap can only be set while a current lap exists.
							menuLapExplReferenceLap.Enabled = false;
						}

						MenuItem menuLapExplCreateMap = new MenuItem(ResMgr.GetString("mnuMapCreate"));
						menuLapExplCreateMap.Click += new EventHandler(mnuCreateMap_OnClick);

						MenuItem menuLapExplNotes = new MenuItem(ResMgr.GetString("mnuNotes"));
						menuLapExplNotes.Click += new EventHandler(mnuNotes_OnClick);

						this.mnuLapExplorer.MenuItems.Add(menuLapExplCurrentLap);
						this.mnuLapExplorer.MenuItems.Add(menuLapExplReferenceLap);
						this.mnuLapExplorer.MenuItems.Add("-");
						this.mnuLapExplorer.MenuItems.Add(menuLapExplCreateMap);
						this.mnuLapExplorer.MenuItems.Add("-");
						this.mnuLapExplorer.MenuItems.Add(menuLapExplNotes);
						break;
				}
			}
		}

		private void mnuDeleteCircuit_OnClick(object sender, EventArgs e)
		{
			DeleteCircuitNode();
		}

		private void mnuDeleteSession_OnClick(object sender, EventArgs e)
		{
			DeleteSessionNode();
		}

		private void mnuDownload_OnClick(object sender, EventArgs e)
		{
			DownloadSessionData();
		}

		// Edit details for current session:
		private void mnuEditDetails_OnClick(object sender, EventArgs e)
		{
			EditSessionDetailsDialog dialog = new EditSessionDetailsDialog(
				MainForm.ActiveLap.Circuit, MainForm.ActiveLap.Session);
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				MainForm.SessionDetailsChanged();
			}
		}

		// Edit beacon position for current session:
		private void mnuBeaconPosition_OnClick(object sender, EventArgs e)
		{
			EditBeaconPositionDialog dialog = new EditBeaconPositionDialog(
				MainForm.ActiveLap.Circuit, MainForm.ActiveLap.Session);
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				MainForm.SessionDetailsChanged();
				MainForm.BeaconOffsetChanged();
			}
		}

		// Export current session:
		private void mnuExport_OnClick(object sender, EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Title = ResMgr.GetString("frmExportSession");
			sfd.Filter = "Podium Session Files (*.pdm)|*.pdm";
			sfd.OverwritePrompt = true;
			sfd.FileName = m_activenode.Text;
			sfd.InitialDirectory = @"C:\";
			if (sfd.ShowDialog() == DialogResult.OK)
			{
				try
				{
					FileInfo fi = new FileInfo((string)m_activenode.Tag);
					fi.CopyTo(sfd.FileName, true);
					SessionFile sf = new SessionFile(sfd.FileName);
					// The session's details are exported alongside the copied file.
					SessionDetailsFile.Export(m_activenode.Parent.Text, m_activenode.Text,
						sf.Path, sf.Name);
				}
				catch (Exception ex)
				{
					string msg = string.Format(ResMgr.GetString("errExportSession"), m_activenode.Text);
					MessageBox.Show(msg + ex.Message, ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		// Import named session:
		private void mnuImport_OnClick(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Title = ResMgr.GetString("frmImportSession");
			ofd.Filter = "Podium Session Files (*.pdm)|*.pdm";
			ofd.InitialDirectory = @"C:\";
			ofd.Multiselect = false;
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				FileInfo fi = new FileInfo(ofd.FileName);
				// Details are read from an .xml file with the same name as the chosen .pdm file.
				SessionDetails details = SessionDetailsFile.Import(fi.FullName.Replace(".pdm", ".xml"));
				ImportSessionDialog idialog = new ImportSessionDialog(fi.FullName);
				idialog.Details = details;
				if (idialog.ShowDialog() == DialogResult.OK)
				{
					details = idialog.Details;
					RefreshTree();
					ExpandNode(details.Circuit, details.Session);
				}
			}
		}

		// Add a new circuit:
		private void mnuNewCircuit_OnClick(object sender, EventArgs e)
		{
			NewCircuitDialog ncd = new NewCircuitDialog();
			if (ncd.ShowDialog() == DialogResult.OK)
			{
				RefreshTree();
				SelectNode(ncd.Circuit);
			}
		}

		private void mnuRename_OnClick(object sender, EventArgs e)
		{
			// Label editing is switched on only for an explicit rename and switched off again when
			// the edit ends, so ordinary clicks never start an edit.
			treLapExplorer.LabelEdit = true;
			m_activenode.BeginEdit();
		}

		// Make selected lap current:
		private void mnuCurrentLap_OnClick(object sender, EventArgs e)
		{
			MenuItem mi = (MenuItem)sender;
			// Choosing the already-checked current lap does nothing.
			if (!mi.Checked)
			{
				ActivateCurrentLap();
			}
		}

		// Make selected lap a reference, so it appears as grey track:
		private void mnuReferenceLap_OnClick(object sender, EventArgs e)
		{
			MenuItem mi = (MenuItem)sender;
			if (!mi.Checked)
			{
				// Add selected lap as reference lap:
				ActivateReferenceLap();
			}
			else
			{
				// Free the reference lap:
				ClearReferenceLap();
			}
		}

		// Create or recreate a circuit map
		private void mnuCreateMap_OnClick(object sender, EventArgs e)
		{
			// Read before the dialog, which may create the map, to choose between the
			// segments-changed and layout-changed notifications.
			bool HadMap = CircuitMapTabPage.Instance().HasMap;
			CircuitMapDialog MapDialog = new CircuitMapDialog();
			MapDialog.SourceLap = this.Lap;
			if (MapDialog.ShowDialog() == DialogResult.OK)
			{
				if (HadMap)
				{
					MainForm.MapSegmentsChanged();
				}
				else
				{
					MainForm.MapLayoutChanged();
				}
			}
		}

		// Unconditional popup of SWIS10Setup or RCA40Setup,
		// initialised with current parameter values.
		private void mnuShowSessionSetup_OnClick(object sender, EventArgs e)
		{
			// The selected session file is reread. IsSystemSteeringWheel takes precedence over the
			// lap-timer setup.
			SessionFile sf = new SessionFile(this.Lap.Session);
			sf.Read();

			// SWIS10 supersedes RCA40:
			if (ProgramSettings.IsSystemSteeringWheel)
			{
				SetupSWIS10Dialog me = new SetupSWIS10Dialog();
				me.Parameters = sf.ParameterFrame;
				me.Title = "Setup for session " + sf.Name;
				me.StopUpdates();
				me.ShowDialog();
			}
			else
			{
				SetupRCA40Dialog me = new SetupRCA40Dialog();
				me.Parameters = new RCA40ParameterFrame(sf.ParameterFrame);
				me.Title = "Setup for session " + sf.Name;
				me.StopUpdates();
				me.ShowDialog();
			}
		}

		// Click Notes option from any laps's RMB context menu:
		private void mnuNotes_OnClick(object sender, EventArgs e)
		{
			MainForm.ShowNotesTab();
		}

		private void treLapExplorer_OnAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// Label is null when the user cancels the edit.
			if (e.Label == null)
			{
				// Cancel rename:
				this.treLapExplorer.LabelEdit = false;
				return;
			}

			if (e.Label.Length > 0)
			{
				if (e.Label.IndexOfAny(m_illegal.ToCharArray()) >= 0)
				{
					e.CancelEdit = true;
					string msg;
					if (GetNodeLevel(e.Node) == LapExplorerLevel.Circuit)
					{
						msg = ResMgr.GetString("errBadCircuitName");
					}
					else
					{
						msg = ResMgr.GetString("errBadSessionName");
					}
					MessageBox.Show(msg + m_illegal, ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Restarts editing so the user can correct the name.
					e.Node.BeginEdit();
				}
				else if (GetNodeLevel(e.Node) == LapExplorerLevel.Circuit)
				{
					e = EditCircuitNodeLabel(e);
				}
				else
				{
					e = EditSessionNodeLabel(e);
					// Update the lap count for the edited session:
					ExpandNode(e.Node.Parent.Text);
				}
			}
			else
			{
				// Cannot save empty label:
				e.CancelEdit = true;
				this.treLapExplorer.LabelEdit = false;
			}
		}

		/// <summary>
		/// Delete a circuit node together with its sessions.
		/// </summary>
		private void DeleteCircuitNode()
		{
			DirectoryInfo dir = new DirectoryInfo(ProgramSettings.DataPath + "\\" + m_activenode.Text);
			FileInfo[] files = dir.GetFiles("*" + SessionFile.Extension);
			string msg = string.Format(ResMgr.GetString("msgDeleteCircuit"), m_activenode.Text);

			// Complete rest of message from string resource template:
			if (files.Length == 1)
			{
				// The resource template holds a "#" placeholder. For 3 files it becomes " and the
				// 3 sessions it contains ".
				msg = msg.Replace("#", " and the session it contains ");
			}
			else if (files.Length > 1)
			{
				msg = msg.Replace("#", " and the " + files.Length + " sessions it contains ");
			}
			else
			{
				msg = msg.Replace("#", " ");
			}

			DialogResult result = MessageBox.Show(msg, ResMgr.GetString("ProgramName"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.Yes)
			{
				try
				{
					// Reset current lap and reference lap if in the deleted circuit
					dir.Delete(true);
					// Clearing the current lap also clears the reference lap. The reference lap is
					// then checked on its own, in case only it belonged to this circuit.
					if (MainForm.CurrentLap != null)
					{
						if (MainForm.CurrentLap.Circuit == m_activenode.Text)
						{
							MainForm.CurrentLap = null;
							MainForm.ReferenceLap = null;
						}
					}
					// Reset reference lap if in the deleted circuit
					if (MainForm.ReferenceLap != null)
					{
						if (MainForm.ReferenceLap.Circuit == m_activenode.Text)
						{
							MainForm.ReferenceLap = null;
						}
					}
					// Update session details file:
					SessionDetailsFile.DeleteCircuit(m_activenode.Text);
					RefreshTree();
					// The deleted node is gone after RefreshTree, so selection returns to the
					// root.
					m_activenode = this.treLapExplorer.Nodes[0];
					this.treLapExplorer.SelectedNode = m_activenode; // Ensures that no other nodes are highlighted by MainForm's focus management
				}

				catch (Exception ex)
				{
					string emsg = string.Format(ResMgr.GetString("errDeleteCircuit"), m_activenode.Text);
					MessageBox.Show(emsg + ex.Message, ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Delete a session node.
		/// </summary>
		private void DeleteSessionNode()
		{
			string msg1 = string.Format(ResMgr.GetString("msgDeleteSession"), m_activenode.Text);
			DialogResult result = MessageBox.Show(msg1, ResMgr.GetString("ProgramName"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			// Confirmation comes before the try. A failure while deleting the file or updating
			// details is reported, and the tree is not refreshed.
			try
			{
				if (result == DialogResult.Yes)
				{
					string circuit = m_activenode.Parent.Text;
					string session = m_activenode.Text;
					FileInfo fi = new FileInfo((string)m_activenode.Tag);
					fi.Delete();

					if (MainForm.CurrentLap != null)
					{
						// Sessions are compared by full file path, matching the Tag of session
						// nodes.
						if (MainForm.CurrentLap.Session == fi.FullName)
						{
							MainForm.CurrentLap = null;
							MainForm.ReferenceLap = null;
						}
					}
					// Reset reference lap if its session was deleted
					if (MainForm.ReferenceLap != null)
					{
						if (MainForm.ReferenceLap.Session == fi.FullName)
						{
							MainForm.ReferenceLap = null;
						}
					}

					// circuit and session were captured above because RefreshTree discards
					// m_activenode.
					SessionDetailsFile.DeleteSession(circuit, session);
					RefreshTree();
					ExpandNode(circuit);
				}
			}
			catch (Exception ex)
			{
				string msg = string.Format(ResMgr.GetString("errDeleteSession"), m_activenode.Text);
				MessageBox.Show(msg + ex.Message, ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Edits the circuit node label.
		/// </summary>
		/// <param name="e"></param>
		private NodeLabelEditEventArgs EditCircuitNodeLabel(NodeLabelEditEventArgs e)
		{
			string oldCircuit = e.Node.Text;
			string newCircuit = e.Label;
			DirectoryInfo dir = new DirectoryInfo(ProgramSettings.DataPath + "\\" + newCircuit);
			// An existing directory is refused, so a rename never merges two circuits.
			if (dir.Exists)
			{
				e.CancelEdit = true;
				MessageBox.Show(string.Format(ResMgr.GetString("errDuplicateCircuit"), newCircuit), ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Node.BeginEdit();
			}
			else
			{
				// Commits the new label before the files move.
				e.Node.EndEdit(false);

				// Create the new directory and move files across.
				dir.Create();
				DirectoryInfo diSource = new DirectoryInfo(ProgramSettings.DataPath + "\\" + oldCircuit);
				foreach (FileInfo f in diSource.GetFiles())
				{
					f.MoveTo(dir.FullName + "\\" + f.Name);
				}
				// Only files are moved. Delete without the recursive flag throws if anything else
				// remains in the old directory.
				diSource.Delete();

				// Update current and reference laps:
				if (MainForm.CurrentLap != null && MainForm.CurrentLap.Circuit == oldCircuit)
				{
					LapSpecification ls = MainForm.CurrentLap;
					ls.Circuit = newCircuit;
					// The session path is rebuilt under the new circuit from the session file name
					// without extension.
					ls.Session = SessionFile.FileName(ProgramSettings.DataPath, newCircuit, Path.GetFileNameWithoutExtension(ls.Session));
					// ls is the same object; assigning it back passes the change through the
					// MainForm setter.
					MainForm.CurrentLap = ls;
				}

				if (MainForm.ReferenceLap != null && MainForm.ReferenceLap.Circuit == oldCircuit)
				{
					LapSpecification ls = MainForm.ReferenceLap;
					ls.Circuit = newCircuit;
					ls.Session = SessionFile.FileName(ProgramSettings.DataPath, newCircuit, Path.GetFileNameWithoutExtension(ls.Session));
					MainForm.ReferenceLap = ls;
				}

				// Update session details file:
				SessionDetailsFile.RenameCircuit(oldCircuit, newCircuit);

				// Update the explorer:
				this.treLapExplorer.LabelEdit = false;
				RefreshTree();
				this.SelectNode(newCircuit);
			}
			return e;
		}

		/// <summary>
		/// Edits the session node label.
		/// </summary>
		/// <param name="e"></param>
		private NodeLabelEditEventArgs EditSessionNodeLabel(NodeLabelEditEventArgs e)
		{
			string oldSession = e.Node.Text;
			string newSession = e.Label;
			string oldPath = SessionFile.FileName(ProgramSettings.DataPath, e.Node.Parent.Text, oldSession);
			FileInfo oldFile = new FileInfo(oldPath);
			string newPath = SessionFile.FileName(ProgramSettings.DataPath, e.Node.Parent.Text, newSession);
			FileInfo newFile = new FileInfo(newPath);
			// Refuses a name that would overwrite an existing session file in the same circuit.
			if (newFile.Exists)
			{
				e.CancelEdit = true;
				MessageBox.Show(string.Format(ResMgr.GetString("errDuplicateSession"), newSession), ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				e.Node.BeginEdit();
			}
			else
			{
				e.Node.EndEdit(false);

				// Create the new session:
				oldFile.MoveTo(newPath);

				// Update current and reference laps:
				if (MainForm.CurrentLap != null)
				{
					if (MainForm.CurrentLap.Session == oldPath)
					{
						LapSpecification ls = MainForm.CurrentLap;
						ls.Session = newPath;
						MainForm.CurrentLap = ls;
					}
				}
				if (MainForm.ReferenceLap != null)
				{
					if (MainForm.ReferenceLap.Session == oldPath)
					{
						LapSpecification ls = MainForm.ReferenceLap;
						ls.Session = newPath;
						MainForm.ReferenceLap = ls;
					}
				}

				// Update session details file:
				SessionDetailsFile.RenameSession(m_activenode.Parent.Text, oldSession, newSession);

				// Update the list:
				this.treLapExplorer.LabelEdit = false;
				RefreshTree();
				this.SelectNode(e.Node.Parent.Text, newSession);
			}
			return e;
		}

		/// <summary>
		/// Initializes drag-and-drop.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treLapExplorer_OnItemDrag(object sender, ItemDragEventArgs e)
		{
			TreeNode nodeSource = (TreeNode)e.Item;
			if (GetNodeLevel(nodeSource) == LapExplorerLevel.Session)
			{
				// Move only sessions.
				this.treLapExplorer.DoDragDrop(e.Item, DragDropEffects.Move);
				// DoDragDrop returns only when the drag ends, so the drop target is forgotten
				// afterwards.
				m_dropnode = null;
			}
		}

		/// <summary>
		/// Handles mouse moves during drag-and-drop.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treLapExplorer_OnDragOver(object sender, DragEventArgs e)
		{
			// Can only drop onto other circuit nodes:
			Point targetPoint = this.treLapExplorer.PointToClient(new Point(e.X, e.Y));
			TreeNode nodeTarget = this.treLapExplorer.GetNodeAt(targetPoint);
			if (GetNodeLevel(nodeTarget) == LapExplorerLevel.Circuit)
			{
				// Colours change only when the pointer moves onto a different node, not on every
				// DragOver.
				if (m_dropnode != nodeTarget)
				{
					e.Effect = DragDropEffects.Move;
					// Need to reset old node if the mouse passed over it on the way to a new highlighted node
					if (m_dropnode != null)
					{
						m_dropnode.BackColor = treLapExplorer.BackColor;
						m_dropnode.ForeColor = treLapExplorer.ForeColor;
					}
					nodeTarget.BackColor = SystemColors.Highlight;
					nodeTarget.ForeColor = SystemColors.HighlightText;
				}
			}
			else
			{
				if (m_dropnode != nodeTarget)
				{
					e.Effect = DragDropEffects.None;
					if (m_dropnode != null)
					{
						m_dropnode.BackColor = treLapExplorer.BackColor;
						m_dropnode.ForeColor = treLapExplorer.ForeColor;
					}
				}
			}
			// Remembered on every call, including for non-circuit nodes and null, so the next
			// change can restore its colours.
			m_dropnode = nodeTarget;
			// From msdn example:
			// See if we need to scroll up or down
			if (targetPoint.Y + SCROLL_REGION > this.treLapExplorer.Height)
			{
				// 1 and 0 are passed as the WM_VSCROLL scroll code, meaning line down and line up.
				m_direction = 1;	// Scroll down
				tmrScroll.Enabled = true;
			}
			else if (targetPoint.Y < SCROLL_REGION)
			{
				m_direction = 0;	// Scroll up
				tmrScroll.Enabled = true;
			}
			else
			{
				tmrScroll.Enabled = false;
			}
		}

		/// <summary>
		/// Handles drag-and-drop that has left normal tree boundaries.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treLapExplorer_OnDragLeave(object sender, EventArgs e)
		{
			// Requires updating if drag-and-drop operation moves out of the tree:
			if (m_dropnode != null)
			{
				m_dropnode.BackColor = treLapExplorer.BackColor;
				m_dropnode.ForeColor = treLapExplorer.ForeColor;
				m_dropnode = null;
			}
		}

		/// <summary>
		/// Cancels drag-and-drop when Escape is pressed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treLapExplorer_OnQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			if (e.EscapePressed)
			{
				e.Action = DragAction.Cancel;
			}
		}

		/// <summary>
		/// Scrolls tree view while dragging a node out of visible region.
		/// Can scroll by only SCROLL_REGION pixels each time to ensure that
		/// nodes above visible region are highlighted correctly.
		/// Scroll direction is held in global m_direction, to free up Tag for
		/// general use.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tmrScroll_OnTick(object sender, EventArgs e)
		{
			// 277 = WM_VSCROLL
			LapExplorerTabPage.SendMessage(this.treLapExplorer.Handle, 277, m_direction, 0);
		}

		/// <summary>
		/// Handles mouse up event on the target node.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treLapExplorer_OnDragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", true))
			{
				TreeNode nodeSource = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
				// Ensure dropping only on circuit nodes:
				Point targetPoint = this.treLapExplorer.PointToClient(new Point(e.X, e.Y));
				TreeNode nodeTarget = this.treLapExplorer.GetNodeAt(targetPoint.X, targetPoint.Y);
				// DragDrop fires only where DragOver allowed Move, i.e. over a circuit node.
				// Dropping on the session's own circuit only clears the highlight.
				if (nodeSource.Parent != nodeTarget)
				{
					// Take care with name clashes in circuits:
					string msg = string.Format(
						"Are you sure you want to move session '{0}' from '{1}' to '{2}'?",
						nodeSource.Text,
						nodeSource.Parent.Text,
						nodeTarget.Text);
					DialogResult result = MessageBox.Show(msg, ResMgr.GetString("ProgramName"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					// Request confirmation before proceeding with the move:
					if (result == DialogResult.Yes)
					{
						try
						{
							// Move the underlying file:
							FileInfo fiSource = new FileInfo((string)nodeSource.Tag);
							// DataPath is joined directly to the circuit name, so it must end with
							// a path separator.
							FileInfo fiTarget = new FileInfo(ProgramSettings.DataPath + nodeTarget.Text + "\\" + fiSource.Name);
							// An existing file of the same name in the target circuit is never
							// overwritten; the move is abandoned instead.
							if (fiTarget.Exists)
							{
								msg = string.Format(ResMgr.GetString("errSessionNotUnique"), nodeTarget.Text, nodeSource.Text);
								MessageBox.Show(msg, ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
								nodeTarget.BackColor = treLapExplorer.BackColor;
								nodeTarget.ForeColor = treLapExplorer.ForeColor;
							}
							else
							{
								// The details file is updated while nodeSource still reports its
								// old parent. RefreshTree must come last because it discards
								// nodeSource.
								fiSource.MoveTo(fiTarget.FullName);

								// Update session details file:
								SessionDetailsFile.MoveSession(nodeSource.Text, nodeSource.Parent.Text,
									nodeTarget.Text);
								// Update current and reference lap info:
								if (MainForm.CurrentLap != null)
								{
									// Compared with the old path still held in nodeSource.Tag. A
									// new specification with the moved path then replaces the old
									// one.
									if (MainForm.CurrentLap.Session == ((string)nodeSource.Tag))
									{
										LapSpecification ls = new LapSpecification(nodeTarget.Text,
											fiTarget.FullName,
											MainForm.CurrentLap.Lap);
										MainForm.CurrentLap = ls;
									}
								}
								if (MainForm.ReferenceLap != null)
								{
									if (MainForm.ReferenceLap.Session == ((string)nodeSource.Tag))
									{
										LapSpecification ls = new LapSpecification(nodeTarget.Text,
											fiTarget.FullName,
											MainForm.ReferenceLap.Lap);
										MainForm.ReferenceLap = ls;
									}
								}
								this.RefreshTree();
								SelectNode(nodeTarget.Text, nodeSource.Text);
							}
						}
						catch (Exception ex)
						{
							string emsg = string.Format(ResMgr.GetString("errMoveSession"), nodeSource.Text);
							MessageBox.Show(emsg + ex.Message, ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					else
					{
						// Deselect current target:
						nodeTarget.BackColor = treLapExplorer.BackColor;
						nodeTarget.ForeColor = treLapExplorer.ForeColor;
						// Reselect original node:
						m_activenode.EnsureVisible();
					}
				}
				else
				{
					// Deselect current target:
					nodeTarget.BackColor = treLapExplorer.BackColor;
					nodeTarget.ForeColor = treLapExplorer.ForeColor;
				}
			}
		}

		/// <summary>
		/// Identifies the level of the node in the tree.
		/// </summary>
		/// <param name="tn"></param>
		/// <returns></returns>
		private LapExplorerLevel GetNodeLevel(TreeNode tn)
		{
			// A null node counts as Root.
			LapExplorerLevel level = LapExplorerLevel.Root;
			if (tn == null)
			{
				return level;
			}
			// Level is the number of path separators in FullPath. For example,
			// "Root\CircuitA\Session1" has two separators, which gives Session. Renames reject "\"
			// and "/", so a renamed circuit or session cannot add an extra separator.
			for (int i = 0; i < tn.FullPath.Length; i++)
			{
				if (tn.FullPath[i] == treLapExplorer.PathSeparator[0])
				{
					level = (LapExplorerLevel)((int)level + 1);
				}
			}
			return level;
		}
		#endregion

		#region File I/O
		[DllImport("user32.dll")]
		private static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);

		#endregion

		/// <summary>
		/// Access to GUI framework
		/// </summary>
		private PodiumPlus MainForm
		{
			get
			{
				// Resolved on each access.
				return PodiumPlus.Instance();
			}
		}

		/// <summary>
		/// Selects a session lap as the current lap.
		/// </summary>
		private void ActivateCurrentLap()
		{
			// A lap opens only if its session holds enough sample data.
			if (CheckSampleDistance(m_lap))
			{
				// X-axis could have been lost when lap selected, add back now:
				PodiumPlus.Instance().Output.SetFromDisplay();

				// If there is nothing to show after pressing "Open Lap",
				// default is to show a graph of Wheel Speeds:
				if (PodiumPlus.Instance().Output.NothingSelected)
				{
					ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.WheelSpeed);
				}

				// UpdateCurrentLap runs last, after the X axis and the default graph are in place.
				MainForm.UpdateCurrentLap();
			}
		}

		/// <summary>
		/// Selects a session lap as the reference lap.
		/// </summary>
		private void ActivateReferenceLap()
		{
			if (CheckSampleDistance(m_lap))
			{
				// Takes the lap selected in the tree, which is a lap node whenever the
				// SetReference button is visible.
				MainForm.ReferenceLap = m_lap;
				EnableButton(LapExplorerButton.ClearReference);
				this.UpdateNodeForeColours();
			}
		}

		private void ClearReferenceLap()
		{
			MainForm.ReferenceLap = null;
			DisableButton(LapExplorerButton.ClearReference);
			this.UpdateNodeForeColours();
		}

		/// <summary>
		/// Checks whether lap data has been sampled often enough
		/// to create a track display.
		/// </summary>
		private bool CheckSampleDistance(LapSpecification lap)
		{
			// Checks run in order. First the session's sample distance must be valid, then the lap
			// must have more than MIN_SAMPLE_COUNT samples. Each failure shows its own warning and
			// returns false. lap.Lap must be non-null.
			bool IsSufficient = false;
			SessionFile sessionFile = new SessionFile(lap.Session);
			sessionFile.Read();
			try
			{
				if (!(IsSufficient = sessionFile.ParameterFrame.IsSampleDistanceValid))
				{
					// Unlikely this will ever be seen, since lap timer with no critistance
					// denies all knowledge of a circumference parameter, but with a value
					// of zero would get us here.
					MessageBox.Show(
						ResMgr.GetString("errSampleDistance"),
						ResMgr.GetString("ProgramName"),
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else if (lap.Lap.Time.IsInLap)
				{
					// Virtual end frame behaves differently:
					if (!(IsSufficient = sessionFile.MaxSamples > MIN_SAMPLE_COUNT))
					{
						// An in-lap is measured against the session's maximum sample count rather
						// than a lap end frame.
						MessageBox.Show(
							ResMgr.GetString("errNoDataForLap"),
							ResMgr.GetString("ProgramName"),
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
				else if (!(IsSufficient = sessionFile.GetLapEndFrame(lap.Lap.FileIndex).Samples > MIN_SAMPLE_COUNT))
				{
					MessageBox.Show(
						ResMgr.GetString("errNoDataForLap"),
						ResMgr.GetString("ProgramName"),
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return IsSufficient;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Sets node colors according to the color setting from Graph.Colour property.
		/// </summary>
		private void UpdateNodeForeColours()
		{
			// Reset all tree nodes (may have been lap selecting within tree):
			this.ResetNodeForeColour(this.treLapExplorer.Nodes[0]);

			// Set current lap colour:
			SetLapNodeForeColour(MainForm.CurrentLap, DisplaySettings.CurrentLapColour);
			// Set reference lap colour:
			SetLapNodeForeColour(MainForm.ReferenceLap, DisplaySettings.ReferenceLapColour);
		}

		/// <summary>
		/// Recursive call to set tree nodes to uniform black
		/// </summary>
		/// <param name="node">Any tree node</param>
		private void ResetNodeForeColour(TreeNode node)
		{
			// Every node, including root, circuits and sessions, is reset before the current and
			// reference laps are recoloured.
			node.ForeColor = System.Drawing.Color.Black;
			if (node.Nodes.Count > 0)
			{
				foreach (TreeNode childNode in node.Nodes)
				{
					ResetNodeForeColour(childNode);
				}
			}
		}

		/// <summary>
		/// Sets the colour of the specified lap node to the passed colour.
		/// </summary>
		private void SetLapNodeForeColour(LapSpecification lap, Color colour)
		{
			// Lap nodes exist only for circuits that have been expanded, so laps in other circuits
			// are left uncoloured. When the current and reference laps are the same lap, the
			// reference colour wins because it is painted second.
			if (lap != null)
			{
				foreach (TreeNode circuitNode in this.treLapExplorer.Nodes[0].Nodes)
				{
					if (circuitNode.Text == lap.Circuit)
					{
						foreach (TreeNode sessionNode in circuitNode.Nodes)
						{
							if ((string)sessionNode.Tag == lap.Session)
							{
								foreach (TreeNode lapNode in sessionNode.Nodes)
								{
									// Laps are identified by FileIndex within their session.
									if (((LapInfo)lapNode.Tag).FileIndex == lap.Lap.FileIndex)
									{
										lapNode.ForeColor = colour;
										break;
									}
								}
								break;
							}
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Notes associated uniquely with the specified node.
		/// </summary>
		private void DisplayNotes(TreeNode tn)
		{
			LapExplorerLevel level = GetNodeLevel(tn);
			switch (level)
			{
				case LapExplorerLevel.Circuit:
					// m_lap is rebuilt from the node's ancestry: the circuit label, the session
					// path from the session node's Tag, and the LapInfo from the lap node's Tag.
					m_lap = new LapSpecification(tn.Text, string.Empty, null);
					NotesTabPage.Instance().DisplayCircuitDetails(m_lap.Circuit);
					break;
				case LapExplorerLevel.Session:
					m_lap = new LapSpecification(tn.Parent.Text, (string)tn.Tag, null);
					NotesTabPage.Instance().DisplaySessionDetails(m_lap.Circuit, m_lap.Session);
					break;
				case LapExplorerLevel.Lap:
					m_lap = new LapSpecification(tn.Parent.Parent.Text, (string)tn.Parent.Tag, (LapInfo)tn.Tag);
					NotesTabPage.Instance().DisplayLapDetails(m_lap.Session, m_lap.Lap);
					// Enable options:
					if (MainForm.CurrentLap != null)
					{
						// SetReference needs a current lap; ClearReference needs a reference lap.
						EnableButton(LapExplorerButton.SetReference);
					}
					else
					{
						DisableButton(LapExplorerButton.SetReference);
					}
					if (MainForm.ReferenceLap != null)
					{
						EnableButton(LapExplorerButton.ClearReference);
					}
					else
					{
						DisableButton(LapExplorerButton.ClearReference);
					}
					break;
				default:
					// Root or no node gives an empty specification with no lap.
					m_lap = new LapSpecification(string.Empty, string.Empty, null);
					NotesTabPage.Instance().Title = "";
					NotesTabPage.Instance().ClearNotes();
					break;
			}
		}
	}
}
