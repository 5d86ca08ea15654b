/*
 * Saves the screen layout to an XML file in the program's data folder and restores it on start-up.
 * The static constructor loads the file once into a shared XmlDocument. Read walks that document's
 * root children into static fields, then pushes them into the main window, the chart and report
 * tab controls, the toolbar and the circuit map, in a fixed order. Write overwrites the file with
 * an empty root, reloads it into the same document, appends one element per setting and saves it
 * again. The two sides match on the element-name constants, on enum names and on localized tab
 * captions.
 */
using System;
using System.IO;
using System.Collections;
using System.Resources;
using System.Xml;
using System.Windows.Forms;

namespace SelriNia.Podium
{
	/// <summary>
	/// Handles saving and loading the screen layout as an XML disk file.
	/// </summary>
	public class ScreenLayoutFile
	{
		/// <summary>
		/// The file name is joined to ProgramSettings.DataPath with a backslash by FullName.
		/// </summary>
		private const string SCREEN_LAYOUT_FILENAME = "layout.xml";
		
		// XML element names:
		private const string ELEMENT_ROOT = "layout";
		/// <summary>
		/// The current and reference lap elements each hold circuit, session, lap and index
		/// children, written by BuildLapNode and read by UnpackLapNode.
		/// </summary>
		private const string ELEMENT_CURRENT_LAP = "currentlap";
		private const string ELEMENT_REFERENCE_LAP = "referencelap";
		private const string ELEMENT_LAP_CIRCUIT = "circuit";
		private const string ELEMENT_LAP_SESSION = "session";
		private const string ELEMENT_LAP_LAP = "lap";
		private const string ELEMENT_LAP_INDEX = "index";
		private const string ELEMENT_CURSOR = "cursor";
		private const string ELEMENT_ZOOM_LEVEL = "zoomlevel";
		private const string ELEMENT_X_AXIS_STYLE = "xaxisstyle";
		private const string ELEMENT_SHOW_SEGMENTS = "showsegments";
		private const string ELEMENT_CHART_TAB = "charttab";
		private const string ELEMENT_REPORT_TAB = "reporttab";
		private const string ELEMENT_DATA_TAB = "datatab";
		private const string ELEMENT_MAP_TAB = "maptab";
		private const string ELEMENT_GRAPHS = "graphs";
		private const string ELEMENT_GRAPH = "graph";
		private const string ELEMENT_HISTOGRAMS = "histograms";
		private const string ELEMENT_HISTOGRAM = "histogram";
		private const string ELEMENT_XY_PLOTS = "xyplots";
		private const string ELEMENT_XY_PLOT = "xyplot";
		private const string ELEMENT_REPORTS = "reports";
		private const string ELEMENT_REPORT = "report";
		
		// XML attribute names:
		private const string ATTR_STYLE = "style";

		/// <summary>
		/// Shared by both directions: Read only parses it, and Write replaces its contents with the
		/// freshly written file before appending to it.
		/// </summary>
		private static XmlDocument m_document = null;
		/// <summary>
		/// These static fields keep the last values read or their initial defaults, because Read
		/// never resets them. Each panel list is cleared only when its own container element is
		/// met.
		/// </summary>
		private static LapSpecification m_currentlap = null;
		private static LapSpecification m_referencelap = null;
		private static float m_cursor = 0.0F;
		private static GraphTabPage.ZoomLevels m_zoomlevel = GraphTabPage.ZoomLevels.Normal;
		private static GraphTabPage.XAxisStyles m_xaxisstyle = GraphTabPage.XAxisStyles.Distance;
		private static bool m_showsegments = false;
		private static string m_charttab = String.Empty;
		private static string m_reporttab = String.Empty;
		private static string m_datatab = String.Empty;
		private static string m_maptab = String.Empty;
		private static ArrayList m_graphs = null;
		private static ArrayList m_histograms = null;
		private static ArrayList m_xyplots = null;
		private static ArrayList m_reports = null;
		private static ResourceManager ResMgr;
	
