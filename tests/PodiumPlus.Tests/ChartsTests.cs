// Charts, reports and channel setup with a lap open (JOBS.md 10-15), through the main form's menus,
// toolbar and context menus: graphs, histograms, X-Y plots, reports and their CSV export, select
// output, setup channels, graph and map colours, filter and autofit.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static SelriNia.Podium.Tests.TestHost;

namespace SelriNia.Podium.Tests
{
	public class ChartsTests : IDisposable
	{
		readonly PodiumPlus form;
		readonly string data = NewDataPath();
		readonly LapData current, reference;

		// Laps 1 (current) and 2 (reference) of a SWIS10 session of 40 samples a lap, user channel 1 of
		// lap 1 with a spike of 250 at sample 20; a map of the circuit (64 m) with a segment from 16 to 32 m.
		public ChartsTests()
		{
			ProgramSettings.DataLogger = ProgramSettings.SystemType.SteeringWheel;
			string file = WriteSession(data + "Circle/s1.pdm", new[] { 6543, 6321, 6400 }, 40);
			byte[] pdm = File.ReadAllBytes(file);
			pdm[(19 + 21) * 16 + 11] = 250;
			File.WriteAllBytes(file, pdm);
			SessionFile session = new SessionFile(file);
			session.Read();
			current = session.GetLapData(0);
			reference = session.GetLapData(1);
			CircuitMapFile map = new CircuitMapFile("Circle");
			map.Map = new CircuitMap(Enumerable.Repeat(20f, 40).ToArray(), Enumerable.Repeat(138, 40).ToArray(), WheelSpeedInput.SampleDistance, 128, 0.1f);
			map.Segments[0] = new MapSegment(16f, 32f);
			map.Write();

			form = new PodiumPlus();
			form.Show();
			LapExplorerTabPage.Instance().RefreshTree();
			form.CurrentLap = new LapSpecification("Circle", file, session.GetLapDetails()[0]);
			form.ReferenceLap = new LapSpecification("Circle", file, session.GetLapDetails()[1]);
			form.Activate();	// as the user's window: a dialog closed gives the focus back to the page that had it
			Application.DoEvents();
		}

		// Puts back the settings the tests change (they stay in the registry and in statics).
		public void Dispose()
		{
			form.Close();
			UserChannel1Input.Filter = false;
			AnalogueSettings.UserChannel1Autofit = false;
			HistogramSettings.SetUserChannel1Defaults();
			DisplaySettings.CurrentLapColour = Color.Blue;
			DisplaySettings.CircuitMapSegmentColour = Color.Purple;
			UserChannel2Input.Name = "User channel 2";
			UserChannel2Input.Zero = 0;
			UserChannel2Input.Scale = 1f;
		}

		static ChartTabControl Charts
		{
			get { return ChartTabControl.Instance(); }
		}

		// Opens each menu on the path as a click on it would, and returns the last item.
		static MenuItem Item(Menu menu, params string[] path)
		{
			foreach (string text in path)
			{
				MethodInfo popup = menu.GetType().GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance);
				if (popup != null) popup.Invoke(menu, new object[] { EventArgs.Empty });
				menu = menu.MenuItems.Cast<MenuItem>().First(item => item.Text == text);
			}
			return (MenuItem)menu;
		}

		// Clicks a menu item while TestHost.Drive answers the forms that open.
		static void Choose(Menu menu, params string[] path)
		{
			Choose(null, menu, path);
		}

		static void Choose(Func<Form, bool> step, Menu menu, params string[] path)
		{
			Drive(delegate { Item(menu, path).PerformClick(); }, step);
		}

		// Handles the messages waiting (paints among them); returns the exception one of them threw.
		static Exception Pump()
		{
			Exception thrown = null;
			System.Threading.ThreadExceptionEventHandler handler = (sender, e) => thrown = e.Exception;
			Application.ThreadException += handler;
			Application.DoEvents();
			Application.ThreadException -= handler;
			return thrown;
		}

