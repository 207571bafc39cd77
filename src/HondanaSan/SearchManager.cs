/*
 * Turns each Amazon web service call into a RequestQueue entry, so the calls run one at a time on
 * a worker thread in priority order. Each public request method fills the service's parameter
 * object with SubscriptionId, which also serves as the access key, and with AssociateTag. It then
 * hands a lambda that calls the service, plus the caller's handler, to the private EnqueueRequest.
 * RequestDelegate spaces the calls at least SearchDistance milliseconds apart, calls the service,
 * and runs the handler with the response through InvokeDelegate. A single lazily created instance
 * also raises book, new-item, release and file-write events directly on the caller's thread.
 */
using System;

using System.Data;
using System.Reflection;

using System.Windows.Forms;
using HondanaSan.Amazon;

namespace HondanaSan
{
	public class SearchManager : RequestQueue
	{
		/// <summary>
		/// アマゾン連携用のキーとタグ。アフィリエイトを使って運営維持なら変更する。
		/// </summary>
		public const string SubscriptionId = "YOUR_AWS_ACCESS_KEY_ID";

		/// <summary>
		/// SearchManagerのAssociateTag
		/// </summary>
		public const string AssociateTag = "YOUR_ASSOCIATE_TAG";

        /// <summary>
        /// SearchManagerの検索間隔(ミリ秒)
		/// lastAccessTime - Sleep - lastAccessTime - Sleep - lastAccessTime
        /// </summary>
		public const int SearchDistance = 1000;

		/// <summary>
		/// 自身のインスタンス
		/// </summary>
		private static SearchManager _instance;

		/// <summary>
		/// アマゾンサーバーとのインターフェース
		/// </summary>
		private AWSECommerceService _service;

		/// <summary>
		/// アマゾンに最後にアクセスした時間
		/// </summary>
		private int _lastAccessTime;

		/// <summary>
		/// インターフェースを取得する。
		/// </summary>
		private AWSECommerceService Service
		{
			// Created on first use; in this class only the request lambdas read it, and they run
			// on the queue's worker thread.
			get
			{
				if (_service == null)
				{
					_service = new AWSECommerceService();
				}
				return _service;
			}
		}

		/// <summary>
		/// 自身のインスタンスを返す
		/// </summary>
		public static SearchManager Instance
		{
			// Created on first read and kept afterwards; the private constructor makes this the
			// only way to get an instance.
			get
			{
				if (_instance == null)
				{
					_instance = new SearchManager();
				}
				return _instance;
			}
		}

		/// <summary>
		/// 書籍管理(本棚)の項目が変更されたときに発生する
		/// </summary>
		public event CheckBookItemsChangedEvent CheckBookItemsChanged;

		/// <summary>
		/// 新刊番組表の項目が変更されたときに発生
		/// </summary>
		public event NewItemEvent NewItem;

		/// <summary>
		/// ファイルが書き込めなかったときに発生
		/// </summary>
		public event FileWriteExceptionEvent FileWriteException;

		/// <summary>
		/// 書籍管理(本棚)の項目に発売日が設定されたときに発生
		/// </summary>
		public event ReleaseItemEvent ReleaseItem;

		private SearchManager()
		{
		}

		/// <summary>
		/// RequestDelegateに渡すための構造体
		/// </summary>
		private class RequestMethodArgs : EventArgs
		{
			/// <summary>
			/// The service call itself; RequestDelegate passes AwsMethodArgs to it unchanged.
			/// </summary>
			public AwsMethod AwsMethod;
			public object AwsMethodArgs;
            /// <summary>
            /// Invoked with the response, AwsMethodArgs and CallBackArgs in that order, which
            /// matches the parameter order of every CompleteHandler delegate below.
            /// </summary>
            public Delegate CallBack;
			public object CallBackArgs;
			/// <summary>
			/// Same key as the queue entry; RequestDelegate uses it to tell whether more requests
			/// with this key are still waiting.
			/// </summary>
			public object Key;
		}

