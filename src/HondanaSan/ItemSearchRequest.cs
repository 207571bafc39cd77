/*
 * Describes Amazon item-search parameters and wraps the request object that carries them.
 * RequestPropertyAttribute marks a wrapper property with a label, a bitmask of the search indexes
 * it applies to and the kind of input control. RequestEnumPropertyAttribute, which can be
 * repeated, attaches per-index lists of display text and value pairs. ItemSearchRequest keeps one
 * Amazon.ItemSearchRequest, and each string property reads and writes a field of it with no checks
 * of its own. The attributes are read through reflection, and CreateRequestName walks the tagged
 * properties to pick a name for the request.
 */
using System;
using System.Reflection;
namespace HondanaSan
{
	/// <summary>
	/// プロパティにリクエストパラメータであることを示すのに使用します
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class RequestPropertyAttribute : Attribute
	{
		/// <summary>
		/// 説明
		/// </summary>
		public string Info;
		/// <summary>
		/// サーチインデックス
		/// </summary>
		public SearchIndexType SearchIndex;
		/// <summary>
		/// コントロールのタイプ
		/// </summary>
		public SearchIndexControlType ControlType;
		/// <summary>
		/// ControlType is not set here, so it stays TextBox unless the usage names it, as
		/// MaximumPrice does with ControlType = NumericUpDown. SearchIndex is a mask; for example
		/// Books | ForeignBooks is 0x6.
		/// </summary>
		public RequestPropertyAttribute(string info,SearchIndexType searchIndex)
		{
			Info = info;
			SearchIndex = searchIndex;
		}
	}
	/// <summary>
	/// プロパティにRequestPropertyが指定された時、値を列挙するのに使用します
	/// </summary>
	[AttributeUsage(AttributeTargets.Property,AllowMultiple=true)]
	public class RequestEnumPropertyAttribute : Attribute
	{
		/// <summary>
		/// One choice in a list: Text is what is shown and Tag is the request value, for example
		/// the low-to-high price label paired with the tag "pricerank".
		/// </summary>
		public class QueryItem
		{
			private string _text;
			private string _tag;
			public QueryItem(string text,string tag)
			{
				Text = text;
				Tag = tag;
			}
			public string Text
			{
				set { _text = value; }
				get { return _text; }
			}
			public string Tag
			{
				set { _tag = value; }
				get { return _tag; }
			}
		}
		/// <summary>
		/// Holds one item per name, in the order given, pairing names[i] with values[i].
		/// </summary>
		public QueryItem[] QueryItems;
		/// <summary>
		/// Indexes this list serves. Sort carries several of these attributes, which AllowMultiple
		/// permits, and their masks don't overlap, so each index finds at most one list.
		/// </summary>
		public SearchIndexType SearchIndex;
		/// <summary>
		/// 属性に設定した時に、ドロップダウン等で表示する内容と、対応する値を指定します
		/// </summary>
		/// <param name="searchIndex">サーチインデックス</param>
		/// <param name="names">表示する名前</param>
		/// <param name="values">値</param>
		public RequestEnumPropertyAttribute(SearchIndexType searchIndex,string[] names,string[] values)
		{
			SearchIndex = searchIndex;
			// Attribute constructors run when reflection reads the attribute, so a length mismatch
			// surfaces then as this ArgumentException rather than at compile time; null arrays
			// fail on Length first.
			if (names.Length != values.Length)
				throw new ArgumentException("NamesとValuesの配列の長さが違います｡");
			QueryItems = new QueryItem[names.Length];
			// Empty arrays give an empty QueryItems.
			for (int i = 0; i != names.Length; i ++)
			{
				QueryItems[i] = new QueryItem(names[i], values[i]);
			}
		}
	}
	/// <summary>
	/// AWSリクエストのラッパクラス
	/// </summary>
	public class ItemSearchRequest
	{
		/// <summary>
		/// リクエスト
		/// </summary>
		private Amazon.ItemSearchRequest _itemSearchRequest = new Amazon.ItemSearchRequest();
		/// <summary>
		/// リクエストの取得
		/// </summary>
		public Amazon.ItemSearchRequest Request
		{
			get { return _itemSearchRequest; }
		}
		/// <summary>
		/// デフォルトのリクエストを生成します。
		/// </summary>
		public static ItemSearchRequest DefaultRequest
		{
			get
			{
				// Each read builds a new request with SearchIndex set to the name "Blended" and
				// everything else unset, so changes made to one result never reach the next.
				return new ItemSearchRequest(){
					SearchIndex = SearchIndexType.Blended.ToString()
				};
			}
		}
		/// <summary>
		/// AWSが定義したサーチインデックスを取得/設定
		/// </summary>
		public string SearchIndex
		{
			// Stored as given with no check; the SearchIndexType property below maps names it
			// doesn't know to Blended.
			set { _itemSearchRequest.SearchIndex = value; }
			get { return _itemSearchRequest.SearchIndex; }
		}
		/// <summary>
		/// サーチインデックスを列挙型で取得
		/// </summary>
		public SearchIndexType SearchIndexType
		{
			get
			{
				// Enum.Parse is case-sensitive here and accepts names, numbers and comma lists:
				// "Books" gives Books (0x2), "Books, Music" gives 0xA, and "2" gives Books.
				try
				{
					return (SearchIndexType)Enum.Parse(typeof(SearchIndexType), SearchIndex);
				}
				catch { }
				// Null, empty or unknown text such as "books" makes Parse throw; the empty catch
				// swallows the exception and Blended is returned.
				return SearchIndexType.Blended;
			}
		}
		/// <summary>
		/// ブラウズノードを取得/設定
		/// </summary>
		public string BrowseNode
		{
			set { _itemSearchRequest.BrowseNode = value; }
			get { return _itemSearchRequest.BrowseNode; }
		}
		/// <summary>
		/// キーワードを取得/設定
		/// </summary>
		[RequestProperty("キーワード", SearchIndexType.All)]
		public string Keywords
		{
			// Tagged All, so (All & index) != 0 holds for every index and this input applies
			// everywhere.
			set { _itemSearchRequest.Keywords = value; }
			get { return _itemSearchRequest.Keywords; }
		}
		/// <summary>
		/// タイトルを取得/設定
		/// </summary>
		[RequestProperty("タイトル", SearchIndexType.Books | SearchIndexType.ForeignBooks |
			SearchIndexType.Music | SearchIndexType.Classical |
			SearchIndexType.Video | SearchIndexType.DVD | SearchIndexType.VHS |
			SearchIndexType.Electronics | SearchIndexType.Toys | SearchIndexType.VideoGames |
			SearchIndexType.Kitchen | SearchIndexType.Software |
			SearchIndexType.SportingGoods | SearchIndexType.HealthPersonalCare | 
			SearchIndexType.Watches | SearchIndexType.Baby | SearchIndexType.Apparel )]
		public string Title
		{
			// Like each property here, it passes straight to the matching request field. The
			// attribute mask lists the indexes it applies to; for example Books & this mask is
			// 0x2.
			set { _itemSearchRequest.Title = value; }
			get { return _itemSearchRequest.Title; }
		}

