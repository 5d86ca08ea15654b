/*
 * Shows one stacked histogram panel per chosen telemetry channel and rebuilds every panel's
 * histograms whenever the current or reference lap is replaced. AddHistogram and RemoveHistogram
 * edit m_histograms, then SetPanelHeights splits the tab height evenly and DisplayHistograms
 * re-parents the panels with splitters between them. SetHistogramData asks GetHistogramData for a
 * lap's channel values and builds one Histogram per lap that is set. Each panel keeps a Proportion
 * of the tab height: HistogramOnResize records it when a splitter resizes a panel, and OnResize
 * reapplies it when the tab itself changes size.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace SelriNia.Podium
{
	public class HistogramTabPage : TabPage
	{
		/// <summary>
		/// Margins given to every panel that AddHistogram creates.
		/// </summary>
		private const int TOP_MARGIN = 1;
		private const int BOTTOM_MARGIN = 1;
		private const int LEFT_MARGIN = 75;
		private const int RIGHT_MARGIN = 2;

		private LapData m_currentlapdata;
		private LapData m_referencelapdata;
		private Pen m_currentlappen;
		private Pen m_referencelappen;

		/// <summary>
		/// Ordered HistogramPanel list; index 0 fills the tab and later entries dock below it.
		/// AddHistogram's Exists check keeps at most one panel per style.
		/// </summary>
		private ArrayList m_histograms;
		
		private System.Resources.ResourceManager ResMgr;

		public HistogramTabPage()
		{
			// Retrieve resources
			ResMgr = new System.Resources.ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);

			// Set the Text of the tab to the name of the overlay
			this.Text = ResMgr.GetString("tabHistogram");

			// The pen setters only store the value, so assigning them here, before m_histograms
			// exists, starts no refresh.
			CurrentLapPen = new Pen(DisplaySettings.CurrentLapColour);
			ReferenceLapPen = new Pen(DisplaySettings.ReferenceLapColour);

			m_histograms = new ArrayList();
		}

		public LapData CurrentLapData
		{
			get { return m_currentlapdata; }
			set 
			{
				// Either lap may be null; SetHistogramData then simply skips building that lap's
				// histogram.
				m_currentlapdata = value;
				RefreshHistograms();
			}
		}

		public LapData ReferenceLapData
		{
			get { return m_referencelapdata; }
			set 
			{
				m_referencelapdata = value;
				RefreshHistograms();
			}
		}
		
		/// <summary>
		/// New pens only reach the panels through SetHistogramData, so the histograms must be
		/// rebuilt after replacing them.
		/// </summary>
		public void GraphColoursChanged()
		{
			m_currentlappen = new Pen(DisplaySettings.CurrentLapColour);
			m_referencelappen = new Pen(DisplaySettings.ReferenceLapColour);
			this.RefreshHistograms();
		}

		public Pen CurrentLapPen
		{
			get { return m_currentlappen; }
			set { m_currentlappen = value; }
		}
		
		public Pen ReferenceLapPen
		{
			get { return m_referencelappen; }
			set { m_referencelappen = value; }
		}

		#region "Histogram methods"

		/// <summary>
		/// A style that already has a panel is ignored. Data is attached before the panel is
		/// listed, then heights are shared out again, so a third panel gives each a third.
		/// </summary>
		public void AddHistogram(HistogramPanel.HistogramStyles style)
		{
			if(!this.Exists(style))
			{
				HistogramPanel hp = new HistogramPanel(style);
				hp.TopMargin = TOP_MARGIN;
				hp.BottomMargin = BOTTOM_MARGIN;
				hp.LeftMargin = LEFT_MARGIN;
				hp.RightMargin = RIGHT_MARGIN;
				// Lets a splitter drag update the panel's stored Proportion.
				hp.Resize +=new EventHandler(HistogramOnResize);
				this.SetHistogramData(hp);
				m_histograms.Add(hp);
				this.SetPanelHeights();
				this.DisplayHistograms();
				Focus();
			}
		}
		/// <summary>
		/// Breaking straight after Remove stops the foreach from advancing an enumerator whose list
		/// has changed. An unknown style changes nothing.
		/// </summary>
		public void RemoveHistogram(HistogramPanel.HistogramStyles style)
		{
			foreach (HistogramPanel hp in m_histograms)
			{
				if(hp.Style == style)
				{
					m_histograms.Remove(hp);
					this.SetPanelHeights();
					this.DisplayHistograms();
					this.Focus();
					break;
				}
			}
		}

		public bool Exists(HistogramPanel.HistogramStyles style)
		{
			bool exists = false;
			foreach (HistogramPanel hp in m_histograms)
			{
				if(hp.Style == style) 
				{
					exists = true;
					break;
				}
			}
			return exists;
		}

		public ArrayList Histograms
		{
			get { return m_histograms; }
		}

		private void SetPanelHeights()
		{
			if(m_histograms.Count > 0)
			{
				// Integer division drops the remainder: a 301-pixel tab with 4 panels gives each
				// 75 pixels and a proportion of 75/301.
				int iBestHeight = this.Height / m_histograms.Count;
				float fBestProportion = ((float)iBestHeight) / ((float)this.Height);
			
				foreach(HistogramPanel histogrampanel in m_histograms)
				{
					histogrampanel.Height = iBestHeight;
					histogrampanel.Proportion = fBestProportion;
				}
			}
		}

		/// <summary>
		/// Only the current lap supplies the panel's Label, Units and Name; the reference lap
		/// contributes just its histogram.
		/// </summary>
		private void SetHistogramData(HistogramPanel hp)
		{
			HistogramPanel.HistogramStyles style = hp.Style;
		
			if(this.CurrentLapData != null)
			{
				AxisData data = this.GetHistogramData(CurrentLapData, style);
				LapTimeArray laptime = this.CurrentLapData.LapTime;
				// Without overlay the current lap draws Single and the reference gets None; with
				// overlay and both laps set they become DoubleBottom and DoubleTop.
				Histogram.HistogramType type = Histogram.HistogramType.Single;
				if(this.ReferenceLapData != null && hp.Properties.Overlay == true)
				{
					type = Histogram.HistogramType.DoubleBottom;
				}
				Histogram h = new Histogram(hp.Style, data.Values, laptime);
				h.Type = type;
				h.Pen = CurrentLapPen;
				h.Properties = hp.Properties;
				// Refresh runs after Type, Pen and Properties are set, so it works from the final
				// settings.
				h.Refresh();
				hp.CurrentLapHistogram = h;
				hp.Label = data.Label;
				hp.Units = data.Units;
				hp.Name = data.Name;
			}
			if(this.ReferenceLapData != null)
			{
				AxisData data = this.GetHistogramData(ReferenceLapData, style);
				LapTimeArray laptime = this.ReferenceLapData.LapTime;
				Histogram.HistogramType type = Histogram.HistogramType.None;
				if(hp.Properties.Overlay == true)
				{
					type = Histogram.HistogramType.DoubleTop;
				}
				Histogram h = new Histogram(hp.Style, data.Values, laptime);
				h.Type = type;
				h.Pen = ReferenceLapPen;
				h.Properties = hp.Properties;
				h.Refresh();
				hp.ReferenceLapHistogram = h;
			}
		}

		/// <summary>
		/// Each panel's old histograms are cleared before rebuilding from the current laps and
		/// pens; with no panels nothing is redrawn.
		/// </summary>
		public void RefreshHistograms()
		{
			if(m_histograms != null)
			{
				if(m_histograms.Count > 0)
				{
					foreach (HistogramPanel hp in m_histograms)
					{
						hp.ClearHistograms();
						this.SetHistogramData(hp);
					}
					this.DisplayHistograms();
				}
			}
		}
						
		/// <summary>
		/// Skipped while the tab cannot take focus; the next add, remove or refresh lays the panels
		/// out again.
		/// </summary>
		private void DisplayHistograms()
		{
			if(this.CanFocus)
			{
                this.SuspendLayout();
                // Clearing removes the old splitters too, so each call builds a fresh set.
                this.Controls.Clear();
                for (int index = 0; index < m_histograms.Count; index++)
                {
                    HistogramPanel hp = (HistogramPanel)m_histograms[index];
                    if (index == 0)
                    {
                        hp.Dock = DockStyle.Fill;
                    }
                    else
                    {
                        // The splitter is parented before its panel, so it docks just above that
                        // panel and resizes it.
                        Splitter splitter = new Splitter();
                        splitter.Dock = DockStyle.Bottom;
                        splitter.BorderStyle = BorderStyle.None;
                        splitter.Parent = this;
                        hp.Dock = DockStyle.Bottom;
                    }
                    hp.Parent = this;
                }
				this.ResumeLayout();
			}
		}
		#endregion

		/// <summary>
		/// Maps a style to the matching lap channel and its input's label, units and name. Minimum
		/// and maximum come from Value, RPM or Speed depending on the channel. A style with no case
		/// returns an AxisData with default fields.
		/// </summary>
		private AxisData GetHistogramData(LapData data, HistogramPanel.HistogramStyles style)
		{
			AxisData axisdata = new AxisData();
			switch(style)
			{
				// Battery Voltage
				case HistogramPanel.HistogramStyles.BatteryVoltage:
				{
					axisdata.Values = data.BatteryVoltage.Values;
					axisdata.Minimum = data.BatteryVoltage.Minimum.Value;
					axisdata.Maximum = data.BatteryVoltage.Maximum.Value;
					axisdata.Label = BatteryVoltageInput.Label;
					axisdata.Units = BatteryVoltageInput.Units;
					axisdata.Name = BatteryVoltageInput.Name;
					break;
				}
				// Engine Speed
				case HistogramPanel.HistogramStyles.EngineSpeed:
				{
					axisdata.Values = data.EngineSpeed.Values;
					axisdata.Minimum = data.EngineSpeed.Minimum.RPM;
					axisdata.Maximum = data.EngineSpeed.Maximum.RPM;
					axisdata.Label = EngineSpeedInput.Label;
					axisdata.Units = EngineSpeedInput.Units;
					axisdata.Name = EngineSpeedInput.Name;
					break;
				}
				// Fuel Level
				case HistogramPanel.HistogramStyles.FuelLevel:
				{
					axisdata.Values = data.FuelLevel.Values;
					axisdata.Minimum = data.FuelLevel.Minimum.Value;
					axisdata.Maximum = data.FuelLevel.Maximum.Value;
					axisdata.Label = FuelLevelInput.Label;
					axisdata.Units = FuelLevelInput.Units;
					axisdata.Name = FuelLevelInput.Name;
					break;
				}
				// Gear Ratio
				case HistogramPanel.HistogramStyles.GearRatio:
				{
					axisdata.Values = data.GearRatio.Values;
					axisdata.Minimum = data.GearRatio.Minimum.Value;
					axisdata.Maximum = data.GearRatio.Maximum.Value;
					axisdata.Label = GearRatioInput.Label;
					axisdata.Units = GearRatioInput.Units;
					axisdata.Name = GearRatioInput.Name;
					break;
				}
				// Lateral G
				case HistogramPanel.HistogramStyles.LateralG:
				{
					axisdata.Values = data.LateralG.Values;
					axisdata.Minimum = data.LateralG.Minimum.Value;
					axisdata.Maximum = data.LateralG.Maximum.Value;
					axisdata.Label = LateralGInput.Label;
					axisdata.Units = LateralGInput.Units;
					axisdata.Name = LateralGInput.Name;
					break;
				}
				// Long G
				case HistogramPanel.HistogramStyles.LongitudinalG:
				{
					axisdata.Values = data.LongitudinalG.Values;
					axisdata.Minimum = data.LongitudinalG.Minimum.Value;
					axisdata.Maximum = data.LongitudinalG.Maximum.Value;
					axisdata.Label = LongitudinalGInput.Label;
					axisdata.Units = LongitudinalGInput.Units;
					axisdata.Name = LongitudinalGInput.Name;
					break;
				}
				// Oil Pressure
				case HistogramPanel.HistogramStyles.OilPressure:
				{
					axisdata.Values = data.OilPressure.Values;
					axisdata.Minimum = data.OilPressure.Minimum.Value;
					axisdata.Maximum = data.OilPressure.Maximum.Value;
					axisdata.Label = OilPressureInput.Label;
					axisdata.Units = OilPressureInput.Units;
					axisdata.Name = OilPressureInput.Name;
					break;
				}
				// Oil Temperature
				case HistogramPanel.HistogramStyles.OilTemperature:
				{
					axisdata.Values = data.OilTemperature.Values;
					axisdata.Minimum = data.OilTemperature.Minimum.Value;
					axisdata.Maximum = data.OilTemperature.Maximum.Value;
					axisdata.Label = OilTemperatureInput.Label;
					axisdata.Units = OilTemperatureInput.Units;
					axisdata.Name = OilTemperatureInput.Name;
					break;
				}
				// User Channel 1
				case HistogramPanel.HistogramStyles.UserChannel1:
				{
					axisdata.Values = data.UserChannel1.Values;
					axisdata.Minimum = data.UserChannel1.Minimum.Value;
					axisdata.Maximum = data.UserChannel1.Maximum.Value;
					axisdata.Label = UserChannel1Input.Label;
					axisdata.Units = UserChannel1Input.Units;
					axisdata.Name = UserChannel1Input.Name;
					break;
				}
				// User Channel 2
				case HistogramPanel.HistogramStyles.UserChannel2:
				{
					axisdata.Values = data.UserChannel2.Values;
					axisdata.Minimum = data.UserChannel2.Minimum.Value;
					axisdata.Maximum = data.UserChannel2.Maximum.Value;
					axisdata.Label = UserChannel2Input.Label;
					axisdata.Units = UserChannel2Input.Units;
					axisdata.Name = UserChannel2Input.Name;
					break;
				}
				// Water Temperature
				case HistogramPanel.HistogramStyles.WaterTemperature:
				{
					axisdata.Values = data.WaterTemperature.Values;
					axisdata.Minimum = data.WaterTemperature.Minimum.Value;
					axisdata.Maximum = data.WaterTemperature.Maximum.Value;
					axisdata.Label = WaterTemperatureInput.Label;
					axisdata.Units = WaterTemperatureInput.Units;
					axisdata.Name = WaterTemperatureInput.Name;
					break;
				}
				// Wheel Speed
				case HistogramPanel.HistogramStyles.WheelSpeed:
				{
					axisdata.Values = data.WheelSpeed.Values;
					axisdata.Minimum = data.WheelSpeed.Minimum.Speed;
					axisdata.Maximum = data.WheelSpeed.Maximum.Speed;
					axisdata.Label = WheelSpeedInput.Label;
					axisdata.Units = WheelSpeedInput.Units;
					axisdata.Name = WheelSpeedInput.Name;
					break;
				}
			}
			return axisdata;
		}

		private void HistogramOnResize(object sender, System.EventArgs e)
		{
			HistogramPanel panel = (HistogramPanel)sender;
			// A zero height is not recorded, so a collapsed panel keeps its last proportion; a
			// 120-pixel panel in a 480-pixel tab stores 0.25.
			if(panel.Height > 0) panel.Proportion = ((float)panel.Height) / ((float)this.Height);
			panel.Invalidate();
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);

			foreach (HistogramPanel hp in m_histograms)
			{
				// With 0.25 stored, a tab that grows to 600 pixels sets the panel to 150. Setting
				// Height fires HistogramOnResize, which then stores the proportion again from the
				// new height.
				hp.Height = (int)(((float)hp.Proportion) * ((float)this.Height));				
			}
		}
	}
}
