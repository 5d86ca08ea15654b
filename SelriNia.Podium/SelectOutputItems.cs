/*
 * Holds an on/off flag for every graph, report, histogram and XY plot that the display can show,
 * and copies that selection between the flags and the singleton tab controls. SetFromDisplay fills
 * the flags by asking ChartTabControl and ReportTabControl which items exist now. UpdateDisplay
 * goes the other way: it removes every graph, histogram, XY plot and report, then adds back only
 * those whose flag is true, keeping the chart tab and cursor position where it can. So a selection
 * can be captured, edited through the properties, and applied back, and NothingSelected tells
 * whether anything would be shown at all.
 */
using System;

namespace SelriNia.Podium
{
	/// <summary>
	/// Summary description for SelectedOutput.
	/// </summary>
	public class SelectedOutput
	{
		/// <summary>
		/// Graph flags, one for each Y-axis style handled below. All start false, so a new instance
		/// selects nothing.
		/// </summary>
		private bool m_GraphWheelSpeed = false;
		private bool m_GraphEngineSpeed = false;
		private bool m_GraphFuelLevel = false;
		private bool m_GraphOilTemperature = false;
		private bool m_GraphWaterTemperature = false;
		private bool m_GraphOilPressure = false;
		private bool m_GraphUserChannel1 = false;
		private bool m_GraphUserChannel2 = false;
		private bool m_GraphLateralG = false;
		private bool m_GraphLongitudinalG = false;
		private bool m_GraphBatteryVoltage = false;
		private bool m_GraphGearRatio = false;
        private bool m_GraphTimeDifference = false;

		/// <summary>
		/// Report flags; unlike the others, these are applied to ReportTabControl rather than
		/// ChartTabControl.
		/// </summary>
		private bool m_ReportMinMax = false;
		private bool m_ReportSpeed = false;
		private bool m_ReportSplit = false;
		private bool m_ReportSummary = false;

		/// <summary>
		/// Histogram flags cover the same channels as the graph flags except time difference, which
		/// has no histogram flag here.
		/// </summary>
		private bool m_HistogramWheelSpeed = false;
		private bool m_HistogramEngineSpeed = false;
		private bool m_HistogramFuelLevel = false;
		private bool m_HistogramOilTemperature = false;
		private bool m_HistogramWaterTemperature = false;
		private bool m_HistogramOilPressure = false;
		private bool m_HistogramUserChannel1 = false;
		private bool m_HistogramUserChannel2 = false;
		private bool m_HistogramLateralG = false;
		private bool m_HistogramLongitudinalG = false;
		private bool m_HistogramBatteryVoltage = false;
		private bool m_HistogramGearRatio = false;

		/// <summary>
		/// XY plot flags, read from XYPlotExists and applied with AddXYPlot.
		/// </summary>
		private bool m_XYPlotSpeedRPM = false;
		private bool m_XYPlotUser1User2 = false;
		private bool m_XYPlotLatGLongG = false;

		/// <summary>
		/// Leaves every flag at false, so NothingSelected returns true until a flag is set or
		/// SetFromDisplay runs.
		/// </summary>
		public SelectedOutput()
		{
		}

