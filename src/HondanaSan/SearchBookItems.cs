/*
 * Holds the results of a saved product search and re-runs it in pages through SearchManager. The
 * search parameters live in _itemSearchRequest as "Request_"-prefixed strings; these are written
 * to and read from the header alongside LastUpdate and State, and rebuilt into a request object by
 * reflection. Search clears the list and refills it page by page, while UpdateCheck keeps existing
 * rows and inserts unseen ASINs at the top, reporting each one as new. Each completion callback
 * queues the next page itself and carries its running state in the args array, so a search is a
 * chain of callbacks rather than a loop.
 */
using System;
using System.Collections.Generic;
using HondanaSan.Amazon;
using System.Reflection;
using System.Data;
using System.Windows.Forms;

namespace HondanaSan
{
    [BookItemsCreate(extension = "search")]
    [BookItemsIcon(imageKey="Search")]
    public class SearchBookItems : LogBookItems
    {
        /// <summary>
        /// Only Complete allows a new-release check. Searching is set when the first page of a full
        /// search arrives and stays until the last page or an error.
        /// </summary>
        public enum SearchState
        {
            NotSearch = 0,
            Searching,
            Complete,
            Error
        }

        /// <summary>
        /// Keys are "Request_" plus an ItemSearchRequest property name, e.g. "Request_SearchIndex",
        /// and values are the raw strings. The dictionary is filled by SetItemSearchRequest or
        /// OnReadHeader and copied verbatim into the header.
        /// </summary>
        private Dictionary<string, string> _itemSearchRequest = new Dictionary<string, string>();

        public DateTime LastUpdate
        {
            get
            {
                return _lastUpdate;
            }
            set
            {
                if (LastUpdate != value)
                {
                    _lastUpdate = value;
                    WriteHeader();
                }
            }
        }
        /// <summary>
        /// MinValue marks a list never searched, which ScheduleUpdate then treats as overdue.
        /// </summary>
        private DateTime _lastUpdate = DateTime.MinValue;

        public SearchState State
        {
            get
            {
                return _state;
            }
            set
            {
                if (State != value)
                {
                    _state = value;
                    WriteHeader();
                }
            }
        }
        private SearchState _state;

        /// <summary>
        /// Builds a fresh request on every read, so changes made to the returned object are not
        /// kept. For each prefixed key the prefix is cut and the property of that name is set;
        /// "Request_SearchIndex", for example, sets SearchIndex. Only string and enum properties
        /// are filled. Unknown names and values that Enum.Parse rejects are skipped without error.
        /// </summary>
        public override ItemSearchRequest ItemSearchRequest
        {
            get
            {
                ItemSearchRequest request = new ItemSearchRequest();
                foreach (KeyValuePair<string, string> pair in _itemSearchRequest)
                {
                    try
                    {
                        string propertyName = pair.Key;
                        if (!propertyName.StartsWith("Request_"))
                            continue;
                        propertyName = propertyName.Substring("Request_".Length);
                        PropertyInfo info = typeof(ItemSearchRequest).GetProperty(propertyName);
                        if (info != null && info.PropertyType == typeof(string))
                        {
                            info.SetValue(request, pair.Value, null);
                        }
                        else if (info != null && info.PropertyType.IsEnum)
                        {
                            info.SetValue(request, Enum.Parse(info.PropertyType, pair.Value), null);
                        }
                    } catch { }
                }
                return request;
            }
        }

        public bool IsComplete
        {
            get { return State == SearchState.Complete; }
        }

        public bool CanUpdateCheck
        {
            // A new-release check needs a finished search and no update already running.
            get { return IsComplete && !IsUpdate; }
        }

        public SearchBookItems(string name, BaseBookFolder parent)
            : base(name, parent)
        {
            InformationText = "検索アイテムです。\n\r保存しておくと定期新作チェックを行います。";
        }

        public override string SubText
        {
            get
            {
                // Searching while no update runs means the page chain stopped without reaching
                // Complete or Error, and the label marks this.
                switch (State)
                {
                    case SearchState.NotSearch:
                        return "未検索";
                    case SearchState.Searching:
                        if (IsUpdate)
                            return base.SubText;
                        else
                            return base.SubText + " [検索中止]";
                    case SearchState.Error:
                        return base.SubText + " [検索エラー]";
                    default:
                        return base.SubText;
                }
            }
        }

        public override System.Drawing.Color SubTextColor
        {
            get
            {
                // A running update shows orange whatever the state.
                if (IsUpdate)
                    return System.Drawing.Color.Orange;
                switch (State)
                {
                    case SearchState.NotSearch:
                        return System.Drawing.Color.Green;
                    case SearchState.Searching:
                        return System.Drawing.Color.Red;
                    case SearchState.Error:
                        return System.Drawing.Color.Red;
                    default:
                        return System.Drawing.Color.Blue;
                }
            }
        }

