using System;
using System.IO;
using System.Xml;

namespace SelriNia.Podium
{
	/// <summary>
	/// Keeps each session's details in an XML file beside its .pdm file (the same file travels
	/// with an exported session) and each circuit's map angle in its folder.
	/// </summary>
	public class SessionDetailsFile
	{
		private const string DETAILS_EXTENSION = ".xml";
		private const string MAP_ANGLE_FILENAME = "mapangle.txt";

		// XML element names:
		private const string ELEMENT_ROOT = "session";
		private const string ELEMENT_CIRCUIT = "circuit";
		private const string ELEMENT_SESSION = "name";
		private const string ELEMENT_DRIVER = "driver";
		private const string ELEMENT_WEATHER = "weather";
		private const string ELEMENT_TRACK = "track";
		private const string ELEMENT_COMMENT = "comment";
		private const string ELEMENT_OFFSET = "offset";

		private static string FileName(string circuit, string session)
		{
			// DataPath is joined without a separator, so it must end with one. For example,
			// circuit "A" and session "B" give DataPath + "A\B.xml".
			return ProgramSettings.DataPath + circuit + "\\" + session + DETAILS_EXTENSION;
		}

		private static string MapAngleFileName(string circuit)
		{
			return ProgramSettings.DataPath + circuit + "\\" + MAP_ANGLE_FILENAME;
		}

		/// <summary>
		/// Reads a session's details (defaults when none are stored).
		/// </summary>
		public static SessionDetails Read(string circuit, string session)
		{
			// The names stored in the file are replaced by the caller's, so a renamed or moved
			// file still reports where it lives now.
			SessionDetails details = Import(FileName(circuit, session));
			details.Circuit = circuit;
			details.Session = session;
			return details;
		}

		/// <summary>
		/// Stores a session's details.
		/// </summary>
		public static void Write(SessionDetails details)
		{
			Write(details, FileName(details.Circuit, details.Session));
		}

		/// <summary>
		/// Reads a details file (an exported one); Circuit is null when there is none.
		/// </summary>
		public static SessionDetails Import(string filename)
		{
			// Circuit stays null unless the file exists and has a circuit element. Missing
			// elements keep their defaults, unknown ones are ignored, and int.Parse throws on an
			// offset that is not an integer.
			SessionDetails details = new SessionDetails(null, null);
			if (File.Exists(filename))
			{
				XmlDocument document = new XmlDocument();
				using (FileStream stream = File.OpenRead(filename))
				{
					document.Load(stream);
				}
				foreach (XmlNode node in document.DocumentElement.ChildNodes)
				{
					switch (node.Name)
					{
						case ELEMENT_CIRCUIT: details.Circuit = node.InnerText; break;
						case ELEMENT_SESSION: details.Session = node.InnerText; break;
						case ELEMENT_DRIVER: details.Driver = node.InnerText; break;
						case ELEMENT_WEATHER: details.Weather = node.InnerText; break;
						case ELEMENT_TRACK: details.Track = node.InnerText; break;
						case ELEMENT_COMMENT: details.Comment = node.InnerText; break;
						case ELEMENT_OFFSET: details.Offset = int.Parse(node.InnerText); break;
					}
				}
			}
			return details;
		}

		/// <summary>
		/// Writes a session's details as folder + name + ".xml" (folder ends with a separator).
		/// </summary>
		public static void Export(string circuit, string session, string folder, string name)
		{
			// Details are read first, so the exported file carries the current circuit and session
			// names. A session with no details still exports a file of defaults.
			Write(Read(circuit, session), folder + name + DETAILS_EXTENSION);
		}

		/// <summary>
		/// Nothing to do: the details went with the circuit's folder.
		/// </summary>
		public static void DeleteCircuit(string circuit)
		{
		}

		/// <summary>
		/// Nothing to do: the details moved with the circuit's files.
		/// </summary>
		public static void RenameCircuit(string oldCircuit, string newCircuit)
		{
		}

		public static void DeleteSession(string circuit, string session)
		{
			// File.Delete does not throw when the file is absent, so sessions without details need
			// no check.
			File.Delete(FileName(circuit, session));
		}

		public static void RenameSession(string circuit, string oldSession, string newSession)
		{
			Move(FileName(circuit, oldSession), FileName(circuit, newSession));
		}

		public static void MoveSession(string session, string fromCircuit, string toCircuit)
		{
			Move(FileName(fromCircuit, session), FileName(toCircuit, session));
		}

		/// <summary>
		/// Reads the angle the circuit's map is turned through (0 when none is stored).
		/// </summary>
		public static int ReadMapAngle(string circuit)
		{
			string filename = MapAngleFileName(circuit);
			// int.Parse throws if the stored text is not an integer.
			return File.Exists(filename) ? int.Parse(File.ReadAllText(filename)) : 0;
		}

		public static void WriteMapAngle(string circuit, int angle)
		{
			File.WriteAllText(MapAngleFileName(circuit), angle.ToString());
		}

		private static void Move(string from, string to)
		{
			if (File.Exists(from))
			{
				// File.Move fails when the target exists, so details already at the target are
				// replaced. When the source has none, the target is left as it is.
				File.Delete(to);
				File.Move(from, to);
			}
		}

		private static void Write(SessionDetails details, string filename)
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement(ELEMENT_ROOT);
			document.AppendChild(root);
			AddElement(root, ELEMENT_CIRCUIT, details.Circuit);
			AddElement(root, ELEMENT_SESSION, details.Session);
			AddElement(root, ELEMENT_DRIVER, details.Driver);
			AddElement(root, ELEMENT_WEATHER, details.Weather);
			AddElement(root, ELEMENT_TRACK, details.Track);
			AddElement(root, ELEMENT_COMMENT, details.Comment);
			AddElement(root, ELEMENT_OFFSET, details.Offset.ToString());
			// File.Create truncates an existing file, so no part of an older, longer document
			// survives.
			using (FileStream stream = File.Create(filename))
			{
				document.Save(stream);
			}
		}

		private static void AddElement(XmlElement parent, string name, string value)
		{
			XmlElement element = parent.OwnerDocument.CreateElement(name);
			// InnerText escapes markup characters, so a comment holding "<" or "&" reads back
			// unchanged.
			element.InnerText = value;
			parent.AppendChild(element);
		}
	}
}