		/// <summary>
		/// Overwrites all 32 flags from what is on screen now, so any values set earlier through
		/// the properties are lost. A flag ends up true only if the matching item currently exists.
		/// </summary>
		public void SetFromDisplay()
		{
			WheelSpeedGraph=(ChartTabControl.Instance()).GraphExists(GraphPanel.YAxisStyles.WheelSpeed);
			EngineSpeedGraph=(ChartTabControl.Instance()).GraphExists(GraphPanel.YAxisStyles.EngineSpeed);
			FuelLevelGraph=(ChartTabControl.Instance()).GraphExists(GraphPanel.YAxisStyles.FuelLevel);
			OilTemperatureGraph=(ChartTabControl.Instance()).GraphExists(GraphPanel.YAxisStyles.OilTemperature);
			WaterTemperatureGraph=(ChartTabControl.Instance()).GraphExists(GraphPanel.YAxisStyles.WaterTemperature);
			OilPressureGraph=(ChartTabControl.Instance()).GraphExists(GraphPanel.YAxisStyles.OilPressure);
			UserChannel1Graph=(ChartTabControl.Instance()).GraphExists(GraphPanel.YAxisStyles.UserChannel1);
			UserChannel2Graph=(ChartTabControl.Instance()).GraphExists(GraphPanel.YAxisStyles.UserChannel2);
			LateralGGraph=(ChartTabControl.Instance()).GraphExists(GraphPanel.YAxisStyles.LateralG);
			LongitudinalGGraph=(ChartTabControl.Instance()).GraphExists(GraphPanel.YAxisStyles.LongitudinalG);
			BatteryVoltageGraph=(ChartTabControl.Instance()).GraphExists(GraphPanel.YAxisStyles.BatteryVoltage);
			GearRatioGraph=(ChartTabControl.Instance()).GraphExists(GraphPanel.YAxisStyles.GearRatio);
			TimeDifferenceGraph = (ChartTabControl.Instance()).GraphExists(GraphPanel.YAxisStyles.TimeDifference);

			// Reports are looked up on the separate ReportTabControl singleton, not on
			// ChartTabControl.
			MinMaxReport=ReportTabControl.Instance().ReportExists(ReportTabPage.ReportStyles.MinMax);
			SpeedReport=ReportTabControl.Instance().ReportExists(ReportTabPage.ReportStyles.Speed);
			SplitReport=ReportTabControl.Instance().ReportExists(ReportTabPage.ReportStyles.Split);
			SummaryReport=ReportTabControl.Instance().ReportExists(ReportTabPage.ReportStyles.Summary);

			// Histogram existence is asked of ChartTabControl, the same control that holds the
			// graphs.
			WheelSpeedHistogram=(ChartTabControl.Instance()).HistogramExists(HistogramPanel.HistogramStyles.WheelSpeed);
			EngineSpeedHistogram=(ChartTabControl.Instance()).HistogramExists(HistogramPanel.HistogramStyles.EngineSpeed);
			FuelLevelHistogram=(ChartTabControl.Instance()).HistogramExists(HistogramPanel.HistogramStyles.FuelLevel);
			OilTemperatureHistogram=(ChartTabControl.Instance()).HistogramExists(HistogramPanel.HistogramStyles.OilTemperature);
			WaterTemperatureHistogram=(ChartTabControl.Instance()).HistogramExists(HistogramPanel.HistogramStyles.WaterTemperature);
			OilPressureHistogram=(ChartTabControl.Instance()).HistogramExists(HistogramPanel.HistogramStyles.OilPressure);
			UserChannel1Histogram=(ChartTabControl.Instance()).HistogramExists(HistogramPanel.HistogramStyles.UserChannel1);
			UserChannel2Histogram=(ChartTabControl.Instance()).HistogramExists(HistogramPanel.HistogramStyles.UserChannel2);
			LateralGHistogram=(ChartTabControl.Instance()).HistogramExists(HistogramPanel.HistogramStyles.LateralG);
			LongitudinalGHistogram=(ChartTabControl.Instance()).HistogramExists(HistogramPanel.HistogramStyles.LongitudinalG);
			BatteryVoltageHistogram=(ChartTabControl.Instance()).HistogramExists(HistogramPanel.HistogramStyles.BatteryVoltage);
			GearRatioHistogram=(ChartTabControl.Instance()).HistogramExists(HistogramPanel.HistogramStyles.GearRatio);

			// The three XY plot styles are read last, matching the order UpdateDisplay uses to add
			// them.
			SpeedRPMXYPlot=(ChartTabControl.Instance()).XYPlotExists(XYPlotPanel.XYPlotStyles.SpeedRPM);
			User1User2XYPlot=(ChartTabControl.Instance()).XYPlotExists(XYPlotPanel.XYPlotStyles.User1User2);
			LatGLongGXYPlot=(ChartTabControl.Instance()).XYPlotExists(XYPlotPanel.XYPlotStyles.LatGLongG);

		}