        public override BookItemElementName KeyElementType
        {
            get { return BookItemElementName.Asin; }
        }

        public override BookItemElementName StorageElementType
        {
            get { return base.StorageElementType | BookItemElementName.Search; }
        }

        [BookItemsMethodInfo("検索")]
        public override void Update()
        {
            Search();
        }

        [BookItemsMethodInfo("新作チェック")]
        public override bool ScheduleUpdate(TimeSpan span)
        {
            // Runs only when more than span has passed and a check is allowed. TimeSpan.MinValue
            // forces the check regardless of list size. Any other span also requires fewer items
            // than AutoNewReleaseCheckItemCount: with a limit of 500, a 600-item list is never
            // checked on schedule.
            if (DateTime.Now - LastUpdate > span && CanUpdateCheck)
            {
                if (span == TimeSpan.MinValue ||
                    (span != TimeSpan.MinValue && MySettings.Instance.AutoNewReleaseCheckItemCount > this.Count))
                {
                    UpdateCheck();
                    return true;
                }
            }
            return false;
        }

        public override void Compaction()
        {
            CompactionInternal();
        }

        protected override Dictionary<string, string> OnWriteHeader()
        {
            Dictionary<string, string> headers = base.OnWriteHeader();
            // The request entries follow LastUpdate and State, so the header carries everything
            // ItemSearchRequest needs to rebuild the search after a reload.
            headers.Add("LastUpdate", LastUpdate.ToString());
            headers.Add("State", State.ToString());
            foreach(KeyValuePair<string, string> pair in _itemSearchRequest)
            {
                headers.Add(pair.Key, pair.Value);
            }
            return headers;
        }

        protected override void OnReadHeader(string key, string value)
        {
            switch (key)
            {
                // Unparsable LastUpdate or State values are ignored, and the field keeps its
                // value.
                case "LastUpdate":
                    try
                    {
                        LastUpdate = System.DateTime.Parse(value);
                    }
                    catch { }
                    break;
                case "State":
                    try
                    {
                        State = (SearchState)Enum.Parse(typeof(SearchState), value);
                    }
                    catch { }
                    break;
            }
            // Every prefixed key is collected for ItemSearchRequest, and every key is also handed
            // to the base reader.
            if(key.StartsWith("Request_"))
            {
                _itemSearchRequest.Add(key, value);
            }
            base.OnReadHeader(key, value);
        }

        public void SetItemSearchRequest(ItemSearchRequest request)
        {
            // The whole replacement runs with SuspendFileWrite raised, and the counter is lowered
            // in finally. Any exception is swallowed, which keeps whatever entries were added up
            // to that point.
            ++SuspendFileWrite;
            try
            {
                _itemSearchRequest.Clear();
                // The header is written after clearing but before refilling, so the new entries
                // reach the header only at a later header write.
                WriteHeader();
                _itemSearchRequest.Add("Request_SearchIndex", request.SearchIndex);
                _itemSearchRequest.Add("Request_BrowseNode", request.BrowseNode);
                // Besides SearchIndex and BrowseNode, only properties marked with
                // RequestPropertyAttribute are stored. A non-string property value is stored as
                // null through the as cast.
                foreach (PropertyInfo info in typeof(ItemSearchRequest).GetProperties())
                {
                    RequestPropertyAttribute attribute = Attribute.GetCustomAttribute(info, typeof(RequestPropertyAttribute)) as RequestPropertyAttribute;
                    if (attribute != null)
                    {
                        string name = "Request_" + info.Name;
                        string value = info.GetValue(request, null) as string;
                        _itemSearchRequest.Add(name, value);
                    }
                }
            }
            catch
            {
            }
            finally
            {
                --SuspendFileWrite;
            }
        }

        private void Search()
        {
            // Ignored while an update is running. The second args slot is null, which tells
            // ItemSearchComplete that this is the first page and the list must be cleared.
            if (!IsUpdate)
            {
                DataTable table = AttachTable();
                HondanaSan.Amazon.ItemSearchRequest request = this.ItemSearchRequest.Request;
                // Every search starts at page 1 and asks for the same response groups that
                // UpdateCheck uses.
                request.ItemPage = "1";
                request.ResponseGroup = new string[] { "Small", "ItemAttributes", "OfferSummary", "Offers", "Images", "Reviews", "SalesRank" };
                SearchManager.Instance.ItemSearchRequest(request, ItemSearchComplete, new object[] { table, null },
                                                     this, SearchManager.RequestPriority.Search);
            }
        }