		/// <summary>
		/// 著者
		/// </summary>
		[RequestProperty("作者", SearchIndexType.Books | SearchIndexType.ForeignBooks | SearchIndexType.Apparel)]
		public string Author
		{
			// Its mask covers books and Apparel only, while Publisher below pairs books with the
			// video indexes instead.
			set { _itemSearchRequest.Author = value; }
			get { return _itemSearchRequest.Author; }
		}
		/// <summary>
		/// 出版元
		/// </summary>
		[RequestProperty("出版社", SearchIndexType.Books | SearchIndexType.ForeignBooks |
			SearchIndexType.Video | SearchIndexType.DVD | SearchIndexType.VHS)]
		public string Publisher
		{
			set { _itemSearchRequest.Publisher = value; }
			get { return _itemSearchRequest.Publisher; }
		}
		/// <summary>
		/// 音楽アーティスト名
		/// </summary>
		[RequestProperty("アーティスト", SearchIndexType.Music | SearchIndexType.Classical)]
		public string Artist
		{
			set { _itemSearchRequest.Artist = value; }
			get { return _itemSearchRequest.Artist; }
		}
		/// <summary>
		/// レーベル名
		/// </summary>
		[RequestProperty("レーベル",SearchIndexType.Music | SearchIndexType.Classical)]
		public string MusicLabel
		{
			set { _itemSearchRequest.MusicLabel = value; }
			get { return _itemSearchRequest.MusicLabel; }
		}
		/// <summary>
		/// 古典的な音楽の作曲者名
		/// </summary>
		[RequestProperty("作曲者", SearchIndexType.Classical)]
		public string Composer
		{
			// Composer, Conductor and Orchestra apply only to Classical, so their mask is 0x10.
			set { _itemSearchRequest.Composer = value; }
			get { return _itemSearchRequest.Composer; }
		}
		/// <summary>
		/// 古典的な音楽の指揮者名
		/// </summary>
		[RequestProperty("指揮者", SearchIndexType.Classical)]
		public string Conductor
		{
			set { _itemSearchRequest.Conductor = value; }
			get { return _itemSearchRequest.Conductor; }
		}
		/// <summary>
		/// 古典的な音楽のオーケストラ名
		/// </summary>
		[RequestProperty("オーケストラ", SearchIndexType.Classical)]
		public string Orchestra
		{
			set { _itemSearchRequest.Orchestra = value; }
			get { return _itemSearchRequest.Orchestra; }
		}
		/// <summary>
		/// 主な出演者の名前
		/// </summary>
		[RequestProperty("出演者", SearchIndexType.Video | SearchIndexType.DVD | SearchIndexType.VHS)]
		public string Actor
		{
			// Actor and Director share the mask Video | DVD | VHS, which is 0xE0.
			set { _itemSearchRequest.Actor = value; }
			get { return _itemSearchRequest.Actor; }
		}
		/// <summary>
		/// 監督名
		/// </summary>
		[RequestProperty("監督",SearchIndexType.Video | SearchIndexType.DVD | SearchIndexType.VHS)]
		public string Director
		{
			set { _itemSearchRequest.Director = value; }
			get { return _itemSearchRequest.Director; }
		}
		
