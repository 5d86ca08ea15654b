using System.Xml.XPath;
using System.Windows.Forms;

namespace SelriNia.Podium
{
	/// <summary>
	/// Class that represents the properties of a histogram like where should the bins
	/// be, how many bins, etc.
	/// </summary>
	public class HistogramProperties
	{
		#region Member Variables

		/// <summary>
		/// The number of bins for this histogram.
		/// </summary>
		private int   m_bins;
		
		/// <summary>
		/// The lower bound of the histogram.
		/// </summary>
		private float m_minimum;
		
		/// <summary>
		/// The upper bound of the histogram.
		/// </summary>
		private float m_maximum;
		
		/// <summary>
		/// Whether to overlay the histograms or to display both histograms whether
		/// they overlap each other or not.
		/// </summary>
		private bool  m_overlay;
		
		/// <summary>
		/// Whether to display the histogram percentages or time spent in bin.
		/// </summary>
		private bool  m_percent;

		#endregion

		#region Constructors

		/// <summary>
		/// Empty constructor.
		/// </summary>
		public HistogramProperties()
		{
		}
		
		/// <summary>
		/// Populating constructor.
		/// </summary>
		/// <param name="bins">Number of histogram bins.</param>
		/// <param name="minimum">The lower bound of the histogram.</param>
		/// <param name="maximum">The upper bound of the histogram.</param>
		/// <param name="overlay">Whether to overlay the histograms or to display both 
		/// histograms whether they overlap each other or not.</param>
		/// <param name="percent">Whether to display the histogram percentages or time 
		/// spent in bin.</param>
		public HistogramProperties(int bins, float minimum, 
			float maximum, bool overlay, bool percent)
		{
			// Arguments are stored as given, with no range or ordering check, so readers see
			// exactly what the caller passed. The empty constructor instead leaves zero bins, both
			// bounds at zero and both flags false.
			m_bins    = bins;
			m_minimum = minimum;
			m_maximum = maximum;
			m_overlay = overlay;
			m_percent = percent;
		}

		#endregion

		#region Public Properties

		#region Bins

		/// <summary>
		/// Returns the number of histogram bins.
		/// </summary>
		public int Bins
		{
			get
			{
				return m_bins;
			}
			set
			{
				// Stored without checking for zero or negative counts, so any limit on the bin
				// count is left to the code that reads it.
				m_bins = value;
			}
		}

		#endregion

		#region Minimum

		/// <summary>
		/// Returns the lower bound of the histogram.
		/// </summary>
		public float Minimum
		{
			get
			{
				return m_minimum;
			}
			set
			{
				// Each bound is set on its own and never compared with the other, so while both
				// are being changed Minimum may briefly be above Maximum.
				m_minimum = value;
			}
		}

		#endregion

		#region Maximum

		/// <summary>
		/// Returns the upper bound of the histogram.
		/// </summary>
		public float Maximum
		{
			get
			{
				return m_maximum;
			}
			set
			{
				// As with Minimum, this value is not checked against the lower bound.
				m_maximum = value;
			}
		}

		#endregion

		#region Overlay

		/// <summary>
		/// Returns whether to overlay the histograms or to display both  histograms 
		/// whether they overlap each other or not.
		/// </summary>
		public bool Overlay
		{
			get
			{
				return m_overlay;
			}
			set
			{
				m_overlay = value;
			}
		}

		#endregion

		#region Percent

		/// <summary>
		/// Returns whether to display the histogram percentages or time spent in bin.
		/// </summary>
		public bool Percent
		{
			get
			{
				return m_percent;
			}
			set
			{
				m_percent = value;
			}
		}

		#endregion

		#endregion
	}
}
