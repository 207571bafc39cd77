// スタンドイン: 商品カタログ Web サービス (SOAP 1.1, document/literal, 名前空間 2007-07-16) の代わり。
// 127.0.0.1 の HttpListener で ItemSearch, ItemLookup, BrowseNodeLookup, Cart*, SellerListingLookup に
// dll の横の catalogue.xml (架空の商品データ) から答え、商品画像の URL には白紙の画像を返す。
// テストは Put で商品を加え、置き換えられる。
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace CatalogueService
{
    /// <summary>
    /// 商品カタログ Web サービスの代わりに 127.0.0.1 で答える SOAP サーバー
    /// </summary>
    public sealed class CatalogueServer : IDisposable
    {
        #region 定数
        private static readonly XNamespace ns = "http://webservices.amazon.com/AWSECommerceService/2007-07-16";
        private static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        /// <summary>
        /// seller の無い出品の販売元
        /// </summary>
        private const string MerchantId = "AN1VRQENFRJN5";
        private const string MerchantName = "カタログ直販";
        private const int ItemsPerPage = 10;
        private const int OffersPerPage = 5;
        private const int ReviewsPerPage = 5;
        /// <summary>
        /// 白紙の画像 (1x1 の PNG)
        /// </summary>
        private static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABAQAAAAA3bvkkAAAACklEQVQI12NoAAAAggCB3UNq9AAAAABJRU5ErkJggg==");
        /// <summary>
        /// 作成者の役割から ItemAttributes の要素名へ
        /// </summary>
        private static readonly Dictionary<string, string> RoleElements = new Dictionary<string, string>
        {
            { "著", "Author" }, { "作", "Author" }, { "アーティスト", "Artist" }, { "演奏", "Artist" }, { "出演", "Actor" }, { "監督", "Director" }
        };
        /// <summary>
        /// 検索項目から ItemAttributes の要素名 (と Creator の役割) へ
        /// </summary>
        private static readonly string[][] SearchFields =
        {
            new[] { "Title", "Title" }, new[] { "Author", "Author" }, new[] { "Publisher", "Publisher" }, new[] { "Artist", "Artist" },
            new[] { "MusicLabel", "Label" }, new[] { "Composer", "Creator", "作曲" }, new[] { "Conductor", "Creator", "指揮" },
            new[] { "Orchestra", "Creator", "演奏" }, new[] { "Actor", "Actor" }, new[] { "Director", "Director" },
            new[] { "Manufacturer", "Manufacturer" }, new[] { "Brand", "Brand" }
        };
        #endregion

        #region フィールド
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _base;
        private readonly List<XElement> _items;
        private readonly Dictionary<string, XElement> _nodes = new Dictionary<string, XElement>();
        private readonly Dictionary<string, XElement> _sellers = new Dictionary<string, XElement>();
        /// <summary>
        /// OfferListingId から出品へ
        /// </summary>
        private readonly Dictionary<string, XElement> _listings = new Dictionary<string, XElement>();
        private readonly Dictionary<string, Cart> _carts = new Dictionary<string, Cart>();
        private readonly HMACSHA1 _signer = new HMACSHA1(Guid.NewGuid().ToByteArray());
        private readonly Dictionary<string, Func<XElement, XElement, XElement>> _operations;
        #endregion

        /// <summary>
        /// 実行中のプログラムの設定 appSettings "CataloguePort"、無ければ 8780
        /// </summary>
        public static int DefaultPort
        {
            get
            {
                int port;
                return int.TryParse(ConfigurationManager.AppSettings["CataloguePort"], out port) ? port : 8780;
            }
        }

        /// <summary>
        /// SOAP のエンドポイント
        /// </summary>
        public string Url
        {
            get { return _base + "onca/soap"; }
        }

        /// <summary>
        /// dll の横の catalogue.xml を読み込む
        /// </summary>
        /// <param name="port">待ち受けるポート</param>
        public CatalogueServer(int port)
        {
            _base = string.Format("http://127.0.0.1:{0}/", port);
            _listener.Prefixes.Add(_base);
            XElement data = XElement.Load(Path.Combine(Path.GetDirectoryName(typeof(CatalogueServer).Assembly.Location), "catalogue.xml"));
            foreach (XElement node in data.Descendants("node"))
            {
                _nodes[(string)node.Attribute("id")] = node;
            }
            foreach (XElement seller in data.Elements("seller"))
            {
                _sellers[(string)seller.Attribute("id")] = seller;
            }
            _items = data.Elements("item").ToList();
            foreach (XElement item in _items)
            {
                AddListings(item);
            }
            _operations = new Dictionary<string, Func<XElement, XElement, XElement>>
            {
                { "ItemSearch", ItemSearch }, { "ItemLookup", ItemLookup }, { "BrowseNodeLookup", BrowseNodeLookup },
                { "CartCreate", (r, x) => CartOperation("CartCreate", r, x) }, { "CartAdd", (r, x) => CartOperation("CartAdd", r, x) },
                { "CartModify", (r, x) => CartOperation("CartModify", r, x) }, { "CartGet", (r, x) => CartOperation("CartGet", r, x) },
                { "CartClear", (r, x) => CartOperation("CartClear", r, x) }, { "SellerListingLookup", SellerListingLookup }
            };
        }

        /// <summary>
        /// catalogue.xml と同じ形の商品を加える。同じ asin の商品があれば置き換える
        /// </summary>
        public void Put(XElement item)
        {
            int index = _items.FindIndex(i => i.Attribute("asin").Value == item.Attribute("asin").Value);
            if (index < 0)
            {
                _items.Add(item);
            }
            else
            {
                _items[index] = item;
            }
            AddListings(item);
        }

        /// <summary>
        /// 出品に OfferListingId (と seller の出品には ExchangeId) を付ける
        /// </summary>
        private void AddListings(XElement item)
        {
            int i = 0;
            foreach (XElement offer in item.Elements("offer"))
            {
                string id = string.Format("{0}.{1}", item.Attribute("asin").Value, i++);
                offer.SetAttributeValue("listing", id);
                if (offer.Attribute("seller") != null)
                {
                    offer.SetAttributeValue("exchange", "X" + id);
                }
                _listings[id] = offer;
            }
        }

        /// <summary>
        /// 待ち受けを始める
        /// </summary>
        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 待ち受けを止める
        /// </summary>
        public void Dispose()
        {
            _listener.Close();
        }

        #region HTTP
        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(Serve, context);
            }
        }

        /// <summary>
        /// POST は SOAP の操作、GET は画像 (*.png) か小さな HTML ページ
        /// </summary>
        private void Serve(object state)
        {
            HttpListenerContext context = (HttpListenerContext)state;
            HttpListenerResponse response = context.Response;
            byte[] body;
            try
            {
                if (context.Request.HttpMethod == "POST")
                {
                    XElement operation = XElement.Load(context.Request.InputStream).Element(soap + "Body").Elements().First();
                    body = Envelope(Answer(operation));
                    response.ContentType = "text/xml; charset=utf-8";
                }
                else if (context.Request.Url.AbsolutePath.EndsWith(".png"))
                {
                    body = BlankPng;
                    response.ContentType = "image/png";
                }
                else
                {
                    string[] path = context.Request.Url.AbsolutePath.Split('/');
                    XElement item = _items.FirstOrDefault(i => i.Attribute("asin").Value == path[path.Length - 1]);
                    string title = item == null ? context.Request.Url.AbsolutePath : item.Element("Title").Value;
                    body = Encoding.UTF8.GetBytes("<html><body>" + WebUtility.HtmlEncode(title) + "</body></html>");
                    response.ContentType = "text/html; charset=utf-8";
                }
            }
            catch (Exception e)
            {
                body = Envelope(new XElement(soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", e.Message)));
                response.StatusCode = 500;
                response.ContentType = "text/xml; charset=utf-8";
            }
            try
            {
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
                response.Close();
            }
            catch (Exception)
            {
            }
        }

        private static byte[] Envelope(XElement content)
        {
            XElement envelope = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap.NamespaceName), new XElement(soap + "Body", content));
            using (MemoryStream stream = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)))
                {
                    envelope.Save(writer, SaveOptions.DisableFormatting);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// 操作の Request ごとに結果の要素 (Items, BrowseNodes, Cart, SellerListings) を一つ返す。
        /// 論理的な誤りは SOAP Fault ではなく結果の Request/Errors に入れる。
        /// </summary>
        private XElement Answer(XElement operation)
        {
            string name = operation.Name.LocalName;
            Func<XElement, XElement, XElement> handler;
            // Only the Request children of the operation element are read, so any Shared element
            // and the access key are ignored here, whereas the real service merges Shared into
            // each Request and rejects calls without a valid access key.
            if (operation.Name.Namespace != ns || !_operations.TryGetValue(name, out handler))
            {
                throw new InvalidOperationException("Unknown operation " + operation.Name);
            }
            string resultName = name.StartsWith("Cart") ? "Cart" : name == "BrowseNodeLookup" ? "BrowseNodes" : name == "SellerListingLookup" ? "SellerListings" : "Items";
            XElement answer = new XElement(ns + (name + "Response"));
            List<XElement> requests = operation.Elements(ns + "Request").ToList();
            if (requests.Count == 0)
            {
                requests.Add(new XElement(ns + "Request"));
            }
            foreach (XElement request in requests)
            {
                XElement result = new XElement(ns + resultName, new XElement(ns + "Request"));
                try
                {
                    handler(request, result);
                }
                catch (RequestException e)
                {
                    result.Element(ns + "Request").Add(new XElement(ns + "Errors", new XElement(ns + "Error", new XElement(ns + "Code", e.Code), new XElement(ns + "Message", e.Message))));
                }
                answer.Add(result);
            }
            return answer;
        }
        #endregion

        #region 操作
        /// <summary>
        /// SearchIndex, BrowseNode, Keywords, 詳細項目, 価格, Sort で絞り並べ、ItemPage の 10 件を返す
        /// </summary>
        private XElement ItemSearch(XElement request, XElement result)
        {
            // A missing SearchIndex falls back to Blended in this stub, while the real ItemSearch
            // treats SearchIndex as a required parameter.
            string index = Value(request, "SearchIndex") ?? "Blended";
            string node = Value(request, "BrowseNode");
            string[] keywords = (Value(request, "Keywords") ?? "").Split(new[] { ' ', '　' }, StringSplitOptions.RemoveEmptyEntries);
            int min = Number(request, "MinimumPrice", 0, 0);
            int max = Number(request, "MaximumPrice", int.MaxValue, 0);
            List<XElement> hits = new List<XElement>();
            foreach (XElement item in _items)
            {
                XElement attributes = Attributes(item);
                string text = string.Join(" ", attributes.Elements().Where(e => e.Name != ns + "ListPrice").Select(e => e.Value).Concat(item.Elements("track").Select(e => e.Value)));
                int price = Price(item);
                if ((index == "Blended" || Root(item).Attribute("index").Value.Split(' ').Contains(index))
                    && (node == null || item.Attribute("node").Value.Split(' ').Any(n => _nodes[n].AncestorsAndSelf("node").Any(a => a.Attribute("id").Value == node)))
                    && keywords.All(k => Contains(text, k))
                    && SearchFields.All(f => Value(request, f[0]) == null || attributes.Elements(ns + f[1]).Any(e => (f.Length == 2 || (string)e.Attribute("Role") == f[2]) && Contains(e.Value, Value(request, f[0]))))
                    && min <= price && price <= max)
                {
                    hits.Add(item);
                }
            }
            switch (Value(request, "Sort") ?? "")
            {
                case "":
                    break;
                case "salesrank":
                case "psrank":
                    hits = hits.OrderBy(i => (int)i.Attribute("rank")).ToList();
                    break;
                case "pricerank":
                case "price":
                    hits = hits.OrderBy(Price).ToList();
                    break;
                case "-pricerank":
                case "inverse-pricerank":
                case "-price":
                    hits = hits.OrderByDescending(Price).ToList();
                    break;
                case "titlerank":
                    hits = hits.OrderBy(i => i.Element("Title").Value, StringComparer.Ordinal).ToList();
                    break;
                case "-titlerank":
                    hits = hits.OrderByDescending(i => i.Element("Title").Value, StringComparer.Ordinal).ToList();
                    break;
                case "daterank":
                case "-release-date":
                case "-orig-rel-date":
                    hits = hits.OrderByDescending(i => i.Attribute("date").Value, StringComparer.Ordinal).ToList();
                    break;
                case "release-date":
                case "orig-rel-date":
                    hits = hits.OrderBy(i => i.Attribute("date").Value, StringComparer.Ordinal).ToList();
                    break;
                default:
                    throw Invalid(request, "Sort");
            }
            int pages = (hits.Count + ItemsPerPage - 1) / ItemsPerPage;
            result.Add(new XElement(ns + "TotalResults", hits.Count), new XElement(ns + "TotalPages", pages));
            if (hits.Count == 0)
            {
                throw new RequestException("AWS.ECommerceService.NoExactMatches", "We did not find any matches for your request.");
            }
            int page = Number(request, "ItemPage", 1, 1);
            if (page > pages)
            {
                throw Invalid(request, "ItemPage");
            }
            foreach (XElement item in hits.Skip((page - 1) * ItemsPerPage).Take(ItemsPerPage))
            {
                result.Add(Item(item, request));
            }
            return result;
        }

        /// <summary>
        /// ItemId の商品を IdType (既定 ASIN、ほかは EAN) で引く
        /// </summary>
        private XElement ItemLookup(XElement request, XElement result)
        {
            // Any IdType other than ASIN is looked up as an EAN here, while the real service also
            // takes other kinds of id and needs a SearchIndex for every IdType but ASIN.
            bool byAsin = (Value(request, "IdType") ?? "ASIN") == "ASIN";
            List<string> ids = request.Elements(ns + "ItemId").Select(e => e.Value.Trim()).Where(s => s.Length > 0).ToList();
            if (ids.Count == 0)
            {
                throw Missing("ItemId");
            }
            foreach (string id in ids)
            {
                XElement item = _items.FirstOrDefault(i => i.Attribute(byAsin ? "asin" : "ean").Value == id);
                if (item == null)
                {
                    throw new RequestException("AWS.InvalidParameterValue", string.Format("{0} is not a valid value for ItemId. Please change this value and retry your request.", id));
                }
                result.Add(Item(item, request));
            }
            return result;
        }

        /// <summary>
        /// カテゴリの名前と子カテゴリ (葉なら Children なし)
        /// </summary>
        private XElement BrowseNodeLookup(XElement request, XElement result)
        {
            List<string> ids = request.Elements(ns + "BrowseNodeId").Select(e => e.Value.Trim()).Where(s => s.Length > 0).ToList();
            if (ids.Count == 0)
            {
                throw Missing("BrowseNodeId");
            }
            foreach (string id in ids)
            {
                XElement node;
                if (!_nodes.TryGetValue(id, out node))
                {
                    throw new RequestException("AWS.InvalidParameterValue", string.Format("{0} is not a valid value for BrowseNodeId. Please change this value and retry your request.", id));
                }
                XElement browseNode = new XElement(ns + "BrowseNode", new XElement(ns + "BrowseNodeId", id), new XElement(ns + "Name", node.Attribute("name").Value));
                if (node.Elements("node").Any())
                {
                    browseNode.Add(new XElement(ns + "Children", node.Elements("node").Select(c =>
                        new XElement(ns + "BrowseNode", new XElement(ns + "BrowseNodeId", c.Attribute("id").Value), new XElement(ns + "Name", c.Attribute("name").Value)))));
                }
                result.Add(browseNode);
            }
            return result;
        }

        /// <summary>
        /// 出品者の出品を Id と IdType (Exchange, Listing, ASIN; 既定 Exchange) と SellerId で引く
        /// </summary>
        private XElement SellerListingLookup(XElement request, XElement result)
        {
            string id = Value(request, "Id");
            if (id == null)
            {
                throw Missing("Id");
            }
            string type = Value(request, "IdType") ?? "Exchange";
            string seller = Value(request, "SellerId");
            List<XElement> listings = _listings.Values.Where(o => o.Attribute("seller") != null
                && (type == "ASIN" ? o.Parent.Attribute("asin").Value : o.Attribute(type == "Listing" ? "listing" : "exchange").Value) == id
                && (seller == null || o.Attribute("seller").Value == seller)).ToList();
            if (listings.Count == 0)
            {
                throw new RequestException("AWS.ECommerceService.NoExactMatches", "We did not find any matches for your request.");
            }
            result.Add(new XElement(ns + "TotalResults", listings.Count), new XElement(ns + "TotalPages", 1));
            foreach (XElement offer in listings)
            {
                XElement item = offer.Parent;
                XElement sellerData = _sellers[offer.Attribute("seller").Value];
                result.Add(new XElement(ns + "SellerListing",
                    new XElement(ns + "ExchangeId", offer.Attribute("exchange").Value),
                    new XElement(ns + "ListingId", offer.Attribute("listing").Value),
                    new XElement(ns + "ASIN", item.Attribute("asin").Value),
                    new XElement(ns + "EAN", item.Attribute("ean").Value),
                    new XElement(ns + "Title", item.Element("Title").Value),
                    Money("Price", (int)offer.Attribute("price")),
                    new XElement(ns + "Quantity", (string)offer.Attribute("qty") ?? "1"),
                    new XElement(ns + "Condition", (string)offer.Attribute("cond") ?? "New"),
                    new XElement(ns + "Seller", new XElement(ns + "SellerId", sellerData.Attribute("id").Value), new XElement(ns + "Nickname", sellerData.Attribute("name").Value))));
            }
            return result;
        }
        #endregion

        #region カート
        private sealed class Cart
        {
            public string Id;
            public string HMAC;
            public int LastItemId;
            public readonly List<CartLine> Lines = new List<CartLine>();
        }

        private sealed class CartLine
        {
            public string Id;
            public XElement Offer;
            public int Quantity;
        }

        /// <summary>
        /// CartCreate/CartAdd は OfferListingId と Quantity (1 以上)、CartModify は CartItemId と Quantity (0 で削除)、
        /// CartClear は空にする。CartCreate 以外は CartId と HMAC が合わなければ誤り。いつもカート全体を返す。
        /// </summary>
        private XElement CartOperation(string operation, XElement request, XElement result)
        {
            List<XElement> items = request.Elements(ns + "Items").Elements(ns + "Item").ToList();
            lock (_carts)
            {
                Cart cart;
                if (operation == "CartCreate")
                {
                    cart = new Cart { Id = (_carts.Count + 1001).ToString() };
                    cart.HMAC = Convert.ToBase64String(_signer.ComputeHash(Encoding.UTF8.GetBytes(cart.Id)));
                }
                else if (!_carts.TryGetValue(Value(request, "CartId") ?? "", out cart) || cart.HMAC != Value(request, "HMAC"))
                {
                    throw new RequestException("AWS.ECommerceService.CartInfoMismatch", "Your request contains an invalid CartId and HMAC combination.");
                }
                if (operation == "CartCreate" || operation == "CartAdd")
                {
                    if (items.Count == 0)
                    {
                        throw Missing("Items");
                    }
                    List<CartLine> lines = new List<CartLine>();
                    foreach (XElement item in items)
                    {
                        string id = Value(item, "OfferListingId");
                        if (id == null)
                        {
                            throw Missing("OfferListingId");
                        }
                        XElement offer;
                        if (!_listings.TryGetValue(id, out offer))
                        {
                            throw Invalid(item, "OfferListingId");
                        }
                        lines.Add(new CartLine { Offer = offer, Quantity = Number(item, "Quantity", 1, 1) });
                    }
                    foreach (CartLine line in lines)
                    {
                        CartLine old = cart.Lines.FirstOrDefault(l => l.Offer == line.Offer);
                        if (old != null)
                        {
                            old.Quantity += line.Quantity;
                        }
                        else
                        {
                            line.Id = "U" + (++cart.LastItemId);
                            cart.Lines.Add(line);
                        }
                    }
                    _carts[cart.Id] = cart;
                }
                else if (operation == "CartModify")
                {
                    if (items.Count == 0)
                    {
                        throw Missing("Items");
                    }
                    Dictionary<CartLine, int> changes = new Dictionary<CartLine, int>();
                    foreach (XElement item in items)
                    {
                        string id = Value(item, "CartItemId");
                        if (id == null)
                        {
                            throw Missing("CartItemId");
                        }
                        CartLine line = cart.Lines.FirstOrDefault(l => l.Id == id);
                        if (line == null)
                        {
                            throw Invalid(item, "CartItemId");
                        }
                        changes[line] = Number(item, "Quantity", 1, 0);
                    }
                    foreach (KeyValuePair<CartLine, int> change in changes)
                    {
                        change.Key.Quantity = change.Value;
                    }
                    cart.Lines.RemoveAll(l => l.Quantity == 0);
                }
                else if (operation == "CartClear")
                {
                    cart.Lines.Clear();
                }
                result.Add(new XElement(ns + "CartId", cart.Id), new XElement(ns + "HMAC", cart.HMAC), new XElement(ns + "URLEncodedHMAC", Uri.EscapeDataString(cart.HMAC)),
                    new XElement(ns + "PurchaseURL", string.Format("{0}purchase?cart-id={1}&hmac={2}", _base, cart.Id, Uri.EscapeDataString(cart.HMAC))));
                if (cart.Lines.Count > 0)
                {
                    XElement cartItems = new XElement(ns + "CartItems", Money("SubTotal", cart.Lines.Sum(l => l.Quantity * (int)l.Offer.Attribute("price"))));
                    foreach (CartLine line in cart.Lines)
                    {
                        XElement item = line.Offer.Parent;
                        XElement seller = line.Offer.Attribute("seller") == null ? null : _sellers[line.Offer.Attribute("seller").Value];
                        int price = (int)line.Offer.Attribute("price");
                        cartItems.Add(new XElement(ns + "CartItem",
                            new XElement(ns + "CartItemId", line.Id),
                            new XElement(ns + "ASIN", item.Attribute("asin").Value),
                            seller == null
                                ? new XElement(ns + "MerchantId", MerchantId)
                                : new XElement(ns + "ExchangeId", line.Offer.Attribute("exchange").Value),
                            seller == null ? null : new XElement(ns + "SellerId", seller.Attribute("id").Value),
                            new XElement(ns + "SellerNickname", seller == null ? MerchantName : seller.Attribute("name").Value),
                            new XElement(ns + "Quantity", line.Quantity),
                            new XElement(ns + "Title", item.Element("Title").Value),
                            new XElement(ns + "ProductGroup", Root(item).Attribute("group").Value),
                            Money("Price", price),
                            Money("ItemTotal", price * line.Quantity)));
                    }
                    result.Add(cartItems);
                }
            }
            return result;
        }
        #endregion

        #region 商品
        /// <summary>
        /// ResponseGroup (Small, Medium, Large, ItemAttributes, Images, SalesRank, OfferSummary, Offers, OfferFull,
        /// Reviews, EditorialReview, Tracks) に応じた Item 要素
        /// </summary>
        private XElement Item(XElement item, XElement request)
        {
            // ResponseGroup names outside the list in the summary are skipped without notice here,
            // whereas the real service answers an unknown ResponseGroup with an error.
            HashSet<string> groups = new HashSet<string>(request.Elements(ns + "ResponseGroup").Select(e => e.Value.Trim()));
            if (groups.Count == 0)
            {
                groups.Add("Small");
            }
            Func<string[], bool> any = names => names.Any(groups.Contains);
            string asin = item.Attribute("asin").Value;
            XElement result = new XElement(ns + "Item", new XElement(ns + "ASIN", asin));
            if (any(new[] { "Small", "Medium", "Large", "ItemAttributes" }))
            {
                result.Add(new XElement(ns + "DetailPageURL", _base + "dp/" + asin));
            }
            if (any(new[] { "Medium", "Large", "SalesRank" }))
            {
                result.Add(new XElement(ns + "SalesRank", item.Attribute("rank").Value));
            }
            if (any(new[] { "Medium", "Large", "Images" }))
            {
                XElement[] images = new[] { "Small", "Medium", "Large" }.Select(size => new XElement(ns + (size + "Image"), new XElement(ns + "URL", string.Format("{0}images/{1}.{2}.png", _base, asin, size)))).ToArray();
                result.Add(images, new XElement(ns + "ImageSets", new XElement(ns + "ImageSet", new XAttribute("Category", "primary"), images)));
            }
            if (any(new[] { "Small", "Medium", "Large", "ItemAttributes" }))
            {
                result.Add(Attributes(item));
            }
            List<XElement> offers = item.Elements("offer").ToList();
            if (any(new[] { "Medium", "Large", "OfferSummary", "Offers", "OfferFull" }))
            {
                XElement summary = new XElement(ns + "OfferSummary");
                foreach (string condition in new[] { "New", "Used", "Collectible", "Refurbished" })
                {
                    List<int> prices = offers.Where(o => ((string)o.Attribute("cond") ?? "New") == condition).Select(o => (int)o.Attribute("price")).ToList();
                    if (prices.Count > 0)
                    {
                        summary.Add(Money("Lowest" + condition + "Price", prices.Min()));
                    }
                    summary.Add(new XElement(ns + ("Total" + condition), prices.Count));
                }
                result.Add(summary);
            }
            if (any(new[] { "Large", "Offers", "OfferFull" }))
            {
                string merchant = Value(request, "MerchantId") ?? MerchantId;
                string condition = Value(request, "Condition") ?? "New";
                List<XElement> chosen = offers.Where(o => (merchant == "All" || ((string)o.Attribute("seller") ?? MerchantId) == merchant)
                    && (condition == "All" || ((string)o.Attribute("cond") ?? "New") == condition)).ToList();
                int page = Number(request, "OfferPage", 1, 1);
                result.Add(new XElement(ns + "Offers", new XElement(ns + "TotalOffers", chosen.Count), new XElement(ns + "TotalOfferPages", (chosen.Count + OffersPerPage - 1) / OffersPerPage),
                    chosen.Skip((page - 1) * OffersPerPage).Take(OffersPerPage).Select(o => Offer(o, (int)item.Attribute("price")))));
            }
            List<XElement> reviews = item.Elements("review").ToList();
            if (any(new[] { "Medium", "Large", "Reviews" }) && reviews.Count > 0)
            {
                int page = Number(request, "ReviewPage", 1, 1);
                List<XElement> shown = reviews.Skip((page - 1) * ReviewsPerPage).Take(ReviewsPerPage).ToList();
                if (shown.Count > 0)
                {
                    result.Add(new XElement(ns + "CustomerReviews",
                        new XElement(ns + "AverageRating", Math.Round(reviews.Average(r => (int)r.Attribute("rating")), 1).ToString(CultureInfo.InvariantCulture)),
                        new XElement(ns + "TotalReviews", reviews.Count),
                        new XElement(ns + "TotalReviewPages", (reviews.Count + ReviewsPerPage - 1) / ReviewsPerPage),
                        shown.Select(r => new XElement(ns + "Review",
                            new XElement(ns + "ASIN", asin),
                            new XElement(ns + "Rating", r.Attribute("rating").Value),
                            new XElement(ns + "HelpfulVotes", r.Attribute("helpful").Value),
                            new XElement(ns + "CustomerId", r.Attribute("by").Value),
                            new XElement(ns + "TotalVotes", r.Attribute("votes").Value),
                            new XElement(ns + "Date", r.Attribute("date").Value),
                            new XElement(ns + "Summary", r.Attribute("summary").Value),
                            new XElement(ns + "Content", r.Value)))));
                }
            }
            if (any(new[] { "Medium", "Large", "EditorialReview" }) && item.Element("editorial") != null)
            {
                result.Add(new XElement(ns + "EditorialReviews", item.Elements("editorial").Select(e =>
                    new XElement(ns + "EditorialReview", new XElement(ns + "Source", e.Attribute("source").Value), new XElement(ns + "Content", e.Value)))));
            }
            if (any(new[] { "Large", "Tracks" }) && item.Element("track") != null)
            {
                int number = 0;
                result.Add(new XElement(ns + "Tracks", new XElement(ns + "Disc", new XAttribute("Number", 1),
                    item.Elements("track").Select(t => new XElement(ns + "Track", new XAttribute("Number", ++number), t.Value)))));
            }
            return result;
        }

        /// <summary>
        /// 商品データの大文字で始まる要素に、EAN, ISBN, 定価, ProductGroup, 発売日と役割ごとの作成者を加えた ItemAttributes
        /// </summary>
        private XElement Attributes(XElement item)
        {
            string group = Root(item).Attribute("group").Value;
            XElement attributes = new XElement(ns + "ItemAttributes");
            foreach (XElement element in item.Elements().Where(e => char.IsUpper(e.Name.LocalName[0])))
            {
                string name;
                if (element.Name == "Creator" && RoleElements.TryGetValue(element.Attribute("Role").Value, out name))
                {
                    attributes.Add(new XElement(ns + name, element.Value));
                }
                attributes.Add(Qualify(element));
            }
            attributes.Add(new XElement(ns + "EAN", item.Attribute("ean").Value),
                group == "Book" ? new XElement(ns + "ISBN", item.Attribute("asin").Value) : null,
                Money("ListPrice", (int)item.Attribute("price")),
                new XElement(ns + "ProductGroup", group),
                new XElement(ns + (group == "Book" ? "PublicationDate" : "ReleaseDate"), item.Attribute("date").Value));
            return attributes;
        }

        private XElement Offer(XElement offer, int listPrice)
        {
            XElement seller = offer.Attribute("seller") == null ? null : _sellers[offer.Attribute("seller").Value];
            int price = (int)offer.Attribute("price");
            string glance = _base + "seller/" + (seller == null ? MerchantId : seller.Attribute("id").Value);
            return new XElement(ns + "Offer",
                seller == null
                    ? new XElement(ns + "Merchant", new XElement(ns + "MerchantId", MerchantId), new XElement(ns + "Name", MerchantName), new XElement(ns + "GlancePage", glance))
                    : new XElement(ns + "Seller", new XElement(ns + "SellerId", seller.Attribute("id").Value), new XElement(ns + "Nickname", seller.Attribute("name").Value),
                        new XElement(ns + "GlancePage", glance), new XElement(ns + "AverageFeedbackRating", seller.Attribute("rating").Value), new XElement(ns + "TotalFeedback", seller.Attribute("feedback").Value)),
                new XElement(ns + "OfferAttributes", new XElement(ns + "Condition", (string)offer.Attribute("cond") ?? "New"),
                    offer.Attribute("note") == null ? null : new XElement(ns + "ConditionNote", offer.Attribute("note").Value)),
                new XElement(ns + "OfferListing",
                    new XElement(ns + "OfferListingId", offer.Attribute("listing").Value),
                    seller == null ? null : new XElement(ns + "ExchangeId", offer.Attribute("exchange").Value),
                    Money("Price", price),
                    price < listPrice ? new XElement(ns + "PercentageSaved", (listPrice - price) * 100 / listPrice) : null,
                    new XElement(ns + "Availability", (string)offer.Attribute("avail") ?? (seller == null ? "通常24時間以内に発送します。" : "通常2～3営業日以内に発送します。")),
                    new XElement(ns + "AvailabilityAttributes", new XElement(ns + "AvailabilityType", (string)offer.Attribute("type") ?? "now"),
                        new XElement(ns + "IsPreorder", (string)offer.Attribute("preorder") ?? "false")),
                    new XElement(ns + "Quantity", (string)offer.Attribute("qty") ?? (seller == null ? "-1" : "1"))),
                offer.Attribute("points") == null ? null : new XElement(ns + "LoyaltyPoints", new XElement(ns + "Points", offer.Attribute("points").Value), Money("TypicalRedemptionValue", (int)offer.Attribute("points"))));
        }

        /// <summary>
        /// 販売元の価格、無ければ定価
        /// </summary>
        private static int Price(XElement item)
        {
            XElement offer = item.Elements("offer").FirstOrDefault(o => o.Attribute("seller") == null);
            return (int)(offer ?? item).Attribute("price");
        }

        private XElement Root(XElement item)
        {
            return _nodes[item.Attribute("node").Value.Split(' ')[0]].AncestorsAndSelf("node").Last();
        }
        #endregion

        #region 補助
        /// <summary>
        /// 要求の (名前空間付きの) 子要素の値。空なら null
        /// </summary>
        private static string Value(XElement request, string name)
        {
            XElement element = request.Element(ns + name);
            return element == null || element.Value.Trim().Length == 0 ? null : element.Value.Trim();
        }

        /// <summary>
        /// 整数の値。無ければ absent、minimum 未満か整数でなければ誤り
        /// </summary>
        private static int Number(XElement request, string name, int absent, int minimum)
        {
            string text = Value(request, name);
            int number;
            if (text == null)
            {
                return absent;
            }
            if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) || number < minimum)
            {
                throw Invalid(request, name);
            }
            return number;
        }

        private static RequestException Invalid(XElement request, string name)
        {
            return new RequestException("AWS.InvalidParameterValue", string.Format("The value you specified for {0} is invalid: {1}", name, Value(request, name)));
        }

        private static RequestException Missing(string name)
        {
            return new RequestException("AWS.MissingParameters", string.Format("Your request is missing required parameters. Required parameters include {0}.", name));
        }

        private static bool Contains(string text, string word)
        {
            return CultureInfo.InvariantCulture.CompareInfo.IndexOf(text, word, CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth | CompareOptions.IgnoreKanaType) >= 0;
        }

        /// <summary>
        /// Amount は整数、FormattedPrice は "￥ 1,234"
        /// </summary>
        private static XElement Money(string name, int amount)
        {
            return new XElement(ns + name, new XElement(ns + "Amount", amount), new XElement(ns + "CurrencyCode", "JPY"),
                new XElement(ns + "FormattedPrice", "￥ " + amount.ToString("#,0", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// 名前空間の無い要素を子孫ごとサービスの名前空間に移す
        /// </summary>
        private static XElement Qualify(XElement element)
        {
            return new XElement(ns + element.Name.LocalName, element.Attributes(), element.Nodes().Select(n => n is XElement ? Qualify((XElement)n) : n));
        }

        /// <summary>
        /// 要求の誤り。結果の Request/Errors になる
        /// </summary>
        private sealed class RequestException : Exception
        {
            public readonly string Code;

            public RequestException(string code, string message) : base(message)
            {
                Code = code;
            }
        }
        #endregion
    }
}
