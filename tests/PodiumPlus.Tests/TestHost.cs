using System;
using System.IO;
using Xunit;

// The program keeps its settings in statics and runs one set of forms: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelriNia.Podium.Tests
{
	/// <summary>
	/// Test data: a fresh data folder for the program's settings (the registry is the temporary one that
	/// MONO_REGISTRY_PATH names), and small session files laid out as shared/PROTOCOL.md describes.
	/// </summary>
	static class TestHost
	{
		/// <summary>Points ProgramSettings.DataPath at a new empty folder and returns it (ends in "/").</summary>
		public static string NewDataPath()
		{
			string path = Path.Combine(Path.GetTempPath(), "podium-" + Guid.NewGuid().ToString("N")) + "/";
			Directory.CreateDirectory(path);
			ProgramSettings.DataPath = path;
			return path;
		}

		/// <summary>
		/// Writes a .pdm session: one lap block a lap time (hundredths), each of 'samples' sample frames
		/// at a steady wheel and engine speed, the analogue channels rising with the sample number.
		/// </summary>
		public static string WriteSession(string file, int[] laptimes, int samples)
		{
			int laps = laptimes.Length;
			int first = 16 + laps;
			byte[] pdm = new byte[(first + laps * (samples + 1) + 1) * 16];
			int fastest = 0;
			for (int i = 0; i < laps; i++)
			{
				if (laptimes[i] < laptimes[fastest]) fastest = i;
				int frame = first + i * (samples + 1);
				byte[] lapend = new byte[16];
				Put3(lapend, 0, laptimes[i]);
				lapend[3] = (byte)(i + 1);
				lapend[4] = 1;
				lapend[5] = (byte)((frame + samples + 1) % 256);
				lapend[6] = (byte)((frame + samples + 1) / 256);
				Array.Copy(lapend, 0, pdm, frame * 16, 16);
				Array.Copy(lapend, 0, pdm, (16 + i) * 16, 16);
				pdm[64 + i * 2] = (byte)(frame % 256);
				pdm[65 + i * 2] = (byte)(frame / 256);
				for (int j = 1; j <= samples; j++)
				{
					int at = (frame + j) * 16;
					Put3(pdm, at, laptimes[i] * j / (samples + 1));
					pdm[at + 3] = 0x40; pdm[at + 4] = 0x1F;		// 8000 wheel ticks
					pdm[at + 5] = 0xE8; pdm[at + 6] = 0x03;		// 1000 engine ticks
					for (int k = 7; k < 16; k++)
					{
						pdm[at + k] = (byte)(100 + j);
					}
				}
			}
			pdm[0] = (byte)(16 + laps);
			pdm[3] = (byte)(fastest * 2);
			pdm[5] = (byte)laps;
			pdm[10] = 4;		// wheel magnets
			pdm[11] = 160;		// wheel circumference, cm
			pdm[14] = 1;		// wheel turns per sample
			pdm[15] = 2;		// pulses per 2 revolutions
			pdm[18] = 1;		// session
			Put3(pdm, 20, laptimes[fastest]);
			pdm[24] = 13;		// software revision
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllBytes(file, pdm);
			return file;
		}

		private static void Put3(byte[] bytes, int at, int value)
		{
			bytes[at] = (byte)(value % 256);
			bytes[at + 1] = (byte)(value / 256 % 256);
			bytes[at + 2] = (byte)(value / 65536);
		}
	}
}