		/// <summary>
		/// Rebuilds the display from the flags: it saves the cursor and selected chart tab, clears
		/// every panel and report, re-adds the selected ones, and restores tab and cursor when a
		/// circuit map page exists. The current display is not compared with the flags; everything
		/// is torn down even if nothing changed.
		/// </summary>
		public void UpdateDisplay()
		{
			// Falls back to 0 when no graph set exists, so in that case MapCursorMoved later
			// receives 0.
			float cursorPosition = 0.0F;

			if (ChartTabControl.Instance().Graphs != null)
			{
					cursorPosition = ChartTabControl.Instance().Graphs.CursorPosition;	
			}

			// A TabControl reports -1 when no tab is selected, and the fallback of 0 keeps the
			// value to restore non-negative.
			int tabIndex = 0;

			if (ChartTabControl.Instance().SelectedIndex >= 0)
			{
					tabIndex = ChartTabControl.Instance().SelectedIndex;
			}

			// Layout is suspended so the many removals and additions below do not each cause a
			// relayout; the matching ResumeLayout is the last step.
			PodiumPlus.Instance().SuspendLayout();

			// Removing everything first means items whose flag is now false disappear, and items
			// still selected are created again rather than added twice.
			ChartTabControl.Instance().RemoveAllGraphs();
			ChartTabControl.Instance().RemoveAllHistograms();
			ChartTabControl.Instance().RemoveAllXYPlots();

			ReportTabControl.Instance().RemoveAllReports();

			// Cursor readouts are cleared together with the panels they came from.
			CursorValuesTabPage.Instance().ClearValues();

			// Items are re-added in this fixed sequence (graphs, then reports, histograms and XY
			// plots), whatever order they were shown in before.
			if (WheelSpeedGraph==true)
				(ChartTabControl.Instance()).AddGraph(GraphPanel.YAxisStyles.WheelSpeed);
			if (EngineSpeedGraph==true)
				(ChartTabControl.Instance()).AddGraph(GraphPanel.YAxisStyles.EngineSpeed);
			if (FuelLevelGraph==true)
				(ChartTabControl.Instance()).AddGraph(GraphPanel.YAxisStyles.FuelLevel);
			if (OilTemperatureGraph==true)
				(ChartTabControl.Instance()).AddGraph(GraphPanel.YAxisStyles.OilTemperature);
			if (WaterTemperatureGraph==true)
				(ChartTabControl.Instance()).AddGraph(GraphPanel.YAxisStyles.WaterTemperature);
			if (OilPressureGraph==true)
				(ChartTabControl.Instance()).AddGraph(GraphPanel.YAxisStyles.OilPressure);
			if (UserChannel1Graph==true)
				(ChartTabControl.Instance()).AddGraph(GraphPanel.YAxisStyles.UserChannel1);
			if (UserChannel2Graph==true)
				(ChartTabControl.Instance()).AddGraph(GraphPanel.YAxisStyles.UserChannel2);
			if (LateralGGraph==true)
				(ChartTabControl.Instance()).AddGraph(GraphPanel.YAxisStyles.LateralG);
			if (LongitudinalGGraph==true)
				(ChartTabControl.Instance()).AddGraph(GraphPanel.YAxisStyles.LongitudinalG);
			if (BatteryVoltageGraph==true)
				(ChartTabControl.Instance()).AddGraph(GraphPanel.YAxisStyles.BatteryVoltage);
			if (GearRatioGraph==true)
				(ChartTabControl.Instance()).AddGraph(GraphPanel.YAxisStyles.GearRatio);
			if (TimeDifferenceGraph == true)
				(ChartTabControl.Instance()).AddGraph(GraphPanel.YAxisStyles.TimeDifference);

			// Report flags add pages to ReportTabControl, independent of the chart additions
			// around them.
			if (MinMaxReport==true)
				ReportTabControl.Instance().AddReport(ReportTabPage.ReportStyles.MinMax);
			if (SpeedReport==true)
				ReportTabControl.Instance().AddReport(ReportTabPage.ReportStyles.Speed);
			if (SplitReport==true)
				ReportTabControl.Instance().AddReport(ReportTabPage.ReportStyles.Split);

			
			if (SummaryReport==true)
				ReportTabControl.Instance().AddReport(ReportTabPage.ReportStyles.Summary);

			// Histogram flags are independent of the graph flags with the same channel name, so a
			// channel can have a histogram without a graph or the other way round.
			if (WheelSpeedHistogram==true)
				(ChartTabControl.Instance()).AddHistogram(HistogramPanel.HistogramStyles.WheelSpeed);
			if (EngineSpeedHistogram==true)
				(ChartTabControl.Instance()).AddHistogram(HistogramPanel.HistogramStyles.EngineSpeed);
			if (FuelLevelHistogram==true)
				(ChartTabControl.Instance()).AddHistogram(HistogramPanel.HistogramStyles.FuelLevel);
			if (OilTemperatureHistogram==true)
				(ChartTabControl.Instance()).AddHistogram(HistogramPanel.HistogramStyles.OilTemperature);
			if (WaterTemperatureHistogram==true)
				(ChartTabControl.Instance()).AddHistogram(HistogramPanel.HistogramStyles.WaterTemperature);
			if (OilPressureHistogram==true)
				(ChartTabControl.Instance()).AddHistogram(HistogramPanel.HistogramStyles.OilPressure);
			if (UserChannel1Histogram==true)
				(ChartTabControl.Instance()).AddHistogram(HistogramPanel.HistogramStyles.UserChannel1);
			if (UserChannel2Histogram==true)
				(ChartTabControl.Instance()).AddHistogram(HistogramPanel.HistogramStyles.UserChannel2);
			if (LateralGHistogram==true)
				(ChartTabControl.Instance()).AddHistogram(HistogramPanel.HistogramStyles.LateralG);
			if (LongitudinalGHistogram==true)
				(ChartTabControl.Instance()).AddHistogram(HistogramPanel.HistogramStyles.LongitudinalG);
			if (BatteryVoltageHistogram==true)
				(ChartTabControl.Instance()).AddHistogram(HistogramPanel.HistogramStyles.BatteryVoltage);
			if (GearRatioHistogram==true)
				(ChartTabControl.Instance()).AddHistogram(HistogramPanel.HistogramStyles.GearRatio);

			// XY plots are added last of the chart items.
			if (SpeedRPMXYPlot==true)
				(ChartTabControl.Instance()).AddXYPlot(XYPlotPanel.XYPlotStyles.SpeedRPM);
			if (User1User2XYPlot==true)
				(ChartTabControl.Instance()).AddXYPlot(XYPlotPanel.XYPlotStyles.User1User2);
			if (LatGLongGXYPlot==true)
				(ChartTabControl.Instance()).AddXYPlot(XYPlotPanel.XYPlotStyles.LatGLongG);

			// The saved tab index and cursor are applied again only when the circuit map page
			// exists; otherwise the chart tabs keep whatever selection the rebuild left.
			if (CircuitMapTabPage.Instance() != null)
			{
					ChartTabControl.Instance().SelectedIndex = tabIndex;
					// Passes this object as sender and the position saved before the rebuild, so
					// the cursor is asked for at the same place as before. The map panel is then
					// invalidated so it repaints.
					ChartTabControl.Instance().MapCursorMoved(this, cursorPosition);
					CircuitMapTabPage.Instance().CircuitMapPanel.Invalidate();
			}

			PodiumPlus.Instance().ResumeLayout();
		}

