// Printing: the pages PrintManager prints for an open lap, drawn into a print preview.
// Mono's PrintDocument needs an installed (CUPS) printer even to preview.
using System;
using System.Drawing.Printing;
using System.Reflection;
using Xunit;

namespace SelriNia.Podium.Tests
{
	public class PrintingTests : IDisposable
	{
		PodiumPlus form;

		// A lap of the "Circle" circuit open with a wheel speed graph and a min/max report, its map with one segment.
		public PrintingTests()
		{
			string data = TestHost.NewDataPath();
			ProgramSettings.DataLogger = ProgramSettings.SystemType.LapTimer;
			string file = TestHost.WriteSession(data + "Circle/s1.pdm", new[] { 6543, 6321 }, 40);
			SessionFile session = new SessionFile(file);
			session.Read();

			float[] speeds = new float[40];
			int[] g = new int[40];
			// The speed and g are constant, so the map's one segment covers a flat lap.
			for (int i = 0; i < 40; i++) { speeds[i] = 20f; g[i] = 138; }
			CircuitMapFile map = new CircuitMapFile("Circle");
			map.Map = new CircuitMap(speeds, g, 5f, 128, 0.1f);
			map.Segments[0] = new MapSegment(20f, 80f);
			map.Write();

			form = new PodiumPlus();
			form.Show();
			LapExplorerTabPage.Instance().RefreshTree();
			form.CurrentLap = new LapSpecification("Circle", file, session.GetLapDetails()[0]);
			ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.WheelSpeed);
			ReportTabControl.Instance().AddReport(ReportTabPage.ReportStyles.MinMax);
		}

		public void Dispose()
		{
			// Each test builds its own form, so the next test cannot inherit this one's graphs or
			// reports.
			form.Close();
		}

		// Sets up PrintManager as File > Print does, prints into a preview and counts the pages.
		static int PrintedPages(PrintManager.OutputStyle style)
		{
			PrintManager printer = PrintManager.Instance();
			printer.Graphs = ChartTabControl.Instance().Graphs;
			printer.Histograms = ChartTabControl.Instance().Histograms;
			printer.XYPlots = ChartTabControl.Instance().XYPlots;
			printer.Reports = ReportTabControl.Instance();
			printer.CursorValues = CursorValuesTabPage.Instance();
			printer.CircuitMap = CircuitMapTabPage.Instance();
			printer.Style = style;

			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
			// The document is a private field, reached by reflection. Renaming m_document or
			// PrepareDocument breaks this helper.
			PrintDocument document = (PrintDocument)typeof(PrintManager).GetField("m_document", flags).GetValue(printer);
			PreviewPrintController preview = new PreviewPrintController();
			// The preview controller collects the pages, and the test counts them.
			document.PrintController = preview;
			typeof(PrintManager).GetMethod("PrepareDocument", flags).Invoke(printer, null);
			document.Print();
			return preview.GetPreviewPageInfo().Length;
		}

		[Fact]
		public void FilePrintGivesTheGraphPageThenAPagePerReport()
		{
			// There is one page for the wheel speed graph and one for the min/max report.
			Assert.Equal(2, PrintedPages(PrintManager.OutputStyle.ChartsAndReports));

			ReportTabControl.Instance().AddReport(ReportTabPage.ReportStyles.Summary);
			// The added summary report adds one page.
			Assert.Equal(3, PrintedPages(PrintManager.OutputStyle.ChartsAndReports));
		}

		[Theory]
		[InlineData(PrintManager.OutputStyle.GraphsOnly)]
		[InlineData(PrintManager.OutputStyle.SingleReport)]
		[InlineData(PrintManager.OutputStyle.CircuitMapOnly)]
		public void ContextMenuPrintGivesOnePage(PrintManager.OutputStyle style)
		{
			// There are two reports here, so a single page shows the style keeps to one item.
			ReportTabControl.Instance().AddReport(ReportTabPage.ReportStyles.Summary);
			Assert.Equal(1, PrintedPages(style));
		}
	}
}
