using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using SelriNia.Common;

namespace SelriNia.Podium
{
	/// <summary>
	/// Summary description for DataDownloadDialog.
	/// </summary>
	public class SWIS10DataTransferDialog : System.Windows.Forms.Form
	{
		private const int MAX_TRIES = 5;

		private const int TX_BLOCK_SIZE = 128;
		private const int LO_RX_BLOCK_SIZE = 128;
		private const int HI_RX_BLOCK_SIZE = 2048;

		private const int FRAME_SIZE = 16;
		/// <summary>
		/// 128 / 16 gives 8 frames in each transmitted block.
		/// </summary>
		private const int TX_FRAMES_PER_BLOCK = TX_BLOCK_SIZE / FRAME_SIZE;

		private const string READ_SERIAL_COMMAND = "4444";
		private const string MEMORY_DUMP_COMMAND = "5";
		private const string READ_PARAMS_COMMAND = "6";
		private const string WRITE_PARAMS_COMMAND = "7";
		private const string CLEAR_UPLOAD_COMMAND = "8";
		private const string WRITE_HEX_FILE_COMMAND = "U";
		private const string PROGRAM_START_COMMAND = "*";
		private const string WRITE_HEX_VERIFY_COMMAND = "V";
		private const int PROGRAM_START_ADDRESS = 512;
		private const string ACK_COMMAND = "a";
		private const string NAK_COMMAND = "n";

		private const string DUMP_FILE = "SWIS10Mk2.pdx";

		public enum DataTransfer
		{
			None = 0,
			MemoryDump = 1,
			ReadParameters = 2,
			WriteParameters = 3, 
			WriteHexFile = 4
		}
		private DataTransfer m_transfer = DataTransfer.None;

		private const byte PRODUCT_CODE = 240;

		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox grpStatus;
		private System.Windows.Forms.Label lblInstruction;
		private System.Windows.Forms.ProgressBar prbTransfer;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Timer tmrTimeout;
		private System.ComponentModel.IContainer components;

		private SerialComm SerialPort;
		private int m_ticks = 0;
		private bool m_cancel = false;

		private byte[,] m_memorydump;
		private byte[] m_parameters;
		private IntelHex32File m_hexfile;
		private int m_serialnumber;
		private byte m_softwarerevision;

		private ResourceManager ResMgr;

		private int m_rxblocksize;
		private int m_rxframesperblock;

		public SWIS10DataTransferDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);

			// Set text constants in form controls according to language
			btnOK.Text = ResMgr.GetString("btnOK");
			btnCancel.Text = ResMgr.GetString("btnCancel");
			grpStatus.Text = ResMgr.GetString("grpStatus");
			lblInstruction.Text = ResMgr.GetString("lblInstruction");
			lblStatus.Text = ResMgr.GetString("lblStatusReady");

			ResourceManager helpResMgr = new ResourceManager("SelriNia.Podium.PodiumHelpStrings", typeof(PodiumPlus).Assembly);

			if(ProgramSettings.Port == (int)PortNos.COM1 ||
				ProgramSettings.Port == (int)PortNos.COM2)
			{
				m_rxblocksize = LO_RX_BLOCK_SIZE;
			}
			else
			{
				m_rxblocksize = HI_RX_BLOCK_SIZE;
			}
			// This gives 8 frames per block for COM1 and COM2, and 128 frames for other ports.
			m_rxframesperblock = m_rxblocksize / FRAME_SIZE;