		// The drop-down menu of a toolbar button.
		static Menu Toolbar(PodiumToolBar.MainToolBarButtons button)
		{
			return PodiumToolBar.Instance().Buttons.Cast<ToolBarButton>().First(b => b.ImageIndex == (int)button).DropDownMenu;
		}

		[Fact]
		public void GraphsShowFromViewMenuAndToolbarAndCloseFromTheirContextMenu()
		{
			Choose(form.Menu, Text("mnuView"), Text("mnuViewGraphs"), WheelSpeedInput.Name);
			Choose(Toolbar(PodiumToolBar.MainToolBarButtons.Graphs), LateralGInput.Name);
			Assert.True(Charts.GraphExists(GraphPanel.YAxisStyles.WheelSpeed) && Charts.GraphExists(GraphPanel.YAxisStyles.LateralG));
			Assert.True(Item(form.Menu, Text("mnuView"), Text("mnuViewGraphs"), LateralGInput.Name).Checked);

			Choose(form.Menu, Text("mnuView"), Text("mnuViewHistograms"), WheelSpeedInput.Name);
			Charts.SelectedIndex = 0;
			foreach (GraphPanel graph in Charts.Graphs.Graphs.ToArray())
			{
				Choose(graph.ContextMenu, Text("mnuClose"));
			}
			Assert.Empty(Messages);
			Assert.Null(Charts.Graphs);
			Assert.Same(Charts.Histograms, Charts.SelectedTab);
			Assert.True(Charts.Histograms.Visible);
			Choose(((Control)Charts.Histograms.Histograms[0]).ContextMenu, Text("mnuClose"));
			Assert.Equal(0, Charts.TabCount);
		}

		// Presses the left button on the graph where the pointer is over x (seconds or metres).
		static void PressOn(GraphPanel graph, float x)
		{
			float width = graph.Width - graph.LeftMargin - graph.RightMargin;
			Cursor.Position = graph.PointToScreen(new Point(graph.LeftMargin + (int)((x - graph.MinimumX) / (graph.MaximumX - graph.MinimumX) * width), 10));
			Application.DoEvents();
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(graph, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
		}

		[Fact]
		public void GraphOnTimeAxisZoomsAndItsCursorMovesTheCursorValuesAndTheMapCursor()
		{
			Choose(form.Menu, Text("mnuView"), Text("mnuViewGraphs"), WheelSpeedInput.Name);
			GraphPanel graph = (GraphPanel)Charts.Graphs.Graphs[0];
			Choose(graph.ContextMenu, Text("mnuViewGraphsTime"));
			Assert.Equal(GraphTabPage.XAxisStyles.Time, graph.XStyle);
			Assert.Equal(current.LapTime.Maximum.Seconds, graph.MaximumX);

			PressOn(graph, 30f);
			// at 30 s the current lap is at sample 18 (30.32 s), the reference lap at sample 19 (30.83 s)
			ListView values = CursorValuesTabPage.Instance().ListView;
			Assert.Equal(new[] { "Time", "0:30.83", "0:30.32" }, values.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(item => item.Text));
			Assert.Equal(WheelSpeedInput.Name, values.Items[2].Text);
			Assert.Equal(current.WheelSpeed[18].ToString(), values.Items[2].SubItems[2].Text);
			Assert.Equal(20, CircuitMapTabPage.Instance().CircuitMapPanel.CursorPosition);	// the furthest lap: 20 samples

			Choose(form.Menu, Text("mnuView"), Text("mnuViewZoomIn"));
			Assert.Equal(GraphTabPage.ZoomLevels.X2, Charts.Graphs.ZoomLevel);
			Assert.Equal(new[] { 10f, 50f }, new[] { graph.MinimumX, graph.MaximumX });	// the cursor +- a quarter lap, to tens
		}

		[Fact]
		public void AGraphAddedAfterAnEarlierPageClosedIsShown()
		{
			Choose(form.Menu, Text("mnuView"), Text("mnuViewHistograms"), WheelSpeedInput.Name);
			Choose(form.Menu, Text("mnuView"), Text("mnuViewGraphs"), WheelSpeedInput.Name);
			Choose(((Control)Charts.Histograms.Histograms[0]).ContextMenu, Text("mnuClose"));
			Choose(form.Menu, Text("mnuView"), Text("mnuViewHistograms"), EngineSpeedInput.Name);
			Choose(form.Menu, Text("mnuView"), Text("mnuViewGraphs"), EngineSpeedInput.Name);
			Assert.Same(Charts.Graphs, Charts.SelectedTab);
			Assert.Empty(Messages);
		}

		static string[] Row(ListViewItem item)
		{
			return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text).ToArray();
		}

