using System;
using System.Drawing;

namespace SelriNia.Podium
{
	/// <summary>
	/// Encapsulates histogram lap timing data
	/// </summary>
	public class Histogram
	{
		/// <summary>Type of histogram</summary>
		public enum HistogramType
		{
			/// <summary>Undefined </summary>
			None,
			/// <summary>Single lap histogram</summary>
			Single,
			/// <summary>Double histogram, top bar</summary>
			DoubleTop,
			/// <summary>Double histogram, bottom bar</summary>
			DoubleBottom,
		}

		#region Fields

		/// <summary>Histogram style</summary>
		private HistogramPanel.HistogramStyles m_style;
		/// <summary>Source data</summary>
		private float[] m_data;
		/// <summary>Source data</summary>
		private LapTimeArray m_time;
		/// <summary>Histogram properties</summary>
		private HistogramProperties m_properties;
		/// <summary>Histogram bins</summary>
		private HistogramBin[] m_bins;
		/// <summary>Type of histogram - whether single or double lap</summary>
		private HistogramType m_type;
		/// <summary>Histogram bin outline colour</summary>
		private Pen m_pen;
		/// <summary>Frame around histogram</summary>
		private Rectangle m_frame;
		/// <summary>Longest bar in seconds</summary>
		private float m_maximum;
		/// <summary>Distance to display 1 second in pixels</summary>
		private float m_scale;

		#endregion