		/// <summary>
		/// AmazonAWSのメソッド
		/// </summary>
		private delegate object AwsMethod(object awsArgs);

		/// <summary>
		/// Amazon連携のメソッド
		/// </summary>
		private delegate object RequestMethod(RequestMethodArgs e);

		/// <summary>
		/// 優先順位　数が大きいほど高い
		/// </summary>
		public enum RequestPriority
		{
			/// <summary>
			/// 裏検索
			/// </summary>
			BackGroundSearch,
			/// <summary>
			/// 通常の検索
			/// </summary>
			Search,
            /// <summary>
            /// カートに入れたときの詳細な情報の取得
            /// </summary>
            BrowseNodeLookUp,
			/// <summary>
			/// カートに入れる
			/// </summary>
			Cart,
            /// <summary>
            /// 画像とか、これかれ調べるための検索
            /// </summary>
            ItemLookUp,
			/// <summary>
			/// リストを見ているときだけ
            /// </summary>
            View_ItemLookUp
		}

        /// <summary>
        /// Amazon連携の要求をキューに追加する
        /// </summary>
        /// <param name="awsMethod">AmazonAWSのメソッド</param>
        /// <param name="awsMethodArgs">AmazonAWSのメソッドに渡す引数</param>
        /// <param name="callBack">完了時に呼ばれる</param>
        /// <param name="callBackArgs">そのまま渡される</param>
        /// <param name="key">キー</param>
        /// <param name="canCancel">キャンセルできるか</param>
        /// <param name="priority">優先順位</param>
        /// <returns>成功すれば真</returns>
        private bool EnqueueRequest(
            AwsMethod awsMethod,
            object awsMethodArgs,
            Delegate callBack,
            object callBackArgs,
            object key,
            bool canCancel,
            int priority)
        {
            // Packs the call into one RequestMethodArgs and queues RequestDelegate with it as the
            // only argument, with no data attached. The queue refuses it and returns false when a
            // waiting entry has the same key.
            RequestMethodArgs requestArgs = new RequestMethodArgs();
            requestArgs.AwsMethod = awsMethod;
            requestArgs.AwsMethodArgs = awsMethodArgs;
            requestArgs.CallBack = callBack;
            requestArgs.CallBackArgs = callBackArgs;
            requestArgs.Key = key;

            // The queue runs RequestDelegate through DynamicInvoke on its worker thread, and the
            // string it returns becomes the EndRequest message.
            return EnqueueRequest(
                new RequestMethod(RequestDelegate),
                new object[] { requestArgs },
                key, canCancel, priority);
        }

        /// <summary>
        /// 検索間隔を空けてAmazonにアクセスし、結果をコールバックに渡す
        /// </summary>
        /// <param name="e">要求の内容</param>
        /// <returns>終了メッセージ</returns>
        private object RequestDelegate(RequestMethodArgs e)
        {
            object endMessage = null;

            // Throttle: waits until SearchDistance ms after the last successful call. Example:
            // last call at tick 5000 and now 5400 give nextAccessTime 6000, so the thread sleeps
            // 600 ms; at 6200 waitTime is -200 and there is no wait. _lastAccessTime starts at 0,
            // so the first call waits only while the tick count is below 1000.
            int nextAccessTime = _lastAccessTime + SearchDistance;
            int waitTime = nextAccessTime - Environment.TickCount;
            if (waitTime > 0)
            {
                System.Threading.Thread.Sleep(waitTime);
            }