		// Picks a colour in Mono's colour dialog and clicks OK.
		static Func<Form, bool> PickColour(Color colour)
		{
			return delegate(Form dialog)
			{
				if (dialog.GetType().Name != "DialogForm" || dialog.Text != "Color") return false;
				dialog.Controls.Cast<Control>().First(control => control.GetType() == typeof(Panel)).BackColor = colour;
				dialog.Controls.OfType<Button>().First(button => button.Text == "OK").PerformClick();
				return true;
			};
		}

		[Fact]
		public void HistogramPropertiesDialogSetsTheBinsAndFilterFromTheContextMenu()
		{
			Choose(form.Menu, Text("mnuView"), Text("mnuViewHistograms"), UserChannel1Input.Name);
			HistogramPanel panel = (HistogramPanel)Charts.Histograms.Histograms[0];
			Choose(delegate(Form dialog)
			{
				if (!(dialog is EditHistogramPropertiesDialog)) return false;
				((NumericUpDown)Find(dialog, "numBins")).Value = 2;
				((NumericUpDown)Find(dialog, "numMinimum")).Value = 100;
				((NumericUpDown)Find(dialog, "numMaximum")).Value = 200;
				((CheckBox)Find(dialog, "chkOverlay")).Checked = true;
				((CheckBox)Find(dialog, "chkPercent")).Checked = true;
				TestHost.Click(dialog, "btnOK");
				return true;
			}, panel.ContextMenu, Text("mnuProperties"));
			Assert.Empty(Messages);
			HistogramProperties kept = HistogramSettings.Read(HistogramPanel.HistogramStyles.UserChannel1);
			Assert.Equal(new object[] { 2, 100f, 200f, true, true }, new object[] { kept.Bins, kept.Minimum, kept.Maximum, kept.Overlay, kept.Percent });
			// ticks in < 100, 100-149, 150-199, >= 200: all but the spike (1.60 s) in 100-149
			Assert.Equal(new[] { 0, 6223, 0, 160 }, panel.CurrentLapHistogram.Bins.Select(bin => bin.Time.Ticks));
			Assert.Equal(Histogram.HistogramType.DoubleTop, panel.ReferenceLapHistogram.Type);

			Choose(panel.ContextMenu, Text("mnuFilter"));
			panel = (HistogramPanel)Charts.Histograms.Histograms[0];
			Assert.True(UserChannel1Input.Filter);
			Assert.True(Item(panel.ContextMenu, Text("mnuFilter")).Checked);
			Assert.Equal(new[] { 0, 5905, 478, 0 }, panel.CurrentLapHistogram.Bins.Select(bin => bin.Time.Ticks));	// spread over 3 samples
		}

		[Fact]
		public void HistogramPropertiesWithEqualLimitsAreRefused()
		{
			Choose(form.Menu, Text("mnuView"), Text("mnuViewHistograms"), UserChannel1Input.Name);
			bool open = false;
			Choose(delegate(Form dialog)
			{
				if (!(dialog is EditHistogramPropertiesDialog)) return false;
				((NumericUpDown)Find(dialog, "numMinimum")).Value = 100;
				((NumericUpDown)Find(dialog, "numMaximum")).Value = 100;
				TestHost.Click(dialog, "btnOK");
				open = dialog.Visible;
				dialog.Close();
				return true;
			}, ((Control)Charts.Histograms.Histograms[0]).ContextMenu, Text("mnuProperties"));
			Assert.True(open);
			Assert.Equal(new[] { "MessageBoxForm: " + Text("errBadLimits") }, Messages);
			Assert.Equal(HistogramSettings.GetUserChannel1Defaults().Maximum, HistogramSettings.UserChannel1Maximum);
		}

