/*
 * Draws a horizontal axis strip docked along the bottom of its parent, mapping the value range
 * Minimum to Maximum onto the width between the left and right margins. Callers set the range,
 * tick spacing, units, style, margins and segments through the properties, and OnPaint reads them
 * on each repaint. When segments are enabled, the style is Distance and the list is not empty, it
 * paints a numbered band of coloured segments. Otherwise it paints a line with ticks, thinned
 * numeric labels and the units text at the left.
 */
using System.Drawing;
using System.Windows.Forms;
using SelriNia.Podium;

namespace SelriNia.Podium
{
	public class XAxisPanel : Panel
	{
		private const int PANEL_HEIGHT = 20;
		private const int TICK_LENGTH = 5;
		private const int TICK_LABEL_OFFSET = 5;

		/// <summary>
		/// Chooses between the segment band and the ordinary axis; only Distance allows the band to
		/// be drawn.
		/// </summary>
		private GraphTabPage.XAxisStyles m_style;
		private int m_topmargin = 0;
		private int m_bottommargin = 0;
		private int m_leftmargin = 0;
		private int m_rightmargin = 0;
		private float m_minimum = 0;
		private float m_maximum = 0;
		private float m_tickspacing = 0;
		private string m_label = string.Empty;
		private string m_units = string.Empty;
        /// <summary>
        /// Segments are painted in list order and numbered from 1; the list starts empty, so a
        /// fresh panel draws the plain axis.
        /// </summary>
        private MapSegmentList m_segments = new MapSegmentList();
        private bool m_showsegments = true;

        #region Methods

        public XAxisPanel()
		{
			Dock = DockStyle.Bottom;
			this.BorderStyle = BorderStyle.None;
			Height = PANEL_HEIGHT;
		}

		/// <summary>
		/// Sets all four margins in one call; nothing here repaints the panel, so the new values
		/// appear on the next paint.
		/// </summary>
		public void Margins(int top, int bottom, int left, int right)
		{
			TopMargin = top;
			BottomMargin = bottom;
			LeftMargin = left;
			RightMargin = right;
		}

        #endregion

        #region Properties

        public int TopMargin
		{
			get
			{
				return m_topmargin;
			}
			set
			{
				m_topmargin = value;
			}
		}

		public int BottomMargin
		{
			get
			{
				return m_bottommargin;
			}
			set
			{
				m_bottommargin = value;
			}
		}

		public int LeftMargin
		{
			get
			{
				return m_leftmargin;
			}
			set
			{
				m_leftmargin = value;
			}
		}

		public int RightMargin
		{
			get
			{
				return m_rightmargin;
			}
			set
			{
				m_rightmargin = value;
			}
		}

		/// <summary>
		/// Maximum must be greater than Minimum, because OnPaint divides by their difference to get
		/// pixels per unit.
		/// </summary>
		public float Minimum
		{
			get
			{
				return m_minimum;
			}
			set
			{
				m_minimum = value;
			}
		}

		public float Maximum
		{
			get
			{
				return m_maximum;
			}
			set
			{
				m_maximum = value;
			}
		}

		public float TickSpacing
		{
			get
			{
				return m_tickspacing;
			}
			set
			{
				m_tickspacing = value;
			}
		}

        public string Label
        {
            get
            {
                return m_label;
            }
            set
            {
                m_label = value;
            }
        }

        public string Units
		{
			get
			{
				return m_units;
			}
			set
			{
				m_units = value;
			}
		}

		public GraphTabPage.XAxisStyles Style
		{
			get
			{
				return m_style;
			}
			set
			{
				m_style = value;
			}
		}

        public MapSegmentList Segments
		{
			get
			{
				return m_segments;
			}
			set
			{
				m_segments = value;
			}
        }

        public bool ShowSegments
        {
            get
            {
                return m_showsegments;
            }
            set
            {
                m_showsegments = value;
            }
        }

        #endregion