			// Set up Serial port
			SerialPort = new SerialComm();
			SerialPort.Port = ProgramSettings.Port;
			SerialPort.Rate = 19200;
			SerialPort.DataBits = 8;
			SerialPort.StopBits = SerialComm.StopBitT.StopBit_1;
			SerialPort.Parity = SerialComm.ParityT.Parity_None;
			// The buffer holds two received blocks, each with its check byte appended.
			SerialPort.BufferSize = 2 * m_rxblocksize;
			SerialPort.InputLen = 0;
			SerialPort.Timeout = 1;
			SerialPort.RTS = true;
		}

		// Function to define the type of data transfer to be performed
		// by Podium Plus after Dialog Form closes
		public DataTransfer Action
		{
			get
			{
				return m_transfer;
			}
			set
			{
				m_transfer = value;
				switch(m_transfer)
				{
					case DataTransfer.MemoryDump:
						// Change dialog title
						this.Text = "SWIS10 " + ResMgr.GetString("frmDataDownload");
						break;
					case DataTransfer.ReadParameters:
						// Change dialog title
						this.Text = "SWIS10 " + ResMgr.GetString("frmConfigDownload");
						break;
					case DataTransfer.WriteParameters:
						// Change dialog title
						this.Text = "SWIS10 " + ResMgr.GetString("frmConfigUpload");
						break;
					case DataTransfer.WriteHexFile:
						// Change dialog title
						this.Text = "SWIS10 " + ResMgr.GetString("frmHexFileUpload");
						break;
					default:
						break;
				}
			}
		}

		public byte[,] MemoryDump
		{
			get
			{
				return m_memorydump;
			}
		}

		public ParameterFrame Parameters
		{
			get
			{
				return new ParameterFrame(m_parameters);
			}
			set
			{
				m_parameters = value.ToByteArray();
			}
		}

		public IntelHex32File HexFile
		{
			set
			{
				m_hexfile = value;
			}
		}
		public int SerialNumber
		{
			get
			{
				return m_serialnumber;
			}
		}

		public byte SoftwareRevision
		{
			get
			{
				return m_softwarerevision;
			}
		}

		public bool ShowProgressBar
		{
			get
			{
				return prbTransfer.Visible;
			}
			set
			{
				if(value)
				{
					prbTransfer.Visible = true;
					grpStatus.Height = 72;
					this.Height = 176;
				}
				else
				{
					prbTransfer.Visible = false;
					grpStatus.Height = 40;
					this.Height = 144;
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpStatus = new System.Windows.Forms.GroupBox();
			this.lblStatus = new System.Windows.Forms.Label();
			this.prbTransfer = new System.Windows.Forms.ProgressBar();
			this.lblInstruction = new System.Windows.Forms.Label();
			this.tmrTimeout = new System.Windows.Forms.Timer(this.components);
			this.grpStatus.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(168, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(168, 40);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// grpStatus
			// 
			this.grpStatus.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.lblStatus,
																					this.prbTransfer});
			this.grpStatus.Location = new System.Drawing.Point(8, 64);
			this.grpStatus.Name = "grpStatus";
			this.grpStatus.Size = new System.Drawing.Size(240, 72);
			this.grpStatus.TabIndex = 2;
			this.grpStatus.TabStop = false;
			this.grpStatus.Text = "Status";
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(8, 16);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(224, 16);
			this.lblStatus.TabIndex = 1;
			this.lblStatus.Text = "Ready";
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// prbTransfer
			// 
			this.prbTransfer.Location = new System.Drawing.Point(8, 40);
			this.prbTransfer.Name = "prbTransfer";
			this.prbTransfer.Size = new System.Drawing.Size(224, 24);
			this.prbTransfer.TabIndex = 0;
			// 
			// lblInstruction
			// 
			this.lblInstruction.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInstruction.Location = new System.Drawing.Point(24, 16);
			this.lblInstruction.Name = "lblInstruction";
			this.lblInstruction.Size = new System.Drawing.Size(136, 40);
			this.lblInstruction.TabIndex = 3;
			this.lblInstruction.Text = "Connect PC to data logger and click OK";
			this.lblInstruction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tmrTimeout
			// 
			this.tmrTimeout.Tick += new System.EventHandler(this.tmrTimeout_Tick);
			// 
			// SWIS10DataTransferDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(258, 144);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblInstruction,
																		  this.grpStatus,
																		  this.btnCancel,
																		  this.btnOK});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DataTransferDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DataTransferDialog";
			this.grpStatus.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void tmrTimeout_Tick(object sender, System.EventArgs e)
		{
			// Each tick is 250 ms, and it only advances while the wait loops pump messages through
			// DoEvents. Every wait resets the count to zero first.
			m_ticks++;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Perform communications on click of OK

			int i, j, k, recordcount;
			byte[,] parameters;

			bool ok = false;

			// Disable OK button
			btnOK.Enabled = false;

			// Set timeout interval
			tmrTimeout.Interval = 250;
			// The timer keeps running for the whole transfer because every timeout below counts
			// its ticks.
			tmrTimeout.Enabled = true;

			try
			{
				// Open serial port
				OpenSerialPort();

				// Show status message
				lblStatus.Text = ResMgr.GetString("lblStatusConnecting");

				// Clear anything in input port
				ClearInputPort();

				// Then perform requested statement
				switch(m_transfer)
				{
					case DataTransfer.MemoryDump:
						// Show status message
						lblStatus.Text = ResMgr.GetString("lblStatusReadingData");
						recordcount = SendReadCommand(MEMORY_DUMP_COMMAND);
						m_memorydump = ReadData(recordcount);
						break;

					case DataTransfer.ReadParameters:
						// Show status message
						lblStatus.Text = ResMgr.GetString("lblStatusReadingParameters");
						ReadSerialNumber();
						recordcount = SendReadCommand(READ_PARAMS_COMMAND);
						parameters = ReadData(recordcount);
						// Trim excess bytes
						k = 0;
						// The array has recordcount * m_rxblocksize bytes, the same number of
						// elements as the frames array, so k never runs past the end. For example,
						// 2 blocks of 128 bytes gives 256 bytes copied from a 16 x 16 array.
						m_parameters = new byte[recordcount * m_rxblocksize];
						for(i=0; i <= parameters.GetUpperBound(0); i++)
						{
							for(j=0; j <= parameters.GetUpperBound(1); j++)
							{
								m_parameters[k] = parameters[i,j];
								k++;
							}
						}
						break;

					case DataTransfer.WriteParameters:
						// Show status message
						lblStatus.Text = ResMgr.GetString("lblStatusWritingParameters");
						SendWriteCommand(WRITE_PARAMS_COMMAND);
						WriteBlock(m_parameters);
						// The clear command is sent without waiting for a reply.
						SerialPort.Output(CLEAR_UPLOAD_COMMAND);
						break;

					case DataTransfer.WriteHexFile:
						WriteHexFile();
						break;

					default:
						break;
				}

				ok = true;
			}
			catch(Exception ex)
			{
				if(!m_cancel)
				{
					MessageBox.Show(ResMgr.GetString("errDownloadFailed") + ex.Message,
						ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			finally
			{
				// The port is closed after success, failure and cancel alike.
				SerialPort.PortOpen = false;
			}
			
			DialogResult res;
			// The result is OK on success, Cancel after a confirmed cancel, and Abort after any
			// other failure; setting it closes the dialog.
			if(ok)
			{
				res = DialogResult.OK;
			}
			else if(m_cancel)
			{
				res = DialogResult.Cancel;
			}
			else
			{
				res = DialogResult.Abort;
			}
			this.DialogResult = res;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Return DialogResult.Cancel and close
			if(btnOK.Enabled)
			{
				this.DialogResult = DialogResult.Cancel;
				// Or otherwise, set flag to allow cancelling of data
				// transfer at next opportunity
			}
			else
			{
				m_cancel = true;
			}
		}

		private void OpenSerialPort()
		{
			try
			{
				// Open COM port if necessary
				if(!SerialPort.PortOpen)
				{
					SerialPort.PortOpen = true;
				}
			}
			catch
			{
				// Failed to open com port: throw exception
				throw new Exception(ResMgr.GetString("errOpeningPort"));
			}
		}

		/// <summary>
		/// The first loop drains bytes until a full tick passes with nothing arriving. The second
		/// loop ACKs any block the logger is still sending, until no data arrives within about two
		/// ticks.
		/// </summary>
		private void ClearInputPort()
		{
			// Clear anything in input port

			// 1 byte at a time
			SerialPort.InputLen = 0;
			byte[] input;
			do
			{
				SerialPort.Input(out input);
				m_ticks = 0;
				while(m_ticks < 1)
				{
					System.Windows.Forms.Application.DoEvents();
				}
			}
			while(SerialPort.InBufferCount > 0);

			// Now empty the buffer of 1 full block
			do
			{
				SerialPort.Input(out input);
				SerialPort.Output(ACK_COMMAND);
				m_ticks = 0;
				while(SerialPort.InBufferCount < (m_rxblocksize+1))
				{
					System.Windows.Forms.Application.DoEvents();
					if(m_ticks > 1) break;
					// Exit if cancel button pressed
					// (might happen if transfer has ended)
				}
				if(m_cancel)
				{
					DialogResult res = MessageBox.Show(ResMgr.GetString("msgCancelDownload"),
						ResMgr.GetString("ProgramName"), MessageBoxButtons.YesNo,
						MessageBoxIcon.Question);
					if(res == DialogResult.Yes)
					{
						throw new Exception("Data download cancelled");
					}
					m_cancel = false;
				}
			}
			while(SerialPort.InBufferCount > 0);
		}

		private int SendReadCommand(string command)
		{
			// Sends read command and returns number of records following

			int records = 0;
			try
			{
				// Up to MAX_TRIES to send the command
				int i=0;
				while(i < MAX_TRIES)
				{
					// Send command
					SerialPort.Output(command);

					// Wait for response
					m_ticks = 0;
					// The reply must be exactly 3 bytes. Any other count at the first tick is
					// flushed and counted as a failed try.
					while(SerialPort.InBufferCount != (0 + 3))
					{
						System.Windows.Forms.Application.DoEvents();
						if(m_ticks > 0)
						{
							// Count this as another try
							i++;
							// Clear input port
							byte[] stale;
							SerialPort.Input(out stale);
							break;
						}
					}
					
					// If no time-out, break out of loop
					if(m_ticks == 0) break;
				}
				if(i == MAX_TRIES)
				{
					throw new Exception(ResMgr.GetString("errNoResponse"));
				}

				// Otherwise
				// Clear input port
				byte[] input;
				SerialPort.Input(out input);
				
				// Return value of next 2 bytes, echoed command char
				int length = input[2]*256 + input[1];
				records = length / m_rxframesperblock;
				if((length % m_rxframesperblock) > 0)
				{
					records++;
				}
			}
			catch
			{
				throw;
			}

			return records;
		}

		private byte[,] ReadData(int blocks)
		{
			// Read one block at a time
			
			byte[,] data;

			try
			{	
				// Set up progress bar
				prbTransfer.Value = 0;
				prbTransfer.Minimum = 0;
				prbTransfer.Maximum = blocks;

				// Size data array to contain data
				data = new byte[blocks*m_rxframesperblock, FRAME_SIZE];
				
				// Tell serial port that extra char will follow at the end of block
				SerialPort.InputLen = m_rxblocksize + 1;

				// Send ACK char
				SerialPort.Output(ACK_COMMAND);

				// Loop for each block of data
				byte[] input;
				for(int block = 0; block < blocks; block++)
				{
					input = ReadBlock();

					// Ensure entire block has been received
					if(input.Length < (m_rxblocksize+1))
					{
						// Comms failed - no data received
						throw new Exception(ResMgr.GetString("errNoResponse"));
					}

					// Split into frames and store in Data array for return
					int recordnum = block*m_rxframesperblock;
					int k=0;
					for(int i = recordnum; i < recordnum+m_rxframesperblock; i++)
					{
						for(int j=0; j < FRAME_SIZE; j++)
						{
							data[i,j] = input[k];
							k++;
						}
					}
					
					// Wait for cancel button to be pressed
					if(m_cancel)
					{
						DialogResult res = MessageBox.Show(ResMgr.GetString("msgCancelDownload"),
							ResMgr.GetString("ProgramName"), MessageBoxButtons.YesNo,
							MessageBoxIcon.Question);
						if(res == DialogResult.Yes)
						{
							throw new Exception("Data download cancelled");
						}
						m_cancel = false;
					}
				
					// Update progress bar
					prbTransfer.Value = block;
				}
			}
			catch
			{
				throw;
			}

			return data;
		}

		private byte[] ReadBlock()
		{
			// Reads a block from the serial port

			byte[] input = null;
			int tries = 0;
			bool ok = false;

			while((tries < MAX_TRIES)&(!ok))
			{
				// Flag that we're happy with the data
				bool retry = false;

				// Wait for entire block (including last char) to arrive
				m_ticks = 0;
				while(SerialPort.InBufferCount != (m_rxblocksize+1))
				{
					System.Windows.Forms.Application.DoEvents();
					// Allow for the time the block takes at the baud rate (10 bits per byte)
					if(m_ticks > 1 + ((m_rxblocksize+1) * 10 * 1000) / (SerialPort.Rate * tmrTimeout.Interval))
					{
						retry = true;
						tries++;

						if(tries < MAX_TRIES)
						{
							// Avoid going in another loop				
							SerialPort.InputLen = 0;
							SerialPort.Input(out input);

							// Then get things going again
							// signal to stop transmission, as if data is bad
							SerialPort.InputLen = m_rxblocksize + 1;
							SerialPort.Output(NAK_COMMAND);
							break;
						}
						else
						{
							// Abort attempt to receive block
							break;
						}
					}
				}
				
				// Receive block
				if(!retry)
				{
					// First read it all in
					SerialPort.Input(out input);

					// Then verify entire block
					int check = 0;
					for(int i = 0; i < m_rxblocksize; i++)
					{
						// The block is accepted only if the XOR of its bytes equals the extra byte
						// that follows it.
						check = check ^ input[i];
					}
					if(check == input[m_rxblocksize])
					{
						// Data OK
						// Send ACK char
						SerialPort.Output(ACK_COMMAND);
						ok = true;
					}
					else
					{
						// Data corrupted
						tries++;
						if(tries < MAX_TRIES)
						{
							// signal to resend data
							SerialPort.Output(NAK_COMMAND);
						}
						else
						{
							// Comms failed - data corrupt
							throw new Exception(ResMgr.GetString("errDataDownload"));
						}
					}
				}
			}
			// When every try times out, this returns the partial data from the last flush.
			// ReadData's length check turns that into a failure.
			return input;
		}

		private void ReadSerialNumber()
		{
			// Reads serial number memory location

			try
			{
				// Up to MAX_TRIES to send the command
				int i=0;
				byte[] input;
				while(i < MAX_TRIES)
				{
					// Send command
					SerialPort.Output(READ_SERIAL_COMMAND);

					// Wait for response
					m_ticks = 0;
					while(SerialPort.InBufferCount != (0 + 3))
					{
						System.Windows.Forms.Application.DoEvents();
						if(m_ticks > 0)
						{
							// Count this as another try
							i++;
							// Clear input port
							SerialPort.Input(out input);
							break;
						}
					}
					
					// If no time-out, break out of loop
					if(m_ticks == 0) break;
				}
				if(i == MAX_TRIES)
				{
					throw new Exception(ResMgr.GetString("errNoResponse"));
				}


				// Otherwise, read serial number
				byte[] output;
				SerialPort.Input(out output);
				
				// Return serial number
				m_serialnumber = output[0]*256 + output[1];
				m_softwarerevision = output[2];
			}
			catch
			{
				throw;
			}
		}

		private void SendWriteCommand(string command)
		{
			try
			{
				// Send command
				SerialPort.Output(command);

				// Send product code
				byte[] data = new byte[1];
				data[0] = PRODUCT_CODE;
				SerialPort.Output(data);

				// Wait for complete transmission
				m_ticks = 0;
				// Up to about five ticks are allowed for the command and product code to leave the
				// port.
				while(SerialPort.OutBufferCount != 0)
				{
					System.Windows.Forms.Application.DoEvents();
					if(m_ticks > 5)
					{
						throw new Exception(ResMgr.GetString("errNoResponse"));
					}
				}
			}
			catch
			{
				throw;
			}
		}

		private bool WriteBlock(byte[] block)
		{
			// Writes a block to the serial port

			try
			{
				// Flag that we are trying to transmit
				bool ok = false;

				// Clear anything in input buffer - should be 'a'
				byte[] input;
				SerialPort.Input(out input);

				// The output is always TX_BLOCK_SIZE data bytes plus a check byte. Shorter input
				// is padded with zeros and longer input is cut to the first 128 bytes.
				byte[] output = new byte[(TX_BLOCK_SIZE+1)];

				// Add block contents to output byte array
				byte check=0;
				int i;
				for(i=0; i < (output.Length-1); i++)
				{
					if(i < block.Length)
					{
						output[i] = block[i];
					}
					else
					{
						// Pad block with zero value bytes
						output[i] = 0;
					}
					check = (byte)(check ^ output[i]);
				}
				// Last byte is XOR check
				output[output.Length-1] = check;

				// Don't try more than MAX_TRIES times to send data
				for(i=0; i < MAX_TRIES; i++)
				{
					// Transmit
					SerialPort.Output(output);

					// Wait for transmission to complete
					while(SerialPort.OutBufferCount != 0)
					{
						System.Windows.Forms.Application.DoEvents();
					}
					
					// Wait for response
					while(SerialPort.InBufferCount < 1)
					{
						System.Windows.Forms.Application.DoEvents();
						// No limit on timeout since upload occurs over
						// modem connection (!)
					}
					string cmd;
					SerialPort.Input(out cmd);
					// Any reply other than the ACK character counts as a failed try, and the same
					// block is sent again.
					if(cmd == ACK_COMMAND)
					{
						break;
					}
				}
				if(i == MAX_TRIES)
				{
					throw new Exception(ResMgr.GetString("errNoResponse"));
				}

				ok = true;
				// This returns true or throws; it never returns false, so the callers' failure
				// branches are never taken.
				return ok;
			}
			catch
			{
				throw;
			}
		}

		private void WriteHexFile()
		{
			// Writes Hex file into data logger

			if(m_hexfile != null)
			{
				try
				{
					byte[] input;
					string cmd="";
		
					// Clear anything in serial port input buffer
					SerialPort.InputLen = 0;

					// Use this to send write initiation command until an answer
					// is received.
					// If no answer is received after a long time, offer to cancel
					// the upload process, if necessary forcing the unlogger into
					// programming mode (requires power cycling)
					DialogResult res;
					do
					{
						// Clear anything in input
						SerialPort.Input(out input);

						// Then send Upload command
						SerialPort.Output(WRITE_HEX_FILE_COMMAND);

						// Wait
						m_ticks = 0;
						while(m_ticks < 1)
						{
							System.Windows.Forms.Application.DoEvents();
						}

						// And see if we have a response
						SerialPort.Input(out cmd);

						// If cancel button pressed, offer opportunity to abort
						if(m_cancel)
						{
							res = MessageBox.Show(ResMgr.GetString("msgCancelUpload"),
								ResMgr.GetString("ProgramName"), MessageBoxButtons.YesNo,
								MessageBoxIcon.Question);
							if(res == DialogResult.Yes)
							{
								throw new Exception("Hex File upload cancelled");
							}
							m_cancel = false;
						}
					}
					while(cmd != WRITE_HEX_FILE_COMMAND);
					

					lblStatus.Text = ResMgr.GetString("lblStatusWritingHexFile");

					// Empty input buffer
					SerialPort.Output(PROGRAM_START_COMMAND);
					while(SerialPort.OutBufferCount != 0)
					{
						System.Windows.Forms.Application.DoEvents();
					}
					SerialPort.Input(out input);

					// Determine total number of blocks to transmit
					int length = m_hexfile.MaxAddress + 1 - PROGRAM_START_ADDRESS;
					int blocks;
					if((length % TX_BLOCK_SIZE) == 0)
					{
						blocks = length / TX_BLOCK_SIZE;
					}
					else
					{
						blocks = length / TX_BLOCK_SIZE + 1;
					}

					// When unlogger receives programming confirmation
					// initialise transfer by sending programming details:
					// Transfer type (first byte, 0x02)
					input = new byte[(TX_BLOCK_SIZE+1)];
					input[0] = 0x02;
					input[1] = 0x00;
					input[2] = 0x00;
					input[3] = (byte)blocks;
					if(WriteBlock(input))
					{
						// Set up progress bar
						prbTransfer.Value = 0;
						prbTransfer.Minimum = 0;
						prbTransfer.Maximum = blocks;

						for(int i=0; i < blocks; i++)
						{
							// Get block to transmit
							input = m_hexfile.DataBlock(PROGRAM_START_ADDRESS + i*TX_BLOCK_SIZE, TX_BLOCK_SIZE);
							if(!WriteBlock(input))
							{
								throw new Exception(ResMgr.GetString("errUploadFailed"));
							}

							// Update progress bar
							prbTransfer.Value = i;
							
							// Wait for cancel button to be pressed
							if(m_cancel)
							{
								res = MessageBox.Show(ResMgr.GetString("msgCancelUpload"),
									ResMgr.GetString("ProgramName"), MessageBoxButtons.YesNo,
									MessageBoxIcon.Question);
								if(res == DialogResult.Yes)
								{
									throw new Exception("Hex File upload cancelled");
								}
								m_cancel = false;
							}
						
							// No verify character is awaited after the last block.
							if(i != (blocks-1))
							{
								// Wait for programming verification command
								while(SerialPort.InBufferCount < 1)
								{
									System.Windows.Forms.Application.DoEvents();
									// Don't bother with timeout... there is none!
								}
								
								// And read it
								SerialPort.Input(out cmd);
								if(cmd != WRITE_HEX_VERIFY_COMMAND)
								{
									throw new Exception(ResMgr.GetString("errHexVerifyFailed"));
								}
							}
						}
					}
					else
					{
						throw new Exception(ResMgr.GetString("errUploadFailed"));
					}
				}
				catch
				{
					throw;
				}
			}
		}
	}
}
