// Data logger jobs against the stand-in logger (stubs/Logger/logger.py) on a pty linked as COM<n> in a
// temporary working folder, through the dialogs' own code: Setup > Data logger for both system types,
// downloads that become sessions, the hex upload, Setup > Serial port, and the licence gate.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SelriNia.Common;
using Xunit;
using static SelriNia.Podium.Tests.TestHost;

namespace SelriNia.Podium.Tests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so the working folder, the logger process and
	/// its output belong to one test only. Dispose ends the process before it deletes the folder.
	/// </summary>
	public class DataLoggerTests : IDisposable
	{
		readonly string m_folder = TestHost.NewDataPath();	// also the working folder, where COM<n> is
		readonly string m_cwd = Directory.GetCurrentDirectory();
		/// <summary>
		/// Lines arrive on the process's output-reading thread, so each one is added under a lock
		/// on the list.
		/// </summary>
		readonly List<string> m_output = new List<string>();	// what the logger printed
		/// <summary>
		/// Stays null in tests that never call Start. Dispose checks for that before it kills
		/// anything.
		/// </summary>
		Process m_logger;

		public DataLoggerTests()
		{
			// The previous directory is kept in m_cwd and put back in Dispose before the folder is
			// deleted.
			Directory.SetCurrentDirectory(m_folder);
		}

		public void Dispose()
		{
			if (m_logger != null)
			{
				// WaitForExit follows Kill so the logger has ended before the recursive delete
				// removes the files it writes.
				m_logger.Kill();
				m_logger.WaitForExit();
			}
			Directory.SetCurrentDirectory(m_cwd);
			Directory.Delete(m_folder, true);
		}

		string LoggerFile(string name)
		{
			return Path.Combine(m_folder, name);
		}

		// Starts the stand-in logger on COM<port> holding the parameters (and the memory image).
		void Start(string type, int port, byte[] parameters, byte[] image = null)
		{
			// Only "rca40" selects the lap timer. Any other type string, "swis10" included,
			// selects the steering wheel system, so Setup > Data logger opens the dialog for that
			// system.
			ProgramSettings.DataLogger = type == "rca40" ? ProgramSettings.SystemType.LapTimer : ProgramSettings.SystemType.SteeringWheel;
			ProgramSettings.Port = port;
			// The application's writes land in params.bin, and the tests read that file back to
			// see what was sent.
			File.WriteAllBytes(LoggerFile("params.bin"), parameters);
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the test binaries' folder until one of its ancestors holds the script.
			while (!File.Exists(Path.Combine(dir, "stubs/Logger/logger.py")))
			{
				// The trailing '/' is trimmed first. Without that, GetDirectoryName on "a/b/"
				// would return "a/b" and the loop would never climb.
				dir = Path.GetDirectoryName(dir.TrimEnd('/'));
			}
			// The script gets the system type, the folder it works in and the port number.
			string args = Path.Combine(dir, "stubs/Logger/logger.py") + " " + type + " " + m_folder + " -p " + port;
			if (image != null)
			{
				// The image is written only when one is given, and -i hands it to the script as
				// the memory contents.
				File.WriteAllBytes(LoggerFile("image.bin"), image);
				args += " -i " + LoggerFile("image.bin");
			}
			ProcessStartInfo info = new ProcessStartInfo("python3", args);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			m_logger = Process.Start(info);
			// Each printed line lands in m_output. The handler is attached before
			// BeginOutputReadLine starts the asynchronous reads, so no line is missed.
			m_logger.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e) { lock (m_output) m_output.Add(e.Data); };
			m_logger.BeginOutputReadLine();
			// Waits up to 100 × 50 ms = 5 s for the script to create COM<port> in the folder.
			// After that it carries on whether or not the file exists.
			for (int i = 0; i < 100 && !File.Exists(LoggerFile("COM" + port)); i++)
			{
				Thread.Sleep(50);
			}
		}

		// Drives the action as TestHost.Drive does, clicking OK in the transfer dialogs.
		static void Drive(Action action, Func<Form, bool> step = null)
		{
			// The caller's step sees each form first. A form it doesn't take is OK-clicked if it
			// is a transfer dialog, and any other form is left unhandled.
			TestHost.Drive(action, delegate(Form form)
			{
				if (step != null && step(form)) return true;
				if (!(form is RCA40DataTransferDialog || form is SWIS10DataTransferDialog)) return false;
				Click(form, "btnOK");
				return true;
			});
		}

		/// <summary>
		/// Each int is cut to its low byte by the cast, so callers split 16-bit values into low and
		/// high bytes themselves.
		/// </summary>
		static void Put(byte[] data, int at, params int[] bytes)
		{
			for (int i = 0; i < bytes.Length; i++)
			{
				data[at + i] = (byte)bytes[i];
			}
		}

		// An RCA40 parameter frame: range 2, 4 magnets, 125 cm, session 5, driver 2, track 3, revision 40.
		static byte[] RCA40Parameters()
		{
			byte[] frame = new byte[32];
			Put(frame, 5, 30, 10, 1, 2, 2, 4, 1, 2, 5, 1, 2);
			// Offsets 18, 19 and 20 hold session, driver and track. The asserts on params.bin
			// below read them back at those offsets.
			Put(frame, 18, 5, 2, 3, 0, 0, 40);
			return frame;
		}

		// A SWIS10 parameter frame: hold 30 s, 4 magnets, 180 cm, 1 turn per sample, 2 pulses, revision 14.
		static byte[] SWIS10Parameters()
		{
			byte[] frame = new byte[64];
			// Offset 6 holds the hold time (30) and offset 11 the 180. Both are checked after the
			// Setup dialog writes the frame.
			Put(frame, 6, 30, 10, 1, 2, 4, 180, 0, 0, 1, 2);
			Put(frame, 18, 9);
			Put(frame, 24, 14);
			return frame;
		}

		[Fact]
		public void SetupDataLoggerReadsAndWritesRCA40Parameters()
		{
			Start("rca40", 1, RCA40Parameters());
			decimal driver = -1;
			// MenuClick(4, 0) is Setup > Data logger. The step records the driver code read from
			// the logger, sets it to 7 and writes it back with OK.
			Drive(delegate { MenuClick(4, 0); }, delegate(Form form)
			{
				if (!(form is SetupRCA40Dialog)) return false;
				NumericUpDown number = (NumericUpDown)Find(form, "numDriverCode");
				driver = number.Value;
				number.Value = 7;
				Click(form, "btnOK");
				return true;
			});
			Assert.Empty(TestHost.Messages);
			Assert.Equal(2, driver);
			byte[] written = File.ReadAllBytes(LoggerFile("params.bin"));
			// After the write, bytes 18..20 read 5, 7, 3: only the driver code changed.
			Assert.Equal(new byte[] { 5, 7, 3 }, written.Skip(18).Take(3));
		}

		[Fact]
		public void SetupDataLoggerReadsAndWritesSWIS10ParametersAndShowsSerialNumber()
		{
			Start("swis10", 2, SWIS10Parameters());
			string serial = null;
			decimal hold = -1;
			Drive(delegate { MenuClick(4, 0); }, delegate(Form form)
			{
				if (!(form is SetupSWIS10Dialog)) return false;
				serial = Find(form, "lblSerialNumber").Text;
				NumericUpDown number = (NumericUpDown)Find(form, "numHoldTime");
				hold = number.Value;
				number.Value = 42;
				Click(form, "btnOK");
				return true;
			});
			Assert.Empty(TestHost.Messages);
			// Only the end of the label is checked, so any leading text before the number doesn't
			// matter.
			Assert.EndsWith(" 1234", serial);
			Assert.Equal(30, hold);
			byte[] written = File.ReadAllBytes(LoggerFile("params.bin"));
			Assert.Equal(42, written[6]);
			// Byte 11 is still 180, so writing the hold time left the fields the user didn't edit
			// untouched.
			Assert.Equal(180, written[11]);
		}

		[Fact]
		public void SWIS10SetupWithAnEmptyGearBoxSaysSoAndStaysOpen()
		{
			Start("swis10", 1, SWIS10Parameters());
			bool open = false;
			Exception thrown = null;
			Drive(delegate { MenuClick(4, 0); }, delegate(Form form)
			{
				if (!(form is SetupSWIS10Dialog)) return false;
				// With one gear box empty, OK meets a byte.Parse("") failure. The test expects a
				// message instead of an exception, and the dialog still open.
				Find(form, "txtGear7").Text = "";
				try
				{
					Click(form, "btnOK");
				}
				catch (Exception e)
				{
					thrown = e;
				}
				// Read before Close, so it reflects the dialog's state right after OK.
				open = form.Visible;
				form.Close();
				return true;
			});
			Assert.Null(thrown);
			Assert.True(open);
			// The expected text comes from the runtime's own FormatException for byte.Parse(""),
			// so the assertion holds in any UI language.
			Assert.Equal(new[] { "MessageBoxForm: " + Assert.Throws<FormatException>(() => byte.Parse("")).Message }, TestHost.Messages);
		}

		[Fact]
		public void RCA40ParametersRefusedByTheLoggerAreReportedAsFailed()
		{
			Start("swis10", 1, SWIS10Parameters());	// answers 'n' to the RCA40's product code
			RCA40DataTransferDialog transfer = new RCA40DataTransferDialog();
			transfer.Action = RCA40DataTransferDialog.DataTransfer.WriteParameters;
			transfer.Parameters = new RCA40ParameterFrame(RCA40Parameters());
			DialogResult result = DialogResult.None;
			Drive(delegate { result = transfer.ShowDialog(); });
			// A refused write ends the dialog with Abort and one message joining errDownloadFailed
			// and errDataDownload.
			Assert.Equal(DialogResult.Abort, result);
			Assert.Equal(new[] { "MessageBoxForm: " + Text("errDownloadFailed") + Text("errDataDownload") }, TestHost.Messages);
		}

		// Saves a memory dump as a session the way the download does after the transfer, and reads it back.
		SessionFile SaveSession(byte[,] dump)
		{
			// Runs the save dialog modally, with the step clicking Save. The session is then read
			// back from the file name built from the data path, "Track" and "Download".
			Drive(delegate
			{
				SaveSessionDataDialog save = new SaveSessionDataDialog(dump);
				save.Circuit = "Track";
				save.Session = "Download";
				save.ShowDialog();
			}, delegate(Form form)
			{
				if (!(form is SaveSessionDataDialog)) return false;
				Click(form, "btnSave");
				return true;
			});
			SessionFile session = new SessionFile(SessionFile.FileName(ProgramSettings.DataPath, "Track", "Download"));
			session.Read();
			return session;
		}

		[Fact]
		public void RCA40DownloadBecomesSessionWithItsLapsAndCodes()
		{
			// 3 laps of 200 frames from frame 800, lap times 65.43, 64.00, 66.12 s
			byte[] image = new byte[0x4000 * 8];
			Array.Copy(RCA40Parameters(), image, 32);
			Put(image, 0, 0x78, 0x05, 0, 2, 3);
			int[] times = { 6543, 6400, 6612 };
			for (int lap = 0; lap < 3; lap++)
			{
				int start = 800 + lap * 200;
				// Each lap's start frame is stored little-endian at 32 + 2 × lap. Lap 0 starts at
				// 800 = 0x320, stored as 0x20, 0x03 at bytes 32–33.
				Put(image, 32 + lap * 2, start & 255, start >> 8);
				// The lap's first frame holds the time low then high (6543 = 0x198F gives 0x8F,
				// 0x19), the lap number, and the end frame start + 200 in its last two bytes.
				Put(image, start * 8, times[lap] & 255, times[lap] >> 8, lap + 1, 1, 0, 0, (start + 200) & 255, (start + 200) >> 8);
				for (int sample = 1; sample < 200; sample++)
				{
					// The other 199 frames of each lap share one pattern, with only the first byte
					// set to the sample index.
					Put(image, (start + sample) * 8, sample, 0, 0xE8, 0x03, 0x10, 0x27, 50, 60);
				}
			}
			Start("rca40", 1, RCA40Parameters(), image);
			RCA40DataTransferDialog transfer = new RCA40DataTransferDialog();
			transfer.Action = RCA40DataTransferDialog.DataTransfer.MemoryDump;
			DialogResult result = DialogResult.None;
			Drive(delegate { result = transfer.ShowDialog(); });
			Assert.Empty(TestHost.Messages);
			Assert.Equal(DialogResult.OK, result);
			// The dump the script saves must equal the image byte for byte.
			Assert.Equal(image, File.ReadAllBytes(LoggerFile("RCA40.dmp")));
			// Byte 18 was 5 in the frame, so reading 6 shows the download stepped the session
			// number on.
			Assert.Equal(6, File.ReadAllBytes(LoggerFile("params.bin"))[18]);	// session counted on

			SessionFile session = SaveSession(transfer.MemoryDump);
			ParameterFrame frame = session.ParameterFrame;
			Assert.Equal(new[] { 2, 5, 2, 3 }, new int[] { frame.RCA40RelativeTimeRange, frame.RCA40SessionNumber, frame.RCA40DriverCode, frame.RCA40TrackCode });
			LapInfo[] laps = session.GetLapDetails();
			// The Ticks values equal the hundredths written into the image, e.g. 65.43 s as 6543.
			Assert.Equal(times, laps.Select(lap => lap.Time.Ticks));
			Assert.Equal(new[] { 1, 2, 3 }, laps.Select(lap => lap.Number));
			// Lap 2, at 64.00 s, is the shortest of the three.
			Assert.True(laps[1].IsFastest);
		}

		[Fact]
		public void SWIS10DownloadInLargeBlocksBecomesSession()
		{
			// two laps of 200 frames from frame 32, 70.00 and 69.00 s, 4 blocks of 2048 bytes on COM3
			byte[] image = new byte[432 * 16];
			Array.Copy(SWIS10Parameters(), image, 64);
			Put(image, 0, 32, 0, 0, 2, 0, 2);
			int[] times = { 7000, 6900 };
			for (int lap = 0; lap < 2; lap++)
			{
				int start = 32 + lap * 200;
				// Start frames 32 and 232 are stored at bytes 64 and 66.
				Put(image, 64 + lap * 2, start & 255, start >> 8);
				// This layout differs from the RCA40 one: the time, then a zero, the lap number, a
				// 1, and the end frame.
				Put(image, start * 16, times[lap] & 255, times[lap] >> 8, 0, lap + 1, 1, (start + 200) & 255, (start + 200) >> 8);
			}
			Start("swis10", 3, SWIS10Parameters(), image);
			SWIS10DataTransferDialog transfer = new SWIS10DataTransferDialog();
			transfer.Action = SWIS10DataTransferDialog.DataTransfer.MemoryDump;
			DialogResult result = DialogResult.None;
			Drive(delegate { result = transfer.ShowDialog(); });
			Assert.Empty(TestHost.Messages);
			Assert.Equal(DialogResult.OK, result);
			// The line the script prints when it serves the dump must appear among its output,
			// confirming the large-block transfer.
			Assert.Contains("5: 432 frames in 4 blocks", m_output);

			SessionFile session = SaveSession(transfer.MemoryDump);
			// Only the image's length is compared, since the session file may hold more after the
			// dump.
			Assert.Equal(image, File.ReadAllBytes(session.FullName).Take(image.Length));
			Assert.Equal(times, session.GetLapDetails().Select(lap => lap.Time.Ticks));
		}

		[Fact]
		public void HexUploadSendsEveryByteOfTheFile()
		{
			// 257 bytes from 0x200: two full blocks and one byte more
			byte[] data = Enumerable.Range(0, 257).Select(i => (byte)(i * 7 + 1)).ToArray();
			StringBuilder hex = new StringBuilder();
			// Builds Intel HEX data records of up to 16 bytes. 257 bytes give 16 full records at
			// 0x200..0x2F0 and one 1-byte record at 0x300.
			for (int at = 0; at < data.Length; at += 16)
			{
				int count = Math.Min(16, data.Length - at);
				int address = 0x200 + at;
				byte[] record = new byte[] { (byte)count, (byte)(address >> 8), (byte)address, 0 }.Concat(data.Skip(at).Take(count)).ToArray();
				// Each record is ':' followed by count, address high, address low, type 0 and the
				// data. The checksum is the two's complement of the byte sum, so all bytes
				// including it sum to 0 mod 256.
				hex.Append(":" + BitConverter.ToString(record).Replace("-", "") + ((byte)-record.Sum(b => b)).ToString("X2") + "\r\n");
			}
			// The end-of-file record that closes the hex file.
			hex.Append(":00000001FF\r\n");
			File.WriteAllText(LoggerFile("firmware.hex"), hex.ToString());
			Start("swis10", 1, SWIS10Parameters());
			SWIS10DataTransferDialog upload = new SWIS10DataTransferDialog();
			upload.Action = SWIS10DataTransferDialog.DataTransfer.WriteHexFile;
			upload.HexFile = new IntelHex32File(LoggerFile("firmware.hex"));
			DialogResult result = DialogResult.None;
			Drive(delegate { result = upload.ShowDialog(); });
			Assert.Empty(TestHost.Messages);
			Assert.Equal(DialogResult.OK, result);
			// The script saves what it receives as firmware.bin, and its first 257 bytes must
			// match the data.
			Assert.Equal(data, File.ReadAllBytes(LoggerFile("firmware.bin")).Take(data.Length));
		}

		[Fact]
		public void TransferWithNoLoggerOnThePortFailsWithMessage()
		{
			// No logger was started, so no COM4 exists in the folder and opening the port fails.
			ProgramSettings.Port = 4;
			RCA40DataTransferDialog transfer = new RCA40DataTransferDialog();
			transfer.Action = RCA40DataTransferDialog.DataTransfer.ReadParameters;
			DialogResult result = DialogResult.None;
			Drive(delegate { result = transfer.ShowDialog(); });
			Assert.Equal(DialogResult.Abort, result);
			// The failure is reported as errDownloadFailed followed by errOpeningPort, and the
			// dialog returns Abort.
			Assert.Equal(new[] { "MessageBoxForm: " + Text("errDownloadFailed") + Text("errOpeningPort") }, TestHost.Messages);
		}

		[Fact]
		public void SetupSerialPortPicksThePort()
		{
			ProgramSettings.Port = 1;
			// MenuClick(4, 6) is Setup > Serial port. The step picks "COM3" in the dialog's first
			// combo box and confirms with the accept button.
			Drive(delegate { MenuClick(4, 6); }, delegate(Form form)
			{
				if (!(form is SetupSerialPortDialog)) return false;
				form.Controls.OfType<ComboBox>().First().SelectedItem = "COM3";
				form.AcceptButton.PerformClick();
				return true;
			});
			Assert.Empty(TestHost.Messages);
			Assert.Equal(3, ProgramSettings.Port);
		}

		[Fact]
		public void HelpLicencesListsNoneAndDownloadIsRefused()
		{
			ProgramSettings.DataLogger = ProgramSettings.SystemType.LapTimer;
			string[] licences = null;
			// MenuItems[5].MenuItems[4] is Help > Licences. Its list is read and the dialog
			// closed.
			Drive(delegate { new PodiumMainMenu().MenuItems[5].MenuItems[4].PerformClick(); }, delegate(Form form)
			{
				if (!(form is LicenceDetailsDialog)) return false;
				licences = form.Controls.OfType<ListBox>().First().Items.Cast<string>().ToArray();
				form.Close();
				return true;
			});
			Assert.Equal(new[] { "No licences held for Podium" }, licences);

			new LapExplorerTabPage();
			// Without a licence, toolbar item 0 shows msgLicenceRequired instead of starting a
			// download.
			Drive(delegate { new PodiumMainMenu().GetToolBarMenuItem(0).PerformClick(); });
			Assert.Equal(new[] { "MessageBoxForm: " + Text("msgLicenceRequired") }, TestHost.Messages);
		}
	}
}
