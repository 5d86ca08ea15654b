/*
 * Drives printing and print preview for lap analysis pages through a single PrintDocument with its
 * page setup, preview and print dialogs. The caller assigns the tab pages, the current and
 * reference laps and Style, then calls OnPrintPreview or Print, and both reset the paging state in
 * PrepareDocument before the document raises its page events. Every page starts with DrawHeader,
 * which rebuilds m_headerbox; the content methods then lay out the area below it, using the left
 * three quarters for graphs or the large map and splitting the right quarter into cursor values on
 * top and a map below. Report tabs are paged row by row using m_reportindex, m_nextreportrow and
 * the m_morepages and m_reportstoprint flags.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using SelriNia.Utility;

namespace SelriNia.Podium
{
	public partial class PrintManager
	{
		#region private static data

		/// <summary>
		/// Overwritten by every constructor call, so Instance returns the most recently built
		/// manager, or null if none has been built yet.
		/// </summary>
		private static PrintManager m_instance=null;

		#endregion

		#region public enums

		/// <summary>
		/// PrepareDocument sets up paging state only for ChartsAndReports and SingleReport; the
		/// other styles keep whatever state the previous run left.
		/// </summary>
		public enum OutputStyle
		{
			None,
			ChartsAndReports,
			GraphsOnly,
			XYPlotOnly,
			HistogramsOnly,
			SingleReport,
			CircuitMapOnly
		}

		#endregion

		#region private contants

		private const double MM_IN_PRINTER_UNITS=3.937007874015748;
		/// <summary>
		/// In thousandths of an inch, so 100 is a tenth of an inch on every side.
		/// </summary>
		private	const int PAGE_MARGIN=100;
		#endregion

		#region private data
		// printing
		private	PrintDocument m_document=null;
		private	PageSetupDialog m_setupdlg=null;
		private	PrintPreviewDialog m_previewdlg=null;
		private	PrintDialog m_printdlg=null;

		private	int m_pagenumber=0;
		/// <summary>
		/// The page area that every Draw method divides into regions; it must be set before any of
		/// them runs.
		/// </summary>
		private	Rectangle m_frame;
		private	OutputStyle m_style;

		private	LapSpecification m_currentlap=null;
		private	LapSpecification m_referencelap=null;

		private	GraphTabPage m_graphs=null;
		private	XYPlotTabPage m_xyplots=null;
		private	HistogramTabPage m_histograms=null;
		private	ReportTabControl m_reports=null;
		private	CursorValuesTabPage m_cursorvalues=null;
		private	CircuitMapTabPage m_circuitmap=null;
		private	NotesTabPage m_notes=null;

		/// <summary>
		/// Replaced by each DrawHeader call; the content Draw methods take its Frame.Bottom as the
		/// top of their area, so the header must be drawn first on each page.
		/// </summary>
		private	HeaderLayout m_headerbox;

		/// <summary>
		/// Set to true in PrepareDocument and cleared by DrawReportPage once the last row of a
		/// single report has been drawn.
		/// </summary>
		private	bool m_morepages;
		private	int m_reportindex;
		/// <summary>
		/// Zero-based row at which the next report page starts; reset to 0 whenever a new report
		/// tab begins.
		/// </summary>
		private	int m_nextreportrow;

		/// <summary>
		/// Say which ChartsAndReports sections still have pages to come; of these, only the report
		/// flag is cleared here, by DrawReportPage after the last tab.
		/// </summary>
		private	bool m_graphstoprint;
		private	bool m_reportstoprint;
		private	bool m_histogramstoprint;
		private	bool m_xyplotstoprint;

		#endregion

		#region resource manager

		private	System.Resources.ResourceManager ResMgr;
		#endregion

		#region constructor
		public PrintManager()
		{

			m_instance=this;

			// Supplies the ProgramName, ProgramFullName and Version strings used in the document
			// name and the page header.
			ResMgr=new System.Resources.ResourceManager("SelriNia.Podium.PodiumStrings",typeof(PodiumPlus).Assembly);
			m_style=OutputStyle.None;

			// create the print objects
			m_document=new PrintDocument();
			m_setupdlg=new PageSetupDialog();
			m_previewdlg=new PrintPreviewDialog();
			m_printdlg=new PrintDialog();

			// attach the page print event handler to our document
			m_document.PrintPage+=new PrintPageEventHandler(this.OnPrintPage);
			// Runs before each page so that landscape is kept even when the paper size changes.
			m_document.QueryPageSettings+=new QueryPageSettingsEventHandler(this.OnQueryPageSettings);
			m_document.EndPrint+=new PrintEventHandler(this.OnEndPrint);

			// define default page margins in printer units
			int margins=(int)PrinterUnitConvert.Convert(PAGE_MARGIN,PrinterUnit.ThousandthsOfAnInch,PrinterUnit.Display);
			m_document.DefaultPageSettings.Margins.Top=margins;
			m_document.DefaultPageSettings.Margins.Bottom=margins;
			m_document.DefaultPageSettings.Margins.Left=margins;
			m_document.DefaultPageSettings.Margins.Right=margins;

			// set a larger dialog form size because we'll display
			// legal sized pages
			m_previewdlg.Document=m_document;
			m_previewdlg.ControlBox=true;
			m_previewdlg.StartPosition=FormStartPosition.CenterParent;
			// Working area of the screen that contains the origin; at 1920x1040 the preview opens
			// at 1440x780.
			Rectangle rc=Screen.GetWorkingArea(new Point(0,0));
			m_previewdlg.Height=(int)(rc.Height*.75f);
			m_previewdlg.Width=(int)(rc.Width*.75f);
			m_previewdlg.FormBorderStyle=FormBorderStyle.Sizable;
			
			// assign an acceptable icon for the top left
			// little form icon
			Icon ico=new Icon(typeof(PodiumPlus),"selrinia.ico");
			m_previewdlg.Icon=ico;

			// attach our document to the print dialog
			m_printdlg.Document=m_document;

			
			// available print options
			m_printdlg.AllowPrintToFile=false;
			// Only whole-document printing is offered: no selection, no page range and no printing
			// to a file.
			m_printdlg.AllowSelection=false;
			m_printdlg.AllowSomePages=false;


		}
		#endregion

		#region public methods

		public static PrintManager Instance()
		{
			return m_instance;
		}

		#endregion

		#region public properties

		public OutputStyle Style
		{
			get{return m_style;}
			set{m_style=value;}
		}

		public LapSpecification CurrentLap
		{
			get{return m_currentlap;}
			set{m_currentlap=value;}
		}


		public LapSpecification ReferenceLap
		{
			get{return m_referencelap;}
			set{m_referencelap=value;}
		}

		public GraphTabPage Graphs
		{
			get{return m_graphs;}
			set{m_graphs=value;}
		}

		public XYPlotTabPage XYPlots
		{
			get{return m_xyplots;}
			set{m_xyplots=value;}
		}

		public HistogramTabPage Histograms
		{
			get{return m_histograms;}
			set{m_histograms=value;}
		}

		public ReportTabControl Reports
		{
			get{return m_reports;}
			set{m_reports=value;}
		}

		public CursorValuesTabPage CursorValues
		{
			get{return m_cursorvalues;}
			set{m_cursorvalues=value;}
		}

		public CircuitMapTabPage CircuitMap
		{
			get{return m_circuitmap;}
			set{m_circuitmap=value;}

		}

		public NotesTabPage Notes
		{
			get{return m_notes;}
			set{m_notes=value;}
		}

		#endregion

		#region event handlers
		/// <summary>
		/// Opens page setup fixed to landscape. When the regional unit is metric, the margins are
		/// scaled by 2.54 before the dialog is shown and divided back only if the dialog is not
		/// confirmed; after OK they stay as the dialog returned them. For example, a margin of 10
		/// is shown as (int)25.4 = 25.
		/// </summary>
		public void OnPageSetup(object sender, System.EventArgs e)
		{
			m_setupdlg.Document=m_document;
			m_setupdlg.AllowOrientation=false;
			m_setupdlg.PageSettings.Landscape=true;

			// get regional settings and decide what measurement unit we use
			bool metric=false;
			try
			{
				Microsoft.Win32.RegistryKey rk=Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Control Panel");
				Microsoft.Win32.RegistryKey rk2=rk.OpenSubKey(@"International");
				string measurement=(string)rk2.GetValue("iMeasure");
				// An iMeasure of "1" counts as non-metric, and any other value, including a
				// missing one (null), counts as metric.
				if(measurement=="1"){ metric=false;}
				else{ metric=true;}
			}
			catch
			{
				// Reached when the registry lookup throws, for example when a missing key yields
				// null and the chained OpenSubKey call fails.
				metric=RegionInfo.CurrentRegion.IsMetric;
			}

			if(metric==true)
			{
				// convert margins to millimeters (1 inch size)
				m_setupdlg.PageSettings.Margins.Top=(int)(m_setupdlg.PageSettings.Margins.Top*2.54);
				m_setupdlg.PageSettings.Margins.Bottom=(int)(m_setupdlg.PageSettings.Margins.Bottom*2.54);
				m_setupdlg.PageSettings.Margins.Left=(int)(m_setupdlg.PageSettings.Margins.Left*2.54);
				m_setupdlg.PageSettings.Margins.Right=(int)(m_setupdlg.PageSettings.Margins.Right*2.54);
			}

			// call up the settings dialog
			if(m_setupdlg.ShowDialog()!=DialogResult.OK)
			{
				if(metric==true)
				{		
					// convert margins back to inches for print engine
					m_setupdlg.PageSettings.Margins.Top=(int)(m_setupdlg.PageSettings.Margins.Top/2.54);
					m_setupdlg.PageSettings.Margins.Bottom=(int)(m_setupdlg.PageSettings.Margins.Bottom/2.54);
					m_setupdlg.PageSettings.Margins.Left=(int)(m_setupdlg.PageSettings.Margins.Left/2.54);
					m_setupdlg.PageSettings.Margins.Right=(int)(m_setupdlg.PageSettings.Margins.Right/2.54);
				}
			}
		}

		/// <summary>
		/// Paging restarts each time the preview opens, because the preview renders the document
		/// anew.
		/// </summary>
		public void OnPrintPreview(object sender, System.EventArgs e)
		{
			PrepareDocument();

			m_previewdlg.ShowDialog();

		}
	
		/// <summary>
		/// Paging state is reset only after the user confirms the dialog; cancelling leaves the
		/// document untouched.
		/// </summary>
		public void Print()
		{
			if(m_printdlg.ShowDialog()==DialogResult.OK)
			{
				PrepareDocument();
				m_document.Print();
			}
		}

		private void OnQueryPageSettings(object sender, QueryPageSettingsEventArgs e)
		{
			// maintain landscape even between different sizes
			e.PageSettings.Landscape=true;
		}

		private void OnEndPrint(object sender, PrintEventArgs e)
		{
		}

		#endregion
	
		#region private methods

		/// <summary>
		/// Requires CurrentLap to be set, because the document name reads its Circuit.
		/// ChartsAndReports sets a flag for each section that exists, and reports count only when
		/// there is at least one tab. SingleReport starts at the selected tab and needs Reports to
		/// be set.
		/// </summary>
		private void PrepareDocument()
		{
			m_document.DocumentName=ResMgr.GetString("ProgramName")+" - "+CurrentLap.Circuit;
			m_pagenumber=1;
			m_morepages=true;

			if(Style==OutputStyle.ChartsAndReports)
			{
				m_graphstoprint=(Graphs!=null);
				m_histogramstoprint=(Histograms!=null);
				m_xyplotstoprint=(XYPlots!=null);
				m_reportstoprint=(Reports!=null && Reports.TabCount>0);

				// initialize report data
				m_reportindex=0;
				m_nextreportrow=0;
			}
			else if(Style==OutputStyle.SingleReport)
			{
				m_reportindex=this.Reports.SelectedIndex;
				m_nextreportrow=0;
			}

		}

		private void DrawHeader(Graphics g)
		{
			DrawHeader(g,"");
		}	
	
		/// <summary>
		/// Writes the program, version and circuit line at the top left of the frame, adding " -
		/// name" only for a non-empty name, then draws the lap header box and keeps it in
		/// m_headerbox for the content methods.
		/// </summary>
		private void DrawHeader(Graphics g, string name)
		{
			Font font=new Font("Trebuchet MS",10);
			// draw version string and file name
			string str=ResMgr.GetString("ProgramFullName")+" ("+ResMgr.GetString("Version")+") - "+CurrentLap.Circuit;

			// add a report section name if given
			if(name!=String.Empty)
			{
				str=str+" - "+name;
			}

			g.DrawString(str,font,Brushes.Black,m_frame.Left,m_frame.Top);

			// place the lap header data
			m_headerbox=new HeaderLayout(m_frame);
			m_headerbox.CurrentLap=CurrentLap;
			m_headerbox.ReferenceLap=ReferenceLap;
			m_headerbox.Draw(g);
		}

		/// <summary>
		/// Fills the left three quarters of the width below the header; with a frame 1000 wide the
		/// graphs get 750, which leaves the right quarter to the cursor values and the map.
		/// </summary>
		private void DrawGraphs(Graphics g)
		{
			if(Graphs!=null)
			{
				// place and draw graphs
				Rectangle rc=new Rectangle(m_frame.Left,m_headerbox.Frame.Bottom,
					(int)(0.75f*m_frame.Width),m_frame.Height-m_headerbox.Frame.Bottom);

				GraphLayout graphs=new GraphLayout(rc, m_graphs);
				graphs.CurrentLap=CurrentLap;
				graphs.ReferenceLap=ReferenceLap;
				graphs.Draw(g);
			}
		}

		private void DrawXYPlots(Graphics g)
		{
			if(XYPlots!=null)
			{
				// place and draw graphs
				Rectangle rc=new Rectangle(m_frame.Left,m_headerbox.Frame.Bottom,
					m_frame.Width,m_frame.Height-m_headerbox.Frame.Bottom);

				XYPlotLayout xyplot=new XYPlotLayout(rc,m_xyplots);
				xyplot.CurrentLap=CurrentLap;
				xyplot.ReferenceLap=ReferenceLap;
				xyplot.Draw(g);
			}
		}

		private void DrawHistograms(Graphics g)
		{
			if(Histograms!=null)
			{
				// place and draw graphs
				Rectangle rc=new Rectangle(m_frame.Left,m_headerbox.Frame.Bottom,
					m_frame.Width,m_frame.Height-m_headerbox.Frame.Bottom);

				HistogramLayout histogram=new HistogramLayout(rc,Histograms);
				histogram.CurrentLap=CurrentLap;
				histogram.ReferenceLap=ReferenceLap;
				histogram.Draw(g);
			}
		}

		/// <summary>
		/// Occupies the right quarter of the width and the upper half of the height below the
		/// header; with Right 1050 and Width 1000, it starts at x 800 and is 250 wide.
		/// </summary>
		private void DrawCursorValues(Graphics g)
		{
				// place and draw cursor values
				Point ptAT=new Point((int)((float)m_frame.Right-0.25f*m_frame.Width),m_headerbox.Frame.Bottom);
				Size sAT=new Size(m_frame.Right-ptAT.X,(int)(0.5f*(m_frame.Height-m_headerbox.Frame.Bottom)));
				Rectangle rcAT=new Rectangle(ptAT,sAT);
				CursorValuesLayout atv=new CursorValuesLayout(rcAT,m_cursorvalues);
				atv.Draw(g);
		}

		/// <summary>
		/// Fills the right quarter from halfway down the area below the header to the bottom, the
		/// same slot DrawMapSegments uses; PrintGraphs puts the map here, while PrintCircuitMap
		/// puts the segments here.
		/// </summary>
		private void DrawSmallCircuitMap(Graphics g)
		{
				// place and draw circuit map
				Point ptAT=new Point((int)((float)m_frame.Right-0.25f*m_frame.Width),
					(int)(0.5f*(m_frame.Height-m_headerbox.Frame.Bottom))+m_headerbox.Frame.Bottom);
				Size sAT=new Size(m_frame.Right-ptAT.X,m_frame.Height-ptAT.Y);
				Rectangle rcAT=new Rectangle(ptAT,sAT);
				CircuitMapLayout at=new CircuitMapLayout(rcAT,this.m_circuitmap);
				at.Draw(g);
		}

		private void DrawMapSegments(Graphics g)
		{
				// place and draw segments
				Point pt=new Point((int)((float)m_frame.Right-0.25f*m_frame.Width),
					(int)(0.5f*(m_frame.Height-m_headerbox.Frame.Bottom))+m_headerbox.Frame.Bottom);
				Size s=new Size(m_frame.Right-pt.X,m_frame.Height-pt.Y);
				Rectangle rc=new Rectangle(pt,s);
				MapSegmentLayout seg=new MapSegmentLayout(rc,m_circuitmap);
				seg.Draw(g);
		}
		/// <summary>
		/// Takes the same left three-quarter area that DrawGraphs uses, because on the map page the
		/// map replaces the graphs.
		/// </summary>
		private void DrawLargeCircuitMap(Graphics g)
		{
			// place and draw circuit map
			Rectangle rc=new Rectangle(m_frame.Left,m_headerbox.Frame.Bottom,
				(int)(0.75f*m_frame.Width),m_frame.Height-m_headerbox.Frame.Bottom);

			CircuitMapLayout at=new CircuitMapLayout(rc,m_circuitmap);
			at.Draw(g);
		}

		/// <summary>
		/// Draws as many rows as fit, starting at m_nextreportrow, then moves the cursor on. With
		/// 120 rows and 50 per page, the pages cover rows 0-49, 50-99 and 100-119. After the last
		/// row, a single report ends the printout; otherwise the next tab starts at row 0, or,
		/// after the last tab, the report flag is cleared.
		/// </summary>
		private void DrawReportPage(Graphics g, ReportTabPage report)
		{
			Rectangle rc=new Rectangle(m_frame.Left,m_headerbox.Frame.Bottom,
				m_frame.Width,m_frame.Height-m_headerbox.Frame.Bottom);

			ReportLayout rl=new ReportLayout(rc,report);

			// get maximum number of rows that fit on a printed page
			int max=rl.MaxRows(g);

			// set the boundaries
			rl.FirstRow=m_nextreportrow;
			rl.LastRow=rl.FirstRow+max;
			// LastRow is inclusive and clamped to the final row; an empty report gives -1, so it
			// is treated as already complete.
			rl.LastRow=Math.Min(rl.FirstRow+max,report.RowCount)-1;

			rl.Draw(g);

			// check for more data pages
			if(rl.LastRow<report.RowCount-1)
			{
				// more data exists i.e. we didn't print the last row
				m_nextreportrow=rl.LastRow+1;
			}
			else
			{
				// this page is complete/no more data
				if(Style==OutputStyle.SingleReport)
				{
					m_morepages=false;
				}
				else // broad report printing
				{
					// check for more reports
					if(m_reportindex<Reports.TabCount-1)
					{
						m_reportindex++;
						m_nextreportrow=0;
					}
					else
					{
						// no more reports
						m_reportstoprint=false;
					}
				}
			}
		}

		/// <summary>
		/// The header must come first, because the three regions below it are placed from
		/// m_headerbox.
		/// </summary>
		private void PrintGraphs(Graphics g)
		{
			DrawHeader(g);
			DrawGraphs(g);
			DrawCursorValues(g);
			DrawSmallCircuitMap(g);
		}

		private void PrintXYPlots(Graphics g)
		{
			DrawHeader(g);
			DrawXYPlots(g);
		}

		private void PrintHistograms(Graphics g)
		{
			DrawHeader(g);
			DrawHistograms(g);
		}

		/// <summary>
		/// Prints the tab at m_reportindex, which must be a ReportTabPage, and puts its text into
		/// the header.
		/// </summary>
		private void PrintNextReportPage(Graphics g)
		{
			ReportTabPage report=(ReportTabPage)Reports.TabPages[m_reportindex];
			DrawHeader(g,report.Text);
			DrawReportPage(g,report);
		}

		/// <summary>
		/// Lays out the large map on the left, cursor values at the top right and map segments at
		/// the bottom right, all placed below the header.
		/// </summary>
		private void PrintCircuitMap(Graphics g)
		{
			DrawHeader(g);
			DrawLargeCircuitMap(g);
			DrawCursorValues(g);
			DrawMapSegments(g);
		}
	

		#endregion
				
	}
}
