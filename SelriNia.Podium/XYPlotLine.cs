/*
 * Draws a series of points as small cross markers inside a frame, using axis ranges and a frame
 * that the caller supplies through the Line base before Draw.
 */
using System.Drawing;

namespace SelriNia.Podium
{
	public class XYPlotLine : Line
	{
        #region Methods

        /// <summary>
        /// X and Y pair up by index; Draw skips the whole series unless both have the same length.
        /// </summary>
        public XYPlotLine(  float[] x, 
			float[] y)
		{
			X = x;
			Y = y;
        }   

        public override void Draw(Graphics g)
        {
            if (X != null && X.Length == Y.Length) // none when the plot is closed (Style None)
            {
                float xscale = Frame.Width / (MaximumX - MinimumX);
                float yscale = Frame.Height / (MaximumY - MinimumY);

                // Each point inside the ranges maps to pixels, with y flipped from Frame.Bottom,
                // and gets a 3 by 3 pixel cross; points outside the ranges are skipped rather than
                // clipped.
                for (int i = 0; i < X.Length; i++)
                {
                    float x = X[i];
                    float y = Y[i];

                    if (   x >= MinimumX && x <= MaximumX
                        && y >= MinimumY && y <= MaximumY)
                    {
                        int ix = (int)(Frame.Left + (x - MinimumX) * xscale);
                        int iy = (int)(Frame.Bottom - (y - MinimumY) * yscale);
                        g.DrawLine(Pen, ix - 1, iy + 1, ix + 1, iy - 1);
                        g.DrawLine(Pen, ix - 1, iy - 1, ix + 1, iy + 1);
                    }
                }
            }
        }

        #endregion
    }
}
