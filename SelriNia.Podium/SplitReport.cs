/*
 * Builds a table of split times, with one row for each timed lap in the current lap's session and
 * one column per map segment, followed by the lap time and the gap to the session's best lap.
 * RefreshContents recreates the columns from the segment list, rereads the session file and fills
 * the lap rows. It then adds two computed rows: an ideal lap made of the best time in each
 * segment, and the fastest run of consecutive segments across two adjacent rows. Both searches
 * parse times back out of the lap rows' cell text, so AddLaps has to run before them. The
 * reference lap is ignored, and the table is rebuilt only when the circuit or the session changes.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Text;

namespace SelriNia.Podium
{
	public class SplitReportTabPage : ReportTabPage
	{
		const int COL_LAP_TIME = 1;
		const int COL_GAP_TO_FASTEST = 2;
		/// <summary>
		/// Counts the lap-time and gap columns that follow the segment columns, so each row is
		/// given Segments.Count + MAX_COLS value cells.
		/// </summary>
		const int MAX_COLS = 2;
		
		public SplitReportTabPage()
		{
			this.Text = ResMgr.GetString( "tabSplitReport" );
			Style = ReportStyles.Split;
			RequiresSegments = true;
		}

		public override LapSpecification CurrentLap
		{
			get { return m_currentlap; }
			set
			{
				// The previous value is kept so the circuit and session can be compared after
				// m_currentlap has been replaced.
				LapSpecification oldvalue = m_currentlap;
				m_currentlap = value;
				if( value == null )
				{
					lvuReport.Items.Clear();
				}
				else if( oldvalue == null || oldvalue.Circuit != value.Circuit )
				{
					// A new circuit means a different segment list and therefore a different set
					// of columns, so the segments are reloaded before rebuilding.
					LoadSegments( value.Circuit );
					RefreshContents();
				}
				else if( oldvalue.Session != value.Session )
				{
					RefreshContents();
				}
			}
		}

		public override LapSpecification ReferenceLap
		{
			get { return m_referencelap; }
			// Assignments are discarded, so ReferenceLap keeps whatever m_referencelap already
			// holds.
			set {}
		}

		public override void RefreshContents()
		{
            lvuReport.Clear();
			// Sorting stays off while rows are added, so each new row is the last item; AddLaps
			// switches on ascending sort by first-column text once the lap rows are filled.
			lvuReport.Sorting = SortOrder.None;
			lvuReport.Columns.Add( ResMgr.GetString( "lvuLap" ), -1, HorizontalAlignment.Left );
			foreach( ReportSegment segment in Segments )
			{
				lvuReport.Columns.Add( segment.Name, -2, HorizontalAlignment.Right );
			}
			lvuReport.Columns.Add( ResMgr.GetString( "lvuLapTime" ), -2, HorizontalAlignment.Right );
			lvuReport.Columns.Add( ResMgr.GetString( "lvuGapToFastest" ), 85, HorizontalAlignment.Right );
			// Needs a current lap, and the session file is read again on every refresh.
			SessionFile session = new SessionFile( CurrentLap.Session );
			session.Read();
			AddLaps( session );
			ListViewItem ideallap = FindIdealLap( session );
			ListViewItem rollinglap = FindBestRollingLap( session );
			// The computed rows are added only after both searches have run, so the searches scan
			// lap rows alone.
			lvuReport.Items.Add( ideallap );
			lvuReport.Items.Add( rollinglap );
		}

		public override void SettingsChanged()
		{
			
		}


		public override void MapSegmentsChanged()
		{
			LoadSegments( CurrentLap.Circuit );
			foreach( ReportSegment segment in Segments )
			{
				segment.CurrentLapData = CurrentLapData;
				segment.ReferenceLapData = ReferenceLapData;
			}
			RefreshContents();
		}

		public override void GraphColoursChanged()
		{
			
		}

		protected override void SetupHeadings()
		{
			
		}

		private void AddLaps( SessionFile session )
		{
			LapInfo[] laps = session.GetLapDetails();
			foreach( LapInfo lap in laps )
			{
				// Only laps that are not in-laps and have a positive number get a row.
				if( !lap.Time.IsInLap && lap.Number > 0 )
				{
					string lapinfo = lap.ToString();
					if( lap.IsFastest )
						lapinfo += " *";
					AddRow( lapinfo, Segments.Count + MAX_COLS );
					// Because sorting is off at this point, the row just added is at index irow-1.
					int irow = lvuReport.Items.Count;
					LapData data = session.GetLapData( lap.FileIndex );
					LapTime liptime = new LapTime( 0 );
					for(int iseg = 0; iseg < Segments.Count; iseg++ )
					{
						ReportSegment segment = (ReportSegment)Segments[iseg];
						SegmentDetails segdets = new SegmentDetails( data, segment.Segment.Start, segment.Segment.End );
						// Every segment except the last shows its measured time, and the last one
						// shows the lap time minus the sum of the others, so the splits add up
						// exactly; a lap of 60 with earlier splits of 20 and 25 gives 15 for the
						// last.
						if( iseg != Segments.Count-1 )
						{
							liptime += segdets.ElapsedTime;
							// The column is iseg+1 because column 0 holds the lap label.
							lvuReport.Items[irow-1].SubItems[iseg+1].Text = segdets.ElapsedTime.ToString();
						}
						else
						{
							liptime = lap.Time - liptime;
							lvuReport.Items[irow-1].SubItems[iseg+1].Text = liptime.ToString();
						}
					}
					lvuReport.Items[irow-1].SubItems[Segments.Count+1].Text = lap.Time.ToString();
					// Measured against the session's best lap time, so the fastest lap shows a gap
					// of zero.
					LapTime gaptofastest = lap.Time - session.ParameterFrame.BestLapTime;
					lvuReport.Items[irow-1].SubItems[Segments.Count + 2].Text = gaptofastest.ToString();
				}
			}
			lvuReport.Sorting = SortOrder.Ascending;
		}

		private ListViewItem FindIdealLap( SessionFile session )
		{
			ListViewItem lapitem = new ListViewItem( ResMgr.GetString( "lvuFastestIdeal" ) );
			LapTime ideallaptime = new LapTime( 0 );
			LapTime laptime;
			// For each segment column, the smallest time across the lap rows is found, and these
			// minimums are summed into the ideal lap time.
			for( int iseg = 1; iseg < Segments.Count+1; iseg++ )
			{
				int irow = 0;
				// Any lap time below this seed replaces it; with no rows the seed itself becomes
				// the segment time. Because the comparison is strict, a tie keeps the first row
				// found.
				LapTime segmenttime = new LapTime( 119999 );
				for( int ilap = 0; ilap < lvuReport.Items.Count; ilap++ )
				{
					laptime = LapTime.Parse(lvuReport.Items[ilap].SubItems[iseg].Text);
					if( laptime < segmenttime )
					{
						irow = ilap;
						segmenttime = laptime;
					}
				}
				lapitem.SubItems.Add( segmenttime.ToString() );
				// With no rows there is no cell to highlight, so the best cell is marked white on
				// black only when rows exist.
				if( lvuReport.Items.Count > 0 )
				{
					lvuReport.Items[irow].SubItems[iseg].ForeColor = Color.White;
					lvuReport.Items[irow].SubItems[iseg].BackColor = Color.Black;
				}
				ideallaptime += segmenttime;
			}
			lapitem.SubItems.Add( ideallaptime.ToString() );
			LapTime gaptofastest = ideallaptime - session.ParameterFrame.BestLapTime;
			lapitem.SubItems.Add( gaptofastest.ToString() );
			return lapitem;
		}

		private ListViewItem FindBestRollingLap( SessionFile session )
		{
			LapTime bestrollinglap = new LapTime( 119999 );
			int irow = 0;
			int iseg = 0;
			for( int ilap = 0; ilap < lvuReport.Items.Count; ilap++ )
			{
				if( ilap < lvuReport.Items.Count-1 )
				{
					// Each candidate takes segments i to the last from row ilap and segments 1 to
					// i-1 from the next row, which always makes one full lap's worth of segments;
					// with three segments and i=2, it is segments 2 and 3 of row ilap plus segment
					// 1 of row ilap+1.
					for( int i = 1; i < Segments.Count+1; i++ )
					{
						LapTime test = new LapTime( 0 );
						for( int j = 1; j < Segments.Count+1; j++ )
						{
							if( j < i )
							{
								test += LapTime.Parse( lvuReport.Items[ilap+1].SubItems[j].Text );
							}
							else
							{
								test += LapTime.Parse( lvuReport.Items[ilap].SubItems[j].Text );
							}
						}
						if( test < bestrollinglap )
						{
							bestrollinglap = test;
							irow = ilap;
							iseg = i;
						}
					}
				}
				else
				{
					// The last row has no following row, so only its own full set of splits is
					// tried, with a start segment of 1.
					LapTime test = new LapTime( 0 );
					for( int i = 1; i < Segments.Count+1; i++ )
					{
						test += LapTime.Parse( lvuReport.Items[ilap].SubItems[i].Text );
					}
					if( test < bestrollinglap )
					{
						bestrollinglap = test;
						irow = ilap;
						iseg = 1;
					}
				}
			}
			
			// The result row copies cells before iseg from row irow+1 and the rest from row irow,
			// colouring the source cells lime green. With no rows, iseg stays 0, so each cell is
			// added empty.
			ListViewItem rollingitem = new ListViewItem( ResMgr.GetString( "lvuFastestRolling" ) );
			for( int i = 1; i < Segments.Count+1; i++ )
			{
				if( i < iseg )
				{
					lvuReport.Items[irow+1].SubItems[i].ForeColor = Color.LimeGreen;
					rollingitem.SubItems.Add( lvuReport.Items[irow+1].SubItems[i].Text );
				}
				else if( lvuReport.Items.Count == 0 )
				{
					rollingitem.SubItems.Add( string.Empty );
				}
				else
				{
					lvuReport.Items[irow].SubItems[i].ForeColor = Color.LimeGreen;
					rollingitem.SubItems.Add( lvuReport.Items[irow].SubItems[i].Text );
				}
			}
			rollingitem.SubItems.Add( bestrollinglap.ToString() );
			LapTime gaptofastest = bestrollinglap - session.ParameterFrame.BestLapTime;
			rollingitem.SubItems.Add( gaptofastest.ToString() );
			return rollingitem;
		}
	}
}
