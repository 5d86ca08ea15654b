/*
 * Builds a closed 2-D outline of a circuit from per-sample speed and acceleration readings, then
 * lets callers rotate it and fit it into a drawing rectangle. The constructor builds the map three
 * times: to measure the total turn, to scale that turn to one revolution, and to close the loop.
 * Angle rotates the stored points in place and refreshes the bounding box that Points uses to
 * scale and centre a copy.
 */
using System;
using System.Drawing;

namespace SelriNia.Podium {
	[Serializable()]
	public partial class CircuitMap {
		public const float GRAVITY_IN_METRES_PER_SECOND = 9.81f;

		private float m_sampledistance;
		private int m_zero;
		private float m_scale;

		private int m_samples;
		private PointF[] m_points;
		private float m_xminimum;
		private float m_xmaximum;
		private float m_yminimum;
		private float m_ymaximum;

		/// <summary>
		/// Not serialized, so a deserialized map reports 0 while its points and bounds keep
		/// whatever rotation they had.
		/// </summary>
		[NonSerialized()]
		private int m_angle = 0;

		public CircuitMap(float[] speed, int[] acceleration, float sampledistance, int zero, float scale) {
			// The sample count is the length of speed, and it also sizes m_points.
			m_samples = speed.GetUpperBound(0) + 1;
			m_sampledistance = sampledistance;
			m_zero = zero;
			m_scale = scale;
			m_points = new PointF[m_samples];

			// Calculate the total angle turned
			float angle = this.CreateMap(speed, acceleration, 1.0f, 0.0f, 0.0f);
			// For example, a first pass returning 4π gives a step of 0.5.
			float anglestep = (float)(2.0 * Math.PI / angle);

			// Re-create with angle step for complete revolution
			this.CreateMap(speed, acceleration, anglestep, 0.0f, 0.0f);

			// Calculate closing increment
			float increasex = -m_points[m_samples - 1].X / m_samples;
			// The negated end point is spread over every sample, so an end of (30, -12) with 300
			// samples gives (-0.1, 0.04).
			float increasey = -m_points[m_samples - 1].Y / m_samples;

			// Create map
			this.CreateMap(speed, acceleration, anglestep, increasex, increasey);
		}


		public float MinimumX {
			get { return m_xminimum; }
		}

		public float MaximumX {
			get { return m_xmaximum; }
		}

		public float MinimumY {
			get { return m_yminimum; }
		}

		public float MaximumY {
			get { return m_ymaximum; }
		}

		public float SampleDistance {
			get { return m_sampledistance; }
		}

		public float Length {
			get { return m_samples * m_sampledistance; }
		}

		public int Angle {
			get { return m_angle; }
			set { this.RotateAbsolute(value); }
		}

		private void RotateAbsolute(int degrees) {
			// Rotation accumulates on the stored points, so only the difference is applied; going
			// from 350 to 20 applies -330.
			int difference = degrees - m_angle;
			this.RotateRelative(difference);
		}

		private void RotateRelative(int degrees) {
			float angle = (float)(Math.PI * degrees / 180.0);
			m_xminimum = float.MaxValue;
			m_xmaximum = float.MinValue;
			m_yminimum = float.MaxValue;
			m_ymaximum = float.MinValue;
		
			PointF rotatedpoint;
			for(int i = 0 ; i < m_points.Length ; i++) {
				rotatedpoint = new PointF(0.0f, 0.0f);
				// Standard counter-clockwise rotation about the origin: rotating (1, 0) by 90
				// degrees gives (0, 1).
				rotatedpoint.X = (float)(m_points[i].X * Math.Cos(angle) - m_points[i].Y * Math.Sin(angle));
				rotatedpoint.Y = (float)(m_points[i].X * Math.Sin(angle) + m_points[i].Y * Math.Cos(angle));
				m_points[i] = rotatedpoint;

				if (m_points[i].X < m_xminimum)
					m_xminimum = m_points[i].X; 
				if (m_points[i].X > m_xmaximum)
					m_xmaximum = m_points[i].X; 
				if (m_points[i].Y < m_yminimum)
					m_yminimum = m_points[i].Y; 
				if (m_points[i].Y > m_ymaximum) 
					m_ymaximum = m_points[i].Y; 
			}
			m_angle += degrees;
			// The C# remainder keeps the sign of the dividend, so m_angle can be negative, such as
			// -30.
			m_angle %= 360;
		}

		public PointF[] Points(float xmin, float ymin, float xmax, float ymax) {
			PointF[] mappoints = new PointF[m_points.Length];
			// The smaller ratio keeps the aspect ratio and leaves the spare space to centre in.
			// With bounds 200 wide and 100 high in a 400 by 400 box, the scale is 2, xoffset is 0
			// and yoffset is 100.
			float scale = Math.Min((xmax - xmin)/(this.m_xmaximum - this.m_xminimum), (ymax - ymin)/(this.m_ymaximum - this.m_yminimum));
			float xoffset = (xmax - xmin - ((this.m_xmaximum - this.m_xminimum) * scale)) / 2;
			float yoffset = (ymax - ymin - ((this.m_ymaximum - this.m_yminimum) * scale)) / 2;

			for(int j = 0 ; j < m_points.Length ; j++) {
				// PointF is a struct, so this copies the value and the stored points stay
				// unrotated by the scaling.
				mappoints[j] = m_points[j];
				mappoints[j].X = (mappoints[j].X - m_xminimum) * scale + xoffset + xmin;
				mappoints[j].Y = (mappoints[j].Y - m_yminimum) * scale + yoffset + ymin;
			}

			return mappoints;
		}
	}
}