		/// <summary>
		/// 製造メーカー名
		/// </summary>
		[RequestProperty("メーカー", SearchIndexType.Electronics | SearchIndexType.Toys | SearchIndexType.VideoGames | 
			SearchIndexType.Kitchen | SearchIndexType.SportingGoods |
			SearchIndexType.HealthPersonalCare |SearchIndexType.Baby | SearchIndexType.Apparel)]
		public string Manufacturer
		{
			// Electronics appears in this mask but not in Brand's, while Brand includes Software
			// and this one does not.
			set { _itemSearchRequest.Manufacturer = value; }
			get { return _itemSearchRequest.Manufacturer; }
		}
		/// <summary>
		/// ブランド名
		/// </summary>
		[RequestProperty("ブランド", SearchIndexType.VideoGames | SearchIndexType.Kitchen |
			SearchIndexType.Software | SearchIndexType.HealthPersonalCare | SearchIndexType.Apparel)]
		public string Brand
		{
			set { _itemSearchRequest.Brand = value; }
			get { return _itemSearchRequest.Brand; }
		}
		/// <summary>
		/// 価格範囲の上限
		/// </summary>
		[RequestProperty("最高価格", SearchIndexType.Books | SearchIndexType.ForeignBooks |
			SearchIndexType.Music | SearchIndexType.Classical | SearchIndexType.Video | SearchIndexType.DVD |
			SearchIndexType.VHS | SearchIndexType.Electronics | SearchIndexType.Toys |
			SearchIndexType.VideoGames | SearchIndexType.Kitchen | SearchIndexType.Software |
			SearchIndexType.SportingGoods | SearchIndexType.HealthPersonalCare | 
			SearchIndexType.MusicTracks | SearchIndexType.Baby, ControlType = SearchIndexControlType.NumericUpDown)]
		public string MaximumPrice
		{
			// Kept as a string even though its control is NumericUpDown, and that control type
			// also keeps CreateRequestName from using it.
			set { _itemSearchRequest.MaximumPrice = value; }
			get { return _itemSearchRequest.MaximumPrice; }
		}
		/// <summary>
		/// 価格範囲の下限
		/// </summary>
		[RequestProperty("最低価格", SearchIndexType.Books | SearchIndexType.ForeignBooks |
			SearchIndexType.Music | SearchIndexType.Classical | SearchIndexType.Video | SearchIndexType.DVD |
			SearchIndexType.VHS | SearchIndexType.Electronics | SearchIndexType.Toys |
			SearchIndexType.VideoGames | SearchIndexType.Kitchen | SearchIndexType.Software |
			SearchIndexType.SportingGoods | SearchIndexType.HealthPersonalCare | 
			SearchIndexType.MusicTracks | SearchIndexType.Baby, ControlType = SearchIndexControlType.NumericUpDown)]
		public string MinimumPrice
		{
			// Same mask and control type as MaximumPrice; the two values are stored independently
			// of each other.
			set { _itemSearchRequest.MinimumPrice = value; }
			get { return _itemSearchRequest.MinimumPrice; }
		}
		 
