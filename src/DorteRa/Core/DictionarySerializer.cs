/*
 * Presents an existing IDictionary as a collection of Pair items, so code that handles plain
 * collections can read and fill a dictionary. Nothing is stored here: Add, Remove and Clear write
 * straight through to the wrapped dictionary, and each enumeration builds fresh Pair objects from
 * its entries. Membership and removal match on the key alone, so a Pair whose Second differs from
 * the stored value still counts as contained and still removes that entry.
 */
using System;
using System.Collections.Generic;

namespace DorteRa.Core
{
    /// <summary>
    /// Dictionaryクラスの共通シリアライズ処理を実装した、
    /// ICollectionインターフェースを実装したクラスです。
    /// </summary>
    public class DictionarySerializer<TKey, TValue> : ICollection<Pair<TKey, TValue>>
    {
        #region プロパティ
        /// <summary>
        /// シリアライズ変換元のディクショナリを示す値を取得します
        /// </summary>
        private IDictionary<TKey, TValue> Dictionary { get; set; }
        #endregion


        #region コンストラクタ
        public DictionarySerializer(IDictionary<TKey, TValue> dic)
        {
            if (dic == null)
            {
                throw new ArgumentNullException("dic");
            }

            Dictionary = dic;
        }
        #endregion

        #region ICollection<Pair<TKey,TValue>> メンバ

        public void Add(Pair<TKey, TValue> item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // A Pair whose key is already present fails as the wrapped dictionary's Add does.
            Dictionary.Add(item.First, item.Second);
        }

        public void Clear()
        {
            Dictionary.Clear();
        }

        public bool Contains(Pair<TKey, TValue> item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            return Dictionary.ContainsKey(item.First);
        }

        public void CopyTo(Pair<TKey, TValue>[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException("item");
            }

            if (arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException("arrayIndex");
            }

            // Entries are written from arrayIndex onward in the dictionary's enumeration order; an
            // array too short for Count items makes the first write past its end throw
            // IndexOutOfRangeException, with earlier slots already filled.
            foreach (KeyValuePair<TKey, TValue> pair in Dictionary)
            {
                array[arrayIndex++] = new Pair<TKey, TValue>(pair.Key, pair.Value);
            }
        }

        public int Count
        {
            get { return Dictionary.Count; }
        }

        public bool IsReadOnly
        {
            get { return Dictionary.IsReadOnly; }
        }

        public bool Remove(Pair<TKey, TValue> item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            return Dictionary.Remove(item.First);
        }

        #endregion

        #region IEnumerable<Pair<TKey,TValue>> メンバ

        public IEnumerator<Pair<TKey, TValue>> GetEnumerator()
        {
            foreach (KeyValuePair<TKey, TValue> pair in Dictionary)
            {
                yield return new Pair<TKey, TValue>(pair.Key, pair.Value);
            }
        }

        #endregion

        #region IEnumerable メンバ

        /// <summary>
        /// Yields the same pairs as the generic enumerator, for callers using the non-generic
        /// interface.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (KeyValuePair<TKey, TValue> pair in Dictionary)
            {
                yield return new Pair<TKey, TValue>(pair.Key, pair.Value);
            }
        }

        #endregion
    }
}
