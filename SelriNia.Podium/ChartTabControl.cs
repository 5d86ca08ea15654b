/*
 * A tab control that holds at most one page each for line graphs, histograms and the XY plot. Each
 * page is created the first time a chart of its kind is added and removed when its last chart
 * goes. Setting CurrentLap or ReferenceLap loads the lap data from session files and pushes it,
 * together with the circuit's map segments, into whichever pages exist. Most other members forward
 * to a page after a null check and tell the main form through GraphsChanged. The most recently
 * constructed control is kept in a static field for global access.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelriNia.Podium
{
    public class ChartTabControl : TabControl
    {
        #region Private constants
        /// <summary>
        /// Stored in the Tag of the histogram and XY plot pages when they are created.
        /// </summary>
        private enum ChartTabPageStyles
        {
            Graph,
            Histogram,
            XYPlot
        }
        #endregion
        #region Private members
        /// <summary>
        /// Assigned by every constructor, so Instance returns the last control built, or null
        /// before any is built.
        /// </summary>
        private static ChartTabControl m_instance = null;
        private LapData m_currentlapdata;
        private GraphTabPage m_graph = null;
        private HistogramTabPage m_histogram = null;
        private LapData m_referencelapdata;
        /// <summary>
        /// Cached so that a graph page created later receives the same segments. It is null when
        /// the circuit has no map file.
        /// </summary>
        private MapSegment[] m_segments;
        private XYPlotTabPage m_xyplot = null;
        #endregion

        #region Public members
        public ChartTabControl()
        {
            // Switching tabs refreshes the toolbar's zoom buttons.
            this.SelectedIndexChanged += new EventHandler(ChartTabControl_OnSelectedIndexChanged);
            m_instance = this;
        }

        public static ChartTabControl Instance()
        {
            return (m_instance);
        }

        public LapSpecification CurrentLap
        {
            set
            {
                if (value != null)
                {
                    // The session file is read first. Its name and the circuit then select the
                    // session details, whose Offset is passed together with the lap's file index
                    // to extract the lap data.
                    SessionFile sessionFile = new SessionFile(value.Session);
                    sessionFile.Read();
                    SessionDetails sessionDetails = SessionDetailsFile.Read(value.Circuit, sessionFile.Name);
                    m_currentlapdata = sessionFile.GetLapData(value.Lap.FileIndex, sessionDetails.Offset);
                    CircuitMapFile circuitMapFile = new CircuitMapFile(value.Circuit);
                    if (circuitMapFile.Exists)
                    {
                        circuitMapFile.Read();
                        m_segments = circuitMapFile.Segments;
                    }
                    else
                    {
                        m_segments = null;
                    }
                }
                else
                {
                    // Clearing the current lap does not clear m_segments, so the previous
                    // circuit's segments stay cached. No page is removed here.
                    m_currentlapdata = null;
                }
                if (m_graph != null)
                {
                    // Old segments are deleted before the new range is added, so segments never
                    // build up across laps.
                    m_graph.DeleteAllSegments();
                    m_graph.AddSegmentRange(m_segments);
                    m_graph.CurrentLapData = m_currentlapdata;
                }
                if (m_xyplot != null)
                {
                    m_xyplot.CurrentLapData = m_currentlapdata;
                }
                if (m_histogram != null)
                {
                    m_histogram.CurrentLapData = m_currentlapdata;
                }
            }
        }

        /// <summary>
        /// Unlike CurrentLap, this setter removes any page once both the current and the reference
        /// data are null. Clearing CurrentLap and then ReferenceLap therefore empties the control.
        /// </summary>
        public LapSpecification ReferenceLap
        {
            set
            {
                if (value != null)
                {
                    SessionFile sessionFile = new SessionFile(value.Session);
                    sessionFile.Read();
                    SessionDetails sessionDetails = SessionDetailsFile.Read(value.Circuit, sessionFile.Name);
                    m_referencelapdata = sessionFile.GetLapData(value.Lap.FileIndex, sessionDetails.Offset);
                }
                else
                {
                    m_referencelapdata = null;
                }
                if (m_graph != null)
                {
                    if (m_currentlapdata == null && m_referencelapdata == null)
                    {
                        this.Controls.Remove(m_graph);
                        m_graph = null;
                    }
                    else
                    {
                        m_graph.ReferenceLapData = m_referencelapdata;
                    }
                }
                // Called whether or not the graph page changed or was removed.
                MainForm.GraphsChanged();
                if (m_xyplot != null)
                {
                    if (m_currentlapdata == null && m_referencelapdata == null)
                    {
                        this.Controls.Remove(m_xyplot);
                        m_xyplot = null;
                    }
                    else
                    {
                        m_xyplot.ReferenceLapData = m_referencelapdata;
                    }
                }
                if (m_histogram != null)
                {
                    if (m_currentlapdata == null && m_referencelapdata == null)
                    {
                        this.Controls.Remove(m_histogram);
                        m_histogram = null;
                    }
                    else
                    {
                        m_histogram.ReferenceLapData = m_referencelapdata;
                    }
                }
            }
        }

        /// <summary>
        /// Forwards to each page that exists.
        /// </summary>
        public void GraphColoursChanged()
        {
            if (m_graph != null)
            {
                m_graph.GraphColoursChanged();
            }
            if (m_xyplot != null)
            {
                m_xyplot.GraphColoursChanged();
            }
            if (m_histogram != null)
            {
                m_histogram.GraphColoursChanged();
            }
        }

        /// <summary>
        /// Only the graph page shows map colours.
        /// </summary>
        public void MapColoursChanged()
        {
            if (m_graph != null)
            {
                m_graph.MapColoursChanged();
            }
        }

        /// <summary>
        /// Rereads the map for MainForm.CurrentLap's circuit, so a current lap must be set. This
        /// happens only when a graph page exists; otherwise the cached segments stay as they were
        /// and a page created later gets those.
        /// </summary>
        public void MapSegmentsChanged()
        {
            if (m_graph != null)
            {
                CircuitMapFile circuitMapFile = new CircuitMapFile(MainForm.CurrentLap.Circuit);
                if (circuitMapFile.Exists)
                {
                    circuitMapFile.Read();
                    m_segments = circuitMapFile.Segments;
                }
                else
                {
                    m_segments = null;
                }
                m_graph.DeleteAllSegments();
                m_graph.AddSegmentRange(m_segments);
                m_graph.MapSegmentsChanged();
            }
        }

        /// <summary>
        /// Zooming applies only to the graph page.
        /// </summary>
        public void ZoomIn()
        {
            if (m_graph != null)
            {
                m_graph.ZoomIn();
            }
        }

        public void ZoomOut()
        {
            if (m_graph != null)
            {
                m_graph.ZoomOut();
            }
        }
        #endregion
        #region Properties for graphs
        /// <summary>
        /// The setter replaces the reference only. It does not add the page to, or remove it from,
        /// the tab pages.
        /// </summary>
        public GraphTabPage Graphs
        {
            get
            {
                return (m_graph);
            }
            set
            {
                m_graph = value;
            }
        }

        /// <summary>
        /// The page is created on first use. If no current lap data is loaded, the main form is
        /// asked to update the current lap first, so the new page receives whatever
        /// m_currentlapdata holds afterwards. Setting Parent places the page in this control.
        /// </summary>
        public void AddGraph(GraphPanel.YAxisStyles style)
        {
            if (m_graph == null)
            {
                if (m_currentlapdata == null)
                {
                    MainForm.UpdateCurrentLap();
                }
                m_graph = new GraphTabPage();
                m_graph.Parent = this;
                m_graph.CurrentLapData = m_currentlapdata;
                m_graph.ReferenceLapData = m_referencelapdata;
                m_graph.AddSegmentRange(m_segments);
            } 
            // The page is selected before the graph is added, whether the page is new or already
            // existed.
            this.SelectedTab = m_graph;
            m_graph.AddGraph(style);
            MainForm.GraphsChanged();
        }

        public void RemoveGraph(GraphPanel.YAxisStyles style)
        {
            if (m_graph != null)
            {
                m_graph.RemoveGraph(style);
                MainForm.GraphsChanged();
                // When the last graph goes, the page is discarded and the field is nulled, so the
                // next AddGraph builds a fresh page.
                if (m_graph.Graphs.Count == 0)
                {
                    this.Focus(); // Mono: a page holding the focus cannot be removed
                    this.Controls.Remove(m_graph);
                    if (this.SelectedTab != null) this.SelectedTab.Show(); // Mono: the page now selected stays hidden
                    m_graph = null;
                }
                else
                {
                    this.SelectedTab = m_graph;
                }
            }
        }

        /// <summary>
        /// Unlike RemoveGraph, this does not call GraphsChanged and does not re-show the newly
        /// selected tab.
        /// </summary>
        public void RemoveAllGraphs()
        {
            if (m_graph != null)
            {
                m_graph.Graphs.Clear();
                this.Focus(); // Mono: a page holding the focus cannot be removed
                this.Controls.Remove(m_graph);
                m_graph = null;
            }
        }

        /// <summary>
        /// False when no graph page exists.
        /// </summary>
        public bool GraphExists(GraphPanel.YAxisStyles style)
        {
            bool exists = false;
            if (m_graph != null)
            {
                exists = m_graph.Exists(style);
            }
            return (exists);
        }

        public int GraphCount
        {
            get
            {
                int value = 0;
                if (m_graph != null)
                {
                    value = m_graph.Graphs.Count;
                }
                return (value);
            }
        }

        public GraphTabPage.XAxisStyles GraphXAxis
        {
            get
            {
                // None is returned when there is no graph page. The setter is ignored in that
                // case; otherwise it also selects the graph page.
                GraphTabPage.XAxisStyles value = GraphTabPage.XAxisStyles.None;
                if (m_graph != null)
                {
                    value = m_graph.XAxisStyle;
                }
                return (value);
            }
            set
            {
                if (m_graph != null)
                {
                    m_graph.XAxisStyle = value;
                    this.SelectedTab = m_graph;
                    MainForm.GraphsChanged();
                }
            }
        }

        public bool ShowSegments
        {
            set
            {
                // Graphs returns m_graph, so this is the same null check the other members use.
                if (this.Graphs != null)
                {
                    m_graph.ShowSegments = value;
                }
            }
        }

        public void MapCursorMoved(object requester, float distance)
        {
            if (m_graph != null)
            {
                m_graph.MapCursorMoved(requester, distance);
            }
        }

        /// <summary>
        /// Applies the flag to every graph panel on the page.
        /// </summary>
        public void ShowGraphCursor(bool value)
        {
            if (m_graph != null)
            {
                foreach (GraphPanel graph in m_graph.Graphs)
                {
                    graph.ShowCursor = value;
                }
            }
        }
        #endregion
        #region Properties for histograms
        public HistogramTabPage Histograms
        {
            get
            {
                return (m_histogram);
            }
        }

        public bool HistogramExists(HistogramPanel.HistogramStyles style)
        {
            bool exists = false;
            if (m_histogram != null)
            {
                exists = m_histogram.Exists(style);
            }
            return (exists);
        }

        /// <summary>
        /// Mirrors AddGraph: the page is created lazily and given its Tag. It receives no map
        /// segments.
        /// </summary>
        public void AddHistogram(HistogramPanel.HistogramStyles style)
        {
            if (m_histogram == null)
            {
                if (m_currentlapdata == null)
                {
                    MainForm.UpdateCurrentLap();
                }
                m_histogram = new HistogramTabPage();
                m_histogram.Parent = this;
                m_histogram.Tag = ChartTabPageStyles.Histogram;
                m_histogram.CurrentLapData = m_currentlapdata;
                m_histogram.ReferenceLapData = m_referencelapdata;
            }
            this.SelectedTab = m_histogram;
            m_histogram.AddHistogram(style);
            MainForm.GraphsChanged();
        }

        public void RemoveHistogram(HistogramPanel.HistogramStyles style)
        {
            if (m_histogram != null)
            {
                m_histogram.RemoveHistogram(style);
                MainForm.GraphsChanged();
                // When the last histogram goes, the page is removed and nulled, so the next
                // AddHistogram starts afresh.
                if (m_histogram.Histograms.Count == 0)
                {
                    this.Focus(); // Mono: a page holding the focus cannot be removed
                    this.Controls.Remove(m_histogram);
                    if (this.SelectedTab != null) this.SelectedTab.Show(); // Mono: the page now selected stays hidden
                    m_histogram = null;
                }
                else
                {
                    this.SelectedTab = m_histogram;
                }
            }
        }

        public void RemoveAllHistograms()
        {
            if (m_histogram != null)
            {
                // Layout is suspended on the page before its panels are cleared, and the page is
                // then discarded.
                m_histogram.SuspendLayout();
                m_histogram.Histograms.Clear();
                this.Focus(); // Mono: a page holding the focus cannot be removed
                this.Controls.Remove(m_histogram);
                m_histogram = null;
            }
        }
        #endregion
        #region Properties for XY plots
        public XYPlotTabPage XYPlots
        {
            get
            {
                return (m_xyplot);
            }
            set
            {
                m_xyplot = value;
            }
        }

        /// <summary>
        /// The XY page holds one style at a time, so a style exists only when it equals the page's
        /// current style.
        /// </summary>
        public bool XYPlotExists(XYPlotPanel.XYPlotStyles style)
        {
            bool exists = false;
            if (m_xyplot != null)
            {
                exists = (m_xyplot.Style == style);
            }
            return (exists);
        }

        /// <summary>
        /// Adding a different style to an existing page replaces the current style rather than
        /// adding a second plot.
        /// </summary>
        public void AddXYPlot(XYPlotPanel.XYPlotStyles style)
        {
            if (m_xyplot == null)
            {
                if (m_currentlapdata == null)
                {
                    MainForm.UpdateCurrentLap();
                }
                m_xyplot = new XYPlotTabPage();
                m_xyplot.Parent = this;
                m_xyplot.Tag = ChartTabPageStyles.XYPlot;
                m_xyplot.Style = style;
                m_xyplot.CurrentLapData = m_currentlapdata;
                m_xyplot.ReferenceLapData = m_referencelapdata;
            }
            this.SelectedTab = m_xyplot;
            m_xyplot.Style = style;
            MainForm.GraphsChanged();
        }

        public void RemoveXYPlot(XYPlotPanel.XYPlotStyles style)
        {
            if (m_xyplot != null)
            {
                // A request for a style that is not shown is ignored. Otherwise the style is reset
                // to None and the whole page is removed.
                if (m_xyplot.Style == style)
                {
                    m_xyplot.Style = XYPlotPanel.XYPlotStyles.None;
                    MainForm.GraphsChanged();
                    this.Focus(); // Mono: a page holding the focus cannot be removed
                    this.Controls.Remove(m_xyplot);
                    if (this.SelectedTab != null) this.SelectedTab.Show(); // Mono: the page now selected stays hidden
                    m_xyplot = null;
                }
            }
        }

        public void RemoveAllXYPlots()
        {
            if (m_xyplot != null)
            {
                // Removes the page whatever style it shows, without calling GraphsChanged.
                m_xyplot.Style = XYPlotPanel.XYPlotStyles.None;
                this.Focus(); // Mono: a page holding the focus cannot be removed
                this.Controls.Remove(m_xyplot);
                m_xyplot = null;
            }
        }
        #endregion

        private void ChartTabControl_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            PodiumToolBar podiumToolBar = PodiumToolBar.Instance();
            podiumToolBar.UpdateZoomButtons();
        }

        /// <summary>
        /// Looks up the main form's single instance on each access.
        /// </summary>
        private PodiumPlus MainForm
        {
            get
            {
                return (PodiumPlus.Instance());
            }
        }
    }
}
