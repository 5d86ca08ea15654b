// Circuit map: CircuitMap built from a lap, map.dat round trip, rotation.
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SelriNia.Podium.Tests
{
	public class CircuitMapTests
	{
		const int Samples = 400;
		const float Circumference = 400f;

		// A lap round a circle at 20 m/s; raw lateral G of zero 128 +/- bits, with the gain 10% too high.
		static CircuitMap CircleLap(int bits)
		{
			float speed = 20f;
			double radius = Circumference / (2 * Math.PI);
			// 10 bits times this scale read as 1.1 times the true v²/r, in units of
			// GRAVITY_IN_METRES_PER_SECOND. Here r = 400 / 2π ≈ 63.66 m and v²/r = 400 / 63.66 ≈
			// 6.28 m/s².
			float scale = (float)(speed * speed / radius / (10 * CircuitMap.GRAVITY_IN_METRES_PER_SECOND) * 1.1);
			float[] speeds = new float[Samples];
			int[] acceleration = new int[Samples];
			for (int i = 0; i < Samples; i++) { speeds[i] = speed; acceleration[i] = 128 + bits; }
			// 400 m over 400 samples gives 1 m per sample, with 128 as the zero of the raw lateral
			// G.
			return new CircuitMap(speeds, acceleration, Circumference / Samples, 128, scale);
		}

		// The map's points in metres.
		static PointF[] Metres(CircuitMap map)
		{
			return map.Points(0, 0, map.MaximumX - map.MinimumX, map.MaximumY - map.MinimumY);
		}

		static double Distance(PointF a, PointF b)
		{
			return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
		}

		[Fact]
		public void CircleLapGivesClosedMapOfItsCircumference()
		{
			CircuitMap map = CircleLap(10);
			PointF[] points = Metres(map);
			// 400 / π ≈ 127.3 m. The extents must match the true circle even though the gain is
			// 10% high.
			double diameter = Circumference / Math.PI;

			Assert.Equal(Circumference, map.Length);
			Assert.InRange(map.MaximumX - map.MinimumX, diameter - 0.5, diameter + 0.5);
			Assert.InRange(map.MaximumY - map.MinimumY, diameter - 0.5, diameter + 0.5);
			// A closed lap ends one sample distance (1 m) short of its first point.
			Assert.InRange(Distance(points[Samples - 1], points[0]), 0.9, 1.1);
		}

		[Fact]
		public void RightHandedLapTurnsRightNotMirrored()
		{
			PointF[] left = Metres(CircleLap(10));
			PointF[] right = Metres(CircleLap(-10));
			// This is the z of the cross product of the first two steps. Its sign gives the sense
			// of the turn, so opposite lateral G must give opposite signs.
			Func<PointF[], double> turn = p => (p[1].X - p[0].X) * (p[2].Y - p[1].Y) - (p[1].Y - p[0].Y) * (p[2].X - p[1].X);

			Assert.True(turn(left) > 0);
			Assert.True(turn(right) < 0);
		}

		[Fact]
		public void MapWithSegmentsSurvivesMapDat()
		{
			string folder = TestHost.NewDataPath();
			Directory.CreateDirectory(folder + "Circle");
			CircuitMap map = CircleLap(10);
			CircuitMapFile file = new CircuitMapFile("Circle");
			file.Map = map;
			// Slot 0 holds the only real segment. Odd slots are null and even ones are
			// zero-length, and both kinds must be left out after the read.
			file.Segments[0] = new MapSegment(10f, 50f);
			for (int i = 1; i < CircuitMapFile.MAX_SEGMENTS; i++)
				file.Segments[i] = i % 2 == 0 ? new MapSegment(0f, 0f) : null;
			file.Write();

			CircuitMapFile read = new CircuitMapFile("Circle");
			read.Read();
			MapSegmentList list = new MapSegmentList();
			list.AddRange(read.Segments);

			Assert.Equal(Metres(map), Metres(read.Map));
			Assert.Equal(50f, ((MapSegment)Assert.Single(list)).End);
			Directory.Delete(folder, true);
		}

		[Fact]
		public void RotationTurnsTheExtents()
		{
			CircuitMap map = CircleLap(10);
			float minx = map.MinimumX, maxx = map.MaximumX, maxy = map.MaximumY;

			// Setting the angle twice must leave it at 90: the angle is absolute, not added to the
			// last one.
			map.Angle = 90;
			map.Angle = 90;

			Assert.Equal(90, map.Angle);
			// A quarter turn takes (x, y) to (-y, x), so the new minimum X is the old -maximum Y.
			Assert.InRange(map.MinimumX, -maxy - 0.01, -maxy + 0.01);
			Assert.InRange(map.MinimumY, minx - 0.01, minx + 0.01);
			Assert.InRange(map.MaximumY, maxx - 0.01, maxx + 0.01);
		}
	}
}

namespace SelriNia.Podium.Tests
{
	// The Map menu's jobs in the main form, a lap of the "Oval" circuit open with a wheel speed graph.
	public class CircuitMapJobTests : IDisposable
	{
		PodiumPlus form;