		/// <summary>
		/// True only when every one of the 32 flags is false, and a single true flag of any kind
		/// makes it false. Example: a new instance returns true, and after SpeedReport = true it
		/// returns false.
		/// </summary>
		public bool NothingSelected
		{
			get
			{
				bool isEmpty = (WheelSpeedGraph==false && WheelSpeedGraph==false &&
					EngineSpeedGraph==false && FuelLevelGraph == false && OilTemperatureGraph == false &&
					WaterTemperatureGraph == false && OilPressureGraph == false && UserChannel1Graph == false &&
					UserChannel2Graph == false && LateralGGraph == false && LongitudinalGGraph == false &&
					BatteryVoltageGraph == false && GearRatioGraph == false && TimeDifferenceGraph == false &&
					MinMaxReport == false && SpeedReport == false && SplitReport == false &&
					SummaryReport == false && WheelSpeedHistogram == false && EngineSpeedHistogram == false &&
					FuelLevelHistogram == false && OilTemperatureHistogram == false && WaterTemperatureHistogram == false &&
					OilPressureHistogram == false && UserChannel1Histogram == false && UserChannel2Histogram == false &&
					LateralGHistogram == false && LongitudinalGHistogram == false && BatteryVoltageHistogram == false &&
					GearRatioHistogram == false && SpeedRPMXYPlot == false && User1User2XYPlot == false &&
					LatGLongGXYPlot == false);
				return isEmpty;
			}			
		}

