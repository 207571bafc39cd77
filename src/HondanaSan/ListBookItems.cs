/*
 * Refreshes book rows of a DataTable with data from the Amazon product search service, one row at
 * a time. An update builds a queue of row keys and hands it to UpdateItemsInternal(List, key).
 * That method skips rows that are gone, deleted, ignored or lacking both ASIN and EAN, and sends
 * one asynchronous request for the first usable row: an ASIN lookup when an ASIN exists, otherwise
 * a keyword search on the EAN. The completion handler pops that key, copies the reply into the row
 * with AmazonItemToDataRow and calls UpdateItemsInternal again, so the queue drains one request
 * after another. The list, the caller's key and the table travel through each request inside an
 * object array.
 */
namespace HondanaSan
{
    using HondanaSan.Amazon;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;

    public abstract class ListBookItems : BaseBookItems
    {
        public ListBookItems(string name, BaseBookFolder parent)
            : base(name, parent)
        {
        }

        /// <summary>
        /// Refreshes just this row. The key is passed along with its request and handed to the
        /// completion handler as well.
        /// </summary>
        public override void UpdateItem(DataRow row, object key)
        {
            this.UpdateItemsInternal(row, key);
        }

        /// <summary>
        /// Flags for every stored element except the key. For example, a storage set of
        /// Asin|Title|Price with key Asin gives Title|Price, so an automatic update never rewrites
        /// the key column.
        /// </summary>
        public virtual BookItemElementName AutoUpdateElementType
        {
            get { return this.StorageElementType & ~this.KeyElementType; }
        }

        /// <summary>
        /// Queues the key of every row in the attached table, in row order, and uses this object as
        /// the request key for the whole chain.
        /// </summary>
        protected void UpdateItemsInternal()
        {
            DataTable table = this.AttachTable();
            var bookItemList = new List<object>();
            foreach (DataRow row in table.Rows)
            {
                bookItemList.Add(GetDataRowValue(row, this.KeyElementType));
            }
            this.UpdateItemsInternal(bookItemList, this);
        }

        /// <summary>
        /// The key value is read from the given row and looked up again in the list overload, so a
        /// row no longer in the table is dropped there.
        /// </summary>
        protected void UpdateItemsInternal(System.Data.DataRow row, object key)
        {
            this.AttachTable();
            var bookItemList = new List<object>();
            bookItemList.Add(GetDataRowValue(row, this.KeyElementType));
            this.UpdateItemsInternal(bookItemList, key);
        }

        /// <summary>
        /// Returns right after sending one request. The list is not touched again until the
        /// completion handler removes its head, so the head at callback time is still the row that
        /// was asked about. Once the list is empty the loop ends, and with it the chain.
        /// </summary>
        protected void UpdateItemsInternal(List<object> bookItemList, object key)
        {
            DataTable table = this.AttachTable();
            while (bookItemList.Count > 0)
            {
                object bookItemKey = bookItemList[0];
                // Rows.Find needs the table to have a primary key; the queued values are values of
                // that key.
                DataRow row = table.Rows.Find(bookItemKey);

                //行が見つからない場合は､Deleteされてる
                if (row == null)
                {
                    bookItemList.RemoveAt(0);
                    continue;
                }

                string asin = GetDataRowValue(row, BookItemElementName.Asin) as string;
                string ean = GetDataRowValue(row, BookItemElementName.EAN) as string;
                bool delete = (bool)GetDataRowValue(row, BookItemElementName.Delete, false);
                bool ignore = (bool)GetDataRowValue(row, BookItemElementName.Ignore, false);

                //ASINかEANがないか､Deleteされてるか､Ignoreされてる場合は更新しない
                if ((string.IsNullOrEmpty(asin) && string.IsNullOrEmpty(ean)) || delete || ignore)
                {
                    bookItemList.RemoveAt(0);
                    continue;
                }

                // ASIN takes precedence; the EAN is used only when the ASIN is empty.
                if (!string.IsNullOrEmpty(asin))
                {
                    ItemLookupRequest itemLookupRequest = new ItemLookupRequest();
                    itemLookupRequest.ItemId = new string[] { asin };
                    itemLookupRequest.IdType = ItemLookupRequestIdType.ASIN;
                    itemLookupRequest.IdTypeSpecified = true;
                    itemLookupRequest.ConditionSpecified = true;
                    itemLookupRequest.Condition = Condition.All;
                    // Both request kinds ask for the same response groups, so either reply can be
                    // fed to AmazonItemToDataRow.
                    itemLookupRequest.ResponseGroup = new string[] { "Large", "OfferFull" };
                    // This merchant id literal is also matched against each offer in
                    // AmazonItemToDataRow, so the two values must stay equal.
                    itemLookupRequest.MerchantId = "AN1VRQENFRJN5";
                    SearchManager.Instance.ItemLookupRequest(
                        itemLookupRequest,
                        new SearchManager.ItemLookupCompleteHandler(this.ItemLookupComplete),
                        new object[] { bookItemList, key, table },
                        key,
                        SearchManager.RequestPriority.ItemLookUp
                    );
                    return;
                }
                else
                {
                    // A keyword search on the EAN, first page only. ItemSearchComplete accepts the
                    // reply only when it holds exactly one item.
                    Amazon.ItemSearchRequest itemSearchRequest = new Amazon.ItemSearchRequest();
                    itemSearchRequest.SearchIndex = "Blended";
                    itemSearchRequest.Keywords = ean;
                    itemSearchRequest.ItemPage = "1";
                    itemSearchRequest.ConditionSpecified = true;
                    itemSearchRequest.Condition = Condition.All;
                    itemSearchRequest.ResponseGroup = new string[] { "Large", "OfferFull" };
                    SearchManager.Instance.ItemSearchRequest(
                        itemSearchRequest,
                        new SearchManager.ItemSearchCompleteHandler(this.ItemSearchComplete),
                        new object[] { bookItemList, key, table },
                        key,
                        SearchManager.RequestPriority.ItemLookUp
                    );
                    return;
                }
            }
        }

