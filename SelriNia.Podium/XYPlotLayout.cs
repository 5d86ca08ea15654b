/*
 * Renders an on-screen XY plot panel into a print frame. Draw insets the frame by a few pixels,
 * draws the plot, then outlines the frame. DrawXYPlot scales the panel's pixel margins to the
 * frame to find the plot rectangle, then draws the x and y axes with ticks, grid lines and thinned
 * labels. It then hands the same ranges and rectangle to each line so the line can draw its
 * points, and finally places the axis labels, the units and a grid-coloured border. The size of
 * the tab page given to the constructor is the reference for margin scaling.
 */
using System.Windows.Forms;
using System.Drawing;
using SelriNia.Podium;

namespace SelriNia.Podium
{
	public class XYPlotLayout : PrintLayout
	{
        #region Members

        private const int YAXIS_MARGIN = 3;
        private const int XAXIS_MARGIN = 3;
        private const int TICK_LENGTH = 5;
        private const int TICK_LABEL_OFFSET = 5;
		private XYPlotTabPage m_xyplot;

        #endregion

        #region Methods

        public XYPlotLayout(Rectangle frame, XYPlotTabPage xyplot)
		{
			m_frame = frame;
			m_xyplot = xyplot;
		}

        public override void Draw(Graphics g)
		{
            Rectangle rect = new Rectangle( Frame.X + YAXIS_MARGIN,
                                            Frame.Y + XAXIS_MARGIN,
                                            Frame.Width - 2 * YAXIS_MARGIN,
                                            Frame.Height - 2 * XAXIS_MARGIN);
			DrawXYPlot(g, rect, m_xyplot.XYPlot);

			g.DrawRectangle(System.Drawing.Pens.Black, Frame);
		}