            try
            {
                object response = e.AwsMethod(e.AwsMethodArgs);
                // Recorded only after the call returns; a call that throws keeps the old time, so
                // the next request is not held back by it.
                _lastAccessTime = Environment.TickCount;

                // The handler runs through InvokeDelegate, so with a SynchronizationContext it
                // runs on that context's thread while this worker waits. isClone is false because
                // this delegate is created here and is not a shared event list.
                InvokeDelegate(new MethodInvoker(delegate()
                {
                    // isLast is taken before the handler runs and is true when no other waiting
                    // request has this key. If the handler queues follow-up requests with the same
                    // key and a cancel was flagged on this running entry, CancelRequest(e.Key)
                    // drops those follow-ups too.
                    bool isLast = !ContainsRequestQueue(e.Key);
                    // A handler result that is not a string becomes null through as.
                    endMessage = e.CallBack.DynamicInvoke(
                        new object[] { response, e.AwsMethodArgs, e.CallBackArgs }) as string;
                    if (isLast && IsCurrentRequestNextCancel())
                    {
                        CancelRequest(e.Key);
                    }
                }), new object[0], false);
            }
            catch (Exception exce)
            {
                // The message shown is the callback's own exception's.
                exce = GetInvokedException(exce);
                // Covers failures of both the service call and the handler; the message becomes
                // the EndRequest message, so the queue's RequestException event is not raised for
                // these.
                endMessage = exce.Message;
            }

            return endMessage;
        }

        /// <summary>
        /// Amazon Webサービスのアイテム検索完了時処理を表すメソッド用のデリゲート
        /// </summary>
        /// <param name="itemSearch">> アイテム検索</param>
        /// <param name="response">レスポンスオブジェクト</param>  
        /// <param name="args">引数</param>    
        public delegate object ItemSearchCompleteHandler(
            ItemSearchResponse response,
            ItemSearch itemSearch,
            object args
            );

        /// <summary>
        /// アイテム検索を要求します
        /// </summary>
        /// <param name="itemSearchRequest">アイテム検索リクエストオブジェクト</param>
        /// <param name="handler">レスポンスを受け取るメソッドを指定します。要求完了時に handler が呼び出されます。</param>
        /// <param name="key">キー</param>   
        /// <param name="priority">優先順位</param>
        /// <returns>成功すれば真</returns>
        public bool ItemSearchRequest(
            Amazon.ItemSearchRequest itemSearchRequest,
            ItemSearchCompleteHandler handler,
            object args,
            object key,
            RequestPriority priority)
        {
            // Sends only the given request; SubscriptionId fills both SubscriptionId and
            // AWSAccessKeyId. The entry is cancelable and takes the caller's priority.
            ItemSearch param = new ItemSearch();

            param.Request = new Amazon.ItemSearchRequest[] { itemSearchRequest };

            param.SubscriptionId = SubscriptionId;
            param.AWSAccessKeyId = SubscriptionId;
            param.AssociateTag = AssociateTag;

            // The loop changes the caller's own request object, so the caller sees the cleared
            // node as well.
            foreach (Amazon.ItemSearchRequest request in param.Request)
            {
                // novelチェックでおかしくなるKindleの回避
                if (request.BrowseNode == "465392")
                {
                    request.BrowseNode = string.Empty;
                }
            }

            // awsArgs is the same param object passed below, and the lambda casts it back.
            return EnqueueRequest(
                delegate(Object awsArgs)
                {
                    return Service.ItemSearch((ItemSearch)awsArgs);
                },
                param, handler, args,
                key, true, (int)priority
            );
        }

        /// <summary>
        /// Amazon Webサービスのアイテム検索完了時処理を表すメソッド用のデリゲート
        /// </summary>
        /// <param name="browseNodeLookup">ブラウズノードルックアップ</param>
        /// <param name="response">レスポンスオブジェクト</param>  
        /// <param name="args">引数</param>    
        public delegate object BrowseNodeLookupCompleteHandler(
            BrowseNodeLookupResponse response,
            BrowseNodeLookup browseNodeLookup,
            object args
            );