        /// <summary>
        /// Pops the queued key before any check, so a failed or empty reply still moves on to the
        /// next row. The finally continues the chain even when a check throws; the exception then
        /// leaves this handler after the next request has been sent.
        /// </summary>
        private string ItemLookupComplete(ItemLookupResponse response, ItemLookup itemLookup, object args)
        {
            string result = null;
            var bookItemList = (List<object>)((object[])args)[0];
            var key = ((object[])args)[1];
            DataTable table = (DataTable)((object[])args)[2];
            var bookItemKey = bookItemList[0];
            bookItemList.RemoveAt(0);
            try
            {
                if (response == null)
                {
                    throw new Exception("結果取得できませんでした｡");
                }
                if (response.Items == null)
                {
                    throw new Exception("結果取得できませんでした｡");
                }
                if (response.Items.Length <= 0)
                {
                    throw new Exception("結果取得できませんでした｡");
                }
                // Only the first item's Errors are checked, and an error there makes the whole
                // reply count as a failure for this row.
                if (response.Items[0].Item == null || response.Items[0].Item.Length <= 0)
                {
                    throw new Exception("結果取得できませんでした｡");
                }
                if (response.Items[0].Item[0].Errors != null)
                {
                    throw new Exception(response.Items[0].Item[0].Errors[0].Message + ":" + response.Items[0].Item[0].Errors[0].Code);
                }

                // The row is looked up again because it may have been removed or marked deleted
                // while the request was pending. For a removed row no message is built and null is
                // returned.
                DataRow row = table.Rows.Find(bookItemKey);
                if (row != null)
                {
                    bool delete = (bool)GetDataRowValue(row, BookItemElementName.Delete, false);
                    if (!delete)
                    {
                        // Both loops break after their first pass, so only Items[0].Item[0] is
                        // copied into the row.
                        foreach (var items in response.Items)
                        {
                            foreach (var item in items.Item)
                            {
                                try
                                {
                                    // The counter stays raised while the row's cells change. The
                                    // finally lowers it even if parsing a number throws inside
                                    // AmazonItemToDataRow.
                                    SuspendFileWrite++;
                                    this.AmazonItemToDataRow(row, item);
                                }
                                finally { SuspendFileWrite--; }
                                break;
                            }
                            break;
                        }
                    }

                    // The message is built for a row marked deleted as well. When the row has no
                    // title, the message names the ASIN instead.
                    string title = GetDataRowValue(row, BookItemElementName.Title) as string;
                    if (!string.IsNullOrEmpty(title))
                    {
                        result = string.Format("｢{0}｣についての値段情報を更新しました｡", title);
                    }
                    else
                    {
                        // Casting the string[] to object[] makes it the format argument array
                        // itself, so {0} receives the first requested ASIN rather than the array's
                        // type name.
                        result = string.Format("Asin:{0}についての値段情報を更新しました｡", (object[])itemLookup.Request[0].ItemId);
                    }
                }

            }
            finally
            {
                this.UpdateItemsInternal(bookItemList, key);
            }

            return result;
        }