		/// <summary>
		/// If the file exists but is not well-formed XML, the document falls back to an empty root
		/// element, so Read finds no children. If the file is absent, the document stays empty and
		/// Read does nothing, because Exists is false.
		/// </summary>
		static ScreenLayoutFile()
		{
			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);
			m_graphs = new ArrayList();
			m_histograms = new ArrayList();
			m_xyplots = new ArrayList();
			m_reports = new ArrayList();
			m_document = new XmlDocument();
			if (Exists == true)
			{
				try
				{
					m_document.Load(FullName);
				}
				catch (XmlException)
				{
					m_document.LoadXml("<" + ELEMENT_ROOT + "/>");
				}
			}			
		}

		private static bool Exists
		{
			get
			{
				return File.Exists(FullName);
			}			
		}
		
		private static string FullName
		{
			get
			{
				return ProgramSettings.DataPath + @"\" + SCREEN_LAYOUT_FILENAME;
			}
		}
		
		/// <summary>
		/// Load the screen layout file.
		/// </summary>
		public static void Read()
		{
			// Read does not reopen the file. It parses whatever m_document holds from the static
			// constructor or the latest Write.
			if (Exists == true)
			{
				LoadingScreenLayoutDialog loadingscreenlayoutdialog = 
														new LoadingScreenLayoutDialog();
				loadingscreenlayoutdialog.Show();

				XmlNode root = m_document.DocumentElement;
								
				// Element names that no case handles are ignored. A repeated element overwrites
				// the value taken from the earlier one.
				foreach (XmlNode node in root.ChildNodes)
				{
					string elementname = node.Name;
					switch (elementname)
					{
						case ELEMENT_CURRENT_LAP:
						{
							m_currentlap = UnpackLapNode(node);
							break;
						}
						case ELEMENT_REFERENCE_LAP:
						{
							m_referencelap = UnpackLapNode(node);
							break;
						}
						case ELEMENT_CURSOR:
						{
							// float.Parse and the ToString call in Write both use the current
							// culture, so the cursor value round-trips only under the same culture
							// settings.
							m_cursor = float.Parse(node.InnerText);
							break;
						}
						case ELEMENT_ZOOM_LEVEL:
						{
							m_zoomlevel = (GraphTabPage.ZoomLevels)
											Enum.Parse(typeof(GraphTabPage.ZoomLevels), 
																node.InnerText);
							break;
						}
						case ELEMENT_X_AXIS_STYLE:
						{
							m_xaxisstyle = (GraphTabPage.XAxisStyles)
											Enum.Parse(typeof(GraphTabPage.XAxisStyles), 
																node.InnerText);
							break;

						}
						case ELEMENT_SHOW_SEGMENTS:
						{
							m_showsegments = Boolean.Parse(node.InnerText);
							break;
						}
						case ELEMENT_CHART_TAB:
						{
							m_charttab = node.InnerText;
							break;
						}
						case ELEMENT_REPORT_TAB:
						{
							m_reporttab = node.InnerText;
							break;
						}						
						case ELEMENT_DATA_TAB:
						{
							m_datatab = node.InnerText;
							break;
						}
						case ELEMENT_MAP_TAB:
						{
							m_maptab = node.InnerText;
							break;
						}
						case ELEMENT_GRAPHS:
						{
							BuildGraphsList(node);
							break;
						}
						case ELEMENT_HISTOGRAMS:
						{
							BuildHistogramsList(node);
							break;
						}
						case ELEMENT_XY_PLOTS:
						{
							BuildXYPlotsList(node);
							break;
						}
						case ELEMENT_REPORTS:
						{
							BuildReportsList(node);
							break;
						}
						default:
						{
							break;
						}
					}
				}

				// Layout is suspended while laps, panels and tabs are added, and resumed only
				// after all of them are in place.
				PodiumPlus.Instance().Cursor = Cursors.WaitCursor;
				PodiumPlus.Instance().SuspendLayout();

				// A saved lap is restored only if LapSpecification.Exists reports its data is
				// still there. Otherwise the lap is logged to the error log and the current lap is
				// cleared.
				if (m_currentlap != null)
				{
					if (m_currentlap.Exists == true)
					{
						PodiumPlus.Instance().CurrentLap = m_currentlap;
						PodiumPlus.Instance().ActiveLap = m_currentlap;
					}
					else
					{
						ErrorLogFile.Add("Current lap: " + m_currentlap + 
														" not available.");
						PodiumPlus.Instance().CurrentLap = null;
					}
				}
				else
				{
					// With no current-lap element, m_currentlap is still null here, so this clears
					// the current lap.
					PodiumPlus.Instance().CurrentLap = m_currentlap;
				}
				
				// The reference lap is applied only alongside a current lap. Without one it is
				// always cleared, even if the file names a reference lap.
				if ((PodiumPlus.Instance().CurrentLap != null) && 
														(m_referencelap != null))
				{
					if (m_referencelap.Exists == true)
					{
						PodiumPlus.Instance().ReferenceLap = m_referencelap;
					}
					else
					{
						ErrorLogFile.Add("Reference lap: "  + m_referencelap +
													" not available.");
						PodiumPlus.Instance().ReferenceLap = null;
					}
				}
				else
				{
					PodiumPlus.Instance().ReferenceLap = null;
				}
				
				// Panels, tab selection and explorer state are restored only when a current lap
				// was set. Panels are added in the order their elements appear in the file.
				if (PodiumPlus.Instance().CurrentLap != null)
				{
					foreach (GraphPanel.YAxisStyles style in m_graphs)
					{
						ChartTabControl.Instance().AddGraph(style);
					}
					
					foreach (HistogramPanel.HistogramStyles style in m_histograms)
					{
						ChartTabControl.Instance().AddHistogram(style);
					}
					
					foreach (XYPlotPanel.XYPlotStyles style in m_xyplots)
					{
						ChartTabControl.Instance().AddXYPlot(style);
					}
					
					foreach (ReportTabPage.ReportStyles style in m_reports)
					{
						ReportTabControl.Instance().AddReport(style);
					}
					
					PodiumToolBar.Instance().ActiveLap = m_currentlap;
					
					if (ChartTabControl.Instance().Graphs != null)
					{				
						ChartTabControl.Instance().Graphs.XAxisStyle = m_xaxisstyle;
					}
					
					ChartTabControl.Instance().ShowSegments = m_showsegments;
					
					CircuitMapTabPage.Instance().ShowSegments = m_showsegments;
					
					CircuitMapTabPage.Instance().MoveCursor(
										ChartTabControl.Instance().Graphs, m_cursor);
					
					// The saved caption must start with a tab's caption. The first tab that is
					// such a prefix is selected, so a saved "Distance plot 2" would pick a tab
					// titled "Distance plot". The search is skipped when there is only one tab.
					if (m_charttab != String.Empty)
					{
						if (ChartTabControl.Instance().TabCount > 1)
						{
							for (int index = 0; 
									index < ChartTabControl.Instance().TabCount; 
															++index)
							{
								if (m_charttab.StartsWith(
								ChartTabControl.Instance().TabPages[index].Text) == true)
								{
									ChartTabControl.Instance().SelectedIndex = index;
									break;
								}
							}
						}
					}					

					if (m_reporttab != String.Empty)
					{
						if (ReportTabControl.Instance().TabCount > 1)
						{
							for (int index = 0; 
									index < ReportTabControl.Instance().TabCount; 
																		++index)
							{
								// Report tabs need an exact caption match, unlike the prefix test
								// used for chart tabs.
								if (ReportTabControl.Instance().TabPages[
																index].Text == 
																m_reporttab)
								{
									ReportTabControl.Instance().SelectedIndex = 
																		index;
									break;
								}
							}
						}
					}
					
					if (m_currentlap != null)
					{
						LapExplorerTabPage.Instance().SelectNode(m_currentlap.Circuit,
									m_currentlap.Session, m_currentlap.Lap);
						LapExplorerTabPage.Instance().ExpandNode(m_currentlap.Circuit, 
															m_currentlap.Session);
					}

					if (m_datatab != String.Empty)
					{
						// The saved value is a localized resource string. Any non-empty value that
						// differs from the current tabLapExplorer string, including one saved
						// under another UI language, shows the cursor values tab.
						if (m_datatab == ResMgr.GetString("tabLapExplorer"))
						{
							PodiumPlus.Instance().ShowLapExplorerTab();
						}
						else
						{
							PodiumPlus.Instance().ShowCursorValuesTab();
						}
					}
					
					if (m_maptab != String.Empty)
					{
						// Write stores either tabCircuitMap or tabNotes. Only tabNotes is tested
						// here, and every other non-empty value shows the circuit map.
						if (m_maptab == ResMgr.GetString("tabNotes"))
						{
							PodiumPlus.Instance().ShowNotesTab();
						}
						else
						{
							PodiumPlus.Instance().ShowCircuitMapTab();
						}
					}					
		
				}

				// Cursor position and zoom are applied after layout resumes and the dialog closes.
				// They are applied whenever a graph container exists, even without a current lap,
				// using the last-read or default values.
				PodiumPlus.Instance().ResumeLayout();
				loadingscreenlayoutdialog.Close();
				
				if (ChartTabControl.Instance().Graphs != null)
				{
					ChartTabControl.Instance().Graphs.CursorPosition = m_cursor;
					ChartTabControl.Instance().Graphs.UpdateCursorPosition();
					ChartTabControl.Instance().Graphs.UpdateCursorValues();
					ChartTabControl.Instance().Graphs.ZoomLevel = m_zoomlevel;
					PodiumToolBar.Instance().UpdateZoomButtons();
				}

				PodiumPlus.Instance().Cursor = Cursors.Arrow;
			}
		}
		
