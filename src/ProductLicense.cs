using System;

namespace SYMETRO.WP8Store
{
	/// <summary>
	/// Licence for one product. For a product not held, Store returns an inactive one with
	/// MinValue expiry, so callers should check IsActive first.
	/// </summary>
	public class ProductLicense
	{
	    // Fields
	    public readonly DateTimeOffset ExpirationDate;
	    public readonly bool IsActive;
	    public readonly string ProductId;
		public readonly bool IsConsumable;

	    // Methods
	    public ProductLicense(DateTimeOffset ExpirationDate, bool IsActive, string ProductId, bool isConsumable)
	    {
	        this.ExpirationDate = ExpirationDate;
	        this.IsActive = IsActive;
	        this.ProductId = ProductId;
			IsConsumable = isConsumable;
	    }
	}
}
