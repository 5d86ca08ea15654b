/*
 * Keeps the known circuits as subkeys of a circuits key under the program's registry key in the
 * local-machine hive. The static constructor opens that key and, only when it is missing, creates
 * it and adds each default name as a subkey. GetCircuits then lists whatever subkeys exist, and
 * AddCircuit adds more, so later additions are kept.
 */
namespace SelriNia.Podium
{
	using Microsoft.Win32;

	public class CircuitSettings
	{
		static CircuitSettings()
		{
			aCircuits = new string[]{
					"Anglesey",
					"Brands Hatch (Indy)",
					"Brands Hatch (GP)",
					"Cadwell Park (Club)",
					"Cadwell Park (Full)",
					"Castle Combe",
					"Croft",
					"Donington Park (National)",
					"Donington Park (GP)",
					"Goodwood",
					"Jurby",
					"Kirkistown",
					"Knockhill",
					"Lydden Hill",
					"Mallory Park (Oval)",
					"Mallory Park (Full)",
					"Oulton Park (Fosters)",
					"Oulton Park (Island)",
					"Oulton Park (International)",
					"Pembrey",
					"Rockingham (Historic Link)",
					"Rockingham (Sportscar)",
					"Rockingham (Historic)",
					"Rockingham (Short)",
					"Rockingham (Long)",
					"Silverstone (Stowe)", 
					"Silverstone (National)", 
					"Silverstone (International)", 
					"Silverstone (Historic GP)", 
					"Silverstone (GP)",
					"Snetterton",
					"Thruxton" };

			// Create or open the circuits subkey
			string text;
			text = ProgramSettings.Key + PATH_CIRCUITS;
			m_keycircuits = ProgramSettings.OpenKey(text);
			// Defaults are added only when the key is first created, so circuits already stored,
			// or deleted from an existing key, are left as they are.
			if (m_keycircuits == null)
			{
				m_keycircuits = Registry.LocalMachine.CreateSubKey(text);
				if (m_keycircuits != null)
				{
					foreach (string circuit in aCircuits)
					{
						AddCircuit(circuit);
					}
				}
			}
		}
		
		public static string[] GetCircuits()
		{
			return m_keycircuits.GetSubKeyNames();
		}

		public static void AddCircuit(string Circuit)
		{
			string keystring;

			// The circuit text becomes the subkey name, so a backslash in it makes a nested key;
			// creating an existing subkey again just opens it.
			keystring = ProgramSettings.Key + PATH_CIRCUITS + "\\" + Circuit;
			Registry.LocalMachine.CreateSubKey(keystring);
		}

		private const string PATH_CIRCUITS = @"\Circuits";
		private static string[] aCircuits;
		private static RegistryKey m_keycircuits;
	}
}