		/// <summary>
		/// Save the current screen layout.
		/// </summary>
		public static void Write()			
		{
			// Write screen layout file:
			XmlTextWriter xmltextwriter = new XmlTextWriter(FullName, null);
			// The file is first overwritten with just a comment and an empty root. When there is
			// no current lap the method stops after this, leaving a layout that Read restores
			// nothing from.
			xmltextwriter.Formatting = Formatting.Indented;
			xmltextwriter.WriteStartDocument();
			xmltextwriter.WriteComment("Screen layout for Podium");
			xmltextwriter.WriteStartElement(ELEMENT_ROOT);
			xmltextwriter.WriteEndElement();
			xmltextwriter.WriteEndDocument();
			xmltextwriter.Flush();
			xmltextwriter.Close();
			
			if (PodiumPlus.Instance().CurrentLap != null)			
			{					
				// Open the file and load it into the XML document:
				m_document.Load(FullName);
					
				// Get the root node of the XML document:
				XmlNode root = m_document.DocumentElement;
				
				// Create an element for the current lap:
				XmlElement currentlap = m_document.CreateElement(ELEMENT_CURRENT_LAP);
				// BuildLapNode fills the given element with the lap's child elements and returns
				// that same element, so it can be appended directly.
				root.AppendChild(BuildLapNode(PodiumPlus.Instance().CurrentLap,
														currentlap));
				
				// Create an element for the reference lap:
				XmlElement referencelap;
				if (PodiumPlus.Instance().ReferenceLap != null)
				{
					referencelap = m_document.CreateElement(ELEMENT_REFERENCE_LAP);
					root.AppendChild(BuildLapNode(PodiumPlus.Instance().ReferenceLap,
																referencelap));
				}
							
				// Create an element for the cursor position:
				XmlElement cursor = m_document.CreateElement(ELEMENT_CURSOR);
				// This and the following settings read ChartTabControl's Graphs container
				// directly, with no null test on it.
				cursor.InnerText = ChartTabControl.Instance().Graphs.CursorPosition.
																		ToString();
				root.AppendChild(cursor);
				
				// Create an element for the zoom level:
				XmlElement zoomlevel = m_document.CreateElement(ELEMENT_ZOOM_LEVEL);
				zoomlevel.InnerText = Enum.GetName(typeof(
											GraphTabPage.ZoomLevels), 
											ChartTabControl.Instance().Graphs.ZoomLevel);
				root.AppendChild(zoomlevel);
				
				// Create an element for the X axis style:
				XmlElement xaxisstyle = m_document.CreateElement(ELEMENT_X_AXIS_STYLE);
				xaxisstyle.InnerText = Enum.GetName(typeof(
											GraphTabPage.XAxisStyles), 
											ChartTabControl.Instance().Graphs.XAxisStyle);
				root.AppendChild(xaxisstyle);
				
				// Create an element for whether segments are shown or not:
				XmlElement segments = m_document.CreateElement(ELEMENT_SHOW_SEGMENTS);
				segments.InnerText = ChartTabControl.Instance().Graphs.ShowSegments.
																		ToString();
				root.AppendChild(segments);
				
				XmlElement charttab;
				// The selected tab's caption is saved only when the control has tabs, so Read
				// finds no chart or report tab element otherwise.
				if (ChartTabControl.Instance().TabCount > 0)
				{
					charttab = m_document.CreateElement(ELEMENT_CHART_TAB);
					charttab.InnerText = ChartTabControl.Instance().SelectedTab.Text;
					root.AppendChild(charttab);
				}
			
				XmlElement reporttab;
				if (ReportTabControl.Instance().TabCount > 0)
				{
					reporttab = m_document.CreateElement(ELEMENT_REPORT_TAB);
					reporttab.InnerText = ReportTabControl.Instance().SelectedTab.Text;
					root.AppendChild(reporttab);
				}
			
				XmlElement datatab = m_document.CreateElement(ELEMENT_DATA_TAB);
				
				// CanFocus decides which of the two data tabs is recorded as showing. The resource
				// strings saved here are the values Read compares against.
				if (LapExplorerTabPage.Instance().CanFocus == true)
				{
					datatab.InnerText =  ResMgr.GetString("tabLapExplorer");
				}
				else
				{
					datatab.InnerText =  ResMgr.GetString("tabCursorValues");
				}
				
				root.AppendChild(datatab);
				
				XmlElement maptab = m_document.CreateElement(ELEMENT_MAP_TAB);
				
				if (CircuitMapTabPage.Instance().CanFocus == true)
				{
					maptab.InnerText = ResMgr.GetString("tabCircuitMap");
				}
				else
				{
					maptab.InnerText = ResMgr.GetString("tabNotes");
				}
				
				root.AppendChild(maptab);
				
				// Each matching tab appends a complete container for its panel kind. Two plot tabs
				// therefore write two graphs elements with the same content, and since
				// BuildGraphsList clears its list each time, the last one read is what counts.
				foreach (TabPage tabpage in ChartTabControl.Instance().TabPages)
				{
					if ((tabpage.Text.StartsWith(ResMgr.GetString("tabDistancePlot")) == true) ||
							(tabpage.Text.StartsWith(ResMgr.GetString("tabTimePlot")) == true))
					{
						BuildGraphsNode(root);
					}
					else if (tabpage.Text.StartsWith(ResMgr.GetString("tabHistogram")) == true)
					{
						BuildHistogramsNode(root);
					}
					else if (tabpage.Text.StartsWith(ResMgr.GetString("tabXYPlot")) == true)
					{
						BuildXYPlotsNode(root);
					}
				}

				// The reports element is written only when report tabs exist, so Read leaves the
				// reports list as it was otherwise.
				if (ReportTabControl.Instance().TabCount > 0)
				{
					BuildReportsNode(root);
				}
				
				// Save the XML document back to the file:
				m_document.Save(FullName);
			}
		}

