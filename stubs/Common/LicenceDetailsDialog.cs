// Stand-in for SelriNia.Common.LicenceDetailsDialog, the maker's licence list (not here):
// shows the licences held for a product, which here are none.
using System.Drawing;
using System.Windows.Forms;

namespace SelriNia.Common
{
	/// <summary>Lists the licences held for a product.</summary>
	public class LicenceDetailsDialog : Form
	{
		private ListBox lstLicences;
		private Button btnOK;
		private Licence.Products m_product;

		public LicenceDetailsDialog()
		{
			lstLicences = new ListBox();
			lstLicences.Location = new Point(8, 8);
			lstLicences.Size = new Size(272, 96);
			btnOK = new Button();
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(205, 112);
			btnOK.Text = "OK";
			AcceptButton = btnOK;
			CancelButton = btnOK;
			ClientSize = new Size(288, 144);
			Controls.AddRange(new Control[] {lstLicences, btnOK});
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>Caption of the dialog.</summary>
		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		/// <summary>Product whose licences are listed.</summary>
		public Licence.Products Product
		{
			get { return m_product; }
			set
			{
				m_product = value;
				lstLicences.Items.Clear();
				lstLicences.Items.Add("No licences held for " + value);
			}
		}
	}
}
