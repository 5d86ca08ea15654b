// Stand-in for SelriNia.Common.LicenceCollection, the maker's licence check (not here).
// No licence key exists here and none is made: every check is refused.
namespace SelriNia.Common
{
	/// <summary>The licences held on this machine: none.</summary>
	public class LicenceCollection
	{
		/// <summary>True if a licence held covers the product's feature.</summary>
		public static bool Check(Licence.Products product, Licence.Features feature)
		{
			return false;
		}
	}
}