		/// <summary>
		/// Rebuilds a LapSpecification from the four child elements. Any missing child leaves an
		/// empty string, or 0 for the index, and unknown children are ignored.
		/// </summary>
		private static LapSpecification UnpackLapNode(XmlNode lapnode)
		{
			string circuit = String.Empty;
			string session = String.Empty;
			string lap = String.Empty;
			int index = 0;
			
			foreach (XmlNode node in lapnode.ChildNodes)
			{
				string elementname = node.Name;
				switch (elementname)
				{
					case ELEMENT_LAP_CIRCUIT:
					{
						circuit = node.InnerText;
						break;
					}
						
					case ELEMENT_LAP_SESSION:
					{
						session = node.InnerText;
						break;
					}
						
					case ELEMENT_LAP_LAP:
					{
						lap = node.InnerText;
						break;
					}
						
					case ELEMENT_LAP_INDEX:
					{
						index = int.Parse(node.InnerText);
						break;
					}
						
					default:
					{
						break;
					}					

				}
			}
			
			// The lap text is the "lap time" string that BuildLapNode wrote. LapInfo.Parse
			// receives it together with the file index read above.
			LapInfo li = LapInfo.Parse(lap, index);
			return new LapSpecification(circuit, session, li);			
		}
		
		/// <summary>
		/// Each child's style attribute is parsed as a GraphPanel.YAxisStyles name. A child that
		/// has no attributes or no style attribute, or whose name is not a member of the enum,
		/// throws and is skipped by the empty catch, so the rest still load.
		/// </summary>
		private static void BuildGraphsList(XmlNode graphnode)
		{			
			m_graphs.Clear();
			foreach (XmlNode node in graphnode.ChildNodes)
			{
				try
				{
					string attribute = node.Attributes.GetNamedItem(ATTR_STYLE).Value;
					m_graphs.Add((GraphPanel.YAxisStyles)Enum.Parse(
							typeof(GraphPanel.YAxisStyles), attribute));
				}
				catch
				{}
			}
		}
		
