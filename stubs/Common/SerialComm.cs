// Stand-in for SelriNia.Common.SerialComm, the maker's serial port class (not here): the members the
// data transfer dialogs use, on port "COM<Port>". System.IO.Ports where it opens the port; where Mono
// cannot (a pseudo-terminal) the device path opened through Mono.Posix, with ioctl for the counts.
using System;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using Mono.Unix;
using Mono.Unix.Native;

namespace SelriNia.Common
{
	/// <summary>A serial port read and written in blocks of bytes.</summary>
	public class SerialComm
	{
		/// <summary>Stop bits (values as System.IO.Ports.StopBits).</summary>
		public enum StopBitT
		{
			StopBit_1 = 1,
			StopBit_2 = 2,
			StopBit_1_5 = 3
		}

		/// <summary>Parity (values as System.IO.Ports.Parity).</summary>
		public enum ParityT
		{
			Parity_None,
			Parity_Odd,
			Parity_Even,
			Parity_Mark,
			Parity_Space
		}

		private const int FIONREAD = 0x541B;
		private const int TIOCOUTQ = 0x5411;

		[DllImport("libc")]
		private static extern int ioctl(int fd, int request, out int count);

		private static readonly Encoding Bytes = Encoding.GetEncoding(28591);

		private SerialPort m_port;
		private UnixStream m_unix;

		public int Port { get; set; }
		public int Rate { get; set; }
		public int DataBits { get; set; }
		public StopBitT StopBits { get; set; }
		public ParityT Parity { get; set; }
		public int BufferSize { get; set; }
		/// <summary>Most bytes one Input takes; 0 takes all that are waiting.</summary>
		public int InputLen { get; set; }
		public int Timeout { get; set; }
		public bool RTS { get; set; }

		/// <summary>Opens or closes the port.</summary>
		public bool PortOpen
		{
			get { return m_port != null || m_unix != null; }
			set
			{
				if (value && !PortOpen)
				{
					string name = "COM" + Port;
					SerialPort port = new SerialPort(name, Rate, (System.IO.Ports.Parity)Parity, DataBits, (System.IO.Ports.StopBits)StopBits);
					port.RtsEnable = RTS;
					try
					{
						port.Open();
						m_port = port;
					}
					catch (IOException)
					{
						int fd = Syscall.open(name, OpenFlags.O_RDWR | OpenFlags.O_NOCTTY);
						if (fd < 0)
						{
							throw new IOException("Cannot open " + name);
						}
						m_unix = new UnixStream(fd, true);
					}
				}
				else if (!value && PortOpen)
				{
					if (m_port != null) m_port.Close();
					if (m_unix != null) m_unix.Close();
					m_port = null;
					m_unix = null;
				}
			}
		}

		/// <summary>Bytes received and not yet read.</summary>
		public int InBufferCount
		{
			get { return m_port != null ? m_port.BytesToRead : Count(FIONREAD); }
		}

		/// <summary>Bytes written and not yet sent.</summary>
		public int OutBufferCount
		{
			get { return m_port != null ? m_port.BytesToWrite : Count(TIOCOUTQ); }
		}

		private int Count(int request)
		{
			int count;
			ioctl(m_unix.Handle, request, out count);
			return count;
		}

		private Stream Stream
		{
			get { return m_port != null ? m_port.BaseStream : (Stream)m_unix; }
		}

		/// <summary>Reads the bytes waiting, at most InputLen of them.</summary>
		public void Input(out byte[] data)
		{
			int count = InBufferCount;
			if (InputLen > 0 && InputLen < count)
			{
				count = InputLen;
			}
			data = new byte[count];
			for (int read = 0; read < count; )
			{
				read += Stream.Read(data, read, count - read);
			}
		}

		/// <summary>Reads the bytes waiting as characters.</summary>
		public void Input(out string data)
		{
			byte[] bytes;
			Input(out bytes);
			data = Bytes.GetString(bytes);
		}

		/// <summary>Writes the characters as bytes.</summary>
		public void Output(string data)
		{
			Output(Bytes.GetBytes(data));
		}

		/// <summary>Writes the bytes.</summary>
		public void Output(byte[] data)
		{
			Stream.Write(data, 0, data.Length);
		}
	}
}
