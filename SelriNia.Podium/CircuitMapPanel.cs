/*
 * Draws a circuit map's track scaled into the middle 90% of the panel, with optional user
 * segments, a start beacon with a direction arrow, and a position cursor. OnPaint rebuilds the
 * screen point array m_map on each paint. Cursor drawing, the beacon and nearest-point lookup all
 * read that array, so they do nothing until a paint has run with a map set. Mouse presses and
 * drags snap the cursor to the nearest track point and raise the cursor-moved event. StartSegment
 * and EndSegment turn two cursor positions into a distance range, clipped against segments already
 * stored. The cursor is a reversible frame drawn straight on the screen, so drawing the same frame
 * again at the last-drawn spot erases it.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using System.Windows.Forms;

namespace SelriNia.Podium
{
	public class CircuitMapPanel : Panel
	{
		private CircuitMap m_circuitmap = null;
		private MapSegmentList m_segments = new MapSegmentList();
		/// <summary>
		/// Screen points of the track, one per sample. It is null until the first paint after a map
		/// is assigned.
		/// </summary>
		private PointF[] m_map = null;
		private float m_penwidth = 0F;
		private bool m_showbeacon = false;
		private bool m_showcursor = false;
		private bool m_showsegments = false;
		private bool m_segmenting = false;
		private bool m_tracking = false;
		private bool m_menuactive = false;
		private int m_cursor = 0;
		/// <summary>
		/// Pixel position where the cursor frame was last drawn, kept so HideCursor can draw over
		/// the same frame to erase it.
		/// </summary>
		private int m_xcursor = 0;
		private int m_ycursor = 0;
		/// <summary>
		/// Sample index where the pending segment began; the dashed frame is drawn here while
		/// m_segmenting is set.
		/// </summary>
		private int m_segmentstart = 0;

		public delegate void CursorMovedEventHandler(object sender, CursorMovedEventArgs e);
		public event CursorMovedEventHandler OnCursorMovedHandler;

		public CircuitMapPanel()
		{
		}

		public CircuitMap CircuitMap
		{
			get { return m_circuitmap; }
			set 
			{
				m_circuitmap = value;
				// Clearing the points stops cursor drawing until the next paint rebuilds them for
				// the new map.
				m_map = null;
				m_cursor = 0;
			}
		}

		public int CursorPosition
		{
			get { return m_cursor; }
		}

		public float PenWidth
		{
			get { return m_penwidth; }
			set { m_penwidth = value; }
		}

		public bool ShowBeacon
		{
			get { return m_showbeacon; }
			set { m_showbeacon = value; }
		}

		public bool ShowCursor
		{
			get { return m_showcursor; }
			set 
			{
				m_showcursor = value; 
				// HideCursor redraws the reversible frame at the last cursor location, which
				// toggles off a frame drawn earlier.
				HideCursor();
			}
		}

		public bool ShowSegments
		{
			get { return m_showsegments; }
			set { m_showsegments = value; }
		}

		public void StartSegment()
		{
			m_segmentstart = m_cursor;
			m_segmenting = true;
			Invalidate();
		}

		public void EndSegment()
		{
			m_segmenting = false;

			// Segments are stored as distances, not samples. With SampleDistance 2.5, start sample
			// 10 and cursor 40 give 25 to 100. A backwards selection is swapped into order.
			float start_position = (float) m_segmentstart * CircuitMap.SampleDistance;
			float end_position = (float) m_cursor * CircuitMap.SampleDistance;
			if (start_position > end_position)
			{
				float swap = start_position;
				start_position = end_position;
				end_position = swap;
			}

			//
			// Determine if start of current segment lies within existing segment
			// If so, move start to end of existing segment
			foreach (MapSegment segment in m_segments)
			{
				// Comparisons are strict, so an end lying exactly on an existing boundary is left
				// as it is. Example: existing 50–80, new 60–120 gives start 80, so 80–120 is
				// stored.
				if ((start_position < segment.End) &&
					(start_position > segment.Start))
				{
					start_position = segment.End;
				}
				if ((end_position > segment.Start) &&
					(end_position < segment.End))
				{
					end_position = segment.Start;
				}
				if ((start_position < segment.Start) &&
					(end_position > segment.End))
				{
					// A new range that fully contains an existing one collapses to zero length,
					// and the test below then drops it.
					start_position = end_position;
					break;
				}
			}
			
			if (start_position < end_position)
			{
				MapSegment segment = new MapSegment(start_position,
					end_position);
				m_segments.Add(segment);
			}
			
			Invalidate();
		}

		public void AbandonSegment()
		{
			m_segmenting = false;
			Invalidate();
		}

		public MapSegmentList Segments
		{
			get { return m_segments; }
			set { m_segments = value; }
		}

		public void DeleteSegmentAtCursor()
		{
			MapSegment segment = GetSegmentAtCursor();
			// GetSegmentAtCursor returns a zero-length placeholder when nothing matches, so equal
			// ends mean there is nothing to delete.
			if (segment.Start != segment.End)
			{
				m_segments.Remove(segment);
				Invalidate();
			}
		}

		public MapSegment GetSegmentAtCursor()
		{
			MapSegment ret_segment = new MapSegment(0F, 0F);
			// The cursor must lie strictly inside a segment; sitting on its start or end does not
			// count.
			float cursor_position = m_cursor * m_circuitmap.SampleDistance;
			foreach (MapSegment segment in m_segments)
			{
				if ((cursor_position > segment.Start) &&
					(cursor_position < segment.End))
				{
						ret_segment = segment;
						break;
				}
			}

			return ret_segment; 
		}

		public void MoveCursor(object requester, int sample)
		{
			// Stored before the null check, so a position set before the first paint is kept and
			// then clamped by OnPaint.
			m_cursor = sample;
			if (m_map != null)
			{
				// Remove old reversible frame around position indicator
				HideCursor();
				
				//
				// Draw new indicator
				m_cursor = sample;
				if (m_cursor < 0) m_cursor = 0;
				if (m_cursor >= m_map.Length)
					m_cursor = m_map.Length - 1;
				DrawCursor(m_cursor,FrameStyle.Thick);

				// The event fires only for moves the panel makes itself, from the mouse. Callers
				// passing another requester are not echoed back. Example: cursor 50 of 200 points
				// gives percent 0.25.
				if (requester == (object) this)
				{
					if (m_circuitmap != null)
					{
						//
						// Update the value displayed below the map
						float distance = m_cursor * m_circuitmap.SampleDistance;
						float percent = ((float) m_cursor) / ((float) m_map.Length);
						CursorMovedEventArgs es = new CursorMovedEventArgs(distance,
							m_cursor,percent);
						OnCursorMoved(es);
					}
				}
			}
		}

		public void MoveCursor(object requester, float distance)
		{
			// Determine which point in the map is closest to distance along 
			// track. 
			if (m_circuitmap != null)
			{
				// The cast truncates, so distance 9.9 with SampleDistance 2.5 selects sample 3,
				// the sample at or before the distance.
				int sample = (int)(distance / m_circuitmap.SampleDistance);
				MoveCursor(requester,sample);

			}
		}
	    
		public void AddOnCursorMoved(CursorMovedEventHandler handler)
		{
			OnCursorMovedHandler += handler;
		}

		public void RemoveOnCursorMoved(CursorMovedEventHandler handler)
		{
			OnCursorMovedHandler -= handler;
		}
		
		protected void OnCursorMoved(CursorMovedEventArgs e)
		{
			if (OnCursorMovedHandler != null) 
				OnCursorMovedHandler(this,e);
		}

		public int MapAngle
		{
			get { return m_circuitmap.Angle; }
			set 
			{
				if (m_circuitmap != null)
				{
					m_circuitmap.Angle = value;
					Invalidate();
				}
			}
		}


		private void DrawCursor(int sample, FrameStyle style)
		{
			if (m_map != null)
			{
				// Floored to whole pixels and saved, so that HideCursor later erases at exactly
				// this spot.
				m_xcursor = (int) Math.Floor(m_map[sample].X);
				m_ycursor = (int) Math.Floor(m_map[sample].Y);
				DrawCursor(m_xcursor, m_ycursor, style);
			}
		}

		private void DrawCursor(int x, int y, FrameStyle style)
		{
			if ((Visible) && (CircuitMap != null))
			{
				//
				// Draw the position cursor
				int penwidth = (int) PenWidth;
				// ControlPaint.DrawReversibleFrame uses screen coordinates, hence PointToScreen.
				// Example: pen width 6 at (100,50) gives an 11×11 frame from (96,46).
				Point ptl = new Point((x - penwidth) + 2, 
					(y - penwidth) + 2);
				Rectangle rectangle = new Rectangle(PointToScreen(ptl),
					new Size((penwidth * 2) - 1,(penwidth * 2) - 1));
				ControlPaint.DrawReversibleFrame(rectangle, 
					BackColor, style); 
			}
		}

		private void HideCursor()
		{
			// HideCursor draws only when the map exists and the panel can take focus.
			if ((m_map != null) && (CanFocus))
			{
				DrawCursor(m_xcursor, m_ycursor, FrameStyle.Thick);
			}
		}

		private void DrawBeacon(Graphics g)
		{
			//
			// Get pen
			Pen pen = new Pen(Color.Black,1.0F);

			// Draw beacon
			float xstart = (float) Math.Floor(m_map[0].X);
			float ystart = (float) Math.Floor(m_map[0].Y);
			// At 0 or 180 degrees, a vertical 15-pixel tick runs from the first track point toward
			// the panel centre. An arrow at its tip points the way the track heads, judged from
			// point 5, so the map needs at least six points. Other angles use a horizontal tick
			// instead.
			if ((MapAngle == 0) || (MapAngle == 180))
			{
				if (ystart > (Height / 2F))
				{
					// The tick is pushed out by half the pen width so it starts at the edge of the
					// drawn track, not its centre line.
					ystart += PenWidth / 2;
					g.DrawLine(pen,xstart,ystart,xstart,ystart - 15F); 
					ystart -= 15F;
				}
				else
				{
					ystart -= PenWidth / 2;
					g.DrawLine(pen,xstart,ystart,xstart,ystart + 15F); 
					ystart += 15F;
				}

				// Draw direction arrow
				if (m_map[5].X > xstart)
				{
					g.DrawLine(pen,xstart,ystart,xstart + 7.0F,ystart);
					g.DrawLine(pen,xstart + 8,ystart,
						xstart + 5,ystart - 3);
					g.DrawLine(pen,xstart + 8,ystart,
						xstart + 5,ystart + 3);
				}
				else
				{
					g.DrawLine(pen,xstart,ystart,
						xstart - 7,ystart);
					g.DrawLine(pen,xstart - 8,ystart,
						xstart - 5,ystart - 3);
					g.DrawLine(pen,xstart - 8,ystart,
						xstart - 5,ystart + 3);
				}
			}
			else
			{
				if (xstart > (Width / 2F))
				{
					xstart += PenWidth / 2;
					g.DrawLine(pen,xstart,ystart,xstart - 15F,ystart); 
					xstart -= 15F;
				}
				else
				{
					xstart -= PenWidth / 2;
					g.DrawLine(pen,xstart,ystart,xstart + 15F,ystart); 
					xstart += 15F;
				}

				// Draw direction arrow
				if (m_map[5].Y > ystart)
				{
					g.DrawLine(pen,xstart,ystart,xstart,
						ystart + 7F);
					g.DrawLine(pen,xstart,ystart + 8,xstart - 3,
						ystart + 5);
					g.DrawLine(pen,xstart,ystart + 8,xstart + 3,
						ystart + 5);
				}
				else
				{
					g.DrawLine(pen,xstart,ystart,xstart,
						ystart - 7F);
					g.DrawLine(pen,xstart,ystart - 8,xstart - 3,
						ystart - 5);
					g.DrawLine(pen,xstart,ystart - 8,xstart + 3,
						ystart - 5);
				}
			}

		}

		private int GetMapPosition()
		{
			//
			// Determine nearest point in map to mouse & move the cursor
			// to it
			Point mpos = MousePosition;
			Point pos = PointToClient(mpos);

			// Find the nearest map point
			float nearest = float.MaxValue;
			int nearest_pos = 0;
			// Linear scan over every point. The strict comparison keeps the earliest index when
			// distances tie.
			for (int i = 0; i < m_map.Length; i++)
			{
				float dist = (float) Math.Sqrt(Math.Pow(m_map[i].X - pos.X,2.0) +
					Math.Pow(m_map[i].Y - pos.Y,2.0));
				if (dist < nearest)
				{
					nearest = dist;
					nearest_pos = i;
				}
			}
			
			return nearest_pos;
		}

		protected override void OnMouseDown(MouseEventArgs mea)
		{
			Focus();
			if (mea.Button == MouseButtons.Left)
			{
				// A left click after a right click repaints the panel and clears the flag.
				if (m_menuactive)
				{
					Invalidate();
					m_menuactive = false;
				}
				if ((m_map != null) && (ShowCursor))
				{
					int nearest_pos = GetMapPosition();
					MoveCursor(this,nearest_pos);
					m_tracking = true;
				}
			}
			else if (mea.Button == MouseButtons.Right)
			{
				// A right click only sets the flag; the next left press clears it.
				m_menuactive = true;
			}
		}

		protected override void OnMouseMove(MouseEventArgs mea)
		{
			// Tracking is set only by a left press while the cursor is shown, and ends on left
			// release.
			if (m_tracking)
			{
				int nearest_pos = GetMapPosition();
				MoveCursor(this,nearest_pos);
			}
		}

		protected override void OnMouseUp(MouseEventArgs mea)
		{
			if ((m_tracking) && (mea.Button == MouseButtons.Left))
			{
				m_tracking = false;
			}
		}

		protected override void OnPaint(PaintEventArgs pea)
		{
			Graphics g = pea.Graphics;
			if (m_circuitmap != null)
			{
				//
				// Get a pen
				Pen pen = new Pen(DisplaySettings.CircuitMapTrackColour,
					m_penwidth);
				
				//
				// Get the screen coordinates of the circuit map
				float x1 = Width * 0.05F;
				// Leaves a 5% margin on each side; a width of 400 maps x to 20..380.
				float x2 = Width * 0.95F;
				float y1 = Height * 0.05F;
				float y2 = Height * 0.95F;
		
				// 
				// Draw map
				m_map = m_circuitmap.Points(x1,y1,x2,y2);
				// Clamped after the rebuild, because a new map or size may yield fewer points than
				// the current cursor index.
				if (m_cursor >= m_map.Length) m_cursor = m_map.Length - 1;
				if (m_cursor < 0) m_cursor = 0;
				g.DrawCurve(pen,m_map);

				// 
				// Draw user defined segments if applicable
				if (ShowSegments)
				{
					Pen spen = new Pen(
						DisplaySettings.CircuitMapSegmentColour,
						PenWidth); 
					Pen epen = new Pen(
						DisplaySettings.CircuitMapSegmentColour,
						2F * PenWidth); 

					// The segments list may have become unordered,
					// so re-sort it each time
					m_segments.Sort();
                               
					// Initialise user index
					int undex = 1;
					foreach (MapSegment segment in m_segments)
					{
						// Get start position and length in samples
						int sample = (int) ((float) segment.Start /
							m_circuitmap.SampleDistance);
						int length = (int) ((float) (segment.End - 
							segment.Start) / m_circuitmap.SampleDistance);

						// Draw user segment and partial segments at its
						// end points
						g.DrawCurve(spen,m_map,sample,length); 
						g.DrawCurve(epen,m_map,sample,1); 
						g.DrawCurve(epen,m_map,sample + length - 1,1); 

						// Draw user segment index
						SizeF size = g.MeasureString(undex.ToString(),Font);
						PointF point = m_map[sample + (length / 2)];
						Pen blackpen = new Pen(Brushes.Black,1F);
						float radius = size.Height / 2F;
						RectangleF eclip = new RectangleF(point.X - radius,
							point.Y - radius,radius * 2F,radius * 2F);
						g.FillEllipse(Brushes.White,eclip); 
						g.DrawEllipse(blackpen,eclip); 
							
						StringFormat format = new StringFormat();
						format.Alignment = StringAlignment.Center;
						g.DrawString(undex.ToString(),
							Font,
							Brushes.Black,
							eclip,
							format);
						undex++;
					}
				}

				// Draw beacon flag if applicable
				if (ShowBeacon)
				{
					DrawBeacon(g);
				}
				
				// Draw cursor if applicable
				if (ShowCursor)
				{
					DrawCursor(m_cursor,FrameStyle.Thick);
				}

				// Draw segments if applicable
				if (m_segmenting)
				{
					DrawCursor(m_segmentstart,FrameStyle.Dashed);
				}
			}
			else
			{
				// With no map set, the panel is simply cleared to its background colour.
				g.Clear(BackColor);
			}
		}
	}
}