		public CircuitMapJobTests()
		{
			string data = TestHost.NewDataPath();
			ProgramSettings.DataLogger = ProgramSettings.SystemType.LapTimer;
			// Two laps of 65.43 s and 63.21 s, given in hundredths.
			string file = TestHost.WriteSession(data + "Oval/s1.pdm", new[] { 6543, 6321 }, 40);
			SessionFile session = new SessionFile(file);
			session.Read();
			form = new PodiumPlus();
			form.Show();
			LapExplorerTabPage.Instance().RefreshTree();
			form.CurrentLap = new LapSpecification("Oval", file, session.GetLapDetails()[0]);
			form.ActiveLap = form.CurrentLap;
			// MapCursorFollowsTheGraphCursor drives the cursor through ChartTabControl's Graphs,
			// which this graph fills.
			ChartTabControl.Instance().AddGraph(GraphPanel.YAxisStyles.WheelSpeed);
		}

		public void Dispose()
		{
			form.Close();
		}

		static CircuitMapPanel Panel
		{
			get { return CircuitMapTabPage.Instance().CircuitMapPanel; }
		}

		// Clicks an item of the form's Map menu once it has popped up.
		static void MapMenu(int item)
		{
			// Index 3 is the Map menu.
			MenuItem map = PodiumMainMenu.Instance().MenuItems[3];
			// PerformClick does not raise Popup. The popup handler, which sets each item's Enabled
			// state, is run through reflection before the click.
			typeof(MenuItem).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(map, new object[] { EventArgs.Empty });
			Assert.True(map.MenuItems[item].Enabled);
			map.MenuItems[item].PerformClick();
		}

		// Map > New map, Save
		void NewMap()
		{
			TestHost.Drive(() => MapMenu(0), f =>
			{
				if (!(f is CircuitMapDialog)) return false;
				TestHost.Click(f, "btnSave");
				return true;
			});
		}

		[Fact]
		public void NewMapFromALapIsSavedAndShown()
		{
			NewMap();

			Assert.True(new CircuitMapFile("Oval").Exists);
			Assert.True(CircuitMapTabPage.Instance().HasMap);
		}

		[Fact]
		public void MapMenuRotationStaysWhenShowSegmentsReloadsTheMap()
		{
			NewMap();
			// Item 5 turns the map to 90 degrees, then item 2 turns segments off and reloads the
			// map. The angle must outlive the reload.
			MapMenu(5);
			MapMenu(2);

			Assert.False(CircuitMapTabPage.Instance().ShowSegments);
			Assert.Equal(90, Panel.MapAngle);
		}

		// Map > Edit segments: marks each start and end sample given, in pairs, then Save.
		static void EditSegments(params int[] marks)
		{
			TestHost.Drive(() => MapMenu(3), f =>
			{
				if (!(f is EditSegmentsDialog)) return false;
				CircuitMapPanel map = (CircuitMapPanel)TestHost.Find(f, "pnlMap");
				for (int i = 0; i < marks.Length; i += 2)
				{
					// Marks are sample indices; the segments store them in metres.
					map.MoveCursor(map, marks[i]);
					TestHost.Click(f, "btnStart");
					map.MoveCursor(map, marks[i + 1]);
					TestHost.Click(f, "btnEnd");
				}
				TestHost.Click(f, "btnSave");
				return true;
			});
		}

		[Fact]
		public void EditSegmentsSavesTheMarkedSegmentAndTheMapShowsIt()
		{
			NewMap();
			EditSegments(5, 10);

			CircuitMapFile file = new CircuitMapFile("Oval");
			file.Read();
			// Sample 10 becomes 10 sample distances. Unused slot 1 holds a zero-length segment.
			Assert.Equal(10 * file.Map.SampleDistance, file.Segments[0].End);
			Assert.Equal(file.Segments[1].Start, file.Segments[1].End);
			Assert.Single(Panel.Segments);
		}

		[Fact]
		public void SegmentMarkedInsideAnotherIsDroppedAndTheMapPaints()
		{
			NewMap();
			// 8 to 12 lies inside 5 to 15, so only the first segment may remain.
			EditSegments(5, 15, 8, 12);

			MapSegment segment = (MapSegment)Assert.Single(Panel.Segments);
			Assert.Equal(15 * Panel.CircuitMap.SampleDistance, segment.End);
			// This passes as long as painting a map with a segment does not throw.
			Panel.DrawToBitmap(new Bitmap(Panel.Width, Panel.Height), Panel.ClientRectangle);
		}

		[Fact]
		public void MapCursorFollowsTheGraphCursor()
		{
			NewMap();
			GraphTabPage graphs = ChartTabControl.Instance().Graphs;
			graphs.CursorPosition = 33f;
			graphs.UpdateCursorValues();

			float sample = Panel.CircuitMap.SampleDistance;
			// The cursor is held in samples. Multiplied out, it must land within one sample of the
			// graph's 33 m.
			Assert.InRange(Panel.CursorPosition * sample, 33f - sample, 33f + sample);
		}
	}
}
