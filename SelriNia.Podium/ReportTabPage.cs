using System;
using System.IO;
using System.Resources;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace SelriNia.Podium
{
	/// <summary>
	/// Base for a tab holding one report: a details ListView with a context menu for closing,
	/// switching style, exporting and printing. Derived classes fill the rows and supply
	/// SetupHeadings.
	/// </summary>
	public abstract class ReportTabPage : TabPage
	{
		public enum ReportStyles
		{
			None = 0,
			MinMax,
			Speed,
			Split,
			Summary
		}

		protected ReportStyles m_style;
		protected bool m_requiressegments;
		protected LapSpecification m_currentlap;
		protected LapData m_currentlapdata;
		protected LapSpecification m_referencelap;
		protected LapData m_referencelapdata;
		protected ArrayList m_segments;
		protected ListView lvuReport;
		protected ContextMenu mnuReport;

		protected ResourceManager ResMgr;

		/// <summary>
		/// ResMgr and lvuReport are set before SetupHeadings, which runs the derived override
		/// before the derived constructor body. Overrides may rely only on what this constructor
		/// has already set.
		/// </summary>
		public ReportTabPage()
		{
			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", 
				typeof(PodiumPlus).Assembly);

			lvuReport = new ListView();
			lvuReport.Parent = this;
			lvuReport.BackColor = Color.White;
			lvuReport.BorderStyle = BorderStyle.FixedSingle;
			lvuReport.Dock = DockStyle.Fill;
			lvuReport.View = View.Details;
			lvuReport.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			lvuReport.GridLines = true;
			lvuReport.FullRowSelect = true;
			
			mnuReport = new ContextMenu();
			lvuReport.ContextMenu = mnuReport;
			// The menu is rebuilt on every popup, so style ticks and enabled states follow the
			// reports open at that moment.
			mnuReport.Popup += new EventHandler(mnuReport_OnPopup);

			m_segments = new ArrayList();

			SetupHeadings();
		}

		/// <summary>
		/// Indicates the report style of the table.
		/// </summary>
		public ReportStyles Style
		{
			get { return m_style; }
			set { m_style = value; }
		}

		/// <summary>
		/// Indicates the data for the current lap.
		/// </summary>
		public LapData CurrentLapData
		{
			get { return m_currentlapdata; }
			set { m_currentlapdata = value; }
		}

		/// <summary>
		/// Indicates the data for the reference lap.
		/// </summary>
		public LapData ReferenceLapData
		{
			get { return m_referencelapdata; }
			set { m_referencelapdata = value; }
		}

		/// <summary>
		/// Indicates the map segment information.
		/// </summary>
		public ArrayList Segments
		{
			get { return m_segments; }
			set { m_segments = value; }
		}

		/// <summary>
		/// Indicates whether the table style requires map segments.
		/// </summary>
		public bool RequiresSegments
		{
			get { return m_requiressegments; }
			set { m_requiressegments = value; }
		}

		#region Public Methods

		/// <summary>
		/// Exports the contents of the report to a comma separated values (CSV) file.
		/// </summary>
		/// <param name="filename"></param>
		public void ToCSVFile(string filename)
		{
			// A failure to open the file is raised to the caller. Errors while writing are shown
			// in a message box and not rethrown, which can leave a partial file. An existing file
			// is overwritten.
			StreamWriter writer = new StreamWriter(filename);
			try
			{
				// Writes a header line of column captions, then one line per row. Commas go only
				// between cells, never after the last one.
				for (int i = 0; i < lvuReport.Columns.Count; i++)
				{
					writer.Write(lvuReport.Columns[i].Text);
					if (i < lvuReport.Columns.Count - 1)
					{
						writer.Write(",");
					}
				}
				writer.WriteLine();

				for (int r = 0; r < lvuReport.Items.Count; r++)
				{
					for (int i = 0; i < lvuReport.Items[r].SubItems.Count; i++)
					{
						writer.Write(lvuReport.Items[r].SubItems[i].Text);
						if (i < lvuReport.Items[r].SubItems.Count - 1)
						{
							writer.Write(",");
						}
					}
					writer.WriteLine();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(ResMgr.GetString("errExportToExcel") + e.Message, 
					ResMgr.GetString("ProgramName"), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
			}
			finally
			{
				writer.Close();
			}
		}

		#endregion

		#region	Abstract Interface

		/// <summary>
		/// Repopulate the report by setting the data to be used in a new report.
		/// </summary>
		public abstract void RefreshContents();

		/// <summary>
		/// Re-format the report and repopulate the report.
		/// </summary>
		public abstract void SettingsChanged();

		/// <summary>
		/// Recalculate all segment data contained in the report.
		/// </summary>
		public abstract void MapSegmentsChanged();

		/// <summary>
		/// Recolour the appropriate parts of the report.
		/// </summary>
		public abstract void GraphColoursChanged();
		
		/// <summary>
		/// Sets up the headings of the report for a new report.
		/// </summary>
		protected abstract void SetupHeadings();

		/// <summary>
		/// Indicates the current lap displayed by the report.
		/// </summary>
		public abstract LapSpecification CurrentLap
		{
			get;
			set;
		}

		/// <summary>
		/// Indicates the reference lap displayed by the report.
		/// </summary>
		public abstract LapSpecification ReferenceLap
		{
			get;
			set;
		}

		#endregion

		#region Properties and Methods to make derivation easier

		public ListView ListView
		{
			get { return lvuReport; }
		}

		public int RowCount
		{
			get { return lvuReport.Items.Count; }
		}

		/// <summary>
		/// Counts the subitems of the first row, item text included, so a row added by AddRow(name,
		/// 6) gives 7. With no rows it returns 0, even if columns exist.
		/// </summary>
		public int ColumnCount
		{
			get
			{
				// There must be at least one row to calculate the column count
				int columns = 0;
				if (RowCount > 0)
				{
					columns = lvuReport.Items[0].SubItems.Count;
				}
				return columns;
			}
		}

		/// <summary>
		/// Adds the given number of "-" cells after the heading cell, so a row has columns + 1
		/// cells. UseItemStyleForSubItems is off so each cell can take its own colour.
		/// </summary>
		protected void AddRow(string heading, int columns)
		{
			ListViewItem lvi = new ListViewItem(heading);
			lvi.UseItemStyleForSubItems = false;
			for (int i = 0; i < columns; i++)
			{
				lvi.SubItems.Add("-");
			}
			lvuReport.Items.Add(lvi);
		}

		/// <summary>
		/// Rebuilds Segments to cover the lap with sorted map segments plus gap segments between
		/// them. For example, segments 100-200 and 250-400 on a map of length 500 give "Start to 1"
		/// 0-100, "Segment 1" 100-200, "1 to 2" 200-250, "Segment 2" 250-400 and "2 to Finish"
		/// 400-500.
		/// </summary>
		protected void LoadSegments(string circuit)
		{
			Segments.Clear();

			CircuitMapFile mapfile = new CircuitMapFile(circuit);
			if (mapfile.Exists)
			{
				mapfile.Read();

				// Remove zero length segments.
				ArrayList list = new ArrayList();
				if (mapfile.Segments != null)
				{
					foreach (MapSegment item in mapfile.Segments)
					{
						if (item != null && item.Start != item.End)
						{
							list.Add(item);
						}
					}
				}

				// Make sure the data is sorted correctly - the lamely written UI may add items out of order!
				if (list.Count > 0)
				{
					// ArrayList.Sort relies on MapSegment's comparison and throws if the segments
					// cannot be compared.
					list.Sort();

					for (int i = 0; i < list.Count; i++)
					{
						MapSegment item = (MapSegment) list[i];
						
						if (i == 0)
						{
							if (item.Start > 0)
							{
								ReportSegment segment = new ReportSegment("Start to 1", 0, item.Start);
								Segments.Add(segment);
							}
						}
						else
						{
							MapSegment previous = (MapSegment) list[i - 1];
							if (item.Start != previous.End)
							{
								ReportSegment segment = 
									new ReportSegment(((i).ToString()) + " to " + ((i + 1).ToString()), previous.End, item.Start);
								Segments.Add(segment);
							}
						}
						
						ReportSegment segment2 = new ReportSegment("Segment " + (i + 1).ToString(), item.Start, item.End);
						Segments.Add(segment2);
					}

					// Last segment to finish.
					MapSegment finish = (MapSegment) list[list.Count - 1];
					if (finish.End < mapfile.Map.Length)
					{
						ReportSegment segment = new ReportSegment(list.Count.ToString() + " to Finish", finish.End, mapfile.Map.Length);
						Segments.Add(segment);
					}
				}
				else
				{
					// When no segments remain after filtering, a single "Start to Finish" segment
					// with bounds 0 and 0 is used, the same as when no map file exists.
					ReportSegment segment = new ReportSegment("Start to Finish", 0, 0);
					Segments.Add(segment);
				}
			}
			else
			{
				// No map segment data available.
				// Dirty solution is to simulate the entire length of the track as a segment...
				ReportSegment segment = new ReportSegment("Start to Finish", 0, 0);
				Segments.Add(segment);
			}
		}

		/// <summary>
		/// Reads the whole session file on each call; the lap is picked by lap.Lap.FileIndex.
		/// </summary>
		protected LapData LoadLapData(LapSpecification lap)
		{
			SessionFile sessionfile = new SessionFile(lap.Session);
			sessionfile.Read();
			LapData lapdata = sessionfile.GetLapData(lap.Lap.FileIndex);

			return lapdata;
		}

		#endregion

		#region Event Handlers

		#region mnuReport

		protected void mnuReport_OnPopup(object sender, EventArgs e)
		{
			mnuReport.MenuItems.Clear();

			MenuItem mnuClose = new MenuItem(ResMgr.GetString("mnuClose"));
			mnuClose.Click += new EventHandler(mnuClose_OnClick);
			mnuReport.MenuItems.Add(mnuClose);

			mnuReport.MenuItems.Add("-");

			MenuItem mnuStyle = new MenuItem(ResMgr.GetString("mnuStyle"));
			mnuStyle.Popup += new EventHandler(mnuStyle_OnPopup);
			mnuReport.MenuItems.Add(mnuStyle);

			// Add an EMPTY menu item to indicate that the sub menu needs to be populated
			// just before it is displayed.
			MenuItem mnuEmpty = new MenuItem(ResMgr.GetString("mnuEmpty"));
			mnuEmpty.Enabled = false;
			mnuStyle.MenuItems.Add(mnuEmpty);

			mnuReport.MenuItems.Add("-");

			MenuItem mnuExport = new MenuItem(ResMgr.GetString("mnuExportToExcel"));
			mnuExport.Click += new EventHandler(mnuExport_OnClick);
			mnuReport.MenuItems.Add(mnuExport);

			mnuReport.MenuItems.Add("-");

			MenuItem mnuPrint = new MenuItem(ResMgr.GetString("mnuFilePrint"));
			mnuPrint.Click += new EventHandler(mnuPrint_OnClick);
			mnuReport.MenuItems.Add(mnuPrint);
		}

		/// <summary>
		/// Assumes the parent is a ReportTabControl; any other parent type throws
		/// InvalidCastException.
		/// </summary>
		protected void mnuClose_OnClick(object sender, EventArgs e)
		{
			((ReportTabControl) this.Parent).RemoveReport(this.Style);
		}

		protected void mnuStyle_OnPopup(object sender, EventArgs e)
		{
			MenuItem mnu = (MenuItem) sender;
			mnu.MenuItems.Clear();

			MenuItem mnuStyleMinMax = new MenuItem(ResMgr.GetString("tabMinMaxReport"));
			mnuStyleMinMax.Checked = (this.Style == ReportStyles.MinMax);
			// A style can be chosen only if it is this tab's own style or no tab of that style
			// exists, so each style appears at most once.
			mnuStyleMinMax.Enabled = mnuStyleMinMax.Checked || 
				!ReportTabControl.Instance().ReportExists(ReportStyles.MinMax);
			mnuStyleMinMax.Click += new EventHandler(mnuStyleMinMax_OnClick);
			mnu.MenuItems.Add(mnuStyleMinMax);

			MenuItem mnuStyleSpeed = new MenuItem(ResMgr.GetString("tabSpeedReport"));
			mnuStyleSpeed.Checked = (Style == ReportStyles.Speed);
			mnuStyleSpeed.Enabled = mnuStyleSpeed.Checked || 
				!ReportTabControl.Instance().ReportExists(ReportStyles.Speed);
			mnuStyleSpeed.Click += new EventHandler(mnuStyleSpeed_OnClick);
			mnu.MenuItems.Add(mnuStyleSpeed);

			MenuItem mnuStyleSplit = new MenuItem(ResMgr.GetString("tabSplitReport"));
			mnuStyleSplit.Checked = (Style == ReportStyles.Split);
			mnuStyleSplit.Enabled = mnuStyleSplit.Checked || 
				!ReportTabControl.Instance().ReportExists(ReportStyles.Split);
			mnuStyleSplit.Click += new EventHandler(mnuStyleSplit_OnClick);
			mnu.MenuItems.Add(mnuStyleSplit);

			MenuItem mnuStyleSummary = new MenuItem(ResMgr.GetString("tabSummaryReport"));
			mnuStyleSummary.Checked = (Style == ReportStyles.Summary);
			mnuStyleSummary.Enabled = mnuStyleSummary.Checked ||
				!ReportTabControl.Instance().ReportExists(ReportStyles.Summary);
			mnuStyleSummary.Click += new EventHandler(mnuStyleSummary_OnClick);
			mnu.MenuItems.Add(mnuStyleSummary);
		}
		
		protected void mnuStyleMinMax_OnClick(object sender, EventArgs e)
		{
			ReportTabControl.Instance().ChangeReport(this.Style, ReportStyles.MinMax);
		}

		protected void mnuStyleSpeed_OnClick(object sender, EventArgs e)
		{
			ReportTabControl.Instance().ChangeReport(Style, ReportStyles.Speed);
		}

		protected void mnuStyleSplit_OnClick(object sender, EventArgs e)
		{
			ReportTabControl.Instance().ChangeReport(Style, ReportStyles.Split);
		}

		protected void mnuStyleSummary_OnClick(object sender, EventArgs e)
		{
			ReportTabControl.Instance().ChangeReport(Style, ReportStyles.Summary);
		}

		protected void mnuExport_OnClick(object sender, EventArgs e)
		{
			ReportTabControl.Instance().ExportToExcel();
		}

		protected  void mnuPrint_OnClick(object sender, EventArgs e)
		{
			ReportTabControl.Instance().PrintReport();
		}
		#endregion
		#endregion
	}
}
