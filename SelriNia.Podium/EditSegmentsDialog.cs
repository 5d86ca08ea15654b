/*
 * Lets the user mark, abandon and delete lap segments on a circuit map, then save them back to the
 * circuit's map file. Setting Circuit reads the map file and hands its map and segments to the
 * CircuitMapPanel, whose Segments list then holds the working copy. The Start, End, Abandon and
 * Delete buttons and their context-menu items all route through the same four segment methods,
 * which keep the buttons' enabled states in step with the panel. Cursor moves reported by the
 * panel update the distance label and decide whether Delete is available. Save copies the panel's
 * segments into the file's sixteen slots and writes the file, so Circuit must be set before Save
 * is clicked.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace SelriNia.Podium
{
	/// <summary>
	/// Summary description for EditSegments.
	/// </summary>
	public class EditSegmentsDialog : System.Windows.Forms.Form
	{
		private SelriNia.Podium.CircuitMapPanel pnlMap;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox grpSegments;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Button btnEnd;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnDeleteAll;
		private System.Windows.Forms.Button btnAbandon;
		private System.Windows.Forms.Label lblCursor;
		private System.Windows.Forms.Label lblDistance;
		private System.Windows.Forms.ContextMenu mnuSegments;

		private string m_circuit;
		/// <summary>
		/// Created by the Circuit setter and kept so that Save writes back to the same file it was
		/// read from.
		/// </summary>
		private CircuitMapFile m_mapfile;
		private LapDistance m_distance;

		private ResourceManager ResMgr;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EditSegmentsDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);
			m_distance = new LapDistance(0f);

			lblDistance.Text = ResMgr.GetString("lblDistance");
			lblCursor.Text = m_distance.ToString();

			grpSegments.Text = ResMgr.GetString("grpSegments");
			btnStart.Text = ResMgr.GetString("btnStart");
			btnEnd.Text = ResMgr.GetString("btnEnd");
			btnAbandon.Text = ResMgr.GetString("btnAbandon");

			btnSave.Text = ResMgr.GetString("btnSave");
			btnCancel.Text = ResMgr.GetString("btnCancel");

			ResourceManager ResHelpMgr = new ResourceManager("SelriNia.Podium.PodiumHelpStrings", typeof(PodiumPlus).Assembly);

			// Starting state: no segment is in progress, so only Start can act; Delete and Delete
			// All wait until loaded segments or a cursor move show there is something to remove.
			btnStart.Enabled = true;
			btnEnd.Enabled = false;
			btnAbandon.Enabled = false;
			btnDelete.Enabled = false;
			btnDeleteAll.Enabled = false;

			btnSave.Enabled = true;
			btnCancel.Enabled = true;

			CircuitMapPanel.CursorMovedEventHandler OnCursorMoved = null; OnCursorMoved = new CircuitMapPanel.CursorMovedEventHandler(this.pnlMap_OnCursorMoved);
			// Registers the handler that keeps the distance label and the Delete button following
			// the panel cursor.
			pnlMap.AddOnCursorMoved(OnCursorMoved);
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
			this.pnlMap = new SelriNia.Podium.CircuitMapPanel();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblCursor = new System.Windows.Forms.Label();
			this.grpSegments = new System.Windows.Forms.GroupBox();
			this.btnAbandon = new System.Windows.Forms.Button();
			this.btnDeleteAll = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnEnd = new System.Windows.Forms.Button();
			this.btnStart = new System.Windows.Forms.Button();
			this.lblDistance = new System.Windows.Forms.Label();
			this.mnuSegments = new System.Windows.Forms.ContextMenu();
			this.grpSegments.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMap
			// 
			this.pnlMap.BackColor = System.Drawing.Color.White;
			this.pnlMap.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlMap.CircuitMap = null;
			this.pnlMap.ContextMenu = this.mnuSegments;
			this.pnlMap.Location = new System.Drawing.Point(112, 8);
			this.pnlMap.Name = "pnlMap";
			this.pnlMap.PenWidth = ((System.Single)(0));
			this.pnlMap.ShowBeacon = false;
			this.pnlMap.ShowCursor = false;
			this.pnlMap.ShowSegments = false;
			this.pnlMap.Size = new System.Drawing.Size(336, 336);
			this.pnlMap.TabIndex = 0;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(16, 312);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 0;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(16, 272);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			// 
			// lblCursor
			// 
			this.lblCursor.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCursor.Location = new System.Drawing.Point(8, 24);
			this.lblCursor.Name = "lblCursor";
			this.lblCursor.Size = new System.Drawing.Size(96, 28);
			this.lblCursor.TabIndex = 2;
			this.lblCursor.Text = "xxxx m";
			this.lblCursor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// grpSegments
			// 
			this.grpSegments.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.btnAbandon,
																					   this.btnDeleteAll,
																					   this.btnDelete,
																					   this.btnEnd,
																					   this.btnStart});
			this.grpSegments.Location = new System.Drawing.Point(8, 56);
			this.grpSegments.Name = "grpSegments";
			this.grpSegments.Size = new System.Drawing.Size(96, 200);
			this.grpSegments.TabIndex = 3;
			this.grpSegments.TabStop = false;
			this.grpSegments.Text = "Segments";
			// 
			// btnAbandon
			// 
			this.btnAbandon.Location = new System.Drawing.Point(8, 88);
			this.btnAbandon.Name = "btnAbandon";
			this.btnAbandon.TabIndex = 4;
			this.btnAbandon.Text = "Abandon";
			this.btnAbandon.Click += new System.EventHandler(this.btnAbandon_Click);
			// 
			// btnDeleteAll
			// 
			this.btnDeleteAll.Location = new System.Drawing.Point(8, 168);
			this.btnDeleteAll.Name = "btnDeleteAll";
			this.btnDeleteAll.TabIndex = 3;
			this.btnDeleteAll.Text = "Delete All";
			this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(8, 136);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.TabIndex = 2;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnEnd
			// 
			this.btnEnd.Location = new System.Drawing.Point(8, 56);
			this.btnEnd.Name = "btnEnd";
			this.btnEnd.TabIndex = 1;
			this.btnEnd.Text = "End";
			this.btnEnd.Click += new System.EventHandler(this.btnEnd_Click);
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(8, 24);
			this.btnStart.Name = "btnStart";
			this.btnStart.TabIndex = 0;
			this.btnStart.Text = "Start";
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// lblDistance
			// 
			this.lblDistance.Location = new System.Drawing.Point(8, 8);
			this.lblDistance.Name = "lblDistance";
			this.lblDistance.Size = new System.Drawing.Size(100, 16);
			this.lblDistance.TabIndex = 4;
			this.lblDistance.Text = "Distance:";
			this.lblDistance.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// mnuSegments
			// 
			this.mnuSegments.Popup += new System.EventHandler(this.mnuSegments_Popup);
			// 
			// EditSegmentsDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(458, 352);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblDistance,
																		  this.grpSegments,
																		  this.lblCursor,
																		  this.btnCancel,
																		  this.pnlMap,
																		  this.btnSave});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditSegmentsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "EditSegmentsDialog";
			this.grpSegments.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		public string Circuit
		{ 
			get
			{
				return m_circuit;
			}

			set
			{
				m_circuit = value;
				this.Text = ResMgr.GetString("frmEditSegments") + " " + m_circuit;

				m_mapfile = new CircuitMapFile(m_circuit);
				m_mapfile.Read();

				pnlMap.CircuitMap = m_mapfile.Map;
				// From here the panel's Segments list is the working copy; edits stay there and
				// reach the file only when Save is clicked.
				pnlMap.Segments.AddRange(m_mapfile.Segments);
				pnlMap.PenWidth = 8;
				pnlMap.ShowBeacon = true;
				pnlMap.ShowCursor = true;
				pnlMap.ShowSegments = true;

				btnDeleteAll.Enabled = pnlMap.Segments.Count > 0;
				// Sixteen is the number of slots btnSave_Click fills, so Start is blocked once the
				// panel holds that many segments.
				btnStart.Enabled = pnlMap.Segments.Count < 16;
			}
		}

		private void pnlMap_OnCursorMoved(object sender, CursorMovedEventArgs e)
		{
			m_distance = new LapDistance(e.Distance);
			lblCursor.Text = m_distance.ToString();

			MapSegment segment = pnlMap.GetSegmentAtCursor();
			// A segment whose Start equals its End counts as no segment under the cursor, so
			// Delete stays disabled there.
			btnDelete.Enabled = (segment.Start != segment.End);
		}

		#region Button Events

		private void btnStart_Click(object sender, System.EventArgs e)
		{
			StartSegment();
		}

		private void btnEnd_Click(object sender, System.EventArgs e)
		{
			EndSegment();
		}

		private void btnAbandon_Click(object sender, System.EventArgs e)
		{
			AbandonSegment();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			DeleteSegment();
		}

		private void btnDeleteAll_Click(object sender, System.EventArgs e)
		{
			// Delete All and the map cursor are switched off while the confirmation box is open,
			// then restored according to the answer.
			btnDeleteAll.Enabled = false;
			pnlMap.ShowCursor = false;

			DialogResult result = MessageBox.Show(ResMgr.GetString("msgDeleteAllSegments"), ResMgr.GetString("ProgramName"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.Yes)
			{
				pnlMap.Segments.Clear();
				pnlMap.Invalidate();
				// With the list empty, the sixteen-segment cap no longer blocks Start.
				btnStart.Enabled = true;
			}
			else
				btnDeleteAll.Enabled = true;

			// The cursor is shown again whichever answer was given.
			pnlMap.ShowCursor = false;
			pnlMap.ShowCursor = true;
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// Every one of the sixteen file slots is rewritten. With three panel segments, slots 0
			// to 2 receive them and slots 3 to 15 get zero-length segments, so a segment deleted
			// in the dialog is also cleared from the file.
			for (int index=0; index<16; index++)
			{
				if (index < pnlMap.Segments.Count)
					m_mapfile.Segments[index] = (MapSegment)pnlMap.Segments.ToArray()[index];
				else
					m_mapfile.Segments[index] = new MapSegment(0f, 0f);
			}
			m_mapfile.Write();

			// Setting DialogResult closes the modal dialog and reports OK to the caller; the
			// Cancel button reports Cancel through its own DialogResult.
			this.DialogResult = DialogResult.OK;
		}

		#endregion

		#region Segment Menu Events

		private void mnuSegments_Popup(object sender, System.EventArgs e)
		{
			// The menu is rebuilt on every popup, so each item's enabled state copies the matching
			// button at that moment and the menu never offers an action the buttons refuse.
			mnuSegments.MenuItems.Clear();

			MenuItem mnuStartSegment = new MenuItem(ResMgr.GetString("mnuStartSegment"));
			mnuStartSegment.Click += new EventHandler(this.mnuStartSegment_OnClick);
			mnuStartSegment.Enabled = btnStart.Enabled;
			mnuSegments.MenuItems.Add(mnuStartSegment);

			MenuItem mnuEndSegment = new MenuItem(ResMgr.GetString("mnuEndSegment"));
			mnuEndSegment.Click += new EventHandler(this.mnuEndSegment_OnClick);
			mnuEndSegment.Enabled = btnEnd.Enabled;
			mnuSegments.MenuItems.Add(mnuEndSegment);

			MenuItem mnuAbandonSegment = new MenuItem(ResMgr.GetString("mnuAbandonSegment"));
			mnuAbandonSegment.Click += new EventHandler(this.mnuAbandonSegment_OnClick);
			mnuAbandonSegment.Enabled = btnAbandon.Enabled;
			mnuSegments.MenuItems.Add(mnuAbandonSegment);

			mnuSegments.MenuItems.Add("-");
			MenuItem mnuDeleteSegment = new MenuItem(ResMgr.GetString("mnuDeleteSegment"));
			mnuDeleteSegment.Click += new EventHandler(this.mnuDeleteSegment_OnClick);
			mnuDeleteSegment.Enabled = btnDelete.Enabled;
			mnuSegments.MenuItems.Add(mnuDeleteSegment);
		}

		private void mnuStartSegment_OnClick(object sender, System.EventArgs e)
		{
			StartSegment();
		}

		private void mnuEndSegment_OnClick(object sender, System.EventArgs e)
		{
			EndSegment();
		}

		private void mnuAbandonSegment_OnClick(object sender, System.EventArgs e)
		{
			AbandonSegment();
		}

		private void mnuDeleteSegment_OnClick(object sender, System.EventArgs e)
		{
			DeleteSegment();
		}

		#endregion

		#region Segment Handling

		/// <summary>
		/// Enters the in-progress state: only End and Abandon are usable until one of them runs.
		/// </summary>
		private void StartSegment()
		{
			btnStart.Enabled = false;
			btnEnd.Enabled = true;
			btnAbandon.Enabled = true;

			pnlMap.StartSegment();
		}

		private void EndSegment()
		{
			btnEnd.Enabled = false;
			btnAbandon.Enabled = false;

			// The counts are read after the panel finishes the segment, so the new segment is
			// included in both checks.
			pnlMap.EndSegment();
			btnDeleteAll.Enabled = pnlMap.Segments.Count > 0;
			btnStart.Enabled = pnlMap.Segments.Count < 16;
		}

		private void AbandonSegment()
		{
			// Returns to the idle state without adding a segment.
			btnStart.Enabled = true;
			btnEnd.Enabled = false;
			btnAbandon.Enabled = false;

			pnlMap.AbandonSegment();
		}

		private void DeleteSegment()
		{
			// Delete stays disabled until the next cursor move checks again what lies under the
			// cursor.
			btnDelete.Enabled = false;
			pnlMap.DeleteSegmentAtCursor();

			if (pnlMap.Segments.Count == 0)
				btnDeleteAll.Enabled = false;
		}

		#endregion
	}
}
