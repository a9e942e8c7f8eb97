/*
 * Wraps MockIAPLib's CurrentApp in-app purchase calls and copies their results into this package's
 * listing and licence types. StartTestMode switches the library to mock mode and seeds its listing
 * and items from XML, so it must run before loading or buying in tests. Loading and purchasing are
 * async void, so callers learn the outcome only through the four events.
 */
using System;
using System.Linq;
using MockIAPLib;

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
            MockIAP.RunInMockMode(true);
            MockIAP.SetListingInformation(1, "en-us", Description, FormattedPrice, Name);
            MockIAP.PopulateIAPItemsFromXml(ProductsXml);
        }

        public void ClearTestCache()
        {
            MockIAP.ClearCache();
		}

        /// <summary>
        /// AppInformation is assigned before OnLoadedProductListings fires, so handlers can read
        /// either one.
        /// </summary>
        public async void LoadProductListingsInformation()
        {
            try
            {
                var Listing = await CurrentApp.LoadListingInformationAsync();
                // ToDictionary throws on a repeated ProductId, which lands in the catch and is
                // reported as a load failure.
                this.AppInformation = new ListingInformation(Listing.Description, Listing.FormattedPrice, Listing.Name, Listing.ProductListings.Values.ToDictionary(Product => Product.ProductId, Product => new ProductListing(Product.ProductId, Product.FormattedPrice, Product.Name, (ProductType)Product.ProductType, Product.ImageUri)));
            }
            catch (Exception Error)
            {
                if (this.OnLoadingProductListingFailed != null)
                    this.OnLoadingProductListingFailed(Error);
                // Returning skips the success event, and AppInformation keeps its earlier value.
                return;
            }
            // This runs outside the try, so an exception thrown by a handler is not reported as a
            // load failure.
            if (this.OnLoadedProductListings != null)
                this.OnLoadedProductListings(this.AppInformation);
        }

        public async void PurchaseProduct(string ProductId)
        {
            string Receipt;
            try
            {
                Receipt = await CurrentApp.RequestProductPurchaseAsync(ProductId, true);
            }
            catch (Exception Error)
            {
                if (this.OnPurchaseProductFailed != null)
                    this.OnPurchaseProductFailed(Error);
                return;
            }
            if (this.OnPurchaseProductSucceeded != null)
                this.OnPurchaseProductSucceeded(ProductId, Receipt);
        }

        public void ReportProductFullfillment(string ProductId)
        {
            CurrentApp.ReportProductFulfillment(ProductId);
		}

        public string GetProductReceipt(string ProductId)
        {
			// .Result blocks the caller until the receipt arrives, and any failure surfaces as an
			// AggregateException.
			return CurrentApp.GetProductReceiptAsync(ProductId).Result;
        }

        public ProductLicense GetProductLicense(string ProductId)
        {
			// Copies the library's licence into this package's ProductLicense type.
			if (CurrentApp.LicenseInformation.ProductLicenses.TryGetValue(ProductId, out var License))
				return new ProductLicense(License.ExpirationDate, License.IsActive, License.ProductId, License.IsConsumable);
			return new ProductLicense(DateTimeOffset.MinValue, false, ProductId, false);
        }
    }
}