		[Fact]
		public void XYPlotsFromViewMenuContextMenuAndToolbar()
		{
			Choose(form.Menu, Text("mnuView"), Text("mnuViewXYPlots"), WheelSpeedInput.Name + " v " + EngineSpeedInput.Name);
			Assert.Equal(current.EngineSpeed.Values, Charts.XYPlots.XYPlot.Lines.Cast<XYPlotLine>().First().Y);
			Choose(Charts.XYPlots.XYPlot.ContextMenu, Text("mnuStyle"), UserChannel1Input.Name + " v " + UserChannel2Input.Name);
			Assert.Equal(XYPlotPanel.XYPlotStyles.User1User2, Charts.XYPlots.Style);
			Choose(Toolbar(PodiumToolBar.MainToolBarButtons.XYPlots), LateralGInput.Name + " v " + LongitudinalGInput.Name);
			XYPlotPanel plot = Charts.XYPlots.XYPlot;
			Assert.Equal(new[] { LateralGInput.Label, LongitudinalGInput.Label }, new[] { plot.XLabel, plot.YLabel });
			Assert.Equal(new[] { current.LateralG.Values, reference.LateralG.Values }, plot.Lines.Cast<XYPlotLine>().Select(line => line.X));

			Choose(plot.ContextMenu, Text("mnuClose"));
			Assert.Null(Pump());	// the closed plot's last paint
			Assert.Null(Charts.XYPlots);
		}

		[Fact]
		public void SplitReportExportsItsRowsToCsvAndChangesStyleFromItsContextMenu()
		{
			Choose(form.Menu, Text("mnuView"), Text("mnuViewReports"), Text("tabSplitReport"));
			string csv = data + "split.csv";
			Choose(dialog => AnswerFileDialog(dialog, csv), form.Menu, Text("mnuFile"), Text("mnuFileExport"), Text("mnuFileExportReportToExcel"));
			Assert.Equal(new[]
			{
				"Lap,Start to 1,Segment 1,1 to Finish,Lap Time,Gap to Fastest",
				"Fastest rolling lap,0:13.87,0:15.42,0:33.92,1:03.21,0:00.00",
				"Ideal (fastest splits),0:13.87,0:15.42,0:33.92,1:03.21,0:00.00",
				"Run 1 Lap 01,0:14.36,0:15.96,0:35.11,1:05.43,0:02.22",
				"Run 1 Lap 02 *,0:13.87,0:15.42,0:33.92,1:03.21,0:00.00",
				"Run 1 Lap 03,0:14.04,0:15.61,0:34.35,1:04.00,0:00.79",
			}, File.ReadAllLines(csv));

			ReportTabPage split = (ReportTabPage)ReportTabControl.Instance().SelectedTab;
			Choose(split.ListView.ContextMenu, Text("mnuStyle"), Text("tabMinMaxReport"));
			Choose(Toolbar(PodiumToolBar.MainToolBarButtons.Reports), Text("tabSpeedReport"));
			ReportTabControl reports = ReportTabControl.Instance();
			Assert.Equal(new[] { Text("tabMinMaxReport"), Text("tabSpeedReport") }, reports.TabPages.Cast<TabPage>().Select(page => page.Text));

			reports.SelectedIndex = 0;
			Choose(((ReportTabPage)reports.SelectedTab).ListView.ContextMenu, Text("mnuClose"));
			Assert.Equal(Text("tabSpeedReport"), reports.SelectedTab.Text);
			Assert.True(reports.SelectedTab.Visible);
		}

