/*
 * Sends catalogue requests through the shared SearchManager.Instance and checks the responses.
 * Each test passes a callback or EndRequest handler that stores the result in a local. WaitFor
 * then pumps until that local is set and waits for outstanding requests, so the assertions run
 * only after completion. Because SearchManager is a singleton shared by every test, anything
 * attached to it is detached in finally.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HondanaSan;
using HondanaSan.Amazon;
using Xunit;

/// <summary>
/// 商品カタログWebサービスのクライアントを、スタンドインのカタログ相手に SearchManager から呼ぶ。
/// </summary>
public class CatalogueClientTests
{
    public CatalogueClientTests()
    {
        TestHost.Init();
        // Completions come back on this test's thread, as the window has them on its own.
        SearchManager.Instance.SynchronizingObject = SynchronizationContext.Current;
    }

    /// <summary>
    /// The test fails if TestHost.Pump returns false. Otherwise it then calls
    /// TestHost.WaitForRequests before the test goes on to its assertions.
    /// </summary>
    static void WaitFor(Func<bool> done)
    {
        Assert.True(TestHost.Pump(done));
        TestHost.WaitForRequests();
    }

    [Fact]
    public void KeywordSearchReachesTheCallbackWithTheCataloguesItems()
    {
        // Fully qualified because HondanaSan also declares an ItemSearchRequest, and both
        // namespaces are imported.
        HondanaSan.Amazon.ItemSearchRequest request = new HondanaSan.Amazon.ItemSearchRequest
        {
            SearchIndex = "Books", Keywords = "星屑ハンター", ItemPage = "1",
            ResponseGroup = new[] { "Small", "ItemAttributes", "OfferSummary", "Offers", "Images", "Reviews", "SalesRank" }
        };
        ItemSearchResponse response = null;
        SearchManager.Instance.ItemSearchRequest(request, (r, s, a) => response = r, null, new object(), SearchManager.RequestPriority.Search);

        WaitFor(() => response != null);
        Item[] items = response.Items[0].Item;
        // Sorted first so the assertion does not depend on the order in which the items come back.
        Assert.Equal(new[] { "4990500016", "4990500024" }, items.Select(i => i.ASIN).OrderBy(a => a));
        Assert.Equal("星屑ハンター 1", items.First(i => i.ASIN == "4990500016").ItemAttributes.Title);
        Assert.Equal("1", response.Items[0].TotalPages);
    }

    [Fact]
    public void LookupByAsinReturnsTheItemsAttributesAndOffers()
    {
        // The detail panel's request (ItemLookupPanel).
        ItemLookupRequest request = new ItemLookupRequest
        {
            ItemId = new[] { "4990100018" }, IdType = ItemLookupRequestIdType.ASIN, IdTypeSpecified = true,
            Condition = Condition.All, ConditionSpecified = true, MerchantId = "All",
            ResponseGroup = new[] { "Large", "OfferFull" }
        };
        ItemLookupResponse response = null;
        SearchManager.Instance.ItemLookupRequest(request, (r, s, a) => response = r, null, new object(), SearchManager.RequestPriority.View_ItemLookUp);

        WaitFor(() => response != null);
        Item item = response.Items[0].Item.Single();
        Assert.Equal("月影の庭", item.ItemAttributes.Title);
        Assert.Equal("山科 透子", item.ItemAttributes.Creator[0].Value);
        // Single requires exactly one offer from that merchant; offers without a Merchant are
        // skipped.
        Offer own = item.Offers.Offer.Single(o => o.Merchant != null && o.Merchant.MerchantId == "AN1VRQENFRJN5");
        Assert.Equal("1760", own.OfferListing[0].Price.Amount);
        Assert.Equal("18", own.LoyaltyPoints.TypicalRedemptionValue.Amount);
        Assert.Contains(item.Offers.Offer, o => o.Seller != null && o.Seller.SellerId == "A1FUKUROU0001" && o.OfferAttributes.Condition == "Used");
    }

    [Fact]
    public void SearchThatFindsNothingEndsCompleteAndReportsNoExactMatches()
    {
        SearchBookItems search = (SearchBookItems)BaseBookItems.CreateObject(typeof(SearchBookItems), BaseBookItems.CreateRoot().ItemFolder, "該当なし", false);
        HondanaSan.ItemSearchRequest request = HondanaSan.ItemSearchRequest.DefaultRequest;
        request.Keywords = "存在しない書名" + Guid.NewGuid().ToString("N");
        search.SetItemSearchRequest(request);
        string message = null;
        // Only this list's end is recorded, and a null Return becomes "", so the wait also ends
        // when no message comes.
        EndRequestHandler end = (sender, e) => { if (e.Key == search) message = e.Return as string ?? ""; };
        SearchManager.Instance.EndRequest += end;
        try
        {
            search.Update();
            WaitFor(() => message != null);
        }
        finally
        {
            // Removed in finally so the handler does not outlive this test on the shared
            // singleton.
            SearchManager.Instance.EndRequest -= end;
        }
        Assert.Contains("AWS.ECommerceService.NoExactMatches", message);
        // Finding nothing still counts as a finished search, not a failure.
        Assert.Equal(SearchBookItems.SearchState.Complete, search.State);
        search.Dispose();
    }
}
