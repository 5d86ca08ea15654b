/*
 * Implements a modal dialog that talks to an RCA40 data logger over a serial link, plus a helper
 * that turns the logger's raw memory image into a session layout. Pressing OK runs the transfer
 * chosen through Action: a memory dump (read every block, save the raw image, convert it, then
 * bump the logger's session counter), a parameter read, or a parameter write. Every exchange is
 * built from SendCommand, ReadData, ReadBlock and WriteBlock, which share the port object and the
 * m_ticks counter. They wait by pumping Application.DoEvents until a 250 ms timer has advanced
 * m_ticks far enough. Failures surface as exceptions that btnOK_Click turns into the dialog's
 * result.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Text;   
namespace SelriNia.Podium
{
    /// <summary>
    /// Callers set Action, and for a write also Parameters, before showing the dialog; afterwards
    /// they read MemoryDump or Parameters according to DialogResult.
    /// </summary>
    public class RCA40DataTransferDialog : Form
    {
        #region Constants

        /// <summary>
        /// Retry limit shared by command, block read and block write; a retry resends the command
        /// or a NAK to the logger.
        /// </summary>
        private const int MAX_TRIES = 5;
        /// <summary>
        /// Payload bytes per block on the wire; each block is followed by one XOR checksum byte, so
        /// 129 bytes travel per block.
        /// </summary>
        private const int BLOCK_SIZE = 128;
        private const int FRAME_SIZE = 8;
        /// <summary>
        /// 128 / 8 = 16 frames per block, used to turn the logger's frame count into blocks and to
        /// place each block into the frame array.
        /// </summary>
        private const int FRAMES_PER_BLOCK = BLOCK_SIZE / FRAME_SIZE;

        // commands recognised by RCA40 Data Logger
        private const string MEMORY_DUMP_COMMAND = "5";
        /// <summary>
        /// Each command is sent as a single character string through SerialComm.Output.
        /// </summary>
        private const string READ_PARAMS_COMMAND = "6";
        private const string WRITE_PARAMS_COMMAND = "7";
        private const string CLEAR_UPLOAD_COMMAND = "8";

        // confirmation flags
        private const string ACK_COMMAND = "a";
        /// <summary>
        /// The a and n characters answer each received block: a accepts it and asks for the next, n
        /// asks for the same block again.
        /// </summary>
        private const string NAK_COMMAND = "n";

        // product code must match product code in firmware
        private const byte PRODUCT_CODE = 0xFF;

        // file paths
        private const string DUMP_FILE = "RCA40.dmp";

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// None leaves the title unchanged, and btnOK_Click then opens the port and reports OK
        /// without moving any data.
        /// </summary>
        public enum DataTransfer : int
        {
            None = 0,
            MemoryDump,
            ReadParameters,
            WriteParameters
        }

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpStatus;
        private System.Windows.Forms.Label lblInstruction;
        private System.Windows.Forms.ProgressBar prbTransfer;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Timer tmrTimeout;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// One port object is shared by every transfer step; btnOK_Click opens it and its finally
        /// block closes it.
        /// </summary>
        private SelriNia.Common.SerialComm SerialPort;
        /// <summary>
        /// Advanced by tmrTimeout_Tick every 250 ms once OK is pressed; each wait loop clears it
        /// and compares it with a small threshold to time out.
        /// </summary>
        private int m_ticks;
        /// <summary>
        /// Set by Cancel while a transfer runs; ReadData polls it between blocks and btnOK_Click
        /// uses it to hide the error message.
        /// </summary>
        private bool m_cancel;
        private DataTransfer m_transfer = DataTransfer.None;
        /// <summary>
        /// Assigned only by the memory-dump path of btnOK_Click, so it stays null after any other
        /// transfer or a failure.
        /// </summary>
        private byte[,] m_memorydump;
        /// <summary>
        /// Flat parameter bytes, filled by ReadParameters (blocks × 128 bytes) or by the Parameters
        /// setter, and sent by WriteBlock, which pads or trims to 128 bytes.
        /// </summary>
        private byte[] m_parameters;
        private System.Resources.ResourceManager ResMgr;

        /// <summary>
        /// Localises the captions from the PodiumStrings resources and sets the link to 19200 baud,
        /// 8 data bits, no parity, one stop bit on the port from ProgramSettings.
        /// </summary>
        public RCA40DataTransferDialog()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            ResMgr = new System.Resources.ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);

            this.btnOK.Text = ResMgr.GetString("btnOK");
            this.btnCancel.Text = ResMgr.GetString("btnCancel");
            this.grpStatus.Text = ResMgr.GetString("grpStatus");
            this.lblInstruction.Text = ResMgr.GetString("lblInstruction");
            this.lblStatus.Text = ResMgr.GetString("lblStatusReady");

            System.Resources.ResourceManager help_strings = new System.Resources.ResourceManager("SelriNia.Podium.PodiumHelpStrings", typeof(PodiumPlus).Assembly);

            SerialPort = new SelriNia.Common.SerialComm();
            SerialPort.Port = ProgramSettings.Port;
            SerialPort.Rate = 19200;
            SerialPort.DataBits = 8;
            SerialPort.StopBits = SelriNia.Common.SerialComm.StopBitT.StopBit_1;
            SerialPort.Parity = SelriNia.Common.SerialComm.ParityT.Parity_None;
            SerialPort.BufferSize = 256;
            // An InputLen of 0 is the setting the flush code uses before Input to take everything
            // buffered; ReadData later changes it to 129 so each Input returns one block plus
            // checksum.
            SerialPort.InputLen = 0;
            SerialPort.Timeout = 1;
            SerialPort.RTS = true;
        }

        /// <summary>
        /// Setting the mode also sets the window title to RCA40 followed by the matching resource
        /// string.
        /// </summary>
        public DataTransfer Action
        {
            get
            {
                return m_transfer;
            }
            set
            {
                this.m_transfer = value;
                switch (this.m_transfer)
                {
                    case DataTransfer.MemoryDump:
                        this.Text = "RCA40 " + ResMgr.GetString("frmDataDownload");
                        break;
                    case DataTransfer.ReadParameters:
                        this.Text = "RCA40 " + ResMgr.GetString("frmConfigDownload");
                        break;
                    case DataTransfer.WriteParameters:
                        this.Text = "RCA40 " + ResMgr.GetString("frmConfigUpload");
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

        /// <summary>
        /// The getter builds a new RCA40ParameterFrame from the current bytes on each call, so
        /// changes made to a returned frame are kept only if it is assigned back.
        /// </summary>
        public RCA40ParameterFrame Parameters
        {
            get
            {
                return new RCA40ParameterFrame(m_parameters);
            }
            set
            {
                m_parameters = value.ToByteArray();
            }
        }

        /// <summary>
        /// Both states differ by 32 pixels (group box 72 or 40, form 176 or 144), so the form
        /// shrinks by exactly the bar's space when it is hidden.
        /// </summary>
        public bool ShowProgressBar
        {
            get
            {
                return this.prbTransfer.Visible;
            }
            set
            {
                if (value)
                {
                    this.prbTransfer.Visible = true;
                    this.grpStatus.Height = 72;
                    this.Height = 176;
                }
                else
                {
                    this.prbTransfer.Visible = false;
                    grpStatus.Height = 40;
                    this.Height = 144;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            this.prbTransfer.Step = 1;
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
            // RCA40DataTransferDialog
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
            this.Name = "RCA40DataTransferDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DataTransferDialog";
            this.grpStatus.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Count timer ticks
        /// </summary>
        private void tmrTimeout_Tick(object sender, System.EventArgs e)
        {
            // Only the count matters; because the timer is not restarted when a wait sets m_ticks
            // to 0, the first tick after that can come anywhere within 250 ms.
            m_ticks++;
        }

        /// <summary>
        /// Carry out the data transfer
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            int blocks;
            bool retval = false;

            // The disabled OK button is also how btnCancel_Click tells that a transfer has
            // started.
            this.btnOK.Enabled = false; // disable button to prevent retransfer
            tmrTimeout.Interval = 250;
            // The timer must be running before any wait loop below, since all of them end only by
            // data arriving or m_ticks rising.
            tmrTimeout.Enabled = true;


            // *** OPEN SERIAL PORT ***
            try
            {
                OpenSerialPort();
                lblStatus.Text = ResMgr.GetString("lblStatusConnecting");
                // Discarding stale input first keeps leftover bytes from being taken as the
                // three-byte control frame in SendCommand.
                ClearInputPort();

                // *** PERFORM DATA TRANSFER ***

                switch (m_transfer)
                {
                    // The order matters here: read and save the dump, read the parameters, store
                    // them back with the next session number, then send the clear command.
                    case DataTransfer.MemoryDump:
                        lblStatus.Text = ResMgr.GetString("lblStatusReadingData");

                        // send command to data logger to indicate type of data required
                        blocks = this.SendCommand(MEMORY_DUMP_COMMAND);

                        // read requested data
                        RCA40DumpFile dump_file = new RCA40DumpFile(this.ReadData(blocks));

                        // save memory dump to file
                        string filename = ProgramSettings.DataPath + DUMP_FILE;
                        // The path is a plain string join, so ProgramSettings.DataPath must
                        // already end with a directory separator.
                        dump_file.Save(filename);

                        // convert memory dump to session data
                        m_memorydump = dump_file.ToSessionFile();

                        // read parameters from data logger
                        this.ReadParameters(); // --> m_parameters
                        // create a class from the data
                        RCA40ParameterFrame parameters = new RCA40ParameterFrame(m_parameters);
                        // increment the session counter, with wrap around from 255 to 0
                        if (parameters.Session < 255)
                        {
                            // Session is kept in the range 0 to 255, so 255 becomes 0 and any
                            // other value goes up by one, e.g. 17 becomes 18.
                            parameters.Session++;
                        }
                        else
                        {
                            parameters.Session = 0;
                        }
                        // Writing the bytes back to m_parameters also makes the Parameters
                        // property return the updated session after the dialog closes.
                        m_parameters = parameters.ToByteArray();

                        // update the session value in the data logger
                        this.WriteBlock(WRITE_PARAMS_COMMAND, m_parameters);
                        
                        // send command to clear uploaded data buffers in data logger
                        SerialPort.Output(CLEAR_UPLOAD_COMMAND);

                        break;

                    case DataTransfer.ReadParameters:
                        lblStatus.Text = ResMgr.GetString("lblStatusReadingParameters");
                        this.ReadParameters();
                        break;

                    case DataTransfer.WriteParameters:
                        lblStatus.Text = ResMgr.GetString("lblStatusWritingParameters");
                        this.WriteBlock(WRITE_PARAMS_COMMAND, m_parameters);
                        break;
                }

                // Reached only when no step threw, so any exception leaves retval false.
                retval = true;

            }
            catch (Exception ex)
            {
                // display error message, ignoring cancel
                if (!m_cancel)
                {
                    // The resource message is joined directly to the exception text, which comes
                    // from the thrown resource strings or from the library.
                    MessageBox.Show(ResMgr.GetString("errDownloadFailed") + ex.Message, ResMgr.GetString("ProgramName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // Closing in finally releases the port on success, failure and cancel alike.
                SerialPort.PortOpen = false;
            }

            // Success gives OK, a confirmed cancel gives Cancel, and any other failure gives
            // Abort; setting DialogResult closes the modal form.
            if (retval)
            {
                this.DialogResult = DialogResult.OK;
            }
            else if (m_cancel)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                this.DialogResult = DialogResult.Abort;
            }
        }

        /// <summary>
        /// Abort the data transfer
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Before a transfer starts the form closes at once; during one, only the flag is set
            // and the running transfer decides when to stop.
            if (btnOK.Enabled)
            {
                this.DialogResult = DialogResult.Cancel; // close form if not started
            }
            else
            {
                m_cancel = true; // else abort the data transfer, let the form close itself up
            }
        }


        /// <summary>
        /// Opens the serial port
        /// </summary>
        private void OpenSerialPort()
        {
            try
            {
                // The port is opened only if it is closed, so calling this twice is harmless.
                if (!SerialPort.PortOpen) SerialPort.PortOpen = true; 
            }
            catch
            {
                // Any opening error is replaced by the localised errOpeningPort message, and the
                // original exception text is lost.
                throw new Exception(ResMgr.GetString("errOpeningPort"));
            }
        }

        /// <summary>
        /// Clears the input port by reading the contents of the input buffer until it is empty
        /// </summary>
        private void ClearInputPort()
        {
            byte[] buffer;

            // Length 0 makes each Input take the whole buffer, so one pass empties whatever has
            // already arrived.
            SerialPort.InputLen = 0;
            do
            {
                // The read data is thrown away; after each pass the loop waits one timer tick and
                // repeats while bytes are still arriving.
                SerialPort.Input(out buffer);

                // wait for small delay to allow any unsent characters to arrive
                m_ticks = 0;
                while (m_ticks < 1) Application.DoEvents();
            }
            while (SerialPort.InBufferCount > 0);
        }

        /// <summary>
        /// Sends a command and returns the number of data blocks received
        /// </summary>
        private int SendCommand(string command)
        {
            int blocks;

            try
            {
                // send the command and wait for the three byte control frame
                int tries = 0;
                while (tries < MAX_TRIES)
                {
                    // The command is resent on every try, so the logger sees it up to five times
                    // when it does not answer.
                    SerialPort.Output(command);
                    m_ticks = 0;
                    // Waits for exactly three bytes; fewer or more keep the loop running until a
                    // tick ends this try and the input is flushed.
                    while (SerialPort.InBufferCount != 3)
                    {
                        Application.DoEvents();
                        if (m_ticks > 0)
                        {
                            tries++;
                            ClearInputPort();
                            break;
                        }
                    }
                    // m_ticks is still 0 only when the three bytes came before a tick, so that is
                    // the sign of success.
                    if (m_ticks == 0) break;
                }

                // handle communications error
                if (tries == MAX_TRIES)
                {
                    // Five tries without a full control frame end the transfer with the
                    // no-response error.
                    throw new Exception(ResMgr.GetString("errNoResponse"));
                }

                // process the control frame
                byte[] control_frame;
                SerialPort.Input(out control_frame);
                // Bytes 1 and 2 give a little-endian frame count and byte 0 is not used; bytes
                // 0x20 and 0x01 give 288 frames.
                int length = (control_frame[2] * 256) + control_frame[1];
                blocks = length / FRAMES_PER_BLOCK;
                // Rounding up: 288 frames are 18 whole blocks, while 290 frames give 18 remainder
                // 2 and so 19 blocks.
                if ((length % FRAMES_PER_BLOCK) > 0) blocks++;
            }
            catch // propagate the exception
            {
                throw;
            }
            return blocks;
        }

        /// <summary>
        /// Reads the required number of blocks of data, using an array of eight-bit frames  
        /// </summary>
        private byte[,] ReadData(int blocks)
        {
            byte[,] frames;
            
            try
            {
                // Range 0 to blocks, one step per block; the bar is set to the index of the block
                // just read.
                prbTransfer.Value = 0;
                prbTransfer.Minimum = 0;
                prbTransfer.Maximum = blocks;

                // set up and send request to transmit block of data (control frame version) 
                frames = new byte[blocks * FRAMES_PER_BLOCK, FRAME_SIZE];
                // From here on each Input is expected to return one 128-byte block plus its
                // checksum byte.
                SerialPort.InputLen = BLOCK_SIZE + 1;
                // This first a starts the logger sending; ReadBlock then sends a or n after each
                // block to move on or ask for a resend.
                SerialPort.Output(ACK_COMMAND);

                // read and save the blocks of data from the serial buffer
                for (int i = 0; i < blocks; i++)
                {
                    byte[] block;
                    block = this.ReadBlock();
                    // A buffer shorter than 129 bytes means ReadBlock ran out of retries on
                    // timeouts, so it becomes the no-response error.
                    if (block.Length < BLOCK_SIZE + 1)
                    {
                        throw new Exception(ResMgr.GetString("errNoResponse"));
                    }
                    // Block i fills frames i × 16 to i × 16 + 15, e.g. block 2 fills frames 32 to
                    // 47; the checksum byte at index 128 is not copied.
                    int first_frame = i * FRAMES_PER_BLOCK;
                    int index = 0;
                    for (int j = first_frame; j < first_frame + FRAMES_PER_BLOCK; j++)
                    {
                        for (int k = 0; k < FRAME_SIZE; k++)
                        {
                            frames[j, k] = block[index];
                            index++;
                        }
                    }

                    // check for request to abort
                    if (m_cancel)
                    {
                        // Cancel is checked only between blocks; Yes throws, and because m_cancel
                        // stays true btnOK_Click shows no error and returns Cancel.
                        System.Windows.Forms.DialogResult confirm = MessageBox.Show(ResMgr.GetString("msgCancelDownload"), ResMgr.GetString("ProgramName"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (confirm == DialogResult.Yes)
                        {
                            throw new Exception("Data download cancelled");
                        }
                        // Choosing No clears the flag so the same request is not asked about again
                        // after the next block.
                        this.m_cancel = false;
                    }

                    // increment the progress bar
                    prbTransfer.Value = i;
                }
            }
            catch // propagate the exception
            {
                throw;
            }
            return frames;
        }

        /// <summary>
        /// reads parameters from the data logger into a byte array
        /// </summary>
        private void ReadParameters()
        {
            // determine number of blocks in data
            int blocks = SendCommand(READ_PARAMS_COMMAND);
            // The parameters travel in the same frame format as the dump, preceded by their own
            // control frame.
            byte[,] frames = this.ReadData(blocks);
            
            // strip parameters from frames and put into output buffer
            int output_index = 0;
            // blocks × 16 frames × 8 bytes equals blocks × 128, so the row-major copy below fills
            // the array exactly.
            this.m_parameters = new byte[blocks * BLOCK_SIZE];

            for (int i = 0; i <= frames.GetUpperBound(0); i++)
            {
                for (int j = 0; j <= frames.GetUpperBound(1); j++)
                {
                    m_parameters[output_index] = frames[i, j];
                    output_index++;
                }
            }
        }

        /// <summary>
        /// Reads a block of data 
        /// </summary>
        private byte[] ReadBlock()
        {
            // Stays null until the first Input; after running out of retries on timeouts it holds
            // whatever the last flush read.
            byte[] rawdata = null;
            int tries = 0;
            bool success = false;
            
            // attempt to read a block until max attempts is reached
            while (tries < MAX_TRIES & !success)
            {
                // wait until a data block is received or a timeout occurs
                bool reset = false;
                // A block must arrive before the second tick, i.e. between 250 and 500 ms after
                // this reset.
                m_ticks = 0;
                while (SerialPort.InBufferCount != BLOCK_SIZE + 1)
                {
                    Application.DoEvents();
                    // A timeout counts as a try; below the limit the buffer is flushed and n asks
                    // for the block again, while at the limit the loop ends with the flushed data.
                    if (m_ticks > 1)
                    {
                        reset = true;
                        tries++;
                        if (tries < MAX_TRIES)
                        {
                            // flush the serial port and request a block retransmit
                            SerialPort.InputLen = 0;
                            // Length 0 flushes the partial block; the length is then set back to
                            // 129 for the resend.
                            SerialPort.Input(out rawdata);
                            SerialPort.InputLen = BLOCK_SIZE + 1;
                            SerialPort.Output(NAK_COMMAND);
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                // validate the block
                if (!reset)
                {
                    // check the byte sum
                    SerialPort.Input(out rawdata);
                    // The checksum is the XOR of the 128 data bytes; for data 0x12, 0x34 and zeros
                    // it is 0x26, which must equal byte 128.
                    byte sum = 0;
                    for (int i = 0; i < BLOCK_SIZE; i++)
                    {
                        sum = (byte)(sum ^ rawdata[i]);
                    }
                    if (sum == rawdata[BLOCK_SIZE])
                    {
                        // The a both accepts this block and tells the logger to send the next one.
                        SerialPort.Output(ACK_COMMAND);
                        success = true;
                        break;
                    }
                    else // failure
                    {
                        // A bad checksum also counts as a try; n asks for a resend until the fifth
                        // failure, which throws errDataDownload.
                        tries++;
                        if (tries < MAX_TRIES)
                        {
                            SerialPort.Output(NAK_COMMAND);
                        }
                        else
                        {
                            throw new Exception(this.ResMgr.GetString("errDataDownload"));
                        }
                    }
                }
            }
            // Returned with length 129 on success; ReadData rejects anything shorter.
            return rawdata;
        }

        /// <summary>
        /// Sends a one-block transfer command together with the data block. Also indicates
        /// data memory only (one block max) required
        /// </summary>
        private void WriteBlock(string command, byte[] block)
        {
            try
            {
                byte[] bytes;

                int tries = 0;
                bool success = false;
                while (tries < MAX_TRIES && !success)
                {
                    // write the command followed by a product code
                    SerialPort.Output(command);
                    bytes = new byte[1];
                    bytes[0] = PRODUCT_CODE;
                    // The product code byte goes right after the command character and must match
                    // the firmware's code.
                    SerialPort.Output(bytes);

                    // wait for the command to be acknowledged
                    m_ticks = 0;
                    // Only waits for the output buffer to drain; more than 5 ticks (about 1.25 to
                    // 1.5 s) throws instead of retrying.
                    while (SerialPort.OutBufferCount != 0)
                    {
                        Application.DoEvents();
                        if (m_ticks > 5)
                        {
                            throw new Exception(ResMgr.GetString("errNoResponse"));
                        }
                    }

                    // create the block
                    bytes = new byte[BLOCK_SIZE + 1];
                    // Bytes past 128 are not sent and shorter input is padded with zeros; the
                    // padding is part of the XOR, although zeros leave it unchanged.
                    byte sum = 0; // compute the sumcheck while copying the data into the block
                    int i;
                    for (i = 0; i < bytes.Length - 1; i++)
                    {
                        if (i < block.Length) // copy
                        {
                            bytes[i] = block[i];
                        }
                        else // pad up to block size with zeros
                        {
                            bytes[i] = 0x00;
                        }
                        sum = (byte)(sum ^ bytes[i]);
                    }

                    // write the block
                    bytes[bytes.Length -1] = sum;
                    // Sends 129 bytes: 128 of data followed by the checksum.
                    SerialPort.Output(bytes);
                    m_ticks = 0;
                    while (SerialPort.OutBufferCount != 0)
                    {
                        Application.DoEvents();
                        if (m_ticks > 5)
                        {
                            throw new Exception(ResMgr.GetString("errNoResponse"));
                        }
                    }

                    // wait for a response from the data logger
                    m_ticks = 0;
                    // Any byte ends the wait, and only the first byte of the response is looked
                    // at.
                    while (SerialPort.InBufferCount == 0)
                    {
                        Application.DoEvents();
                        if (m_ticks > 5)
                        {
                            throw new Exception(ResMgr.GetString("errNoResponse"));
                        }
                    }
                    byte[] response;
                    SerialPort.Input(out response);
                    // Compares with the character that ACK_COMMAND holds; anything else counts as
                    // a NAK and the command, product code and block are all sent again.
                    if (response[0] == (byte)('a'))
                    {
                        success = true;
                        // The clear command is sent after every accepted write, including the one
                        // that updates the session during a memory dump.
                        SerialPort.Output(CLEAR_UPLOAD_COMMAND);
                    }
                    else // nak
                    {
                        tries++;
                    }
                }
                // Reached after five rejected writes; timeouts have already thrown inside the
                // loop.
                if (!success)
                {
                    throw new Exception(ResMgr.GetString("errDataDownload"));
                }
            }
            catch // propagate the exception
            {
                throw;
            }
        }
    }

    // ********************** RCA40 DATA TRANSFER DIALOG ********************************************
    // ********************** RCA40 DUMP FILE CLASS *************************************************

    // expanded data type
    public class RCA40DumpFile
    {
        #region Constants

        /// <summary>
        /// A full image is 0x4000 frames of 8 bytes, 131072 bytes, which is also the size Save
        /// writes and the file constructor reads.
        /// </summary>
        private const int INPUT_ROWS = 0x4000;  // 0x4000 frames of 8 bytes each
        private const int INPUT_COLS = 8;

        private const int OUTPUT_ROWS = 0x4000; // 0x4000 rows of 16 bytes each
        private const int OUTPUT_COLS = 16;

        /// <summary>
        /// 96 little-endian start values sit in input bytes 32 to 223, i.e. frames 4 to 27.
        /// </summary>
        private const int MAX_LAPS = 96;        // number of lap start entries
        /// <summary>
        /// Rows copied by the general sector pass: input rows 32 to 783 go to output rows 16 to
        /// 767.
        /// </summary>
        private const int MAX_LAP_END = 752;
        /// <summary>
        /// Lap tick counts at or above this are treated as invalid, and the smallest value below it
        /// is kept as min_tiredness.
        /// </summary>
        private const int MAX_TICKS = 59999;    // tick counts at or above this are treated as a fault
        private const int IN_LAP = 120000;

        #endregion

        /// <summary>
        /// m_input holds the raw 8-byte frames, and m_output holds the 16-byte rows that
        /// ToSessionFile returns.
        /// </summary>
        private byte[,] m_input;
        private byte[,] m_output;

        private System.Resources.ResourceManager ResMgr;

        /// <summary>
        /// The passed array is kept by reference, not copied; ToSessionFile and Save read rows up
        /// to 0x4000, so a smaller array makes them throw.
        /// </summary>
        public RCA40DumpFile(byte[,] input)
        {
            this.ResMgr = new System.Resources.ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);

            this.m_input = new byte[INPUT_ROWS, INPUT_COLS];
            this.m_output = new byte[OUTPUT_ROWS, OUTPUT_COLS];
            this.m_input = input;
        }

        public RCA40DumpFile(string filename)
        {
            // resource manager
            this.ResMgr = new System.Resources.ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);

            // initialise data buffers
            this.m_input = new byte[INPUT_ROWS, INPUT_COLS];
            this.m_output = new byte[OUTPUT_ROWS, OUTPUT_COLS];

            // OpenRead throws if the file cannot be opened; the stream is read one byte at a time.
            System.IO.FileInfo fi = new FileInfo(filename);
            FileStream fs = fi.OpenRead();
            if ((fs != null) && (fs.CanRead))
            {
                try
                {
                    for (int i = 0; i < INPUT_ROWS; i++)
                    {
                        for (int j = 0; j < INPUT_COLS; j++)
                        {
                            // ReadByte returns -1 at end of file, which the cast turns into 0xFF,
                            // so a short file fills the remaining frames with 0xFF.
                            m_input[i, j] = (byte)fs.ReadByte();
                        }
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes into the same m_output array each call and returns that array, so repeated calls
        /// share one result; with no input it returns the zeroed array.
        /// </summary>
        public byte[,] ToSessionFile()
        {
            if (m_input != null)
            {
                try
                {
                    // --------------------------------- CYCLE 1 LAP 0 ------------------------------------------------
                    // copy control block (offset 0)
                    m_output[0, 0] = m_input[0x00, 0x00]; // crashflg
                    m_output[0, 1] = m_input[0x00, 0x01]; // cyclenum
                    m_output[0, 2] = m_input[0x00, 0x02];
                    m_output[0, 3] = m_input[0x00, 0x03]; // min_cntr

                    m_output[0, 5] = m_input[0x00, 0x04]; // testblocks
                    m_output[0, 6] = m_input[0x00, 0x05]; // sysparams
                    m_output[0, 7] = m_input[0x00, 0x06]; // RESERVED

                    m_output[0, 8] = m_input[0x00, 0x07]; // Checksum
                    m_output[0, 9] = m_input[0x01, 0x00]; // ticks
                    m_output[0, 10] = m_input[0x01, 0x02]; // int_left
                    // Three values are combined as decimal digits, e.g. 1, 2, 5 give 125; in the
                    // default unchecked context a total above 255 keeps only its low 8 bits, so 3,
                    // 0, 0 gives 44.
                    m_output[0, 11] = (byte)(m_input[0x01, 0x03] * 100
                        + m_input[0x01, 0x04] * 10 + m_input[0x01, 0x05]); // batvolt

                    m_output[0, 14] = m_input[0x01, 0x06]; // sector_time
                    m_output[0, 15] = m_input[0x01, 0x07]; // END OF CONTROL BLOCK

                    // ------------------ COPY DATA FROM CONTROL BLOCK INTO ACCUMULATED DATA AREA
                    m_output[1, 0] = m_input[0x02, 0x00]; // cumlapcnt.ls
                    m_output[1, 1] = m_input[0x02, 0x01]; // cumlapcnt.ms
                    m_output[1, 4] = m_input[0x02, 0x05]; // cumoff_cntr.ls
                    m_output[1, 5] = m_input[0x02, 0x06]; // cumoff_cntr.ms
                    m_output[1, 6] = 0;                   // RESERVED
                    m_output[1, 8] = m_input[0x02, 0x07]; // cumsoftflt
                    m_output[1, 9] = m_input[0x01, 0x01]; // d1minlaps
                    m_output[1, 10] = m_input[0x02, 0x02]; // d2minoff
                    m_output[1,11] = m_input[0x02, 0x03]; // d3minsoft
                    m_output[1, 12] = m_input[0x02, 0x04];

                    m_output[3, 1] = m_input[0x03, 0x06]; // d4hardflt

                    // -------------------- COPY 96 PREVIOUS TICK COUNTERS INTO TEMP LIST ----------   
                    int[] start = new int[MAX_LAPS];

                    // For lapnum = 0 to 95                      
                    for (int i = 0; i < MAX_LAPS; i++)
                    {
                        // fetch little endian 16 bit number
                        int output_row_1 = ((i * 2) + 64) / OUTPUT_COLS;
                        int output_col_1 = ((i * 2) + 64) % OUTPUT_COLS;

                        // For lap i the input byte offset is 2i + 32 and the output offset 2i +
                        // 64; lap 5 reads frame 5 bytes 2 and 3 and writes row 4 bytes 10 and 11.
                        int input_row_1 = ((i * 2) + 32) / INPUT_COLS;
                        int input_col_1 = ((i * 2) + 32) % INPUT_COLS;

                        // Both offsets are even, so the low byte never lands in the last column
                        // and the +1 byte always stays in the same frame or row.
                        int value_1 = m_output[output_row_1, output_col_1] =
                            m_input[input_row_1, input_col_1];
                        int value_2 = m_output[output_row_1, output_col_1 + 1] =
                            m_input[input_row_1, input_col_1 + 1];

                        // Each start value is used later as an input frame index, e.g. bytes 0x10
                        // and 0x02 give 0x0210, frame 528; the first two starts also set the
                        // nominal lap length in ticks_per_lap.
                        start[i] = (value_2 * 256) + value_1;
                    }

                    // define lap nominal length
                    int ticks_per_lap = start[1] - start[0];

                    // copy sector details from input row 32 onwards to output row 16 onwards
                    for (int i = 0; i < MAX_LAP_END; i++)
                    {
                        // The output row is 16 + i while the input row is 32 + i; the lap pass
                        // below then uses the same row number on both sides and overwrites some of
                        // these rows.
                        int output_row_1 = 0 + (OUTPUT_COLS + i); // 16 + i;
                        int input_row_1 = 32 + i;

                        m_output[output_row_1, 0] = m_input[input_row_1, 0];
                        m_output[output_row_1, 1] = m_input[input_row_1, 1];
                        m_output[output_row_1, 2] = 0;
                        m_output[output_row_1, 3] = m_input[input_row_1, 2];
                        m_output[output_row_1, 4] = m_input[input_row_1, 3];

                        m_output[output_row_1, 14] = m_input[input_row_1, 4];
                        m_output[output_row_1, 15] = m_input[input_row_1, 5];
                        
                    }

                    // If no lap is valid this stays 32767 and is stored as bytes 0xFF and 0x7F.
                    int min_tiredness = 32767; // arbitrary starting point
                    

                    // process each recorded lap
                    for (int i = 0; i < m_input[0x00, 0x04]; i++)
                    {
                        // get n-th lap from temp list
                        int start_row = start[i];
                        // The lap count comes from control byte 4, and each entry must be one of
                        // the 96 start values; the next-lap pointer is little-endian in bytes 6
                        // and 7 of the lap's first frame.
                        int next_lap = m_input[start_row, 0x07] * 256 + m_input[start_row, 0x06];
                        int sector_ticks = next_lap - start_row;
                        if(sector_ticks < 0)
                        {
                            // When the pointer is behind the start, a length is derived from the
                            // nominal lap, dividing first: 340 ticks per lap gives 340 / 17 × 16 =
                            // 320.
                            sector_ticks = ticks_per_lap / 17 * 16;
                        }

                        // halt if lap overflows
                        if (start_row + sector_ticks < INPUT_ROWS)
                        {
                            // get the num_ticks for this lap
                            int num_ticks = (m_input[start_row, 0x01] * 256)
                                + m_input[start_row, 0x00];

                            // save minimum tiredness time
                            if (num_ticks < MAX_TICKS)
                            {
                                // Only valid counts below MAX_TICKS lower the minimum; rows marked
                                // invalid never count.
                                if (num_ticks < min_tiredness)
                                {
                                    min_tiredness = num_ticks;
                                }
                                // set a valid cycle start
                                m_output[start_row, 0] = m_input[start_row, 0];
                                m_output[start_row, 1] = m_input[start_row, 1];
                                m_output[start_row, 2] = 0;
                            }
                            // tick count too large: invalidate the cycle
                            else
                            {   
                                // Bytes 0 and 1 of an invalid start row get the fixed values 0xC0
                                // and 0xD4, and byte 2 is set to 1 as the invalid flag.
                                m_output[start_row, 0] = 0xC0;
                                m_output[start_row, 1] = 0xD4;
                                m_output[start_row, 2] = 1;         // INVALID CYCLE
                                // Setting the length to exactly ticks_per_lap makes the next >
                                // test false, so an invalid lap still has one nominal lap of rows
                                // copied.
                                sector_ticks = ticks_per_lap;
                            }

                            // if sector_ticks  is more than nominal lap length, force fault status
                            // and exit with sector time invalid
                            if (sector_ticks > ticks_per_lap)
                            {
                                // An overlong lap is marked invalid in the same way and none of
                                // its following rows are copied.
                                m_output[start_row, 0] = 0xC0;
                                m_output[start_row, 1] = 0xD4;
                                m_output[start_row, 2] = 1;         // INVALID CYCLE
                            }
                            else
                            {
                                // get track temperature/time pair
                                int input_register = m_input[0x02, 0x07];

                                // ------------------------------- START  ---------------------------------
                                // copy remaining sector registers
                                for (int sector = 1; sector < sector_ticks; sector++)
                                {
                                    // Rows start_row + 1 to start_row + sector_ticks − 1 are
                                    // copied with the same row number in input and output.
                                    int output_row_2 = start_row + sector;

                                    m_output[output_row_2, 0] = m_input[output_row_2, 0];
                                    m_output[output_row_2, 1] = m_input[output_row_2, 1];
                                    m_output[output_row_2, 2] = 0;
                                    m_output[output_row_2, 3] = m_input[output_row_2, 2];
                                    m_output[output_row_2, 4] = m_input[output_row_2, 3];


                                    // copy track temperature
                                    if (input_register > 26)
                                    {
                                        // copy input track temperature
                                        m_output[output_row_2, 5] = m_input[output_row_2, 4];
                                        m_output[output_row_2, 6] = m_input[output_row_2, 5];
                                    }
                                    else
                                    {
                                        // tickvalue/8
                                        int convert_track_temp = ((m_input[output_row_2, 5] * 256) + m_input[output_row_2, 4]) / 8;
                                        // The 16-bit little-endian value is divided by 8 when
                                        // control byte 0x02,7 is 26 or less; bytes 0x40 and 0x01
                                        // give 320 / 8 = 40, stored as 40 and 0.
                                        m_output[output_row_2, 5] = (byte)(convert_track_temp & 0xFF);
                                        m_output[output_row_2, 6] = (byte)((convert_track_temp & 0xFF00) / 256);
                                    }


                                    // Bytes 6 and 7 of each frame move to columns 11 and 12 of the
                                    // row.
                                    m_output[output_row_2, 11] = m_input[output_row_2, 6];
                                    m_output[output_row_2, 12] = m_input[output_row_2, 7];
                                }
                                // ------------------------------- END  -----------------------------------
                            }

                            // lastely copy the ticker value
                            m_output[start_row, 3] = m_input[start_row, 2];
                            // These bytes are copied for every lap that passed the overflow test,
                            // whether it was marked valid or invalid.
                            m_output[start_row, 4] = m_input[start_row, 3];

                            // and move the next lap value
                            m_output[start_row, 5] = m_input[start_row, 6];
                            // The next-lap pointer moves to columns 5 and 6, overwriting the 0
                            // written earlier only where the invalid flag sits in column 2.
                            m_output[start_row, 6] = m_input[start_row, 7];
                        }
                    }

                    // insert minimum tick count into row 1, bytes 4 and 5
                    m_output[1, 4] = (byte)(min_tiredness & 0xFF);
                    // The minimum overwrites columns 4 and 5 of row 1 that were copied from input
                    // frame 2 earlier; 1234 is stored as 0xD2 and 0x04.
                    m_output[1, 5] = (byte)((min_tiredness & 0xFF00) / 256);
                    m_output[1, 6] = 0;

                }
                catch (Exception ex) // error
                {
                    // Any error, such as an index outside the arrays, is rethrown with the
                    // localised conversion message and the original text.
                    throw new Exception(ResMgr.GetString("errFileConversionFailed") + " - " + ex.Message);
                }
            }
            // Returned without conversion if there is no input.
            return m_output;
        }

        /// <summary>
        /// Writes the raw frames row by row in the same order the file constructor reads them, so a
        /// saved file loads back as the same image.
        /// </summary>
        public void Save(string filename)
        {
            if (m_input != null)
            {
                try
                {
                    // FileMode.Create replaces an existing file of the same name.
                    FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Create);
                    BinaryWriter w = new BinaryWriter(fs);
                    for (int i = 0; i < INPUT_ROWS; i++)
                    {
                        for (int j = 0; j < INPUT_COLS; j++)
                        {
                            w.Write(m_input[i, j]);
                        }
                    }
                    w.Flush();
                    fs.Flush();
                    w.Close();
                    fs.Close();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
    }
}