		/// <summary>
		/// The properties below are plain accessors over the m_ fields with no side effects.
		/// Setting one does not change the display until UpdateDisplay runs.
		/// </summary>
		public bool WheelSpeedGraph
		{
			get
			{
				return m_GraphWheelSpeed;
			}
			set
			{
				m_GraphWheelSpeed = value;
			}
		}

		public bool EngineSpeedGraph
		{
			get
			{
				return m_GraphEngineSpeed;
			}
			set
			{
				m_GraphEngineSpeed = value;
			}
		}

		public bool FuelLevelGraph
		{
			get
			{
				return m_GraphFuelLevel;
			}
			set
			{
				m_GraphFuelLevel = value;
			}
		}

		public bool OilTemperatureGraph
		{
			get
			{
				return m_GraphOilTemperature;
			}
			set
			{
				m_GraphOilTemperature = value;
			}
		}

		public bool WaterTemperatureGraph
		{
			get
			{
				return m_GraphWaterTemperature;
			}
			set
			{
				m_GraphWaterTemperature = value;
			}
		}

		public bool OilPressureGraph
		{
			get
			{
				return m_GraphOilPressure;
			}
			set
			{
				m_GraphOilPressure = value;
			}
		}

		public bool UserChannel1Graph
		{
			get
			{
				return m_GraphUserChannel1;
			}
			set
			{
				m_GraphUserChannel1 = value;
			}
		}

		public bool UserChannel2Graph
		{
			get
			{
				return m_GraphUserChannel2;
			}
			set
			{
				m_GraphUserChannel2 = value;
			}
		}

		public bool LateralGGraph
		{
			get
			{
				return m_GraphLateralG;
			}
			set
			{
				m_GraphLateralG = value;
			}
		}

		public bool LongitudinalGGraph
		{
			get
			{
				return m_GraphLongitudinalG;
			}
			set
			{
				m_GraphLongitudinalG = value;
			}
		}

		public bool BatteryVoltageGraph
		{
			get
			{
				return m_GraphBatteryVoltage;
			}
			set
			{
				m_GraphBatteryVoltage = value;
			}
		}

		public bool GearRatioGraph
		{
			get
			{
				return m_GraphGearRatio;
			}
			set
			{
				m_GraphGearRatio = value;
			}
		}

        /// <summary>
        /// Time difference exists only as a graph flag here; SetFromDisplay, UpdateDisplay and
        /// NothingSelected all handle it with the other graphs.
        /// </summary>
        public bool TimeDifferenceGraph
        {
            get
            {
                return m_GraphTimeDifference;
            }
            set
            {
                m_GraphTimeDifference = value;
            }
        }

