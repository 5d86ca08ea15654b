using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelriNia.Podium
{
	/// <summary>
	/// Encapsulates methods to create a layout for printing histogram plots
	/// </summary>
	public class HistogramLayout : PrintLayout
	{
		/// <summary>Offset between edge of paper and graph drawing frame</summary>
		private const int AXIS_MARGIN = 3;
		/// <summary>Length of tick on x- and y-axes</summary>
		private const int TICK_LENGTH = 5;

      private HistogramTabPage	m_histograms;		// Tab page that contains histogram panels being drawn

		/// <summary>
		/// Constructor for HistogramLayout
		/// </summary>
		/// <param name="frame">Page frame for HistogramLayout</param>
		/// <param name="histograms">Tab page that contains histogram panels being drawn</param>
		public HistogramLayout(Rectangle frame, HistogramTabPage histograms)
		{
			m_frame			= frame;
			m_histograms	= histograms;
		}

		/// <summary>
		/// Draws histogram plots
		/// </summary>
		/// <param name="g">Graphics context for printing/previewing</param>
		override public void Draw(Graphics g)
		{
			// The drawing area is the page frame inset by AXIS_MARGIN on every side. The outer
			// frame itself is outlined at the end.
			Rectangle rc =  new Rectangle(Frame.X + AXIS_MARGIN,        Frame.Y + AXIS_MARGIN,
				                          Frame.Width - 2*AXIS_MARGIN, Frame.Height - 2*AXIS_MARGIN);

			// Calculate height of each histogram

			int height = rc.Height / m_histograms.Histograms.Count;

			// Calculate frame to print this and each panel

			Point topLeft  = new Point( rc.Left, rc.Top );
			// Each histogram gets an equal band of rc.Height divided by the panel count in integer
			// pixels, so up to count-1 pixels at the bottom stay unused. topRight starts one band
			// below the top, making topLeft to topRight the first band.
			Point topRight = new Point( rc.Right, rc.Top + height );

			// Plot histograms

			for (int i=0; i<m_histograms.Histograms.Count; i++)
			{
				HistogramPanel hp = (HistogramPanel)m_histograms.Histograms[i];

				// Rectangle must have correct size to set left and right of histogram in the correct position

				Size size = new Size( topRight.X-topLeft.X, topRight.Y-topLeft.Y );

				Rectangle rcHist = new Rectangle(topLeft, size);
				
				DrawHistogram(g, rcHist, hp);

				if (i == (m_histograms.Histograms.Count-1))
				{
					topRight.Y = rc.Top;
				}
				else
				{
					topRight.Y += height;
				}

				// Both corners move down by one band per panel, so the bands stack without
				// overlapping.
				topLeft.Y += height;
			}

			g.DrawRectangle(Pens.Black, Frame);
		}

		/// <summary>
		/// Creates a histogram plot and fills it with the given parameter and bin values
		/// </summary>
		/// <param name="g">Graphics context for printing/previewing</param>
		/// <param name="frame">Bounding frame for printed layout</param>
		/// <param name="hp">HistogramPanel that contains plots being drawn</param>
		private void DrawHistogram(Graphics g, Rectangle frame, HistogramPanel hp)
		{
			// Pens

			Pen dp = new Pen( SystemColors.ControlDark );

			Pen bp = new Pen( Color.Black );

			// Calculate margins in printout

			int left   = ScaleX(hp.LeftMargin);
			// Screen margins are scaled to the page so the printed plot keeps the panel's
			// proportions.
			int right  = ScaleX(hp.RightMargin);

			int top    = ScaleY(hp.TopMargin); 
			int bottom = ScaleY(hp.BottomMargin);

			Rectangle rcData = new Rectangle(frame.Left + left, 
				frame.Top + top,
				frame.Width - left - right,
				frame.Height - top - bottom );

			// Create x-axis

			g.DrawLine(bp,
				rcData.Left-AXIS_MARGIN, rcData.Top,
				rcData.Left-AXIS_MARGIN, rcData.Bottom);
            
			// Space on the right is reserved by measuring a template of the widest time text with
			// padding and the filter asterisk, so bin times and differences fit beside the bars.
			SizeF size = g.MeasureString(" 00:00.00* ", hp.Font);

			Rectangle rcHist = new Rectangle(rcData.X, 
				rcData.Y + AXIS_MARGIN,
				rcData.Width - (int)size.Width, 
				rcData.Height - AXIS_MARGIN - 1);

			// If there is a current lap histogram

			if ( hp.CurrentLapHistogram != null )
			{
				hp.CurrentLapHistogram.Frame = rcHist;

				// If there is a reference lap histogram

				if ( hp.ReferenceLapHistogram != null )
				{
					float max = Math.Max( hp.CurrentLapHistogram.Maximum,
                                          hp.ReferenceLapHistogram.Maximum );
					// The current lap is scaled to the larger of the two maxima whether or not
					// Overlay is on, so its bars keep the same length in both modes.
					hp.CurrentLapHistogram.Scale = hp.CurrentLapHistogram.Frame.Width / max;
				}
				else // Current lap histogram Maximum is already defined
				{
					hp.CurrentLapHistogram.Scale = hp.CurrentLapHistogram.Frame.Width / hp.CurrentLapHistogram.Maximum;
				}

				hp.CurrentLapHistogram.Draw(g);

				// Draw labels

				StringFormat sf = new StringFormat();
				// Far alignment at the axis x right-aligns the bin labels so they end at the axis
				// line.
				sf.Alignment = StringAlignment.Far;
				
				foreach (HistogramBin bin in hp.CurrentLapHistogram.Bins)
				{
					// This centres the text vertically in the bin. A bin at top 100 that is 30
					// high, with a 14-pixel font, gives 108.
					Point p = new Point(rcData.Left-AXIS_MARGIN, bin.Frame.Top + (bin.Frame.Height - hp.Font.Height)/2 );
					g.DrawString( bin.Label, hp.Font, Brushes.Black, p, sf );
				}
			}

			if ( hp.CurrentLapHistogram != null && hp.ReferenceLapHistogram != null && hp.Properties.Overlay )
			{
				hp.ReferenceLapHistogram.Frame = rcHist;
				float max = Math.Max( hp.CurrentLapHistogram.Maximum, hp.ReferenceLapHistogram.Maximum );
				hp.ReferenceLapHistogram.Scale = hp.ReferenceLapHistogram.Frame.Width / max;

				hp.ReferenceLapHistogram.Draw(g);

				// Bins are paired by index, so the reference histogram needs at least as many bins
				// as the current one.
				for (int i=0; i<hp.CurrentLapHistogram.Bins.Length; i++)
				{
					HistogramBin bin = hp.CurrentLapHistogram.Bins[i];

					Point p = new Point(    0, bin.Frame.Top + (bin.Frame.Height - hp.Font.Height)/2 );
					
					// The difference is written just past whichever bar is longer.
					if ( hp.CurrentLapHistogram.Bins[i].Time.Seconds > hp.ReferenceLapHistogram.Bins[i].Time.Seconds )
					{p.X = hp.CurrentLapHistogram.Bins[i].Frame.Right;}
					else
					{p.X = hp.ReferenceLapHistogram.Bins[i].Frame.Right;}

					float diff = (   hp.CurrentLapHistogram.Bins[i].Time.Seconds 
						- hp.ReferenceLapHistogram.Bins[i].Time.Seconds );
				
					g.DrawString(" " + string.Format("{0:0.00}s",diff), hp.Font, Brushes.Black, p);
				}
			}
			else if ( hp.CurrentLapHistogram != null )
			{
				// Print extra information such as time and percentage

				foreach (HistogramBin bin in hp.CurrentLapHistogram.Bins)
				{
					Point p = new Point(   bin.Frame.Right, bin.Frame.Top + (bin.Frame.Height - hp.Font.Height)/2 );
				
					if (hp.Properties.Percent)
					{
						float percent = bin.Time.Seconds/hp.CurrentLapHistogram.TotalTime.Seconds * 100;
						g.DrawString(" " + string.Format("{0:0.0}%", percent), hp.Font, Brushes.Black, p);
					}
					else
					{
						g.DrawString(bin.ToString(), hp.Font, Brushes.Black, p);
					}
				}
			}

			// Ticks go at the bottom of every bin except the last, marking the boundaries between
			// bins.
			for (int i=0; hp.CurrentLapHistogram != null && i<hp.CurrentLapHistogram.Bins.Length-1; i++)
			{
				g.DrawLine(bp,
					rcData.Left-AXIS_MARGIN, hp.CurrentLapHistogram.Bins[i].Frame.Bottom,
					rcData.Left-AXIS_MARGIN-TICK_LENGTH, hp.CurrentLapHistogram.Bins[i].Frame.Bottom);
			}
			
			StringFormat sfLeft = new StringFormat();
			sfLeft.Alignment = StringAlignment.Near;

			int y = frame.Bottom - hp.Font.Height;
			g.DrawString(hp.Label, hp.Font, Brushes.Black, frame.Left, y, sfLeft);
       
			// Units align with the first bin's top, or with the data area's top when there is no
			// histogram. A histogram must then hold at least one bin.
			int top1st = hp.CurrentLapHistogram != null ? hp.CurrentLapHistogram.Bins[0].Frame.Top : rcData.Top;
			if (hp.IsFiltered)
			{
				g.DrawString(hp.Units + " *", hp.Font, Brushes.Black, frame.Left, top1st, sfLeft);
			}
			else
			{
				g.DrawString(hp.Units, hp.Font, Brushes.Black, frame.Left, top1st, sfLeft);
			}

			g.DrawRectangle(dp, rcData);
		}

		/// <summary>
		/// Converts an integer x-axis value into another x-axis value scaled according to the Frame
		/// in which print is to be performed
		/// </summary>
		/// <param name="x">Screen x-axis value</param>
		/// <returns>Scaled x-axis value</returns>
		int ScaleX(int x)
		{
			// Multiplying before dividing keeps integer precision. For example, x = 40 on an
			// 800-pixel tab page printed 600 wide gives 30.
			int x2 = x * this.Frame.Width / m_histograms.Width;

			return x2;
		}

		/// <summary>
		/// Converts an integer y-axis value into another y-axis value scaled according to the Frame
		/// in which print is to be performed
		/// </summary>
		/// <param name="y">Screen y-axis value</param>
		/// <returns>Scaled y-axis value</returns>
		int ScaleY(int y)
		{
			int height = 0;
			foreach (HistogramPanel h in m_histograms.Histograms)
			{
				height += h.Height;
			}
			// The divisor is the sum of all panel heights because Frame holds every panel stacked.
			// Three 200-pixel panels on a 900-pixel frame turn 20 into 30.
			int y2 = y * Frame.Height / height;

			return y2;
		}

	}
}
