using System;

namespace SelriNia.Podium
{
	/// <summary>
	/// The user's notes on a session: driver, weather, track, comment and beacon offset.
	/// </summary>
	public class SessionDetails
	{
		/// <summary>
		/// WeatherOptions returns this same array instance, so any element a caller changes is
		/// changed for every later caller.
		/// </summary>
		private static readonly string[] WEATHER_OPTIONS = { "Sunny", "Cloudy", "Overcast", "Rain" };
		private static readonly string[] TRACK_OPTIONS = { "Dry", "Damp", "Wet" };

		/// <summary>Circuit (folder) of the session.</summary>
		public string Circuit;
		/// <summary>Session name (file name without extension).</summary>
		public string Session;
		/// <summary>Driver's name.</summary>
		public string Driver = string.Empty;
		/// <summary>Weather description.</summary>
		public string Weather = string.Empty;
		/// <summary>Track condition.</summary>
		public string Track = string.Empty;
		/// <summary>Free comment.</summary>
		public string Comment = string.Empty;
		/// <summary>Beacon offset in metres (negative: beacon moved back).</summary>
		public int Offset;

		/// <summary>
		/// Import passes null for both names. Driver, Weather, Track and Comment start empty and
		/// Offset starts at 0, which is what a session with no stored details reports.
		/// </summary>
		public SessionDetails(string circuit, string session)
		{
			Circuit = circuit;
			Session = session;
		}

		/// <summary>
		/// Choices offered for the weather.
		/// </summary>
		public static string[] WeatherOptions()
		{
			return WEATHER_OPTIONS;
		}

		/// <summary>
		/// Choices offered for the track condition.
		/// </summary>
		public static string[] TrackOptions()
		{
			return TRACK_OPTIONS;
		}
	}
}
