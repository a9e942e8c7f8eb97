// Stand-in for the phone's store (Windows.ApplicationModel.Store) and the mock purchase library:
// outside mock mode nothing is bought; in mock mode it sells the products of its XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace MockIAPLib
{
    public enum ProductType { Unknown, Durable, Consumable }

    public class ProductListing
    {
        public string ProductId, Name, FormattedPrice, ImageUri;
        public ProductType ProductType;
    }

    public class ListingInformation
    {
        public string Description, FormattedPrice, Name;
        public Dictionary<string, ProductListing> ProductListings;
    }

    public class ProductLicense
    {
        public string ProductId;
        public bool IsActive, IsConsumable;
        public DateTimeOffset ExpirationDate;
    }

    public class LicenseInformation
    {
        public Dictionary<string, ProductLicense> ProductLicenses = new Dictionary<string, ProductLicense>();
    }

    public static class MockIAP
    {
        internal static bool MockMode;
        internal static ListingInformation Listing = new ListingInformation();

        public static void RunInMockMode(bool Enabled)
        {
            MockMode = Enabled;
        }

        public static void SetListingInformation(int AppId, string Culture, string Description, string FormattedPrice, string Name)
        {
            Listing.Description = Description;
            Listing.FormattedPrice = FormattedPrice;
            Listing.Name = Name;
        }

        public static void PopulateIAPItemsFromXml(string Xml)
        {
            Listing.ProductListings = XElement.Parse(Xml).Elements("ProductListing").Select(Item => new ProductListing
            {
                ProductId = (string)Item.Element("ProductId"),
                Name = (string)Item.Element("Name"),
                FormattedPrice = (string)Item.Element("FormattedPrice"),
                ProductType = (ProductType)Enum.Parse(typeof(ProductType), (string)Item.Element("ProductType")),
                ImageUri = (string)Item.Element("ImageUri")
            }).ToDictionary(Product => Product.ProductId);
        }

        public static void ClearCache()
        {
            CurrentApp.LicenseInformation.ProductLicenses.Clear();
            CurrentApp.Receipts.Clear();
        }
    }

    public static class CurrentApp
    {
        public static readonly LicenseInformation LicenseInformation = new LicenseInformation();
        internal static readonly Dictionary<string, string> Receipts = new Dictionary<string, string>();

        public static Task<ListingInformation> LoadListingInformationAsync()
        {
            if (!MockIAP.MockMode)
                throw new InvalidOperationException("No store here.");
            return Task.FromResult(MockIAP.Listing);
        }

        public static Task<string> RequestProductPurchaseAsync(string ProductId, bool IncludeReceipt)
        {
            if (!MockIAP.MockMode || !MockIAP.Listing.ProductListings.TryGetValue(ProductId, out var Product) || LicenseInformation.ProductLicenses.ContainsKey(ProductId))
                throw new InvalidOperationException("Cannot buy " + ProductId);
            LicenseInformation.ProductLicenses[ProductId] = new ProductLicense { ProductId = ProductId, IsActive = true, IsConsumable = Product.ProductType == ProductType.Consumable, ExpirationDate = DateTimeOffset.MaxValue };
            // The receipt built here is a bare Receipt element holding only ProductId and
            // PurchaseDate attributes and no signature, unlike Windows Phone store receipts, which
            // are signed XML documents carrying further purchase details.
            Receipts[ProductId] = new XElement("Receipt", new XAttribute("ProductId", ProductId), new XAttribute("PurchaseDate", DateTimeOffset.UtcNow.ToString("o"))).ToString();
            return Task.FromResult(Receipts[ProductId]);
        }

        public static Task<string> GetProductReceiptAsync(string ProductId)
        {
            Receipts.TryGetValue(ProductId, out var Receipt);
            return Task.FromResult(Receipt ?? "");
        }

        public static void ReportProductFulfillment(string ProductId)
        {
            if (LicenseInformation.ProductLicenses.TryGetValue(ProductId, out var License) && License.IsConsumable)
                LicenseInformation.ProductLicenses.Remove(ProductId);
        }
    }
}