		/// <summary>
		/// 結果セットを並び替えます。
		/// </summary>
		[RequestEnumProperty(SearchIndexType.Electronics, new string[] {
										"指定無し",
										"売上順",
										"金額順（安い→高い）",
										"金額順（高い→安い）",
										"タイトル名称順（昇順）",
										"タイトル名称順（降順）",
										"リリース日順（新作→旧作）",
										"リリース日順（旧作→新作）" }, 
			new string[] {"" , "salesrank",
                          "pricerank",
                          "-pricerank",
                          "titlerank",
						  "-titlerank",
                          "-release-date",
						 "release-date" })]
		[RequestEnumProperty(SearchIndexType.Books | SearchIndexType.ForeignBooks, new string[] {
										"指定無し",
										"売上順",
										"金額順（安い→高い）",
										"金額順（高い→安い）",
										"タイトル名称順（昇順）",
										"タイトル名称順（降順）",
										"リリース日順（新作→旧作）" }, 
			new string[] {"" , "salesrank",
                          "pricerank",
                          "inverse-pricerank",
                          "titlerank",
						  "-titlerank",
                          "daterank"})]
		[RequestEnumProperty(
			SearchIndexType.Music | SearchIndexType.Classical | 
			SearchIndexType.Video | SearchIndexType.DVD | SearchIndexType.VHS, new string[]{
										"指定無し",
										"売上順",
										"金額順（安い→高い）",
										"金額順（高い→安い）",
										"タイトル名称順（昇順）",
										"タイトル名称順（降順）",
										"リリース日順（新作→旧作）",
										"リリース日順（旧作→新作）" }, 
			new string[] {"" , "salesrank",
                          "pricerank",
                          "-pricerank",
                          "titlerank",
						  "-titlerank",
						  "-orig-rel-date",
                         "orig-rel-date" })]
		[RequestEnumProperty(
			SearchIndexType.HealthPersonalCare | SearchIndexType.Watches, new string[]{
										"指定無し",
										"売上順",
										"金額順（安い→高い）",
										"金額順（高い→安い）",
										"タイトル名称順（昇順）",
										"タイトル名称順（降順）" }, 
			new string[] {"" , "salesrank",
                          "price",
                          "-price",
                          "titlerank",
						  "-titlerank" })]
		[RequestEnumProperty(
			SearchIndexType.Toys | SearchIndexType.VideoGames |
			SearchIndexType.Kitchen | SearchIndexType.Software | SearchIndexType.SportingGoods,new string[]{
										"指定無し",
										"売上順",
										"金額順（安い→高い）",
										"金額順（高い→安い）",
										"タイトル名称順（昇順）",
										"タイトル名称順（降順）",
										"リリース日順（新作→旧作）",
										"リリース日順（旧作→新作）" }, 
			new string[] {"" , "salesrank",
                          "price",
                          "-price",
                          "titlerank",
						  "-titlerank",
						  "-release-date",
                         "release-date" })]
		
