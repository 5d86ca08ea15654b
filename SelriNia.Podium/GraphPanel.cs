/*
 * Plots one telemetry channel as a Windows Forms panel. Callers set the axis ranges, tick
 * spacings, margins and label, then add lines of x/y samples. OnPaint draws the white plot frame,
 * then grid lines or dashed segment boundaries along x, then the labelled y axis, the lines and
 * the label with its units. The vertical cursor is a reversible screen line, so drawing it a
 * second time at the same place erases it, and MoveCursor, HideCursor and OnPaint all rely on that
 * pairing. The context menu is rebuilt on every popup. The filter and autofit flags are read and
 * written in per-channel settings chosen by YStyle, and changes go out through the application's
 * singletons so other views refresh.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace SelriNia.Podium {
    /// <summary>
    /// A docked, borderless panel for one graph; YStyle picks the channel, and XStyle tells whether
    /// the x values are time or distance.
    /// </summary>
    public class GraphPanel : Panel {
        #region Pseudo Constants

        /// <summary>
        /// Gap in pixels between the left edge of the plot frame and the y axis line, which is
        /// drawn at LeftMargin minus this value.
        /// </summary>
        private const int AXIS_MARGIN = 3;
        /// <summary>
        /// Length in pixels of each y tick mark, drawn leftwards from the axis line; tick labels
        /// are right-aligned at the end of the tick.
        /// </summary>
        private const int TICK_LENGTH = 5;
        private const int TICK_LABEL_OFFSET = 5;

        #endregion

        #region Enumerations

        /// <summary>
        /// Channel plotted on the y axis. IsFiltered and IsAutofit map only eleven of these to
        /// settings; None, GearRatio and TimeDifference fall through their switches, and the
        /// context menu hides the filter item for GearRatio and TimeDifference.
        /// </summary>
        public enum YAxisStyles : int {
            None = 0,
            WheelSpeed = 1,
            EngineSpeed = 2,
            FuelLevel = 3,
            OilTemperature = 4,
            WaterTemperature = 5,
            OilPressure = 6,
            UserChannel1 = 7,
            UserChannel2 = 8,
            LateralG = 9,
            LongitudinalG = 10,
            BatteryVoltage = 11,
            GearRatio = 12,
            TimeDifference = 13
        }

        #endregion

        #region Members

        /// <summary>
        /// Context menu for the panel; its items are cleared and rebuilt in mnuGraphPanel_OnPopup
        /// each time it opens.
        /// </summary>
        private ContextMenu mnuGraphPanel;
        private GraphTabPage.XAxisStyles m_xstyle;
        private YAxisStyles m_ystyle;
        /// <summary>
        /// The four margins set the plot frame inside the panel; the left margin must leave room
        /// for the axis line, the ticks and the right-aligned tick labels.
        /// </summary>
        private int m_topmargin;
        private int m_bottommargin;
        private int m_leftmargin;
        private int m_rightmargin;
        /// <summary>
        /// X and Y ranges in data units; OnPaint and DrawCursor divide by MaximumX - MinimumX and
        /// MaximumY - MinimumY, so each maximum must differ from its minimum.
        /// </summary>
        private float m_xminimum;
        private float m_xmaximum;
        private float m_yminimum;
        private float m_ymaximum;
        /// <summary>
        /// Tick spacings in data units; both must be positive, because the x grid loop in OnPaint
        /// only ends once the tick value passes MaximumX.
        /// </summary>
        private float m_xtickspacing;
        private float m_ytickspacing;
        private string m_label;
        private string m_units;
        /// <summary>
        /// GraphLine objects in the order added; OnPaint draws them in this order, so later lines
        /// paint over earlier ones.
        /// </summary>
        private ArrayList m_lines;
        private float m_proportion;
        private bool m_showcursor;
        /// <summary>
        /// Cursor position in x data units; HideCursor only redraws it when it is zero or more.
        /// </summary>
        private float m_cursor = 0.0f;
        private bool m_showsegments;
        private MapSegmentList m_segments = new MapSegmentList();
        /// <summary>
        /// Cached autofit flag. IsAutofit's getter reloads it from the channel settings, and the
        /// MinimumY setter forces it on when the minimum is negative.
        /// </summary>
        private bool m_autofit = false;
        /// <summary>
        /// Supplies the localised menu captions looked up by key in the popup handlers.
        /// </summary>
        private System.Resources.ResourceManager ResMgr;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds a panel for the given channel; axis ranges, margins and lines must be supplied
        /// afterwards, before the first paint draws anything meaningful.
        /// </summary>
        public GraphPanel(YAxisStyles style) {

            // Loads the "SelriNia.Podium.PodiumStrings" resources from the assembly that holds
            // PodiumPlus, so every menu caption resolves from the same string table.
            ResMgr = new System.Resources.ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);

            m_ystyle = style;
            this.Dock = DockStyle.Fill;
            this.BorderStyle = BorderStyle.None;

            // The menu is created empty; the Popup handler fills it in just before display.
            mnuGraphPanel = new ContextMenu();
            this.ContextMenu = mnuGraphPanel;
            mnuGraphPanel.Popup += new EventHandler(mnuGraphPanel_OnPopup);

            m_lines = new ArrayList();

            // The cursor starts visible, at position 0 from the field initialiser.
            m_showcursor = true;

        }

        #endregion

        #region Properties

        public GraphTabPage.XAxisStyles XStyle {
            get { return m_xstyle; }
            set { m_xstyle = value; }
        }

        /// <summary>
        /// Changing the channel calls SettingsChanged so the application can reload the data for
        /// the new channel.
        /// </summary>
        public YAxisStyles YStyle {
            get { return m_ystyle; }
            set { m_ystyle = value; PodiumPlus.Instance().SettingsChanged(); }
        }

        public int TopMargin {
            get { return m_topmargin; }
            set { m_topmargin = value; }
        }

        public int BottomMargin {
            get { return m_bottommargin; }
            set { m_bottommargin = value; }
        }

        public int LeftMargin {
            get { return m_leftmargin; }
            set { m_leftmargin = value; }
        }

        public int RightMargin {
            get { return m_rightmargin; }
            set { m_rightmargin = value; }
        }

        public float MinimumX {
            get { return m_xminimum; }
            set { m_xminimum = value; }
        }

        public float MaximumX {
            get { return m_xmaximum; }
            set { m_xmaximum = value; }
        }

        public float MinimumY {
            get { return m_yminimum; }
            // A negative minimum switches m_autofit on. It also hides the Autofit menu item, which
            // the popup only adds when MinimumY is zero or more.
            set { m_yminimum = value; if (m_yminimum < 0.0f) m_autofit = true; }
        }

        public float MaximumY {
            get { return m_ymaximum; }
            set { m_ymaximum = value; }
        }

        public float TickSpacingX {
            get { return m_xtickspacing; }
            set { m_xtickspacing = value; }
        }

        public float TickSpacingY {
            get { return m_ytickspacing; }
            set { m_ytickspacing = value; }
        }

        public string Label {
            get { return m_label; }
            set { m_label = value; }
        }

        public string Units {
            get { return m_units; }
            set { m_units = value; }
        }

        public float Proportion {
            get { return m_proportion; }
            set { m_proportion = value; }
        }

        public MapSegmentList Segments {
            get { return m_segments; }
            set { m_segments = value; }
        }

        public bool ShowSegments {
            get { return m_showsegments; }
            set { m_showsegments = value; }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Wraps the two sample arrays in a GraphLine with the given pen and appends it; nothing is
        /// repainted until the control is invalidated.
        /// </summary>
        public void AddLine(Pen pen, float[] x, float[] y) {

            GraphLine line = new GraphLine(x, y);
            line.Pen = pen;
            m_lines.Add(line);

        }

        public void ClearLines() {
            m_lines.Clear();
        }

        /// <summary>
        /// Returns the live list, so callers that add or remove items change what OnPaint draws.
        /// </summary>
        public ArrayList Lines {
            get { return m_lines; }
        }

        public bool ShowCursor {
            get {
                return m_showcursor;
            }
            // Turning the cursor on draws the reversible line at m_cursor, and turning it off
            // draws it again there, which erases it. The state is not checked first, so the caller
            // must only flip the value to toggle the line correctly.
            set {
                m_showcursor = value;
                if (m_lines != null) {
                    if (m_showcursor) {
                        DrawCursor(m_cursor);
                    }
                    else {
                        HideCursor();
                    }
                }
            }
        }
        public float CursorPosition { get { return m_cursor; } }
        /// <summary>
        /// Converts an x data value to a pixel column and inverts a vertical line over the plot
        /// height at that column. inc is data units per pixel: with MinimumX 0, MaximumX 100, Width
        /// 520 and margins 10, inc is 100/500 = 0.2, so x = 50 gives 50/0.2 + 10 = 260.
        /// </summary>
        private void DrawCursor(float x) {

            // CanFocus is false when the control is hidden, disabled or has no handle, so no line
            // is drawn to the screen in those states.
            if (this.CanFocus) {

                float inc = (MaximumX - MinimumX) / (this.Width - this.LeftMargin - this.RightMargin);
                int xi = (int)((x - MinimumX) / inc) + LeftMargin;

                // Values outside the plotted x range map to columns outside the frame and are
                // skipped, so the matching erase call is skipped too and the pairing stays
                // balanced.
                if (xi <= (this.Width - RightMargin) && xi >= LeftMargin) {

                    Point start = new Point(xi, TopMargin);
                    Point end = new Point(xi, this.Height - BottomMargin);

                    // DrawReversibleLine works in screen coordinates, hence PointToScreen; it
                    // inverts pixels against the given colour, which is why a second identical
                    // call removes the line.
                    ControlPaint.DrawReversibleLine(this.PointToScreen(start), this.PointToScreen(end), System.Drawing.Color.White);

                }

            }

        }
        /// <summary>
        /// Order matters: the old line is erased at the old position before m_cursor changes,
        /// otherwise the erase would land at the new position and leave the old line on screen.
        /// </summary>
        public void MoveCursor(float x) {

            this.HideCursor();
            m_cursor = x;
            this.DrawCursor(m_cursor);

        }
        /// <summary>
        /// Erasing is another reversible draw at the same position, so it only undoes a line that
        /// is actually on screen.
        /// </summary>
        private void HideCursor() {
            if (m_cursor >= 0) {
                this.DrawCursor(m_cursor);
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Clearing first stops items piling up across popups, and rebuilding reads the current
        /// zoom level, x axis, channel, filter and autofit state, so checks and enabled flags
        /// always match the application.
        /// </summary>
        private void mnuGraphPanel_OnPopup(object sender, EventArgs e) {

            mnuGraphPanel.MenuItems.Clear();

            MenuItem mnuClose = new MenuItem(ResMgr.GetString("mnuClose"));
            mnuClose.Click += new EventHandler(mnuClose_OnClick);
            this.mnuGraphPanel.MenuItems.Add(mnuClose);

            mnuGraphPanel.MenuItems.Add("-");

            MenuItem mnuZoomIn = new MenuItem(ResMgr.GetString("mnuViewZoomIn"));
            // Zoom in is disabled at the X4 level and zoom out at Normal, the two ends of the zoom
            // range.
            mnuZoomIn.Enabled = ChartTabControl.Instance().Graphs.ZoomLevel != GraphTabPage.ZoomLevels.X4;
            mnuZoomIn.Click += new EventHandler(mnuZoomIn_OnClick);
            this.mnuGraphPanel.MenuItems.Add(mnuZoomIn);

            MenuItem mnuZoomOut = new MenuItem(ResMgr.GetString("mnuViewZoomOut"));
            mnuZoomOut.Enabled = ChartTabControl.Instance().Graphs.ZoomLevel != GraphTabPage.ZoomLevels.Normal;
            mnuZoomOut.Click += new EventHandler(mnuZoomOut_OnClick);
            this.mnuGraphPanel.MenuItems.Add(mnuZoomOut);

            mnuGraphPanel.MenuItems.Add("-");

            MenuItem mnuTime = new MenuItem(ResMgr.GetString("mnuViewGraphsTime"));
            // The Time and Distance items show the x axis that is shared by all graphs through
            // ChartTabControl, not this panel's own XStyle.
            mnuTime.Checked = ChartTabControl.Instance().GraphXAxis == GraphTabPage.XAxisStyles.Time;
            mnuTime.Click += new EventHandler(mnuTime_OnClick);
            this.mnuGraphPanel.MenuItems.Add(mnuTime);

            MenuItem mnuDistance = new MenuItem(ResMgr.GetString("mnuViewGraphsDistance"));
            mnuDistance.Checked = ChartTabControl.Instance().GraphXAxis == GraphTabPage.XAxisStyles.Distance;
            mnuDistance.Click += new EventHandler(mnuDistance_OnClick);
            this.mnuGraphPanel.MenuItems.Add(mnuDistance);

            mnuGraphPanel.MenuItems.Add("-");

            // The channel submenu gets a disabled placeholder so WinForms treats it as a submenu
            // and raises its Popup; mnuChannel_OnPopup then clears the placeholder and fills in
            // the real channels.
            MenuItem mnuChannel = new MenuItem(ResMgr.GetString("mnuChannel"));
            mnuChannel.Popup += new EventHandler(mnuChannel_OnPopup);
            this.mnuGraphPanel.MenuItems.Add(mnuChannel);
            MenuItem mnuChannelEmpty = new MenuItem(ResMgr.GetString("mnuEmpty"));
            mnuChannelEmpty.Enabled = false;
            mnuChannel.MenuItems.Add(mnuChannelEmpty);

            // TimeDifference graphs get neither the filter nor the autofit item, and GearRatio
            // graphs get autofit but not filter.
            if (YStyle != YAxisStyles.TimeDifference) {

                mnuGraphPanel.MenuItems.Add("-");

                if (YStyle != YAxisStyles.GearRatio) {

                    MenuItem mnuFilter = new MenuItem(ResMgr.GetString("mnuFilter"));
                    mnuFilter.Click += new EventHandler(mnuFilter_OnClick);
                    mnuFilter.Checked = this.IsFiltered;
                    this.mnuGraphPanel.MenuItems.Add(mnuFilter);

                }

                // Autofit is only offered when the y range starts at zero or above; a negative
                // minimum has already forced m_autofit on through the MinimumY setter.
                if (this.MinimumY >= 0) {
                    MenuItem mnuAutofit = new MenuItem(ResMgr.GetString("mnuAutofit"));
                    mnuAutofit.Click += new EventHandler(mnuAutofit_OnClick);
                    mnuAutofit.Checked = this.IsAutofit;
                    this.mnuGraphPanel.MenuItems.Add(mnuAutofit);
                }

                mnuGraphPanel.MenuItems.Add("-");

            }

            MenuItem mnuCursor = new MenuItem(ResMgr.GetString("mnuCursor"));
            mnuCursor.Click += new EventHandler(mnuCursor_OnClick);
            this.mnuGraphPanel.MenuItems.Add(mnuCursor);

            // Only these five channels have a settings page offered from the graph menu.
            if (this.m_ystyle == YAxisStyles.FuelLevel ||
                this.m_ystyle == YAxisStyles.LateralG ||
                this.m_ystyle == YAxisStyles.LongitudinalG ||
                this.m_ystyle == YAxisStyles.UserChannel1 ||
                this.m_ystyle == YAxisStyles.UserChannel2) {

                mnuGraphPanel.MenuItems.Add("-");

                MenuItem mnuSettings = new MenuItem(ResMgr.GetString("mnuSettings"));
                mnuSettings.Click += new EventHandler(mnuSettings_OnClick);
                this.mnuGraphPanel.MenuItems.Add(mnuSettings);

            }

            mnuGraphPanel.MenuItems.Add("-");

            // The colours submenu uses the same placeholder trick as the channel submenu, and its
            // Popup replaces the placeholder with the two lap colour items.
            MenuItem mnuGraphColours = new MenuItem(ResMgr.GetString("mnuSetupGraphColours"));
            mnuGraphColours.Popup += new EventHandler(mnuGraphColours_OnPopup);
            this.mnuGraphPanel.MenuItems.Add(mnuGraphColours);
            MenuItem mnuGraphColoursEmpty = new MenuItem(ResMgr.GetString("mnuEmpty"));
            mnuGraphColoursEmpty.Enabled = false;
            mnuGraphColours.MenuItems.Add(mnuGraphColoursEmpty);

            mnuGraphPanel.MenuItems.Add("-");

            MenuItem mnuPrint = new MenuItem(ResMgr.GetString("mnuFilePrint"));
            mnuPrint.Click += new EventHandler(mnuPrint_OnClick);
            this.mnuGraphPanel.MenuItems.Add(mnuPrint);

        }

        private void mnuClose_OnClick(object sender, EventArgs e) {
            // Removes the graph for this panel's channel from the chart control.
            ChartTabControl.Instance().RemoveGraph(this.YStyle);
        }

        private void mnuZoomIn_OnClick(object sender, EventArgs e) {
            ChartTabControl.Instance().Graphs.ZoomIn();
            // The toolbar zoom buttons are refreshed after each zoom so they match the new zoom
            // level.
            PodiumToolBar.Instance().UpdateZoomButtons();
        }

        private void mnuZoomOut_OnClick(object sender, EventArgs e) {
            ChartTabControl.Instance().Graphs.ZoomOut();
            PodiumToolBar.Instance().UpdateZoomButtons();
        }

        /// <summary>
        /// Both x axis handlers only assign when the axis actually changes, so picking the already
        /// checked item does nothing.
        /// </summary>
        private void mnuTime_OnClick(object sender, EventArgs e) {
            if (ChartTabControl.Instance().GraphXAxis != GraphTabPage.XAxisStyles.Time) {
                ChartTabControl.Instance().GraphXAxis = GraphTabPage.XAxisStyles.Time;
            }
        }

        private void mnuDistance_OnClick(object sender, EventArgs e) {
            if (ChartTabControl.Instance().GraphXAxis != GraphTabPage.XAxisStyles.Distance) {
                ChartTabControl.Instance().GraphXAxis = GraphTabPage.XAxisStyles.Distance;
            }
        }

        /// <summary>
        /// Lists the selectable channels. An item is enabled when it is this panel's current
        /// channel or when no other graph already shows it, so two graphs never plot the same
        /// channel.
        /// </summary>
        private void mnuChannel_OnPopup(object sender, EventArgs e) {

            MenuItem ctrl = (MenuItem)sender;
            ctrl.MenuItems.Clear();

            MenuItem mnuChannelEngineSpeed = new MenuItem(EngineSpeedInput.Name);
            mnuChannelEngineSpeed.Checked = this.YStyle == YAxisStyles.EngineSpeed;
            mnuChannelEngineSpeed.Enabled = mnuChannelEngineSpeed.Checked || !ChartTabControl.Instance().GraphExists(YAxisStyles.EngineSpeed);
            mnuChannelEngineSpeed.Click += new EventHandler(mnuChannelEngineSpeed_OnClick);
            ctrl.MenuItems.Add(mnuChannelEngineSpeed);

            MenuItem mnuChannelWheelSpeed = new MenuItem(WheelSpeedInput.Name);
            mnuChannelWheelSpeed.Checked = this.YStyle == YAxisStyles.WheelSpeed;
            mnuChannelWheelSpeed.Enabled = mnuChannelWheelSpeed.Checked || !ChartTabControl.Instance().GraphExists(YAxisStyles.WheelSpeed);
            mnuChannelWheelSpeed.Click += new EventHandler(mnuChannelWheelSpeed_OnClick);
            ctrl.MenuItems.Add(mnuChannelWheelSpeed);

            ctrl.MenuItems.Add("-");

            // The analogue channels, from lateral G to water temperature, are only offered when
            // ProgramSettings.IsSystemSteeringWheel is set.
            if (ProgramSettings.IsSystemSteeringWheel) {

                MenuItem mnuChannelLateralG = new MenuItem(LateralGInput.Name);
                mnuChannelLateralG.Checked = this.YStyle == YAxisStyles.LateralG;
                mnuChannelLateralG.Enabled = mnuChannelLateralG.Checked || !ChartTabControl.Instance().GraphExists(YAxisStyles.LateralG);
                mnuChannelLateralG.Click += new EventHandler(mnuChannelLateralG_OnClick);
                ctrl.MenuItems.Add(mnuChannelLateralG);

                MenuItem mnuChannelLongitudinalG = new MenuItem(LongitudinalGInput.Name);
                mnuChannelLongitudinalG.Checked = this.YStyle == YAxisStyles.LongitudinalG;
                mnuChannelLongitudinalG.Enabled = mnuChannelLongitudinalG.Checked || !ChartTabControl.Instance().GraphExists(YAxisStyles.LongitudinalG);
                mnuChannelLongitudinalG.Click += new EventHandler(mnuChannelLongitudinalG_OnClick);
                ctrl.MenuItems.Add(mnuChannelLongitudinalG);

                MenuItem mnuChannelBatteryVoltage = new MenuItem(BatteryVoltageInput.Name);
                mnuChannelBatteryVoltage.Checked = this.YStyle == YAxisStyles.BatteryVoltage;
                mnuChannelBatteryVoltage.Enabled = mnuChannelBatteryVoltage.Checked || !ChartTabControl.Instance().GraphExists(YAxisStyles.BatteryVoltage);
                mnuChannelBatteryVoltage.Click += new EventHandler(mnuChannelBatteryVoltage_OnClick);
                ctrl.MenuItems.Add(mnuChannelBatteryVoltage);

                MenuItem mnuChannelFuelLevel = new MenuItem(FuelLevelInput.Name);
                mnuChannelFuelLevel.Checked = this.YStyle == YAxisStyles.FuelLevel;
                mnuChannelFuelLevel.Enabled = mnuChannelFuelLevel.Checked || !ChartTabControl.Instance().GraphExists(YAxisStyles.FuelLevel);
                mnuChannelFuelLevel.Click += new EventHandler(mnuChannelFuelLevel_OnClick);
                ctrl.MenuItems.Add(mnuChannelFuelLevel);

                MenuItem mnuChannelOilPressure = new MenuItem(OilPressureInput.Name);
                mnuChannelOilPressure.Checked = this.YStyle == YAxisStyles.OilPressure;
                mnuChannelOilPressure.Enabled = mnuChannelOilPressure.Checked || !ChartTabControl.Instance().GraphExists(YAxisStyles.OilPressure);
                mnuChannelOilPressure.Click += new EventHandler(mnuChannelOilPressure_OnClick);
                ctrl.MenuItems.Add(mnuChannelOilPressure);

                MenuItem mnuChannelOilTemperature = new MenuItem(OilTemperatureInput.Name);
                mnuChannelOilTemperature.Checked = this.YStyle == YAxisStyles.OilTemperature;
                mnuChannelOilTemperature.Enabled = mnuChannelOilTemperature.Checked || !ChartTabControl.Instance().GraphExists(YAxisStyles.OilTemperature);
                mnuChannelOilTemperature.Click += new EventHandler(mnuChannelOilTemperature_OnClick);
                ctrl.MenuItems.Add(mnuChannelOilTemperature);

                MenuItem mnuChannelWaterTemperature = new MenuItem(WaterTemperatureInput.Name);
                mnuChannelWaterTemperature.Checked = this.YStyle == YAxisStyles.WaterTemperature;
                mnuChannelWaterTemperature.Enabled = mnuChannelWaterTemperature.Checked || !ChartTabControl.Instance().GraphExists(YAxisStyles.WaterTemperature);
                mnuChannelWaterTemperature.Click += new EventHandler(mnuChannelWaterTemperature_OnClick);
                ctrl.MenuItems.Add(mnuChannelWaterTemperature);

                ctrl.MenuItems.Add("-");

            }

            MenuItem mnuChannelUserChannel1 = new MenuItem(UserChannel1Input.Name);
            mnuChannelUserChannel1.Checked = this.YStyle == YAxisStyles.UserChannel1;
            mnuChannelUserChannel1.Enabled = mnuChannelUserChannel1.Checked || !ChartTabControl.Instance().GraphExists(YAxisStyles.UserChannel1);
            mnuChannelUserChannel1.Click += new EventHandler(mnuChannelUserChannel1_OnClick);
            ctrl.MenuItems.Add(mnuChannelUserChannel1);

            MenuItem mnuChannelUserChannel2 = new MenuItem(UserChannel2Input.Name);
            mnuChannelUserChannel2.Checked = this.YStyle == YAxisStyles.UserChannel2;
            mnuChannelUserChannel2.Enabled = mnuChannelUserChannel2.Checked || !ChartTabControl.Instance().GraphExists(YAxisStyles.UserChannel2);
            mnuChannelUserChannel2.Click += new EventHandler(mnuChannelUserChannel2_OnClick);
            ctrl.MenuItems.Add(mnuChannelUserChannel2);

            ctrl.MenuItems.Add("-");

            MenuItem mnuChannelGearRatio = new MenuItem(GearRatioInput.Name);
            mnuChannelGearRatio.Checked = this.YStyle == YAxisStyles.GearRatio;
            mnuChannelGearRatio.Enabled = mnuChannelGearRatio.Checked || !ChartTabControl.Instance().GraphExists(YAxisStyles.GearRatio);
            mnuChannelGearRatio.Click += new EventHandler(mnuChannelGearRatio_OnClick);
            ctrl.MenuItems.Add(mnuChannelGearRatio);

            // Time difference is only offered when this graph's x axis is distance.
            if (this.XStyle == GraphTabPage.XAxisStyles.Distance) {

                MenuItem mnuChannelTimeDifference = new MenuItem(TimeDifferenceInput.Name);
                mnuChannelTimeDifference.Checked = this.YStyle == YAxisStyles.TimeDifference;
                mnuChannelTimeDifference.Enabled = mnuChannelTimeDifference.Checked || !ChartTabControl.Instance().GraphExists(YAxisStyles.TimeDifference);
                mnuChannelTimeDifference.Click += new EventHandler(mnuChannelTimeDifference_OnClick);
                ctrl.MenuItems.Add(mnuChannelTimeDifference);

            }

        }

        /// <summary>
        /// Each channel handler does the same steps. ChangeValue gets the old and new channel while
        /// YStyle still holds the old one, and then the YStyle setter triggers SettingsChanged.
        /// Picking the current channel does nothing.
        /// </summary>
        private void mnuChannelEngineSpeed_OnClick(object sender, EventArgs e) {
            if (this.YStyle != YAxisStyles.EngineSpeed) {
                CursorValuesTabPage.Instance().ChangeValue(this.YStyle, YAxisStyles.EngineSpeed);
                this.YStyle = YAxisStyles.EngineSpeed;
            }
        }

        private void mnuChannelWheelSpeed_OnClick(object sender, EventArgs e) {
            if (this.YStyle != YAxisStyles.WheelSpeed) {
                CursorValuesTabPage.Instance().ChangeValue(this.YStyle, YAxisStyles.WheelSpeed);
                this.YStyle = YAxisStyles.WheelSpeed;
            }
        }

        private void mnuChannelLateralG_OnClick(object sender, EventArgs e) {
            if (this.YStyle != YAxisStyles.LateralG) {
                CursorValuesTabPage.Instance().ChangeValue(this.YStyle, YAxisStyles.LateralG);
                this.YStyle = YAxisStyles.LateralG;
            }
        }

        private void mnuChannelLongitudinalG_OnClick(object sender, EventArgs e) {
            if (this.YStyle != YAxisStyles.LongitudinalG) {
                CursorValuesTabPage.Instance().ChangeValue(this.YStyle, YAxisStyles.LongitudinalG);
                this.YStyle = YAxisStyles.LongitudinalG;
            }
        }

        private void mnuChannelBatteryVoltage_OnClick(object sender, EventArgs e) {
            if (this.YStyle != YAxisStyles.BatteryVoltage) {
                CursorValuesTabPage.Instance().ChangeValue(this.YStyle, YAxisStyles.BatteryVoltage);
                this.YStyle = YAxisStyles.BatteryVoltage;
            }
        }

        private void mnuChannelFuelLevel_OnClick(object sender, EventArgs e) {
            if (this.YStyle != YAxisStyles.FuelLevel) {
                CursorValuesTabPage.Instance().ChangeValue(this.YStyle, YAxisStyles.FuelLevel);
                this.YStyle = YAxisStyles.FuelLevel;
            }
        }

        private void mnuChannelOilPressure_OnClick(object sender, EventArgs e) {
            if (this.YStyle != YAxisStyles.OilPressure) {
                CursorValuesTabPage.Instance().ChangeValue(this.YStyle, YAxisStyles.OilPressure);
                this.YStyle = YAxisStyles.OilPressure;
            }
        }

        private void mnuChannelOilTemperature_OnClick(object sender, EventArgs e) {
            if (this.YStyle != YAxisStyles.OilTemperature) {
                CursorValuesTabPage.Instance().ChangeValue(this.YStyle, YAxisStyles.OilTemperature);
                this.YStyle = YAxisStyles.OilTemperature;
            }
        }

        private void mnuChannelUserChannel1_OnClick(object sender, EventArgs e) {
            if (this.YStyle != YAxisStyles.UserChannel1) {
                CursorValuesTabPage.Instance().ChangeValue(this.YStyle, YAxisStyles.UserChannel1);
                this.YStyle = YAxisStyles.UserChannel1;
            }
        }

        private void mnuChannelUserChannel2_OnClick(object sender, EventArgs e) {
            if (this.YStyle != YAxisStyles.UserChannel2) {
                CursorValuesTabPage.Instance().ChangeValue(this.YStyle, YAxisStyles.UserChannel2);
                this.YStyle = YAxisStyles.UserChannel2;
            }
        }

        private void mnuChannelWaterTemperature_OnClick(object sender, EventArgs e) {
            if (this.YStyle != YAxisStyles.WaterTemperature) {
                CursorValuesTabPage.Instance().ChangeValue(this.YStyle, YAxisStyles.WaterTemperature);
                this.YStyle = YAxisStyles.WaterTemperature;
            }
        }

        private void mnuChannelGearRatio_OnClick(object sender, EventArgs e) {
            if (this.YStyle != YAxisStyles.GearRatio) {
                CursorValuesTabPage.Instance().ChangeValue(this.YStyle, YAxisStyles.GearRatio);
                this.YStyle = YAxisStyles.GearRatio;
            }
        }

        private void mnuChannelTimeDifference_OnClick(object sender, EventArgs e) {
            if (this.YStyle != YAxisStyles.TimeDifference) {
                CursorValuesTabPage.Instance().ChangeValue(this.YStyle, YAxisStyles.TimeDifference);
                this.YStyle = YAxisStyles.TimeDifference;
            }
        }

        /// <summary>
        /// Checked still shows IsFiltered as it was at popup time, so the new value is its inverse.
        /// </summary>
        private void mnuFilter_OnClick(object sender, EventArgs e) {
            MenuItem mnu = (MenuItem)sender;
            if (mnu.Checked) {
                this.IsFiltered = false;
            }
            else {
                this.IsFiltered = true;
            }
        }

        /// <summary>
        /// Same inversion as the filter item; IsAutofit's setter only writes and refreshes when the
        /// value really differs.
        /// </summary>
        private void mnuAutofit_OnClick(object sender, EventArgs e) {
            MenuItem mnu = (MenuItem)sender;
            if (mnu.Checked) {
                this.IsAutofit = false;
            }
            else {
                this.IsAutofit = true;
            }
        }

        /// <summary>
        /// Shows the cursor-values tab, then gives focus back to the parent of this panel.
        /// </summary>
        private void mnuCursor_OnClick(object sender, EventArgs e) {
            PodiumPlus.Instance().ShowCursorValuesTab();
            this.Parent.Focus();
        }

        private void mnuSettings_OnClick(object sender, EventArgs e) {

            // Opens the channel setup dialog on this graph's channel; settings are only re-applied
            // when the user confirms with OK.
            SetupChannelsDialog setupDlg = new SetupChannelsDialog();

            setupDlg.GraphSelectedTab = this.YStyle;

            if (setupDlg.ShowDialog() == DialogResult.OK) {
                PodiumPlus.Instance().SettingsChanged();
            }

        }

        private void mnuGraphColours_OnPopup(object sender, EventArgs e) {

            MenuItem ctrl = (MenuItem)sender;
            ctrl.MenuItems.Clear();

            MenuItem mnuCurrentLap = new MenuItem(ResMgr.GetString("mnuSetupGraphColoursCurrent"));
            mnuCurrentLap.Click += new EventHandler(mnuCurrentLapColour_OnClick);
            ctrl.MenuItems.Add(mnuCurrentLap);

            MenuItem mnuReferenceLap = new MenuItem(ResMgr.GetString("mnuSetupGraphColoursReference"));
            mnuReferenceLap.Click += new EventHandler(mnuReferenceLapColour_OnClick);
            ctrl.MenuItems.Add(mnuReferenceLap);

        }

        /// <summary>
        /// Both colour handlers start the dialog at the stored colour, and on OK they store the
        /// choice and tell the application to redraw the graph colours; Cancel changes nothing.
        /// </summary>
        private void mnuCurrentLapColour_OnClick(object sender, EventArgs e) {

            ColorDialog dlg = new ColorDialog();
            dlg.SolidColorOnly = true;
            dlg.Color = DisplaySettings.CurrentLapColour;

            if (dlg.ShowDialog() == DialogResult.OK) {
                DisplaySettings.CurrentLapColour = dlg.Color;
                PodiumPlus.Instance().GraphColoursChanged();
            }

        }

        private void mnuReferenceLapColour_OnClick(object sender, EventArgs e) {

            ColorDialog dlg = new ColorDialog();
            dlg.SolidColorOnly = true;
            dlg.Color = DisplaySettings.ReferenceLapColour;

            if (dlg.ShowDialog() == DialogResult.OK) {
                DisplaySettings.ReferenceLapColour = dlg.Color;
                PodiumPlus.Instance().GraphColoursChanged();
            }

        }

        /// <summary>
        /// Points the shared PrintManager at every printable view and then selects GraphsOnly, so
        /// the print covers all graphs and not just this panel.
        /// </summary>
        private void mnuPrint_OnClick(object sender, EventArgs e) {

            PrintManager printManager = PrintManager.Instance();

            printManager.Graphs = ChartTabControl.Instance().Graphs;
            printManager.Reports = ReportTabControl.Instance();
            printManager.CursorValues = CursorValuesTabPage.Instance();
            printManager.CircuitMap = CircuitMapTabPage.Instance();

            printManager.Style = PrintManager.OutputStyle.GraphsOnly;
            printManager.Print();

        }

        #endregion

        #region Properties

        /// <summary>
        /// Reads or writes the filter flag of the settings class for the current channel. The
        /// getter returns false for channels with no case, and the setter ignores them but still
        /// calls SettingsChanged.
        /// </summary>
        public bool IsFiltered {

            get {

                bool value = false;

                switch (this.YStyle) {
                    case YAxisStyles.BatteryVoltage:
                        value = BatteryVoltageInput.Filter;
                        break;
                    case YAxisStyles.EngineSpeed:
                        value = EngineSpeedInput.Filter;
                        break;
                    case YAxisStyles.FuelLevel:
                        value = FuelLevelInput.Filter;
                        break;
                    case YAxisStyles.LateralG:
                        value = LateralGInput.Filter;
                        break;
                    case YAxisStyles.LongitudinalG:
                        value = LongitudinalGInput.Filter;
                        break;
                    case YAxisStyles.OilPressure:
                        value = OilPressureInput.Filter;
                        break;
                    case YAxisStyles.OilTemperature:
                        value = OilTemperatureInput.Filter;
                        break;
                    case YAxisStyles.UserChannel1:
                        value = UserChannel1Input.Filter;
                        break;
                    case YAxisStyles.UserChannel2:
                        value = UserChannel2Input.Filter;
                        break;
                    case YAxisStyles.WaterTemperature:
                        value = WaterTemperatureInput.Filter;
                        break;
                    case YAxisStyles.WheelSpeed:
                        value = WheelSpeedInput.Filter;
                        break;
                }

                // OnPaint also reads this flag to add " *" after the units text.
                return value;

            }

            set {

                switch (this.YStyle) {
                    case YAxisStyles.BatteryVoltage:
                        BatteryVoltageInput.Filter = value;
                        break;
                    case YAxisStyles.EngineSpeed:
                        EngineSpeedInput.Filter = value;
                        break;
                    case YAxisStyles.FuelLevel:
                        FuelLevelInput.Filter = value;
                        break;
                    case YAxisStyles.LateralG:
                        LateralGInput.Filter = value;
                        break;
                    case YAxisStyles.LongitudinalG:
                        LongitudinalGInput.Filter = value;
                        break;
                    case YAxisStyles.OilPressure:
                        OilPressureInput.Filter = value;
                        break;
                    case YAxisStyles.OilTemperature:
                        OilTemperatureInput.Filter = value;
                        break;
                    case YAxisStyles.UserChannel1:
                        UserChannel1Input.Filter = value;
                        break;
                    case YAxisStyles.UserChannel2:
                        UserChannel2Input.Filter = value;
                        break;
                    case YAxisStyles.WaterTemperature:
                        WaterTemperatureInput.Filter = value;
                        break;
                    case YAxisStyles.WheelSpeed:
                        WheelSpeedInput.Filter = value;
                        break;
                }

                PodiumPlus.Instance().SettingsChanged();

            }

        }

        /// <summary>
        /// The getter refreshes m_autofit from the channel's autofit setting. For channels with no
        /// case it returns the cached value, which may have been set by a negative MinimumY.
        /// </summary>
        public bool IsAutofit {

            get {

                switch (this.YStyle) {
                    case YAxisStyles.BatteryVoltage:
                        m_autofit = AnalogueSettings.BatteryVoltageAutofit;
                        break;
                    case YAxisStyles.EngineSpeed:
                        m_autofit = DigitalSettings.EngineSpeedAutofit;
                        break;
                    case YAxisStyles.FuelLevel:
                        m_autofit = AnalogueSettings.FuelLevelAutofit;
                        break;
                    case YAxisStyles.LateralG:
                        m_autofit = AnalogueSettings.LateralGAutofit;
                        break;
                    case YAxisStyles.LongitudinalG:
                        m_autofit = AnalogueSettings.LongitudinalGAutofit;
                        break;
                    case YAxisStyles.OilPressure:
                        m_autofit = AnalogueSettings.OilPressureAutofit;
                        break;
                    case YAxisStyles.OilTemperature:
                        m_autofit = AnalogueSettings.OilTemperatureAutofit;
                        break;
                    case YAxisStyles.UserChannel1:
                        m_autofit = AnalogueSettings.UserChannel1Autofit;
                        break;
                    case YAxisStyles.UserChannel2:
                        m_autofit = AnalogueSettings.UserChannel2Autofit;
                        break;
                    case YAxisStyles.WaterTemperature:
                        m_autofit = AnalogueSettings.WaterTemperatureAutofit;
                        break;
                    case YAxisStyles.WheelSpeed:
                        m_autofit = DigitalSettings.WheelSpeedAutofit;
                        break;
                }   

                return m_autofit;

            }

            set {

                // The comparison is against the cache, which is current only as of the last getter
                // call; the popup reads the getter before the click, so the menu path compares
                // against fresh data.
                if (value != m_autofit) {

                    m_autofit = value;

                    switch (this.YStyle) {
                        case YAxisStyles.BatteryVoltage:
                            AnalogueSettings.BatteryVoltageAutofit = m_autofit;
                            break;
                        case YAxisStyles.EngineSpeed:
                            DigitalSettings.EngineSpeedAutofit = m_autofit;
                            break;
                        case YAxisStyles.FuelLevel:
                            AnalogueSettings.FuelLevelAutofit = m_autofit;
                            break;
                        case YAxisStyles.LateralG:
                            AnalogueSettings.LateralGAutofit = m_autofit;
                            break;
                        case YAxisStyles.LongitudinalG:
                            AnalogueSettings.LongitudinalGAutofit = m_autofit;
                            break;
                        case YAxisStyles.OilPressure:
                            AnalogueSettings.OilPressureAutofit = m_autofit;
                            break;
                        case YAxisStyles.OilTemperature:
                            AnalogueSettings.OilTemperatureAutofit = m_autofit;
                            break;
                        case YAxisStyles.UserChannel1:
                            AnalogueSettings.UserChannel1Autofit = m_autofit;
                            break;
                        case YAxisStyles.UserChannel2:
                            AnalogueSettings.UserChannel2Autofit = m_autofit;
                            break;
                        case YAxisStyles.WaterTemperature:
                            AnalogueSettings.WaterTemperatureAutofit = m_autofit;
                            break;
                        case YAxisStyles.WheelSpeed:
                            DigitalSettings.WheelSpeedAutofit = m_autofit;
                            break;
                    }

                    // All graphs are refreshed because autofit changes the y range they are drawn
                    // with.
                    ChartTabControl.Instance().Graphs.RefreshGraphs();

                }

            }

        }

        #endregion

        #region Inherited Methods

        /// <summary>
        /// Paint order is: frame, x grid or segments, axis and y ticks, data lines, label and
        /// units, outline, cursor. Each later step draws over the earlier ones.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pea) {

            if (ShowCursor) {
                // The reversible cursor is inverted here before painting and again at the end,
                // keeping the two calls paired with the redraw of the graph between them.
                this.HideCursor();
            }

            Graphics g = pea.Graphics;

            Pen outlineDark = new Pen(SystemColors.ControlDark);
            Pen axishPen = new Pen(Color.Black);
            Pen majorGridPen = new Pen(SystemColors.ControlLight);
            
            // The plot frame is the control minus its margins; it is also passed to every line so
            // the lines scale into the same rectangle.
            Rectangle frame = new Rectangle(LeftMargin, TopMargin, Width - LeftMargin - RightMargin, Height - TopMargin - BottomMargin);
            g.FillRectangle(Brushes.White, frame);
            
            // px is pixels per x unit: a 500-pixel frame over 0..100 gives 5, so x = 40 maps to
            // LeftMargin + 200.
            float px = (Width - LeftMargin - RightMargin) / (MaximumX - MinimumX);

            // Segment boundaries replace the x grid only when they are enabled, present and the x
            // axis is distance; otherwise the plain grid is drawn.
            if (ShowSegments && Segments.Count > 0 && XStyle == GraphTabPage.XAxisStyles.Distance) {

                if (ShowSegments) {

                    Pen segmentsPen = new Pen(DisplaySettings.CircuitMapSegmentColour, 0.5f);
                    segmentsPen.DashStyle = DashStyle.Dash;

                    foreach (MapSegment segment in m_segments) {

                        // Each segment's start and end become pixel columns, and only columns
                        // inside the frame get a dashed line.
                        int xs = (int)(LeftMargin + (segment.Start - MinimumX) * px);
                        int xe = (int)(LeftMargin + (segment.End - MinimumX) * px);

                        if (xs > LeftMargin && xs < Right - RightMargin) {
                            g.DrawLine(segmentsPen, xs, Height - BottomMargin, xs, TopMargin);
                        }

                        if (xe > LeftMargin && xe < Right - RightMargin) {
                            g.DrawLine(segmentsPen, xe, Height - BottomMargin, xe, TopMargin);
                        }

                    }
                }

            }
            else {

                // Grid columns step by TickSpacingX from MinimumX up to MaximumX inclusive. With
                // range 0..100 and spacing 20 this gives six lines, at 0, 100, 200, 300, 400 and
                // 500 pixels from the left margin.
                for (int i = 0; MinimumX + (i * TickSpacingX) <= MaximumX; i++) {
                    int xp = (int)(LeftMargin + (i * TickSpacingX) * px);
                    g.DrawLine(majorGridPen, xp, TopMargin, xp, Height - BottomMargin);
                }

            }

            // The y axis line sits AXIS_MARGIN pixels left of the frame and spans the frame
            // height.
            g.DrawLine(axishPen, LeftMargin - AXIS_MARGIN, TopMargin, LeftMargin - AXIS_MARGIN, Height - BottomMargin);
            
            // py is pixels per y unit; ticks step up from the bottom of the frame by TickSpacingY
            // * py pixels.
            float py = (Height - TopMargin - BottomMargin) / (MaximumY - MinimumY);

            StringFormat yStringFormat = new StringFormat();
            yStringFormat.Alignment = StringAlignment.Far;

            SizeF yMaxSize = g.MeasureString(MaximumY.ToString(), this.Font);
            // Labels every Nth tick so labels are at least 1.5 text heights apart. With a 13-pixel
            // text height and 20-pixel ticks, 19.5/20 truncates to 0, so N = 1 and every tick is
            // labelled; with 5-pixel ticks, 3.9 gives N = 4.
            int yTickSpace = (int)(yMaxSize.Height * 1.5f / (TickSpacingY * py)) + 1;
            
            // One tick per step plus one for the minimum itself: a range of 0..100 with spacing 10
            // gives 11 ticks.
            for (int i = 0, length = (int)((MaximumY - MinimumY) / TickSpacingY) + 1; i < length; i++) {
            
                int x = LeftMargin - AXIS_MARGIN;
                int y = (int)(Height - BottomMargin - i * TickSpacingY * py);
            
                // A last tick that would land above the frame is pinned to the top edge.
                if (y < TopMargin) {
                    y = TopMargin;
                }
            
                g.DrawLine(axishPen, x, y, x - TICK_LENGTH, y);
                g.DrawLine(majorGridPen, LeftMargin, y, Width - RightMargin, y);

                float num = MinimumY + i * TickSpacingY;

                // Labels near the bottom are lifted so they stay inside the frame. Others are
                // centred on their tick by going up half a text height, and a label pinned to the
                // top edge hangs below it.
                if (i % yTickSpace == 0) {
                    if ((y + this.Font.Height) > (Height - BottomMargin)) {
                        y = Height - BottomMargin - this.Font.Height;
                    }
                    else if (y > TopMargin) {
                        y = y - this.Font.Height / 2;
                    }

                    // "0.##" prints at most two decimals and no trailing zeros, so 2.5 shows as
                    // 2.5 and 10 as 10.
                    string str = string.Format("{0:0.##}", num);
                    g.DrawString(str, this.Font, Brushes.Black, x - TICK_LENGTH, y, yStringFormat);
                }

            }

            // Each line is given the current ranges and frame just before drawing, so changes to
            // the axes take effect on the next paint.
            foreach (GraphLine line in m_lines) {
                line.Bounds(MinimumX, MinimumY, MaximumX, MaximumY);
                line.Frame = frame;
                line.Draw(g);
            }

            // v is zero when the y range spans an even number of tick intervals, which puts a grid
            // line near mid-height.
            float v = ((MaximumY - MinimumY) / TickSpacingY) % 2;

            StringFormat labelStringFormat = new StringFormat();
            labelStringFormat.Alignment = StringAlignment.Near;

            // labelX is used as the vertical position: the label is centred on the control height
            // and, for an even interval count, moved half a tick interval down.
            int labelX = (Height - this.Font.Height) / 2;
            // unitsX centres the units text vertically in the top tick interval of the frame.
            int unitsX = (int)((TickSpacingY * py - this.Font.Height) / 2f) + TopMargin;

            if (v == 0) {
                labelX += (int)(TickSpacingY * py / 2f);
            }

            g.DrawString(this.Label, this.Font, Brushes.Black, 0, labelX, labelStringFormat);

            // An asterisk after the units marks that filtering is on for this channel.
            if (IsFiltered) {
                g.DrawString(this.Units + " *", this.Font, Brushes.Black, 0, unitsX, labelStringFormat);
            }
            else {
                g.DrawString(this.Units, this.Font, Brushes.Black, 0, unitsX, labelStringFormat);
            }

            // Both branches outline the frame; only the visible-cursor branch re-inverts the
            // cursor line, completing the pair started at the top of OnPaint.
            if (ShowCursor) {
                g.DrawRectangle(outlineDark, frame);
                if (this.ShowCursor) {
                    this.DrawCursor(m_cursor);
                }
            }
            else {
                g.DrawRectangle(outlineDark, frame);
            }

        }

        #endregion

    }
}