        private void UpdateCheck()
        {
            // Args carry the table plus two counters starting at 0: rows inserted as new so far,
            // and items seen so far. This uses BackGroundSearch priority where Search uses Search
            // priority.
            if (CanUpdateCheck)
            {
                DataTable table = AttachTable();
                HondanaSan.Amazon.ItemSearchRequest request = this.ItemSearchRequest.Request;
                request.ItemPage = "1";
                request.ResponseGroup = new string[] { "Small", "ItemAttributes", "OfferSummary", "Offers", "Images", "Reviews", "SalesRank" };
                SearchManager.Instance.ItemSearchRequest(request, ItemSearchComplete_NewReleaseCheck, new object[] { table, 0, 0 },
                                                     this, SearchManager.RequestPriority.BackGroundSearch);
            }
        }

        /// <summary>
        /// Handles one page and queues the next. The ignore list doubles as a first-page marker.
        /// When it is null, the ASINs of rows flagged Ignore are collected, the list is cleared,
        /// and LastUpdate and State are set. Later pages receive the filled list and so never clear
        /// again.
        /// </summary>
        private string ItemSearchComplete(ItemSearchResponse response, ItemSearch itemSearch, object args)
        {
            string message = this.Title;
            int itemPage = int.Parse(itemSearch.Request[0].ItemPage);
            DataTable table = ((object[])args)[0] as DataTable;
            Dictionary<string, string> ignoreList = ((object[])args)[1] as Dictionary<string, string>;
            try
            {
                if (ignoreList == null)
                {
                    ignoreList = new Dictionary<string, string>();
                    foreach (DataRow row in table.Rows)
                    {
                        if ((bool)GetDataRowValue(row, BookItemElementName.Ignore))
                        {
                            string asin = GetDataRowValue(row, BookItemElementName.Asin) as string;
                            if (!string.IsNullOrEmpty(asin))
                                ignoreList.Add(asin, null);
                        }
                    }
                    ClearItemsInternal();
                    LastUpdate = DateTime.Now;
                    State = SearchState.Searching;
                }
                if (response == null || response.Items == null)
                    throw new Exception("結果取得できませんでした｡");
                foreach (Items items in response.Items)
                {
                    // Errors reported for a group abort the chain as an AWSException, and a group
                    // with no items aborts with a plain exception.
                    if (items.Request.Errors != null)
                        throw new AWSException(items.Request.Errors);
                    if (items.Item == null)
                        throw new Exception("結果取得できませんでした｡");
                    AddItems(table, items, ignoreList);
                    int totalPage = int.Parse(items.TotalPages);
                    // While pages remain, the same request object is reused with the page number
                    // advanced (page 3 of 5 queues page 4) and a progress message is returned. The
                    // loop stops at the first group that has further pages, and a warning is
                    // appended past 400 pages.
                    if (itemPage < totalPage)
                    {
                        itemSearch.Request[0].ItemPage = string.Format("{0}", itemPage + 1);
                        SearchManager.Instance.ItemSearchRequest(itemSearch.Request[0], ItemSearchComplete, new object[] { table, ignoreList },
                                                             this, SearchManager.RequestPriority.Search);
                        message =
                            string.Format("｢{0}｣についての検索しています｡{1}件中{2}件目まで取得しました。({3}/{4}Page)",
                                          message,
                                          items.TotalResults,
                                          Count,
                                          itemPage, items.TotalPages);
                        if (totalPage > 400)
                            message += "ページ数が400を越えています｡項目を全て取得できない可能性があります｡";
                        return message;
                    }
                }
                // Reached only after the last page, so Complete means the whole result set was
                // processed.
                State = SearchState.Complete;
                message =
                    string.Format("｢{0}｣についての検索を完了｡{1}個の商品が見つかりました｡",
                                  message,
                                  Count);
            }
            catch (AWSException e)
            {
                // No exact matches is treated as a finished search with an empty result and stamps
                // LastUpdate. Any other AWS error, or any other exception below, sets the state to
                // Error. All of them are rethrown.
                if (e.Error.Code == "AWS.ECommerceService.NoExactMatches")
                {
                    State = SearchState.Complete;
                    LastUpdate = DateTime.Now;
                }
                else
                {
                    State = SearchState.Error;
                }
                throw e;
            }
            catch (Exception e)
            {
                State = SearchState.Error;
                throw e;
            }
            return message;
        }

