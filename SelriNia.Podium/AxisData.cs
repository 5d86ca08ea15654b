/*
 * Holds one chart axis: a label, a name, units, a minimum and maximum, and an array of values,
 * each behind a get/set property with no checks.
 */
using System.Windows.Forms;

namespace SelriNia.Podium
{
	public class AxisData
	{
		private string m_label;
		private float m_minimum;
		private float m_maximum;
		private string m_name;
		private string m_units;
		
		private float[] m_values;

		public AxisData()
		{
		}

		#region PROPERTIES

		public string Label
		{
			get
			{
				return m_label;
			}
			set
			{
				m_label = value;
			}
		}
	
		public float Maximum
		{
			get
			{
				return m_maximum;
			}
			set
			{
				m_maximum = value;
			}
		}

		public float Minimum
		{
			get
			{
				return m_minimum;
			}
			set
			{
				m_minimum = value;
			}
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public string Units
		{
			get
			{
				return m_units;
			}
			set
			{
				m_units = value;
			}
		}

		/// <summary>
		/// The setter keeps the caller's array itself, so later edits to that array show through.
		/// Nothing ties Minimum and Maximum to the array contents.
		/// </summary>
		public float[] Values
		{
			get
			{
				return m_values;
			}
			set
			{
				m_values = value;
			}
		}

		#endregion PROPERTIES

	}
}
