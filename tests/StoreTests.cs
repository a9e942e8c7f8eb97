/*
 * Checks Store by recording each event it raises into Events and comparing that list after each
 * call. xUnit builds a new instance for every test, so the constructor subscribes fresh handlers
 * and starts test mode each time. The mock's licenses and receipts live in static fields, though,
 * so ClearTestCache in the constructor keeps a purchase made in one test from blocking the next.
 * Assertions come straight after the calls, which relies on the events being raised before each
 * call returns; the stub hands back already completed tasks.
 */
using System.Collections.Generic;
using SYMETRO.WP8Store;
using Xunit;

public class StoreTests
{
    /// <summary>
    /// One consumable product, gold; it has no ImageUri element, so the stub leaves that field
    /// null.
    /// </summary>
    const string ProductsXml = "<ProductListings><ProductListing><ProductId>gold</ProductId><Name>Gold</Name>"
        + "<FormattedPrice>$1</FormattedPrice><ProductType>Consumable</ProductType></ProductListing></ProductListings>";

    readonly Store Store = new Store();
    readonly List<string> Events = new List<string>();
    string Receipt;

    public StoreTests()
    {
        Store.OnLoadedProductListings += Information => Events.Add("loaded");
        Store.OnLoadingProductListingFailed += Error => Events.Add("not loaded");
        // Keeps the last receipt so the receipt tests can inspect it and compare it with
        // GetProductReceipt.
        Store.OnPurchaseProductSucceeded += (ProductId, Receipt) => { Events.Add(ProductId); this.Receipt = Receipt; };
        Store.OnPurchaseProductFailed += Error => Events.Add("failed");
        Store.StartTestMode(ProductsXml, Name: "Game");
        Store.ClearTestCache();
    }

    [Fact]
    public void LoadProductListingsInformationCopiesTheListing()
    {
        Store.LoadProductListingsInformation();
        Assert.Equal(new[] { "loaded" }, Events);
        Assert.Equal("Game", Store.AppInformation.Name);
        Assert.Equal(ProductType.Consumable, Store.AppInformation.ProductListings["gold"].Type);
        Assert.Equal("$1", Store.AppInformation.ProductListings["gold"].FormattedPrice);
    }

    [Fact]
    public void PurchaseProductRaisesSucceededWithAReceipt()
    {
        Store.PurchaseProduct("gold");
        Assert.Equal(new[] { "gold" }, Events);
        Assert.Contains("ProductId=\"gold\"", Receipt);
    }

    [Fact]
    public void GetProductLicenseIsActiveOnceBought()
    {
        Store.PurchaseProduct("gold");
        Assert.True(Store.GetProductLicense("gold").IsActive);
        Assert.True(Store.GetProductLicense("gold").IsConsumable);
    }

    [Fact]
    public void GetProductReceiptGivesThePurchaseReceipt()
    {
        Store.PurchaseProduct("gold");
        Assert.Equal(Receipt, Store.GetProductReceipt("gold"));
    }

    [Fact]
    public void ReportProductFullfillmentLetsAConsumableBeBoughtAgain()
    {
        Store.PurchaseProduct("gold");
        Store.ReportProductFullfillment("gold");
        Store.PurchaseProduct("gold");
        // The second purchase succeeds only because fulfillment removed the consumable's license.
        // Without that report it would fail, as the unknown-product test below shows.
        Assert.Equal(new[] { "gold", "gold" }, Events);
    }

    [Fact]
    public void ClearTestCacheForgetsLicensesAndReceipts()
    {
        Store.PurchaseProduct("gold");
        Store.ClearTestCache();
        // Clearing still leaves GetProductLicense returning a license object for gold, but an
        // inactive one.
        Assert.False(Store.GetProductLicense("gold").IsActive);
        Assert.Equal("", Store.GetProductReceipt("gold"));
    }

    [Fact]
    public void PurchaseFailsForAnUnknownProductOrAnUnfulfilledConsumable()
    {
        Store.PurchaseProduct("unknown");
        Store.PurchaseProduct("gold");
        Store.PurchaseProduct("gold");
        // The unknown id fails because it is not in the listing. The third call fails because
        // gold's license from the second call is still held, as nothing reported it fulfilled.
        Assert.Equal(new[] { "failed", "gold", "failed" }, Events);
    }

    [Fact]
    public void OutsideTestModeListingsAndPurchasesFail()
    {
        // With mock mode off the stub throws on both listing and purchase. The test expects Store
        // to turn those exceptions into its failure events instead of letting them escape.
        MockIAPLib.MockIAP.RunInMockMode(false);
        Store.LoadProductListingsInformation();
        Store.PurchaseProduct("gold");
        Assert.Equal(new[] { "not loaded", "failed" }, Events);
    }
}
