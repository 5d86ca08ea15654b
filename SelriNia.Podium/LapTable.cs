using System.IO;

namespace SelriNia.Podium
{
	/// <summary>
	/// The lap table of a session file: the frame address of each lap's lap-end frame.
	/// It follows the parameter frame.
	/// </summary>
	public class LapTable
	{
		private const int LAP_TABLE_START = 64;
		private const int LAP_TABLE_ENTRIES = 96;

		private int[] m_frameaddress = new int[LAP_TABLE_ENTRIES];

		public LapTable(FileStream stream)
		{
			// 96 entries of two bytes each: 192 bytes from offset 64.
			byte[] table = new byte[LAP_TABLE_ENTRIES * 2];
			stream.Seek(LAP_TABLE_START, SeekOrigin.Begin);
			stream.Read(table, 0, table.Length);
			for (int i = 0; i < LAP_TABLE_ENTRIES; i++)
			{
				// Low byte first: bytes 0x34, 0x12 give 0x1234.
				m_frameaddress[i] = table[i*2] + table[i*2+1]*256;
			}
		}

		public int FrameAddress(int index)
		{
			// Index must be 0 to 95.
			return m_frameaddress[index];
		}
	}
}
