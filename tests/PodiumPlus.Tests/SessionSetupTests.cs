// Setup > Show setup for session (read only) on a SWIS10 system: its setup saved as a .pcf file, and the
// .pcf loaded back in the data logger's setup dialog; the dialog's own edits saved and loaded back.
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using static SelriNia.Podium.Tests.TestHost;

namespace SelriNia.Podium.Tests
{
	/// <summary>
	/// Drives the SWIS10 setup dialog through TestHost.Drive, answering its file dialogs with a
	/// .pcf path in the test's data folder.
	/// </summary>
	public class SessionSetupTests
	{
		[Fact]
		public void ShowSetupForSessionSavesAPcfThatLoadsBack()
		{
			string data = NewDataPath();
			ProgramSettings.DataLogger = ProgramSettings.SystemType.SteeringWheel;
			string session = WriteSession(data + "Circle/s1.pdm", new[] { 6543, 6321 }, 20);
			PodiumPlus form = new PodiumPlus();
			form.Show();
			// The active lap names the session file with no lap chosen.
			form.ActiveLap = new LapSpecification("Circle", session, null);
			string pcf = data + "s1.pcf";
			string title = null;
			bool canWrite = true;
			// Menu 4, item 1 of the main menu, counted from zero. The step answers file dialogs
			// with the .pcf path. For the setup dialog it records the title and whether OK shows,
			// saves, and closes the dialog itself, returning true so Drive does not note it.
			Drive(delegate { MenuClick(4, 1); }, delegate(Form dialog)
			{
				if (!(dialog is SetupSWIS10Dialog)) return AnswerFileDialog(dialog, pcf);
				title = dialog.Text;
				canWrite = Find(dialog, "btnOK").Visible;
				Click(dialog, "btnSaveSetup");
				dialog.Close();
				return true;
			});
			form.Close();
			// Any form that Drive had to close itself, such as a message box, would be noted here.
			Assert.Empty(Messages);
			Assert.Equal("Setup for session s1", title);
			Assert.False(canWrite);
			XmlDocument document = new XmlDocument();
			document.Load(pcf);
			Assert.Equal("config", document.DocumentElement.Name);

			SetupSWIS10Dialog setup = new SetupSWIS10Dialog();
			// A blank 64-byte frame, so the 160 cm circumference and 4 magnets can only come from
			// the loaded .pcf, which holds the values WriteSession put in the session.
			setup.Parameters = new ParameterFrame(new byte[64]);
			setup.Show();
			Drive(delegate { Click(setup, "btnLoadSetup"); }, delegate(Form dialog) { return AnswerFileDialog(dialog, pcf); });
			setup.Close();
			Assert.Empty(Messages);
			Assert.Equal(160, setup.Parameters.WheelCircumference);
			Assert.Equal(4, setup.Parameters.WheelMagnets);
		}

		[Fact]
		public void SWIS10SetupSavesItsEditsInAPcfThatLoadsBack()
		{
			string pcf = NewDataPath() + "edited.pcf";
			byte[] frame = new byte[64];
			frame[24] = 14;		// software revision 1.4: the tacho pulse is set up
			SetupSWIS10Dialog setup = new SetupSWIS10Dialog();
			// The dialog gets a copy, so the second dialog starts from the untouched frame and the
			// values it shows must come from the file.
			setup.Parameters = new ParameterFrame((byte[])frame.Clone());
			setup.Show();
			((NumericUpDown)Find(setup, "numMinTachoPulse")).Value = 300;
			((NumericUpDown)Find(setup, "numMagnets")).Value = 8;
			Drive(delegate { Click(setup, "btnSaveSetup"); }, delegate(Form dialog) { return AnswerFileDialog(dialog, pcf); });
			setup.Close();

			SetupSWIS10Dialog loaded = new SetupSWIS10Dialog();
			loaded.Parameters = new ParameterFrame(frame);
			loaded.Show();
			Drive(delegate { Click(loaded, "btnLoadSetup"); }, delegate(Form dialog) { return AnswerFileDialog(dialog, pcf); });
			// Read while the dialog is still open.
			decimal tacho = ((NumericUpDown)Find(loaded, "numMinTachoPulse")).Value, magnets = ((NumericUpDown)Find(loaded, "numMagnets")).Value;
			loaded.Close();
			Assert.Empty(Messages);
			Assert.Equal(300, tacho);
			Assert.Equal(8, magnets);
		}
	}
}
