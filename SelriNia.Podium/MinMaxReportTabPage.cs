/*
 * Shows, for each logged channel, the minimum and maximum of a current lap and of a reference lap,
 * with the difference between them, in the list view inherited from ReportTabPage. Setting
 * CurrentLap or ReferenceLap reads that lap from its session file. RefreshContents then rewrites
 * the reference cells, the current cells and the delta cells in turn. SetupHeadings builds the
 * columns and one row per channel, adding seven more rows only when
 * ProgramSettings.IsSystemSteeringWheel is set. The ROW_ and COL_ constants index into that
 * layout, so they must stay in step with the AddRow order in SetupHeadings.
 */
using System.Resources;
using System.Windows.Forms;


using SelriNia.Podium;

namespace SelriNia.Podium
{
	public class MinMaxReportTabPage : ReportTabPage
	{
		/// <summary>
		/// Row indices into lvuReport.Items, in the same order as the AddRow calls in
		/// SetupHeadings. Rows 4 to 10 exist only if IsSystemSteeringWheel was true when
		/// SetupHeadings last ran.
		/// </summary>
		const int ROW_WHEEL_SPEED = 0;
		const int ROW_ENGINE_SPEED = 1;
		const int ROW_USER_1 = 2;
		const int ROW_USER_2 = 3;
		const int ROW_BATTERY_VOLTAGE = 4;
		const int ROW_FUEL_LEVEL = 5;
		const int ROW_LATERAL_G = 6;
		const int ROW_LONGITUDINAL_G = 7;
		const int ROW_OIL_PRESSURE = 8;
		const int ROW_OIL_TEMP = 9;
		const int ROW_WATER_TEMP = 10;
		const int MAX_ROWS = 10; // 0 to 10

		/// <summary>
		/// Sub-item indices within a row. Sub-item 0 is the channel name given to AddRow, and
		/// AddRow(name, 6) appends six "-" cells after it, so indices 1 to 6 line up with the six
		/// value columns that follow the name column.
		/// </summary>
		const int COL_CURRENT_MIN = 1;
		const int COL_REFERENCE_MIN = 2;
		const int COL_DELTA_MIN = 3;
		const int COL_CURRENT_MAX = 4;
		const int COL_REFERENCE_MAX = 5;
		const int COL_DELTA_MAX = 6;
		const int MAX_COLS = 6; // 1 to MAX_COLS;

		/// <summary>
		/// The base constructor has already created the list view and called SetupHeadings before
		/// this body runs, so the rows exist at this point and only the tab label and style remain
		/// to be set.
		/// </summary>
		public MinMaxReportTabPage()
		{
			this.Text = ResMgr.GetString("tabMinMaxReport");
			this.Style = ReportStyles.MinMax;
			// This report reads nothing from Segments, which is also why MapSegmentsChanged has an
			// empty body.
			this.RequiresSegments = false;
		}

		#region Abstract Implementation

		public override LapSpecification CurrentLap
		{
			get { return m_currentlap; }
			set 
			{
				// The lap specification is stored first, then LoadLapData builds and reads a
				// SessionFile for lap.Session and takes the lap at lap.Lap.FileIndex. Every
				// assignment therefore rereads the file, even when the same lap is assigned again.
				m_currentlap = value;
				if (value != null)
				{
					this.CurrentLapData = LoadLapData(value);
				}
				else
				{
					// A null lap clears the data. The refresh below then writes "-" into the
					// current columns and, because deltas need both laps, into the delta columns
					// too.
					this.CurrentLapData = null;
				}

				// The refresh runs only after the data field is updated, so the delta columns are
				// computed from the new lap and not the previous one.
				RefreshContents();
			}
		}

		public override LapSpecification ReferenceLap
		{
			get { return m_referencelap; }
			set 
			{
				// Mirrors CurrentLap. Clearing the reference blanks the reference and delta cells,
				// while the current values are written again unchanged.
				m_referencelap = value;
				if (value != null)
				{
					this.ReferenceLapData = LoadLapData(value);
				}
				else
				{
					this.ReferenceLapData = null;
				}

				RefreshContents();
			}
		}