        /// <summary>
        /// Follows the same queue and finally handling as ItemLookupComplete but is stricter. The
        /// reply must hold exactly one result set with exactly one item, so a search matching
        /// several products counts as a failure and the row is left unchanged.
        /// </summary>
        private string ItemSearchComplete(ItemSearchResponse response, ItemSearch itemSearch, object args)
        {
            string result = null;
            var bookItemList = (List<object>)((object[])args)[0];
            var key = ((object[])args)[1];
            DataTable table = (DataTable)((object[])args)[2];
            var bookItemKey = bookItemList[0];
            bookItemList.RemoveAt(0);
            try
            {
                if (response == null)
                {
                    throw new Exception("結果取得できませんでした｡");
                }
                if (response.Items == null)
                {
                    throw new Exception("結果取得できませんでした｡");
                }
                if (response.Items.Length != 1)
                {
                    throw new Exception("結果取得できませんでした｡");
                }
                if (response.Items[0].Item == null)
                {
                    throw new Exception("結果取得できませんでした｡");
                }
                if (response.Items[0].Item.Length != 1)
                {
                    throw new Exception("結果取得できませんでした｡");
                }
                if (response.Items[0].Item[0].Errors != null)
                {
                    throw new Exception(response.Items[0].Item[0].Errors[0].Message + ":" + response.Items[0].Item[0].Errors[0].Code);
                }

                // As in the lookup path, a row marked deleted while the request was pending is not
                // written to.
                DataRow row = table.Rows.Find(bookItemKey);
                // The item is written with AutoUpdateElementType, so a row keyed by ASIN keeps its
                // key while its other fields, EAN included when flagged, come from the search
                // result.
                if (row != null && !(bool)GetDataRowValue(row, BookItemElementName.Delete, false))
                {
                    try
                    {
                        SuspendFileWrite++;
                        this.AmazonItemToDataRow(row, response.Items[0].Item[0]);
                    }
                    finally
                    {
                        SuspendFileWrite--;
                    }
                    string title = GetDataRowValue(row, BookItemElementName.Title) as string;
                    if (!string.IsNullOrEmpty(title))
                    {
                        result = string.Format("｢{0}｣についての値段情報を更新しました｡", title);
                    }
                    else
                    {
                        // Without a title, the message names the EAN that was used as the search
                        // keyword.
                        result = string.Format("EAN:{0}についての値段情報を更新しました｡", itemSearch.Request[0].Keywords);
                    }
                }
            }
            finally
            {
                this.UpdateItemsInternal(bookItemList, key);
            }

            return result;
        }

        /// <summary>
        /// Uses the same queue handling as the other handlers for a seller listing reply. It writes
        /// the first listing of the first result set with SellerListingToDataRow.
        /// </summary>
        private object SellerListingLookupComplete(SellerListingLookupResponse response, SellerListingLookup sellerListingLookup, object args)
        {
            string result = null;
            var bookItemList = (List<object>)((object[])args)[0];
            var key = ((object[])args)[1];
            DataTable table = (DataTable)((object[])args)[2];
            var bookItemKey = bookItemList[0];
            bookItemList.RemoveAt(0);
            try
            {
                if (response == null)
                {
                    throw new Exception("結果取得できませんでした｡");
                }
                if (response.SellerListings == null)
                {
                    throw new Exception("結果取得できませんでした｡");
                }
                if (response.SellerListings.Length <= 0)
                {
                    throw new Exception("結果取得できませんでした｡");
                }
                // Errors are checked only when the reply carries its request; a reply without one
                // goes straight on to the row update.
                if (response.SellerListings[0].Request != null && response.SellerListings[0].Request.Errors != null)
                {
                    throw new Exception(response.SellerListings[0].Request.Errors[0].Message + ":" + response.SellerListings[0].Request.Errors[0].Code);
                }

                DataRow row = table.Rows.Find(bookItemKey);
                if (row != null)
                {
                    bool delete = (bool)GetDataRowValue(row, BookItemElementName.Delete, false);
                    if (!delete)
                    {
                        foreach (var sellerListings in response.SellerListings)
                        {
                            foreach (var item in sellerListings.SellerListing)
                            {
                                try
                                {
                                    SuspendFileWrite++;
                                    this.SellerListingToDataRow(row, item);
                                }
                                finally { SuspendFileWrite--; }
                                break;
                            }
                            break;
                        }
                    }

                    string title = GetDataRowValue(row, BookItemElementName.Title) as string;
                    if (!string.IsNullOrEmpty(title))
                    {
                        result = string.Format("｢{0}｣についての値段情報を更新しました｡", title);
                    }
                    else
                    {
                        // Without a title, the message names the id from the original request.
                        result = string.Format("Asin:{0}についての値段情報を更新しました｡", sellerListingLookup.Request[0].Id);
                    }
                }

            }
            finally
            {
                this.UpdateItemsInternal(bookItemList, key);
            }

