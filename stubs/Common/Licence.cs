// Stand-in for SelriNia.Common.Licence, part of the maker's licensing library (not here):
// only the products and features the program asks about.
namespace SelriNia.Common
{
	/// <summary>A licence: the products and features it may cover.</summary>
	public class Licence
	{
		/// <summary>Products a licence is for.</summary>
		public enum Products
		{
			Podium,
			PodiumRCA40
		}

		/// <summary>Features a licence unlocks.</summary>
		public enum Features
		{
			UserConfigurable,
			DownloadData,
			DataTransfer,
			TelemetryDataTransfer
		}
	}
}
