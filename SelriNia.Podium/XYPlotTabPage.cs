/*
 * Hosts one XY plot panel on a tab and fills it from up to two laps of recorded data. Choosing a
 * Style builds a fresh panel with fixed margins. Setting either lap, or changing colours, clears
 * the panel's lines and rebuilds them. SetXYPlotData picks the channels for the style through
 * GetXAxisData and GetYAxisData and adds one line per lap. It then widens the combined range so
 * both axes start and end on ticks chosen by GetTickSpacing. Style must be set to a value other
 * than None before any lap or colour change, because the refresh path uses the panel that Style
 * creates.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;

namespace SelriNia.Podium
{
    /// <summary>
    /// XYPlotTabPage class
    /// </summary>
    public class XYPlotTabPage : TabPage
    {
        #region Private & Protected Members
        /// <summary>
        /// Pixel margins handed to each new panel; the wide left and bottom margins leave room for
        /// the y and x tick labels and axis texts.
        /// </summary>
        private const int TOP_MARGIN = 1;
        private const int BOTTOM_MARGIN = 30;
        private const int LEFT_MARGIN = 60;
        private const int RIGHT_MARGIN = 2;
        /// <summary>
        /// Target number of tick intervals per axis passed to GetTickSpacing; the chosen spacing
        /// may yield more or fewer.
        /// </summary>
        private const int X_TICK_COUNT = 5;
        private const int Y_TICK_COUNT = 5;
        /// <summary>
        /// Holds the current XYPlotStyle
        /// </summary>
        private XYPlotPanel.XYPlotStyles m_style;
        /// <summary>
        /// Holds the current LapData
        /// </summary>
        private LapData m_currentlapdata;
        /// <summary>
        /// Holds the reference LapData
        /// </summary>
        private LapData m_referencelapdata;
        /// <summary>
        /// Holds the current lap line's Pen
        /// </summary>
        private Pen m_currentlappen;
        /// <summary>
        /// Holds the reference line's Pen
        /// </summary>
        private Pen m_referencelappen;
        /// <summary>
        /// Null until Style is first set to a new value; replaced, not reused, on every style
        /// change.
        /// </summary>
        private XYPlotPanel m_xyplot;
        private ResourceManager ResMgr;
        #endregion
        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public XYPlotTabPage()
        {
            ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);
            this.Text = ResMgr.GetString("tabXYPlot");
            // Initial pens use the stored lap colours; GraphColoursChanged replaces them later.
            CurrentLapPen = new Pen(DisplaySettings.CurrentLapColour);
            ReferenceLapPen = new Pen(DisplaySettings.ReferenceLapColour);            
        }
		
        /// <summary>
        /// Returns/Sets Style property
        /// </summary>
        public XYPlotPanel.XYPlotStyles Style
        {
            get
            {
                return m_style;
            }
            set
            {
                // Assigning the current style again does nothing, so the existing panel and its
                // lines are kept.
                if (value!=m_style)
                {
                    m_style = value;
                    // A new panel is built for each style change and given the tab's margins
                    // before data is loaded. It is then shown in place of the old one.
                    m_xyplot = new XYPlotPanel(m_style);
                    m_xyplot.TopMargin = TOP_MARGIN;
                    m_xyplot.RightMargin = RIGHT_MARGIN;
                    m_xyplot.BottomMargin = BOTTOM_MARGIN;
                    m_xyplot.LeftMargin = LEFT_MARGIN;
                    SetXYPlotData(m_xyplot);
                    DisplayXYPlots();
                    this.Focus();
                }
            }
        }
        /// <summary>
        /// Returns/Sets LapData property
        /// </summary>
        public LapData CurrentLapData
        {
            get
            {
                return m_currentlapdata;
            }
            set
            {
                m_currentlapdata = value;
                // Setting a lap rebuilds the plot at once, through the panel created by Style.
                RefreshXYPlots();
            }
        }

        /// <summary>
        /// Returns/Sets Reference LapData property
        /// </summary>
        public LapData ReferenceLapData
        {
            get
            {
                return m_referencelapdata;
            }
            set
            {
                m_referencelapdata = value;
                RefreshXYPlots();
            }
        }

        public void GraphColoursChanged()
        {
            // New pens are needed because AddLine stores the pen on each line; the refresh
            // rebuilds the lines so they pick up the new colours.
            m_currentlappen = new Pen(DisplaySettings.CurrentLapColour);
            m_referencelappen = new Pen(DisplaySettings.ReferenceLapColour);
            RefreshXYPlots();
        }
		
        /// <summary>
        /// Returns/Sets CurrentLapPen property
        /// </summary>
        public Pen CurrentLapPen
        {
            get
            {
                return m_currentlappen;
            }
            set
            {
                m_currentlappen = value;
            }
        }

        /// <summary>
        /// Returns/Sets ReferenceLapPen property
        /// </summary>
        public Pen ReferenceLapPen
        {
            get
            {
                return m_referencelappen;
            }
            set
            {
                m_referencelappen = value;
            }
        }

        /// <summary>
        /// Returns the current XYPlotPanel
        /// </summary>
        public XYPlotPanel XYPlot
        {
            get
            {
                return m_xyplot;
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Sets the x and y axis data of the xyplot depending on the current style.
        /// </summary>
        /// <param name="xyplot">The XYPlotPanel to update.</param>
        private void SetXYPlotData(XYPlotPanel xyplot)
        {
            // With no lap loaded, no lines are added and the axis ranges are left as they were.
            if (this.CurrentLapData == null && this.ReferenceLapData == null)
            {
                return;
            }
            // Running extremes start at opposite limits so the first lap's values always replace
            // them.
            float totalminx = float.MaxValue;
            float totalmaxx = float.MinValue;
            float totalminy = float.MaxValue;
            float totalmaxy = float.MinValue;
            if (this.CurrentLapData != null)
            {
               AxisData xdata = GetXAxisData(this.CurrentLapData,this.Style);
               AxisData ydata = GetYAxisData(this.CurrentLapData,this.Style);
               if (xdata.Minimum < totalminx) totalminx = xdata.Minimum;
               if (xdata.Maximum > totalmaxx) totalmaxx = xdata.Maximum;                             			                
               if (ydata.Minimum < totalminy) totalminy = ydata.Minimum;
               if (ydata.Maximum > totalmaxy) totalmaxy = ydata.Maximum;                             			
               // The current lap's line is added first, so it is drawn before the reference lap's.
               xyplot.AddLine(this.CurrentLapPen,xdata.Values,ydata.Values);
               // Labels depend only on Style, so the reference lap's branch writes the same texts
               // again.
               xyplot.XLabel = xdata.Label;
               xyplot.XUnits = xdata.Units;
               xyplot.XName = xdata.Name;               
               xyplot.YLabel = ydata.Label;
               xyplot.YUnits = ydata.Units;
               xyplot.YName = ydata.Name;
            }
            if (this.ReferenceLapData != null)
            {
                AxisData xdata = GetXAxisData(this.ReferenceLapData,this.Style);
                AxisData ydata = GetYAxisData(this.ReferenceLapData,this.Style);
                if (xdata.Minimum < totalminx) totalminx = xdata.Minimum;
                if (xdata.Maximum > totalmaxx) totalmaxx = xdata.Maximum;                             			                
                if (ydata.Minimum < totalminy) totalminy = ydata.Minimum;
                if (ydata.Maximum > totalmaxy) totalmaxy = ydata.Maximum;  
                xyplot.AddLine(this.ReferenceLapPen,xdata.Values,ydata.Values);
                xyplot.XLabel = xdata.Label;
                xyplot.XUnits = xdata.Units;
                xyplot.XName = xdata.Name;               
                xyplot.YLabel = ydata.Label;
                xyplot.YUnits = ydata.Units;
                xyplot.YName = ydata.Name;
            }
            //Set almost minimum values
            if (totalminx % 1 == 0)
            {
                // Pads the range outward. An integral minimum moves down by 1 (0 becomes -1); a
                // fractional one is floored (12.3 becomes 12). The maximum mirrors this: 88
                // becomes 89, and 87.6 becomes 88.
                totalminx -=1;
            }
            else
            {
                totalminx = (float)Math.Floor(totalminx);
            }
            //Set almost maximum values
            if (totalmaxx % 1 == 0)
            {
                totalmaxx +=1;
            }
            else
            {
                totalmaxx = (float)Math.Ceiling(totalmaxx);
            }					
            //Adjust max and min to ticks
            xyplot.TickSpacingX = GetTickSpacing(totalminx,
                                                 totalmaxx,
                                                 X_TICK_COUNT);	
            // Snaps both ends outward to multiples of the spacing. Example: data from 0 to 87.6
            // pads to -1 and 88. A spacing of 20 then gives floor(-0.05) * 20 = -20 and (4 + 1) *
            // 20 = 100, so the axis runs from -20 to 100 in 6 ticks.
            if (totalminx % xyplot.TickSpacingX != 0)
            {
                totalminx = 
                    (float)Math.Floor(totalminx / xyplot.TickSpacingX) * xyplot.TickSpacingX;
            }
            if (totalmaxx % xyplot.TickSpacingX != 0)
            {
                totalmaxx =
                    (((int)(totalmaxx/xyplot.TickSpacingX))+1) * xyplot.TickSpacingX;
            }						
            xyplot.MinimumX = totalminx;
            xyplot.MaximumX = totalmaxx;
            //Set almost minimum values
            if (totalminy % 1 == 0)
            {
                // The y range gets the same padding and snapping as the x range, with its own
                // spacing.
                totalminy -=1;
            }
            else
            {
                totalminy = (float)Math.Floor(totalminy);
            }
            //Set almost maximum values
            if (totalmaxy % 1 == 0)
            {
                totalmaxy +=1;
            }
            else
            {
                totalmaxy = (float)Math.Ceiling(totalmaxy);
            }					
            //Adjust max and min to ticks
            xyplot.TickSpacingY = GetTickSpacing(totalminy,totalmaxy,Y_TICK_COUNT);	
            if (totalminy % xyplot.TickSpacingY != 0)
            {
                totalminy = 
                    (float)Math.Floor(totalminy / xyplot.TickSpacingY) * xyplot.TickSpacingY;
            }
            if (totalmaxy % xyplot.TickSpacingY != 0)
            {
                totalmaxy =
                    (((int)(totalmaxy/xyplot.TickSpacingY))+1) * xyplot.TickSpacingY;
            }						
            xyplot.MinimumY = totalminy;
            xyplot.MaximumY = totalmaxy;
        }
 
        /// <summary>
        /// Maps a style to its x-axis channel; for User1User2 the x axis is UserChannel2. None
        /// matches no case and returns the AxisData as constructed.
        /// </summary>
        private AxisData GetXAxisData(LapData data,
                                        XYPlotPanel.XYPlotStyles style)
        {
            AxisData xdata = new AxisData();
            switch (style)
            {
                case XYPlotPanel.XYPlotStyles.SpeedRPM:
                    xdata.Values = data.WheelSpeed.Values;
                    // Extremes are read through channel-specific members: Speed for wheel speed,
                    // Value for the other channels.
                    xdata.Minimum = data.WheelSpeed.Minimum.Speed;
                    xdata.Maximum = data.WheelSpeed.Maximum.Speed;
                    xdata.Label = WheelSpeedInput.Label;
                    xdata.Units = WheelSpeedInput.Units;
                    xdata.Name = WheelSpeedInput.Name;
                    break;
                case XYPlotPanel.XYPlotStyles.LatGLongG:
                    xdata.Values = data.LateralG.Values;
                    xdata.Minimum = data.LateralG.Minimum.Value;
                    xdata.Maximum = data.LateralG.Maximum.Value;
                    xdata.Label = LateralGInput.Label;
                    xdata.Name = LateralGInput.Name;
                    xdata.Units = LateralGInput.Units;
                    break;
                case XYPlotPanel.XYPlotStyles.User1User2:
                    xdata.Values = data.UserChannel2.Values;
                    xdata.Minimum = data.UserChannel2.Minimum.Value;                    
                    xdata.Maximum = data.UserChannel2.Maximum.Value;
                    xdata.Label = UserChannel2Input.Label;
                    xdata.Name = UserChannel2Input.Name;
                    xdata.Units = UserChannel2Input.Units;
                    break;
            }
            return xdata;
        }

        /// <summary>
        /// Mirrors GetXAxisData for the y axis: engine speed (read via RPM), longitudinal G, or
        /// UserChannel1.
        /// </summary>
        private AxisData GetYAxisData(LapData data, XYPlotPanel.XYPlotStyles style)
        {
            AxisData ydata = new AxisData();           
            switch (style)
            {
                case XYPlotPanel.XYPlotStyles.SpeedRPM:
                    ydata.Values = data.EngineSpeed.Values;
                    ydata.Minimum = data.EngineSpeed.Minimum.RPM;
                    ydata.Maximum = data.EngineSpeed.Maximum.RPM;
                    ydata.Label = EngineSpeedInput.Label;
                    ydata.Name = EngineSpeedInput.Name;
                    ydata.Units = EngineSpeedInput.Units;
                    break;
                case XYPlotPanel.XYPlotStyles.LatGLongG:
                    ydata.Values = data.LongitudinalG.Values;      
                    ydata.Minimum = data.LongitudinalG.Minimum.Value;
                    ydata.Maximum = data.LongitudinalG.Maximum.Value;
                    ydata.Label = LongitudinalGInput.Label;
                    ydata.Units = LongitudinalGInput.Units;
                    ydata.Name = LongitudinalGInput.Name;
                    break;
                case XYPlotPanel.XYPlotStyles.User1User2:
                    ydata.Values = data.UserChannel1.Values;
                    ydata.Minimum = data.UserChannel1.Minimum.Value;
                    ydata.Maximum = data.UserChannel1.Maximum.Value;
                    ydata.Label = UserChannel1Input.Label;
                    ydata.Units = UserChannel1Input.Units;
                    ydata.Name = UserChannel1Input.Name;
                    break;
            }
            return ydata;
        }

		/// <summary>
		/// Chooses a spacing near (max - min) / ticks from 1, 2, 2.5 or 5 times the ideal's power
		/// of ten. Only steps that split the range into more than two intervals qualify. Example:
		/// -1 to 88 with 5 ticks gives ideal 17.8 and exponent 1. Candidates 10, 20 and 25 miss by
		/// 7.8, 2.2 and 7.2; 50 fails because 89 / 50 is under 2. So 20 wins.
		/// </summary>
		private float GetTickSpacing(float min, float max, int ticks)
        {
            float[] tick = new float[4]{1,2,2.5f,5};
            float ideal = (float)(max-min)/ticks;
            // Log10 of 0 is negative infinity, so a zero range uses exponent 0 instead.
            int exp = ideal == 0 ? 0 : (int)Math.Floor(Math.Log10(ideal));      
            // If no candidate passes the interval test, the raw ideal spacing is returned.
            float tickspacing = ideal;
            float low = float.MaxValue;
            foreach (float Multiple in tick)
            {
                float tickspan = (float)Multiple;
                float powered = tickspan * (float)Math.Pow(10D,exp);
                float delta = Math.Abs(powered - ideal);
                if (delta < low
                    && ((max-min)/powered) > 2)
                {
                    low = delta;
                    tickspacing = powered;
                }
            }    
            // Rounded to two decimals, so a spacing under 0.005 becomes 0.
            return (float)Math.Round(tickspacing,2);
        }       

        /// <summary>
        /// Displays the current XYPlotPanel on the tab page
        /// </summary>
        private void DisplayXYPlots()
        {
            // Layout is suspended while the old panel is removed and the new one added, so the tab
            // lays out once. Clearing Controls drops whatever panel was shown. Setting Parent adds
            // m_xyplot to this tab, and Fill replaces the panel's default Bottom docking.
            this.SuspendLayout();
            this.Controls.Clear();            
            this.m_xyplot.Dock = DockStyle.Fill;
            this.m_xyplot.Parent = this;			            
            this.ResumeLayout();
        }
			
        /// <summary>
        /// Redraws the current XYPlot w/data
        /// </summary>
        private void RefreshXYPlots()
        {
            // Clears first because SetXYPlotData only appends lines; without this each refresh
            // would add another copy of each lap. Requires m_xyplot, which exists only after Style
            // has been set.
            this.m_xyplot.ClearLines();
            SetXYPlotData(this.m_xyplot);
            DisplayXYPlots();
        }

        #endregion			
    }
}
