using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;

using SelriNia.Podium;

namespace SelriNia.Podium {
	/// <summary>
	/// The drawing component of a <c>ReportTabPage</c>.
	/// </summary>
	public class ReportLayout : PrintLayout {
		// report to print
		private ReportTabPage m_report; 

		// number of row indexes
		private int		m_firstrow;
		private int		m_lastrow;

		// reporting font
		private Font	m_font;

		/// <summary>
		/// Creates a <c>ReportLayout</c> to print a single <c>ReportTabPage</c> 
		/// within the printable area of a page or within a specified rectangle.)
		/// </summary>
		/// 
		/// <param name="frame">The rectangle in which the object will print.</param>
		/// 
		/// <param name="report">The report to print.</param>
		/// 
		public ReportLayout(Rectangle frame, ReportTabPage report) {
			// superclass
			m_frame = frame;

			// data
			m_report = report;

			// row indexes
			m_firstrow = 0;
			m_lastrow = m_report.RowCount;

			// font
			m_font = new Font("Trebuchet MS", 8);
		}

		/// <summary>
		/// Draw the report.
		/// </summary>
		/// 
		/// <param name="g">The graphics object in which to print.</param>
		/// 
		public override void Draw(Graphics g) {
			// set up
			ListView list = m_report.ListView;

			// Every column gets the same width, and integer division drops the remainder at the
			// right edge: a 600-pixel frame over 7 columns gives 85 pixels each, with 5 pixels
			// unused.
			int colwidth = Frame.Width / list.Columns.Count;

			// Row height is the font's text height truncated to whole pixels, plus one.
			int rowheight = (int) g.MeasureString("Test", m_font).Height + 1;

			StringFormat leftalign = new StringFormat();
			leftalign.Alignment = StringAlignment.Near;

			StringFormat centralign = new StringFormat();
			centralign.Alignment = StringAlignment.Center;

			int y = Frame.Top;

			// column headers
			// draw background first, then lines, then text
			Rectangle header = new Rectangle(Frame.Left, Frame.Top, Frame.Width, rowheight);
			g.FillRectangle(new SolidBrush(SystemColors.Control), header);

			int x = 0;
			// The first column is left-aligned with a 2-pixel indent; every other column is
			// centred on its midpoint.
			bool first = false;
			foreach (ColumnHeader column in list.Columns) {
				if (!first) {
					g.DrawString(column.Text, m_font, Brushes.Black, Frame.Left + x + 2, y, leftalign);
					first = true;
				}
				else {
					g.DrawString(column.Text, m_font, Brushes.Black, Frame.Left + x + colwidth / 2, y, centralign);
				}

				x += colwidth;
			}

			y += rowheight;
			g.DrawLine(Pens.Black, Frame.Left, y, Frame.Right, y);

			// rows
			ListViewItem.ListViewSubItem subitem;
			SolidBrush foreground;
			SolidBrush background;

			Rectangle rowbackground;

			// Both FirstRow and LastRow are drawn, so a page holds LastRow - FirstRow + 1 rows.
			for (int i = FirstRow; i <= LastRow; i++) {
				x = 0;
				first = false;

				// The cell count follows each item's own sub-items, not the header's column count.
				for (int j = 0; j < list.Items[i].SubItems.Count; j++) {
					subitem = list.Items[i].SubItems[j];

					foreground = new SolidBrush(subitem.ForeColor);
					background = new SolidBrush(subitem.BackColor);

					// White cells are not filled, so only coloured cells paint a background.
					if (background.Color != Color.White) {
						rowbackground = new Rectangle(Frame.Left + x, y, colwidth, rowheight);
						g.FillRectangle(background, rowbackground);
					}

					if (!first) {
						g.DrawString(subitem.Text, m_font, foreground, Frame.Left + x + 2, y, leftalign);
						first = true;
					}
					else {
						g.DrawString(subitem.Text, m_font, foreground, Frame.Left + x + colwidth / 2, y, centralign);
					}
					
					x += colwidth;
				}

				y += rowheight;
				g.DrawLine(new Pen(SystemColors.ControlLight), Frame.Left, y, Frame.Right, y);
			}

			// box
			Rectangle rectangle = new Rectangle(Frame.Left, Frame.Top, Frame.Width, y - Frame.Top);
			g.DrawRectangle(Pens.Black, rectangle);

			// last line
			g.DrawLine(Pens.Black, Frame.Left, y, Frame.Right, y);

			// vertical lines
			int vertical;
			// Starting at 1 leaves the outer edges to the box and draws lines only between
			// columns.
			for (int i = 1; i < list.Columns.Count; i++) {
				vertical = Frame.Left + i * colwidth;
				g.DrawLine(Pens.Black, vertical, Frame.Top, vertical, y);
			}
		}

		// accessors/mutators
		/// <summary>
		/// Gets or sets the index of the first row on this layout.
		/// </summary>
		/// 
		public int FirstRow {
			get { return m_firstrow; }
			set { m_firstrow = value; }
		}

		/// <summary>
		/// Gets or sets the index of the last row on this report.
		/// </summary>
		/// 
		public int LastRow {
			get { return m_lastrow; }
			set { m_lastrow = value; }
		}

		/// <summary>
		/// Gets the maximum number of rows that will fit on the current page.
		/// </summary>
		/// 
		/// <param name="g">The graphics object in which to print.</param>
		/// 
		/// <returns>The maximum number of rows for the current page area.</returns>
		/// 
		public int MaxRows(Graphics g) {
			int rowheight = (int) g.MeasureString("Podium Plus", m_font).Height;
			// Two row heights are held back for the header. A 700-pixel frame with 14-pixel rows
			// gives 50 - 2 = 48 rows.
			int rows = Frame.Height / rowheight - 2;

			return rows;
		}
	}
}