		/// <summary>
		/// Uses the same clear, parse and skip steps as BuildGraphsList, with
		/// HistogramPanel.HistogramStyles names.
		/// </summary>
		private static void BuildHistogramsList(XmlNode histogramnode)
		{
			m_histograms.Clear();
			foreach (XmlNode node in histogramnode.ChildNodes)
			{
				try
				{
					string attribute = node.Attributes.GetNamedItem(ATTR_STYLE).Value;
					m_histograms.Add((HistogramPanel.HistogramStyles)Enum.Parse(
							typeof(HistogramPanel.HistogramStyles), attribute));
				}
				catch
				{}
			}
		}
		
		/// <summary>
		/// Uses the same clear, parse and skip steps as BuildGraphsList, with
		/// XYPlotPanel.XYPlotStyles names.
		/// </summary>
		private static void BuildXYPlotsList(XmlNode xyplotnode)
		{
			m_xyplots.Clear();
			foreach (XmlNode node in xyplotnode.ChildNodes)
			{
				try
				{
					string attribute = node.Attributes.GetNamedItem(ATTR_STYLE).Value;
					m_xyplots.Add((XYPlotPanel.XYPlotStyles)Enum.Parse(
							typeof(XYPlotPanel.XYPlotStyles), attribute));
				}
				catch
				{}
			}
		}
		
