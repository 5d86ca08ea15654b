using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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
		static TestHost()
		{
			// Mono's file dialog opens in the folder it used last (kept in ~/.mono/mwf_config), and hangs
			// when that folder is gone, as an earlier run's temporary folder may be.
			File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono/mwf_config"));
		}

		/// <summary>The forms that Drive closed: message boxes as "MessageBoxForm: text", others by title.</summary>
		public static readonly List<string> Messages = new List<string>();

		/// <summary>Points ProgramSettings.DataPath at a new empty folder and returns it (ends in "/"); clears Messages.</summary>
		public static string NewDataPath()
		{
			Messages.Clear();
			// The folder is new for each call and ends in "/" so callers can append circuit and
			// file names.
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
			// The header is 16 frames of 16 bytes, then one copy of each lap-end frame, then the
			// lap blocks. For 3 laps of 20 samples, first is 19 and the file is (19 + 63 + 1) * 16
			// = 1328 bytes.
			int first = 16 + laps;
			byte[] pdm = new byte[(first + laps * (samples + 1) + 1) * 16];
			int fastest = 0;
			for (int i = 0; i < laps; i++)
			{
				if (laptimes[i] < laptimes[fastest]) fastest = i;
				// Each block starts with its lap-end frame, followed by its samples. For block 0
				// of 3 laps with 20 samples, the lap-end is frame 19, the samples are frames 20 to
				// 39, and the next block is frame 40.
				int frame = first + i * (samples + 1);
				byte[] lapend = new byte[16];
				Put3(lapend, 0, laptimes[i]);
				lapend[3] = (byte)(i + 1);
				lapend[4] = 1;
				// Bytes 5 and 6 hold the frame number of the next block, low byte first.
				lapend[5] = (byte)((frame + samples + 1) % 256);
				lapend[6] = (byte)((frame + samples + 1) / 256);
				Array.Copy(lapend, 0, pdm, frame * 16, 16);
				Array.Copy(lapend, 0, pdm, (16 + i) * 16, 16);
				// From byte 64, each lap's block start frame is stored in two bytes, low byte
				// first.
				pdm[64 + i * 2] = (byte)(frame % 256);
				pdm[65 + i * 2] = (byte)(frame / 256);
				for (int j = 1; j <= samples; j++)
				{
					int at = (frame + j) * 16;
					// Integer division gives sample j its share of the lap. Frame samples + 1
					// would reach the full lap time.
					Put3(pdm, at, laptimes[i] * j / (samples + 1));
					pdm[at + 3] = 0x40; pdm[at + 4] = 0x1F;		// 8000 wheel ticks
					pdm[at + 5] = 0xE8; pdm[at + 6] = 0x03;		// 1000 engine ticks
					for (int k = 7; k < 16; k++)
					{
						// All nine analogue bytes hold 100 + j, so a lap's maximum is 100 +
						// samples.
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

		/// <summary>
		/// Runs the action while a timer answers each form that opens: step(form) where it takes the
		/// form, else the form is closed and noted in Messages.
		/// </summary>
		public static void Drive(Action action, Func<Form, bool> step = null)
		{
			// Forms already open are never answered or closed.
			HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());	// forms already open are left alone
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				{
					// Only visible forms are answered. seen.Add returns false for any form handled
					// before, so each form is answered once.
					if (form.Visible && seen.Add(form))
					{
						// BeginInvoke queues the answer, so it runs from the message loop rather
						// than inside the tick handler.
						form.BeginInvoke(new MethodInvoker(delegate
						{
							if (step != null && step(form)) return;
							// Only Mono's message box form has msgbox_text. Other forms are
							// recorded by their title.
							FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
							Messages.Add(form.GetType().Name + ": " + (text != null ? text.GetValue(form) : form.Text));
							form.Close();
						}));
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				// The timer is disposed even when the action throws, so it cannot answer forms
				// during a later Drive.
				timer.Dispose();
			}
		}

		/// <summary>Answers a file dialog with the path, as typing it and clicking Open or Save would.</summary>
		public static bool AnswerFileDialog(Form form, string path)
		{
			// Mono's file dialog form keeps its FileDialog in "owner". Any other form returns
			// false.
			FieldInfo owner = form.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
			FileDialog dialog = owner == null ? null : owner.GetValue(form) as FileDialog;
			if (dialog == null) return false;
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
			((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog)).Text = path;
			((Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(dialog)).PerformClick();
			return true;
		}

		public static string Text(string key)
		{
			return new System.Resources.ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly).GetString(key);
		}

		public static Control Find(Form form, string name)
		{
			// A missing control makes the [0] index throw, which fails the test.
			return form.Controls.Find(name, true)[0];
		}

		public static void Click(Form form, string name)
		{
			((Button)Find(form, name)).PerformClick();
		}

		/// <summary>Opens a menu of the main menu as a click on it would, then clicks its item.</summary>
		public static void MenuClick(int menu, int item)
		{
			// A menu is created when Instance() returns null.
			MenuItem top = (PodiumMainMenu.Instance() ?? new PodiumMainMenu()).MenuItems[menu];
			// The popup handlers run before the item is clicked, as they do when a user opens the
			// menu.
			typeof(MenuItem).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(top, new object[] { EventArgs.Empty });
			top.MenuItems[item].PerformClick();
		}

		private static void Put3(byte[] bytes, int at, int value)
		{
			// Three bytes, low byte first, so the value must stay below 16777216. 120000 gives
			// 0xC0, 0xD4, 0x01.
			bytes[at] = (byte)(value % 256);
			bytes[at + 1] = (byte)(value / 256 % 256);
			bytes[at + 2] = (byte)(value / 65536);
		}
	}
}