        /// <summary>
        /// ブラウズノードルックアップ検索を要求します
        /// </summary>
        /// <param name="browseNodeId">ブラウズノードID</param>
        /// <param name="responseGroup">レスポンスグループ</param>   
        /// <param name="handler">レスポンスを受け取るメソッドを指定します。要求完了時に handler が呼び出されます。</param>
        /// <param name="key">キー</param>   
        /// <returns>成功すれば真</returns>
        public bool BrowseNodeLookupRequest(
            string browseNodeId,
            string[] responseGroup,
            BrowseNodeLookupCompleteHandler handler,
            object args,
            object key)
        {
            // One request for a single node id. It is not cancelable and runs at BrowseNodeLookUp
            // priority, so CancelRequest leaves it queued.
            BrowseNodeLookup param = new BrowseNodeLookup();
            param.Request = new BrowseNodeLookupRequest[]{new BrowseNodeLookupRequest()};
            // ブラウズノードID指定
            param.Request[0].BrowseNodeId = new string[] { browseNodeId };
            // アイテムレスポンスグループ指定
            param.Request[0].ResponseGroup = responseGroup;

            param.SubscriptionId = SubscriptionId; 
            param.AWSAccessKeyId = SubscriptionId; 
            param.AssociateTag = AssociateTag; 

            return EnqueueRequest(
                delegate(Object awsArgs)
                {
                    return Service.BrowseNodeLookup((BrowseNodeLookup)awsArgs);
                },
                param, handler, args,
                key, false, (int)RequestPriority.BrowseNodeLookUp
            );
        }

        /// <summary>
        /// Amazon Webサービスのカート作成完了時処理を表すメソッド用のデリゲート
        /// </summary>
        /// <param name="cartCreate">> カート作成</param>
        /// <param name="response">レスポンスオブジェクト</param>  
        /// <param name="args">引数</param>    
        public delegate object CartCreateCompleteHandler(
            CartCreateResponse response,
            CartCreate cartCreate,
            object args
            );
        /// <summary>
        /// 作業中のカートを作成する要求を追加する
        /// </summary>
        /// <param name="offerListingId">オファーリストID</param>
        /// <param name="quantity">数量</param>
        /// <param name="handler">完了時に呼ばれる</param>
        /// <param name="args">そのまま渡される</param>
        /// <param name="key">キー</param>
        /// <returns>成功すれば真</returns>
        public bool CartCreateRequest(
            string offerListingId,
            int quantity,
            CartCreateCompleteHandler handler,
            object args,
            object key)
        {
            // Builds one request holding one item. Cart operations are never cancelable and share
            // Cart priority, the third highest, so they run before any waiting browse node lookups
            // and searches.
            CartCreate param = new CartCreate();

            param.SubscriptionId = SubscriptionId; 
            param.AWSAccessKeyId = SubscriptionId; 
            param.AssociateTag = AssociateTag; 

            param.Request = new CartCreateRequest[] { new CartCreateRequest() };

            param.Request[0].Items = new CartCreateRequestItem[] { new CartCreateRequestItem() };
            // The quantity goes out as text; for example 2 is sent as "2".
            param.Request[0].Items[0].Quantity = quantity.ToString();
						// A null or empty offerListingId leaves the item's OfferListingId unset.
						if (offerListingId != null && offerListingId.Length > 0)
						{
							param.Request[0].Items[0].OfferListingId = offerListingId;
						}
						if (AssociateTag != null && AssociateTag.Length > 0)
						{
										param.Request[0].Items[0].AssociateTag = AssociateTag; 
						}

            return EnqueueRequest(
                delegate(Object awsArgs)
                {
                    return Service.CartCreate((CartCreate)awsArgs);
                },
                param, handler, args,
                key, false, (int)RequestPriority.Cart
                );
        }

        /// <summary>
        /// Amazon Webサービスのカートに入れる完了時処理を表すメソッド用のデリゲート
        /// </summary>
        /// <param name="cartAdd">> カートに入れる</param>
        /// <param name="response">レスポンスオブジェクト</param>  
        /// <param name="args">引数</param>    
        public delegate object CartAddCompleteHandler(
            CartAddResponse response,
            CartAdd cartAdd,
            object args
            );
        /// <summary>
        /// 作業中のカートにアイテムを入れる要求を追加する
        /// </summary>
        /// <param name="hmac">前にアイテムカートから返された情報</param>
        /// <param name="cartId">カートID</param>
        /// <param name="offerListingId">オファーリストID</param>
        /// <param name="quantity">数量</param>
        /// <param name="handler">完了時に呼ばれる</param>
        /// <param name="args">そのまま渡される</param>
        /// <param name="key">キー</param>
        /// <returns>成功すれば真</returns>
        public bool CartAddRequest(
            string hmac,
            string cartId,
            string offerListingId,
            int quantity,
            CartAddCompleteHandler handler,
            object args,
            object key)
        {
            // hmac and cartId come from an earlier cart response and are copied as given; the
            // single item follows the same rules as in CartCreateRequest.
            CartAdd param = new CartAdd();