		/// <summary>
		/// Report flags are filled from ReportExists and applied with AddReport on
		/// ReportTabControl.
		/// </summary>
		public bool MinMaxReport
		{
			get
			{
				return m_ReportMinMax;
			}
			set
			{
				m_ReportMinMax = value;
			}
		}

		public bool SpeedReport
		{
			get
			{
				return m_ReportSpeed;
			}
			set
			{
				m_ReportSpeed = value;
			}
		}

		public bool SplitReport
		{
			get
			{
				return m_ReportSplit;
			}
			set
			{
				m_ReportSplit = value;
			}
		}

		public bool SummaryReport
		{
			get
			{
				return m_ReportSummary;
			}
			set
			{
				m_ReportSummary = value;
			}
		}

		/// <summary>
		/// Histogram flags are filled from HistogramExists and applied with AddHistogram on
		/// ChartTabControl.
		/// </summary>
		public bool WheelSpeedHistogram
		{
			get
			{
				return m_HistogramWheelSpeed;
			}
			set
			{
				m_HistogramWheelSpeed = value;
			}
		}

		public bool EngineSpeedHistogram
		{
			get
			{
				return m_HistogramEngineSpeed;
			}
			set
			{
				m_HistogramEngineSpeed = value;
			}
		}

		public bool FuelLevelHistogram
		{
			get
			{
				return m_HistogramFuelLevel;
			}
			set
			{
				m_HistogramFuelLevel = value;
			}
		}

		public bool OilTemperatureHistogram
		{
			get
			{
				return m_HistogramOilTemperature;
			}
			set
			{
				m_HistogramOilTemperature = value;
			}
		}

		public bool WaterTemperatureHistogram
		{
			get
			{
				return m_HistogramWaterTemperature;
			}
			set
			{
				m_HistogramWaterTemperature = value;
			}
		}

		public bool OilPressureHistogram
		{
			get
			{
				return m_HistogramOilPressure;
			}
			set
			{
				m_HistogramOilPressure = value;
			}
		}

		public bool UserChannel1Histogram
		{
			get
			{
				return m_HistogramUserChannel1;
			}
			set
			{
				m_HistogramUserChannel1 = value;
			}
		}

		public bool UserChannel2Histogram
		{
			get
			{
				return m_HistogramUserChannel2;
			}
			set
			{
				m_HistogramUserChannel2 = value;
			}
		}

		public bool LateralGHistogram
		{
			get
			{
				return m_HistogramLateralG;
			}
			set
			{
				m_HistogramLateralG = value;
			}
		}

		public bool LongitudinalGHistogram
		{
			get
			{
				return m_HistogramLongitudinalG;
			}
			set
			{
				m_HistogramLongitudinalG = value;
			}
		}

		public bool BatteryVoltageHistogram
		{
			get
			{
				return m_HistogramBatteryVoltage;
			}
			set
			{
				m_HistogramBatteryVoltage = value;
			}
		}

		public bool GearRatioHistogram
		{
			get
			{
                return m_HistogramGearRatio;
			}
			set
			{
				m_HistogramGearRatio = value;
			}
		}

		/// <summary>
		/// XY plot flags are filled from XYPlotExists and applied with AddXYPlot; NothingSelected
		/// also counts them.
		/// </summary>
		public bool SpeedRPMXYPlot
		{
			get
			{
				return m_XYPlotSpeedRPM;
			}
			set
			{
				m_XYPlotSpeedRPM = value;
			}
		}

		public bool User1User2XYPlot
		{
			get
			{
				return m_XYPlotUser1User2;
			}
			set
			{
				m_XYPlotUser1User2 = value;
			}
		}

		/// <summary>
		/// The last of the 32 flags; any new flag also needs lines in SetFromDisplay, UpdateDisplay
		/// and NothingSelected to take part in the round trip.
		/// </summary>
		public bool LatGLongGXYPlot
		{
			get
			{
				return m_XYPlotLatGLongG;
			}
			set
			{
				m_XYPlotLatGLongG = value;
			}
		}

	}
}