		private void DrawXYPlot(Graphics g, Rectangle frame, XYPlotPanel xyplot)
		{
			Pen gridpen = new Pen(SystemColors.ControlDark);
			Pen axispen = new Pen(Color.Black);
			Pen tickpen = new Pen(SystemColors.ControlLight);

            // Margins are measured in screen pixels on the panel and are converted so they keep
            // the same share of the print frame.
            int left = ScaleX(xyplot.LeftMargin);
            int right = ScaleX(xyplot.RightMargin);
            int top = ScaleY(xyplot.TopMargin);
            int bottom = ScaleY(xyplot.BottomMargin);

            Rectangle rect = new Rectangle( frame.Left + left, 
                                            frame.Top + top,
                                            frame.Width - left - right, 
                                            frame.Height - top - bottom);

			//x-axis
			g.DrawLine(axispen, rect.Left, rect.Bottom + XAXIS_MARGIN, rect.Right, rect.Bottom + XAXIS_MARGIN);
			StringFormat sf = new StringFormat();
			
			float scale = rect.Width / (xyplot.MaximumX - xyplot.MinimumX);
			SizeF size = g.MeasureString(xyplot.MaximumY.ToString(), xyplot.Font);
			int stepsize = (int)(size.Height * 1.5 / (xyplot.TickSpacingX * scale)) + 1;

			int tick = 0;
			// The tick count is the whole number of intervals plus one, and the last tick snaps to
			// rect.Right; for example, a range of 0 to 10 with spacing 2 gives 6 ticks at 0, 2, up
			// to 10.
			int num = (int)((xyplot.MaximumX - xyplot.MinimumX) / xyplot.TickSpacingX) + 1;
			for (; tick < num; tick++)
			{
				int x = (int)(rect.Left + (tick * xyplot.TickSpacingX * scale));
				if (tick == num - 1) x = rect.Right;

				int baseline = rect.Bottom + XAXIS_MARGIN;
				g.DrawLine(axispen, x, baseline, x, baseline + TICK_LENGTH);
                // Each tick also draws a light vertical grid line across the whole plot height.
                g.DrawLine(tickpen, x, rect.Bottom, x, rect.Top);

				float tickvalue = xyplot.MinimumX + (tick * xyplot.TickSpacingX);
				if (tick % stepsize == 0)
				{
					string label = string.Format("{0:0.##}", tickvalue);
					SizeF labelsize = g.MeasureString(label, xyplot.Font);

                    // A label that would spill past the plot's right edge is right-aligned to that
                    // edge instead of centred.
                    if (x + labelsize.Width / 2 > rect.Right)
					{
						x = rect.Right;
						sf.Alignment = StringAlignment.Far;
					}
					else
					{
						sf.Alignment = StringAlignment.Center;
					}
					g.DrawString(label, xyplot.Font, Brushes.Black, x, baseline + TICK_LENGTH, sf);
				}
			}

			//y-axis
            g.DrawLine(axispen, rect.Left - XAXIS_MARGIN, rect.Bottom, rect.Left - XAXIS_MARGIN, rect.Top);
			StringFormat sf2 = new StringFormat();
			sf2.Alignment = StringAlignment.Far;
			float yscale = rect.Height / (xyplot.MaximumY - xyplot.MinimumY);
			size = g.MeasureString(xyplot.MaximumY.ToString(), xyplot.Font);
			stepsize = (int)(size.Height * 1.5 / (xyplot.TickSpacingY * yscale)) + 1;

			tick = 0;
			num = (int)((xyplot.MaximumY - xyplot.MinimumY) / xyplot.TickSpacingY) + 1;
			for (; tick < num; tick++)
			{
                int x = rect.Left - XAXIS_MARGIN;
                // Y ticks run upward from rect.Bottom because screen y grows downward; the top
                // tick snaps to rect.Top.
                int y = (int)(rect.Bottom - (tick * xyplot.TickSpacingY * yscale));
                if (tick == num - 1) y = rect.Top;

                g.DrawLine(axispen, x, y, x - TICK_LENGTH, y);
                g.DrawLine(tickpen, rect.Left, y, rect.Right, y);

				float tickvalue = xyplot.MinimumY + (tick * xyplot.TickSpacingY);
				if (tick % stepsize == 0)
				{
                    // Labels are centred on their tick by lifting them half a font height; a label
                    // whose tick lies more than a font height above the plot is pinned just above
                    // rect.Top.
                    if (y + xyplot.Font.Height < rect.Top)
                    {
                        y = rect.Top - xyplot.Font.Height;
                    }
                    else
                    {
                        y -= xyplot.Font.Height / 2;
                    }
					g.DrawString(string.Format("{0:0.##}", tickvalue), xyplot.Font, Brushes.Black, x - TICK_LENGTH, y, sf2);
				}
			}

			// Each line receives the plot ranges and the inner rectangle before drawing, so its
			// points share the grid's mapping.
			foreach (XYPlotLine l in xyplot.Lines)
			{
                l.Bounds(xyplot.MinimumX, xyplot.MinimumY, xyplot.MaximumX, xyplot.MaximumY);
                l.Frame = rect;
				l.Draw(g);
			}

			StringFormat sf3 = new StringFormat();
			sf3.Alignment = StringAlignment.Center;

            int xlabelx = rect.Width / 2 + rect.Left;
            // The units text is centred half a tick interval in from the right end of the axis.
            int xunitsx = rect.Width - (int)(xyplot.TickSpacingX * scale / 2) + rect.Left;
			// With an even count of intervals, the centre falls on a tick, so the label moves half
			// an interval right to sit between ticks; 0 to 8 with spacing 2 has 4 intervals and
			// moves, while 0 to 10 has 5 and does not.
			if (((xyplot.MaximumX - xyplot.MinimumX) / xyplot.TickSpacingX) % 2 == 0) xlabelx += (int)(xyplot.TickSpacingX * scale / 2);
            g.DrawString(   xyplot.XLabel, 
                            xyplot.Font, 
                            Brushes.Black, xlabelx, rect.Bottom + xyplot.Font.Height, sf3);
            g.DrawString(   xyplot.XUnits, 
                            xyplot.Font, 
                            Brushes.Black, xunitsx, rect.Bottom + xyplot.Font.Height, sf3);

			StringFormat sf4 = new StringFormat();
			sf4.Alignment = StringAlignment.Near;
            int ylabely = rect.Top + (rect.Height - xyplot.Font.Height) / 2;
            // The Y units sit half an interval below the top; both y texts start at the outer
            // frame's left edge.
            int yunitsy = (int)((xyplot.TickSpacingY * yscale - xyplot.Font.Height) / 2) + rect.Top;
			if (((xyplot.MaximumY - xyplot.MinimumY) / xyplot.TickSpacingY) % 2 == 0) ylabely += (int)(xyplot.TickSpacingY * yscale / 2);
            g.DrawString(xyplot.YLabel, xyplot.Font, Brushes.Black, frame.Left, ylabely, sf4);
			g.DrawString(xyplot.YUnits, xyplot.Font, Brushes.Black, frame.Left, yunitsy, sf4);

			g.DrawRectangle(gridpen, rect);
		}
        private int ScaleX(int x)
        {
            // Multiplying before dividing keeps precision in integer maths: a margin of 50 on a
            // 300 px tab page printed 600 wide gives 50 * 600 / 300 = 100.
            int result = x * Frame.Width / m_xyplot.Width;
            return result;
        }
        private int ScaleY(int y)
        {
            int result = y * Frame.Height / m_xyplot.Height;
            return result;
        }
        #endregion
    }
}
