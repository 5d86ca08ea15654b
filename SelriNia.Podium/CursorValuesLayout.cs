/*
 * Prints the cursor-values tab page's list view as a boxed three-column table inside the layout's
 * frame: a shaded heading row, one row per list item, and vertical dividers. Text and colours are
 * read from the list view at draw time, so the printout matches what the page shows, including its
 * reference and current lap colours.
 */
namespace SelriNia.Podium
{
	using System.Drawing;
	using System.Windows.Forms;

	public class CursorValuesLayout : PrintLayout
	{
		public CursorValuesLayout(Rectangle frame, CursorValuesTabPage cursorvalues)
		{
			m_frame = frame;
			m_cursorvalues = cursorvalues;
		}

		public override void Draw(System.Drawing.Graphics g)
		{
			Font headingFont = new Font("Trebuchet MS", 10);

			ListView lvuCursorValues = m_cursorvalues.ListView;

			// The columns are equal thirds of the frame. For a 300-pixel frame each is 100 wide,
			// the first column's text starts at left + 5, and the other two are centred at left +
			// 150 and left + 250.
			int columnwidth = Frame.Width / 3;
			// Row height is the measured height of sample text in the heading font, plus one
			// pixel.
			int rowheight = (int)g.MeasureString("Test", headingFont).Height +1;
			StringFormat af = new StringFormat();
			af.Alignment = StringAlignment.Near;
			StringFormat df = new StringFormat();
			df.Alignment = StringAlignment.Center;

			int top = Frame.Top;

			// Draw the headings
			Rectangle rowframe = new Rectangle(Frame.Left, Frame.Top, Frame.Width, rowheight);
			g.FillRectangle(new SolidBrush(SystemColors.Control), rowframe);

			int col = 0;
			bool first = false;
			foreach (ColumnHeader heading in lvuCursorValues.Columns)
			{
				if (!first)
				{
					g.DrawString(heading.Text, headingFont, Brushes.Black, Frame.Left + col + 5, top, af);
					first = true;
				}
				else
				{
					g.DrawString(heading.Text, headingFont, Brushes.Black, Frame.Left + col + columnwidth / 2, top, df);
				}
				col += columnwidth;
			}
			top += rowheight; 
			g.DrawLine(Pens.Black, Frame.Left, top, Frame.Right, top);

			// Now draw the values
			for (int r = 0; r < lvuCursorValues.Items.Count; r++)
			{
				col = 0;
				first = false;
				for (int s = 0; s < lvuCursorValues.Items[r].SubItems.Count; s++)
				{
					ListViewItem.ListViewSubItem i = lvuCursorValues.Items[r].SubItems[s];
					// Each cell is drawn in its sub-item's own colour, so the reference and
					// current columns print in the lap colours.
					SolidBrush b = new SolidBrush(i.ForeColor);
					if (!first)
					{
						g.DrawString(i.Text, headingFont, b, Frame.Left + col + 5, top, af);
						first = true;
					}
					else
					{
						g.DrawString(i.Text, headingFont, b, Frame.Left + col + columnwidth / 2, top, df);
					}
					col += columnwidth;

				}
				top += rowheight; 
				g.DrawLine(new Pen(SystemColors.ControlLight), Frame.Left, top, Frame.Right, top);

			}
			g.DrawLine(Pens.Black, Frame.Left, top, Frame.Right, top);

			// Now draw the column dividers
			int x = Frame.Left + columnwidth;
			g.DrawLine(Pens.Black, x, Frame.Top, x, top);
			x += columnwidth;
			g.DrawLine(Pens.Black, x, Frame.Top, x, top);

			g.DrawRectangle(Pens.Black, Frame);

		}

		private CursorValuesTabPage m_cursorvalues;
	}
}
