/*
 * Holds what a drawable series needs: its X and Y data, a pen, the value bounds and the target
 * rectangle. The actual rendering is left to subclasses through Draw(Graphics). The Draw overloads
 * set the pen, and optionally the frame and bounds, before calling that abstract Draw. Callers can
 * therefore either set the properties first or pass everything at once.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SelriNia.Podium
{
	public abstract class Line
	{
		private float[]		m_x;
		private float[]		m_y;
		private Pen			m_pen;
		private float		m_xminimum;
		private float		m_xmaximum;
		private float		m_yminimum;
		private float		m_ymaximum;
		private Rectangle	m_frame;

		public abstract void Draw(Graphics g);
		
		public float[] X
		{
			get { return m_x; }
			set { m_x = value; }
		}
		public float[] Y
		{
			get { return m_y; }
			set { m_y = value; }
		}
		public Pen Pen
		{
			get { return m_pen; }
			set { m_pen = value; }
		}
		/// <summary>
		/// The arguments come as min X, min Y, max X, max Y.
		/// </summary>
		public void Bounds(float xmin, float ymin, float xmax, float ymax)
		{
			MinimumX = xmin;
			MaximumX = xmax;
			MinimumY = ymin;
			MaximumY = ymax;
		}
		public float MinimumX
		{
			get { return m_xminimum; }
			set { m_xminimum = value; }
		}
		public float MaximumX
		{
			get { return m_xmaximum; }
			set { m_xmaximum = value; }
		}
		public float MinimumY
		{
			get { return m_yminimum; }
			set { m_yminimum = value; }
		}
		public float MaximumY
		{
			get { return m_ymaximum; }
			set { m_ymaximum = value; }
		}
		public Rectangle Frame
		{
			get { return m_frame; }
			set { m_frame = value; }
		}
		public void Draw(Graphics g, Pen pen)
		{
			Pen = pen;
			Draw(g);
		}
		public void Draw(Graphics g, Pen pen, Rectangle frame)
		{
			Pen = pen;
			Frame = frame;
			Draw(g);
		}
		/// <summary>
		/// Equivalent to setting Pen, Frame and Bounds by hand and then calling Draw(g).
		/// </summary>
		public void Draw(Graphics g, Pen pen, Rectangle frame, float xmin, float ymin, float xmax, float ymax)
		{
			Pen = pen;
			Frame = frame;
			Bounds(xmin, ymin, xmax, ymax);
			Draw(g);
		}
	}
}