		/// <summary>
		/// Repopulate the report.
		/// </summary>
		public override void RefreshContents()
		{
			// Each Display method handles its own null case and writes only its own columns.
			// DisplayDeltas checks both laps, so a report with one lap still shows that lap's
			// values.
			DisplayReferenceLapValues();
			DisplayCurrentLapValues();
			DisplayDeltas();
		}

		public override void SettingsChanged()
		{
			// SetupHeadings discards every row and re-creates each one full of "-" cells, so
			// RefreshContents has to follow to put the values back. It also reads
			// IsSystemSteeringWheel again, which sets whether the row count is 4 or 11.
			SetupHeadings();

			RefreshContents();
		}

		public override void MapSegmentsChanged()
		{
		}

		public override void GraphColoursChanged()
		{
			// Only the current and reference columns take the lap colours; the name and delta
			// columns keep the list view's default. Per-cell colours take effect only because
			// AddRow sets UseItemStyleForSubItems to false.
			foreach (ListViewItem lvi in this.lvuReport.Items)
			{
				lvi.SubItems[COL_CURRENT_MIN].ForeColor = DisplaySettings.CurrentLapColour;
				lvi.SubItems[COL_CURRENT_MAX].ForeColor = DisplaySettings.CurrentLapColour;
				lvi.SubItems[COL_REFERENCE_MIN].ForeColor = DisplaySettings.ReferenceLapColour;
				lvi.SubItems[COL_REFERENCE_MAX].ForeColor = DisplaySettings.ReferenceLapColour;
			}
		}