		[Fact]
		public void SplitReportOfASessionOfInLapsShowsNoLaps()
		{
			string file = WriteSession(data + "Circle/out.pdm", new[] { 120000, 120000 }, 40);
			SessionFile session = new SessionFile(file);
			session.Read();
			form.CurrentLap = new LapSpecification("Circle", file, session.GetLapDetails()[0]);
			Choose(form.Menu, Text("mnuView"), Text("mnuViewReports"), Text("tabSplitReport"));
			Assert.Empty(Messages);
			Assert.Equal(2, ((ReportTabPage)ReportTabControl.Instance().SelectedTab).ListView.Items.Count);	// the fastest rolling and ideal laps
		}

		[Fact]
		public void MinMaxReportGivesEachLapsExtremesAndTheirDifference()
		{
			ReportTabControl.Instance().AddReport(ReportTabPage.ReportStyles.MinMax);
			ListView report = ((ReportTabPage)ReportTabControl.Instance().SelectedTab).ListView;
			Assert.Equal(new[] { UserChannel1Input.Name, "101 Units", "101 Units", "0 Units", "250 Units", "140 Units", "110 Units" }, Row(report.Items[2]));
			Assert.Equal(new[] { LateralGInput.Name, "-0.81 G", "-0.81 G", "0.00 G", "0.36 G", "0.36 G", "0.00 G" }, Row(report.Items[6]));

			form.ReferenceLap = null;
			Assert.Equal(new[] { UserChannel1Input.Name, "101 Units", "-", "-", "250 Units", "-", "-" }, Row(report.Items[2]));
		}

		[Fact]
		public void SelectOutputShowsTheChosenChartsWithTheDialogOfTheSystemType()
		{
			Choose(form.Menu, Text("mnuView"), Text("mnuViewGraphs"), WheelSpeedInput.Name);
			Choose(delegate(Form dialog)
			{
				if (!(dialog is SWIS10SelectOutputDialog)) return false;
				((CheckBox)Find(dialog, "chkGraphEngineSpeed")).Checked = true;
				((CheckBox)Find(dialog, "chkHistogramLateralG")).Checked = true;
				((RadioButton)Find(dialog, "rdoXYPlotLatGLongG")).Checked = true;
				((CheckBox)Find(dialog, "chkReportSummary")).Checked = true;
				TestHost.Click(dialog, "btnOK");
				return true;
			}, form.Menu, Text("mnuView"), Text("mnuViewSelectOutput"));
			Assert.True(Charts.GraphExists(GraphPanel.YAxisStyles.EngineSpeed) && Charts.HistogramExists(HistogramPanel.HistogramStyles.LateralG));
			Assert.True(Charts.XYPlotExists(XYPlotPanel.XYPlotStyles.LatGLongG) && ReportTabControl.Instance().ReportExists(ReportTabPage.ReportStyles.Summary));
			Assert.Equal(4, Charts.TabCount + ReportTabControl.Instance().TabCount);

			ProgramSettings.DataLogger = ProgramSettings.SystemType.LapTimer;
			Choose(delegate(Form dialog)
			{
				if (!(dialog is RCA40SelectOutputDialog)) return false;
				Assert.True(((CheckBox)Find(dialog, "chkGraphEngineSpeed")).Checked);
				TestHost.Click(dialog, "btnClearAll");
				((CheckBox)Find(dialog, "chkGraphWheelSpeed")).Checked = true;
				TestHost.Click(dialog, "btnOK");
				return true;
			}, form.Menu, Text("mnuView"), Text("mnuViewSelectOutput"));
			Assert.Empty(Messages);
			Assert.Equal(1, Charts.TabCount + ReportTabControl.Instance().TabCount);
			Assert.True(Charts.GraphExists(GraphPanel.YAxisStyles.WheelSpeed));
		}

