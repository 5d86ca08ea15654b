/*
 * Print layouts draw into a frame rectangle on a Graphics surface, and subclasses supply Draw.
 * CircuitMapLayout copies the track, segments, start marker and cursor of an on-screen
 * CircuitMapPanel, scaled into the frame, and then outlines the frame.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;

using SelriNia;

namespace SelriNia.Podium
{
	public abstract class PrintLayout
    {
		protected Rectangle m_frame;

		protected LapSpecification m_currentlap;
		protected LapSpecification m_referencelap;

		protected ResourceManager ResMgr;

		public abstract void Draw(Graphics g);

		public PrintLayout() {}

		public Rectangle Frame
		{
			get { return m_frame; }
			set { m_frame = value; }
		}

		public LapSpecification CurrentLap
		{
			get { return m_currentlap; }
			set { m_currentlap = value; }
		}

		public LapSpecification ReferenceLap
		{
			get { return m_referencelap; }
			set { m_referencelap = value; }
		}
	}

	public class CircuitMapLayout : PrintLayout
	{
		private CircuitMapPanel m_circuitmap;

		public CircuitMapLayout(Rectangle frame, CircuitMapTabPage map)
		{
			m_frame = frame;
			m_circuitmap = map.CircuitMapPanel;
		}

		public override void Draw(Graphics g)
		{
			if (m_circuitmap.CircuitMap != null)
			{
				Pen mappen = new Pen(DisplaySettings.CircuitMapTrackColour, m_circuitmap.PenWidth);

				// The map fills the frame less a 5% margin on each side; a frame at (0,0) sized
				// 200x100 gives the box 10,5 to 190,95.
				float left = m_frame.Left + m_frame.Width * 0.05F;
				float right = m_frame.Left + m_frame.Width * 0.95F;
				float top = m_frame.Top + m_frame.Height * 0.05F;
				float bottom = m_frame.Top + m_frame.Height * 0.95F;
				
				PointF[] map = m_circuitmap.CircuitMap.Points(left, top, right, bottom);

				g.DrawCurve(mappen, map);

				if (m_circuitmap.ShowSegments)
				{
					Pen segmentpen = new Pen(DisplaySettings.CircuitMapSegmentColour, m_circuitmap.PenWidth);
					Pen sectionpen = new Pen(DisplaySettings.CircuitMapSegmentColour, 2 * m_circuitmap.PenWidth);

					// This sorts the panel's own segment list in place, and the numbers drawn
					// follow the sorted order.
					m_circuitmap.Segments.Sort();

					int index = 1;
					foreach (MapSegment section in m_circuitmap.Segments)
					{
						// Distances become point indexes: Start 100, End 250 and SampleDistance 5
						// give start 20 and length 30, thicker ticks at points 20 and 49, and the
						// number at point 35.
						int start = (int) (section.Start / m_circuitmap.CircuitMap.SampleDistance);
						int length = (int) ((section.End - section.Start) / m_circuitmap.CircuitMap.SampleDistance);
						
						g.DrawCurve(segmentpen, map, start, length);
						g.DrawCurve(sectionpen, map, start, 1);
						g.DrawCurve(sectionpen, map, start + length - 1, 1);

						SizeF strsize = g.MeasureString(index.ToString(), m_circuitmap.Font);
						PointF a = map[start + (length / 2)];

						Pen circlepen = new Pen(Brushes.Black, 1F);

						// The circle's diameter equals the text height, so the number fits inside
						// it.
						float temp = strsize.Height / 2F;

						RectangleF rect = new RectangleF(a.X - temp, a.Y - temp, temp * 2F, temp * 2F);
						g.FillEllipse(Brushes.White, rect);
						g.DrawEllipse(circlepen, rect);

						StringFormat sf = new StringFormat();
						sf.Alignment = StringAlignment.Center;

						g.DrawString(index.ToString(),  m_circuitmap.Font, Brushes.Black, rect, sf);

						index++;
					}
				}

				DrawBeacon(g, map);

				int cursor = m_circuitmap.CursorPosition;

				// A square of side 2 x PenWidth is drawn around the cursor point; PenWidth 8 at
				// (100,50) gives a 16x16 box at (93,43).
				int x = (int) Math.Floor(map[cursor].X);
				int y = (int) Math.Floor(map[cursor].Y);

				Point p = new Point(x - (int) m_circuitmap.PenWidth + 1, y - (int) m_circuitmap.PenWidth + 1);
				Rectangle r = new Rectangle(p, new Size((int) m_circuitmap.PenWidth * 2, (int) m_circuitmap.PenWidth * 2));
				Pen  pen = new Pen(Brushes.Black, 2F);
				g.DrawRectangle(pen, r);
			}

			// The frame is outlined even when there is no map.
			g.DrawRectangle(Pens.Black, Frame);
		}

		/// <summary>
		/// The start marker at map[0] is a 15-unit tick that begins half a pen width beyond the
		/// track edge. It ends in an arrow pointing the way the track runs, judged by map[5], so
		/// the map needs at least six points.
		/// </summary>
		private void DrawBeacon(Graphics g, PointF[] map)
		{
			Pen pen = new Pen(Color.Black, 1F);

			float x = (float) Math.Floor(map[0].X);
			float y = (float) Math.Floor(map[0].Y);

			// At 0 or 180 degrees the tick is vertical and the arrow horizontal; at other angles
			// they swap. The tick runs toward the middle of the frame's height or width.
			if ((m_circuitmap.MapAngle == 0) || (m_circuitmap.MapAngle == 180))
			{
				if (y > m_frame.Height / 2F)
				{
					y += m_circuitmap.PenWidth / 2F;
					g.DrawLine(pen, x, y, x, y - 15);
					y -= 15;
				}
				else
				{
					y -= m_circuitmap.PenWidth / 2F;
					g.DrawLine(pen, x, y, x, y + 15);
					y += 15;
				}

				if (map[5].X > x)
				{
					g.DrawLine(pen, x, y, x + 7, y);
					g.DrawLine(pen, x + 8, y, x + 5, y - 3);
					g.DrawLine(pen, x + 8, y, x + 5, y + 3);
				}
				else
				{
					g.DrawLine(pen, x, y, x - 7, y);
					g.DrawLine(pen, x - 8, y, x - 5, y - 3);
					g.DrawLine(pen, x - 8, y, x - 5, y + 3);
				}
			}
			else
			{
				if (x > m_frame.Width / 2F)
				{
					x += m_circuitmap.PenWidth / 2F;
					g.DrawLine(pen, x, y, x - 15, y);
					x -= 15;
				}
				else
				{
					x -= m_circuitmap.PenWidth / 2F;
					g.DrawLine(pen, x, y, x + 15, y);
					x += 15;
				}

				if (map[5].Y > y)
				{
					g.DrawLine(pen, x, y + 7, x, y);
					g.DrawLine(pen, x, y + 8, x - 3, y + 5);
					g.DrawLine(pen, x, y + 8, x + 3, y + 5);
				}
				else
				{
					g.DrawLine(pen, x, y, x, y - 7);
					g.DrawLine(pen, x, y - 8, x - 3, y - 5);
					g.DrawLine(pen, x, y - 8, x + 3, y - 5);
				}
			}
		}
	}
}
