/*
 * Saved search item that keeps a search text and a SearchType, stores both in its file's header
 * and turns them into the where condition used for its query. Changing either property rewrites
 * the header at once through WriteHeader. Reading the header assigns through the same setters, so
 * a changed value read from the header also triggers a write.
 */
using System;
using System.Collections.Generic;

namespace HondanaSan
{
	/// <summary>
	/// LocalSearchBookItems の概要の説明です｡
	/// </summary>
	[BookItemsIcon(imageKey="LocalSearch")]
	[BookItemsCreate(extension="local")]
	class LocalSearchBookItems : DataBaseBookItems
	{
		#region [SearchText] 検索テキスト
		private string	_searchText;
		public string SearchText
		{
			get
			{
				return _searchText;
			}
			set
			{
				// WriteHeader runs only on an actual change, so assigning the same text again
				// writes nothing.
				if(SearchText != value)
				{
					_searchText = value;
					WriteHeader();
				}
			}
		}
		#endregion
		#region [SearchType] 検索タイプ
		private SearchType _searchType;
		public SearchType SearchType
		{
			get
			{
				return _searchType;
			}
			set
			{
				if(this.SearchType != value)
				{
					_searchType = value;
					WriteHeader();
				}
			}
		}
		#endregion
		#region [SelectWhereCommand] 検索コマンド
		public override string SelectWhereCommand
		{
			get
			{
				// Only Tag and TagText produce a condition, both on the Tag column, and they
				// differ only in the third Build argument; any other type yields an empty string.
				switch(SearchType)
				{
					case	SearchType.Tag:
					{
						WhereStringBuilder builder = new WhereStringBuilder('_','%');
						return builder.Build(SearchText,"Tag",true);
					}
					case	SearchType.TagText:
					{
						WhereStringBuilder builder = new WhereStringBuilder('_','%');
						return builder.Build(SearchText,"Tag");
					}
					default:
						return "";
				}
			}
		}
		#endregion

		public LocalSearchBookItems(string name,BaseBookFolder parent) : base(name,parent)
		{
		}

		#region [HeaderFile] ヘッダファイル指定
		/// <summary>
		/// The header file is the item's own FilePath.
		/// </summary>
		protected override string HeaderFile
		{
			get
			{
				return this.FilePath;
			}
		}
		#endregion

		#region [OnWriteHeader] ヘッダ記載
		protected override System.Collections.Generic.Dictionary<string, string> OnWriteHeader()
		{
			Dictionary<string,string> headers = base.OnWriteHeader ();
			// Dictionary.Add throws on a duplicate key, so the base dictionary must not already
			// contain these two keys.
			headers.Add("SearchText",SearchText);
			headers.Add("SearchType",SearchType.ToString());
			return headers;
		}
		#endregion
		#region [OnReadHeader] ヘッダの読み込み
		protected override void OnReadHeader(string key, string value)
		{
			switch(key)
			{
				case	"SearchText":
					SearchText = value;
					break;
				case	"SearchType":
					// An empty, null or unknown type name is swallowed and leaves SearchType
					// unchanged.
					try
					{
						this.SearchType = (SearchType)Enum.Parse(typeof(SearchType),value);
					}
					catch
					{
					}
					break;
			}
			// Every key is also passed to the base, including the two handled here.
			base.OnReadHeader (key, value);
		}
		#endregion
	}
}