		[RequestEnumProperty(
			SearchIndexType.Baby,new string[]{
										"指定無し",
										"お薦め",
										"売上順",
										"金額順（安い→高い）",
										"金額順（高い→安い）",
										"タイトル名称順（昇順）" }, 
			new string[] {"" ,"psrank", "salesrank",
                          "price",
                          "-price",
                          "titlerank" })]
		[RequestEnumProperty(SearchIndexType.MusicTracks,new string[]{
										"指定無し",
										"タイトル名称順（昇順）",
										"タイトル名称順（降順）" , },
			new string[] {"" , 
                          "titlerank",
						  "-titlerank",
						 })]
		[RequestEnumProperty(SearchIndexType.Apparel,new string[]{
										"指定無し",
										"金額順（安い→高い）",
										"金額順（高い→安い）",
										"売上順"},
			new string[] {"",
                          "price",
                          "-price",
						"salesrank"
						 })]
		[RequestProperty("ソート", SearchIndexType.Books | SearchIndexType.ForeignBooks |
			SearchIndexType.Music | SearchIndexType.Classical |
			SearchIndexType.Video | SearchIndexType.DVD | SearchIndexType.VHS |
			SearchIndexType.Electronics | SearchIndexType.Toys | SearchIndexType.VideoGames |
			SearchIndexType.Kitchen | SearchIndexType.Software |
			SearchIndexType.SportingGoods | SearchIndexType.HealthPersonalCare |
			SearchIndexType.MusicTracks| SearchIndexType.Watches |
			SearchIndexType.Baby | SearchIndexType.Apparel, ControlType = SearchIndexControlType.ComboBox)]
		public string Sort
		{
			// The same label maps to different values by index: high-to-low price is "-pricerank"
			// for Electronics, "inverse-pricerank" for Books and "-price" for Toys. The first item
			// of each list pairs the no-choice label with "". As a ComboBox property, Sort is
			// skipped by CreateRequestName.
			set { _itemSearchRequest.Sort = value; }
			get { return _itemSearchRequest.Sort; }
		}
		/// <summary>
		/// AWSに渡したパラメータを表すリクエスト名を生成
		/// </summary>
		public string CreateRequestName(string defaultName)
		{
			// Returns the first non-empty value among the TextBox-typed tagged properties, or else
			// defaultName. For example, with only Title set to "X" it returns "X", and with
			// nothing set it returns defaultName.
			RequestPropertyAttribute attr;
			// GetProperties returns properties in no guaranteed order, so when several TextBox
			// inputs are filled, which one is returned is not fixed by this code.
			foreach (System.Reflection.PropertyInfo prop in this.GetType().GetProperties())
			{
				attr = Attribute.GetCustomAttribute
					(prop, typeof(RequestPropertyAttribute)) as RequestPropertyAttribute;
				// Untagged properties such as Request, SearchIndex and BrowseNode give null and
				// are skipped, and the price and Sort inputs are skipped by their control type.
				if (attr != null && attr.ControlType == SearchIndexControlType.TextBox)
				{
					string requestName = (prop.GetValue(this, null) as string);
					// An empty string counts as unset, the same as null.
					if (!string.IsNullOrEmpty(requestName))
						return requestName;
				}
			}
			return defaultName;
		}
	}
}