		#region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">Data set (parameter) to be histogrammed</param>
		/// <param name="time">LapTimeArray containing session time of each point in Data</param>
		public Histogram(HistogramPanel.HistogramStyles style, float[] data, LapTimeArray time)
		{
			// The arrays are kept by reference, and Refresh reads them afresh on every call.
			m_style = style;
			m_data	= data;
			m_time  = time;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the total time represented by the Histogram
		/// </summary>
		public LapTime TotalTime
		{
			get { return m_time.Maximum; }
		}

		/// <summary>
		/// Histogram properties, including parameter, units, number of bins
		/// </summary>
		public HistogramProperties Properties
		{
			set { m_properties = value; }
			get { return m_properties; }
		}

		/// <summary>
		/// Gets bins for histogram
		/// </summary>
		public HistogramBin[] Bins
		{
			get { return m_bins; }
		}

		#endregion

		/// <summary>
		/// Updates periodically required Histogram data
		/// </summary>
		public void Refresh()
		{
			// Until Properties is set, Refresh does nothing and Bins keeps its earlier value,
			// which is null before the first call.
			if ( m_properties == null ) return;

			// Create bins

			m_bins = new HistogramBin[m_properties.Bins + 2];

			// There are Bins+2 slots. Index 0 takes values below Minimum, 1..Bins take the middle
			// ranges, and Bins+1 takes values at or above Maximum. Each Refresh starts with new,
			// empty bins.
			HistogramBin bin = new HistogramBin(HistogramBin.HistogramBinStyles.First,
												m_properties.Minimum,
												m_properties.Minimum);
			m_bins[0] = bin;
			
			// Create upper limits so that they are nice round values

			float delta = ( (m_properties.Maximum - m_properties.Minimum) / m_properties.Bins );
			// Log10(0) is negative infinity, which cannot be turned into a usable exponent.
			int exponent = ( delta == 0.0f ) ? 0 : (int)Math.Floor(Math.Log10( delta ));
			float rounding = 1.0f;
			int places = 0;

			// A delta of 10 or more becomes a whole number, with bins one unit apart. A smaller
			// delta keeps one more decimal place than its magnitude. For Minimum 0, Maximum 2 and
			// 5 bins: delta 0.4, exponent -1, rounding 0.01 and places 2, giving 0–0.39, 0.4–0.79
			// and so on. A delta from 1 to just under 10 gets rounding 0.1 and one place.
			if ( exponent > 0 )
			{
				delta = (float)Math.Round( delta, 0 );
			}
			else
			{
				delta = (float)Math.Round( delta, Math.Abs( exponent ) );
				rounding = (float)Math.Pow(10, exponent-1);
				places = Math.Abs(exponent-1);
			}

			// Create middle bins

			for ( int i = 1; i <= m_properties.Bins; i++ )
			{
				float minimum = m_properties.Minimum + (i-1)*delta;
				float maximum = m_properties.Minimum + i*delta - rounding;

				bin = new HistogramBin(HistogramBin.HistogramBinStyles.Middle,
					                   minimum,
									   maximum );
                
				m_bins[i] = bin;
			}
			
			// The rounded delta need not divide the range evenly, so the last middle bin is pinned
			// to end one step below Maximum. For 0 to 100 in 3 bins, delta is 33 and the bins are
			// 0–32, 33–65, then 66–99 instead of 66–98.
			m_bins[m_properties.Bins].Maximum = m_properties.Maximum - rounding;

			bin = new HistogramBin(HistogramBin.HistogramBinStyles.Last,
								   m_properties.Maximum,
				                   m_properties.Maximum );
			m_bins[m_properties.Bins+1] = bin;

			// Set up formatting for bins

			foreach (HistogramBin b in m_bins)
			{
				b.Places = places;
			}

			// Bin the data

			int time = 0;
			
			for (int i=0; i<m_data.Length; i++)
			{
				// Rounding to the same number of places as the bin limits puts each value on the
				// same step as those limits, and the limits are one step apart.
				float value = (float)Math.Round( m_data[i], places );
				// m_time holds cumulative session time, so each sample is weighted by the interval
				// since the previous sample; the first interval is measured from zero. m_time
				// needs at least as many entries as m_data.
				int ticks = m_time[i].Ticks - time;

				if ( value < m_properties.Minimum )
				{
					m_bins[0].Add(ticks);
				}
				else if ( value >= m_properties.Maximum )
				{
					m_bins[m_properties.Bins+1].Add(ticks);
				}
				else
				{
					for ( int j=1; j<m_properties.Bins+1; j++ )
					{
						// Both limits of a middle bin are inclusive.
						if (value >= m_bins[j].Minimum && value <= m_bins[j].Maximum)
						{
							m_bins[j].Add(ticks);
							break;
						}
					}
				}

				time += ticks;
			}
			
			// The longest bar is taken across all bins, including the two outer ones.
			m_maximum = float.MinValue;
		
			foreach (HistogramBin b in this.Bins)
			{
				if (b.Time.Seconds > m_maximum) m_maximum = b.Time.Seconds;
			}
		}

		/// <summary>
		/// Gets and sets histogram type - whether single or double lap comparison
		/// </summary>
		public HistogramType Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

		/// <summary>
		/// Gets and sets pen used to draw histogram bin outlines
		/// </summary>
		public Pen Pen
		{
			get { return m_pen; }
			set { m_pen = value; }
		}

		/// <summary>
		/// Gets and sets frame within which histogram draws itself
		/// </summary>
		public Rectangle Frame
		{
			get { return m_frame; }
			set	{ m_frame = value; }
		}

		/// <summary>
		/// Gets and sets longest bar in seconds
		/// </summary>
		public float Maximum
		{
			get { return m_maximum; }
			set	{ m_maximum = value; }
		}

		/// <summary>
		/// Gets and sets distance used to display 1 second in pixels
		/// </summary>
		public float Scale
		{
			get { return m_scale; }
			set	{ m_scale = value; }
		}

		/// <summary>
		/// Draws histogram bars
		/// </summary>
		/// <param name="g">Graphics context in which to draw</param>
		public void Draw(Graphics g)
		{
			Pen pen = new Pen( SystemColors.ControlDark );
			
			// Bars are filled with the colour of the Pen property and outlined in ControlDark, so
			// Pen must be set before Draw.
			SolidBrush backBrush = new SolidBrush( Pen.Color );

			// Histogram bar height and bar offset

			int barHeight = Frame.Height / this.Bins.Length;

			int barOffset;
			
			// Integer division leaves any spare height blank at the bottom; 100 px over 7 bins
			// gives 14 px rows with 2 px spare. Single bars fill the whole row. Double bars take
			// half a row, e.g. 7 px: DoubleTop sits in the upper half and DoubleBottom is shifted
			// into the lower half.
			if (this.Type == HistogramType.Single)
			{
				barOffset = barHeight;
			}
			else
			{
				barOffset = Frame.Height / (2*this.Bins.Length);
			}

			for (int i=0; i<this.Bins.Length; i++)
			{
				// Scale is in pixels per second; the width is truncated to whole pixels.
				int barWidth = (int)(Scale * this.Bins[i].Time.Seconds);
			
				// Singles

				Rectangle rc = new Rectangle( Frame.Left, Frame.Top + i*barHeight,
                                   barWidth, barHeight );

				// The stored frame covers the full row even for double histograms.
				Bins[i].Frame = rc;

				// Doubles

				int x = Frame.Left;
				int y = Frame.Top + i*barHeight;
				Rectangle rcTop = new Rectangle( x, y, barWidth, barOffset );
				if ( this.Type == HistogramType.DoubleBottom )
				{
					rcTop.Y += barOffset;
				}

				g.FillRectangle( backBrush, rcTop );
				g.DrawRectangle( pen, rcTop );
			}
		}
	}
}
