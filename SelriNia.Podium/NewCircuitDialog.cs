/*
 * A modal dialog that asks for a circuit name and creates a folder of that name under
 * ProgramSettings.DataPath. The combo box lists the names returned by CircuitSettings.GetCircuits
 * as suggestions, and Circuit returns whatever text is typed or picked. OK starts disabled and is
 * disabled again at the start of each check, and editing the text enables it. A click on OK
 * rejects names with a forbidden character or an existing folder and reports any exception. Only a
 * new folder created without error sets DialogResult.OK, which closes the form.
 */
namespace SelriNia.Podium
{
#region NewCircuitDialog
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Resources;
	using System.Windows.Forms;
	
	public class NewCircuitDialog : Form
	{
		private Container components = null;
		private ComboBox cboCircuit;
		private Label lblCircuit;
		private Button btnOK;
		private Button btnCancel;
		private ResourceManager ResMgr;
		/// <summary>
		/// Characters refused in a circuit name, since the name becomes a folder name; the error
		/// message also shows them so the user can see which ones.
		/// </summary>
		private string m_illegal = "\\/:*?\"<>|";
		
		public NewCircuitDialog()
		{
			InitializeComponent();
			ResMgr = new ResourceManager("SelriNia.Podium.PodiumStrings", typeof(PodiumPlus).Assembly);
			//
			// Locatise the dialog box.
			//
			Text = ResMgr.GetString("frmNewCircuitDialog");
			lblCircuit.Text = ResMgr.GetString("lblCircuit");
			btnOK.Text = ResMgr.GetString("btnOK");
			btnCancel.Text = ResMgr.GetString("btnCancel");
			cboCircuit.Text = ResMgr.GetString("cboCircuit");
			cboCircuit.Items.AddRange(CircuitSettings.GetCircuits());
			cboCircuit.SelectAll();
			cboCircuit.Focus();
			// This must come after the Text assignment above, because setting cboCircuit.Text
			// raises TextChanged, which enables OK.
			btnOK.Enabled = false;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if(components != null)
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			btnOK = new Button();
			btnCancel = new Button();
			cboCircuit = new ComboBox();
			lblCircuit = new Label();
			SuspendLayout();
			btnOK.Location = new Point(96, 56);
			btnOK.Name = "btnOK";
			btnOK.TabIndex = 2;
			btnOK.Text = "OK";
			btnOK.Click += new EventHandler(btnOK_Click);
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(176, 56);
			btnCancel.Name = "btnCancel";
			btnCancel.TabIndex = 3;
			btnCancel.Text = "Cancel";
			cboCircuit.Location = new Point(72, 16);
			cboCircuit.Name = "cboCircuit";
			cboCircuit.Size = new Size(176, 21);
			cboCircuit.TabIndex = 1;
			cboCircuit.TextChanged += new EventHandler(cboCircuit_TextChanged);
			lblCircuit.Location = new Point(16, 16);
			lblCircuit.Name = "lblCircuit";
			lblCircuit.Size = new Size(48, 24);
			lblCircuit.TabIndex = 0;
			lblCircuit.Text = "&Circuit:";
			lblCircuit.TextAlign = ContentAlignment.MiddleLeft;
			AcceptButton = btnOK;
			AutoScaleBaseSize = new Size(5, 13);
			CancelButton = btnCancel;
			ClientSize = new Size(258, 88);
			Controls.AddRange(new Control[] {cboCircuit, lblCircuit, btnCancel, btnOK});
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "NewCircuitDialog";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "NewCircuitDialog";
			ResumeLayout(false);
		}
		#endregion
		
		public string Circuit
		{
			get
			{
				return cboCircuit.Text;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Each failure branch below enables OK again; success leaves it disabled while the
			// form closes.
			btnOK.Enabled = false;
			// For example, "Lap/1" has '/' at index 3, so IndexOfAny returns 3 and the name is
			// refused; a name with none of the characters returns -1.
			if (cboCircuit.Text.IndexOfAny(m_illegal.ToCharArray()) >= 0)
			{
				MessageBox.Show(ResMgr.GetString("errBadCircuitName") + m_illegal,
					ResMgr.GetString("ProgramName"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				btnOK.Enabled = true;
			}
			else
			{
				try
				{
					// The path is DataPath, a backslash, then the typed name.
					DirectoryInfo directory = new DirectoryInfo(ProgramSettings.DataPath + "\\" + cboCircuit.Text);
					if (directory.Exists == false)
					{
						directory.Create();
						// Setting DialogResult on a modal form closes it, and the caller can then
						// read Circuit.
						DialogResult = DialogResult.OK;
					}
					else
					{
						MessageBox.Show(ResMgr.GetString("errCircuitExists"),
							ResMgr.GetString("ProgramName"),
							MessageBoxButtons.OK, MessageBoxIcon.Error);
						btnOK.Enabled = true;
					}
				}
				catch (Exception except)
				{
					// Errors raised while building or creating the directory land here, and the
					// message text comes from the exception.
					MessageBox.Show(ResMgr.GetString("errUnableToCreateCircuit") + except.Message,
						ResMgr.GetString("ProgramName"),
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					btnOK.Enabled = true;
				}
			}
		}

		private void cboCircuit_TextChanged(object sender, EventArgs e)
		{
			// Any edit, including picking a list item, enables OK, so the user can retry after an
			// error.
			btnOK.Enabled = true;
		}
	}
#endregion
}
