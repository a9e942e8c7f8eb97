using System;
using System.Collections.Generic;

namespace SYMETRO.WP8Store
{
    public class Store
    {
        // Fields
        public ListingInformation AppInformation;
        public event Action<ListingInformation> OnLoadedProductListings;
		public event Action<Exception> OnLoadingProductListingFailed;
        public event Action<string, string> OnPurchaseProductSucceeded;
		public event Action<Exception> OnPurchaseProductFailed;
		
		// Methods
        public void StartTestMode(string ProductsXml, string Description = "A description", string FormattedPrice = "1", string Name = "Test Application")
        {
        }

        public void ClearTestCache()
        {
		}

        public void LoadProductListingsInformation()
        {
            // Replaces AppInformation with fixed values and an empty product map; neither listing
            // event is raised, so subscribers never hear of this.
            this.AppInformation = new ListingInformation("unknown description", "unknown price", "unknown name", new Dictionary<string, ProductListing>());
        }

        public void PurchaseProduct(string ProductId)
        {
        }

        public void ReportProductFullfillment(string ProductId)
        {
		}

        public string GetProductReceipt(string ProductId)
        {
			// Always empty; callers cannot tell a missing receipt from a real one.
			return "";
        }

        public ProductLicense GetProductLicense(string ProductId)
        {
			// A new object on every call, always inactive, non-consumable and expiring at
			// DateTimeOffset.MinValue, whatever id is passed.
			return new ProductLicense(DateTimeOffset.MinValue, false, ProductId, false);
        }
    }
}