            return result;
        }

        protected void AmazonItemToDataRow(DataRow row, Item item)
        {
            // Uses AutoUpdateElementType, so the key column is left as it is.
            this.AmazonItemToDataRow(row, item, this.AutoUpdateElementType);
        }

        /// <summary>
        /// Each field is written only when its flag is set in save. Text fields such as title,
        /// publisher and product group are written only when the reply has a value, so a blank
        /// reply keeps the stored one. Offer and lowest-price fields are written whenever flagged,
        /// so they become null when the reply has none. A price, rank or points amount that does
        /// not parse as an integer throws out of this method.
        /// </summary>
        protected void AmazonItemToDataRow(DataRow row, Item item, BookItemElementName save)
        {
            if ((save & BookItemElementName.Asin) != 0)
            {
                SetDataRowValue(row, BookItemElementName.Asin, item.ASIN);
            }

            if ((save & BookItemElementName.EAN) != 0 && item.ItemAttributes != null)
            {
                SetDataRowValue(row, BookItemElementName.EAN, item.ItemAttributes.EAN);
            }

            if ((save & BookItemElementName.DetailPageURL) != 0 && !string.IsNullOrEmpty(item.DetailPageURL))
            {
                SetDataRowValue(row, BookItemElementName.DetailPageURL, item.DetailPageURL);
            }

            // Prefers the item's own small image. Otherwise the first small image of each image
            // set group is written in turn, so the last group that has one wins.
            if ((save & BookItemElementName.Thumbnail) != 0)
            {
                if (item.SmallImage != null)
                {
                    SetDataRowValue(row, BookItemElementName.Thumbnail, item.SmallImage.URL);
                }
                else if (item.ImageSets != null)
                {
                    foreach (var imageSets in item.ImageSets)
                    {
                        if (imageSets.ImageSet != null)
                        {
                            foreach (var imageSet in imageSets.ImageSet)
                                if (imageSet.SmallImage != null)
                                {
                                    SetDataRowValue(row, BookItemElementName.Thumbnail, imageSet.SmallImage.URL);
                                    break;
                                }
                        }
                    }
                }
            }

            if (item.ItemAttributes != null)
            {
                if ((save & BookItemElementName.Title) != 0 && !string.IsNullOrEmpty(item.ItemAttributes.Title))
                {
                    SetDataRowValue(row, BookItemElementName.Title, item.ItemAttributes.Title);
                }

                // Creators are joined with CRLF; for example, creators "A" and "B" become
                // "A\r\nB". An empty creator array writes an empty string.
                if ((save & BookItemElementName.Creater) != 0 && item.ItemAttributes.Creator != null)
                {
                    var sb = new StringBuilder();
                    foreach (var creator in item.ItemAttributes.Creator)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append("\r\n");
                        }
                        sb.Append(creator.Value);
                    }
                    SetDataRowValue(row, BookItemElementName.Creater, sb.ToString());
                }

                if ((save & BookItemElementName.Publisher) != 0 && !string.IsNullOrEmpty(item.ItemAttributes.Publisher))
                    SetDataRowValue(row, BookItemElementName.Publisher, item.ItemAttributes.Publisher);

                if ((save & BookItemElementName.Price) != 0 && item.ItemAttributes.ListPrice != null)
                    SetDataRowValue(row, BookItemElementName.Price, int.Parse(item.ItemAttributes.ListPrice.Amount));

