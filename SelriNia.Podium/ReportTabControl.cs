using System.Windows.Forms;
using System.Drawing.Printing;

using SelriNia.Utilities;

namespace SelriNia.Podium {
	/// <summary>
	/// <c>TabControl</c> to hold one or more user's reports.
	/// </summary>
	/// 
	public class ReportTabControl : TabControl {
		// singleton support
		private static ReportTabControl m_instance = null;

		// store current/reference lap that new reports will use
		private LapSpecification m_currentlap;
		private LapSpecification m_referencelap;

		/// <summary>
		/// Constructs a <c>ReportTabControl</c>, which is a container for 
		/// reports used in Podium+ reporting system.
		/// </summary>
		/// 
		public ReportTabControl() {
			// singleton support
			m_instance = this;
		}

		/// <summary>
		/// Returns the <c>ReportTabControl</c> singleton instance.
		/// </summary>
		/// 
		/// <returns>
		/// The <c>ReportTabControl</c> singleton instance.
		/// </returns>
		/// 
		public static ReportTabControl Instance() {
			// This returns the most recently constructed instance, or null if none has been
			// constructed yet.
			return m_instance;
		}

		/// <summary>
		/// Sets the current lap data to be used for all reports in tab control.
		/// </summary>
		/// 
		public LapSpecification CurrentLap {
			// The lap is stored so that reports added later start with it; pages that already
			// exist are updated at once.
			set {
				m_currentlap = value;
				foreach(ReportTabPage report in TabPages) {
					report.CurrentLap = value;
				}
			}
		}

		/// <summary>
		/// Sets the reference lap data to be used in all reports in TabControl.
		/// </summary>
		/// 
		public LapSpecification ReferenceLap {
			set {
				m_referencelap = value;
				foreach(ReportTabPage report in TabPages) {
					report.ReferenceLap = value;
				}
			}
		}

		/// <summary>
		/// Returns the number of <c>ReportTabPages</c> currently held in this <c>ReportTabControl</c>.
		/// </summary>
		/// 
		public int Count {
			get { return TabCount; }
		}

		/// <summary>
		/// Notify reports that one of the program settings have changed.
		/// </summary>
		/// 
		public void SettingsChanged() {
			foreach(ReportTabPage report in TabPages) {
				report.SettingsChanged();
			}
		}

		/// <summary>
		/// Notify reports that map or segment features were changed.
		/// </summary>
		/// 
		public void MapSegmentsChanged() {
			foreach(ReportTabPage report in TabPages) {
				report.MapSegmentsChanged();
			}
		}

		/// <summary>
		/// Notify reports tha graph colours are changed.
		/// </summary>
		/// 
		public void GraphColoursChanged() {
			foreach(ReportTabPage report in TabPages) {
				report.GraphColoursChanged();
			}
		}

		// console commands

		/// <summary>
		/// Adds a report to this report tab control.
		/// </summary>
		/// 
		/// <param name="style">One of <c>ReportTabPage.ReportStyles</c>.</param>
		/// 
		public void AddReport(ReportTabPage.ReportStyles style) {
			ReportTabPage newreport = null;
			switch(style) {
				case ReportTabPage.ReportStyles.MinMax:
					newreport = new MinMaxReportTabPage();
					break;
				case ReportTabPage.ReportStyles.Speed:
					newreport = new SpeedReportTabPage();
					break;
				case ReportTabPage.ReportStyles.Split:
					newreport = new SplitReportTabPage();
					break;
				case ReportTabPage.ReportStyles.Summary:
					newreport = new SummaryReportTabPage();
					break;
			}

			if (newreport != null) {
				if (TabPages.Count == 0) {
					// For the first report, the main form is asked for the current lap before the
					// stored laps are copied into the new page below.
					if (m_currentlap == null) {
						MainForm.UpdateCurrentLap();
					}
					MainForm.ShowReportsTab();
				}
				newreport.CurrentLap = m_currentlap;
				newreport.ReferenceLap = m_referencelap;
				TabPages.Add(newreport);
				// The page just added is the last one, so it becomes the selected tab.
				SelectedIndex = TabPages.Count - 1;

				MainForm.ReportsChanged();
			}
		}

		/// <summary>
		/// Removes a report from this report tab control.
		/// </summary>
		/// 
		/// <param name="style">One of <c>ReportTabPage.ReportStyles</c>.</param>
		/// 
		public void RemoveReport(ReportTabPage.ReportStyles style) {
			// Pages are matched by style; if no page has that style, nothing changes and no
			// notification is sent.
			foreach(ReportTabPage report in TabPages) {
				if (report.Style == style) {
					TabPages.Remove(report);
					if (SelectedTab != null) SelectedTab.Show(); // Mono: the page now selected stays hidden
					if (TabPages.Count == 0) {
						MainForm.HideReportsTab();
					}

					MainForm.ReportsChanged();
				}
			}
		}

		/// <summary>
		/// Change one report with another.
		/// </summary>
		/// 
		/// <param name="oldstyle">Style of report to change.</param>
		/// <param name="newstyle">New style to replace it.</param>
		/// 
		public void ChangeReport(ReportTabPage.ReportStyles oldstyle, ReportTabPage.ReportStyles newstyle) {
			// don't bother changing if not present
			RemoveReport(oldstyle);

			// add new report
			AddReport(newstyle);
		}

		/// <summary>
		/// Removes all reports from this report tab control.
		/// </summary>
		/// 
		public void RemoveAllReports() {
			// Layout is suspended so that clearing the pages and hiding the reports tab happen in
			// one layout pass.
			this.SuspendLayout();
			TabPages.Clear();

			if (TabPages.Count == 0) {
				MainForm.HideReportsTab();
			}
			this.ResumeLayout();
		}

		/// <summary>
		/// Determines if a given report exists on the current tab control.
		/// </summary>
		/// 
		/// <param name="style">One of <c>ReportTabPage.ReportStyles</c>.</param>
		/// 
		public bool ReportExists(ReportTabPage.ReportStyles style) {
			bool exists = false;

			foreach(ReportTabPage report in TabPages) {
				if (report.Style == style) {
					exists = true;
					break;
				}
			}

			return exists;
		}

		// misc

		/// <summary>
		/// Exports this <c>ReportTabPage</c> in CSV format.
		/// </summary>
		/// 
		public void ExportToExcel() {
			// The cast expects every page to be a ReportTabPage. When no tab is selected the
			// result is null and nothing is exported.
			ReportTabPage page = (ReportTabPage) SelectedTab;
			if (page != null) {
				SaveFileDialog sfd = new SaveFileDialog();
				sfd.Filter = "CSV (Comma delimited) (*.csv)|*.csv";
				sfd.InitialDirectory = "C:\\";
				sfd.Title = "Export " + page.Text;

				if (sfd.ShowDialog() == DialogResult.OK) {
					page.ToCSVFile(sfd.FileName);
				}
			}
		}

		/// <summary>
		/// Prints this <c>ReportTabControl</c>.
		/// </summary>
		/// 
		public void PrintReport() {
			ReportTabPage page = (ReportTabPage) SelectedTab;
			if (page != null) {
				// The selected page only decides whether printing happens; the print manager is
				// given the whole control in single-report style.
				PrintManager.Instance().Reports = Instance();
				PrintManager.Instance().Style = PrintManager.OutputStyle.SingleReport;
				PrintManager.Instance().Print();
			}
		}

		// helpers
		/// <summary>
		/// Shorthand to access main instance of Podium.
		/// </summary>
		/// 
		private PodiumPlus MainForm {
			get { return PodiumPlus.Instance(); }
		}
	}
}
