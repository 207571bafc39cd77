/*
 * Wraps a private Dictionary and routes every change through virtual On methods that first change
 * the inner dictionary and then raise events: the specific one (ItemAdded, ItemChanged,
 * ItemRemoved or ItemClear) before the general DictionaryChanged. Handlers therefore always see
 * the new state. Reads, enumeration and the Keys and Values views go straight to the inner
 * dictionary and raise nothing. A subclass overriding an On method takes over both the change and
 * its events unless it calls the base method.
 */
using System;
using System.Collections.Generic;

namespace DorteRa.Core
{
    /// <summary>
    /// アイテムの追加、削除、変更の検知に特化したIDictionaryインターフェースの実装を提供します。
    /// </summary>
    /// <typeparam name="TKey">Dictionaryのキー</typeparam>
    /// <typeparam name="TValue">Dictionaryの値</typeparam>
    public class HookDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        #region ItemAdded, ItemChanged, ItemRemoved, ItemClear, DictionaryChanged イベント
        public class DictionaryEventArgs : EventArgs
        {
            public TKey Key { get; private set; }

            public DictionaryEventArgs(TKey key)
            {
                Key = key;
            }

            public DictionaryEventArgs()
            {
            }
        }

        /// <summary>
        /// Carries the key and the kind of change for DictionaryChanged; the parameterless form
        /// marks a Clear, where Key keeps its default value.
        /// </summary>
        public class DictionaryChangedEventArgs : DictionaryEventArgs
        {
            public DictionaryChangedType ChangedType { get; private set; }

            public DictionaryChangedEventArgs(TKey key, DictionaryChangedType changedType)
                : base(key)
            {

                ChangedType = changedType;
            }

            public DictionaryChangedEventArgs()
            {
                ChangedType = DictionaryChangedType.Clear;
            }
        }

        /// <summary>
        /// Dictionaryが更新されたときに発生するイベントのハンドラを表します
        /// </summary>
        public delegate void DictionaryEventHandler(
            object sender, DictionaryEventArgs e);

        /// <summary>
        /// DictionaryEntryが更新されたときに発生するイベントのハンドラを表します
        /// </summary>
        public delegate void DictionaryChangedEventHandler(
            object sender, DictionaryChangedEventArgs e);

        /// <summary>
        /// Dictionaryに要素が作成された時に発生するイベントです
        /// </summary>
        public event DictionaryEventHandler ItemAdded;
        /// <summary>
        /// Dictionaryの値が変更されたときに発生するイベントです
        /// </summary>
        public event DictionaryEventHandler ItemChanged;
        /// <summary>
        /// Dictionaryから要素が削除されたときに発生するイベントです
        /// </summary>
        public event DictionaryEventHandler ItemRemoved;
        /// <summary>
        /// Dictionaryの値がクリアされたときに発生するイベントです
        /// </summary>
        public event EventHandler ItemClear;
        /// <summary>
        /// Dictionaryが更新されたときに発生するイベントです
        /// </summary>
        public event DictionaryChangedEventHandler DictionaryChanged;

        #endregion

        /// <summary>
        /// The only storage; every event-raising path changes it before notifying.
        /// </summary>
        private Dictionary<TKey, TValue> _dic = new Dictionary<TKey, TValue>();

        #region イベント呼び出し用メソッド
        protected virtual void OnAdd(TKey key, TValue value)
        {
            // A duplicate key throws here, before any event, so listeners never hear of a failed
            // add.
            _dic.Add(key, value);

            if (ItemAdded != null)
                ItemAdded(this, new DictionaryEventArgs(key));

            if (DictionaryChanged != null)
                DictionaryChanged(this, new DictionaryChangedEventArgs(key, DictionaryChangedType.ItemAdded));
        }

        protected virtual void OnChange(TKey key, TValue value)
        {
            // Replaces the value without comparing it to the old one, so setting an equal value
            // still raises ItemChanged.
            _dic[key] = value;

            if (ItemChanged != null)
                ItemChanged(this, new DictionaryEventArgs(key));

            if (DictionaryChanged != null)
                DictionaryChanged(this, new DictionaryChangedEventArgs(key, DictionaryChangedType.ItemChanged));
        }

        protected virtual bool OnRemove(TKey key)
        {
            // Events fire only when a key was actually removed; removing a missing key just
            // returns false.
            bool removed = _dic.Remove(key);

            if (removed)
            {
                if (ItemRemoved != null)
                    ItemRemoved(this, new DictionaryEventArgs(key));

                if (DictionaryChanged != null)
                    DictionaryChanged(this, new DictionaryChangedEventArgs(key, DictionaryChangedType.ItemRemoved));
            }

            return removed;
        }

        protected virtual void OnClear()
        {
            // The events are raised even when the dictionary was already empty, and they carry no
            // keys.
            _dic.Clear();

            if (ItemClear != null)
                ItemClear(this, new EventArgs());

            if (DictionaryChanged != null)
                DictionaryChanged(this, new DictionaryChangedEventArgs());
        }
        #endregion

        #region IDictionary メンバ

        public void Add(TKey key, TValue value)
        {
            OnAdd(key, value);
        }

        public bool ContainsKey(TKey key)
        {
            return _dic.ContainsKey(key);
        }

        /// <summary>
        /// Live, read-only views of the inner dictionary: they reflect later changes and offer no
        /// way to change it past the events.
        /// </summary>
        public ICollection<TKey> Keys
        {
            get { return _dic.Keys; }
        }

        public bool Remove(TKey key)
        {
            return OnRemove(key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _dic.TryGetValue(key, out value);
        }

        public ICollection<TValue> Values
        {
            get { return _dic.Values; }
        }

        public virtual TValue this[TKey key]
        {
            get { return _dic[key]; }
            set
            {
                // Chooses the event by whether the key exists: setting d["a"] on a dictionary
                // without "a" raises ItemAdded, and setting it again raises ItemChanged.
                if (_dic.ContainsKey(key))
                {
                    OnChange(key, value);
                }
                else
                {
                    OnAdd(key, value);
                }
            }
        }

        #endregion

        #region ICollection<KeyValuePair<TKey,TValue>> メンバ

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            OnClear();
        }

        /// <summary>
        /// Matches only when the key exists and its value equals item.Value by the default equality
        /// comparer.
        /// </summary>
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)_dic).Contains(item);
        }

        /// <summary>
        /// Copies the entries as a plain read, raising no events.
        /// </summary>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)_dic).CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _dic.Count; }
        }

        public bool IsReadOnly
        {
            get { return ((ICollection<KeyValuePair<TKey, TValue>>)_dic).IsReadOnly; }
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // Removes only when both key and value match, as Contains compares them.
            return Contains(item) && Remove(item.Key);
        }
        #endregion

        #region IEnumerable<KeyValuePair<TKey,TValue>> メンバ

        /// <summary>
        /// Adding a key while this enumerator is in use makes its next step throw
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _dic.GetEnumerator();
        }

        #endregion

        #region IEnumerable メンバ

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((System.Collections.IEnumerable)_dic).GetEnumerator();
        }

        #endregion
    }
}