        protected override void OnPaint(PaintEventArgs pea)
		{
			Graphics g = pea.Graphics;

			// Pixels per value unit; for example, Width 500 with margins 50 and 50 over a range of
			// 0 to 100 gives 400 / 100 = 4.
			float scale = (this.Width - LeftMargin - RightMargin) / (Maximum - Minimum);
			
            if (ShowSegments && Style == GraphTabPage.XAxisStyles.Distance && m_segments.Count > 0)
            {
                //draw segments
                Rectangle rect = new Rectangle( LeftMargin, TopMargin, 
                                                this.Width - LeftMargin - RightMargin, 
                                                this.Font.Height);

                g.FillRectangle(Brushes.White, rect);

                // Segment numbers follow list position: count also advances for segments that are
                // clipped away, so visible numbers do not shift when some segments lie out of
                // range.
                int count = 1;
                int left, right;
                if (m_segments != null)
                {
                    Pen bpen = new Pen(SystemColors.ControlLight);
                    foreach (MapSegment seg in m_segments)
                    {
                        // Segment ends are mapped to pixels the same way as ticks and then clamped
                        // to the margins; a segment wholly outside the range ends up with right <=
                        // left and is not drawn.
                        left = (int)(LeftMargin + ((seg.Start - Minimum) * scale));
                        right = (int)(LeftMargin + ((seg.End - Minimum) * scale));
                        if (left < LeftMargin) left = LeftMargin;
                        if (right > Right - RightMargin) right = Right - RightMargin;
                        Rectangle segrect = new Rectangle(   left,
                                                TopMargin, right - left, this.Font.Height);

                        if (right > left)
                        {
                            SolidBrush sb = new SolidBrush(DisplaySettings.CircuitMapSegmentColour);
                            g.FillRectangle(sb, segrect);

                            string numstr = count.ToString();
                            // The number is drawn only when the segment is more than twice the
                            // number's width, and it is centred in the segment; it is white on a
                            // dark fill (brightness below 0.5), and otherwise black and one pixel
                            // higher.
                            if (g.MeasureString(numstr, this.Font).Width * 2 < segrect.Width)
                            {
                                int x = (int)(left + (right - left) / 2 - g.MeasureString(numstr, this.Font).Width / 2);
                                if (sb.Color.GetBrightness() < 0.5)
                                {
                                    g.DrawString(   numstr, 
                                                    this.Font, 
                                                    Brushes.White, x, TopMargin);   
                                }
                                else
                                {
                                    g.DrawString(   numstr,
                                                    this.Font,
                                                    Brushes.Black, x, TopMargin - 1);
                                }
                            }
                            g.DrawRectangle(bpen, segrect);
                        }
                        count++;
                    }
				}

                Pen p = new Pen(SystemColors.ControlDark);
                g.DrawRectangle(p, rect);
            }
            else
            {
                //draw normal axis
                Pen p = new Pen(Color.Black);
                g.DrawLine(p, LeftMargin, TopMargin, Width - RightMargin - 1, TopMargin);

				StringFormat sf = new StringFormat();
				SizeF size = g.MeasureString(Maximum.ToString(), this.Font);
				// Only every stepsize-th tick gets a label, so labels stay about 1.5 times the
				// width of the Maximum text apart; with scale 4 and TickSpacing 5, ticks are 20 px
				// apart, and a 21 px label gives (int)(31.5 / 20) + 1 = 2, so every second tick is
				// labelled.
				int stepsize = (int)(size.Width * 1.5 / (TickSpacing * scale)) + 1;
                // Ticks step from Minimum by TickSpacing and include Maximum when it falls on a
                // step; TickSpacing must be positive, or the loop never reaches Maximum.
                for (int i = 0; (Minimum + (i * TickSpacing)) <= Maximum; i++)
				{
					int x = (int)(LeftMargin + (i * TickSpacing * scale));
					int baseline = TopMargin;
					g.DrawLine(p, x, baseline, x, baseline + TICK_LENGTH);

                    // Tick values are truncated to whole numbers, so a fractional spacing shows
                    // rounded-down labels.
                    int value = (int)(Minimum + (i * TickSpacing));
                    if (i % stepsize == 0)
					{
						string label = value.ToString();
						SizeF labelsize = g.MeasureString(label, this.Font);
						// A centred label that would cross the right margin is instead
						// right-aligned against the panel edge.
						if (x + labelsize.Width / 2 > Width - RightMargin)
						{
							x = Width;
							sf.Alignment = StringAlignment.Far;
						}
						else
						{
							sf.Alignment = StringAlignment.Center;
						}
						g.DrawString(label, this.Font, Brushes.Black, x, baseline + TICK_LENGTH, sf);
					}
				}

				StringFormat sf2 = new StringFormat();
				sf2.Alignment = StringAlignment.Near;
				// The units text is left-aligned at x = 0 on the label row, inside the left
				// margin.
				g.DrawString(Units, this.Font, Brushes.Black, 0, TopMargin + TICK_LENGTH, sf2);
			}
		}
	}
}