		protected override void SetupHeadings()
		{
			// Clearing both collections first lets SettingsChanged call this repeatedly without
			// stacking up duplicate columns or rows.
			this.lvuReport.Items.Clear();
			this.lvuReport.Columns.Clear();

			// Delta columns are OK to keep the same colour as there is no live data for comparison.
			this.lvuReport.Columns.Add(ResMgr.GetString("lvuItem"), -1, HorizontalAlignment.Left);
			this.lvuReport.Columns.Add(ResMgr.GetString("lvuCurrentMinimum"), -2, HorizontalAlignment.Right);
			this.lvuReport.Columns.Add(ResMgr.GetString("lvuReferenceMinimum"), -2, HorizontalAlignment.Right);
			this.lvuReport.Columns.Add(ResMgr.GetString("lvuDeltaMinimum"), -2, HorizontalAlignment.Right);
			this.lvuReport.Columns.Add(ResMgr.GetString("lvuCurrentMaximum"), -2, HorizontalAlignment.Right);
			this.lvuReport.Columns.Add(ResMgr.GetString("lvuReferenceMaximum"), -2, HorizontalAlignment.Right);
			this.lvuReport.Columns.Add(ResMgr.GetString("lvuDeltaMaximum"), -2, HorizontalAlignment.Right);

			// With IsSystemSteeringWheel false this yields four rows, indices 0 to 3, each holding
			// seven cells: the name plus six "-". With the flag true there are eleven rows, 0 to
			// 10, and the last one matches ROW_WATER_TEMP.
			AddRow(WheelSpeedInput.Name, 6);
			AddRow(EngineSpeedInput.Name, 6);
			AddRow(UserChannel1Input.Name, 6);
			AddRow(UserChannel2Input.Name, 6);

			// The Display methods check the same flag before they write rows 4 to 10. If the flag
			// changes, SettingsChanged must run before the next refresh so that those rows exist.
			if (ProgramSettings.IsSystemSteeringWheel)
			{
				AddRow(BatteryVoltageInput.Name, 6);
				AddRow(FuelLevelInput.Name, 6);
				AddRow(LateralGInput.Name, 6);
				AddRow(LongitudinalGInput.Name, 6);
				AddRow(OilPressureInput.Name, 6);
				AddRow(OilTemperatureInput.Name, 6);
				AddRow(WaterTemperatureInput.Name, 6);
			}
			
			// The rows were just re-created with default colours, so the lap colours are applied
			// again here.
			GraphColoursChanged();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Each minimum and maximum is shown through its channel value's own ToString. With no
		/// reference data, every existing row gets "-" so that no values from a previously loaded
		/// lap are left behind.
		/// </summary>
		private void DisplayReferenceLapValues()
		{
			if (m_referencelapdata != null)
			{
				lvuReport.Items[ROW_WHEEL_SPEED].SubItems[COL_REFERENCE_MIN].Text = m_referencelapdata.WheelSpeed.Minimum.ToString();
				lvuReport.Items[ROW_WHEEL_SPEED].SubItems[COL_REFERENCE_MAX].Text = m_referencelapdata.WheelSpeed.Maximum.ToString();
				lvuReport.Items[ROW_ENGINE_SPEED].SubItems[COL_REFERENCE_MIN].Text = m_referencelapdata.EngineSpeed.Minimum.ToString();
				lvuReport.Items[ROW_ENGINE_SPEED].SubItems[COL_REFERENCE_MAX].Text = m_referencelapdata.EngineSpeed.Maximum.ToString();
				lvuReport.Items[ROW_USER_1].SubItems[COL_REFERENCE_MIN].Text = m_referencelapdata.UserChannel1.Minimum.ToString();
				lvuReport.Items[ROW_USER_1].SubItems[COL_REFERENCE_MAX].Text = m_referencelapdata.UserChannel1.Maximum.ToString();
				lvuReport.Items[ROW_USER_2].SubItems[COL_REFERENCE_MIN].Text = m_referencelapdata.UserChannel2.Minimum.ToString();
				lvuReport.Items[ROW_USER_2].SubItems[COL_REFERENCE_MAX].Text = m_referencelapdata.UserChannel2.Maximum.ToString();

				if (ProgramSettings.IsSystemSteeringWheel)
				{
					lvuReport.Items[ROW_BATTERY_VOLTAGE].SubItems[COL_REFERENCE_MIN].Text = m_referencelapdata.BatteryVoltage.Minimum.ToString();
					lvuReport.Items[ROW_BATTERY_VOLTAGE].SubItems[COL_REFERENCE_MAX].Text = m_referencelapdata.BatteryVoltage.Maximum.ToString();
					lvuReport.Items[ROW_FUEL_LEVEL].SubItems[COL_REFERENCE_MIN].Text = m_referencelapdata.FuelLevel.Minimum.ToString();
					lvuReport.Items[ROW_FUEL_LEVEL].SubItems[COL_REFERENCE_MAX].Text = m_referencelapdata.FuelLevel.Maximum.ToString();
					lvuReport.Items[ROW_LATERAL_G].SubItems[COL_REFERENCE_MIN].Text = m_referencelapdata.LateralG.Minimum.ToString();
					lvuReport.Items[ROW_LATERAL_G].SubItems[COL_REFERENCE_MAX].Text = m_referencelapdata.LateralG.Maximum.ToString();
					lvuReport.Items[ROW_LONGITUDINAL_G].SubItems[COL_REFERENCE_MIN].Text = m_referencelapdata.LongitudinalG.Minimum.ToString();
					lvuReport.Items[ROW_LONGITUDINAL_G].SubItems[COL_REFERENCE_MAX].Text = m_referencelapdata.LongitudinalG.Maximum.ToString();
					lvuReport.Items[ROW_OIL_PRESSURE].SubItems[COL_REFERENCE_MIN].Text = m_referencelapdata.OilPressure.Minimum.ToString();
					lvuReport.Items[ROW_OIL_PRESSURE].SubItems[COL_REFERENCE_MAX].Text = m_referencelapdata.OilPressure.Maximum.ToString();
					lvuReport.Items[ROW_OIL_TEMP].SubItems[COL_REFERENCE_MIN].Text = m_referencelapdata.OilTemperature.Minimum.ToString();
					lvuReport.Items[ROW_OIL_TEMP].SubItems[COL_REFERENCE_MAX].Text = m_referencelapdata.OilTemperature.Maximum.ToString();
					lvuReport.Items[ROW_WATER_TEMP].SubItems[COL_REFERENCE_MIN].Text = m_referencelapdata.WaterTemperature.Minimum.ToString();
					lvuReport.Items[ROW_WATER_TEMP].SubItems[COL_REFERENCE_MAX].Text = m_referencelapdata.WaterTemperature.Maximum.ToString();
				}
			}
			else
			{
				// The loop runs to the actual Items.Count, so it covers both the 4-row and the
				// 11-row layout.
				for (int r = 0; r < lvuReport.Items.Count; r++)
				{
					lvuReport.Items[r].SubItems[COL_REFERENCE_MIN].Text = "-";
					lvuReport.Items[r].SubItems[COL_REFERENCE_MAX].Text = "-";
				}
			}
		}

		private void DisplayCurrentLapValues()
		{
			// The CurrentLapData property returns m_currentlapdata, so the null check on the
			// property guards the field reads below.
			if (this.CurrentLapData != null)
			{
				lvuReport.Items[ROW_WHEEL_SPEED].SubItems[COL_CURRENT_MIN].ForeColor = DisplaySettings.CurrentLapColour;
				lvuReport.Items[ROW_WHEEL_SPEED].SubItems[COL_CURRENT_MIN].Text = m_currentlapdata.WheelSpeed.Minimum.ToString();
				lvuReport.Items[ROW_WHEEL_SPEED].SubItems[COL_CURRENT_MAX].Text = m_currentlapdata.WheelSpeed.Maximum.ToString();
				lvuReport.Items[ROW_ENGINE_SPEED].SubItems[COL_CURRENT_MIN].Text = m_currentlapdata.EngineSpeed.Minimum.ToString();
				lvuReport.Items[ROW_ENGINE_SPEED].SubItems[COL_CURRENT_MAX].Text = m_currentlapdata.EngineSpeed.Maximum.ToString();
				lvuReport.Items[ROW_USER_1].SubItems[COL_CURRENT_MIN].Text = m_currentlapdata.UserChannel1.Minimum.ToString();
				lvuReport.Items[ROW_USER_1].SubItems[COL_CURRENT_MAX].Text = m_currentlapdata.UserChannel1.Maximum.ToString();
				lvuReport.Items[ROW_USER_2].SubItems[COL_CURRENT_MIN].Text = m_currentlapdata.UserChannel2.Minimum.ToString();
				lvuReport.Items[ROW_USER_2].SubItems[COL_CURRENT_MAX].Text = m_currentlapdata.UserChannel2.Maximum.ToString();

				// The optional channels are written only when the rows built by SetupHeadings
				// under the same flag are present.
				if (ProgramSettings.IsSystemSteeringWheel)
				{
					lvuReport.Items[ROW_BATTERY_VOLTAGE].SubItems[COL_CURRENT_MIN].Text = m_currentlapdata.BatteryVoltage.Minimum.ToString();
					lvuReport.Items[ROW_BATTERY_VOLTAGE].SubItems[COL_CURRENT_MAX].Text = m_currentlapdata.BatteryVoltage.Maximum.ToString();
					lvuReport.Items[ROW_FUEL_LEVEL].SubItems[COL_CURRENT_MIN].Text = m_currentlapdata.FuelLevel.Minimum.ToString();
					lvuReport.Items[ROW_FUEL_LEVEL].SubItems[COL_CURRENT_MAX].Text = m_currentlapdata.FuelLevel.Maximum.ToString();
					lvuReport.Items[ROW_LATERAL_G].SubItems[COL_CURRENT_MIN].Text = m_currentlapdata.LateralG.Minimum.ToString();
					lvuReport.Items[ROW_LATERAL_G].SubItems[COL_CURRENT_MAX].Text = m_currentlapdata.LateralG.Maximum.ToString();
					lvuReport.Items[ROW_LONGITUDINAL_G].SubItems[COL_CURRENT_MIN].Text = m_currentlapdata.LongitudinalG.Minimum.ToString();
					lvuReport.Items[ROW_LONGITUDINAL_G].SubItems[COL_CURRENT_MAX].Text = m_currentlapdata.LongitudinalG.Maximum.ToString();
					lvuReport.Items[ROW_OIL_PRESSURE].SubItems[COL_CURRENT_MIN].Text = m_currentlapdata.OilPressure.Minimum.ToString();
					lvuReport.Items[ROW_OIL_PRESSURE].SubItems[COL_CURRENT_MAX].Text = m_currentlapdata.OilPressure.Maximum.ToString();
					lvuReport.Items[ROW_OIL_TEMP].SubItems[COL_CURRENT_MIN].Text = m_currentlapdata.OilTemperature.Minimum.ToString();
					lvuReport.Items[ROW_OIL_TEMP].SubItems[COL_CURRENT_MAX].Text = m_currentlapdata.OilTemperature.Maximum.ToString();
					lvuReport.Items[ROW_WATER_TEMP].SubItems[COL_CURRENT_MIN].Text = m_currentlapdata.WaterTemperature.Minimum.ToString();
					lvuReport.Items[ROW_WATER_TEMP].SubItems[COL_CURRENT_MAX].Text = m_currentlapdata.WaterTemperature.Maximum.ToString();
				}
			}
			else
			{
				// Blanks the current columns of every existing row, whatever the layout.
				for (int r = 0; r < lvuReport.Items.Count; r++)
				{
					lvuReport.Items[r].SubItems[COL_CURRENT_MIN].Text = "-";
					lvuReport.Items[r].SubItems[COL_CURRENT_MAX].Text = "-";
				}
			}
		}

		/// <summary>
		/// Each delta is the current lap's value minus the reference lap's value for the same
		/// channel and the same bound. It is computed with that channel type's own subtraction and
		/// shown with its ToString. Minimum differences go to COL_DELTA_MIN and maximum differences
		/// to COL_DELTA_MAX.
		/// </summary>
		private void DisplayDeltas()
		{
			// Both laps are required. If either one is missing, all delta cells show "-", even
			// though the other lap's own values are still displayed.
			if (this.CurrentLapData != null && this.ReferenceLapData != null)
			{
				WheelSpeed wheelspeed = m_currentlapdata.WheelSpeed.Minimum - 
					m_referencelapdata.WheelSpeed.Minimum;
				lvuReport.Items[ROW_WHEEL_SPEED].SubItems[COL_DELTA_MIN].Text = wheelspeed.ToString();

				wheelspeed = m_currentlapdata.WheelSpeed.Maximum - 
					m_referencelapdata.WheelSpeed.Maximum;
				lvuReport.Items[ROW_WHEEL_SPEED].SubItems[COL_DELTA_MAX].Text = wheelspeed.ToString();

				EngineSpeed enginespeed = m_currentlapdata.EngineSpeed.Minimum - 
					m_referencelapdata.EngineSpeed.Minimum;
				lvuReport.Items[ROW_ENGINE_SPEED].SubItems[COL_DELTA_MIN].Text = enginespeed.ToString();

				enginespeed = m_currentlapdata.EngineSpeed.Maximum - 
					m_referencelapdata.EngineSpeed.Maximum;
				lvuReport.Items[ROW_ENGINE_SPEED].SubItems[COL_DELTA_MAX].Text = enginespeed.ToString();

				UserChannel1 user1 = m_currentlapdata.UserChannel1.Minimum - 
					m_referencelapdata.UserChannel1.Minimum;
				lvuReport.Items[ROW_USER_1].SubItems[COL_DELTA_MIN].Text = user1.ToString();

				user1 = m_currentlapdata.UserChannel1.Maximum - 
					m_referencelapdata.UserChannel1.Maximum;
				lvuReport.Items[ROW_USER_1].SubItems[COL_DELTA_MAX].Text = user1.ToString();

				UserChannel2 user2 = m_currentlapdata.UserChannel2.Minimum - 
					m_referencelapdata.UserChannel2.Minimum;
				lvuReport.Items[ROW_USER_2].SubItems[COL_DELTA_MIN].Text = user2.ToString();
	
				user2 = m_currentlapdata.UserChannel2.Maximum - 
					m_referencelapdata.UserChannel2.Maximum;
				lvuReport.Items[ROW_USER_2].SubItems[COL_DELTA_MAX].Text = user2.ToString();

				// The seven optional channels get deltas only under the same flag that created
				// their rows.
				if (ProgramSettings.IsSystemSteeringWheel)
				{
					BatteryVoltage batteryvoltage = m_currentlapdata.BatteryVoltage.Minimum - 
						m_referencelapdata.BatteryVoltage.Minimum;
					lvuReport.Items[ROW_BATTERY_VOLTAGE].SubItems[COL_DELTA_MIN].Text = batteryvoltage.ToString();
	
					batteryvoltage = m_currentlapdata.BatteryVoltage.Maximum - 
						m_referencelapdata.BatteryVoltage.Maximum;
					lvuReport.Items[ROW_BATTERY_VOLTAGE].SubItems[COL_DELTA_MAX].Text = batteryvoltage.ToString();
	
					FuelLevel fuellevel = m_currentlapdata.FuelLevel.Minimum - 
						m_referencelapdata.FuelLevel.Minimum;
					lvuReport.Items[ROW_FUEL_LEVEL].SubItems[COL_DELTA_MIN].Text = fuellevel.ToString();
	
					fuellevel = m_currentlapdata.FuelLevel.Maximum - 
						m_referencelapdata.FuelLevel.Maximum;
					lvuReport.Items[ROW_FUEL_LEVEL].SubItems[COL_DELTA_MAX].Text = fuellevel.ToString();
	
					LateralG lateralg = m_currentlapdata.LateralG.Minimum - 
						m_referencelapdata.LateralG.Minimum;
					lvuReport.Items[ROW_LATERAL_G].SubItems[COL_DELTA_MIN].Text = lateralg.ToString();
	
					lateralg = m_currentlapdata.LateralG.Maximum - 
						m_referencelapdata.LateralG.Maximum;
					lvuReport.Items[ROW_LATERAL_G].SubItems[COL_DELTA_MAX].Text = lateralg.ToString();
	
					LongitudinalG longitudinalg = m_currentlapdata.LongitudinalG.Minimum - 
						m_referencelapdata.LongitudinalG.Minimum;
					lvuReport.Items[ROW_LONGITUDINAL_G].SubItems[COL_DELTA_MIN].Text = longitudinalg.ToString();
	
					longitudinalg = m_currentlapdata.LongitudinalG.Maximum - 
						m_referencelapdata.LongitudinalG.Maximum;
					lvuReport.Items[ROW_LONGITUDINAL_G].SubItems[COL_DELTA_MAX].Text = longitudinalg.ToString();
	
					OilPressure oilpressure = m_currentlapdata.OilPressure.Minimum - 
						m_referencelapdata.OilPressure.Minimum;
					lvuReport.Items[ROW_OIL_PRESSURE].SubItems[COL_DELTA_MIN].Text = oilpressure.ToString();
	
					oilpressure = m_currentlapdata.OilPressure.Maximum - 
						m_referencelapdata.OilPressure.Maximum;
					lvuReport.Items[ROW_OIL_PRESSURE].SubItems[COL_DELTA_MAX].Text = oilpressure.ToString();
	
					OilTemperature oiltemperature = m_currentlapdata.OilTemperature.Minimum - 
						m_referencelapdata.OilTemperature.Minimum;
					lvuReport.Items[ROW_OIL_TEMP].SubItems[COL_DELTA_MIN].Text = oiltemperature.ToString();
	
					oiltemperature = m_currentlapdata.OilTemperature.Maximum - 
						m_referencelapdata.OilTemperature.Maximum;
					lvuReport.Items[ROW_OIL_TEMP].SubItems[COL_DELTA_MAX].Text = oiltemperature.ToString();
	
					WaterTemperature watertemperature = m_currentlapdata.WaterTemperature.Minimum - 
						m_referencelapdata.WaterTemperature.Minimum;
					lvuReport.Items[ROW_WATER_TEMP].SubItems[COL_DELTA_MIN].Text = watertemperature.ToString();
	
					watertemperature = m_currentlapdata.WaterTemperature.Maximum - 
						m_referencelapdata.WaterTemperature.Maximum;
					lvuReport.Items[ROW_WATER_TEMP].SubItems[COL_DELTA_MAX].Text = watertemperature.ToString();
				}
			}
			else
			{
				// Blanks the delta columns of every existing row, so no difference from an earlier
				// pair of laps stays on screen.
				for (int r = 0; r < lvuReport.Items.Count; r++)
				{
					lvuReport.Items[r].SubItems[COL_DELTA_MIN].Text = "-";
					lvuReport.Items[r].SubItems[COL_DELTA_MAX].Text = "-";
				}
			}
		}


		#endregion
	}
}
