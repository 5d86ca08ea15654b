/*
 * Draws a two-axis line plot inside a WinForms panel and supplies its right-click menu. Callers
 * set the margins, axis ranges, tick spacings and axis texts through the properties, then add
 * lines with AddLine. OnPaint reads all of these on every repaint to fill the white graph area and
 * draw both axes with ticks, grid lines and numeric labels. It then hands each stored line the
 * ranges and graph rectangle to draw itself, and finishes with the axis labels, units and a
 * border. The context menu is rebuilt each time it opens. Its handlers act through the
 * ChartTabControl, PodiumPlus and PrintManager singletons and the DisplaySettings type rather than
 * on this panel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Resources;

namespace SelriNia.Podium
{
    /// <summary>
    /// XYPlotPanel class
    /// </summary>
    public class XYPlotPanel :  System.Windows.Forms.Panel 
    {
        #region Private & Protected Members
        /// <summary>
        /// Pixel distances used by OnPaint: the x axis is drawn XAXIS_MARGIN below the graph
        /// rectangle, the y axis YAXIS_MARGIN left of it, and each tick extends TICK_LENGTH pixels
        /// outward from its axis.
        /// </summary>
        private const int YAXIS_MARGIN = 3;
        private const int XAXIS_MARGIN = 3;
        private const int TICK_LENGTH = 5;
        private const int TICK_LABEL_OFFSET = 5;
        /// <summary>
        /// Context menu whose items are cleared and recreated in mnuXYPlotPanel_OnPopup each time
        /// it opens.
        /// </summary>
        private ContextMenu mnuXYPlotPanel;
        /// <summary>
        /// Set only by the constructor; the Style setter forwards its value elsewhere and leaves
        /// this field unchanged.
        /// </summary>
        private XYPlotStyles m_style;		
        /// <summary>
        /// Pixel margins between the panel edges and the graph rectangle; the left and bottom ones
        /// must leave room for the tick labels and axis texts that OnPaint draws there.
        /// </summary>
        private int m_topmargin;
        private int m_bottommargin;
        private int m_leftmargin;
        private int m_rightmargin;
        /// <summary>
        /// Data-space axis ranges; OnPaint divides by MaximumX - MinimumX and MaximumY - MinimumY,
        /// so each maximum must exceed its minimum before the panel is painted.
        /// </summary>
        private float m_xminimum;
        private float m_xmaximum;
        private float m_yminimum;
        private float m_ymaximum;
        /// <summary>
        /// Data-space distance between ticks; OnPaint divides by these, so they must be positive.
        /// </summary>
        private float m_xtickspacing;
        private float m_ytickspacing;		
        private string m_xlabel;
        private string m_xunits;
        private string m_xname;
        private string m_ylabel;
        private string m_yunits;
        private string m_yname;
        /// <summary>
        /// XYPlotLine objects added by AddLine, drawn in insertion order on each paint.
        /// </summary>
        private ArrayList m_lines;
        private ResourceManager ResMgr;
        #endregion
        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public XYPlotPanel(XYPlotStyles style)
        {
            // Menu captions come from the PodiumStrings resources in the assembly that holds
            // PodiumPlus.
            ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);
            m_style = style;
            // Docked to the bottom by default; a container can change Dock after construction, as
            // XYPlotTabPage does.
            this.Dock = DockStyle.Bottom;
            this.BorderStyle = BorderStyle.None;
            mnuXYPlotPanel = new ContextMenu();
            this.ContextMenu = mnuXYPlotPanel;
            // Items are built when the menu pops up rather than here, so they are recreated fresh
            // on each opening.
            mnuXYPlotPanel.Popup += new EventHandler(mnuXYPlotPanel_OnPopup);
            m_lines = new ArrayList();
        }
		
        /// <summary>
        /// Get/Set Style
        /// </summary>
        public XYPlotStyles Style
        {
            get
            {
                return m_style;
            }
            set
            {
                // The setter does not change m_style: it passes the value to the XYPlots object of
                // the ChartTabControl singleton and then notifies PodiumPlus that the graphs
                // changed.
                ChartTabControl.Instance().XYPlots.Style = value;
                PodiumPlus.Instance().GraphsChanged();
            }
        }
        /// <summary>
        /// Get/Set TopMargin
        /// </summary>
        public int TopMargin
        {
            get
            {
                return m_topmargin;
            }
            set
            {
                m_topmargin = value;
            }
        }
        /// <summary>
        /// Get/Set BottomMargin
        /// </summary>
        public int BottomMargin
        {
            get
            {
                return m_bottommargin;
            }
            set
            {
                m_bottommargin = value;
            }
        }
        /// <summary>
        /// Get/Set LeftMargin
        /// </summary>
        public int LeftMargin
        {
            get
            {
                return m_leftmargin;
            }
            set
            {
                m_leftmargin = value;
            }
        }
        /// <summary>
        /// Get/Set RightMargin
        /// </summary>
        public int RightMargin
        {
            get
            {
                return m_rightmargin;
            }
            set
            {
                m_rightmargin = value;
            }
        }

        /// <summary>
        /// Get/Set MinimumX
        /// </summary>
        public float MinimumX
        {
            get
            {
                return m_xminimum;
            }
            set
            {
                m_xminimum = value;
            }
        }
		
        /// <summary>
        /// Get/Set MaximumX
        /// </summary>
        public float MaximumX
        {
            get
            {
                return m_xmaximum;
            }
            set
            {
                m_xmaximum = value;
            }
        }
		
        /// <summary>
        /// Get/Set MinimumY
        /// </summary>
        public float MinimumY
        {
            get
            {
                return m_yminimum;
            }
            set
            {
                m_yminimum = value;
            }
        }
		
        /// <summary>
        /// Get/Set MaximumY
        /// </summary>
        public float MaximumY
        {
            get
            {
                return m_ymaximum;
            }
            set
            {
                m_ymaximum = value;
            }
        }
		
        /// <summary>
        /// Get/Set TickSpacingX
        /// </summary>
        public float TickSpacingX
        {
            get
            {
                return m_xtickspacing;
            }
            set
            {
                m_xtickspacing = value;
            }
        }

        /// <summary>
        /// Get/Set TickSpacingY
        /// </summary>
        public float TickSpacingY
        {
            get
            {
                return m_ytickspacing;
            }
            set
            {
                m_ytickspacing = value;
            }
        }		
        /// <summary>
        /// Get/Set XLabel
        /// </summary>
        public string XLabel
        {
            get
            {
                return m_xlabel;
            }
            set
            {
                m_xlabel = value;
            }
        }
        /// <summary>
        /// Returns/Sets YLabel
        /// </summary>
        public string YLabel
        {
            get
            {
                return m_ylabel;
            }
            set
            {
                m_ylabel = value;
            }
        }
        /// <summary>
        /// Returns/Sets Channel XUnits
        /// </summary>
        public string XUnits
        {
            get
            {
                return m_xunits;
            }
            set
            {
                m_xunits = value;
            }
        }
        /// <summary>
        /// Returns/Sets Channel YUnits
        /// </summary>
        public string YUnits
        {
            get
            {
                return m_yunits;
            }
            set
            {
                m_yunits = value;
            }
        }
        /// <summary>
        /// Returns/Sets Channel XName
        /// </summary>
        public string XName
        {
            get
            {
                return m_xname;
            }
            set
            {
                m_xname = value;
            }
        }
        /// <summary>
        /// Returns/Sets Channel YName
        /// </summary>
        public string YName
        {
            get
            {
                return m_yname;
            }
            set
            {
                m_yname = value;
            }
        }

        /// <summary>
        /// Wraps the paired x and y arrays in an XYPlotLine with the given pen and appends it.
        /// Nothing is repainted here, so the line appears on the next paint. Lines accumulate until
        /// ClearLines is called.
        /// </summary>
        public void AddLine(Pen pen,
                            float[] x,
                            float[] y)
        {
            XYPlotLine line = new XYPlotLine(x,y);
            line.Pen = pen;
            m_lines.Add(line);
        }
        /// <summary>
        /// Clears any lines currently displayed
        /// </summary>
        public void ClearLines()
        {
            // Removes all stored lines; callers rebuilding the data call this first so AddLine
            // does not stack copies.
            m_lines.Clear();
        }
        /// <summary>
        /// Returns the lines in the XYPlotPanel
        /// </summary>
        public ArrayList Lines
        {
            get
            {
                // Returns the live list, so changes made through it affect what OnPaint draws.
                return m_lines;
            }
        }
        #endregion   
        #region Private Methods
		
        /// <summary>
        /// Rebuilds the context menu from scratch. It holds Close, Style, Settings (only for the
        /// LatGLongG and User1User2 styles), graph colours and Print, separated by "-" entries,
        /// which WinForms shows as separator lines.
        /// </summary>
        private void mnuXYPlotPanel_OnPopup(object sender,EventArgs e)
        {
            // Clearing first stops items from piling up, since this runs on every popup.
            mnuXYPlotPanel.MenuItems.Clear();

            //Close menu item
            MenuItem mnuClose = new MenuItem(ResMgr.GetString("mnuClose"));
            mnuClose.Click += new EventHandler(mnuClose_OnClick);
            mnuXYPlotPanel.MenuItems.Add(mnuClose);
            mnuXYPlotPanel.MenuItems.Add("-");
			
            //Style menu item
            MenuItem mnuStyle = new MenuItem(ResMgr.GetString("mnuStyle"));
            mnuStyle.Popup += new EventHandler(mnuStyle_OnPopup);
            mnuXYPlotPanel.MenuItems.Add(mnuStyle);
            // A MenuItem with no children opens no submenu and raises no Popup, so a disabled
            // placeholder gives Style a child; mnuStyle_OnPopup then replaces it with the real
            // choices.
            MenuItem mnuStyleEmpty = new MenuItem(ResMgr.GetString("mnuEmpty"));
            mnuStyleEmpty.Enabled = false;
            mnuStyle.MenuItems.Add(mnuStyleEmpty);
            //Setup menu item
            if (this.m_style == XYPlotStyles.LatGLongG
                || this.m_style == XYPlotStyles.User1User2)
            {
                // Separator and Settings entry exist only for these two styles; for SpeedRPM and
                // None the menu goes straight on to the colour entry.
                mnuXYPlotPanel.MenuItems.Add("-");
                //Settings Menu Item
                MenuItem mnuSettings = new MenuItem(ResMgr.GetString("mnuSettings"));
                mnuSettings.Click += new EventHandler(mnuSettings_OnClick);
                mnuXYPlotPanel.MenuItems.Add(mnuSettings);
            }
            mnuXYPlotPanel.MenuItems.Add("-");
            //GraphColours menu item
            MenuItem mnuGraphColours = new MenuItem(ResMgr.GetString("mnuSetupGraphColours"));
            mnuGraphColours.Popup += new EventHandler(mnuGraphColours_OnPopup);
            mnuXYPlotPanel.MenuItems.Add(mnuGraphColours);
            // Same placeholder arrangement as the Style submenu; mnuGraphColours_OnPopup swaps in
            // the two lap colour items.
            MenuItem mnuGraphColoursEmpty = new MenuItem(ResMgr.GetString("mnuEmpty"));
            mnuGraphColoursEmpty.Enabled = false;
            mnuGraphColours.MenuItems.Add(mnuGraphColoursEmpty);

            mnuXYPlotPanel.MenuItems.Add("-");
            //Print Menu Item
            MenuItem mnuPrint = new MenuItem(ResMgr.GetString("mnuFilePrint"));
            mnuPrint.Click += new EventHandler(mnuPrint_OnClick);
            mnuXYPlotPanel.MenuItems.Add(mnuPrint);
        }

        /// <summary>
        /// Asks the ChartTabControl singleton to remove the XY plot, identified by this panel's
        /// style.
        /// </summary>
        private void mnuClose_OnClick(object sender, EventArgs e)
        {
            ChartTabControl.Instance().RemoveXYPlot(this.Style);
        }

        /// <summary>
        /// Fills the Style submenu each time it opens, replacing the placeholder or the previous
        /// entries. Each caption joins two channel names with " v ", and the entry matching this
        /// panel's style is ticked.
        /// </summary>
        private void mnuStyle_OnPopup(object sender,EventArgs e)
        {
            MenuItem mnuStyle = (MenuItem)sender;
            mnuStyle.MenuItems.Clear();
            			
            MenuItem mnuSpeedRPM = new MenuItem(WheelSpeedInput.Name + " v " + EngineSpeedInput.Name);
            mnuSpeedRPM.Checked = (this.Style==XYPlotStyles.SpeedRPM);
            mnuSpeedRPM.Click += new EventHandler(mnuStyleSpeedRPM_OnClick);
            mnuStyle.MenuItems.Add(mnuSpeedRPM);

            MenuItem mnuUser1User2=new MenuItem(UserChannel1Input.Name + " v " + UserChannel2Input.Name);
            mnuUser1User2.Checked = (this.Style==XYPlotStyles.User1User2);
            mnuUser1User2.Click += new EventHandler(mnuStyleUser1User2_OnClick);
            mnuStyle.MenuItems.Add(mnuUser1User2);
            // The LatGLongG choice is offered only when ProgramSettings.IsSystemSteeringWheel is
            // true.
            if (ProgramSettings.IsSystemSteeringWheel == true)
            {
                MenuItem mnuLatGLongG = new MenuItem(LateralGInput.Name + " v " + LongitudinalGInput.Name);
                mnuLatGLongG.Checked = (this.Style == XYPlotStyles.LatGLongG);
                mnuLatGLongG.Click += new EventHandler(mnuStyleLatGLongG_OnClick);
                mnuStyle.MenuItems.Add(mnuLatGLongG);
            }
		} 

        private void mnuStyleSpeedRPM_OnClick(object sender,EventArgs e)
        {
            // Each style handler goes through the Style setter, which hands the choice to
            // ChartTabControl and PodiumPlus.
            Style = XYPlotStyles.SpeedRPM;
        }
        private void mnuStyleUser1User2_OnClick(object sender,EventArgs e)
        {
            Style = XYPlotStyles.User1User2;
        }
        private void mnuStyleLatGLongG_OnClick(object sender,EventArgs e)
        {
            Style = XYPlotStyles.LatGLongG;
        }
        private void mnuSettings_OnClick(object sender,EventArgs e)
        {
            // Changes are applied only when the dialog returns OK; PodiumPlus is then told the
            // settings changed.
            SetupChannelsDialog dlg = new SetupChannelsDialog();
            if (dlg.ShowDialog()==DialogResult.OK)
            {
                PodiumPlus.Instance().SettingsChanged();
            }
        }
        private void mnuGraphColours_OnPopup(object sender,EventArgs e)
        {
            MenuItem mnuGraphColours = (MenuItem)sender;
            mnuGraphColours.MenuItems.Clear();
            MenuItem mnuCurrentLapColour = new MenuItem(ResMgr.GetString("mnuSetupGraphColoursCurrent"));
            mnuCurrentLapColour.Click += new EventHandler(mnuCurrentLapColour_OnClick);
            mnuGraphColours.MenuItems.Add(mnuCurrentLapColour);
            MenuItem mnuReferenceLapColour = new MenuItem(ResMgr.GetString("mnuSetupGraphColoursReference"));
            mnuReferenceLapColour.Click += new EventHandler(mnuReferenceLapColour_OnClick);
            mnuGraphColours.MenuItems.Add(mnuReferenceLapColour);
        }

        private void mnuCurrentLapColour_OnClick(object sender,EventArgs e)
        {
            // Opens a colour picker limited to solid colours and seeded with the stored
            // current-lap colour. On OK the new colour goes into DisplaySettings and PodiumPlus is
            // told the graph colours changed; Cancel changes nothing.
            ColorDialog col = new ColorDialog();
            col.SolidColorOnly = true;
            col.Color = DisplaySettings.CurrentLapColour;
            if (col.ShowDialog()==DialogResult.OK)
            {
                DisplaySettings.CurrentLapColour = col.Color;
                PodiumPlus.Instance().GraphColoursChanged(); 
            } 
        }

        private void mnuReferenceLapColour_OnClick(object sender,EventArgs e)
        {
            // Same flow as the current-lap handler, for the reference lap colour.
            ColorDialog col = new ColorDialog();
            col.SolidColorOnly = true;
            col.Color = DisplaySettings.ReferenceLapColour;
            if (col.ShowDialog()==DialogResult.OK)
            {
                DisplaySettings.ReferenceLapColour = col.Color;
                PodiumPlus.Instance().GraphColoursChanged(); 
            } 
        }
        private void mnuPrint_OnClick(object sender, EventArgs e)
        {
            // PrintManager is configured before Print is called: it gets the XY plots from
            // ChartTabControl and the XYPlotOnly output style.
            PrintManager.Instance().XYPlots = ChartTabControl.Instance().XYPlots;
            PrintManager.Instance().Style = PrintManager.OutputStyle.XYPlotOnly;
            PrintManager.Instance().Print();
        }

        /// <summary>
        /// OnPaint Event Handler
        /// </summary>
        protected override void OnPaint(PaintEventArgs pea)
        {
            //Get graphics context
            Graphics g = pea.Graphics;			
            //Get Pens
            Pen penZero = new Pen(SystemColors.ControlDark);
            // Redraws the whole plot from the properties on every paint, in layers: white graph
            // area, then the x axis with ticks, grid lines and labels, then the y axis the same
            // way. The data lines, axis texts and a border come last. Pens: dark for zero lines
            // and the border, black for axes and ticks, light for the grid.
            Pen penTick = new Pen(Color.Black);
            Pen penGrid = new Pen(SystemColors.ControlLight);
            //Calculate graph area
            Rectangle rcGraph = new Rectangle(this.LeftMargin,
                                             this.TopMargin,
                                             this.Width-this.LeftMargin-this.RightMargin,
                                             this.Height-this.TopMargin-this.BottomMargin);
            //Draw background
            g.FillRectangle(Brushes.White,rcGraph);			
            //Draw X Axis
            g.DrawLine(penTick,
                         this.LeftMargin,
                         this.Height-this.BottomMargin+ XAXIS_MARGIN,
			this.Width-this.RightMargin,
                         this.Height-this.BottomMargin+ XAXIS_MARGIN);
            //Prepare to draw string labels			
            StringFormat sf = new StringFormat();
			
            //Draw x axis ticks and labels
            float xfactor = (this.Width - this.LeftMargin - this.RightMargin) / (this.MaximumX - this.MinimumX);			
            // xfactor, computed just above, is pixels per x unit. Example: a 662 px panel with
            // margins 60 and 2 leaves 600 px, and a range of -20 to 100 gives 5 px per unit. The
            // text height measured here sets how far apart x labels must be.
            SizeF sz = g.MeasureString(this.MaximumY.ToString(),this.Font);
            // Labels every ticklabelstep-th tick so neighbouring labels are at least 1.5 text
            // heights apart. Example: 13 px text needs 19.5 px. Ticks 20 units apart at 5 px per
            // unit are 100 px apart, so 19.5/100 truncates to 0 and the step is 1. Ticks 12 px
            // apart give 1 + 1 = 2, a label on every second tick.
            int ticklabelstep = (int)((sz.Height*1.5f) / (this.TickSpacingX*xfactor)) + 1;
            // One tick per spacing interval plus one for the far end: range -20 to 100 at spacing
            // 20 gives 6 ticks. The count truncates, so a range that is not a whole number of
            // spacings drops the partial interval.
            for (int i=0,
                 len=(int)((this.MaximumX-this.MinimumX)/TickSpacingX)+1;
                 i<len;i++)
           {
                // Tick pixel position, measured from the left edge of the graph area.
                int pos = (int)(this.LeftMargin+(i*this.TickSpacingX*xfactor));
                if (pos<this.LeftMargin) pos = this.LeftMargin;                
				// The last tick is pinned to the right edge of the graph area so integer
				// truncation cannot leave it short of the border.
				if (i==len-1) pos = this.Width - this.RightMargin;
                // Ticks hang downward from the x axis line, which sits XAXIS_MARGIN below the
                // graph area.
                int start = this.Height-this.BottomMargin + XAXIS_MARGIN;				
                g.DrawLine(penTick,
                           pos,
                           start,
                           pos,
                           start+TICK_LENGTH);
                
                // Data value of this tick; with MinimumX -20 and spacing 20, tick 1 is exactly 0.
                float xvalue = this.MinimumX + (i*this.TickSpacingX);
                // A vertical line through x = 0 is drawn darker when the range straddles zero;
                // every other tick gets a light grid line over the full graph height.
                if (xvalue == 0 
                    && this.MinimumX < 0 
                    && this.MaximumX > 0)
                {
                    g.DrawLine(penZero,
                               pos,
                               this.TopMargin,
                               pos,
                               this.Height-this.BottomMargin);
                }
                else
                {
                    g.DrawLine(penGrid,
                               pos,
                               this.TopMargin,
                               pos,
                               this.Height-this.BottomMargin);
                }
                // Only ticks at multiples of ticklabelstep get a label, starting with the first.
                if (i % ticklabelstep == 0)
                {
                    // Shows up to two decimals and drops trailing zeros: 2.5 prints as 2.5, and 20
                    // as 20.
                    string label = String.Format("{0:0.##}",xvalue);				
                    sz = g.MeasureString(label,this.Font);
                    // A centred label that would spill past the graph's right edge is
                    // right-aligned to the panel's right edge instead. The shared StringFormat is
                    // set on both branches, so one label's alignment never carries over to the
                    // next.
                    if (pos+sz.Width/2 > this.Width-this.RightMargin)
                    {
                        pos = this.Width;
                        sf.Alignment = StringAlignment.Far;
                    }
                    else
                    {
                        sf.Alignment = StringAlignment.Center;
                    }
                    g.DrawString(label,
                                this.Font,
                                Brushes.Black,
                                pos,
                                start+TICK_LENGTH,
                                sf);				
                }
            }
            //Draw Y Axis
            g.DrawLine(penTick, 
                       this.LeftMargin-YAXIS_MARGIN, 
                       this.TopMargin, 
                       this.LeftMargin-YAXIS_MARGIN, 
                       this.Height-this.BottomMargin);
            // Fresh format for the y labels: right-aligned so each ends at the tip of its tick.
            sf = new StringFormat();
            sf.Alignment = StringAlignment.Far;

            //Draw y axis ticks and labels
            float yfactor = (this.Height - this.TopMargin - this.BottomMargin) / (this.MaximumY - this.MinimumY);			
            // yfactor, computed just above, is pixels per y unit; ylabelstep follows the same
            // 1.5-text-height rule as the x labels.
            sz = g.MeasureString(this.MaximumY.ToString(),this.Font);
            int ylabelstep = (int)((sz.Height*1.5f) / (this.TickSpacingY*yfactor)) + 1;
            // Ticks run upward from the bottom of the graph area, one per spacing plus one.
            for (int i=0,len=(int)((this.MaximumY-this.MinimumY)/TickSpacingY)+1;
                 i<len;
                 i++)
            {
                int start = this.LeftMargin-YAXIS_MARGIN;
                // Screen y grows downward, so each tick's offset is subtracted from the graph
                // bottom; positions above the top margin are clamped to it.
                int pos = (int)(this.Height-this.BottomMargin-(i*this.TickSpacingY*yfactor));				
                if (pos<this.TopMargin) pos = this.TopMargin;
                // Tick extends TICK_LENGTH to the left of the y axis line.
                g.DrawLine(penTick,
                           start,
                           pos,
                           start-TICK_LENGTH,
                           pos);

                 float yvalue = this.MinimumY + (i*this.TickSpacingY);
                // A horizontal line through y = 0 is drawn darker when the range straddles zero;
                // other ticks get a light grid line across the graph width.
                if (yvalue == 0 
                    && this.MinimumY < 0 
                    && this.MaximumY > 0)
                {
                    g.DrawLine(penZero,
                               this.LeftMargin,
                               pos,                               
                               this.Width-this.RightMargin,
                               pos);                    
                }
                else
                {
                    g.DrawLine(penGrid,
                               this.LeftMargin,
                               pos,                               
                               this.Width-this.RightMargin,
                               pos);
                }
                if (i % ylabelstep == 0)
                {
                    // A label that would run below the graph bottom is raised to sit just above
                    // it. One at the top margin stays top-aligned with its tick. All others are
                    // centred on their tick by moving up half a text height.
                    if (pos+this.Font.Height>this.Height-this.BottomMargin)
                    {
                        pos = this.Height - this.BottomMargin - this.Font.Height;
                    }
                    else if (pos>this.TopMargin)
                    {
                        pos -=this.Font.Height/2;
                    }                                    
                    g.DrawString(String.Format("{0:0.##}",yvalue),
                                     this.Font,
                                     Brushes.Black,
                                     start-TICK_LENGTH,
                                     pos,
                                     sf);	
                }
            }
			
            //Draw Lines
            foreach (XYPlotLine line in this.m_lines)
            {
                // Each line is given the current axis ranges and the graph rectangle before it
                // draws, so it shares the coordinate space of the ticks and grid.
                line.Bounds(this.MinimumX,this.MinimumY,this.MaximumX,this.MaximumY);
                line.Frame = rcGraph;
                line.Draw(g);                              
            }			
            //Draw Labels
            StringFormat sfXLabel = new StringFormat();
            // The x label and units are drawn centred on the panel's bottom text row.
            sfXLabel.Alignment = StringAlignment.Center;

            //XLabel
            int xLabelX = this.Width / 2;
            // The label starts at the panel's horizontal middle and moves right by half a tick
            // interval when the range holds an even number of intervals. Example: 0 to 80 at
            // spacing 20 is 4 intervals; at 6 px per unit an interval is 120 px, so the label
            // moves 60 px right.
            if (((this.MaximumX-this.MinimumX)/TickSpacingX)%2==0)
            {
                xLabelX += (int)(this.TickSpacingX*xfactor/2);
            }
            //XUnits            
            int unitsX = this.Width - (int)(this.TickSpacingX*xfactor/2);
            // The units text is centred half a tick interval in from the panel's right edge.
            g.DrawString(this.XLabel,
                         this.Font,
                         Brushes.Black,
                         xLabelX,
                         this.Height-this.Font.Height,
                         sfXLabel);            
            g.DrawString(this.XUnits,
                         this.Font,
                         Brushes.Black,
                         unitsX,
                         this.Height-this.Font.Height,
                         sfXLabel);
            
            StringFormat sfYLabel = new StringFormat();
            // The y label and units are left-aligned at the panel's left edge.
            sfYLabel.Alignment = StringAlignment.Near;
           
            //YLabel
            int yLabelY = (this.Height - this.Font.Height) / 2;
            // The label starts at the panel's vertical middle and moves down half a tick interval
            // when the interval count is even, the same rule as the x label.
            if (((this.MaximumY-this.MinimumY)/TickSpacingY)%2==0)
            {
                yLabelY += (int)(this.TickSpacingY*yfactor/2);
            }
            //YUnits
            int unitsY = (int)(((this.TickSpacingY*yfactor)-this.Font.Height) / 2) + TopMargin;
            g.DrawString(this.YLabel,
                         this.Font,
                         Brushes.Black,
                         0,
                         yLabelY,
                         sfYLabel);
            // unitsY centres the units text vertically within the topmost tick interval, below the
            // top margin. Example: a 40 px interval and 13 px text give (40 - 13) / 2, truncated
            // to 13 px below the margin.
            g.DrawString(this.YUnits,
                         this.Font,
                         Brushes.Black,
                         0,
                         unitsY,
                         sfYLabel);

            //Draw Border
            g.DrawRectangle(penZero,rcGraph);
        }

        #endregion
        #region Public Helper Types
        /// <summary>
        /// XYPlot styles supported
        /// </summary>
        public enum XYPlotStyles
        {
            /// <summary>
            /// Plot styles; None has no entry in the Style submenu and no channel in
            /// XYPlotTabPage's axis lookups.
            /// </summary>
            None,
            SpeedRPM,
            User1User2,
            LatGLongG
        }
        #endregion
    }
}