		/// <summary>
		/// Uses the same clear, parse and skip steps as BuildGraphsList, with
		/// ReportTabPage.ReportStyles names.
		/// </summary>
		private static void BuildReportsList(XmlNode reportnode)
		{
			m_reports.Clear();
			foreach (XmlNode node in reportnode.ChildNodes)
			{
				try
				{
					string attribute = node.Attributes.GetNamedItem(ATTR_STYLE).Value;
					m_reports.Add((ReportTabPage.ReportStyles)Enum.Parse(
							typeof(ReportTabPage.ReportStyles), attribute));
				}
				catch
				{}
			}
		}
		
		/// <summary>
		/// Appends circuit, session, lap and index elements to the supplied node. The element must
		/// belong to m_document, because the children are created from it.
		/// </summary>
		private static XmlNode BuildLapNode(LapSpecification lap, XmlNode node)
		{			
			XmlElement circuit = m_document.CreateElement(ELEMENT_LAP_CIRCUIT);
			circuit.InnerText = lap.Circuit;
			node.AppendChild(circuit);

			XmlElement session = m_document.CreateElement(ELEMENT_LAP_SESSION);
			session.InnerText = lap.Session;
			node.AppendChild(session);
			
			XmlElement laptime = m_document.CreateElement(ELEMENT_LAP_LAP);
			// The lap's own text and its time are joined with a single space. UnpackLapNode hands
			// this whole string back to LapInfo.Parse.
			laptime.InnerText = lap.Lap.ToString() + " " + lap.Lap.Time.ToString();
			node.AppendChild(laptime);
			
			XmlElement index = m_document.CreateElement(ELEMENT_LAP_INDEX);
			index.InnerText = lap.Lap.FileIndex.ToString();
			node.AppendChild(index);
			
			return node;
		}
		