        private void AddItems(DataTable table, Items items)
        {
            AddItems(table, items, null);
        }
        /// <summary>
        /// Rows.Find looks the ASIN up through the table's primary key. Existing rows are refreshed
        /// in place, and unseen ones are appended. An ASIN found in the ignore list gets Ignore set
        /// again and is removed from the list, so entries not yet matched carry over to later
        /// pages.
        /// </summary>
        private void AddItems(DataTable table, Items items, Dictionary<string, string> ignoreList)
        {
            try
            {
                // All row writes run with SuspendFileWrite raised, and finally lowers it even if a
                // row fails.
                ++SuspendFileWrite;
                foreach (Item item in items.Item)
                {
                    DataRow r = table.Rows.Find(item.ASIN);
                    if (r == null)
                    {
                        r = table.NewRow();
                        r[BookItemElementName.Asin.ToString()] = item.ASIN;
                        table.Rows.Add(r);
                    }
                    AmazonItemToDataRow(r, item);
                    if (ignoreList != null && ignoreList.ContainsKey(item.ASIN))
                    {
                        SetDataRowValue(r, BookItemElementName.Ignore, true);
                        ignoreList.Remove(item.ASIN);
                    }
                }
            }
            finally
            {
                --SuspendFileWrite;
            }
        }

        /// <summary>
        /// Pages through results like ItemSearchComplete, but keeps existing rows and never changes
        /// State.
        /// </summary>
        private string ItemSearchComplete_NewReleaseCheck(ItemSearchResponse response, ItemSearch itemSearch, object args)
        {
            string message = this.Title;
            int itemPage = int.Parse(itemSearch.Request[0].ItemPage);
            DataTable table = ((object[])args)[0] as DataTable;
            int newItemCount = (int)((object[])args)[1];
            int seenItemCount = (int)((object[])args)[2];

            try
            {
                if (response == null || response.Items == null)
                    throw new Exception("結果取得できませんでした｡");
                foreach (Items items in response.Items)
                {
                    if (items.Request.Errors != null)
                        throw new AWSException(items.Request.Errors);
                    if (items.Item == null)
                        throw new Exception("結果取得できませんでした｡");
                    try
                    {
                        ++SuspendFileWrite;
                        foreach (Item item in items.Item)
                        {
                            // Counts every item received across pages, new or not, for the
                            // progress message.
                            seenItemCount++;
                            DataRow r = table.Rows.Find(item.ASIN);
                            if (r == null)
                            {
                                r = table.NewRow();
                                r[BookItemElementName.Asin.ToString()] = item.ASIN;
                                // New rows go to index newItemCount before the counter increases,
                                // so new items stack at the top in arrival order: the first new
                                // one at 0, the second at 1, ahead of all older rows. Each one is
                                // reported to SearchManager as new, with the list title.
                                table.Rows.InsertAt(r, newItemCount++);
                                AmazonItemToDataRow(r, item);
                                SearchManager.Instance.OnNewItem(message, r);
                            }
                            else
                            {
                                AmazonItemToDataRow(r, item);
                            }
                        }
                    }
                    finally
                    {
                        --SuspendFileWrite;
                    }
                    int totalPage = int.Parse(items.TotalPages);
                    if (itemPage < totalPage)
                    {
                        itemSearch.Request[0].ItemPage = string.Format("{0}", itemPage + 1);
                        // Both counters travel to the next page in args, so the totals accumulate
                        // across the chain.
                        SearchManager.Instance.ItemSearchRequest(itemSearch.Request[0], ItemSearchComplete_NewReleaseCheck, new object[] { table, newItemCount, seenItemCount },
                                                             this, SearchManager.RequestPriority.BackGroundSearch);
                        message =
                            string.Format("｢{0}｣についての新作チェックをしています｡{1}件中{2}件目まで取得しました。({3}/{4}Page)",
                                          message,
                                          items.TotalResults,
                                          seenItemCount,
                                          itemPage, items.TotalPages);
                        if (totalPage > 400)
                            message += "ページ数が400を越えています｡項目を全て取得できない可能性があります｡";
                        return message;
                    }
                }
                // LastUpdate is stamped only once the last page is done, which restarts the
                // ScheduleUpdate interval.
                LastUpdate = DateTime.Now;
                if (newItemCount == 0)
                {
                    message = string.Format("｢{0}｣についての新作チェックを完了｡新作は見つかりませんでした｡", message);
                }
                else
                {
                    message = string.Format("｢{0}｣についての新作チェックを完了｡{1}個の新作が見つかりました｡", message, newItemCount);
                }
            }
            catch (AWSException e)
            {
                // No exact matches still stamps LastUpdate, so an empty result is not checked
                // again until the interval passes. Every error is rethrown.
                if (e.Error.Code == "AWS.ECommerceService.NoExactMatches")
                {
                    LastUpdate = DateTime.Now;
                }
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
            return message;
        }
    }
}
