/*
 * Keeps a local shopping-cart list in step with a remote cart service through SearchManager. Row
 * edits, AddItem and ClearCart become CartRequest entries in _requestQueue, and each enqueue calls
 * Sync. In NeedInit, Sync either fetches the stored cart by HMAC and CartId or creates a new cart
 * from the first queued Add. In Service, it sends the merged head request as an add,
 * modify-quantity or clear call. Each completion handler rebuilds the table from the returned
 * cart, updates the header values, removes the head request and calls Sync(true), so the queue
 * drains one request per round trip.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Web.Services.Protocols;
using System.Windows.Forms;

using HondanaSan.Amazon;

namespace HondanaSan
{
    [BookItemsCreate(extension = "cart")]
    [BookItemsIcon(imageKey = "Cart")]
    public class CartBookItems : LogBookItems
    {
        /// <summary>
        /// Non is never queued; GetCartRequest treats it as a wildcard meaning any request type.
        /// </summary>
        public enum RequestType
        {
            Non,
            Add,
            Remove,
            Modify,
            Clear
        }
        /// <summary>
        /// The state selects the branch Sync takes. It goes from NeedInit to Service after a
        /// successful create or get. In Error, each Sync discards every queued request.
        /// </summary>
        public enum SyncState
        {
            NeedInit,
            Service,
            Error
        }

        /// <summary>
        /// Set by Update and read by Sync once the queue is empty in Service. It is cleared there
        /// before the purchase URL is checked, so one Update opens the URL at most once.
        /// </summary>
        private bool _isPurchase;
        private SyncState _syncState;
        private string _cartId;
        private string _hmac;
        private string _purchaseURL;
        private string _price;

        /// <summary>
        /// Each header property writes only when the value differs from the getter's result, and
        /// each such change calls WriteHeader. HMAC, PurchaseURL and Price follow the same pattern.
        /// </summary>
        public string CartId
        {
            get { return _cartId; }
            set
            {
                if (this.CartId != value)
                {
                    _cartId = value;
                    WriteHeader();
                }
            }
        }
        public string HMAC
        {
            get { return _hmac; }
            set
            {
                if (this.HMAC != value)
                {
                    _hmac = value;
                    WriteHeader();
                }
            }
        }
        public string PurchaseURL
        {
            get { return _purchaseURL; }
            set
            {
                if (this.PurchaseURL != value)
                {
                    _purchaseURL = value;
                    WriteHeader();
                }
            }
        }
        /// <summary>
        /// The getter maps a null or empty field to the verbatim string backslash-zero, and the
        /// setter compares against that mapped value. Setting backslash-zero while the field is
        /// null therefore counts as no change and writes nothing. Setting null while the field
        /// holds backslash-zero counts as a change and writes.
        /// </summary>
        public string Price
        {
            get { return string.IsNullOrEmpty(_price) ? @"\0" : _price; }
            set
            {
                if (this.Price != value)
                {
                    _price = value;
                    WriteHeader();
                }
            }
        }
        /// <summary>
        /// True only in Service, meaning a cart id and HMAC have been obtained from a create or
        /// get.
        /// </summary>
        public bool IsSync
        {
            get { return _syncState == SyncState.Service; }
        }
        public int RequestQueueCount
        {
            get { return _requestQueue.Count; }
        }

        public class CartRequestException : Exception
        {
            public CartRequestException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// One queued cart operation. It holds the request type, a BookItem limited to the
        /// identifying elements of the row, and a quantity that Add treats as a change relative to
        /// the current count.
        /// </summary>
        public class CartRequest
        {
            public RequestType RequestType;
            public BookItem Item;
            public int Quantity;

            /// <summary>
            /// Used for Add. The quantity is a signed delta, so a negative value lowers the count.
            /// </summary>
            public CartRequest(RequestType requestType, DataRow row, int quantity)
            {
                this.RequestType = requestType;
                this.Item = new BookItem(row, BookItemElementName.Asin | BookItemElementName.OfferListingId | BookItemElementName.SellerId | BookItemElementName.MerchantId);
                this.Quantity = quantity;
            }
            /// <summary>
            /// Used for Remove. Quantity stays 0, so merging Removes in GetCartRequest leaves it 0.
            /// </summary>
            public CartRequest(RequestType requestType, DataRow row)
            {
                this.RequestType = requestType;
                this.Item = new BookItem(row, BookItemElementName.Asin | BookItemElementName.OfferListingId | BookItemElementName.SellerId | BookItemElementName.MerchantId);
            }
            /// <summary>
            /// Used for Clear. Item stays null.
            /// </summary>
            public CartRequest(RequestType requestType)
            {
                this.RequestType = requestType;
            }

            /// <summary>
            /// Decides whether two queued requests can be merged. They must share a type and,
            /// unless both point to the same Item, have matching Asin, SellerId and MerchantId
            /// entries. OfferListingId is not compared. Two Clear requests both have a null Item,
            /// so they count as equal.
            /// </summary>
            public bool RequestEquals(CartRequest cartRequest)
            {
                if (cartRequest == null) return false;
                if (this.RequestType != cartRequest.RequestType) return false;
                if (this.Item != cartRequest.Item)
                {
                    if (Item[BookItemElementName.Asin] != cartRequest.Item[BookItemElementName.Asin]) return false;
                    if (Item[BookItemElementName.SellerId] != cartRequest.Item[BookItemElementName.SellerId]) return false;
                    if (Item[BookItemElementName.MerchantId] != cartRequest.Item[BookItemElementName.MerchantId]) return false;
                }
                return true;
            }

            public string OfferListingId
            {
                get { return Item[BookItemElementName.OfferListingId] as string; }
            }
        }
        /// <summary>
        /// Index 0 is the request being processed or in flight. Completion handlers remove it only
        /// after a reply arrives.
        /// </summary>
        private List<CartRequest> _requestQueue = new List<CartRequest>();

        public CartBookItems(string name, BaseBookFolder parent) : base(name, parent)
        {
        }

        /// <summary>
        /// In Service the text is the cart price, and NeedInit and Error show fixed status strings.
        /// Any other state falls through to base.
        /// </summary>
        public override string SubText
        {
            get
            {
                switch (_syncState)
                {
                    case SyncState.NeedInit:
                        return "未同期";
                    case SyncState.Service:
                        return this.Price;
                    case SyncState.Error:
                        return "Error";
                }
                return base.SubText;
            }
        }
        /// <summary>
        /// While IsUpdate is true the color is Orange regardless of state. Otherwise NeedInit is
        /// Green, Error is Red, and Service breaks out of the switch to Blue.
        /// </summary>
        public override Color SubTextColor
        {
            get
            {
                if (!IsUpdate)
                {
                    switch (_syncState)
                    {
                        case SyncState.NeedInit:
                            return Color.Green;
                        case SyncState.Service:
                            break;
                        case SyncState.Error:
                            return Color.Red;
                    }
                    return Color.Blue;
                }
                return Color.Orange;
            }
        }

        /// <summary>
        /// Sets the purchase flag before syncing. The purchase URL opens only when a later Sync in
        /// Service finds the queue empty, which can be after several round trips.
        /// </summary>
        [BookItemsMethodInfo("カートをAmazonに送る")]
        public override void Update()
        {
            _isPurchase = true;
            Sync(false);
        }
        /// <summary>
        /// Always reports false after starting a sync.
        /// </summary>
        [BookItemsMethodInfo("カートを同期")]
        public override bool ScheduleUpdate(TimeSpan span)
        {
            Sync(false);
            return false;
        }

        /// <summary>
        /// Adds the Cart element to whatever the base stores.
        /// </summary>
        public override BookItemElementName StorageElementType
        {
            get { return BookItemElementName.Cart | base.StorageElementType; }
        }
        /// <summary>
        /// Rows are keyed by the service's CartItemId. AddCartItems sets that column before adding
        /// each row.
        /// </summary>
        public override BookItemElementName KeyElementType
        {
            get { return BookItemElementName.CartItemId; }
        }
        /// <summary>
        /// Turns user edits into queued requests; the changed row stays as edited until a reply
        /// rebuilds the table. A change to the Delete column queues a Remove. A change to
        /// CartItemCount on a row that already has a count queues an Add of the difference. All
        /// other columns go to base. If Enum.Parse fails on a column name, or a cast fails, the
        /// catch ends the handler without calling base.
        /// </summary>
        protected override void OnTableColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            try
            {
                BookItemElementName columnName = (BookItemElementName)Enum.Parse(typeof(BookItemElementName), e.Column.ColumnName);
                object current = e.Row[e.Column];
                object newValue = e.ProposedValue;

                if (columnName == BookItemElementName.Delete)
                {
                    CartRequest request = new CartRequest(RequestType.Remove, e.Row);
                    AddRequestQueue(request);
                }
                else if (columnName == BookItemElementName.CartItemCount && current != DBNull.Value)
                {
                    // For example, 3 changed to 5 queues Add +2, and 5 changed to 2 queues Add -3.
                    // Sync then sends the existing row count plus the delta as a quantity change.
                    int quantity = (int)newValue - (int)current;
                    CartRequest request = new CartRequest(RequestType.Add, e.Row, quantity);
                    AddRequestQueue(request);
                }
                else
                {
                    base.OnTableColumnChanging(sender, e);
                }
            }
            catch { }
        }
        /// <summary>
        /// Does not insert the row locally. It queues Add of 1, and the row appears only when a
        /// reply rebuilds the table from the cart contents.
        /// </summary>
        public override void AddItem(DataRow row)
        {
            CartRequest request = new CartRequest(RequestType.Add, row, 1);
            AddRequestQueue(request);
        }
        /// <summary>
        /// Overrides the base method without calling it, so the base compaction never runs for this
        /// list.
        /// </summary>
        public override void Compaction()
        {
        }

        /// <summary>
        /// Dictionary.Add throws if the base headers already contain one of these four keys.
        /// </summary>
        protected override Dictionary<string, string> OnWriteHeader()
        {
            Dictionary<string, string> headers = base.OnWriteHeader();
            headers.Add("CartId", this.CartId);
            headers.Add("HMAC", this.HMAC);
            headers.Add("PurchaseURL", this.PurchaseURL);
            headers.Add("Price", this.Price);
            return headers;
        }
        /// <summary>
        /// Every key is passed on to base, including the four cart keys handled here. Each setter
        /// call may trigger WriteHeader while headers are being read.
        /// </summary>
        protected override void OnReadHeader(string key, string value)
        {
            switch (key)
            {
                case "CartId":
                    this.CartId = value;
                    break;
                case "HMAC":
                    this.HMAC = value;
                    break;
                case "PurchaseURL":
                    this.PurchaseURL = value;
                    break;
                case "Price":
                    this.Price = value;
                    break;
            }
            base.OnReadHeader(key, value);
        }
        /// <summary>
        /// Opening the list triggers a sync after the base has loaded the table.
        /// </summary>
        protected override void OnViewTable(DataTable table)
        {
            base.OnViewTable(table);
            Sync(false);
        }

        /// <summary>
        /// Returns the object to NeedInit with no cart id, HMAC, URL, queue or items, so the next
        /// Sync must create a new cart. SuspendFileWrite is raised for the whole reset and lowered
        /// in finally, which keeps it balanced even if a step throws.
        /// </summary>
        private void Init()
        {
            try
            {
                this.SuspendFileWrite++;
                this.CartId = null;
                this.HMAC = null;
                this.PurchaseURL = null;
                this.Price = @"\0";
                _requestQueue.Clear();
                _syncState = SyncState.NeedInit;
                ClearItemsInternal();
            }
            finally
            {
                this.SuspendFileWrite--;
            }
        }

        /// <summary>
        /// If SearchManager already holds a request for this object, Sync(false) returns at once.
        /// The new entry then waits until a completion handler calls Sync(true).
        /// </summary>
        private void AddRequestQueue(CartRequest cartRequest)
        {
            _requestQueue.Add(cartRequest);
            Sync(false);
        }

        private CartRequest GetCartRequest()
        {
            return GetCartRequest(RequestType.Non);
        }
        /// <summary>
        /// Finds the first request of the given type, or of any type when Non is given, and
        /// discards non-matching requests ahead of it. It then folds following equal requests into
        /// it by summing Quantity and puts it back at index 0. For example, [Remove A, Add B 1, Add
        /// B 1, Add C 1] with Add yields Add B 2 and leaves [Add B 2, Add C 1]. If nothing matches,
        /// the queue ends empty and null is returned.
        /// </summary>
        private CartRequest GetCartRequest(RequestType type)
        {
            CartRequest result = null;
            while (_requestQueue.Count > 0)
            {
                result = _requestQueue[0];
                if (type == RequestType.Non || result.RequestType == type)
                {
                    break;
                }
                _requestQueue.RemoveAt(0);
                result = null;
            }
            // The chosen request is taken off so the merge loop compares it with its successors.
            // It is reinserted at the head afterwards.
            if (result == null) return null;

            _requestQueue.RemoveAt(0);
            while (_requestQueue.Count > 0)
            {
                if (!result.RequestEquals(_requestQueue[0]))
                {
                    break;
                }
                result.Quantity += _requestQueue[0].Quantity;
                _requestQueue.RemoveAt(0);
            }
            _requestQueue.Insert(0, result);
            return result;
        }
        /// <summary>
        /// Finds the table row that a request refers to, returning the first match or null. With no
        /// SellerId and no MerchantId, it matches the Asin on rows whose MerchantId equals the
        /// fixed constant below. Otherwise it matches the Asin plus whichever of MerchantId and
        /// SellerId is non-empty.
        /// </summary>
        private DataRow GetCartItemDataRow(BookItem item, DataTable table)
        {
            if(item == null) return null;

            string asin = item[BookItemElementName.Asin] as string;
            string sellerId = item[BookItemElementName.SellerId] as string;
            string merchantId = item[BookItemElementName.MerchantId] as string;
            if (sellerId == null && merchantId == null)
            {
                foreach (DataRow row in table.Rows)
                {
                    if (GetDataRowValue(row, BookItemElementName.MerchantId) as string != "AN1VRQENFRJN5") continue;
                    if (GetDataRowValue(row, BookItemElementName.Asin) as string != asin) continue;
                    return row;
                }
            }
            else
            {
                foreach (DataRow row in table.Rows)
                {
                    if (!string.IsNullOrEmpty(merchantId) && GetDataRowValue(row, BookItemElementName.MerchantId) as string != merchantId) continue;
                    if (!string.IsNullOrEmpty(sellerId) && GetDataRowValue(row, BookItemElementName.SellerId) as string != sellerId) continue;
                    if (GetDataRowValue(row, BookItemElementName.Asin) as string != asin) continue;
                    return row;
                }
            }
            return null;
        }


        /// <summary>
        /// Callers from edits and the UI pass false, so nothing is sent while SearchManager still
        /// holds a request for this object. Completion handlers pass true to skip that check. The
        /// attached table goes to each request as the handler argument.
        /// </summary>
        private void Sync(bool inThread)
        {
            DataTable table = AttachTable();
            if (!inThread)
            {
                if (SearchManager.Instance.ContainsRequest(this)) return;
            }

            switch (_syncState)
            {
                case SyncState.Error:
                    _requestQueue.Clear();
                    break;
                case SyncState.NeedInit:
                    // A stored HMAC means a cart already exists remotely. It is fetched instead of
                    // created, and queued requests wait for CartGetComplete to enter Service.
                    if (!string.IsNullOrEmpty(this.HMAC))
                    {
                        SearchManager.Instance.CartGetRequest(this.HMAC, this.CartId, new HondanaSan.SearchManager.CartGetCompleteHandler(CartGetComplete), table, this);
                    }
                    else
                    {
                        // A cart can only be created with an item, so requests ahead of the first
                        // Add are discarded and the merged Add quantity becomes the initial
                        // quantity.
                        CartRequest request = GetCartRequest(RequestType.Add);
                        if (request == null) return;
                        // An item without an OfferListingId cannot be sent. It is dropped and the
                        // next request is tried, so a later Add can still create the cart.
                        if (request.OfferListingId == null)
                        {
                            _requestQueue.RemoveAt(0);
                            Sync(inThread);
                            return;
                        }
                        SearchManager.Instance.CartCreateRequest(request.OfferListingId, request.Quantity, new HondanaSan.SearchManager.CartCreateCompleteHandler(CartCreateComplete), table, this);
                    }
                    break;
                case SyncState.Service:
                    // The merged head request stays in the queue until its completion handler
                    // removes it.
                    CartRequest cartRequest = GetCartRequest();
                    if (cartRequest == null)
                    {
                        if (_isPurchase)
                        {
                            _isPurchase = false;
                            // Only an absolute http or https URL is passed to Process.Start. After
                            // that, Init clears the local cart back to NeedInit. If the URL is
                            // empty or has another scheme, the flag is already cleared and nothing
                            // opens.
                            if (!string.IsNullOrEmpty(this.PurchaseURL))
                            {
                                Uri purchaseUri;
                                if (Uri.TryCreate(this.PurchaseURL, UriKind.Absolute, out purchaseUri)
                                    && (purchaseUri.Scheme == Uri.UriSchemeHttp || purchaseUri.Scheme == Uri.UriSchemeHttps))
                                {
                                    System.Diagnostics.Process.Start(this.PurchaseURL);
                                    this.Init();
                                }
                            }
                        }
                        return;
                    }
                    switch (cartRequest.RequestType)
                    {
                        case RequestType.Add:
                            // An item already in the cart is updated by quantity rather than added
                            // again. For example, a row count of 2 and a merged Add of +3 sends 5.
                            // A count that is not an int is taken as 0.
                            DataRow cartRow = GetCartItemDataRow(cartRequest.Item, table);
                            if (cartRow == null)
                            {
                                SearchManager.Instance.CartAddRequest(this.HMAC, this.CartId, cartRequest.OfferListingId, cartRequest.Quantity, new HondanaSan.SearchManager.CartAddCompleteHandler(CartAddComplete), table, this);
                            }
                            else
                            {
                                object oldCartItemCount = GetDataRowValue(cartRow, BookItemElementName.CartItemCount);
                                int cartItemCount = 0;
                                if (oldCartItemCount is int)
                                {
                                    cartItemCount = (int)oldCartItemCount;
                                }
                                SearchManager.Instance.CartModifyQuantityRequest(this.HMAC, this.CartId,
                                    GetDataRowValue(cartRow, BookItemElementName.CartItemId) as string,
                                    cartItemCount + cartRequest.Quantity,
                                    new HondanaSan.SearchManager.CartModifyCompleteHandler(CartModifyComplete), table, this);
                            }
                            break;
                        case RequestType.Remove:
                            DataRow removeRow = GetCartItemDataRow(cartRequest.Item, table);
                            // No matching cart row exists, so the Remove is discarded locally.
                            // Nothing is sent, so no handler runs; Sync goes on with the next
                            // request here.
                            if (removeRow == null)
                            {
                                if (_requestQueue.Count > 0)
                                {
                                    _requestQueue.RemoveAt(0);
                                }
                                Sync(inThread);
                            }
                            else
                            {
                                // A Remove is sent as a quantity change to 0 for that cart item
                                // id.
                                SearchManager.Instance.CartModifyQuantityRequest(this.HMAC, this.CartId,
                                    GetDataRowValue(removeRow, BookItemElementName.CartItemId) as string,
                                    0,
                                    new HondanaSan.SearchManager.CartModifyCompleteHandler(CartModifyComplete), table, this);
                            }
                            break;
                        case RequestType.Modify:
                            DataRow modifyRow = GetCartItemDataRow(cartRequest.Item, table);
                            // When the row is missing, the head is dropped without calling Sync
                            // again. The remaining requests wait for the next Sync.
                            if (modifyRow == null)
                            {
                                if (_requestQueue.Count > 0)
                                {
                                    _requestQueue.RemoveAt(0);
                                }
                            }
                            else
                            {
                                object oldModifyItemCount = GetDataRowValue(modifyRow, BookItemElementName.CartItemCount);
                                int modifyItemCount = 0;
                                if (oldModifyItemCount is int)
                                {
                                    modifyItemCount = (int)oldModifyItemCount;
                                }
                                // The new count is clamped at zero. For example, a count of 2 with
                                // Quantity -5 sends 0.
                                modifyItemCount = (modifyItemCount + cartRequest.Quantity) >= 0 ? (modifyItemCount + cartRequest.Quantity) : 0;
                                SearchManager.Instance.CartModifyQuantityRequest(this.HMAC, this.CartId,
                                    (string)GetDataRowValue(modifyRow, BookItemElementName.CartItemId),
                                    modifyItemCount,
                                    new HondanaSan.SearchManager.CartModifyCompleteHandler(CartModifyComplete), table, this);
                            }
                            break;
                        case RequestType.Clear:
                            SearchManager.Instance.CartClearRequest(this.HMAC, this.CartId, new HondanaSan.SearchManager.CartClearCompleteHandler(CartClearComplete), table, this);
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// Checks the reply, and errors reported in the reply raise CartRequestException. On
        /// success it stores the new cart id and HMAC, rebuilds the table and enters Service. It
        /// then removes the Add that created the cart and continues with the queue. A
        /// CartRequestException also removes that request and continues before rethrowing. Other
        /// exceptions leave it at the head. The returned string is the status message.
        /// </summary>
        private string CartCreateComplete(CartCreateResponse response, CartCreate cartCreate, object args)
        {
            DataTable table = (DataTable)args;
            try
            {
                if (response == null) throw new Exception("結果取得できませんでした｡");
                if (response.Cart == null) throw new Exception("結果取得できませんでした｡");
                if (response.Cart.Length == 0) throw new Exception("結果取得できませんでした｡");

                Cart cart = response.Cart[0];
                if (cart.Request.Errors != null)
                    throw new CartRequestException(cart.Request.Errors[0].Message + ":" + cart.Request.Errors[0].Code);
                if (string.IsNullOrEmpty(cart.CartId) || string.IsNullOrEmpty(cart.HMAC))
                    throw new Exception("結果取得できませんでした｡");

                this.CartId = cart.CartId;
                this.HMAC = cart.HMAC;
                this.Price = cart.CartItems != null && cart.CartItems.SubTotal != null ? cart.CartItems.SubTotal.FormattedPrice : null;
                this.PurchaseURL = cart.PurchaseURL;
                this.AddCartItems(table, cart.CartItems, true);
                _syncState = SyncState.Service;

                if (_requestQueue.Count > 0) _requestQueue.RemoveAt(0);
                Sync(true);
                return "カートを作成しました｡";
            }
            catch (CartRequestException cre)
            {
                if (_requestQueue.Count > 0)
                {
                    _requestQueue.RemoveAt(0);
                    Sync(true);
                }
                throw cre;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// No request was taken from the queue for a get, so none is removed here. Any failure
        /// calls Init, which clears the stored cart id and HMAC, so the next Sync creates a new
        /// cart instead of fetching again.
        /// </summary>
        private string CartGetComplete(CartGetResponse response, CartGet cartGet, object args)
        {
            DataTable table = (DataTable)args;
            try
            {
                if (response == null) throw new Exception("結果取得できませんでした｡");
                if (response.Cart == null) throw new Exception("結果取得できませんでした｡");
                if (response.Cart.Length == 0) throw new Exception("結果取得できませんでした｡");

                Cart cart = response.Cart[0];
                if (cart.Request.Errors != null)
                    throw new CartRequestException(cart.Request.Errors[0].Message + ":" + cart.Request.Errors[0].Code);

                this.PurchaseURL = cart.PurchaseURL;
                this.Price = cart.CartItems != null && cart.CartItems.SubTotal != null ? cart.CartItems.SubTotal.FormattedPrice : null;
                this.AddCartItems(table, cart.CartItems, true);
                _syncState = SyncState.Service;

                Sync(true);
                return "カートをAmazonに同期しました｡";
            }
            catch (Exception ex)
            {
                Init();
                throw ex;
            }
        }
        /// <summary>
        /// Shares the flow of the modify handler. The returned cart replaces every row, the head
        /// request is removed, and Sync continues. A reported error removes the failed request and
        /// continues before rethrowing. Other failures leave it queued for the next Sync.
        /// </summary>
        private string CartAddComplete(CartAddResponse response, CartAdd cartAdd, object args)
        {
            DataTable table = (DataTable)args;
            try
            {
                if (response == null) throw new Exception("結果取得できませんでした｡");
                if (response.Cart == null) throw new Exception("結果取得できませんでした｡");
                if (response.Cart.Length == 0) throw new Exception("結果取得できませんでした｡");

                Cart cart = response.Cart[0];
                if (cart.Request.Errors != null)
                    throw new CartRequestException(cart.Request.Errors[0].Message + ":" + cart.Request.Errors[0].Code);
                if (string.IsNullOrEmpty(cart.CartId) || string.IsNullOrEmpty(cart.HMAC))
                    throw new Exception("結果取得できませんでした｡");

                this.PurchaseURL = cart.PurchaseURL;
                this.Price = cart.CartItems != null && cart.CartItems.SubTotal != null ? cart.CartItems.SubTotal.FormattedPrice : null;
                this.AddCartItems(table, cart.CartItems, true);

                if (_requestQueue.Count > 0) _requestQueue.RemoveAt(0);
                Sync(true);
                return "カート処理をしました｡";
            }
            catch (CartRequestException cre)
            {
                if (_requestQueue.Count > 0)
                {
                    _requestQueue.RemoveAt(0);
                    Sync(true);
                }
                throw cre;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Handles replies to Add on existing rows, Remove and Modify alike. All of them are sent
        /// as quantity changes.
        /// </summary>
        private string CartModifyComplete(CartModifyResponse response, CartModify cartModify, object args)
        {
            DataTable table = (DataTable)args;
            try
            {
                if (response == null) throw new Exception("結果取得できませんでした｡");
                if (response.Cart == null) throw new Exception("結果取得できませんでした｡");
                if (response.Cart.Length == 0) throw new Exception("結果取得できませんでした｡");

                Cart cart = response.Cart[0];
                if (cart.Request.Errors != null)
                    throw new CartRequestException(cart.Request.Errors[0].Message + ":" + cart.Request.Errors[0].Code);
                if (string.IsNullOrEmpty(cart.CartId) || string.IsNullOrEmpty(cart.HMAC))
                    throw new Exception("結果取得できませんでした｡");

                this.PurchaseURL = cart.PurchaseURL;
                this.Price = cart.CartItems != null && cart.CartItems.SubTotal != null ? cart.CartItems.SubTotal.FormattedPrice : null;
                this.AddCartItems(table, cart.CartItems, true);

                if (_requestQueue.Count > 0) _requestQueue.RemoveAt(0);
                Sync(true);
                return "カート処理をしました｡";
            }
            catch (CartRequestException cre)
            {
                if (_requestQueue.Count > 0)
                {
                    _requestQueue.RemoveAt(0);
                    Sync(true);
                }
                throw cre;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Unlike add and modify, any failure here calls Init and drops the whole local cart state.
        /// </summary>
        private string CartClearComplete(CartClearResponse response, CartClear cartClear, object args)
        {
            DataTable table = (DataTable)args;
            try
            {
                if (response == null) throw new Exception("結果取得できませんでした｡");
                if (response.Cart == null) throw new Exception("結果取得できませんでした｡");
                if (response.Cart.Length == 0) throw new Exception("結果取得できませんでした｡");

                Cart cart = response.Cart[0];
                if (cart.Request.Errors != null)
                    throw new CartRequestException(cart.Request.Errors[0].Message + ":" + cart.Request.Errors[0].Code);

                this.PurchaseURL = cart.PurchaseURL;
                this.Price = cart.CartItems != null && cart.CartItems.SubTotal != null ? cart.CartItems.SubTotal.FormattedPrice : null;
                this.AddCartItems(table, cart.CartItems, true);

                if (_requestQueue.Count > 0) _requestQueue.RemoveAt(0);
                Sync(true);
                return "カートの中身を削除しました｡";
            }
            catch (Exception ex)
            {
                Init();
                throw ex;
            }
        }
        /// <summary>
        /// With listReset, the current rows are cleared first. A reply with no CartItems therefore
        /// leaves the table empty, as after a clear.
        /// </summary>
        private void AddCartItems(DataTable table, CartItems items, bool listReset)
        {
            if (listReset)
            {
                this.ClearItemsInternal();
            }
            if (items != null)
            {
                try
                {
                    this.SuspendFileWrite++;
                    foreach (CartItem item in items.CartItem)
                    {
                        // CartItemId is set before Rows.Add because it is the key column. The
                        // remaining values are filled in after the row is added.
                        DataRow row = table.NewRow();
                        row[BookItemElementName.CartItemId.ToString()] = item.CartItemId;
                        table.Rows.Add(row);
                        AmazonCartItemToDataRow(row, item);
                    }
                }
                finally
                {
                    this.SuspendFileWrite--;
                }
            }
        }
        /// <summary>
        /// Quantity and Price.Amount go through int.Parse, so a non-numeric value throws
        /// FormatException and the row stays partly filled. MerchantId is stored when ExchangeId is
        /// empty and SellerId otherwise, which matches the two lookup paths in GetCartItemDataRow.
        /// </summary>
        private void AmazonCartItemToDataRow(DataRow row, CartItem item)
        {
            try
            {
                this.SuspendFileWrite++;
                SetDataRowValue(row, BookItemElementName.Asin, item.ASIN);
                if (!string.IsNullOrEmpty(item.Title)) SetDataRowValue(row, BookItemElementName.Title, item.Title);
                if (!string.IsNullOrEmpty(item.ProductGroup)) SetDataRowValue(row, BookItemElementName.ProductGroup, item.ProductGroup);
                SetDataRowValue(row, BookItemElementName.CartItemCount, int.Parse(item.Quantity));
                SetDataRowValue(row, BookItemElementName.CartItemShopName, item.SellerNickname);
                if (item.Price != null)
                {
                    SetDataRowValue(row, BookItemElementName.CartItemPrice, int.Parse(item.Price.Amount));
                }
                if (string.IsNullOrEmpty(item.ExchangeId))
                {
                    SetDataRowValue(row, BookItemElementName.MerchantId, item.MerchantId);
                }
                else
                {
                    SetDataRowValue(row, BookItemElementName.SellerId, item.SellerId);
                }
                // Milliseconds are removed, so a time at 5.678 seconds is stored as 5.000.
                DateTime now = DateTime.Now;
                now = now.AddMilliseconds(-now.Millisecond);
                SetDataRowValue(row, BookItemElementName.UpdateDate, now);
            }
            finally
            {
                this.SuspendFileWrite--;
            }
        }

        /// <summary>
        /// Consecutive Clear requests merge into one in GetCartRequest, so only a single clear call
        /// is sent for them.
        /// </summary>
        public void ClearCart()
        {
            CartRequest request = new CartRequest(RequestType.Clear);
            AddRequestQueue(request);
        }
    }
}