                // Falls back to the release date when there is no publication date. Dashes become
                // slashes, so a year-month-day value keeps its order with slash separators.
                if ((save & BookItemElementName.PublicationDate) != 0)
                {
                    string date = null;
                    if (!string.IsNullOrEmpty(item.ItemAttributes.PublicationDate))
                    {
                        date = item.ItemAttributes.PublicationDate;
                    }
                    else if (!string.IsNullOrEmpty(item.ItemAttributes.ReleaseDate))
                    {
                        date = item.ItemAttributes.ReleaseDate;
                    }

                    if (!string.IsNullOrEmpty(date))
                    {
                        date = date.Replace("-", "/");
                        SetDataRowValue(row, BookItemElementName.PublicationDate, date);
                    }
                }

                if ((save & BookItemElementName.ProductGroup) != 0 && !string.IsNullOrEmpty(item.ItemAttributes.ProductGroup))
                    SetDataRowValue(row, BookItemElementName.ProductGroup, item.ItemAttributes.ProductGroup);
            }

            int? sellingPrice = null;
            int? loyaltyPoints = null;
            string availability = null;
            string offerListingId = null;
            int? quantityOfStock = null;
            int? percentageSaved = null;
            // Only offers from the merchant id used in the lookup request count. Each listing of
            // such an offer overwrites what it supplies, so the listing id and availability always
            // come from the last listing. Price, percentage and quantity keep an earlier listing's
            // value when a later one lacks them. A quantity that fails to parse is ignored, while
            // the other numbers throw.
            if (item != null && item.Offers != null && item.Offers.Offer != null)
            {
                foreach (var offer in item.Offers.Offer)
                {
                    if (offer.Merchant != null && "AN1VRQENFRJN5" == offer.Merchant.MerchantId)
                    {
                        foreach (var offerListing in offer.OfferListing)
                        {
                            offerListingId = offerListing.OfferListingId;
                            if (offerListing.Price != null)
                                sellingPrice = int.Parse(offerListing.Price.Amount);
                            availability = offerListing.Availability;

                            if (offer.LoyaltyPoints != null && offer.LoyaltyPoints.TypicalRedemptionValue != null)
                            {
                                loyaltyPoints = int.Parse(offer.LoyaltyPoints.TypicalRedemptionValue.Amount);
                            }
                            if (!string.IsNullOrEmpty(offerListing.PercentageSaved))
                            {
                                percentageSaved = int.Parse(offerListing.PercentageSaved);
                            }
                            if (!string.IsNullOrEmpty(offerListing.Quantity))
                            {
                                try
                                {
                                    quantityOfStock = int.Parse(offerListing.Quantity);
                                }
                                catch { }
                            }
                        }
                    }
                }
            }

            // These are written even when null, so a reply with no offer from that merchant clears
            // the stored offer fields.
            if ((save & BookItemElementName.OfferListingId) != 0)
            {
                SetDataRowValue(row, BookItemElementName.OfferListingId, offerListingId);
            }
            if ((save & BookItemElementName.SellingPrice) != 0)
            {
                SetDataRowValue(row, BookItemElementName.SellingPrice, sellingPrice);
            }
            if ((save & BookItemElementName.LoyaltyPoints) != 0)
            {
                SetDataRowValue(row, BookItemElementName.LoyaltyPoints, loyaltyPoints);
            }
            if ((save & BookItemElementName.Availability) != 0)
            {
                SetDataRowValue(row, BookItemElementName.Availability, availability);
            }
            if ((save & BookItemElementName.QuantityOfStock) != 0)
            {
                SetDataRowValue(row, BookItemElementName.QuantityOfStock, quantityOfStock);
            }
            if ((save & BookItemElementName.PercentageSaved) != 0)
            {
                SetDataRowValue(row, BookItemElementName.PercentageSaved, percentageSaved);
            }

