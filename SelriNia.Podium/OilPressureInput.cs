/*
 * Holds the oil pressure channel settings as static values: the filter flag, label, name, scale,
 * units and zero. The static constructor loads every value from AnalogueSettings on first use of
 * the class. Each setter writes both the cached field and AnalogueSettings, so the two agree.
 * Getters read only the cache, so changes made directly to AnalogueSettings after loading are not
 * seen here.
 */
namespace SelriNia.Podium
{
#region OilPressureInput

	public class OilPressureInput
	{
		//
		// Properties.
		//
		public static bool Filter
		{
			get { return m_filter; }
			// The chained assignment stores the value in AnalogueSettings and also keeps it in the
			// cache.
			set { m_filter = AnalogueSettings.OilPressureFilter = value; }
		}
	
		public static string Label
		{
			get { return m_label; }
			set { m_label = AnalogueSettings.OilPressureLabel = value; }
		}
	
		public static string Name
		{
			get { return m_name; }
			set { m_name = AnalogueSettings.OilPressureName = value; }
		}
	
		public static float Scale
		{
			get { return m_scale; }
			set { m_scale = AnalogueSettings.OilPressureScale = value; }
		}
	
		public static string Units
		{
			get { return m_units; }
			set { m_units = AnalogueSettings.OilPressureUnits = value; }
		}
	
		public static byte Zero
		{
			get { return m_zero; }
			// Zero is the raw byte reading that OilPressure maps to a value of 0.
			set { m_zero = AnalogueSettings.OilPressureZero = value; }
		}
		
		static OilPressureInput()
		{
			m_filter = AnalogueSettings.OilPressureFilter;
			m_label = AnalogueSettings.OilPressureLabel;
			m_name = AnalogueSettings.OilPressureName;
			m_scale = AnalogueSettings.OilPressureScale;
			m_units = AnalogueSettings.OilPressureUnits;
			m_zero = AnalogueSettings.OilPressureZero;
		}
		
		//
		// Fields.
		//
		private static bool m_filter;
		private static string m_label;
		private static string m_name;
		private static float m_scale;
		private static string m_units;
		private static byte m_zero;

		public OilPressureInput()
		{
		}
	}
#endregion
}
