/*
 * Builds the bookshelf's folder tree. A base folder, when it is constructed, scans its directory
 * on disk, creates child items by reflection, keeps those children ordered among its tree nodes,
 * and passes update, schedule and compaction calls down to them. Each concrete folder uses
 * attributes to choose which child types it reads and the order in which those types sort. The
 * tag-list folder instead builds its children from the distinct tags stored in the database. It
 * indexes them by normalised tag text, keeps that index in step with renames and removals, relays
 * cancellable events, and saves tag colours in its header. The root folder creates the fixed
 * system items and folders and exposes each one as a property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Security;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace HondanaSan
{
    public class BaseBookFolder : HeaderBookItems
    {
        /// <summary>
        /// True for the whole of ReadChild, so items added while reading from disk are not sorted
        /// one by one and keep the order in which reading produces them.
        /// </summary>
        private bool _readingChildren;


        /// <summary>
        /// Recomputed by reflection on every read. A null value means the class names no read
        /// types; the same array also serves as the sort order for child types.
        /// </summary>
        public System.Type[] Types
        {
            get
            {
                return GetReadType();
            }
        }

        /// <summary>
        /// Handlers are attached before ReadChild so that items created while reading are also
        /// hooked for title changes. ReadChild runs before any derived constructor body, so state
        /// set in such a body is not yet present while reading.
        /// </summary>
        public BaseBookFolder(string name, BaseBookFolder parent)
            : base(name, parent)
        {
            Items.ItemAdded += Items_ItemAdded;
            Items.ItemRemoved += Items_ItemRemoved;
            ReadChild();
        }

        #region Prop

        public override BookItemElementName StorageElementType
        {
            get { return BookItemElementName.Empty; }
        }

        public override BookItemElementName KeyElementType
        {
            get { return BookItemElementName.Empty; }
        }

        /// <summary>
        /// Shows the number of direct children.
        /// </summary>
        public override string SubText
        {
            get { return Items.Count.ToString(); }
        }

        #endregion

        #region Method Info

        [BookItemsMethodInfo("まとめて更新")]
        public override void Update()
        {
            foreach (BaseBookItems i in Items)
                i.Update();
        }

        /// <summary>
        /// With a non-zero span, the loop stops at the first child that reports true and returns
        /// true, so later children are not visited. With TimeSpan.Zero every child is visited and
        /// the result is always false.
        /// </summary>
        [BookItemsMethodInfo("まとめてスケジュールを強制実行")]
        public override bool ScheduleUpdate(TimeSpan span)
        {
            foreach (BaseBookItems i in Items)
                if (i.ScheduleUpdate(span) && span != TimeSpan.Zero)
                    return true;
            return false;
        }

        [BookItemsMethodInfo("まとめてコンパクション")]
        public override void Compaction()
        {
            foreach (BaseBookItems i in Items)
                i.Compaction();
        }

        #endregion

        #region Read

        /// <summary>
        /// The default overload of Attribute.GetCustomAttribute also searches base classes, so a
        /// subclass without its own attribute uses its parent's list.
        /// </summary>
        public Type[] GetReadType()
        {
            BookFolderReadTypeAttribute attr = Attribute.GetCustomAttribute(GetType(), typeof(BookFolderReadTypeAttribute)) as BookFolderReadTypeAttribute;
            if (attr == null)
                return null;

            return attr.types;
        }

        /// <summary>
        /// A null type list means no restriction. For example, BookFolder accepts SearchBookItems,
        /// while TemporaryBookFolder does not accept BookFolder because that type is not in its
        /// list.
        /// </summary>
        public bool IsCreatableType(Type type)
        {
            if (Types == null)
                return true;
            else
                return Array.FindIndex(Types, t => t == type) >= 0;
        }

        /// <summary>
        /// Reading runs only when this class's create attribute sets directory. A first pass
        /// handles directory-backed child types and a second handles file-backed ones, so
        /// subfolders are created before files. Within one type, entries are created in name order
        /// and duplicate names are dropped. Any failure to construct one entry is swallowed so the
        /// remaining entries are still read.
        /// </summary>
        private void ReadChild()
        {
            try
            {
                _readingChildren = true;
                // Folders whose create attribute does not set directory, such as the tag list,
                // skip disk reading entirely.
                BookItemsCreateAttribute attr = BaseBookItems.GetCreateAttribute(this.GetType());
                if (attr != null && attr.directory)
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(FilePath);

                    Type[] types = GetReadType();
                    if (types == null)
                        types = Assembly.GetExecutingAssembly().GetTypes();

                    foreach (Type type in types)
                    {
                        if (type.IsSubclassOf(typeof(BaseBookItems)))
                        {
                            // Inheritance is off here, so a subclass that lacks its own create
                            // attribute is not read, even if its base class has one.
                            BookItemsCreateAttribute childAttr = (BookItemsCreateAttribute)Attribute.GetCustomAttribute(type, typeof(BookItemsCreateAttribute), false);
                            if (childAttr != null && childAttr.directory)
                            {
                                // Only types with a (string, BaseBookFolder) constructor can be
                                // read; all other types are skipped.
                                ConstructorInfo con = type.GetConstructor(new Type[] { typeof(string), typeof(BaseBookFolder) });
                                if (con != null)
                                {
                                    SortedList<string, object> names = new SortedList<string, object>();

                                    // With extension "folder", the pattern "*.folder" matches
                                    // "Comics.folder", and the constructor is then given "Comics"
                                    // with the extension removed.
                                    foreach (DirectoryInfo entry in dirInfo.GetDirectories(string.Format("*.{0}", childAttr.extension)))
                                    {
                                        try { names.Add(entry.Name, null); }
                                        catch { }
                                    }

                                    foreach (KeyValuePair<string, object> name in names)
                                    {
                                        try
                                        {
                                            // No reference to the new object is kept by this loop;
                                            // the child's constructor receives this folder as its
                                            // parent.
                                            con.Invoke(new object[] { Path.GetFileNameWithoutExtension(name.Key), this });
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }

                    // The second pass repeats the same steps for file-backed types, reading files
                    // instead of subdirectories.
                    foreach (Type type in types)
                    {
                        if (type.IsSubclassOf(typeof(BaseBookItems)))
                        {
                            BookItemsCreateAttribute childAttr = (BookItemsCreateAttribute)Attribute.GetCustomAttribute(type, typeof(BookItemsCreateAttribute), false);
                            if (childAttr != null && !childAttr.directory)
                            {
                                ConstructorInfo con = type.GetConstructor(new Type[] { typeof(string), typeof(BaseBookFolder) });
                                if (con != null)
                                {
                                    SortedList<string, object> names = new SortedList<string, object>();

                                    foreach (FileInfo entry in dirInfo.GetFiles(string.Format("*.{0}", childAttr.extension)))
                                    {
                                        try { names.Add(entry.Name, null); }
                                        catch { }
                                    }

                                    foreach (KeyValuePair<string, object> name in names)
                                    {
                                        try
                                        {
                                            con.Invoke(new object[] { Path.GetFileNameWithoutExtension(name.Key), this });
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Reset in finally, so items added later are sorted even if reading throws.
                _readingChildren = false;
            }
        }

        /// <summary>
        /// Each added item is hooked for renames so the folder can re-sort it. Items_ItemRemoved
        /// unhooks the handler again.
        /// </summary>
        private void Items_ItemAdded(object sender, BookItemsCollection.ItemEventArgs e)
        {
            e.Items.TitleChanged += Items_TitleChanged;
            OnItemAdded(e.Items);
        }

        private void Items_ItemRemoved(object sender, BookItemsCollection.ItemEventArgs e)
        {
            e.Items.TitleChanged -= Items_TitleChanged;
            OnItemRemoved(e.Items);
        }

        private void Items_TitleChanged(object sender, EventArgs e)
        {
            OnItemTitleChanged((BaseBookItems)sender);
        }

        /// <summary>
        /// During ReadChild, sorting is skipped and items keep their reading order.
        /// </summary>
        protected virtual void OnItemAdded(BaseBookItems item)
        {
            if (!_readingChildren)
                Sort(item);
        }

        protected virtual void OnItemRemoved(BaseBookItems item)
        {
        }

        protected virtual void OnItemTitleChanged(BaseBookItems item)
        {
            Sort(item);
        }

        /// <summary>
        /// Moves the item to the slot the comparer chooses among its siblings. The array of the
        /// other nodes has Count - 1 slots, which assumes the item is already in the collection.
        /// The binary search relies on those other nodes being in comparer order. System items are
        /// never moved, and any exception is swallowed, leaving the item where it was.
        /// </summary>
        private void Sort(BaseBookItems item)
        {
            try
            {
                if (!item.IsSystem)
                {
                    TreeNodeCollection col = Nodes;

                    TreeNode[] nodes = new TreeNode[col.Count - 1];
                    int j = 0;
                    foreach (TreeNode i in col)
                    {
                        if (i != item)
                            nodes[j++] = i;
                    }

                    int index = Array.BinarySearch(nodes, item, new BookItemsItemComparer(Types));
                    // BinarySearch returns the bitwise complement of the insertion point when no
                    // equal element is found, so for a negative result ~index is that insertion
                    // point: -3 gives 2. A non-negative result (an equal element found) is used as
                    // it is, so the item lands just before the match.
                    index = index < 0 ? ~index : index;
                    // Because the search ran over the siblings without the item, the index is
                    // valid for the collection once the item is removed. Example: for [A, C, B]
                    // with B at index 2, searching [A, C] gives -2, so index becomes 1; B is
                    // removed and reinserted, giving [A, B, C].
                    if (index != item.Index)
                    {
                        col.Remove(item);
                        col.Insert(index, item);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// System items compare equal to everything. Items of different types are ordered by each
        /// type's position in the list; a type not in the list gets -1 and sorts first. Items of
        /// the same type are ordered by node text using string.CompareTo. Example: under
        /// BookFolder's list, a BookFolder (0) sorts before a SearchBookItems (1).
        /// </summary>
        public class BookItemsItemComparer : IComparer
        {
            private List<Type> _types = new List<Type>();

            public BookItemsItemComparer(Type[] types)
            {
                foreach (Type i in types)
                    _types.Add(i);
            }

            public int Compare(object x, object y)
            {
                BaseBookItems[] items = new BaseBookItems[] { (BaseBookItems)x, (BaseBookItems)y };

                if (items[0].IsSystem || items[1].IsSystem)
                    return 0;

                if (items[0].GetType() != items[1].GetType())
                {
                    int x_index = _types.IndexOf(items[0].GetType());
                    int y_index = _types.IndexOf(items[1].GetType());
                    return x_index.CompareTo(y_index);
                }
                return ((TreeNode)x).Text.CompareTo(((TreeNode)y).Text);
            }
        }

        #endregion
    }

    #region Folder

    /// <summary>
    /// Reads subdirectories with the "temporary" extension. It accepts only the three listed search
    /// types, and they sort in the listed order.
    /// </summary>
    [BookItemsCreate(extension = "temporary", directory = true)]
    [BookFolderReadType(
        typeof(SearchBookItems),
        typeof(EANSearchBookItems),
        typeof(LocalSearchBookItems))]
    [BookItemsIcon(imageKey = "Folder")]
    public class TemporaryBookFolder : BaseBookFolder
    {
        public TemporaryBookFolder(string name, BaseBookFolder parent)
            : base(name, parent)
        {
        }
    }

    /// <summary>
    /// Can contain further BookFolders. The listed order sets the sort: subfolders first, then the
    /// search types, favourites, and local search.
    /// </summary>
    [BookItemsIcon(imageKey = "Folder")]
    [BookItemsCreate(extension = "folder", directory = true)]
    [BookFolderReadType(
        typeof(BookFolder),
        typeof(SearchBookItems),
        typeof(EANSearchBookItems),
        typeof(FavoriteBookItems),
        typeof(LocalSearchBookItems))]
    public class BookFolder : BaseBookFolder
    {
        public BookFolder(string name, BaseBookFolder parent)
            : base(name, parent)
        {
        }
    }

    /// <summary>
    /// Its create attribute does not set directory, so the base class reads nothing from disk;
    /// children come from the database instead. Header data is stored at the folder's own FilePath.
    /// </summary>
    [BookItemsCreate(extension = "taglist")]
    [BookItemsIcon(imageKey = "Folder")]
    [BookFolderReadType(typeof(SyncTagBookItems))]
    public class TagListBookFolder : BaseBookFolder
    {
        /// <summary>
        /// Keyed by TagTextBuilder.TagTextRegular of each tag's title. Every lookup must use that
        /// normalised form, or it will miss.
        /// </summary>
        private Dictionary<string, SyncTagBookItems> _tagDictionary = new Dictionary<string, SyncTagBookItems>();

        /// <summary>
        /// Yields in Dictionary enumeration order, which is not the sorted order used when the tags
        /// were created.
        /// </summary>
        public IEnumerable<string> TagTexts
        {
            get
            {
                foreach (KeyValuePair<string, SyncTagBookItems> i in _tagDictionary)
                    yield return i.Value.Tag;
            }
        }

        public IEnumerable<SyncTagBookItems> Tags
        {
            get
            {
                foreach (KeyValuePair<string, SyncTagBookItems> i in _tagDictionary)
                    yield return i.Value;
            }
        }

        /// <summary>
        /// TagItemRemoving and TagItemTitleChanging are cancellable; a cancel set by a listener is
        /// copied back onto the tag item's own event arguments.
        /// </summary>
        public event TagItemCancelEventHandler TagItemRemoving;
        public event TagItemEventHandler TagItemRemoved;
        public event TagTextChangingEventHandler TagItemTitleChanging;
        public event TagTextChangedEventHandler TagItemTitleChanged;

        /// <summary>
        /// Stays false during construction, so colours applied while reading the header do not
        /// trigger a header write.
        /// </summary>
        private bool _tagsInitialized;

        /// <summary>
        /// サーバにいるアイテムの全タグを検索し、存在するタグを全て登録する。
        /// </summary>
        public TagListBookFolder(string name, BaseBookFolder parent)
            : base(name, parent)
        {
            // ExecuteReader needs ReadConnection to be open already. Each row is one distinct
            // value of the Tag column, and a single value can hold several space-separated tags.
            DbConnection rc = MySettings.Instance.ReadConnection;
            DbCommand cmd = rc.CreateCommand();
            cmd.CommandText = "SELECT Tag FROM [Items] GROUP BY Tag;";

            DbDataReader dr = cmd.ExecuteReader();

            /*
             * 普通に使えない文字を修正する為にフィルタリングした結果の正規表現文字列
             * 変換前の検索語
             * この２つをソートありの辞書に加える。
             */
            SortedDictionary<string, string> sortedTags = new SortedDictionary<string, string>();
            while (dr.Read())
            {
                string tagText = dr[0] as string;
                if (!string.IsNullOrEmpty(tagText))
                {
                    // Example: "comic  sf" splits into "comic" and "sf"; the double space yields
                    // no empty entry.
                    string[] tags = tagText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string tag in tags)
                    {
                        try
                        {
                            // The key is the normalised text and the value is the raw tag. When
                            // two raw tags normalise to the same key, Add throws and the first one
                            // seen is kept.
                            sortedTags.Add(TagTextBuilder.TagTextRegular(tag), tag);
                        }
                        catch { }
                    }
                }
            }
            dr.Close();
            cmd.Dispose();

            // Tags are created in sorted order of their normalised keys; the new objects are not
            // kept here.
            foreach (KeyValuePair<string, string> i in sortedTags)
            {
                new SyncTagBookItems(i.Value, this);
            }

            // The header is read after the tags exist, so its colour entries can find them.
            ReadHeader();

            _tagsInitialized = true;
        }

        protected override string HeaderFile
        {
            get { return this.FilePath; }
        }

        /// <summary>
        /// Adds one entry per coloured tag, with key "TagColor_" plus the title and the colour in
        /// HTML form; uncoloured tags are left out.
        /// </summary>
        protected override Dictionary<string, string> OnWriteHeader()
        {
            Dictionary<string, string> headers = base.OnWriteHeader();
            foreach (SyncTagBookItems i in Tags)
            {
                if (i.Color != Color.Empty)
                    headers.Add("TagColor_" + i.Title, ColorTranslator.ToHtml(i.Color));
            }
            return headers;
        }

        protected override void OnReadHeader(string key, string value)
        {
            // The prefix "TagColor_" is nine characters, so Substring(9) turns "TagColor_sf" into
            // "sf". An unknown tag or an unreadable colour throws, and the exception is swallowed.
            // Every key, including colour keys, is still passed to the base class.
            if (key.StartsWith("TagColor_"))
            {
                try
                {
                    if (_tagDictionary.Count != 0)
                    {
                        string tag = key.Substring(9);
                        if (!string.IsNullOrEmpty(tag))
                        {
                            Color c = ColorTranslator.FromHtml(value);
                            // The header holds the raw title, so it is normalised like the
                            // dictionary's keys before the lookup.
                            SyncTagBookItems item = _tagDictionary[TagTextBuilder.TagTextRegular(tag)];
                            item.Color = c;
                        }
                    }
                }
                catch
                {
                }
            }
            base.OnReadHeader(key, value);
        }

        /// <summary>
        /// Registers a tag item under its normalised title. A clash with an existing key is
        /// rethrown as a plain Exception before any handler is attached. The five handlers attached
        /// afterwards are all detached again in Tag_RemovedItems.
        /// </summary>
        public void OnTagItemAdded(SyncTagBookItems item)
        {
            try
            {
                _tagDictionary.Add(TagTextBuilder.TagTextRegular(item.Title), item);
            }
            catch (ArgumentException)
            {
                throw new Exception("既に同名のタグがあります｡");
            }

            item.TitleChanged += Tag_TitleChanged;
            item.TitleChanging += Tag_TitleChanging;
            item.RemovedItems += Tag_RemovedItems;
            item.RemovingItems += Tag_RemovingItems;
            item.ColorChanged += Tag_ColorChanged;
        }

        /// <summary>
        /// Leaves a change that is already cancelled untouched. Otherwise it refuses a new title
        /// whose normalised form belongs to a different tag; normalising to the tag's own key is
        /// allowed. It then lets folder listeners veto the change.
        /// </summary>
        private void Tag_TitleChanging(object sender, BaseBookItems.TitleChangingEventArgs e)
        {
            if (!e.Cancel)
            {
                SyncTagBookItems item = null;
                _tagDictionary.TryGetValue(TagTextBuilder.TagTextRegular(e.Title), out item);
                if (item != null && item != (SyncTagBookItems)sender)
                    e.Cancel = true;

                if (!e.Cancel && TagItemTitleChanging != null)
                {
                    TagTextChangingEventArgs arg = new TagTextChangingEventArgs((SyncTagBookItems)sender, e.Title);
                    TagItemTitleChanging(this, arg);

                    if (arg.Cancel)
                        e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The title has already changed, so the old key cannot be derived from it and is found by
        /// scanning the values instead. The changed-event's Title carries that old normalised key,
        /// not the old raw title, or null if no key was found.
        /// </summary>
        private void Tag_TitleChanged(object sender, EventArgs e)
        {
            SyncTagBookItems item = (SyncTagBookItems)sender;
            string oldKey = null;
            foreach (KeyValuePair<string, SyncTagBookItems> i in _tagDictionary)
            {
                if (item == i.Value)
                    oldKey = i.Key;
            }

            if (!string.IsNullOrEmpty(oldKey))
                _tagDictionary.Remove(oldKey);
            // Add throws if the new key is already taken; colliding titles are refused in
            // Tag_TitleChanging.
            _tagDictionary.Add(TagTextBuilder.TagTextRegular(item.Title), item);

            if (TagItemTitleChanged != null)
                TagItemTitleChanged(this, new TagTextChangedEventArgs(item, oldKey));
        }

        /// <summary>
        /// Passes the removal to folder listeners so they can veto it; a removal that is already
        /// cancelled is not passed on.
        /// </summary>
        private void Tag_RemovingItems(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!e.Cancel && TagItemRemoving != null)
            {
                TagItemCancelEventArgs arg = new TagItemCancelEventArgs((SyncTagBookItems)sender);
                TagItemRemoving(this, arg);

                if (arg.Cancel)
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Detaches every handler and drops the entry under the tag's current normalised title,
        /// then tells folder listeners.
        /// </summary>
        private void Tag_RemovedItems(object sender, EventArgs e)
        {
            SyncTagBookItems item = (SyncTagBookItems)sender;

            item.TitleChanged -= Tag_TitleChanged;
            item.TitleChanging -= Tag_TitleChanging;
            item.RemovedItems -= Tag_RemovedItems;
            item.RemovingItems -= Tag_RemovingItems;
            item.ColorChanged -= Tag_ColorChanged;
            _tagDictionary.Remove(TagTextBuilder.TagTextRegular(item.Title));

            if (TagItemRemoved != null)
                TagItemRemoved(this, new TagItemEventArgs(item));
        }

        /// <summary>
        /// Saves colours only after construction is complete.
        /// </summary>
        private void Tag_ColorChanged(object sender, EventArgs e)
        {
            if (_tagsInitialized)
                WriteHeader();
        }

        /// <summary>
        /// TagContains and GetTag do no normalising, so callers must pass a key that is already
        /// normalised. GetTagColor normalises for itself.
        /// </summary>
        public bool TagContains(string tag)
        {
            return _tagDictionary.ContainsKey(tag);
        }

        public SyncTagBookItems GetTag(string tag)
        {
            SyncTagBookItems item = null;
            _tagDictionary.TryGetValue(tag, out item);
            return item;
        }

        /// <summary>
        /// Normalises the whole tag text, splits it into tags, and returns the colour of the first
        /// tag that is both known and coloured, or Color.Empty. Example: for "a b" where only b has
        /// a colour, b's colour is returned. TryGetValue sets item to null on a miss, so no stale
        /// value carries over between iterations.
        /// </summary>
        public Color GetTagColor(string tagText)
        {
            string[] tags = TagTextBuilder.GetTags(TagTextBuilder.TagTextRegular(tagText));
            if (tags.Length > 0)
            {
                SyncTagBookItems item = null;
                foreach (string i in tags)
                {
                    this._tagDictionary.TryGetValue(i, out item);
                    if (item != null && item.Color != Color.Empty)
                        return item.Color;
                }
            }
            return Color.Empty;
        }

        #region イベント･デリゲート

        public delegate void TagTextChangedEventHandler(object sender, TagTextChangedEventArgs e);
        public delegate void TagTextChangingEventHandler(object sender, TagTextChangingEventArgs e);
        public delegate void TagItemCancelEventHandler(object sender, TagItemCancelEventArgs e);
        public delegate void TagItemEventHandler(object sender, TagItemEventArgs e);

        /// <summary>
        /// Carries the tag item that was removed.
        /// </summary>
        public class TagItemEventArgs : EventArgs
        {
            private SyncTagBookItems _items;

            public SyncTagBookItems Items
            {
                get { return _items; }
            }

            public TagItemEventArgs(SyncTagBookItems items)
            {
                this._items = items;
            }
        }

        /// <summary>
        /// Carries the tag item whose removal can be cancelled.
        /// </summary>
        public class TagItemCancelEventArgs : System.ComponentModel.CancelEventArgs
        {
            private SyncTagBookItems _items;

            public SyncTagBookItems Items
            {
                get { return _items; }
            }

            public TagItemCancelEventArgs(SyncTagBookItems items)
            {
                this._items = items;
            }
        }

        /// <summary>
        /// Carries the tag item and its proposed new title.
        /// </summary>
        public class TagTextChangingEventArgs : System.ComponentModel.CancelEventArgs
        {
            private SyncTagBookItems _items;
            private string _title;

            public SyncTagBookItems Items
            {
                get { return _items; }
            }

            public string Title
            {
                get { return _title; }
            }

            public TagTextChangingEventArgs(SyncTagBookItems items, string title)
            {
                this._items = items;
                this._title = title;
            }
        }

        /// <summary>
        /// As raised by Tag_TitleChanged, Title holds the old normalised key.
        /// </summary>
        public class TagTextChangedEventArgs : EventArgs
        {
            private SyncTagBookItems _items;
            private string _title;

            public SyncTagBookItems Items
            {
                get { return _items; }
            }

            public string Title
            {
                get { return _title; }
            }

            public TagTextChangedEventArgs(SyncTagBookItems items, string title)
            {
                this._items = items;
                this._title = title;
            }
        }

        #endregion
    }

    /// <summary>
    /// マイ本棚内でのルートフォルダです。
    /// </summary>
    [BookFolderReadType]
    [BookItemsIcon(imageKey = "Folder")]
    [BookItemsCreate(extension = "root", directory = true)]
    public class RootBookFolder : BaseBookFolder
    {
        /// <summary>
        /// Each of these properties is set only in the constructor.
        /// </summary>
        private CartBookItems _cartItems;
        public CartBookItems CartItems
        {
            get { return _cartItems; }
            private set { _cartItems = value; }
        }

        private NewBookItems _newItems;
        public NewBookItems NewItems
        {
            get { return _newItems; }
            private set { _newItems = value; }
        }

        private CheckBookItems _checkItems;
        public CheckBookItems CheckItems
        {
            get { return _checkItems; }
            private set { _checkItems = value; }
        }

        private TemporaryBookFolder _temporaryFolder;
        public TemporaryBookFolder TemporaryFolder
        {
            get { return _temporaryFolder; }
            private set { _temporaryFolder = value; }
        }

        private BookFolder _itemFolder;
        public BookFolder ItemFolder
        {
            get { return _itemFolder; }
            private set { _itemFolder = value; }
        }

        private DataBaseBookItems _dataBaseItems;

        public DataBaseBookItems DataBaseItems
        {
            get { return _dataBaseItems; }
            private set { _dataBaseItems = value; }
        }

        private TagListBookFolder _tagListFolder;

        public TagListBookFolder TagListFolder
        {
            get { return _tagListFolder; }
            private set { _tagListFolder = value; }
        }
        
        /// <summary>
        /// The base constructor runs first and reads the root directory, because the root's create
        /// attribute sets directory. The body then creates the fixed children in order: cart, new,
        /// watch, database, tag list, temporary, and Items. Each cast assumes CreateObject returns
        /// the requested type.
        /// </summary>
        public RootBookFolder()
            : base("Book", null)
        {
            CartItems = (CartBookItems)BaseBookItems.CreateObject(typeof(CartBookItems), this, "カート", true);
            CartItems.InformationText = "ローカルカートです。\n\r検索リストからドラッグでアイテムを追加できます。\n\rカートはダブルクリックでAmazonへ送れます。";

            NewItems = (NewBookItems)BaseBookItems.CreateObject(typeof(NewBookItems), this, "新作", true);
            NewItems.InformationText = "新作チェックによって発見された新作が保存されています。";

            CheckItems = (CheckBookItems)BaseBookItems.CreateObject(typeof(CheckBookItems), this, "アイテム監視", true);
            CheckItems.InformationText = "値段監視などをしたいアイテムをここにドラッグすると、監視対象になります。\n\r監視する項目はオプションで変更することが出来ます。";

            DataBaseItems = (DataBaseBookItems)BaseBookItems.CreateObject(typeof(DataBaseBookItems), this, "データベース", true);
            DataBaseItems.InformationText = "データベース内の全アイテムです。";
            
            TagListFolder = (TagListBookFolder)BaseBookItems.CreateObject(typeof(TagListBookFolder), this, "タグ一覧", true);
            TagListFolder.InformationText = "データベース内で使用されているタグの一覧です。\n\r削除やタイトルの変更でデータベース内のタグを操作できます。";

            TemporaryFolder = (TemporaryBookFolder)BaseBookItems.CreateObject(typeof(TemporaryBookFolder), this, "一時アイテム", true);
            TemporaryFolder.InformationText = "ここのアイテムは、タブから削除されるとそのまま一緒に削除されます。\n\r保存したい場合、Itemsにドラッグするか、右クリックメニューから[このアイテムを保存する]を選択してください。";

            // Unlike the other fixed children, the Items folder is given no information text.
            ItemFolder = (BookFolder)BaseBookItems.CreateObject(typeof(BookFolder), this, "Items", true);
        }
    }
    #endregion
}