            int? lowestNewPrice = null;
            int? lowestUsedPrice = null;
            int? lowestPrice = null;
            if (item.OfferSummary != null)
            {
                int? lowestCollectiblePrice = null;
                int? lowestRefurbishedPrice = null;

                if (item.OfferSummary.LowestNewPrice != null)
                {
                    lowestNewPrice = int.Parse(item.OfferSummary.LowestNewPrice.Amount);
                    lowestPrice = lowestNewPrice;
                }

                if (item.OfferSummary.LowestUsedPrice != null)
                {
                    lowestUsedPrice = int.Parse(item.OfferSummary.LowestUsedPrice.Amount);
                }

                if (item.OfferSummary.LowestCollectiblePrice != null)
                {
                    lowestCollectiblePrice = int.Parse(item.OfferSummary.LowestCollectiblePrice.Amount);
                }

                if (item.OfferSummary.LowestRefurbishedPrice != null)
                {
                    lowestRefurbishedPrice = int.Parse(item.OfferSummary.LowestRefurbishedPrice.Amount);
                }

                // The used price becomes the lowest of used, collectible and refurbished, ignoring
                // nulls, and the overall price is the lower of that and the new price. For
                // example, new 1200, used null, collectible 800 and refurbished 900 give 800 for
                // the used price and 800 for the overall price.
                lowestUsedPrice =
                    (lowestUsedPrice != null && lowestCollectiblePrice != null) ?
                    (lowestUsedPrice < lowestCollectiblePrice ? lowestUsedPrice : lowestCollectiblePrice) : lowestUsedPrice ?? lowestCollectiblePrice;

                lowestUsedPrice =
                    (lowestUsedPrice != null && lowestRefurbishedPrice != null) ?
                    (lowestUsedPrice < lowestRefurbishedPrice ? lowestUsedPrice : lowestRefurbishedPrice) : lowestUsedPrice ?? lowestRefurbishedPrice;

                lowestPrice =
                    (lowestUsedPrice != null && lowestNewPrice != null) ?
                    (lowestUsedPrice < lowestNewPrice ? lowestUsedPrice : lowestNewPrice) : lowestUsedPrice ?? lowestNewPrice;
            }

            if ((save & BookItemElementName.LowestNewPrice) != 0)
            {
                SetDataRowValue(row, BookItemElementName.LowestNewPrice, lowestNewPrice);
            }

            if ((save & BookItemElementName.LowestUsedPrice) != 0)
            {
                SetDataRowValue(row, BookItemElementName.LowestUsedPrice, lowestUsedPrice);
            }

            if ((save & BookItemElementName.LowestPrice) != 0)
            {
                SetDataRowValue(row, BookItemElementName.LowestPrice, lowestPrice);
            }

            // AverageRatingSpecified tells a real rating apart from the default value of a reply
            // with no rating.
            if ((save & BookItemElementName.AverageRating) != 0 && item.CustomerReviews != null && item.CustomerReviews.AverageRatingSpecified)
            {
                SetDataRowValue(row, BookItemElementName.AverageRating, item.CustomerReviews.AverageRating);
            }

            if ((save & BookItemElementName.SalesRank) != 0 && !string.IsNullOrEmpty(item.SalesRank))
            {
                SetDataRowValue(row, BookItemElementName.SalesRank, int.Parse(item.SalesRank));
            }

            {
                // Milliseconds are dropped, so 10:15:30.742 is stored as 10:15:30.000 and the
                // update stamp holds whole seconds.
                DateTime now = DateTime.Now;
                now = now.AddMilliseconds(-now.Millisecond);
                SetDataRowValue(row, BookItemElementName.UpdateDate, now);
            }
        }

        /// <summary>
        /// Fills only the fields present in the listing and writes its price to CartItemPrice. It
        /// does not consult AutoUpdateElementType, so a present ASIN or EAN is written even when
        /// that column is the key.
        /// </summary>
        protected void SellerListingToDataRow(DataRow row, SellerListing sellerListing)
        {
            if (!string.IsNullOrEmpty(sellerListing.ASIN))
            {
                SetDataRowValue(row, BookItemElementName.Asin, sellerListing.ASIN);
            }

            if (!string.IsNullOrEmpty(sellerListing.EAN))
            {
                SetDataRowValue(row, BookItemElementName.EAN, sellerListing.EAN);
            }

            if (!string.IsNullOrEmpty(sellerListing.Title))
            {
                SetDataRowValue(row, BookItemElementName.Title, sellerListing.Title);
            }

            if (sellerListing.Price != null)
            {
                SetDataRowValue(row, BookItemElementName.CartItemPrice, int.Parse(sellerListing.Price.Amount));
            }

            DateTime now = DateTime.Now;
            now = now.AddMilliseconds(-now.Millisecond);
            SetDataRowValue(row, BookItemElementName.UpdateDate, now);
        }
    }
}
