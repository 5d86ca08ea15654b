using System;
using System.Drawing;

namespace SelriNia.Podium {
	public partial class CircuitMap {
		/// <summary>
		/// Dead reckons the lap into m_points, one point per sample, and sets the extents.
		/// Returns the total angle turned (radians, unsigned).
		/// </summary>
		private float CreateMap(float[] speed, int[] acceleration, float anglestep, float increasex, float increasey) {
			// Heading and position accumulate in double across the lap, and each point is narrowed
			// to float only when stored.
			double heading = 0.0;
			double x = 0.0;
			double y = 0.0;
			// Extents start inverted so the first point sets both the minimum and the maximum on
			// each axis.
			m_xminimum = float.MaxValue;
			m_xmaximum = float.MinValue;
			m_yminimum = float.MaxValue;
			m_ymaximum = float.MinValue;

			for(int i = 0 ; i < m_samples ; i++) {
				// Lateral acceleration over speed squared is the turn per metre
				double lateral = (acceleration[i] - m_zero) * m_scale * GRAVITY_IN_METRES_PER_SECOND;
				// Turn per sample is lateral / speed² × sample distance × anglestep; e.g. 9.81 /
				// (20 × 20) ≈ 0.0245 per unit distance before scaling.
				heading += lateral / (speed[i] * speed[i]) * m_sampledistance * anglestep;
				// increasex and increasey are added every step, so after n samples they shift the
				// last point by n times their value.
				x += m_sampledistance * Math.Cos(heading) + increasex;
				y += m_sampledistance * Math.Sin(heading) + increasey;
				m_points[i] = new PointF((float)x, (float)y);

				if (m_points[i].X < m_xminimum)
					m_xminimum = m_points[i].X;
				if (m_points[i].X > m_xmaximum)
					m_xmaximum = m_points[i].X;
				if (m_points[i].Y < m_yminimum)
					m_yminimum = m_points[i].Y;
				if (m_points[i].Y > m_ymaximum)
					m_ymaximum = m_points[i].Y;
			}

			// This is the net heading at the lap end with the sign dropped, so left and right
			// turns cancel.
			return (float)Math.Abs(heading);
		}
	}
}
