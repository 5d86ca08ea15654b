/*
 * Checks the lap model that SessionFile builds from small .pdm sessions laid out by
 * TestHost.WriteSession: the lap list with its fastest lap and in-lap, each lap's sample channels,
 * the spike filter, lap-time text and its parsing, and a beacon offset. Every written sample of a
 * lap has the same wheel and engine ticks, while its time and analogue bytes rise with the sample
 * number, so expected values can be worked out from the writer.
 */
using System.IO;
using Xunit;

namespace SelriNia.Podium.Tests
{
	public class LapModelTests
	{
		[Fact]
		public void SessionFileGivesTheLapsAndTheirSamples()
		{
			// Lap times are in hundredths: 6321 is the fastest and reads as 1:03.21, and 120000
			// (20 minutes) is expected to read as an in-lap.
			string file = TestHost.WriteSession(TestHost.NewDataPath() + "Oulton/s1.pdm", new[] { 6543, 6321, 120000 }, 20);
			SessionFile session = new SessionFile(file);
			session.Read();

			LapInfo[] laps = session.GetLapDetails();
			Assert.Equal(3, laps.Length);
			Assert.Equal(1, laps[0].Run);
			Assert.Equal("1:03.21", laps[1].Time.ToString());
			Assert.True(laps[1].IsFastest);
			Assert.False(laps[0].IsFastest);
			Assert.True(laps[2].Time.IsInLap);
			Assert.Equal(2, laps[2].Number);		// an in-lap takes the number of the lap before it

			LapData data = session.GetLapData(1);
			Assert.Equal(20, data.Samples);
			// Sample j of a lap is written at laptime * j / (samples + 1), so the first sample is
			// 6321 * 1 / 21 = 301 hundredths, 3.01 s.
			Assert.Equal(3.01f, data.LapTime[0].Seconds, 2);
			Assert.Equal(data.LapTime[19], data.LapTime.Maximum);
			Assert.Equal(25f, data.WheelSpeed[0].MetresPerSecond, 2);
			// Every analogue byte of sample j is 100 + j, so the first sample holds 101 and the
			// last 120, whichever bytes each channel reads.
			Assert.Equal((101 - LateralGInput.Zero) * LateralGInput.Scale, data.LateralG.Values[0], 3);
			Assert.Equal((120 - LongitudinalGInput.Zero) * LongitudinalGInput.Scale, data.LongitudinalG.Maximum.Value, 3);
		}

		[Fact]
		public void SpikeFilterAveragesTheSpeedsOfASWIS10Session()
		{
			ProgramSettings.DataLogger = ProgramSettings.SystemType.SteeringWheel;	// revision 13: one wheel turn, two engine turns
			string file = TestHost.WriteSession(TestHost.NewDataPath() + "Oulton/s1.pdm", new[] { 6543 }, 20);
			byte[] pdm = File.ReadAllBytes(file);
			pdm[10] = 8;		// wheel magnets
			// With one lap, the lap block is frame 17, so sample index 10 is frame 17 + 11. 0x0320
			// is 800 wheel ticks and 100 is engine ticks, a tenth of the written 8000 and 1000.
			int at = (17 + 11) * 16;	// sample 10: wheel and engine ticks a tenth of their neighbours'
			pdm[at + 3] = 0x20; pdm[at + 4] = 0x03;
			pdm[at + 5] = 100; pdm[at + 6] = 0;
			File.WriteAllBytes(file, pdm);
			WheelSpeedInput.Filter = EngineSpeedInput.Filter = true;
			try
			{
				SessionFile session = new SessionFile(file);
				session.Read();
				LapData data = session.GetLapData(0);
				Assert.Equal(data.WheelSpeed[9].Speed, data.WheelSpeed[10].Speed, 1);
				Assert.Equal(data.EngineSpeed[9].RPM, data.EngineSpeed[10].RPM);
			}
			finally
			{
				// The filters are static, so they are switched off again even when an assertion
				// fails, and later tests read unfiltered speeds.
				WheelSpeedInput.Filter = EngineSpeedInput.Filter = false;
			}
		}

		[Fact]
		public void LapTimeTextReadsBackAndSortsWithTheLapNumber()
		{
			// 6321 - 6543 is -222 hundredths.
			LapTime gap = new LapTime(6321) - new LapTime(6543);
			Assert.Equal("-0:02.22", gap.ToString());
			Assert.Equal(gap.Ticks, LapTime.Parse(gap.ToString()).Ticks);
			Assert.Equal(125432, LapTime.Parse(new LapTime(125432).ToString()).Ticks);

			LapInfo lap = new LapInfo(7, 2, 9, new LapTime(6321));
			LapInfo back = LapInfo.Parse(lap + " " + lap.Time, 7);
			Assert.Equal(lap.ToString(), back.ToString());
			Assert.Equal(6321, back.Time.Ticks);
			Assert.True(string.CompareOrdinal(lap.ToString(), new LapInfo(8, 2, 10, lap.Time).ToString()) < 0);
		}

		[Fact]
		public void BeaconOffsetCountsTimesOnFromTheFirstSample()
		{
			string file = TestHost.WriteSession(TestHost.NewDataPath() + "Oulton/s1.pdm", new[] { 2100, 2100 }, 20);
			SessionFile session = new SessionFile(file);
			session.Read();
			// Two laps of 2100 hundredths with 20 samples put the samples 100 hundredths apart.
			// The offset is five sample distances.
			LapData data = session.GetLapData(0, (int)(WheelSpeedInput.SampleDistance * 5));
			Assert.Equal(0f, data.LapTime[0].Seconds, 2);
			for (int i = 1; i < data.Samples; i++)
			{
				Assert.True(data.LapTime[i].Ticks > data.LapTime[i - 1].Ticks);
			}
		}
	}
}
