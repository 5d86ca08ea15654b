// Stand-in for SelriNia.Common.SetupSerialPortDialog, the maker's port chooser (not here):
// Setup > Serial port picks ProgramSettings.Port, COM<MIN_PORT> to COM<MAX_PORT>.
using System.Drawing;
using System.Windows.Forms;
using SelriNia.Podium;

namespace SelriNia.Common
{
	/// <summary>Chooses the serial port the data logger is on.</summary>
	public class SetupSerialPortDialog : Form
	{
		private ComboBox cboPort;
		private Button btnOK;
		private Button btnCancel;

		public SetupSerialPortDialog()
		{
			cboPort = new ComboBox();
			cboPort.DropDownStyle = ComboBoxStyle.DropDownList;
			cboPort.Location = new Point(8, 8);
			cboPort.Size = new Size(96, 21);
			for (int port = ProgramSettings.MIN_PORT; port <= ProgramSettings.MAX_PORT; port++)
			{
				cboPort.Items.Add("COM" + port);
			}
			cboPort.SelectedIndex = ProgramSettings.Port - ProgramSettings.MIN_PORT;
			btnOK = new Button();
			btnOK.Location = new Point(112, 8);
			btnOK.Text = "OK";
			btnOK.Click += new System.EventHandler(btnOK_Click);
			btnCancel = new Button();
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(112, 40);
			btnCancel.Text = "Cancel";
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			ClientSize = new Size(195, 72);
			Controls.AddRange(new Control[] {cboPort, btnOK, btnCancel});
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Serial port";
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			ProgramSettings.Port = ProgramSettings.MIN_PORT + cboPort.SelectedIndex;
			DialogResult = DialogResult.OK;
		}
	}
}
