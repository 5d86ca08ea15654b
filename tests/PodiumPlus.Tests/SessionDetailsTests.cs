// Session details: the .xml beside each .pdm, kept in step with the lap explorer's folders, exported and imported.
using System;
using System.IO;
using Xunit;

namespace SelriNia.Podium.Tests
{
	public class SessionDetailsTests
	{
		/// <summary>
		/// Reads a session's details, changes only the driver and writes them back, so the other
		/// saved fields are kept.
		/// </summary>
		static void WriteDriver(string circuit, string session, string driver)
		{
			SessionDetails details = SessionDetailsFile.Read(circuit, session);
			details.Driver = driver;
			SessionDetailsFile.Write(details);
		}

		[Fact]
		public void EditedDetailsAndOffsetComeBackFromAFreshRead()
		{
			// The dialogs name the session from the tree's path, which Mono gives with "/".
			string pdm = TestHost.WriteSession(TestHost.NewDataPath() + "Oulton/s1.pdm", new[] { 6543 }, 4);
			// The session name comes from the .pdm path. The later read by the plain name "s1"
			// shows that both name the same details.
			SessionDetails details = SessionDetailsFile.Read("Oulton", new SessionFile(pdm).Name);
			details.Driver = "Ann";
			details.Weather = "Rain";
			details.Comment = "new <tyres> & pads";
			SessionDetailsFile.Write(details);
			// A second read and write that sets only the offset must keep the fields the first
			// write saved.
			SessionDetails beacon = SessionDetailsFile.Read("Oulton", new SessionFile(pdm).Name);
			beacon.Offset = -12;
			SessionDetailsFile.Write(beacon);

			SessionDetails back = SessionDetailsFile.Read("Oulton", "s1");
			Assert.Equal("Ann", back.Driver);
			Assert.Equal("Rain", back.Weather);
			// A field that was never set reads back as an empty string. The comment's < and & must
			// survive the trip through the XML file.
			Assert.Equal("", back.Track);
			Assert.Equal("new <tyres> & pads", back.Comment);
			Assert.Equal(-12, back.Offset);
		}

		[Fact]
		public void RenameMoveAndDeleteKeepTheDetailsWithTheSession()
		{
			string data = TestHost.NewDataPath();
			Directory.CreateDirectory(data + "Oulton");
			Directory.CreateDirectory(data + "Snetterton");
			WriteDriver("Oulton", "s1", "Ann");

			SessionDetailsFile.RenameSession("Oulton", "s1", "s2");
			// Renaming a session that has no details is expected to pass without error.
			SessionDetailsFile.RenameSession("Oulton", "nodetails", "s3");
			Assert.Equal("", SessionDetailsFile.Read("Oulton", "s1").Driver);
			// MoveSession takes the session, then the circuit it leaves, then the circuit it
			// joins.
			SessionDetailsFile.MoveSession("s2", "Oulton", "Snetterton");
			Assert.Equal("", SessionDetailsFile.Read("Oulton", "s2").Driver);
			// The lap explorer moves the circuit's files before it tells the store.
			Directory.Move(data + "Snetterton", data + "Snetterton GP");
			SessionDetailsFile.RenameCircuit("Snetterton", "Snetterton GP");
			Assert.Equal("Ann", SessionDetailsFile.Read("Snetterton GP", "s2").Driver);

			SessionDetailsFile.DeleteSession("Snetterton GP", "s2");
			Assert.Equal("", SessionDetailsFile.Read("Snetterton GP", "s2").Driver);
			WriteDriver("Snetterton GP", "s2", "Bob");
			// The circuit's folder is deleted and then its details, so a circuit of the same name
			// made afresh starts with none.
			Directory.Delete(data + "Snetterton GP", true);
			SessionDetailsFile.DeleteCircuit("Snetterton GP");
			Directory.CreateDirectory(data + "Snetterton GP");
			Assert.Equal("", SessionDetailsFile.Read("Snetterton GP", "s2").Driver);
		}

		[Fact]
		public void ExportedSessionImportsWithItsDetails()
		{
			string pdm = TestHost.WriteSession(TestHost.NewDataPath() + "Oulton/s1.pdm", new[] { 6543 }, 4);
			WriteDriver("Oulton", "s1", "Ann");
			// A fresh folder under the system temp path, ending in "/" so file names can be
			// appended to it.
			string folder = Path.Combine(Path.GetTempPath(), "podium-export-" + Guid.NewGuid().ToString("N")) + "/";
			Directory.CreateDirectory(folder);

			// As the lap explorer exports: the .pdm copied, then the details beside it.
			File.Copy(pdm, folder + "race.pdm");
			SessionFile exported = new SessionFile(folder + "race.pdm");
			SessionDetailsFile.Export("Oulton", "s1", exported.Path, exported.Name);

			// Export writes the details as race.xml beside the copied race.pdm. Import is given
			// that .xml path and returns the circuit along with the details.
			SessionDetails imported = SessionDetailsFile.Import(new FileInfo(folder + "race.pdm").FullName.Replace(".pdm", ".xml"));
			Assert.Equal("Oulton", imported.Circuit);
			Assert.Equal("Ann", imported.Driver);
			// No .xml: no circuit, so the import dialog waits for one.
			Assert.Null(SessionDetailsFile.Import(folder + "other.xml").Circuit);
		}

		[Fact]
		public void MapAngleOutlivesTheProgram()
		{
			TestHost.WriteSession(TestHost.NewDataPath() + "Oulton/s1.pdm", new[] { 6543 }, 4);
			// A circuit with no saved angle reads 0. The angle is kept per circuit, not per
			// session.
			Assert.Equal(0, SessionDetailsFile.ReadMapAngle("Oulton"));
			SessionDetailsFile.WriteMapAngle("Oulton", 270);
			Assert.Equal(270, SessionDetailsFile.ReadMapAngle("Oulton"));
		}
	}
}
