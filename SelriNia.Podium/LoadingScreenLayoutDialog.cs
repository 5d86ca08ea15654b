namespace SelriNia.Podium
{
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// A small window shown while ScreenLayoutFile loads the saved screen layout.
	/// </summary>
	public class LoadingScreenLayoutDialog : Form
	{
		public LoadingScreenLayoutDialog()
		{
			Label lblLoading = new Label();
			lblLoading.Dock = DockStyle.Fill;
			lblLoading.Text = "Loading screen layout...";
			lblLoading.TextAlign = ContentAlignment.MiddleCenter;
			Controls.Add(lblLoading);
			ClientSize = new Size(240, 64);
			// With no control box the user cannot close the window, so whoever shows it must close
			// it once loading ends.
			ControlBox = false;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Podium Plus";
		}
	}
}
