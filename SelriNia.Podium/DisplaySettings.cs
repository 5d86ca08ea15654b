/*
 * Keeps splitter proportions and chart and map colours under a Display subkey of the program's
 * registry key. The static constructor opens or creates that key, and seeds defaults only when it
 * had to create it. Proportions are held as two-decimal text and kept within 0.1 to 0.9 on both
 * read and write. Colours are held as ARGB integers. Each accessor tests the shared key for null,
 * returning its default or skipping the write.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Resources;

using SelriNia.Analysis;
using SelriNia.Podium;
using SelriNia.Reporting;
using SelriNia.Utilities;

namespace SelriNia.Podium {
	public class DisplaySettings {

	    #region Constants
		/// <summary>
		/// Concatenated directly onto ProgramSettings.Key, hence the leading backslash.
		/// </summary>
		private const string PATH_DISPLAY				= @"\Display";

		private const string KEY_HORIZONTAL_PROPORTION	= "HorizontalProportion";
		private const string KEY_LEFT_VERTICAL_PROPORTION = "LeftVerticalProportion";
        private const string KEY_RIGHT_VERTICAL_PROPORTION = "RightVerticalProportion";
		private const string KEY_CURRENT_LAP_COLOUR		= "CurrentLapColour";
		private const string KEY_REFERENCE_LAP_COLOUR	= "ReferenceLapColour";
		private const string KEY_DIFFERENCE_COLOUR		= "DifferenceColour";
		private const string KEY_MAP_TRACK_COLOUR		= "CircuitMapTrackColour";
		private const string KEY_MAP_SEGMENT_COLOUR		= "CircuitMapSegmentColour";

		/// <summary>
		/// Returned when the key is missing or the stored proportion is out of range, and written
		/// when the key is first created.
		/// </summary>
		private const float DEFAULT_HORIZONTAL_PROPORTION = 0.25f;
        private const float DEFAULT_LEFT_VERTICAL_PROPORTION = 0.8f;
        private const float DEFAULT_RIGHT_VERTICAL_PROPORTION = 0.5f;

        /// <summary>
        /// The bounds are inclusive: 0.1 and 0.9 are accepted, while 0.05 or 0.95 is replaced by
        /// the property's own default.
        /// </summary>
        private const float MIN_PROPORTION				= 0.1f;
		private const float MAX_PROPORTION				= 0.9f;
		#endregion

        #region Fields
        /// <summary>
        /// Null when the key could not be opened or created; every accessor then returns its
        /// default and ignores writes.
        /// </summary>
        private static RegistryKey m_keydisplay;
        #endregion

		static DisplaySettings() {
			string keyname = ProgramSettings.Key + PATH_DISPLAY;
			m_keydisplay = ProgramSettings.OpenKey(keyname);
			if (m_keydisplay == null) {
				m_keydisplay = Registry.LocalMachine.CreateSubKey(keyname);

				// Seeding happens only for a newly created key, through the setters, so it relies
				// on m_keydisplay being assigned first.
				if (m_keydisplay != null) {
					HorizontalProportion	= DEFAULT_HORIZONTAL_PROPORTION;
                    LeftVerticalProportion	= DEFAULT_LEFT_VERTICAL_PROPORTION;
                    RightVerticalProportion	= DEFAULT_RIGHT_VERTICAL_PROPORTION;
					CurrentLapColour		= Color.Blue;
					ReferenceLapColour		= Color.Red;
					DifferenceColour		= Color.Black;
					CircuitMapTrackColour	= Color.DarkGray;
					CircuitMapSegmentColour	= Color.Purple;
				}
			}

		}

		#region Properties
		public static float HorizontalProportion {
			get {
				float retvalue = DEFAULT_HORIZONTAL_PROPORTION;

				if (m_keydisplay != null) {
					// A missing value yields the default's text, which parses back to 0.25. A
					// stored value outside 0.1 to 0.9 is replaced by 0.25 rather than returned.
					retvalue = float.Parse((string)(m_keydisplay.GetValue(KEY_HORIZONTAL_PROPORTION, retvalue.ToString())));
					if (retvalue < MIN_PROPORTION || retvalue > MAX_PROPORTION) {
						retvalue = DEFAULT_HORIZONTAL_PROPORTION;
					}
				}

				return retvalue;
			}
			set {
				if (m_keydisplay != null) {
					if (value < MIN_PROPORTION || value > MAX_PROPORTION) {
						value = DEFAULT_HORIZONTAL_PROPORTION;
					}

					// Written as text with two decimals, e.g. 0.333 becomes "0.33" and reads back
					// as 0.33. An out-of-range value such as 0.95 writes the default 0.25 instead.
					m_keydisplay.SetValue(KEY_HORIZONTAL_PROPORTION, string.Format("{0:0.00}", value));
				}
			}
		}

		/// <summary>
		/// Same clamping and two-decimal text as HorizontalProportion, but falling back to 0.8.
		/// </summary>
		public static float LeftVerticalProportion {
			get {
                float retvalue = DEFAULT_LEFT_VERTICAL_PROPORTION;

				if (m_keydisplay != null) {
					retvalue = float.Parse((string)(m_keydisplay.GetValue(KEY_LEFT_VERTICAL_PROPORTION, retvalue.ToString())));
					if (retvalue < MIN_PROPORTION || retvalue > MAX_PROPORTION) {
                        retvalue = DEFAULT_LEFT_VERTICAL_PROPORTION;
					}
				}

                return retvalue;
			}
			set {
				if (m_keydisplay != null) {
					if (value < MIN_PROPORTION || value > MAX_PROPORTION) {
                        value = DEFAULT_LEFT_VERTICAL_PROPORTION;
					}

					m_keydisplay.SetValue(KEY_LEFT_VERTICAL_PROPORTION, string.Format("{0:0.00}", value));
				}
			}
		}

		/// <summary>
		/// Same clamping and format again, with 0.5 as the fallback.
		/// </summary>
		public static float RightVerticalProportion {
			get {
				float retvalue = DEFAULT_RIGHT_VERTICAL_PROPORTION;

				if (m_keydisplay != null) {
					retvalue = float.Parse((string)(m_keydisplay.GetValue(KEY_RIGHT_VERTICAL_PROPORTION, retvalue.ToString())));
					if (retvalue < MIN_PROPORTION || retvalue > MAX_PROPORTION) {
						retvalue = DEFAULT_RIGHT_VERTICAL_PROPORTION;
					}
				}

				return retvalue;
			}
			set {
				if (m_keydisplay != null) {
					if (value < MIN_PROPORTION || value > MAX_PROPORTION) {
						value = DEFAULT_RIGHT_VERTICAL_PROPORTION;
					}

					m_keydisplay.SetValue(KEY_RIGHT_VERTICAL_PROPORTION, string.Format("{0:0.00}", value));
				}
			}
		}

		public static Color CurrentLapColour {
			get {
				Color retvalue = Color.Blue;

				if (m_keydisplay != null) {
					// The colour is stored as a DWORD holding its ARGB value. FromArgb rebuilds a
					// colour with the same components but no known-colour name, so the result does
					// not compare equal to Color.Blue with == even when the components match.
					retvalue = Color.FromArgb((int)(m_keydisplay.GetValue(KEY_CURRENT_LAP_COLOUR, retvalue.ToArgb())));
				}

				return retvalue;
			}
			set {
				if (m_keydisplay != null) {
					// ToArgb yields a signed int, so SetValue stores a DWORD, which the getter's
					// (int) cast unboxes.
					m_keydisplay.SetValue(KEY_CURRENT_LAP_COLOUR, value.ToArgb());
				}
			}
		}

		/// <summary>
		/// Stored the same way as CurrentLapColour, defaulting to red.
		/// </summary>
		public static Color ReferenceLapColour {
			get {
				Color retvalue = Color.Red;

				if (m_keydisplay != null) {
					retvalue = Color.FromArgb((int)(m_keydisplay.GetValue(KEY_REFERENCE_LAP_COLOUR, retvalue.ToArgb())));
				}

				return retvalue;
			}
			set {
				if (m_keydisplay != null) {
					m_keydisplay.SetValue(KEY_REFERENCE_LAP_COLOUR, value.ToArgb());
				}
			}
		}

		public static Color DifferenceColour {
			get {
				Color retvalue = Color.Black;

				if (m_keydisplay != null) {
					retvalue = Color.FromArgb((int)(m_keydisplay.GetValue(KEY_DIFFERENCE_COLOUR, retvalue.ToArgb())));
				}

				return retvalue;
			}
			set {
				if (m_keydisplay != null) {
					m_keydisplay.SetValue(KEY_DIFFERENCE_COLOUR, value.ToArgb());
				}
			}
		}

		/// <summary>
		/// Stored the same way as the lap colours, with dark grey as the fallback and seed.
		/// </summary>
		public static Color CircuitMapTrackColour {
			get {
				Color retvalue = Color.DarkGray;

				if (m_keydisplay != null) {
					retvalue = Color.FromArgb((int)(m_keydisplay.GetValue(KEY_MAP_TRACK_COLOUR, retvalue.ToArgb())));
				}

				return retvalue;
			}
			set {
				if (m_keydisplay != null) {
					m_keydisplay.SetValue(KEY_MAP_TRACK_COLOUR, value.ToArgb());
				}
			}
		}

        /// <summary>
        /// Stored the same way as the other colours, with purple as the fallback and seed.
        /// </summary>
        public static Color CircuitMapSegmentColour {
			get {
				Color retvalue = Color.Purple;

				if (m_keydisplay != null) {
					retvalue = Color.FromArgb((int)(m_keydisplay.GetValue(KEY_MAP_SEGMENT_COLOUR, retvalue.ToArgb())));
				}

				return retvalue;
			}
			set {
				if (m_keydisplay != null) {
					m_keydisplay.SetValue(KEY_MAP_SEGMENT_COLOUR, value.ToArgb());
				}
			}
		}
		#endregion
	}
}
