/*
 * Draws one data series as connected segments inside its assigned Frame, mapping X and Y through
 * the bounds held by the Line base class.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SelriNia.Podium
{
	public class GraphLine : Line
	{
		/// <summary>
		/// Stores the arrays as given; points are paired by index.
		/// </summary>
		public GraphLine(float[] x, float[] y)
		{
			X = x;
			Y = y;
		}

		public override void Draw(Graphics g)
		{
			// Nothing is drawn unless every x has a matching y.
			if (X.Length == Y.Length)
			{
				float factor1 = Frame.Width / (MaximumX - MinimumX);
				float factor2 = Frame.Height / (MaximumY - MinimumY);

				
				int j = 0;
				PointF[] points = new PointF[X.Length];
				for (int i = 0; i < X.Length; i++)
				{
					float x = X[i];
					float y = Y[i];
					// Only the x range filters points; y values outside the bounds are still
					// mapped and may fall outside the frame.
					if (x >= MinimumX && x <= MaximumX)
					{
						float x1 = Frame.Left + (x - MinimumX) * factor1;
						// Y is measured upward from the frame bottom because screen y grows
						// downward.
						float y1 = Frame.Bottom - (y - MinimumY) * factor2;
						PointF point = new PointF(x1, y1);
						points[j] = point;
						j++;
					}
				}
				// Trims the array to the j points that were kept.
				if (j < X.Length)
				{
					PointF[] temp = new PointF[X.Length];
					temp = points;
					points = new PointF[j];
					for (int k = 0; k < j; k++)
					{
						points[k] = temp[k];
					}
				}
				// At least two points are needed, and tension 0 draws straight segments between
				// them.
				if (points.Length >= 2)
					g.DrawCurve(Pen, points, 0);
			}
		}
	}
}