		/// <summary>
		/// Writes one graph element for every panel in the graph container, storing its Y-axis
		/// style by enum name. Read turns each one back into an AddGraph call.
		/// </summary>
		private static void BuildGraphsNode(XmlNode root)
		{
			XmlElement graphs = m_document.CreateElement(ELEMENT_GRAPHS);
			root.AppendChild(graphs);
			
			foreach (GraphPanel panel in ChartTabControl.Instance().Graphs.Graphs)
			{
				XmlElement graph = m_document.CreateElement(ELEMENT_GRAPH);
				XmlAttribute style = m_document.CreateAttribute(ATTR_STYLE);
				style.Value = Enum.GetName(typeof(GraphPanel.YAxisStyles), panel.YStyle);
				graph.Attributes.SetNamedItem(style);
				graphs.AppendChild(graph);			
			}
		}
		
		private static void BuildHistogramsNode(XmlNode root)
		{
			XmlElement histograms = m_document.CreateElement(ELEMENT_HISTOGRAMS);
			root.AppendChild(histograms);
			
			foreach (HistogramPanel panel in 
										ChartTabControl.Instance().Histograms.
														Histograms)
			{
				XmlElement histogram = m_document.CreateElement(ELEMENT_HISTOGRAM);
				XmlAttribute style = m_document.CreateAttribute(ATTR_STYLE);
				style.Value = Enum.GetName(typeof(HistogramPanel.HistogramStyles), panel.Style);
				histogram.Attributes.SetNamedItem(style);
				histograms.AppendChild(histogram);					
			}
		}
		
		private static void BuildXYPlotsNode(XmlNode root)
		{
			XmlElement xyplots = m_document.CreateElement(ELEMENT_XY_PLOTS);
			root.AppendChild(xyplots);
			
			// Only the container's single XY plot panel is written, so the saved xyplots element
			// holds one xyplot child.
			XYPlotPanel xyplot = ChartTabControl.Instance().XYPlots.XYPlot;
			XmlElement xyplotelement = m_document.CreateElement(ELEMENT_XY_PLOT);
			XmlAttribute style = m_document.CreateAttribute(ATTR_STYLE);
			style.Value = Enum.GetName(typeof(XYPlotPanel.XYPlotStyles), xyplot.Style);
			xyplotelement.Attributes.SetNamedItem(style);
			xyplots.AppendChild(xyplotelement);					
		}
		
		private static void BuildReportsNode(XmlNode root)
		{
			XmlElement reports = m_document.CreateElement(ELEMENT_REPORTS);
			root.AppendChild(reports);
			
			// Every tab page of the report control is read as a ReportTabPage, and its Style is
			// stored by enum name.
			foreach (ReportTabPage report in ReportTabControl.Instance().
																TabPages)
			{
				XmlElement reportelement = m_document.CreateElement(ELEMENT_REPORT);
				XmlAttribute style = m_document.CreateAttribute(ATTR_STYLE);
				style.Value = Enum.GetName(typeof(ReportTabPage.ReportStyles), 
																report.Style);
				reportelement.Attributes.SetNamedItem(style);
				reports.AppendChild(reportelement);					
			}
		}
	}
}
