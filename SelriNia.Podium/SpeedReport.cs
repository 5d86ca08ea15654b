/*
 * Shows, for each map segment, the minimum and maximum wheel speed of the current lap and of the
 * reference lap, and the difference between them. Setting either lap loads that lap's data, pushes
 * both laps' data into every segment through UpdateSegments, and then redraws. The circuit's
 * segments are reloaded only when the current lap moves to a different circuit. RefreshContents
 * rebuilds one row per segment before filling values, and a column whose lap data is missing shows
 * "-". Reference values and deltas are written only when both laps are on the same circuit.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace SelriNia.Podium
{
	public class SpeedReportTabPage : ReportTabPage
	{
		/// <summary>
		/// Indexes into each row's SubItems, where index 0 holds the segment name; the order must
		/// match the headings added in SetupHeadings.
		/// </summary>
		const int COL_CURRENT_MIN = 1;
		const int COL_REFERENCE_MIN = 2;
		const int COL_DELTA_MIN = 3;
		const int COL_CURRENT_MAX = 4;
		const int COL_REFERENCE_MAX = 5;
		const int COL_DELTA_MAX = 6;
		const int MAX_COLS = 6;

		public SpeedReportTabPage()
		{
			this.Text = ResMgr.GetString( "tabSpeedReport" );
			Style = ReportStyles.Speed;
			RequiresSegments = true;
		}

		public override LapSpecification CurrentLap
		{
			get { return m_currentlap; }
			set
			{
				// With no current lap the segment list is emptied, so RefreshContents then builds
				// no rows at all.
				if( value == null )
				{
					Segments.Clear();
				}
				else if( CurrentLap == null || value.Circuit != CurrentLap.Circuit )
				{
					// CurrentLap still returns the previous lap here because m_currentlap is
					// assigned afterwards, so segments reload only for a first lap or a change of
					// circuit.
					LoadSegments( value.Circuit );
				}
				m_currentlap = value;
				if( value != null )
				{
					CurrentLapData = LoadLapData( value );
					// Segments must hold the new data before RefreshContents reads their minimum
					// and maximum values.
					UpdateSegments();
				}
				else
				{
					CurrentLapData = null;
				}
				RefreshContents();
			}
		}

		public override LapSpecification ReferenceLap
		{
			get { return m_referencelap; }
			set
			{
				// Segments are not reloaded here, so the reference data is attached to the
				// segments of the current lap's circuit.
				m_referencelap = value;
				if( value != null )
				{
					ReferenceLapData = LoadLapData( value );
					UpdateSegments();
				}
				else
				{
					ReferenceLapData = null;
				}
				RefreshContents();
			}
		}

		public override void RefreshContents()
		{
			// Segment names must come first because that step clears and re-adds the rows; the
			// later steps index rows by segment position, which matches because rows are added in
			// Segments order.
			DisplaySegmentNames();
			DisplayReferenceLapValues();
			DisplayCurrentLapValues();
			DisplayDeltas();
		}

		public override void SettingsChanged()
		{
			RefreshContents();
		}

		public override void MapSegmentsChanged()
		{
			// Needs a current lap, since its circuit is dereferenced; both laps' data is
			// reattached to the reloaded segments before redrawing.
			LoadSegments( CurrentLap.Circuit );
			UpdateSegments();
			RefreshContents();
		}

		public override void GraphColoursChanged()
		{
			// Only the current and reference columns are recoloured; the name and delta columns
			// keep their default colour.
			foreach( ListViewItem item in lvuReport.Items )
			{
				item.SubItems[COL_CURRENT_MIN].ForeColor = DisplaySettings.CurrentLapColour;
				item.SubItems[COL_CURRENT_MAX].ForeColor = DisplaySettings.CurrentLapColour;
				item.SubItems[COL_REFERENCE_MIN].ForeColor = DisplaySettings.ReferenceLapColour;
				item.SubItems[COL_REFERENCE_MAX].ForeColor = DisplaySettings.ReferenceLapColour;
			}
		}

		protected override void SetupHeadings()
		{	
			lvuReport.Clear();
			// In a WinForms ListView, width -1 sizes a column to its widest item and -2 sizes it
			// to fit its header.
			lvuReport.Columns.Add( ResMgr.GetString( "lvuItem" ), -1, HorizontalAlignment.Left );
			lvuReport.Columns.Add( ResMgr.GetString( "lvuCurrentMinimum" ), -2, HorizontalAlignment.Right );
			lvuReport.Columns.Add( ResMgr.GetString( "lvuReferenceMinimum" ), -2, HorizontalAlignment.Right );
			lvuReport.Columns.Add( ResMgr.GetString( "lvuDeltaMinimum" ), -2, HorizontalAlignment.Right );
			lvuReport.Columns.Add( ResMgr.GetString( "lvuCurrentMaximum" ), -2, HorizontalAlignment.Right );
			lvuReport.Columns.Add( ResMgr.GetString( "lvuReferenceMaximum" ), -2, HorizontalAlignment.Right );
			lvuReport.Columns.Add( ResMgr.GetString( "lvuDeltaMaximum" ), -2, HorizontalAlignment.Right );
		}

		private void DisplaySegmentNames()
		{
			lvuReport.Items.Clear();
			foreach( ReportSegment segment in Segments )
			{
				// MAX_COLS is the number of value columns after the name, matching the six
				// headings that follow the item column.
				AddRow( segment.Name, MAX_COLS );
			}
			// New rows are given the lap colours here because they were just recreated.
			GraphColoursChanged();
		}

		private void DisplayCurrentLapValues()
		{
			if( CurrentLapData != null )
			{
				for( int nrow = 0; nrow < Segments.Count; nrow++ )
				{
					ReportSegment segment = (ReportSegment)Segments[nrow];
					lvuReport.Items[nrow].SubItems[COL_CURRENT_MIN].Text = segment.CurrentLap.Minimum.WheelSpeed.ToString();
					lvuReport.Items[nrow].SubItems[COL_CURRENT_MAX].Text = segment.CurrentLap.Maximum.WheelSpeed.ToString();
				}
			}
			else
			{
				// Without current data, every existing row gets "-" in both current columns.
				for( int nrow = 0; nrow < lvuReport.Items.Count; nrow++ )
				{
					lvuReport.Items[nrow].SubItems[COL_CURRENT_MIN].Text = "-";
					lvuReport.Items[nrow].SubItems[COL_CURRENT_MAX].Text = "-";
				}
			}
		}

		private void DisplayReferenceLapValues()
		{
			if( m_referencelapdata != null )
			{
				// Any exception while reading the segments' reference values is caught and
				// ignored, and the rows keep the text they already had.
				try
				{
					// On a different circuit the reference cells are left as AddRow created them
					// rather than set to "-".
					if( ReferenceLap.Circuit == CurrentLap.Circuit )
					{
						for( int nrow = 0; nrow < Segments.Count; nrow++ )
						{
							ReportSegment segment = (ReportSegment)Segments[nrow];
							lvuReport.Items[nrow].SubItems[COL_REFERENCE_MIN].Text = segment.ReferenceLap.Minimum.WheelSpeed.ToString();
							lvuReport.Items[nrow].SubItems[COL_REFERENCE_MAX].Text = segment.ReferenceLap.Maximum.WheelSpeed.ToString();
						}
					}
				}
				catch( Exception )
				{
				}
			}
			else
			{
				for( int nrow = 0; nrow < lvuReport.Items.Count; nrow++ )
				{
					lvuReport.Items[nrow].SubItems[COL_REFERENCE_MIN].Text = "-";
					lvuReport.Items[nrow].SubItems[COL_REFERENCE_MAX].Text = "-";
				}
			}
		}

		private void DisplayDeltas()
		{
			if( CurrentLapData != null && ReferenceLapData != null && CurrentLap.Circuit == ReferenceLap.Circuit )
			{
				for( int nrow = 0; nrow < Segments.Count; nrow++ )
				{
					ReportSegment segment = (ReportSegment)Segments[nrow];
					WheelSpeed delta;
					// Each delta subtracts the reference value from the current value, for minimum
					// and maximum alike.
					delta = segment.CurrentLap.Minimum.WheelSpeed - segment.ReferenceLap.Minimum.WheelSpeed;
					lvuReport.Items[nrow].SubItems[COL_DELTA_MIN].Text = delta.ToString();
					delta = segment.CurrentLap.Maximum.WheelSpeed - segment.ReferenceLap.Maximum.WheelSpeed;
					lvuReport.Items[nrow].SubItems[COL_DELTA_MAX].Text = delta.ToString();
				}
			}
			else
			{
				for( int nrow = 0; nrow < lvuReport.Items.Count; nrow++ )
				{
					lvuReport.Items[nrow].SubItems[COL_DELTA_MIN].Text = "-";
					lvuReport.Items[nrow].SubItems[COL_DELTA_MAX].Text = "-";
				}
			}
		}

		private void UpdateSegments()
		{
			// The same two data references go onto every segment, and the display steps read them
			// back through segment.CurrentLap and segment.ReferenceLap.
			foreach( ReportSegment segment in Segments )
			{
				segment.CurrentLapData = CurrentLapData;
				segment.ReferenceLapData = ReferenceLapData;
			}
		}
	}
}
