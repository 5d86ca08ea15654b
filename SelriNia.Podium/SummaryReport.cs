/*
 * Lists one row per lap-end record in the current lap's session, giving its lap time and either
 * steering-wheel telemetry extremes or driver and track codes, depending on
 * ProgramSettings.IsSystemSteeringWheel. SetupHeadings and AddLaps test the same flag, because in
 * the two layouts columns 2 and 3 hold different values. The table is reloaded only when the
 * session changes. No segments are used, so the segment and colour notifications do nothing.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace SelriNia.Podium
{
	public class SummaryReportTabPage : ReportTabPage
	{
		/// <summary>
		/// Column indexes for the steering-wheel layout; COL_DRIVER_CODE and COL_TRACK_CODE reuse
		/// indexes 2 and 3 for the other layout.
		/// </summary>
		const int COL_LAP_TIME = 1;
		const int COL_ENGINE_SPEED = 2;
		const int COL_BATTERY_VOLTAGE = 3;
		const int COL_FUEL_LEVEL = 4;
		const int COL_OIL_TEMPERATURE = 5;
		const int COL_WATER_TEMPERATURE = 6;
		const int COL_OIL_PRESSURE = 7;
		const int COL_USER_CHANNEL_1 = 8;
		const int COL_USER_CHANNEL_2 = 9;
		const int MAX_COLS = 9;
		const int COL_DRIVER_CODE = 2;
		const int COL_TRACK_CODE = 3; 
		
		public SummaryReportTabPage()
		{
			this.Text = ResMgr.GetString( "tabSummaryReport" );
			Style = ReportStyles.Summary;
			RequiresSegments = false;
		}

		public override LapSpecification CurrentLap
		{
			get { return m_currentlap; }
			set 
			{ 
				LapSpecification oldvalue = m_currentlap;
				m_currentlap = value;
				if( value == null )
				{
					lvuReport.Items.Clear();
				}
				else if( oldvalue == null || oldvalue.Session != value.Session )
				{
					RefreshContents();
				}
			}
		}

		public override LapSpecification ReferenceLap
		{
			get { return m_referencelap; }
			set {}
		}

		public override void RefreshContents()
		{
			lvuReport.Items.Clear();
			// Needs a current lap, and the session file is read again on every refresh.
			SessionFile session = new SessionFile( CurrentLap.Session );
			session.Read();
			AddLaps( session );
		}

		public override void SettingsChanged()
		{
			// Renames the existing telemetry headings using the inputs' current labels; nothing
			// happens when the flag is off.
			if (ProgramSettings.IsSystemSteeringWheel)
			{
			    lvuReport.Columns[COL_ENGINE_SPEED].Text = "Max. " + EngineSpeedInput.Label;
				lvuReport.Columns[COL_BATTERY_VOLTAGE].Text = "Min. " + BatteryVoltageInput.Label;
				lvuReport.Columns[COL_FUEL_LEVEL].Text = "Min. " + FuelLevelInput.Label;
				lvuReport.Columns[COL_OIL_TEMPERATURE].Text = "Max. " + OilTemperatureInput.Label;
				lvuReport.Columns[COL_WATER_TEMPERATURE].Text = "Max. " + WaterTemperatureInput.Label;
				lvuReport.Columns[COL_OIL_PRESSURE].Text = "Min. " + OilPressureInput.Label;
				lvuReport.Columns[COL_USER_CHANNEL_1].Text = "Min. " + UserChannel1Input.Label;
				// Both user-channel headings take their label from UserChannel1Input, matching the
				// MinUser1 and MaxUser1 values written in AddLaps.
				lvuReport.Columns[COL_USER_CHANNEL_2].Text = "Max. " + UserChannel1Input.Label;
				// The loop stops before the last column, so columns 2 through Count-2 are resized
				// to their headers and the last keeps its width.
				for ( int icol = COL_ENGINE_SPEED; icol < lvuReport.Columns.Count-1; icol++ )
				{
					lvuReport.Columns[icol].Width = -2;
				}
			}
		}


		public override void MapSegmentsChanged()
		{
			
		}

		public override void GraphColoursChanged()
		{
			
		}

		protected override void SetupHeadings()
		{
			lvuReport.Clear();
			lvuReport.Sorting = SortOrder.None;
			lvuReport.Columns.Add( ResMgr.GetString( "lvuLap" ), -1, HorizontalAlignment.Left );
			lvuReport.Columns.Add( ResMgr.GetString( "lvuLapTime" ), -2, HorizontalAlignment.Right );
			if (ProgramSettings.IsSystemSteeringWheel)
			{
				// These eight columns must keep the order of COL_ENGINE_SPEED through
				// COL_USER_CHANNEL_2 used when filling rows.
				lvuReport.Columns.Add( "Max. "+EngineSpeedInput.Label, -2, HorizontalAlignment.Right );
				lvuReport.Columns.Add( "Min. "+BatteryVoltageInput.Label, -2, HorizontalAlignment.Right );
				lvuReport.Columns.Add( "Min. "+FuelLevelInput.Label, -2, HorizontalAlignment.Right );
				lvuReport.Columns.Add( "Max. "+OilTemperatureInput.Label, -2, HorizontalAlignment.Right );
				lvuReport.Columns.Add( "Max. "+WaterTemperatureInput.Label, -2, HorizontalAlignment.Right );
				lvuReport.Columns.Add( "Min. "+OilPressureInput.Label, -2, HorizontalAlignment.Right );
				lvuReport.Columns.Add( "Min. "+UserChannel1Input.Label, -2, HorizontalAlignment.Right );
				lvuReport.Columns.Add( "Max. "+UserChannel1Input.Label, -2, HorizontalAlignment.Right );
			}
			else
			{
				lvuReport.Columns.Add( ResMgr.GetString( "lvuDriverCode" ), -2, HorizontalAlignment.Right );
				lvuReport.Columns.Add( ResMgr.GetString( "lvuTrackCode" ), -2, HorizontalAlignment.Right );
			}
		}

		private void AddLaps( SessionFile session )
		{
			LapEndFrame[] lapends = session.GetLapEndDetails();

			if ( lapends == null )
			{
				// When the session has no lap-end records, one placeholder row is added, sized to
				// the current column count.
				AddRow( ResMgr.GetString( "lvuNoData" ), lvuReport.Columns.Count );
			}
			else
			{
				foreach( LapEndFrame lapend in lapends )
				{
					// A LapInfo built from each frame supplies the row label and the lap time.
					LapInfo lap = new LapInfo( lapend );
					// MAX_COLS cells are requested in both layouts, and the new row is taken as
					// the last item.
					AddRow( lap.ToString(), MAX_COLS );
					int irow = lvuReport.Items.Count-1;
					lvuReport.Items[irow].SubItems[COL_LAP_TIME].Text = lap.Time.ToString();
					if (ProgramSettings.IsSystemSteeringWheel)
					{
						lvuReport.Items[irow].SubItems[COL_ENGINE_SPEED].Text = lapend.RPMTellTale.ToString();
						lvuReport.Items[irow].SubItems[COL_BATTERY_VOLTAGE].Text = lapend.BatteryVoltage.ToString();
						lvuReport.Items[irow].SubItems[COL_FUEL_LEVEL].Text = lapend.FuelLevel.ToString();
						lvuReport.Items[irow].SubItems[COL_OIL_TEMPERATURE].Text = lapend.OilTemperature.ToString();
						lvuReport.Items[irow].SubItems[COL_WATER_TEMPERATURE].Text = lapend.WaterTemperature.ToString();
						lvuReport.Items[irow].SubItems[COL_OIL_PRESSURE].Text = lapend.OilPressure.ToString();
						lvuReport.Items[irow].SubItems[COL_USER_CHANNEL_1].Text = lapend.MinUser1.ToString();
						lvuReport.Items[irow].SubItems[COL_USER_CHANNEL_2].Text = lapend.MaxUser1.ToString();
					}
					else
					{
						// The driver and track codes go into columns 2 and 3, the same slots that
						// hold engine speed and battery voltage in the other layout.
						lvuReport.Items[irow].SubItems[COL_DRIVER_CODE].Text = lapend.DriverCode.ToString();
						lvuReport.Items[irow].SubItems[COL_TRACK_CODE].Text = lapend.TrackCode.ToString();
					}
				}
			}
		}
	}
}
