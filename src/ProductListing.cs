/*
 * Describes one purchasable store product: its id, display price, name, image URI and kind.
 */
using System;

namespace SYMETRO.WP8Store
{
    public class ProductListing
    {
        // Fields
        public readonly string FormattedPrice;
        public readonly string Name;
        /// <summary>
        /// Filled by a numeric cast from the library's product type, so it follows ProductType's
        /// member order.
        /// </summary>
        public readonly ProductType Type;
        public readonly string ImageUri;
		public readonly string ProductId;

        // Methods
        public ProductListing(string ProductId, string FormattedPrice, string Name, ProductType type, string ImageUri)
        {
			this.ProductId = ProductId;
            this.FormattedPrice = FormattedPrice;
            this.Name = Name;
            Type = type;
            this.ImageUri = ImageUri;
        }
    }
}
