/*
 * Prints the circuit map's segments as a table inside a page rectangle: a shaded heading row, then
 * one numbered row per segment with its start and end as lap distances, all ruled and boxed.
 */
using System.Drawing;

namespace SelriNia.Podium
{
	/// <summary>
	/// This print layout lists the circuit map's segments: number, start and end distance
	/// </summary>
	public class MapSegmentLayout : PrintLayout
	{
		private CircuitMapPanel m_circuitmap;

		public MapSegmentLayout(Rectangle frame, CircuitMapTabPage map)
		{
			m_frame = frame;
			m_circuitmap = map.CircuitMapPanel;
		}

		public override void Draw(Graphics g)
		{
			Font font = new Font("Trebuchet MS", 10);

			// The frame splits into three equal columns: with a width of 600 each is 200, and
			// Start and End are centred at Left + 300 and Left + 500.
			int columnwidth = Frame.Width / 3;
			// Each row is one line of the font plus a pixel for the rule drawn under it.
			int rowheight = (int)g.MeasureString("Test", font).Height + 1;
			StringFormat af = new StringFormat();
			af.Alignment = StringAlignment.Near;
			StringFormat df = new StringFormat();
			df.Alignment = StringAlignment.Center;

			int top = Frame.Top;

			// Draw the headings
			Rectangle rowframe = new Rectangle(Frame.Left, Frame.Top, Frame.Width, rowheight);
			g.FillRectangle(new SolidBrush(SystemColors.Control), rowframe);
			g.DrawString("Segment", font, Brushes.Black, Frame.Left + 5, top, af);
			g.DrawString("Start", font, Brushes.Black, Frame.Left + columnwidth + columnwidth / 2, top, df);
			g.DrawString("End", font, Brushes.Black, Frame.Left + 2 * columnwidth + columnwidth / 2, top, df);
			top += rowheight;
			g.DrawLine(Pens.Black, Frame.Left, top, Frame.Right, top);

			// Now draw the segments in the order the map numbers them
			m_circuitmap.Segments.Sort();

			// The sort changes the panel's own segment list, so the panel keeps this order
			// afterwards. Rows are numbered from 1 in this order.
			int index = 1;
			foreach (MapSegment segment in m_circuitmap.Segments)
			{
				g.DrawString(index.ToString(), font, Brushes.Black, Frame.Left + 5, top, af);
				g.DrawString(new LapDistance(segment.Start).ToString(), font, Brushes.Black, Frame.Left + columnwidth + columnwidth / 2, top, df);
				g.DrawString(new LapDistance(segment.End).ToString(), font, Brushes.Black, Frame.Left + 2 * columnwidth + columnwidth / 2, top, df);
				top += rowheight;
				g.DrawLine(new Pen(SystemColors.ControlLight), Frame.Left, top, Frame.Right, top);
				index++;
			}
			g.DrawLine(Pens.Black, Frame.Left, top, Frame.Right, top);

			// Now draw the column dividers
			int x = Frame.Left + columnwidth;
			// Dividers run down to the last row's rule, not to the frame's bottom.
			g.DrawLine(Pens.Black, x, Frame.Top, x, top);
			x += columnwidth;
			g.DrawLine(Pens.Black, x, Frame.Top, x, top);

			g.DrawRectangle(Pens.Black, Frame);
		}
	}
}
