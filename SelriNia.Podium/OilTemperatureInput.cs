/*
 * Holds the static oil temperature channel settings: the filter flag, label, name, scale, units
 * and zero. The static constructor copies each value from AnalogueSettings the first time the
 * class is used. Every setter assigns both the cached field and AnalogueSettings. Getters return
 * only the cached field, so edits made directly to AnalogueSettings later are not reflected.
 */
namespace SelriNia.Podium
{
#region OilTemperatureInput

	public class OilTemperatureInput
	{
		//
		// Properties.
		//
		public static bool Filter
		{
			get { return m_filter; }
			set { m_filter = AnalogueSettings.OilTemperatureFilter = value; }
		}
	
		public static string Label
		{
			get { return m_label; }
			set { m_label = AnalogueSettings.OilTemperatureLabel = value; }
		}
	
		public static string Name
		{
			get { return m_name; }
			set { m_name = AnalogueSettings.OilTemperatureName = value; }
		}
	
		public static float Scale
		{
			get { return m_scale; }
			// Scale multiplies the offset from Zero in OilTemperature.Value, so it sets units per
			// raw step.
			set { m_scale = AnalogueSettings.OilTemperatureScale = value; }
		}
	
		public static string Units
		{
			get { return m_units; }
			set { m_units = AnalogueSettings.OilTemperatureUnits = value; }
		}
	
		public static byte Zero
		{
			get { return m_zero; }
			// The chained assignment writes AnalogueSettings and the cache in one statement.
			set { m_zero = AnalogueSettings.OilTemperatureZero = value; }
		}
		
		static OilTemperatureInput()
		{
			m_filter = AnalogueSettings.OilTemperatureFilter;
			m_label = AnalogueSettings.OilTemperatureLabel;
			m_name = AnalogueSettings.OilTemperatureName;
			m_scale = AnalogueSettings.OilTemperatureScale;
			m_units = AnalogueSettings.OilTemperatureUnits;
			m_zero = AnalogueSettings.OilTemperatureZero;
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

		public OilTemperatureInput()
		{
		}
	}
#endregion
}
