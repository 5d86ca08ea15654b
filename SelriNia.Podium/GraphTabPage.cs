using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace SelriNia.Podium
{
public class GraphTabPage : System.Windows.Forms.TabPage
{	public enum XAxisStyles {
		None,
		Distance,
		Time
	}

	public enum ZoomLevels
	{
		Unknown,
		Normal,
		X2,
		X4
	}

	private const int TOP_MARGIN = 1;
	private const int BOTTOM_MARGIN = 1;
	private const int LEFT_MARGIN = 60;
	private const int RIGHT_MARGIN = 2;
	private const int X_TICK_COUNT = 8;
	private const int Y_TICK_COUNT = 4;
	private const int CTRL_CURSOR_STEP = 25;

	private XAxisPanel m_xaxis;
	private LapData m_currentlapdata, m_referencelapdata;
	private MapSegment[] m_segments;

	private Pen m_currentlappen, m_referencelappen;
	private ArrayList m_graphs;
	private XAxisStyles m_xstyle;
	private float m_cursor = -1;
	private CursorValues m_currentlapvalues;
	private CursorValues m_referencelapvalues;
	private bool m_tracking = false;
	private bool m_showsegments = true;
	private bool m_menuactive = false;
	private ZoomLevels m_zoomlevel = ZoomLevels.Normal;
	private ResourceManager ResMgr;

	public GraphTabPage ()
	{	ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);

		this.XAxisStyle = XAxisStyles.Distance;

		// set cursor pens
		this.CurrentLapPen = new Pen(DisplaySettings.CurrentLapColour);
		this.ReferenceLapPen = new Pen(DisplaySettings.ReferenceLapColour);

		// add the x-axis panel to the graph
		m_xaxis = new XAxisPanel();
		m_xaxis.TopMargin = 2;
		m_xaxis.BottomMargin = 1;
		m_xaxis.LeftMargin = LEFT_MARGIN;
		m_xaxis.RightMargin = 2;

		// set x-axis event handlers
		m_xaxis.MouseDown += new System.Windows.Forms.MouseEventHandler(XAxisOnMouseDown);
		m_xaxis.MouseMove += new System.Windows.Forms.MouseEventHandler(XAxisOnMouseMove);
		m_xaxis.MouseUp += new System.Windows.Forms.MouseEventHandler(XAxisOnMouseUp);

		// add the remaining graphs
		m_graphs = new System.Collections.ArrayList();
	}

	// x-axis property
	public XAxisPanel XAxis
	{	get
		{	return m_xaxis;
		}
	}

	// x-axis style property
	public XAxisStyles XAxisStyle
	{	get
		{	return m_xstyle;
		}
		set
		{	if (m_xstyle != value)
			{	m_xstyle = value;

				if (m_xstyle == XAxisStyles.Distance)
				{	this.UpdateTabText();

					if (m_cursor >= 0)
					{	if (m_currentlapvalues != null)
							m_cursor = m_currentlapvalues.LapDistance.Distance;
						else
							m_cursor = m_referencelapvalues.LapDistance.Distance;
					}
				}
				else
				{	this.UpdateTabText();

					if (m_cursor >= 0)
					{	if (m_currentlapvalues != null)
							m_cursor = m_currentlapvalues.LapTime.Seconds;
						else
							m_cursor = m_referencelapvalues.LapTime.Seconds;
					}
					if (this.Exists(GraphPanel.YAxisStyles.TimeDifference))
						this.RemoveGraph(GraphPanel.YAxisStyles.TimeDifference);
				}
				if (m_cursor >= 0)
				{	this.UpdateCursorPosition();
					this.UpdateCursorValues();
				}

				PodiumToolBar.Instance().UpdateGraphsMenu();

				this.RefreshGraphs();
			}
		}
	}

	// the cursor position
	public float CursorPosition
	{	get
		{	return m_cursor;
		}
		set
		{	m_cursor = value;
		}
	}

	public ZoomLevels ZoomLevel
	{	get
		{	return m_zoomlevel;
		}
		set
		{	if (m_zoomlevel != value)
			{	m_zoomlevel = value;
				this.UpdateTabText();
				this.RefreshGraphs();
			}
		}
	}

	// zoom the graphs in by a factor of two
	public void ZoomIn()
	{	if (this.CanFocus)
		{	ZoomLevels zoom = ZoomLevels.Unknown;

			switch (m_zoomlevel)
			{	case ZoomLevels.Normal:
					zoom = ZoomLevels.X2;
					break;

				case ZoomLevels.X2:
					zoom = ZoomLevels.X4;
					break;

				case ZoomLevels.X4:
					zoom = ZoomLevels.X4;
					break;
			}

			if (this.ZoomLevel != zoom)
			{	this.ZoomLevel = zoom;
				this.UpdateTabText();
				this.RefreshGraphs();
			}
		}
	}

	// zoom the graphs out by a factor of two
	public void ZoomOut()
	{	if (this.CanFocus)
		{	ZoomLevels zoom = ZoomLevels.Unknown;

			switch (m_zoomlevel)
			{	case ZoomLevels.Normal:
					zoom = ZoomLevels.Normal;
					break;

				case ZoomLevels.X2:
					zoom = ZoomLevels.Normal;
					break;

				case ZoomLevels.X4:
					zoom = ZoomLevels.X2;
					break;
			}

			if (this.ZoomLevel != zoom)
			{	this.ZoomLevel = zoom;
				this.UpdateTabText();
				this.RefreshGraphs();
			}
		}
	}

	// current lap data property
	public LapData CurrentLapData
	{	get
		{	return m_currentlapdata;
		}
		set
		{	m_currentlapdata = value;

			this.UpdateCursorValues();
			this.RefreshGraphs();
		}
	}

	// reference lap data property
	public LapData ReferenceLapData
	{	get
		{	return m_referencelapdata;
		}
		set
		{	m_referencelapdata = value;

			this.UpdateCursorValues();
			this.RefreshGraphs();
		}
	}

	/*
	 * ---------- Map segment methods
	 */
	public void DeleteAllSegments()
	{	m_segments = null;

		foreach (GraphPanel graph in Graphs)
			graph.Segments.Clear();

		m_xaxis.Segments.Clear();
	}

	public void AddSegmentRange(MapSegment[] segments)
	{	m_segments = segments;

		foreach (GraphPanel graph in Graphs)
			graph.Segments.AddRange(segments);

		m_xaxis.Segments.AddRange(segments);
	}

	public bool ShowSegments
	{	get
		{	return m_showsegments;
		}
		set
		{	m_showsegments = value;
			foreach (GraphPanel graph in Graphs)
				graph.ShowSegments = value;

			m_xaxis.ShowSegments = value;
			if (XAxisStyle == XAxisStyles.Distance)
				this.DisplayGraphs();
		}
	}

	/*
	 * ---------- Display object methods
	 */
	// a graph colour has changed so update the graph
	public void GraphColoursChanged()
	{	// set new cursor pens
		this.CurrentLapPen = new Pen(DisplaySettings.CurrentLapColour);
		this.ReferenceLapPen = new Pen(DisplaySettings.ReferenceLapColour);

		this.RefreshGraphs();
	}

	// a map colour has changed so update the value bars
	public void MapColoursChanged()
	{	this.RefreshGraphs();
	}

	// map segments have changed
	public void MapSegmentsChanged()
	{	// update the graphs if we are in distance mode
		if (this.XAxisStyle == XAxisStyles.Distance)
			this.RefreshGraphs();
	}

	// current lap cursor colour
	public Pen CurrentLapPen
	{	get
		{	return m_currentlappen;
		}
		set
		{	m_currentlappen = value;
		}
	}

	// reference lap cursor colour
	public Pen ReferenceLapPen
	{	get
		{	return m_referencelappen;
		}
		set
		{	m_referencelappen = value;
		}
	}

	/*
	 * ---------- Graph methods
	 */
	// add a graph
	public void AddGraph(GraphPanel.YAxisStyles style)
	{	if (!Exists(style))
		{	GraphPanel graph = new GraphPanel(style);

			graph.TopMargin = 1;
			graph.BottomMargin = 1;
			graph.LeftMargin = LEFT_MARGIN;
			graph.RightMargin = 2;

			graph.Resize += new System.EventHandler(GraphOnResize);
			graph.MouseDown += new System.Windows.Forms.MouseEventHandler(GraphOnMouseDown);
			graph.MouseMove += new System.Windows.Forms.MouseEventHandler(GraphOnMouseMove);
			graph.MouseUp += new System.Windows.Forms.MouseEventHandler(GraphOnMouseUp);

			this.SetGraphData(graph);
			graph.ShowSegments = ShowSegments;
			m_graphs.Add(graph);

			SetPanelHeights();
			DisplayGraphs();

			CursorValuesTabPage.Instance().AddValue(style);

			graph.MoveCursor(m_cursor);
			this.UpdateCursorValues();
			this.Focus();
		}
	}

	// remove a graph
	public void RemoveGraph(GraphPanel.YAxisStyles style)
	{	foreach (GraphPanel graph in this.m_graphs)
		{	if (graph.YStyle == style)
			{	this.m_graphs.Remove(graph);

				this.SetPanelHeights();
				CursorValuesTabPage.Instance().RemoveValue(style);
				this.DisplayGraphs();
				this.Focus();

				break;
			}
		}
	}

	// a graph exists
	public bool Exists(GraphPanel.YAxisStyles style)
	{	bool exists = false;

		foreach (GraphPanel graph in this.m_graphs)
		{	if (graph.YStyle == style)
			{	exists = true;
				break;
			}
		}

		return exists;
	}

	// graph panel property
	public ArrayList Graphs
	{	get
		{	return m_graphs;
		}
	}

	/*
	 * ---------- Cursor methods
	 */
	// the map cursor has moved
	public void MapCursorMoved(object requester, float distance)
	{	if (XAxisStyle == XAxisStyles.Distance)
			m_cursor = distance;
		else
		{	LapData data = m_currentlapdata != null ? m_currentlapdata : m_referencelapdata;
			int sample = data.GetSampleFromDistance(distance);
			m_cursor = data.LapTime[sample].Seconds;
		}

		this.UpdateCursorPosition();
		this.UpdateCursorValues();

		if (this.ZoomLevel != ZoomLevels.Normal)
		{	if (m_cursor < m_xaxis.Minimum || m_cursor > m_xaxis.Maximum)
				RefreshGraphs();
		}
	}

	/*
	 * ---------- Miscelleanous graph methods
	 */
	private void SetPanelHeights()
	{	if (m_graphs.Count > 0)
		{	int graphpanelheight = this.Height - m_xaxis.Height;
			int graphheight = graphpanelheight / m_graphs.Count;
			float proportion = (float)graphheight / (float)graphpanelheight;

			foreach (GraphPanel graph in m_graphs)
			{	graph.Height = graphheight;
				graph.Proportion = proportion;
			}
		}
	}

	// set up the graphs for display
	private void SetGraphData(GraphPanel graph)
	{	GraphPanel.YAxisStyles ystyle = graph.YStyle;
		float xmin = float.MaxValue;
		float xmax = float.MinValue;
		float ymin = float.MaxValue;
		float ymax = float.MinValue;

		// showing time difference
		if (ystyle == GraphPanel.YAxisStyles.TimeDifference)
		{	AxisData xdata = new AxisData();

			// get current lap values
			if (CurrentLapData != null)
			{	xdata = GetXAxisData(CurrentLapData, XAxisStyle);

				if (xdata.Minimum < xmin)
					xmin = xdata.Minimum;

				if (xdata.Maximum > xmax)
					xmax = xdata.Maximum;
			}

			// set the x axis parameters
			m_xaxis.Label = xdata.Label;
			m_xaxis.Units = xdata.Units;
			m_xaxis.Name = xdata.Name;

			// no current lap: no time difference to draw
			if (CurrentLapData == null)
				return;

			AxisData ydata = new AxisData();
			TimeDifferenceArray timedifference;
			if (ReferenceLapData != null)
				timedifference = new TimeDifferenceArray(ReferenceLapData.LapTime, CurrentLapData.LapTime);
			else
				timedifference = new TimeDifferenceArray(null, CurrentLapData.LapTime);

			// get the time difference values
			ydata.Values = timedifference.Values;
			ymin = ydata.Minimum = timedifference.Minimum.Value;
			ymax = ydata.Maximum = timedifference.Maximum.Value;
			ydata.Label = TimeDifferenceInput.Label;
			ydata.Units = TimeDifferenceInput.Units;
			ydata.Name = TimeDifferenceInput.Name;

			// draw graph line
			graph.AddLine(new Pen(Color.Black), xdata.Values, ydata.Values);

			// set the y axis parameters
			graph.Label = ydata.Label;
			graph.Units = ydata.Units;
			graph.Name = ydata.Name;
		}

		// showing other values
		else
		{	// current lap data
			if (CurrentLapData != null)
			{	AxisData xdata = GetXAxisData(CurrentLapData, XAxisStyle);
				AxisData ydata = GetYAxisData(CurrentLapData, ystyle);
				if (xdata.Minimum < xmin)
					xmin = xdata.Minimum;

				if (xdata.Maximum > xmax)
					xmax = xdata.Maximum;

				if (ydata.Minimum < ymin)
					ymin = ydata.Minimum;

				if (ydata.Maximum > ymax)
					ymax = ydata.Maximum;

				graph.AddLine(CurrentLapPen, xdata.Values, ydata.Values);
				m_xaxis.Label = xdata.Label;
				m_xaxis.Units = xdata.Units;
				m_xaxis.Name = xdata.Name;
				graph.Label = ydata.Label;
				graph.Units = ydata.Units;
				graph.Name = ydata.Name;
			}

			// reference lap data
			if (ReferenceLapData != null)
			{	AxisData xdata = GetXAxisData(ReferenceLapData, XAxisStyle);
				AxisData ydata = GetYAxisData(ReferenceLapData, ystyle);

				if (xdata.Minimum < xmin)
					xmin = xdata.Minimum;

				if (xdata.Maximum > xmax)
					xmax = xdata.Maximum;

				if (ydata.Minimum < ymin)
					ymin = ydata.Minimum;

				if (ydata.Maximum > ymax)
					ymax = ydata.Maximum;

				graph.AddLine(ReferenceLapPen, xdata.Values, ydata.Values);
				m_xaxis.Label = xdata.Label;
				m_xaxis.Units = xdata.Units;
				m_xaxis.Name = xdata.Name;
				graph.Label = ydata.Label;
				graph.Units = ydata.Units;
				graph.Name = ydata.Name;
			}
		}

		float range, limit;

		// modify the start and end limits of the x-axis when zooming in
		if (ZoomLevel != ZoomLevels.Normal)
		{	if (ZoomLevel == ZoomLevels.X2)
				range = xmax / 2f;
			else
				range = xmax / 4f;

			limit = range / 2f;

			if (m_cursor - limit < 0)
			{	xmin = 0;
				xmax = range;
			}
			else if (m_cursor + limit > xmax)
				xmin = FixLimit(xmax - range);
			else
			{	xmin = FixLimit(m_cursor - limit);
				xmax = FixLimit(m_cursor + limit);
			}
		}
		else
			xmin = 0;

		// set up the x-axis and graphs
		m_xaxis.Minimum = graph.MinimumX = xmin;
		m_xaxis.Maximum = graph.MaximumX = xmax;
		m_xaxis.TickSpacing = graph.TickSpacingX = GetTickSpacing(xmin, xmax, X_TICK_COUNT);

		// clip the y axis to start a whole number
		if (ymin < 0)
		{	if (ymin % 1 == 0)
				ymin -= 1;
			else
				ymin = (float)Math.Floor(ymin);
		}
		else if (ymin > 0)
		{	if (graph.IsAutofit)
			{	if (ymin % 1 == 0)
					ymin -= 1;
				else
					ymin = (float)Math.Floor(ymin);
			}
			else
				ymin = 0;
		}
		else
			ymin = 0;

		// clip the y axis to end at a whole number
		if (ymax % 1 == 0)
			ymax += 1;
		else
			ymax = (float)Math.Ceiling(ymax);

		graph.TickSpacingY = GetTickSpacing(ymin, ymax, Y_TICK_COUNT);

		// clip the y axis to a series of whole numbers
		if (ymin % graph.TickSpacingY != 0)
		{	// get the distance below the tick height
			ymin = (float)Math.Floor(ymin / graph.TickSpacingY) * graph.TickSpacingY;
		}

		if (ymax % graph.TickSpacingY != 0)
		{	// get the distance above the tick height
			ymax = ((int)(ymax / graph.TickSpacingY) + 1) * graph.TickSpacingY;
		}

		graph.MinimumY = ymin;
		graph.MaximumY = ymax;

		graph.Segments.AddRange(m_segments);
	}

	// fix the x-axis start and end values to a factor of ten
	private float FixLimit(float limit)
	{	float flimit;

		flimit = 10 * (float)Math.Round(limit / 10, 0);

		return flimit;
	}

	// withdraw and replot the two lines
	public void RefreshGraphs()
	{	if (m_graphs != null && m_graphs.Count > 0)
		{	foreach (GraphPanel g in m_graphs)
			{	g.ClearLines();
				SetGraphData(g);
			}
			DisplayGraphs();
		}
	}

	// display the graphs
	private void DisplayGraphs()
	{	if (this.CanFocus)
		{	SuspendLayout();
			this.Controls.Clear();

			for (int i=0; i<m_graphs.Count; i++)
			{	GraphPanel graph = (GraphPanel)m_graphs[i];
				if (i == 0)
					graph.Dock = DockStyle.Fill;
				else
				{	Splitter sp = new Splitter();
					sp.Dock = DockStyle.Bottom;
					sp.BorderStyle = BorderStyle.None;
					sp.Parent = this;
					graph.Dock = DockStyle.Bottom;
				}
				graph.XStyle = XAxisStyle;
				graph.Parent = this;
			}

			m_xaxis.Style = XAxisStyle;
			m_xaxis.Parent = this;

			ResumeLayout();
		}
	}

	// get the x-axis data and settings
	private AxisData GetXAxisData(LapData data, XAxisStyles style)
	{	AxisData axis = new AxisData();

		switch (style)
		{	case XAxisStyles.Distance:
				axis.Values = data.LapDistance.Values;
				axis.Minimum = data.LapDistance.Minimum.Distance;
				axis.Maximum = data.LapDistance.Maximum.Distance;
				axis.Label = axis.Name = "Distance";
				axis.Units = "m";
			break;

			case XAxisStyles.Time:
				axis.Values = data.LapTime.Values;
				axis.Minimum = data.LapTime.Minimum.Seconds;
				axis.Maximum = data.LapTime.Maximum.Seconds;
				axis.Label = axis.Name = "Time";
				axis.Units = "s";
			break;
		}

		return axis;
	}

	// get the y-axis data and settings
	private AxisData GetYAxisData(LapData data, GraphPanel.YAxisStyles style)
	{	AxisData axis = new AxisData();

		switch (style)
		{	case GraphPanel.YAxisStyles.BatteryVoltage:
				axis.Values = data.BatteryVoltage.Values;
				axis.Minimum = data.BatteryVoltage.Minimum.Value;
				axis.Maximum = data.BatteryVoltage.Maximum.Value;
				axis.Label = BatteryVoltageInput.Label;
				axis.Units = BatteryVoltageInput.Units;
				axis.Name = BatteryVoltageInput.Name;
			break;

			case GraphPanel.YAxisStyles.EngineSpeed:
				axis.Values = data.EngineSpeed.Values;
				axis.Minimum = data.EngineSpeed.Minimum.RPM;
				axis.Maximum = data.EngineSpeed.Maximum.RPM;
				axis.Label = EngineSpeedInput.Label;
				axis.Units = EngineSpeedInput.Units;
				axis.Name = EngineSpeedInput.Name;
			break;

			case GraphPanel.YAxisStyles.FuelLevel:
				axis.Values = data.FuelLevel.Values;
				axis.Minimum = data.FuelLevel.Minimum.Value;
				axis.Maximum = data.FuelLevel.Maximum.Value;
				axis.Label = FuelLevelInput.Label;
				axis.Units = FuelLevelInput.Units;
				axis.Name = FuelLevelInput.Name;
			break;

			case GraphPanel.YAxisStyles.GearRatio:
				axis.Values = data.GearRatio.Values;
				axis.Minimum = data.GearRatio.Minimum.Value;
				axis.Maximum = data.GearRatio.Maximum.Value;
				axis.Label = GearRatioInput.Label;
				axis.Units = GearRatioInput.Units;
				axis.Name = GearRatioInput.Name;
			break;

			case GraphPanel.YAxisStyles.LateralG:
				axis.Values = data.LateralG.Values;
				axis.Minimum = data.LateralG.Minimum.Value;
				axis.Maximum = data.LateralG.Maximum.Value;
				axis.Label = LateralGInput.Label;
				axis.Units = LateralGInput.Units;
				axis.Name = LateralGInput.Name;
			break;

			case GraphPanel.YAxisStyles.LongitudinalG:
				axis.Values = data.LongitudinalG.Values;
				axis.Minimum = data.LongitudinalG.Minimum.Value;
				axis.Maximum = data.LongitudinalG.Maximum.Value;
				axis.Label = LongitudinalGInput.Label;
				axis.Units = LongitudinalGInput.Units;
				axis.Name = LongitudinalGInput.Name;
			break;

			case GraphPanel.YAxisStyles.OilPressure:
				axis.Values = data.OilPressure.Values;
				axis.Minimum = data.OilPressure.Minimum.Value;
				axis.Maximum = data.OilPressure.Maximum.Value;
				axis.Label = OilPressureInput.Label;
				axis.Units = OilPressureInput.Units;
				axis.Name = OilPressureInput.Name;
			break;

			case GraphPanel.YAxisStyles.OilTemperature:
				axis.Values = data.OilTemperature.Values;
				axis.Minimum = data.OilTemperature.Minimum.Value;
				axis.Maximum = data.OilTemperature.Maximum.Value;
				axis.Label = OilTemperatureInput.Label;
				axis.Units = OilTemperatureInput.Units;
				axis.Name = OilTemperatureInput.Name;
			break;

			case GraphPanel.YAxisStyles.UserChannel1:
				axis.Values = data.UserChannel1.Values;
				axis.Minimum = data.UserChannel1.Minimum.Value;
				axis.Maximum = data.UserChannel1.Maximum.Value;
				axis.Label = UserChannel1Input.Label;
				axis.Units = UserChannel1Input.Units;
				axis.Name = UserChannel1Input.Name;
			break;

			case GraphPanel.YAxisStyles.UserChannel2:
				axis.Values = data.UserChannel2.Values;
				axis.Minimum = data.UserChannel2.Minimum.Value;
				axis.Maximum = data.UserChannel2.Maximum.Value;
				axis.Label = UserChannel2Input.Label;
				axis.Units = UserChannel2Input.Units;
				axis.Name = UserChannel2Input.Name;
			break;

			case GraphPanel.YAxisStyles.WaterTemperature:
				axis.Values = data.WaterTemperature.Values;
				axis.Minimum = data.WaterTemperature.Minimum.Value;
				axis.Maximum = data.WaterTemperature.Maximum.Value;
				axis.Label = WaterTemperatureInput.Label;
				axis.Units = WaterTemperatureInput.Units;
				axis.Name = WaterTemperatureInput.Name;
			break;

			case GraphPanel.YAxisStyles.WheelSpeed:
				axis.Values = data.WheelSpeed.Values;
				axis.Minimum = data.WheelSpeed.Minimum.Speed;
				axis.Maximum = data.WheelSpeed.Maximum.Speed;
				axis.Label = WheelSpeedInput.Label;
				axis.Units = WheelSpeedInput.Units;
				axis.Name = WheelSpeedInput.Name;
			break;
		}

		return axis;
	}

	// get a nice tick placement divisor between a set range and number of ticks
	private float GetTickSpacing(float min, float max, int ticks)
	{	float[] maxdiff = new float[] { 1, 2, 2.5f, 5 };
		float tspan = (float)(max - min) / ticks;
		int power = tspan == 0 ? 0 : (int)Math.Floor(Math.Log10(tspan));
		float tick = tspan;
		float mval = float.MaxValue;

		foreach (float diff in maxdiff)
		{	float factor = (float)diff;
			float spacing = factor * (float)Math.Pow(10, power);
			float val = Math.Abs(spacing - tspan);
			if (val < mval && ((max - min) / spacing) > 2)
			{	mval = val;
				tick = spacing;
			}
		}

		// round the value to two decimal places
		return (float)Math.Round(tick, 2);
	}

	/*
	 * ---------- Cursor methods
	 */
	// draw the cursor at the specified lap position
	public void UpdateCursorPosition()
	{	foreach (GraphPanel graph in m_graphs)
			graph.MoveCursor(m_cursor);
	}

	// update the current and reference lap values
	public void UpdateCursorValues()
	{	//  update the cursor values
		m_currentlapvalues = null;
		m_referencelapvalues = null;

		if (this.XAxisStyle == XAxisStyles.Distance)
		{	if (this.CurrentLapData != null)
				m_currentlapvalues = new CursorValues(this.CurrentLapData, this.CurrentLapData.GetSampleFromDistance(m_cursor));

			if (this.ReferenceLapData != null)
				m_referencelapvalues = new CursorValues(this.ReferenceLapData, this.ReferenceLapData.GetSampleFromDistance(m_cursor));
		}
		else
		{	if (this.CurrentLapData != null)
				m_currentlapvalues = new CursorValues(this.CurrentLapData, this.CurrentLapData.GetSampleFromTime(m_cursor));

			if (this.ReferenceLapData != null)
				m_referencelapvalues = new CursorValues(this.ReferenceLapData, this.ReferenceLapData.GetSampleFromTime(m_cursor));
		}

		CursorValuesTabPage.Instance().CurrentLapValues = m_currentlapvalues;
		CursorValuesTabPage.Instance().ReferenceLapValues = m_referencelapvalues;
		CursorValuesTabPage.Instance().UpdateDifferenceValues();

		float currentdist = m_currentlapvalues == null ? 0 : m_currentlapvalues.LapDistance.Distance;
		float referencedist = m_referencelapvalues == null ? 0 : m_referencelapvalues.LapDistance.Distance;
		float cursorpos = Math.Max(currentdist, referencedist);

		// update the map cursor
		CircuitMapTabPage.Instance().MoveCursor(this, cursorpos);
	}

	/*
	 * ---------- Event handlers
	 */
	// handle the graph control resizing
	private void GraphOnResize(object sender, System.EventArgs e)
	{	GraphPanel graph = (GraphPanel)sender;
		if (graph.Height > 0)
			graph.Proportion = (float)graph.Height / (this.Height - m_xaxis.Height);

		graph.Invalidate();
	}

	// get the position of the mouse pointer on the x-axis
	private float GetXAxisPosition()
	{	// get the current lap time
		float time = (float)m_cursor;

		// get the mouse position
		Point desktoppoint = Control.MousePosition;
		Point clientpoint = m_xaxis.PointToClient(desktoppoint);

		// move the cursor only within the graphs area
		if (clientpoint.X > m_xaxis.LeftMargin && clientpoint.X < (m_xaxis.Width - m_xaxis.RightMargin))
		{	float ratio = (m_xaxis.Maximum - m_xaxis.Minimum) / (m_xaxis.Width - m_xaxis.LeftMargin - m_xaxis.RightMargin);
			time = m_xaxis.Minimum + (clientpoint.X - m_xaxis.LeftMargin) * ratio;
		}

		return time;
	}

	/*
	 * ---------- XAxis events
	 */
	// left mouse button pressed
	private void XAxisOnMouseDown(object sender, System.Windows.Forms.MouseEventArgs mea)
	{	this.Focus();
		m_cursor = GetXAxisPosition();

		UpdateCursorPosition();
		UpdateCursorValues();

		// set for graph tracking
		if (mea.Button == MouseButtons.Left)
			m_tracking = true;
	}

	// mouse move
	private void XAxisOnMouseMove(object sender, System.Windows.Forms.MouseEventArgs mea)
	{	// if tracking the cursor value
		if (m_tracking)
		{	m_cursor = GetXAxisPosition();

			UpdateCursorPosition();
			UpdateCursorValues();
		}
	}

	// mouse up
	private void XAxisOnMouseUp(object sender, System.Windows.Forms.MouseEventArgs mea)
	{	if (m_tracking && mea.Button == MouseButtons.Left)
			m_tracking = false;
	}

	/*
	 * ---------- Graph events
	 */
	// get the position of the mouse pointer in x-axis terms
	private float GetGraphPosition(object sender)
	{	// get the current lap time
		float time = m_cursor;
		GraphPanel g = (GraphPanel)sender;

		// get the mouse position
		Point desktoppoint = Control.MousePosition;
		Point clientpoint = g.PointToClient(desktoppoint);

		// move the cursor only within the graphs area
		if (clientpoint.X > g.LeftMargin && clientpoint.X < (g.Width - g.RightMargin))
		{	float ratio = (g.MaximumX - g.MinimumX) / (g.Width - g.LeftMargin - g.RightMargin);
			time = g.MinimumX + (clientpoint.X - g.LeftMargin) * ratio;
			if (time < g.MinimumX)
				time = g.MinimumX;

			if (time > g.MaximumX)
				time = g.MaximumX;
		}

		return time;
	}

	// left mouse button pressed
	private void GraphOnMouseDown(object sender, System.Windows.Forms.MouseEventArgs mea)
	{	this.Focus();

		// clear any menu
		if (m_menuactive)
		{	// repaint following the menu hiding
			CircuitMapTabPage.Instance().Invalidate();
			m_menuactive = false;
		}

		if (mea.Button == MouseButtons.Left)
		{	m_cursor = GetGraphPosition(sender);

			UpdateCursorPosition();
			UpdateCursorValues();

			m_tracking = true;
		}
		else if (mea.Button == MouseButtons.Right)
			m_menuactive = true;
	}

	// mouse move
	private void GraphOnMouseMove(object sender, System.Windows.Forms.MouseEventArgs mea)
	{	// if tracking the cursor value
		if (m_tracking)
		{	m_cursor = GetGraphPosition(sender);

			UpdateCursorPosition();
			UpdateCursorValues();

			// check if new samples are required
			if (ZoomLevel != ZoomLevels.Normal)
			{	LapData data = CurrentLapData != null ? CurrentLapData : ReferenceLapData;
				if (m_xaxis.Style == XAxisStyles.Distance)
				{	if ((m_cursor == m_xaxis.Minimum && m_cursor > data.LapDistance.Minimum.Distance) ||
						(m_cursor == m_xaxis.Maximum && m_cursor < data.LapDistance.Maximum.Distance))
					{	RefreshGraphs();
						m_tracking = false;
					}
				}
				else
				{	if ((m_cursor == m_xaxis.Minimum && m_cursor > data.LapTime.Minimum.Seconds) ||
						(m_cursor == m_xaxis.Maximum && m_cursor < data.LapTime.Maximum.Seconds))
					{	RefreshGraphs();
						m_tracking = false;
					}
				}
			}
		}
	}

	// mouse up
	private void GraphOnMouseUp(object sender, System.Windows.Forms.MouseEventArgs mea)
	{	if (m_tracking && mea.Button == MouseButtons.Left)
			m_tracking = false;
	}

	/*
	 * ---------- Resize event
	 */
	protected override void OnResize(EventArgs e)
	{	base.OnResize(e);
		foreach (GraphPanel graph in m_graphs)
			graph.Height = (int)(graph.Proportion * (this.Height - m_xaxis.Height));
	}

	// handle the distance key event
	private void ProcessDistanceKey(KeyEventArgs e)
	{	LapData data;
		int sample;

		// three options:
		// 1. current lap visible, but not reference lap
		// 2. reference lap, but not current lap
		// 3. reference lap, and current lap

		// check for reference lap visible, and maximum distance of current lap
		if (this.CurrentLapData != null && (this.CurrentLapData.LapDistance.Maximum.Distance >= m_xaxis.Maximum))
		{	data = this.CurrentLapData;
			sample = m_currentlapvalues.Sample;
		}
		else
		{	data = this.ReferenceLapData;
			sample = m_referencelapvalues.Sample;
		}

		// get the current lap data distance
		float xpos = data.LapDistance.Values[sample];

		switch (e.KeyCode)
		{	case Keys.Right:
				// if the control key is pressed
				if ((e.Modifiers & Keys.Control) == Keys.Control)
				{	// check for samples available
					if (sample < (data.Samples - CTRL_CURSOR_STEP) && data.LapDistance.Values[sample + CTRL_CURSOR_STEP] <= m_xaxis.Maximum)
						xpos = data.LapDistance.Values[sample + CTRL_CURSOR_STEP];
					else
						xpos = m_xaxis.Maximum;
				}
				else
				{	// check for next sample available
					if (sample < (data.Samples - 1) && data.LapDistance.Values[sample + 1] <= m_xaxis.Maximum)
						xpos = data.LapDistance.Values[sample + 1];
					else
						xpos = m_xaxis.Maximum;
				}
			break;

			case Keys.Left:
				// if the control key is pressed
				if ((e.Modifiers & Keys.Control) == Keys.Control)
				{	// check for samples available
					if (sample > CTRL_CURSOR_STEP && data.LapDistance.Values[sample - CTRL_CURSOR_STEP] >= m_xaxis.Minimum)
						xpos = data.LapDistance.Values[sample - CTRL_CURSOR_STEP];
					else
						xpos = m_xaxis.Minimum;
				}
				else
				{	// check for previous sample available
					if (sample > 0 && data.LapDistance.Values[sample - 1] >= m_xaxis.Minimum)
						xpos = data.LapDistance.Values[sample - 1];
					else
						xpos = m_xaxis.Minimum;
				}
			break;

			case Keys.Home:
				xpos = m_xaxis.Minimum;
			break;

			case Keys.End:
				xpos = m_xaxis.Maximum;
			break;
		}

		// move the cursor
		if (xpos != data.LapDistance.Values[sample])
		{	m_cursor = xpos;

			UpdateCursorPosition();
			UpdateCursorValues();
		}

		if (this.ZoomLevel != ZoomLevels.Normal)
		{	if (((m_cursor <= m_xaxis.Minimum) && (m_xaxis.Minimum > 0)) ||
				(m_cursor >=  m_xaxis.Maximum && (m_xaxis.Maximum < data.LapDistance.Maximum.Distance)))
					RefreshGraphs();
		}
	}

	// handle the time key event
	private void ProcessTimeKey(KeyEventArgs e)
	{	LapData data;
		int sample;

		// check for reference lap visible, and maximum time of current lap
		if (this.CurrentLapData != null && (this.CurrentLapData.LapTime.Maximum.Seconds >= m_xaxis.Maximum))
		{	data = this.CurrentLapData;
			sample = m_currentlapvalues.Sample;
		}
		else
		{	data = this.ReferenceLapData;
			sample = m_referencelapvalues.Sample;
		}

		// get the current lap data time
		float xpos = data.LapTime.Values[sample];

		switch (e.KeyCode)
		{	case Keys.Right:
				// if the control key is pressed
				if ((e.Modifiers & Keys.Control) == Keys.Control)
				{	// check for samples available
					if (sample < (data.Samples - CTRL_CURSOR_STEP) && data.LapTime.Values[sample + CTRL_CURSOR_STEP] <= m_xaxis.Maximum)
						xpos = data.LapTime.Values[sample + CTRL_CURSOR_STEP];
					else
						xpos = m_xaxis.Maximum;
				}
				else
				{	// check for next sample available
					if (sample < (data.Samples - 1) && data.LapTime.Values[sample + 1] <= m_xaxis.Maximum)
						xpos = data.LapTime.Values[sample + 1];
					else
						xpos = m_xaxis.Maximum;
				}
			break;

			case Keys.Left:
				// if the control key is pressed
				if ((e.Modifiers & Keys.Control) == Keys.Control)
				{	// check for samples available
					if (sample > CTRL_CURSOR_STEP && data.LapTime.Values[sample - CTRL_CURSOR_STEP] >= m_xaxis.Minimum)
						xpos = data.LapTime.Values[sample - CTRL_CURSOR_STEP];
					else
						xpos = m_xaxis.Minimum;
				}
				else
				{	// check for previous sample available
					if (sample > 0 && data.LapTime.Values[sample - 1] >= m_xaxis.Minimum)
						xpos = data.LapTime.Values[sample - 1];
					else
						xpos = m_xaxis.Minimum;
				}
			break;

			case Keys.Home:
				xpos = m_xaxis.Minimum;
			break;

			case Keys.End:
				xpos = m_xaxis.Maximum;
			break;
		}

		// move the cursor
		if (xpos != data.LapTime.Values[sample])
		{	m_cursor = xpos;

			UpdateCursorPosition();
			UpdateCursorValues();
		}

		if (this.ZoomLevel != ZoomLevels.Normal)
		{	if (((m_cursor <= m_xaxis.Minimum) && (m_xaxis.Minimum > 0)) ||
				(m_cursor >=  m_xaxis.Maximum && (m_xaxis.Maximum < data.LapTime.Maximum.Seconds)))
					RefreshGraphs();
		}
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{	// ignore navigation with the cursor off the visible canvas
		if (m_cursor > m_xaxis.Maximum)
		{	m_cursor = -1;
			m_referencelapvalues = m_currentlapvalues = null;
			return;
		}

		// check if there is a visible cursor and lap data
		if (m_cursor >= 0)
		{	if (this.XAxisStyle == XAxisStyles.Distance)
				ProcessDistanceKey(e);
			else
				ProcessTimeKey(e);
		}
	}

	private void UpdateTabText()
	{	string zoomfactor = string.Empty;

		if (m_zoomlevel == ZoomLevels.X2)
			zoomfactor = "(x 2)";
		else if (m_zoomlevel == ZoomLevels.X4)
			zoomfactor = "(x 4)";

		if (m_xstyle == XAxisStyles.Distance)
			this.Text = ResMgr.GetString("tabDistancePlot") + " " + zoomfactor;
		else
			this.Text = ResMgr.GetString("tabTimePlot") + " " + zoomfactor;
	}
}
}
