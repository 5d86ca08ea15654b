using System;
using System.Drawing;

namespace SelriNia.Podium
{
	/// <summary>
	/// HistogramBin
	/// </summary>
	public class HistogramBin
	{
		/// <summary>
		/// Style of histogram bin - whether first, middle or last
		/// </summary>
		public enum HistogramBinStyles
		{
			/// <summary>Undefined </summary>
			None,
			/// <summary>First histogram bin</summary>
			First,
			/// <summary>Middle histogram bins</summary>
			Middle,
			/// <summary>Last histogram bin</summary>
			Last
		}

		#region Fields

		/// <summary>Style of histogram bin - whether to create a first, middle or last bin</summary>
		private HistogramBinStyles m_style = HistogramBinStyles.None;
		/// <summary>Lower limit of bin</summary>
		private float m_minimum;
		/// <summary>Upper limit of bin</summary>
		private float m_maximum;
		/// <summary>Bin accumulator</summary>
		private int m_ticks;
		/// <summary>Number of decimal places in bin boundaries</summary>
		private int m_places;
		/// <summary>Bin frame</summary>
		private Rectangle m_frame;

		#endregion

		#region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="style">Style of bin - whether to create a first, middle or last bin</param>
		/// <param name="minimum">Lower limit of bin</param>
		/// <param name="maximum">Upper limit of bin</param>
		public HistogramBin(HistogramBinStyles style, float minimum, float maximum)
		{
			m_style   = style;
			m_minimum = minimum;
			m_maximum = maximum;
		}
    
		#endregion
    	
		#region Properties

		/// <summary>
		/// Gets and sets style of bin - whether first, middle or last
		/// </summary>
		public HistogramBinStyles Style
		{
			get { return m_style; }
			set { m_style = value; }
		}

		/// <summary>
		/// Gets and sets lower limit of bin
		/// </summary>
		public float Minimum
		{
			set { m_minimum = value; }
			get { return m_minimum; }
		}

		/// <summary>
		/// Gets and sets upper limit of bin
		/// </summary>
		public float Maximum
		{
			set { m_maximum = value; }
			get { return m_maximum; }
		}

		/// <summary>
		/// Gets and sets number of decimal places to print in bin limits
		/// </summary>
		public int Places
		{
			set { m_places = value; }
			get { return m_places; }
		}

		/// <summary>
		/// This builds the composite format for bin limits. With no places, up to two decimals are
		/// shown only as needed. With Places 2 it gives "{0:0.00}", so 0.4 prints as "0.40".
		/// </summary>
		private string Format
		{
			get
			{
				string format = "{0:0.##}";

				if (Places > 0)
				{
					format = "{0:0.";
					
					for (int i=0; i<Places; i++)
					{
						format += "0";
					}
				
					format += "}";
				}

				return format;
			}
		}

		/// <summary>
		/// Gets bin label
		/// </summary>
		public string Label
		{
			get
			{
				string label = string.Empty;

				// The labels mirror the binning in Refresh: the first bin takes values below its
				// limit, and the last bin takes values at or above its limit.
				switch (m_style)
				{
					case HistogramBinStyles.None:
						label = "Not defined";
						break;

					case HistogramBinStyles.First:
						// No limit
						label = "< "+ string.Format(Format, m_minimum);
						break;

					case HistogramBinStyles.Middle:
						// Contained
						label = string.Format(Format,m_minimum) + " » " + string.Format("{0:0.##}",m_maximum);
						break;

					case HistogramBinStyles.Last:
						// No limit
						label = ">= " + string.Format(Format, m_maximum);
						break;
				}
				return label;
			}
		}

		#endregion
    	
		#region Methods
    	
		/// <summary>
		/// Resets bin accumulator to zero
		/// </summary>
		public void Clear()
		{
			m_ticks = 0;
		}

		/// <summary>
		/// Adds time to bin accumulator
		/// </summary>
		public void Add(int ticks)
		{
			// Ticks are hundredths of a second, as ToString reads them, summed into an int.
			m_ticks += ticks;
		}

		/// <summary>
		/// Gets bin value
		/// </summary>
		public LapTime Time
		{
			// Each call builds a new LapTime from the current total.
			get { return new LapTime(m_ticks); }
		}

		/// <summary>
		/// Gets and sets bar frame used for positioning in HistogramPanel
		/// </summary>
		public Rectangle Frame
		{
			get { return m_frame; }
			set { m_frame = value; }
		}

		#endregion

		/// <summary>
		/// Converts bin accumulator to a standard Time string: MM:SS.MM
		/// </summary>
		public override string ToString()
		{
			string time = string.Empty;

			// There are 6000 ticks per minute and 100 per second. For example, 12345 gives "
			// 02:03.45" with a leading space. The sign is dropped, and 100 or more minutes print
			// as three digits.
			int minutes = Math.Abs(m_ticks) / 6000;
			int seconds = ( Math.Abs(m_ticks) - (minutes*6000) ) / 100;
			int hundredths = Math.Abs(m_ticks) - (minutes*6000) - seconds*100;

			time = string.Format(" {0:00}:{1:00}.{2:00}", minutes, seconds, hundredths);

			return time;
		}
	}
}
