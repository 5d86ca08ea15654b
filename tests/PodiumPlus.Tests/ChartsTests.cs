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

		// Laps 1 (current) and 2 (reference) of a SWIS10 session of 40 samples a lap, and a map of the circuit.
		public ChartsTests()
		{
			ProgramSettings.DataLogger = ProgramSettings.SystemType.SteeringWheel;
			string file = WriteSession(data + "Circle/s1.pdm", new[] { 6543, 6321, 6400 }, 40);
			SessionFile session = new SessionFile(file);
			session.Read();
			current = session.GetLapData(0);
			reference = session.GetLapData(1);
			CircuitMapFile map = new CircuitMapFile("Circle");
			map.Map = new CircuitMap(Enumerable.Repeat(20f, 40).ToArray(), Enumerable.Repeat(138, 40).ToArray(), WheelSpeedInput.SampleDistance, 128, 0.1f);
			map.Write();

			form = new PodiumPlus();
			form.Show();
			LapExplorerTabPage.Instance().RefreshTree();
			form.CurrentLap = new LapSpecification("Circle", file, session.GetLapDetails()[0]);
			form.ReferenceLap = new LapSpecification("Circle", file, session.GetLapDetails()[1]);
		}

		public void Dispose()
		{
			form.Close();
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

		// Clicks a menu item while TestHost.Drive answers the forms that open (the main form stays).
		static void Choose(Menu menu, params string[] path)
		{
			Choose(null, menu, path);
		}

		static void Choose(Func<Form, bool> step, Menu menu, params string[] path)
		{
			Drive(delegate { Item(menu, path).PerformClick(); }, form => form is PodiumPlus || (step != null && step(form)));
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

			foreach (GraphPanel graph in Charts.Graphs.Graphs.ToArray())
			{
				Choose(graph.ContextMenu, Text("mnuClose"));
			}
			Assert.Empty(Messages);
			Assert.Null(Charts.Graphs);
			Assert.Equal(0, Charts.TabCount);
		}
	}
}