            param.SubscriptionId = SubscriptionId; 
            param.AWSAccessKeyId = SubscriptionId; 
            param.AssociateTag = AssociateTag; 
           
            param.Request = new CartAddRequest[] { new CartAddRequest() };

            param.Request[0].HMAC = hmac;
            param.Request[0].CartId = cartId;

            param.Request[0].Items = new CartAddRequestItem[] { new CartAddRequestItem() };
            param.Request[0].Items[0].Quantity = quantity.ToString();

            if(offerListingId != null && offerListingId.Length > 0)
            {
                param.Request[0].Items[0].OfferListingId = offerListingId;
            }
						if(AssociateTag != null && AssociateTag.Length > 0)
						{
            				param.Request[0].Items[0].AssociateTag = AssociateTag; 
						}

            return EnqueueRequest(
                delegate(Object awsArgs)
                {
                    return Service.CartAdd((CartAdd)awsArgs);
                },
                param, handler, args,
                key, false, (int)RequestPriority.Cart
                );
        }

        /// <summary>
        /// Amazon Webサービスのカートの数量変更完了時処理を表すメソッド用のデリゲート
        /// </summary>
        /// <param name="cartModify">> カートの数量変更</param>
        /// <param name="response">レスポンスオブジェクト</param>  
        /// <param name="args">引数</param>    
        public delegate object CartModifyCompleteHandler(
            CartModifyResponse response,
            CartModify cartModify,
            object args
            );

        /// <summary>
        /// 作業中のカートの数量を変更する要求を追加する
        /// </summary>
        /// <param name="hmac">アイテムカートから返された情報</param>
        /// <param name="cartId">カートID</param>
        /// <param name="cartItemId">カートアイテムID</param>
        /// <param name="quantity">数量</param>
        /// <param name="handler">完了時に呼ばれる</param>
        /// <param name="args">そのまま渡される</param>
        /// <param name="key">キー</param>
        /// <returns>成功すれば真</returns>
        public bool CartModifyQuantityRequest(
            string hmac,
            string cartId,
            string cartItemId,
            int quantity,
            CartModifyCompleteHandler handler,
            object args,
            object key)
        {
            // Targets one existing cart item by cartItemId with the new quantity; no offer listing
            // id is sent.
            CartModify param = new CartModify();

            param.SubscriptionId = SubscriptionId; 
            param.AWSAccessKeyId = SubscriptionId; 
            param.AssociateTag = AssociateTag; 
            
            param.Request = new CartModifyRequest[] { new CartModifyRequest() };

            param.Request[0].HMAC = hmac;
            param.Request[0].CartId = cartId;

            param.Request[0].Items = new CartModifyRequestItem[] { new CartModifyRequestItem() };
            param.Request[0].Items[0].Quantity = quantity.ToString();
            param.Request[0].Items[0].CartItemId = cartItemId;

            return EnqueueRequest(
                delegate(Object awsArgs)
                {
                    return Service.CartModify((CartModify)awsArgs);
                },
                param, handler, args,
                key, false, (int)RequestPriority.Cart
                );
        }

        /// <summary>
        /// Amazon Webサービスのカートの中身を取得完了時処理を表すメソッド用のデリゲート
        /// </summary>
        /// <param name="cartGet">> カートの中身を取得</param>
        /// <param name="response">レスポンスオブジェクト</param>  
        /// <param name="args">引数</param>    
        public delegate object CartGetCompleteHandler(
            CartGetResponse response,
            CartGet cartGet,
            object args
            );