		[Fact]
		public void SetupChannelsRedrawsTheGraphAndXYPlotWithTheNewCalibration()
		{
			Choose(form.Menu, Text("mnuView"), Text("mnuViewGraphs"), UserChannel2Input.Name);
			Choose(delegate(Form dialog)
			{
				if (!(dialog is SetupChannelsDialog)) return false;
				Find(dialog, "txtUserChannel2Name").Text = "Boost";
				((NumericUpDown)Find(dialog, "numUserChannel2Zero")).Value = 134;
				((NumericUpDown)Find(dialog, "numUserChannel2Gain")).Value = 0.5m;
				TestHost.Click(dialog, "btnApply");
				return true;
			}, form.Menu, Text("mnuSetup"), Text("mnuSetupChannels"));
			GraphPanel boost = (GraphPanel)Charts.Graphs.Graphs[0];
			Assert.Equal(new[] { -16.5f, 3f }, new[] { ((GraphLine)boost.Lines[0]).Y[0], ((GraphLine)boost.Lines[0]).Y[39] });
			Assert.Equal(new[] { -20f, 5f }, new[] { boost.MinimumY, boost.MaximumY });	// whole ticks of 5 below and above
			Assert.True(Item(form.Menu, Text("mnuView"), Text("mnuViewGraphs"), "Boost").Checked);

			Choose(form.Menu, Text("mnuView"), Text("mnuViewXYPlots"), UserChannel1Input.Name + " v Boost");
			Assert.Equal(-20f, Charts.XYPlots.XYPlot.MinimumX);
		}

		[Fact]
		public void GraphAndMapColoursFromTheSetupMenuRedrawTheGraph()
		{
			Choose(form.Menu, Text("mnuView"), Text("mnuViewGraphs"), WheelSpeedInput.Name);
			Choose(PickColour(Color.Orange), form.Menu, Text("mnuSetup"), Text("mnuSetupGraphColours"), Text("mnuSetupGraphColoursCurrent"));
			Assert.Equal(Color.Orange.ToArgb(), ((GraphLine)((GraphPanel)Charts.Graphs.Graphs[0]).Lines[0]).Pen.Color.ToArgb());

			Choose(PickColour(Color.Green), form.Menu, Text("mnuSetup"), Text("mnuSetupMapColours"), Text("mnuSetupMapColoursSegment"));
			Assert.Equal(Color.Green.ToArgb(), DisplaySettings.CircuitMapSegmentColour.ToArgb());
			XAxisPanel axis = Charts.Graphs.XAxis;
			using (Bitmap drawn = new Bitmap(axis.Width, axis.Height))
			{
				axis.DrawToBitmap(drawn, new Rectangle(0, 0, axis.Width, axis.Height));
				int x = axis.LeftMargin + (int)((24 - axis.Minimum) / (axis.Maximum - axis.Minimum) * (axis.Width - axis.LeftMargin - axis.RightMargin));
				Assert.Equal(Color.Green.ToArgb(), drawn.GetPixel(x, axis.TopMargin + 2).ToArgb());	// the segment 16-32 m
			}
		}

		[Fact]
		public void FilterAndAutofitFromTheGraphContextMenuRedrawTheGraph()
		{
			Choose(form.Menu, Text("mnuView"), Text("mnuViewGraphs"), UserChannel1Input.Name);
			GraphPanel user1 = (GraphPanel)Charts.Graphs.Graphs[0];
			Assert.Equal(new[] { 0f, 300f }, new[] { user1.MinimumY, user1.MaximumY });
			Choose(user1.ContextMenu, Text("mnuFilter"));
			Assert.Equal(164f, ((GraphLine)user1.Lines[0]).Y[20]);	// the spike averaged with its neighbours
			Assert.Equal(new[] { 0f, 200f }, new[] { user1.MinimumY, user1.MaximumY });
			Choose(user1.ContextMenu, Text("mnuAutofit"));
			Assert.Equal(new[] { 100f, 180f }, new[] { user1.MinimumY, user1.MaximumY });
		}
	}
}
