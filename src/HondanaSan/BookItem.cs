/*
 * Holds one book's values keyed by BookItemElementName and fills them from a DataRow by trying
 * each of the 64 single-bit element values as a column name. The two attributes carry a Type and a
 * default value for enum fields, and the log compaction code reads the default to leave such
 * values out. Each constructor either ends with a non-empty string Asin or throws.
 */
namespace HondanaSan
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Collections;

    /// <summary>
    /// 格納可能な情報の型を指定します｡
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class BookItemElementNameTypeAttribute : Attribute
    {
        public Type type;
        public BookItemElementNameTypeAttribute()
        {
            this.type = typeof( string );
        }
        public BookItemElementNameTypeAttribute( Type t )
        {
            this.type = t;
        }
    }
    [AttributeUsage(AttributeTargets.Field)]
    public class BookItemElementNameDefaultValueAttribute : Attribute
    {
        public object defaultValue;
        public BookItemElementNameDefaultValueAttribute( object value )
        {
            this.defaultValue = value;
        }
    }

    public class BookItem : IEnumerable<KeyValuePair<BookItemElementName, object>>
    {
        #region ID定義
        /// <summary>
        /// Only elements that were set appear here; a missing key reads back as null through the
        /// indexer.
        /// </summary>
        Dictionary<BookItemElementName, object> _values = new Dictionary<BookItemElementName, object>();

        public object this[BookItemElementName type]
        {
            get
            {
                if (_values.ContainsKey(type)) {
                    return _values[type];
                } else {
                    return null;
                }
            }
            // A DBNull value is dropped, so an element already stored keeps its earlier value
            // rather than being cleared; a plain null is not DBNull and is stored.
            set
            {
                try {
                    if ( value != DBNull.Value ) {
                        _values[type] = value;
                    }
                } catch {
                    _values.Add(type, value);
                }
            }
        }
        /// <summary>
        /// Reads null when the stored Asin is not a string, which the DataRow constructors then
        /// reject.
        /// </summary>
        public string Asin
        {
            get { return this[BookItemElementName.Asin] as string;  }
        }
        #endregion //#region ID定義


        public BookItem( string asin )
        {
            if ( string.IsNullOrEmpty( asin ) ) {
                throw new Exception( "asinがNullです｡" );
            }
            this[BookItemElementName.Asin] = asin;
        }
        /// <summary>
        /// Copies every element whose name matches a column of the row; a missing column makes the
        /// lookup throw and that element is skipped, and DBNull cells are left out.
        /// </summary>
        public BookItem( DataRow row )
        {
            foreach (BookItemElementName n in EnumBookItemElementName()) {
                try {
                    object value = row[n.ToString()];
                    if ( value != DBNull.Value ) {
                        this[n] = value;
                    }
                } catch {}
            }
            if ( string.IsNullOrEmpty( Asin ) ) {
                throw new ArgumentException( "AsinがNULLです｡" );
            }
        }
        /// <summary>
        /// Asin is forced into the filter so the required key is always read. A bit is copied only
        /// when it lies in the filter; for a filter of Asin plus one other element, only those two
        /// bits are looked up and the other 62 are skipped.
        /// </summary>
        public BookItem(DataRow row, BookItemElementName filter )
        {
            filter |= BookItemElementName.Asin;
            foreach ( BookItemElementName n in EnumBookItemElementName() ) {
                try {
                    if ( ( n & filter ) != n ) continue;
                    object value = row[n.ToString()];
                    if ( value != DBNull.Value ) {
                        this[n] = value;
                    }
                } catch { }
            }
            if ( string.IsNullOrEmpty( Asin ) ) {
                throw new ArgumentException( "AsinがNULLです｡" );
            }
        }

        #region Contains 関数
        /// <summary>
        /// 指定した名前の要素が格納されているか返します｡
        /// </summary>
        /// <param name="type">格納している値の型</param>
        /// <returns>指定した種類の要素が格納されていればtrue</returns>
        public bool Contains( BookItemElementName type )
        {
            return _values.ContainsKey(type);
        }
        #endregion // Contains 関数

        #region Get 関数
        /// <summary>
        /// 指定した要素の値を返します｡
        /// </summary>
        /// <param name="type">格納している値の型</param>
        /// <returns>指定した値を返す</returns>
        public object Get(BookItemElementName type)
        {
            return this[type];
        }
        #endregion // Get 関数

        #region Get 関数
        /// <summary>
        /// 指定した要素の値を返します｡見つからない場合は指定値を返します｡
        /// </summary>
        /// <param name="type">格納している値の型</param>
        /// <param name="def">指定値</param>
        /// <returns>見つからない場合は指定値を返す</returns>
        public object Get(BookItemElementName type, object def)
        {
            // A stored null is treated like a missing element and also yields def.
            var value = this[type];
            if (value == null) {
                return def;
            } else {
                return value;
            }
        }
        #endregion // Get 関数

        #region GetEnumerator メソッド
        /// <summary>
        /// Enumerates only stored elements, in the dictionary's order rather than in bit order.
        /// </summary>
        public IEnumerator<KeyValuePair<BookItemElementName, object>> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _values.GetEnumerator();
        }
        #endregion // GetEnumerator メソッド

        /// <summary>
        /// Yields the 64 single-bit values from bit 0 upward, e.g. i = 3 gives 8. Bits without a
        /// named member are included too, so callers use each value's name as a column name inside
        /// try/catch and skip the ones that fail.
        /// </summary>
        public static IEnumerable<BookItemElementName> EnumBookItemElementName()
        {
            for (int i = 0; i != 64; ++i) {
                yield return (BookItemElementName)((ulong)1 << i);
            }
        }
    }

}
