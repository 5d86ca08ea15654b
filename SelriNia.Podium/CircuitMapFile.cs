/*
 * Stores a circuit's map file as two binary-serialized objects, the segment array and then the
 * CircuitMap, in DataPath\circuit\map.dat. Read takes them back in the same order, using a binder
 * for each so that stored type names resolve to the local types.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary; 

namespace SelriNia.Podium
{
	/// <summary>
	/// Summary description for CircuitMapFile.
	/// </summary>
	public class CircuitMapFile
	{
		private const string CIRCUIT_MAP_FILENAME = "map.dat";
		/// <summary>
		/// The default segment array has this many slots, all null.
		/// </summary>
		public const int MAX_SEGMENTS = 16;

		private string m_circuit;
		private MapSegment[] m_segments;
		private SelriNia.Podium.CircuitMap m_map;

		public CircuitMapFile(string circuit)
		{
			m_circuit = circuit;
			m_segments = new MapSegment[MAX_SEGMENTS];
		}

		public string FullName
		{
			get { return ProgramSettings.DataPath + "\\" + m_circuit + "\\" + CIRCUIT_MAP_FILENAME; }
		}

		public bool Exists
		{
			get { return File.Exists(FullName); }
		}

		public MapSegment[] Segments
		{
			get { return m_segments; }
			set { m_segments = value; }
		}

		public CircuitMap Map
		{
			get { return m_map; }
			set { m_map = value; }
		}

		public void Read()
		{
			BinaryFormatter bf = new BinaryFormatter();
			// The stream is opened before the try block, so a missing file throws to the caller.
			// Any failure while deserializing clears both fields instead of throwing.
			Stream file = new FileStream(FullName, FileMode.Open, FileAccess.Read, FileShare.Read);

			try
			{
				bf.Binder = new MapSegmentDeserializationBinder();
				m_segments = (MapSegment[]) bf.Deserialize(file);
				bf.Binder = new CircuitMapDeserializationBinder();
				m_map = (CircuitMap) bf.Deserialize(file);
			}
			catch (Exception)
			{
				m_segments = null;
				m_map = null;
			}
			finally
			{
				file.Close();
			}
		}

		public void Write()
		{
			BinaryFormatter bf = new BinaryFormatter();
			// FileMode.Create replaces any existing map; errors are passed up after the stream is
			// closed.
			Stream file = new FileStream(FullName, FileMode.Create, FileAccess.Write, FileShare.None);

			try 
			{
				bf.Serialize(file, m_segments);
				bf.Serialize(file, m_map);
			}
			catch
			{
				throw;
			}
			finally
			{
				file.Close();
			}
		}
	}

	/// <summary>
	/// Binds every type name to MapSegment, whatever assembly is recorded in the file.
	/// </summary>
	sealed class MapSegmentDeserializationBinder : SerializationBinder 
	{
		public override Type BindToType(string AssemblyName, String TypeName) 
		{
			return typeof(MapSegment);
		}	
	}

	sealed class CircuitMapDeserializationBinder : SerializationBinder 
	{
		public override Type BindToType(string AssemblyName, String TypeName) 
		{
			// A null result for framework types leaves them to the formatter's default resolution;
			// all other names bind to CircuitMap.
			if (TypeName.StartsWith("System.")) return null;
			return typeof(CircuitMap);
		}	
	}
}
