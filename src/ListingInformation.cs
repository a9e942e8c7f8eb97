/*
 * Holds the app's store listing (description, price text, name) and its product listings keyed by
 * product id. Store.LoadProductListingsInformation builds one and passes it to
 * OnLoadedProductListings.
 */
using System.Collections.Generic;

namespace SYMETRO.WP8Store
{
    public class ListingInformation
    {
        // Fields
        public readonly string Description;
        public readonly string FormattedPrice;
        public readonly string Name;
        public readonly Dictionary<string, ProductListing> ProductListings;

        // Methods
        public ListingInformation(string Description, string FormattedPrice, string Name, Dictionary<string, ProductListing> ProductListings)
        {
            this.Description = Description;
            this.FormattedPrice = FormattedPrice;
            this.Name = Name;
            this.ProductListings = ProductListings;
        }
    }
}
