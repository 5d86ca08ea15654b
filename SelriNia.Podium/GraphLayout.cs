/*
 * Prints a stack of graph panels as one roll chart. The page frame is inset, a shared x-axis band
 * is placed along the bottom, and the space above is split into equal strips, one per graph, drawn
 * top to bottom. Sizes and margins measured on the on-screen tab page are converted to page units
 * by ScaleX and ScaleY. These scale by the ratio of the page frame to the tab page's width or its
 * stacked panel heights. DrawXAxis draws either a numbered segment bar or a tick scale. DrawGraph
 * draws gridlines, y ticks and labels, then gives each line its bounds and plot rectangle before
 * telling it to draw itself.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace SelriNia.Podium
{
	/// <summary>
	/// This print layout lays out the graphs in a series as a roll chart
	/// </summary>
	public class GraphLayout : PrintLayout
	{
		private const int AXIS_MARGIN = 5;
		/// <summary>
		/// TICK_LENGTH sets both the gap between the y axis line and the plot and the length of
		/// each y tick.
		/// </summary>
		private const int TICK_LENGTH = 5;
		private const int TICK_LABEL_OFFSET = 5;

		/// <summary>
		/// Tab page whose x axis, graph panels and on-screen sizes drive every measurement in this
		/// layout.
		/// </summary>
		private GraphTabPage	m_graphs;

		public GraphLayout(Rectangle frame, GraphTabPage graphs)
		{
			m_frame = frame;
			m_graphs = graphs;
		}
		public override void Draw(Graphics g)
		{
			// Insets the drawing area 3 units on every side, so a 600 by 800 frame becomes 594 by
			// 794.
			Rectangle frame = new Rectangle(m_frame.X + 3, m_frame.Y + 3, m_frame.Width - 6, m_frame.Height - 6);
			// The x-axis band keeps its on-screen share of the total height, scaled to the page.
			int xAxisHeight = ScaleY(m_graphs.XAxis.Height);
			Rectangle xAxisFrame = new Rectangle(frame.Left, frame.Bottom - xAxisHeight, frame.Width, xAxisHeight);
			
			DrawXAxis(g, xAxisFrame);

			// The remaining height is shared equally, so 500 high with a 50 band and three graphs
			// gives strips of 150; any remainder from the integer division stays empty at the
			// bottom.
			int graphHeight = (frame.Height - xAxisFrame.Height) / m_graphs.Graphs.Count;

			Point topLeft = new Point(frame.Left, frame.Top);
			Point bottomRight = new Point(frame.Right, frame.Top + graphHeight);

			for (int i = 0; i < m_graphs.Graphs.Count; i++)
			{
				// Each graph gets the strip between topLeft and bottomRight, and both corners move
				// down by graphHeight after it is drawn.
				GraphPanel graph = (GraphPanel)m_graphs.Graphs[i];
				Size size = new Size(bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
				Rectangle rect = new Rectangle(topLeft, size);
				DrawGraph(g, rect, graph);
				if (i == m_graphs.Graphs.Count - 1)
				{
					bottomRight.Y = xAxisFrame.Top;
				}
				else
				{
					bottomRight.Y += graphHeight;
				}
				topLeft.Y += graphHeight;
			}
			// The outline is drawn last so no strip paints over it.
			g.DrawRectangle(Pens.Black, Frame);
		}
		private void DrawXAxis(Graphics g, Rectangle frame)
		{
			XAxisPanel axis  = m_graphs.XAxis;
			int leftMargin = ScaleX(axis.LeftMargin);
			int rightMargin = ScaleX(axis.RightMargin);
			int topMargin = ScaleY(axis.TopMargin);
			int bottomMargin = ScaleY(axis.BottomMargin);
			// Page units per axis unit: the width between the margins divided by the axis range.
			float factor = (frame.Width - leftMargin - rightMargin) / (axis.Maximum - axis.Minimum);
			// Segment mode needs segment display on, a distance-style axis and at least one
			// segment; otherwise a tick scale with numbers is drawn.
			if (axis.ShowSegments && axis.Style == GraphTabPage.XAxisStyles.Distance && axis.Segments.Count > 0)
			{
				Rectangle segBar = new Rectangle(frame.Left + leftMargin, frame.Top + topMargin, frame.Width - leftMargin - rightMargin, axis.Font.Height);
				if (axis.Segments != null)
				{
					Pen gridPen = new Pen(SystemColors.ControlLight);
					// Segments are numbered from 1 in list order, and the counter also advances
					// for segments that are not drawn, so each number stays tied to its list
					// position.
					int index = 1;
					foreach (MapSegment s in axis.Segments)
					{
						int x0 = (int)(frame.Left + leftMargin + (s.Start - axis.Minimum) * factor);
						int x1 = (int)(frame.Left + leftMargin + (s.End - axis.Minimum) * factor);
						// x0 is raised to leftMargin and x1 lowered to the right margin edge, and
						// a segment left with no width is not drawn.
						if (x0 < leftMargin)
						{
							x0 = (int)leftMargin;
						}
						if (x1 > frame.Right - rightMargin)
						{
							x1 = (int)(frame.Right - rightMargin);
						}
						Rectangle r = new Rectangle(x0, frame.Top + topMargin, x1 - x0, axis.Font.Height);
						if (x1 > x0)
						{
							SolidBrush bgBrush = new SolidBrush(DisplaySettings.CircuitMapSegmentColour);
							g.FillRectangle(bgBrush, r);
							string label = index.ToString();
							// The number is shown only when the segment is more than twice as wide
							// as the text, and it is centred in the segment.
							if (g.MeasureString(label, axis.Font).Width * 2 < r.Width)
							{
								int x = (int)(x0 + (x1 - x0) / 2 - g.MeasureString(label, axis.Font).Width / 2);
								// The text colour follows the fill: white on fills below half
								// brightness, black otherwise.
								if (bgBrush.Color.GetBrightness() < 0.5)
								{
									g.DrawString(label, axis.Font, Brushes.White, x, frame.Top + topMargin);
								}
								else
								{
									g.DrawString(label, axis.Font, Brushes.Black, x, frame.Top + topMargin - 1);
								}
							}
							g.DrawRectangle(gridPen, r);
						}
						index++;
					}
				}
				Pen borderPen = new Pen(SystemColors.ControlDark);
				g.DrawRectangle(borderPen, segBar);
			}
			else
			{
				Pen axisPen = new Pen(Color.Black);
				g.DrawLine(axisPen, frame.Left + leftMargin, frame.Top + topMargin, frame.Right - rightMargin - 1, frame.Top + topMargin);
				StringFormat format = new StringFormat();
				SizeF maxWidth = g.MeasureString(axis.Maximum.ToString(), axis.Font);
				// Labels go on every interval-th tick so that neighbouring labels stay about 1.5
				// widths of the maximum value apart; a 30-wide label, ticks every 10 units and
				// factor 2 give 45 / 20 = 2.25, truncated to 2, plus 1, so every third tick.
				int interval = (int)(maxWidth.Width * 1.5f / (axis.TickSpacing * factor)) + 1;
				// Ticks run from Minimum in steps of TickSpacing up to and including Maximum.
				for (int i = 0; (axis.Minimum + i * axis.TickSpacing) <= axis.Maximum; i++)
				{
					int x = (int)(frame.Left + leftMargin + i * axis.TickSpacing * factor);
					int y = frame.Top + topMargin;
				
					g.DrawLine(axisPen, x, y, x, y + 5);

					int n = (int)(axis.Minimum + i * axis.TickSpacing);
					
					if ((i % interval) == 0)
					{
						string s = n.ToString();
						SizeF strSize = g.MeasureString(s, axis.Font);
						// A label that would run past the right edge is right-aligned at
						// frame.Width instead of centred on its tick.
						if ((x + strSize.Width / 2) > (frame.Width + leftMargin))
						{
							x = frame.Width;
							format.Alignment = StringAlignment.Far;
						}
						else
						{
							format.Alignment = StringAlignment.Center;
						}
						g.DrawString(s, axis.Font, Brushes.Black, x, y + 5, format);
					}
				}
				StringFormat strFormat = new StringFormat();
				strFormat.Alignment = StringAlignment.Near;
				// The units text sits at the far left of the band, level with the axis line.
				g.DrawString(axis.Units, axis.Font, Brushes.Black, frame.Left, frame.Top + topMargin, strFormat);
			}
		}
		private void DrawGraph(Graphics g, Rectangle frame, GraphPanel graph)
		{
			Pen borderPen = new Pen(SystemColors.ControlDark);
			Pen axisPen = new Pen(Color.Black);
			Pen gridPen = new Pen(SystemColors.ControlLight);
			int leftMargin = ScaleX(graph.LeftMargin);
			int rightMargin = ScaleX(graph.RightMargin);
			int topMargin = ScaleY(graph.TopMargin);
			int bottomMargin = ScaleY(graph.BottomMargin);
			// The strip minus the panel's scaled margins; lines, gridlines and the cursor are
			// placed inside it.
			Rectangle plotFrame = new Rectangle(frame.Left + leftMargin, frame.Top + topMargin, frame.Width - leftMargin - rightMargin, frame.Height - topMargin - bottomMargin);
			float factor = (frame.Width - leftMargin - rightMargin) / (graph.MaximumX - graph.MinimumX);

			// draw vertical gridlines

			if (graph.ShowSegments && graph.Segments.Count > 0 && graph.XStyle == GraphTabPage.XAxisStyles.Distance)
			{
				if (graph.ShowSegments)
				{
					// In distance mode with segments, dotted lines mark each segment's start and
					// end, and each line is drawn only when it falls strictly inside the margins.
					Pen segPen = new Pen(DisplaySettings.CircuitMapSegmentColour, 0.5f);
					segPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					foreach (MapSegment s in graph.Segments)
					{
						int x0 = (int)(frame.Left + leftMargin + (s.Start - graph.MinimumX) * factor);
						int x1 = (int)(frame.Left + leftMargin + (s.End - graph.MinimumX) * factor);
						if (x0 > leftMargin && x0 < frame.Right - rightMargin)
						{
							g.DrawLine(segPen, x0, frame.Bottom - bottomMargin, x0, frame.Top + topMargin);
						}
						if (x1 > leftMargin && x1 < frame.Right - rightMargin)
						{
							g.DrawLine(segPen, x1, frame.Bottom - bottomMargin, x1, frame.Top + topMargin);
						}
					}
				}
			}
			else
			{
				// Otherwise plain gridlines are drawn every TickSpacingX from MinimumX through
				// MaximumX.
				for (int i = 0; (graph.MinimumX + i * graph.TickSpacingX) <= graph.MaximumX; i++)
				{
					int x = (int)(frame.Left + leftMargin + i * graph.TickSpacingX * factor);
					g.DrawLine(gridPen, x, frame.Top + topMargin, x, frame.Bottom - bottomMargin);
				}
			}
			
			// draw horizontal gridlines and tick marks

			int x0a = frame.Left + leftMargin - TICK_LENGTH;
			// The y axis line stands TICK_LENGTH left of the plot, leaving a gap before the data.
			int y0 = frame.Top + topMargin;
			int x1a = frame.Left + leftMargin - TICK_LENGTH;
			int y1 = frame.Bottom - bottomMargin;
			g.DrawLine(axisPen, x0a, y0, x1a, y1);
			float factor2 = (frame.Height - topMargin - bottomMargin) / (graph.MaximumY - graph.MinimumY);
			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Far;
			SizeF maxWidth = g.MeasureString(graph.MaximumY.ToString(), graph.Font);
			// As on the x axis, labels skip ticks so they stay about 1.5 text heights apart.
			int interval = (int)(maxWidth.Height * 1.5f / (graph.TickSpacingY * factor2)) + 1;

			// tickCount is the number of whole spacings plus one, so 0 to 100 by 20 gives 6 ticks.
			for (int i = 0, tickCount = (int)((graph.MaximumY - graph.MinimumY) / graph.TickSpacingY) + 1; i < tickCount; i++)
			{
				int x0 = frame.Left + leftMargin - TICK_LENGTH;
				int y = (int)(frame.Bottom - bottomMargin - i * graph.TickSpacingY * factor2);
				// Rounding can push the top tick above the plot, so that tick is pinned to the top
				// edge.
				if (y < frame.Top + topMargin)
				{
					y = frame.Top + topMargin;
				}
				g.DrawLine(axisPen, x0, y, x0 - TICK_LENGTH, y);

				float graphValue = graph.MinimumY + i * graph.TickSpacingY;
				
				g.DrawLine(gridPen, frame.Left + leftMargin, y, frame.Right - rightMargin, y);
				
				if ((i % interval) == 0)
				{
					// Labels are kept inside the plot height: the bottom label is lifted a full
					// text height, the top label hangs below its tick, and the rest are centred on
					// their ticks.
					if (y + graph.Font.Height > (frame.Bottom - bottomMargin))
					{
						y = frame.Bottom - bottomMargin - graph.Font.Height;
					}
					else if (y > frame.Top + topMargin)
					{
						y -= graph.Font.Height / 2;
					}
					// Values print with up to two decimals, right-aligned 5 units left of the
					// tick.
					g.DrawString(string.Format("{0:0.##}", graphValue), graph.Font, Brushes.Black, x0 - 5, y, strFormat);
				}
			}

			// draw graph lines
			foreach (GraphLine line in graph.Lines)
			{
				// Bounds and Frame must be set before Draw, because the line maps its data from
				// exactly these values.
				line.Bounds(graph.MinimumX, graph.MinimumY, graph.MaximumX, graph.MaximumY);
				line.Frame = plotFrame;
				line.Draw(g);
			}

			StringFormat yFormat = new StringFormat();
			yFormat.Alignment = StringAlignment.Near;
			
			// The graph label starts vertically centred on the strip.
			int labelY = (frame.Height - graph.Font.Height) / 2 + frame.Top;
			// The units text is centred within the top tick interval.
			int unitsY = (int)((graph.TickSpacingY * factor2 - graph.Font.Height) / 2) + frame.Top + topMargin;

			// With an even count of tick intervals, for example 0 to 100 by 25 giving 4, the label
			// moves down by half an interval.
			if ((graph.MaximumY - graph.MinimumY) / graph.TickSpacingY % 2 == 0)
			{
				labelY += (int)(graph.TickSpacingY * factor2 / 2);
			}
			g.DrawString(graph.Label, graph.Font, Brushes.Black, frame.Left, labelY, yFormat);
			if (graph.IsFiltered)
			{
				// An asterisk after the units marks a filtered graph.
				g.DrawString(graph.Units + " *", graph.Font, Brushes.Black, frame.Left, unitsY, yFormat);
			}
			else
			{
				g.DrawString(graph.Units, graph.Font, Brushes.Black, frame.Left, unitsY, yFormat);
			}

			// The cursor line is drawn only when it lies strictly inside the x range, using the
			// same mapping as the gridlines.
			if (graph.CursorPosition > graph.MinimumX && graph.CursorPosition < graph.MaximumX)
			{
				int x = (int)(frame.Left + leftMargin + (graph.CursorPosition - graph.MinimumX) * factor);
				g.DrawLine(Pens.Black, x, frame.Top + topMargin, x, frame.Bottom - bottomMargin);
			}
			g.DrawRectangle(borderPen, plotFrame);
		}
		private int ScaleX(int x)
		{
			// Multiplying before dividing keeps precision: 10 on a 400-wide tab page printed 800
			// wide gives 10 * 800 / 400 = 20.
			int xPrime = x * Frame.Width / m_graphs.Width;
			return xPrime;
		}
		private int ScaleY(int y)
		{
			// The reference height is the x axis plus every graph panel stacked, so a 40 axis and
			// two 200 panels give 440, and on an 880-high frame a value of 10 becomes 20.
			int height = m_graphs.XAxis.Height;
			foreach (GraphPanel g in m_graphs.Graphs)
			{
				height += g.Height;
			}
			int yPrime = y * Frame.Height / height;
			return yPrime;
		}
	}
}
