using System;
using System.Drawing;
using System.Drawing.Printing;

namespace SelriNia.Podium
{
	/// <summary>
	/// The page printing part of PrintManager: one page per PrintPage event, as Style asks
	/// </summary>
	public partial class PrintManager
	{
		#region page printing

		/// <summary>
		/// Called once per page; the flags and counters set by PrepareDocument carry progress from
		/// one call to the next.
		/// </summary>
		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			Graphics g=e.Graphics;
			// Set first, since every layout drawn below is placed inside these margins.
			m_frame=e.MarginBounds;

			switch(Style)
			{
				case OutputStyle.ChartsAndReports:
					// graphs, X-Y plots and histograms one page each, then the report pages
					if(m_graphstoprint)
					{
						PrintGraphs(g);
						m_graphstoprint=false;
					}
					else if(m_xyplotstoprint)
					{
						PrintXYPlots(g);
						m_xyplotstoprint=false;
					}
					else if(m_histogramstoprint)
					{
						PrintHistograms(g);
						m_histogramstoprint=false;
					}
					else if(m_reportstoprint)
					{
						PrintNextReportPage(g);
					}
					// Each branch above clears its own flag, except reports, whose flag
					// DrawReportPage clears after the last row of the last report.
					m_morepages=m_graphstoprint || m_xyplotstoprint || m_histogramstoprint || m_reportstoprint;
					break;

				case OutputStyle.GraphsOnly:
					PrintGraphs(g);
					m_morepages=false;
					break;

				case OutputStyle.XYPlotOnly:
					PrintXYPlots(g);
					m_morepages=false;
					break;

				case OutputStyle.HistogramsOnly:
					PrintHistograms(g);
					m_morepages=false;
					break;

				case OutputStyle.SingleReport:
					// clears m_morepages after the report's last row
					PrintNextReportPage(g);
					break;

				case OutputStyle.CircuitMapOnly:
					PrintCircuitMap(g);
					m_morepages=false;
					break;

				default:
					m_morepages=false;
					break;
			}

			// page number at the top right
			StringFormat sf=new StringFormat();
			sf.Alignment=StringAlignment.Far;
			g.DrawString(m_pagenumber.ToString(),new Font("Trebuchet MS",10),Brushes.Black,m_frame.Right,m_frame.Top,sf);
			m_pagenumber++;

			e.HasMorePages=m_morepages;
		}

		#endregion
	}
}