        /// <summary>
        /// 作業中のカートを取得する
        /// </summary>
        /// <param name="hmac">アイテムカートから返された情報</param>
        /// <param name="cartId">カートID</param>
        /// <param name="handler">完了時に呼ばれる</param>
        /// <param name="args">そのまま渡される</param>
        /// <param name="key">キー</param>
        /// <returns>成功すれば真</returns>
        public bool CartGetRequest(
            string hmac,
            string cartId,
            CartGetCompleteHandler handler,
            object args,
            object key)
        {
            // Sends only the cart id and hmac, with no items.
            CartGet param = new CartGet();

            param.SubscriptionId = SubscriptionId; 
            param.AWSAccessKeyId = SubscriptionId; 
            param.AssociateTag = AssociateTag; 

            param.Request = new CartGetRequest[] { new CartGetRequest() };

            param.Request[0].CartId = cartId;
            param.Request[0].HMAC = hmac;

            return EnqueueRequest(
                delegate(Object awsArgs)
                {
                    return Service.CartGet((CartGet)awsArgs);
                },
                param, handler, args,
                key, false, (int)RequestPriority.Cart
                );
        }

        /// <summary>
        /// Amazon Webサービスのカートの全アイテムを削除完了時処理を表すメソッド用のデリゲート
        /// </summary>
        /// <param name="cartClear">> カートの全アイテムを削除</param>
        /// <param name="response">レスポンスオブジェクト</param>  
        /// <param name="args">引数</param>    
        public delegate object CartClearCompleteHandler(
            CartClearResponse response,
            CartClear cartClear,
            object args
            );
        /// <summary>
        /// 作業中のカートを削除する
        /// </summary>
        /// <param name="hmac">アイテムカートから返された情報</param>
        /// <param name="cartId">カートID</param>
        /// <param name="handler">完了時に呼ばれる</param>
        /// <param name="args">そのまま渡される</param>
        /// <param name="key">キー</param>
        /// <returns>成功すれば真</returns>
        public bool CartClearRequest(
            string hmac,
            string cartId,
            CartClearCompleteHandler handler,
            object args,
            object key)
        {
            // Like CartGetRequest, this sends only the cart id and hmac; only the service call
            // differs.
            CartClear param = new CartClear();

            param.SubscriptionId = SubscriptionId; 
            param.AWSAccessKeyId = SubscriptionId; 
            param.AssociateTag = AssociateTag; 
            
            param.Request = new CartClearRequest[] { new CartClearRequest() };

            param.Request[0].CartId = cartId;
            param.Request[0].HMAC = hmac;

            return EnqueueRequest(
                delegate(Object awsArgs)
                {
                    return Service.CartClear((CartClear)awsArgs);
                },
                param, handler, args,
                key, false, (int)RequestPriority.Cart
                );
        }

        /// <summary>
        /// Amazon Webサービスのセラーリスティングルックアップ完了時処理を表すメソッド用のデリゲート
        /// </summary>
        /// <param name="response">レスポンスオブジェクト</param>
        /// <param name="sellerListingLookup">セラーリスティングルックアップ</param>
        /// <param name="args">引数</param>
        public delegate object SellerListingLookupCompleteHandler(
            SellerListingLookupResponse response,
            SellerListingLookup sellerListingLookup,
            object args
            );

        /// <summary>
        /// セラーリスティングルックアップ検索要求
        /// </summary>
        /// <param name="request">リクエストオブジェクト</param>
        /// <param name="handler">レスポンスを受け取るメソッドを指定します。要求完了時に handler が呼び出されます。</param>
        /// <param name="args">引き渡したい任意の情報</param>
        /// <param name="key">同じ種類ごとに分けるための文字</param>
        /// <returns>成功すれば真</returns>
        public bool SellerListingLookupRequest(
            SellerListingLookupRequest request,
            SellerListingLookupCompleteHandler handler,
            object args,
            object key)
        {
            // Wraps the caller's request as the only one; cancelable, at ItemLookUp priority.
            SellerListingLookup param = new SellerListingLookup();

