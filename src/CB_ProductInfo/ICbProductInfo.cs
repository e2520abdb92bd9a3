using System.Collections.Generic;

namespace CB_ProductInfo
{
	/// ************************************************************************
	/// <summary>
	/// ICbProductInfo -- Product identification entries that every export
	/// connector of the maker hands to the product-info host.
	/// </summary>
	// -------------------------------------------------------------------------
	public interface ICbProductInfo
	{
		IDictionary<string, string[]> ProductInfos ( IDictionary<string, string[]> parameters );
	}
}