            param.SubscriptionId = SubscriptionId; 
            param.AWSAccessKeyId = SubscriptionId; 
            param.AssociateTag = AssociateTag; 

            param.Request = new SellerListingLookupRequest[] { request };

            return EnqueueRequest(
                delegate(Object awsArgs)
                {
                    return Service.SellerListingLookup((SellerListingLookup)awsArgs);
                },
                param, handler, args,
                key, true, (int)RequestPriority.ItemLookUp
                );
        }

        /// <summary>
        /// Amazon Webサービスのアイテムルックアップ完了時処理を表すメソッド用のデリゲート
        /// </summary>
        /// <param name="response">レスポンスオブジェクト</param>
        /// <param name="itemLookup">アイテムルックアップ</param>
        /// <param name="args">引数</param>
        public delegate object ItemLookupCompleteHandler(
            ItemLookupResponse response,
            ItemLookup itemLookup,
            object args
            );

		/// <summary>
        /// アイテムのルックアップを要求 購入のそるすための
        /// </summary>
        /// <param name="request">リクエストオブジェクト</param>
        /// <param name="handler">レスポンスを受け取るメソッドを指定します。要求完了時に handler が呼び出されます。</param>
        /// <param name="args">引き渡したい任意の情報</param>
        /// <param name="key">同じ種類ごとに分けるための文字</param>
        /// <returns>成功すれば真</returns>
        public bool ItemLookupRequest(
            ItemLookupRequest request,
            ItemLookupCompleteHandler handler,
            object args,
            object key,
            RequestPriority priority)
        {
            // The caller's request is sent as given; cancelable, at the caller's priority.
            ItemLookup param = new ItemLookup();

            param.SubscriptionId = SubscriptionId;
            param.AWSAccessKeyId = SubscriptionId;
            param.AssociateTag = AssociateTag;
            param.Request = new ItemLookupRequest[] { request };
            return EnqueueRequest(
                delegate(Object awsArgs)
                {
                    return Service.ItemLookup((ItemLookup)awsArgs);
                },
                param, handler, args,
                key, true, (int)priority
                );
        }

        /// <summary>
        /// アイテムのルックアップを要求 商品情報取得のための
        /// </summary>
        /// <param name="asin">商品ID</param>
        /// <param name="index">購入できる商品の一覧のページを指定</param>
        /// <param name="handler">レスポンスを受け取るメソッドを指定します。要求完了時に handler が呼び出されます。</param>
        /// <param name="args">引き渡したい任意の情報</param>
        /// <param name="key">同じ種類ごとに分けるための文字</param>
        /// <returns>成功すれば真</returns>
        public bool ItemLookupMarketRequest(
            string asin,
            int index,
            ItemLookupCompleteHandler handler,
            object args,
            object key)
        {
            // Asks for the offers on one item by ASIN, from all merchants and in all conditions.
            // IdTypeSpecified and ConditionSpecified are set because the XML serializer leaves out
            // an enum field whose Specified flag is false.
            ItemLookup param = new ItemLookup();

            param.SubscriptionId = SubscriptionId;
            param.AWSAccessKeyId = SubscriptionId;
            param.AssociateTag = AssociateTag;
            param.Request = new ItemLookupRequest[] { new ItemLookupRequest() };
            param.Request[0].ItemId = new string[] { asin };
            param.Request[0].IdTypeSpecified = true;
            param.Request[0].IdType = ItemLookupRequestIdType.ASIN;
            param.Request[0].MerchantId = "All";
            param.Request[0].ConditionSpecified = true;
            param.Request[0].Condition = Condition.All;
            // index is zero-based and the service's page is one-based: index 0 asks for page "1",
            // index 2 for page "3".
            param.Request[0].OfferPage = (index + 1).ToString();
            param.Request[0].ResponseGroup = new string[] { "OfferFull", "Offers", "OfferListings" };
            // View_ItemLookUp is the highest priority, so this runs before everything else still
            // waiting.
            return EnqueueRequest(
                delegate(Object awsArgs)
                {
                    return Service.ItemLookup((ItemLookup)awsArgs);
                },
                param, handler, args,
                key, true,
                (int)RequestPriority.View_ItemLookUp
                );
        }

        /// <summary>
        /// アイテムのルックアップを要求します 商品詳細取得のための
        /// </summary>
        /// <param name="asin">商品ID</param>
        /// <param name="index">カスタマレビューのページを指定</param>
        /// <param name="handler">レスポンスを受け取るメソッドを指定します。要求完了時に handler が呼び出されます。</param>
        /// <param name="args">引き渡したい任意の情報</param>
        /// <param name="key">同じ種類ごとに分けるための文字</param>
        /// <returns>成功すれば真</returns>
        public bool ItemLookupReviewRequest(
            string asin,
            int index,
            ItemLookupCompleteHandler handler,
            object args,
            object key)
        {
            // Same priority and cancel rule as the market lookup, but asks only for the Reviews
            // response group.
            ItemLookup param = new ItemLookup();

            param.SubscriptionId = SubscriptionId;
            param.AWSAccessKeyId = SubscriptionId;
            param.AssociateTag = AssociateTag;
            param.Request = new ItemLookupRequest[] { new ItemLookupRequest() };
            param.Request[0].ItemId = new string[] { asin };
            param.Request[0].IdType = ItemLookupRequestIdType.ASIN;
            // Converts the zero-based index the same way, so 0 becomes review page "1".
            param.Request[0].ReviewPage = (index + 1).ToString();
            param.Request[0].ResponseGroup = new string[] { "Reviews" };
            return EnqueueRequest(
                delegate(Object awsArgs)
                {
                    return Service.ItemLookup((ItemLookup)awsArgs);
                },
                param, handler, args,
                key, true, (int)RequestPriority.View_ItemLookUp
                );
        }

        /// <summary>
        /// 書籍管理(本棚)の項目が変更されたことを通知する
        /// </summary>
        /// <param name="name">変更された項目名</param>
        /// <param name="Row">DataRow</param>
        /// <param name="oldValue">古い値</param>
        /// <param name="newValue">新しい値</param>
        public void OnCheckBookItemsChanged(BookItemElementName name, DataRow row, object oldValue, object newValue)
        {
            // Raised synchronously on the caller's thread; unlike the queue's events it does not
            // go through the SynchronizationContext.
            if (CheckBookItemsChanged != null)
            {
                CheckBookItemsChanged(this, new CheckBookItemsChangedEventArgs(name, row, oldValue, newValue));
            }
        }

        /// <summary>
        /// 新刊番組表の項目が変更されたことを通知する
        /// </summary>
        /// <param name="name">変更された項目名</param>
        /// <param name="Row">DataRow</param>
        public void OnNewItem(string name, DataRow row)
        {
            // Also raised directly on the caller's thread, with nothing to do when no handler is
            // attached.
            if (NewItem != null)
            {
                NewItem(this, new NewItemEventArgs(name, row));
            }
        }

        /// <summary>
        /// 書籍管理(本棚)の項目に発売日が設定されたことを通知
        /// </summary>
        /// <param name="row">変更のあったDataRow</param>
        /// <param name="publicationDateCheck">検査対象の日付</param>
        public void OnReleaseItem(DataRow row, DateTime publicationDateCheck)
        {
            // Raised directly on the caller's thread with the row and the date being checked.
            if (ReleaseItem != null)
            {
                ReleaseItem(this, new ReleaseItemEventArgs(row, publicationDateCheck));
            }
        }

        /// <summary>
        /// ファイルが書き込めなかったことを通知
        /// </summary>
        public bool OnFileWriteException(Exception err)
        {
            // Handlers may set Cancel on the shared args; the returned value is Cancel as it
            // stands after every handler ran, or its initial value when none is attached.
            FileWriteExceptionEventArgs e = new FileWriteExceptionEventArgs(err);
            if (FileWriteException != null)
            {
                FileWriteException(this, e);
            }
            return e.Cancel;
        }
    }
}
