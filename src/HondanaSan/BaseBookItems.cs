/*
 * Defines the tree node that every folder and list on the bookshelf derives from, each backed by a
 * file or directory under its parent's path. CreateObject builds subclasses by reflection and
 * passes the system flag to the constructor through a thread-static field, and the constructor
 * registers the new node with its parent last. Renaming, MoveTo and Dispose move or delete the
 * backing main and sub files to match the tree. Writes are queued per key and flushed by
 * DequeueFileWriteQueue unless SuspendFileWrite is above zero. Row data lives in a DataTable built
 * lazily from BookItemElementName flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace HondanaSan
{
    /// <summary>
    /// マイ本棚のツリーに並ぶ全てのフォルダ･リストの基底クラスです｡
    /// ノード自身がツリーノードで､子アイテムはItemsで扱います｡
    /// </summary>
    public abstract class BaseBookItems : TreeNode
    {
        #region 入れ子の型

        /// <summary>
        /// FileWriteQueueに積まれる書き込み要求です｡
        /// </summary>
        public interface IFileWriteRequest
        {
            /// <summary>
            /// A request leaves the queue only after Write returns normally; if it throws,
            /// SearchManager.OnFileWriteException decides whether to retry it or stop.
            /// </summary>
            void Write();
        }

        public delegate void TitleChangingEventHandler(object sender, TitleChangingEventArgs e);

        /// <summary>
        /// Title holds the proposed name; a handler that sets Cancel makes the Title setter throw
        /// instead of renaming.
        /// </summary>
        public class TitleChangingEventArgs : CancelEventArgs
        {
            private string _title;

            /// <summary>
            /// 変更後のタイトル
            /// </summary>
            public string Title
            {
                get { return _title; }
            }

            public TitleChangingEventArgs(string title)
            {
                _title = title;
            }
        }

        #endregion

        /// <summary>
        /// CreateObjectがシステムアイテムを作成中であることをコンストラクタに伝えます｡
        /// </summary>
        [ThreadStatic]
        private static bool _creatingSystem;

        /// <summary>
        /// Fixed once in the constructor; when true, the Title setter, MoveTo and Dispose all
        /// throw.
        /// </summary>
        private bool _isSystem;
        /// <summary>
        /// For the root this keeps MySettings.BookPath; for other items FilePath rebuilds it from
        /// the parent on every read.
        /// </summary>
        private string _filePath;
        private BookItemsCollection _items;
        private DataTable _table;
        /// <summary>
        /// Counter rather than flag, so nested suspend and resume pairs only flush when the
        /// outermost one ends.
        /// </summary>
        private int _suspendFileWrite;
        /// <summary>
        /// A dictionary, so at most one pending request exists per key.
        /// </summary>
        private Dictionary<string, IFileWriteRequest> _fileWriteQueue = new Dictionary<string, IFileWriteRequest>();

        protected BaseBookItems(string name, BaseBookFolder parent)
        {
            // 親への登録(並べ替え)より前に確定させる
            _isSystem = _creatingSystem;
            // Clearing the flag at once means later constructions on this thread, including any
            // the derived constructor body starts, are not marked as system.
            _creatingSystem = false;

            Text = name;
            _items = new BookItemsCollection(Nodes);
            // A non-root item's path is the parent path, a backslash, the name and any extension
            // from the create attribute.
            _filePath = parent == null ? MySettings.BookPath : GetFilePath(parent.FilePath, GetType(), name);

            BookItemsIconAttribute icon = Attribute.GetCustomAttribute(GetType(), typeof(BookItemsIconAttribute)) as BookItemsIconAttribute;
            if (icon != null)
            {
                ImageKey = icon.imageKey;
                SelectedImageKey = icon.imageKey;
            }

            BookItemsCreateAttribute attr = GetCreateAttribute(GetType());
            // A directory is created only for types whose create attribute sets the directory
            // flag.
            if (attr != null && attr.directory)
                Directory.CreateDirectory(_filePath);

            // Registration comes last so the parent sees a node whose path, icon and system flag
            // are already set.
            if (parent != null)
                parent.Items.Add(this);
        }

        #region 作成

        public static RootBookFolder CreateRoot()
        {
            return new RootBookFolder();
        }

        /// <summary>
        /// parentの下にtypeのアイテムを作成します｡システムアイテム以外は名前を重ならないように変えます｡
        /// </summary>
        public static BaseBookItems CreateObject(Type type, BaseBookItems parent, string name, bool isSystem)
        {
            BaseBookFolder folder = parent as BaseBookFolder;
            // The parent must be a folder; system items skip both the IsCreatableType check and
            // unique naming, so they keep the name exactly as given.
            if (folder == null || (!isSystem && !folder.IsCreatableType(type)))
                throw new Exception("ここには作成できません｡");
            if (!isSystem)
                name = GetUniqueName(folder, type, name);

            // Subclasses therefore need a public constructor taking (string, BaseBookFolder).
            ConstructorInfo con = type.GetConstructor(new Type[] { typeof(string), typeof(BaseBookFolder) });
            // Thread-static, so only a constructor running on this thread can read it; the finally
            // block clears it even when the constructor throws.
            _creatingSystem = isSystem;
            try
            {
                return (BaseBookItems)con.Invoke(new object[] { name, folder });
            }
            catch (TargetInvocationException e)
            {
                // Unwraps the reflection wrapper so callers see the constructor's own exception.
                throw e.InnerException;
            }
            finally
            {
                _creatingSystem = false;
            }
        }

        protected static BookItemsCreateAttribute GetCreateAttribute(Type type)
        {
            return Attribute.GetCustomAttribute(type, typeof(BookItemsCreateAttribute), false) as BookItemsCreateAttribute;
        }

        /// <summary>
        /// With parent "C:\Books", name "X" and extension "xml" this gives "C:\Books\X.xml"; with
        /// no attribute or an empty extension it gives "C:\Books\X".
        /// </summary>
        private static string GetFilePath(string parentPath, Type type, string name)
        {
            BookItemsCreateAttribute attr = GetCreateAttribute(type);
            if (attr == null || string.IsNullOrEmpty(attr.extension))
                return parentPath + "\\" + name;
            return parentPath + "\\" + name + "." + attr.extension;
        }

        /// <summary>
        /// ファイル名に使えない文字を置き換え､既にあるファイルや兄弟と重なる場合は｢名前 (2)｣のようにします｡
        /// </summary>
        private static string GetUniqueName(BaseBookFolder folder, Type type, string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            // Both path separators are replaced explicitly as well, so a name can never add a
            // directory level.
            name = name.Replace('\\', '_').Replace('/', '_');

            string title = name;
            // "A" is tried first, then "A (2)", "A (3)" and so on; the suffix is always added to
            // the cleaned base name, so suffixes never stack.
            for (int i = 2; ; i++)
            {
                string path = GetFilePath(folder.FilePath, type, title);
                bool used = File.Exists(path) || Directory.Exists(path);
                // Siblings are compared by path as well, which catches items whose files do not
                // exist on disk.
                foreach (BaseBookItems item in folder.Items)
                    used |= item.FilePath == path;
                if (!used)
                    return title;
                title = string.Format("{0} ({1})", name, i);
            }
        }

        #endregion

        #region 仮想メンバ

        /// <summary>
        /// 格納する値の種類
        /// </summary>
        public virtual BookItemElementName StorageElementType
        {
            // By default only the key element is stored, so CreateDataTable gets the same flags
            // twice.
            get { return KeyElementType; }
        }

        /// <summary>
        /// データ行のキーとなる値の種類
        /// </summary>
        public virtual BookItemElementName KeyElementType
        {
            get { return BookItemElementName.Empty; }
        }

        /// <summary>
        /// ツリーでタイトルの右に表示する文字列
        /// </summary>
        public virtual string SubText
        {
            get { return string.Empty; }
        }

        public virtual Color SubTextColor
        {
            // Orange while IsUpdate is true, otherwise blue.
            get { return IsUpdate ? Color.Orange : Color.Blue; }
        }

        /// <summary>
        /// 検索パネルに表示する検索条件
        /// </summary>
        public virtual ItemSearchRequest ItemSearchRequest
        {
            get { return ItemSearchRequest.DefaultRequest; }
        }

        public abstract void Update();

        /// <summary>
        /// 前回からspan以上経っていれば定期処理を行います｡実行した場合はtrueを返します｡
        /// </summary>
        public virtual bool ScheduleUpdate(TimeSpan span)
        {
            // The base item never runs scheduled work.
            return false;
        }

        public virtual void Compaction()
        {
        }

        /// <summary>
        /// 他のリストのデータ行を追加します｡
        /// </summary>
        public virtual void AddItem(DataRow row)
        {
        }

        /// <summary>
        /// データ行の情報を取得し直します｡keyはSearchManagerの要求キーです｡
        /// </summary>
        public abstract void UpdateItem(DataRow row, object key);

        /// <summary>
        /// データテーブルが作成された時に一度だけ呼ばれます｡
        /// </summary>
        protected virtual void OnAttachTable(DataTable table)
        {
        }

        /// <summary>
        /// データテーブルが表示される度に呼ばれます｡
        /// </summary>
        protected virtual void OnViewTable(DataTable table)
        {
        }

        #endregion

        #region プロパティ･イベント

        public event TitleChangingEventHandler TitleChanging;
        public event EventHandler TitleChanged;
        public event CancelEventHandler RemovingItems;
        public event EventHandler RemovedItems;

        /// <summary>
        /// タイトル｡変更するとファイル名も変わります｡null､空の名前や変更の取り消しは例外になります｡
        /// </summary>
        public string Title
        {
            get { return Text; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                if (value.Length == 0)
                    throw new ArgumentException("名前を空にはできません｡");
                // An unchanged name returns before the IsSystem check, so assigning a system item
                // its current title does not throw.
                if (value == Text)
                    return;
                if (IsSystem)
                    throw new Exception("このアイテムの名前は変更できません｡");

                TitleChangingEventArgs e = new TitleChangingEventArgs(value);
                if (TitleChanging != null)
                    TitleChanging(this, e);
                if (e.Cancel)
                    throw new Exception("名前を変更できませんでした｡");

                // Files move before Text changes because MoveFiles reads the old location from
                // FilePath, which is built from Text.
                MoveFiles(GetFilePath(((BaseBookItems)Parent).FilePath, GetType(), value));
                SetTitle(value);
            }
        }

        /// <summary>
        /// Changes only the text and raises TitleChanged; it neither moves files nor raises
        /// TitleChanging, so callers must have moved the files already.
        /// </summary>
        private void SetTitle(string title)
        {
            Text = title;
            if (TitleChanged != null)
                TitleChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// ツールチップに表示する説明
        /// </summary>
        public string InformationText
        {
            get { return ToolTipText; }
            set { ToolTipText = value; }
        }

        public BookItemsCollection Items
        {
            get { return _items; }
        }

        /// <summary>
        /// ルートが作成した固定のアイテムであればtrue｡名前の変更･移動･削除はできません｡
        /// </summary>
        public bool IsSystem
        {
            get { return _isSystem; }
        }

        /// <summary>
        /// 一時アイテムフォルダ内のアイテムであればtrue
        /// </summary>
        public bool IsTemporaryItem
        {
            get
            {
                // Starts at the parent, so a TemporaryBookFolder is not a temporary item of
                // itself.
                for (TreeNode n = Parent; n != null; n = n.Parent)
                {
                    if (n is TemporaryBookFolder)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// このアイテムの要求がSearchManagerにあればtrue
        /// </summary>
        public bool IsUpdate
        {
            get { return SearchManager.Instance.ContainsRequest(this); }
        }

        public void CancelUpdate()
        {
            SearchManager.Instance.CancelRequest(this);
        }

        /// <summary>
        /// 保存先のファイル(フォルダ)のパス｡親のパス\タイトル.拡張子
        /// </summary>
        protected string FilePath
        {
            get
            {
                // Rebuilt on each read so that renaming or moving any ancestor is reflected
                // without updating descendants; only an item with no BaseBookItems parent returns
                // the stored value.
                BaseBookItems parent = Parent as BaseBookItems;
                if (parent != null)
                    _filePath = GetFilePath(parent.FilePath, GetType(), Text);
                return _filePath;
            }
        }

        #endregion

        #region ツリー操作

        /// <summary>
        /// 自身と子孫に順にactionを行います｡actionがfalseを返すとそこで止めます｡
        /// </summary>
        public bool Foreach(Func<BaseBookItems, bool> action)
        {
            // Pre-order depth-first; a false from action anywhere stops the whole walk, and the
            // method then returns false.
            if (!action(this))
                return false;
            foreach (BaseBookItems i in Items)
            {
                if (!i.Foreach(action))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// targetのフォルダにファイルごと移動します｡
        /// </summary>
        public void MoveTo(BaseBookItems target)
        {
            BaseBookFolder folder = target as BaseBookFolder;
            if (IsSystem || folder == null || !folder.IsCreatableType(GetType()))
                throw new Exception("ここには移動できません｡");
            // Walking up from the target rejects a move into this item itself or into any of its
            // descendants.
            for (TreeNode n = folder; n != null; n = n.Parent)
            {
                if (n == this)
                    throw new Exception("ここには移動できません｡");
            }
            // A move into the current parent is a no-op, but only after the permission checks have
            // passed.
            if (Parent == folder)
                return;

            // The unique name is chosen against the target's contents, so the item may arrive
            // renamed, for example as "X (2)".
            string title = GetUniqueName(folder, GetType(), Text);
            // Files move while Parent and Text still give the old location; the title changes
            // afterwards without raising TitleChanging.
            MoveFiles(GetFilePath(folder.FilePath, GetType(), title));
            ((BaseBookItems)Parent).Items.Remove(this);
            if (title != Text)
                SetTitle(title);
            folder.Items.Add(this);
        }

        /// <summary>
        /// ファイルごと削除してツリーから外します｡RemovingItemsで取り消されると何もしません｡
        /// </summary>
        public void Dispose()
        {
            if (IsSystem)
                throw new Exception("このアイテムは削除できません｡");

            CancelEventArgs e = new CancelEventArgs();
            if (RemovingItems != null)
                RemovingItems(this, e);
            if (e.Cancel)
                return;

            // Iterates over a copy because each child removes itself from Items; children go
            // before this item's own files.
            foreach (BaseBookItems i in new List<BaseBookItems>(Items))
                i.Dispose();

            // The pending search request is cancelled and queued writes are discarded unwritten
            // before the files are deleted.
            CancelUpdate();
            FileWriteQueue.Clear();
            // Only types with a create attribute own files on disk.
            if (GetCreateAttribute(GetType()) != null)
            {
                foreach (string ext in GetFileExtensions())
                {
                    string path = FilePath + ext;
                    if (Directory.Exists(path))
                        Directory.Delete(path, true);
                    else if (File.Exists(path))
                        File.Delete(path);
                }
            }

            BaseBookItems parent = Parent as BaseBookItems;
            if (parent != null)
                parent.Items.Remove(this);
            if (RemovedItems != null)
                RemovedItems(this, EventArgs.Empty);
        }

        /// <summary>
        /// 本体と副ファイル(BookItemsSubFile)の拡張子｡本体は空文字です｡
        /// </summary>
        private IEnumerable<string> GetFileExtensions()
        {
            // The empty extension stands for the main path; for main "C:\Books\X.xml" and a sub
            // file attribute "log", the second path is "C:\Books\X.xml.log".
            yield return string.Empty;
            foreach (BookItemsSubFileAttribute i in Attribute.GetCustomAttributes(GetType(), typeof(BookItemsSubFileAttribute), true))
                yield return "." + i.Extension;
        }

        /// <summary>
        /// 書き込みを済ませてから､本体と副ファイルをpathへ移します｡
        /// </summary>
        private void MoveFiles(string path)
        {
            // For types without a create attribute nothing moves and _filePath stays as it is.
            if (GetCreateAttribute(GetType()) == null)
                return;
            // Queued writes run against the current location first; if writing is suspended or
            // stopped, the requests stay in the queue.
            DequeueFileWriteQueue();
            string from = FilePath;
            foreach (string ext in GetFileExtensions())
            {
                if (Directory.Exists(from + ext))
                    Directory.Move(from + ext, path + ext);
                else if (File.Exists(from + ext))
                    File.Move(from + ext, path + ext);
            }
            // Stored so that an item with no BaseBookItems parent still reports its new path.
            _filePath = path;
        }

        #endregion

        #region ファイル書き込み

        /// <summary>
        /// 書き込み待ちの要求｡キーは"header","log","mdb"
        /// </summary>
        protected Dictionary<string, IFileWriteRequest> FileWriteQueue
        {
            get { return _fileWriteQueue; }
        }

        /// <summary>
        /// 0より大きい間は書き込みを保留します｡0に戻ると保留分を書き込みます｡
        /// </summary>
        protected int SuspendFileWrite
        {
            get { return _suspendFileWrite; }
            set
            {
                // Only a value of exactly zero flushes; after a suspend that raised it to 1,
                // setting it back to 0 writes everything held meanwhile.
                _suspendFileWrite = value;
                if (_suspendFileWrite == 0)
                    DequeueFileWriteQueue();
            }
        }

        public bool IsFileWriteCompleted
        {
            // True when no write is pending.
            get { return FileWriteQueue.Count == 0; }
        }

        /// <summary>
        /// 書き込み待ちの要求を書き込みます｡失敗するとSearchManager.OnFileWriteExceptionで
        /// 再実行か中止かを問い､中止なら残りは次回に回します｡
        /// </summary>
        public void DequeueFileWriteQueue()
        {
            if (SuspendFileWrite != 0)
                return;
            // Iterates over a snapshot of the keys because successful writes remove entries, and
            // TryGetValue skips keys that a Write call has already removed.
            foreach (string key in new List<string>(FileWriteQueue.Keys))
            {
                IFileWriteRequest request;
                if (!FileWriteQueue.TryGetValue(key, out request))
                    continue;
                // A false result from the handler retries the same request; a true result returns
                // at once, leaving this and all later keys queued for the next call.
                for (; ; )
                {
                    try
                    {
                        request.Write();
                        FileWriteQueue.Remove(key);
                        break;
                    }
                    catch (Exception e)
                    {
                        if (SearchManager.Instance.OnFileWriteException(e))
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// The caller owns the returned stream and must dispose it.
        /// </summary>
        protected static Stream OpenFile(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return new FileStream(path, mode, access, share);
        }

        #endregion

        #region データテーブル

        /// <summary>
        /// 作成済みのデータテーブル｡未作成ならnull
        /// </summary>
        protected DataTable Table
        {
            get { return _table; }
        }

        /// <summary>
        /// データテーブルを返します｡初回に作成してOnAttachTableを呼びます｡
        /// </summary>
        protected DataTable AttachTable()
        {
            // Built only once; Table stays null until the first call.
            if (_table == null)
            {
                _table = CreateDataTable(StorageElementType, KeyElementType);
                OnAttachTable(_table);
            }
            return _table;
        }

        /// <summary>
        /// 表示用のデータテーブルを返します｡表示用の列Tag,IsDataBase,RecordIDが無ければ加えます｡
        /// </summary>
        public DataTable GetViewTable()
        {
            DataTable table = AttachTable();
            // Each view column is added only if missing, so repeated calls add nothing new while
            // OnViewTable still runs every time.
            if (!table.Columns.Contains("Tag"))
                table.Columns.Add("Tag", typeof(string));
            if (!table.Columns.Contains("IsDataBase"))
            {
                DataColumn column = new DataColumn("IsDataBase", typeof(bool));
                column.DefaultValue = false;
                table.Columns.Add(column);
            }
            if (!table.Columns.Contains(BookItemElementName.RecordID.ToString()))
                table.Columns.Add(BookItemElementName.RecordID.ToString(), typeof(int));
            OnViewTable(table);
            return table;
        }

        /// <summary>
        /// storageとkeyの各要素を列に持ち､keyを主キーとするデータテーブルを作成します｡
        /// </summary>
        protected static DataTable CreateDataTable(BookItemElementName storage, BookItemElementName key)
        {
            DataTable table = new DataTable();
            foreach (BookItemElementName name in BookItem.EnumBookItemElementName())
            {
                // Keeps each element whose bits all lie within storage or key and which is a
                // single defined enum member, so combined values get no column.
                if ((name & (storage | key)) != name || !Enum.IsDefined(typeof(BookItemElementName), name))
                    continue;
                FieldInfo field = typeof(BookItemElementName).GetField(name.ToString());
                BookItemElementNameTypeAttribute type = Attribute.GetCustomAttribute(field, typeof(BookItemElementNameTypeAttribute)) as BookItemElementNameTypeAttribute;
                BookItemElementNameDefaultValueAttribute def = Attribute.GetCustomAttribute(field, typeof(BookItemElementNameDefaultValueAttribute)) as BookItemElementNameDefaultValueAttribute;

                // The column type comes from the element's type attribute, with string as the
                // fallback; the default comes from its default-value attribute.
                DataColumn column = new DataColumn(name.ToString(), type != null ? type.type : typeof(string));
                if (def != null)
                    column.DefaultValue = def.defaultValue;
                table.Columns.Add(column);
            }
            // With a key, the DataTable rejects rows that duplicate a key value; an Empty key
            // leaves the table without a primary key.
            if (key != BookItemElementName.Empty)
                table.PrimaryKey = new DataColumn[] { table.Columns[key.ToString()] };
            return table;
        }

        public static object GetDataRowValue(DataRow row, BookItemElementName name)
        {
            return GetDataRowValue(row, name, null);
        }

        /// <summary>
        /// 値を返します｡行･列が無い場合やDBNullの場合はdefを返します｡
        /// </summary>
        public static object GetDataRowValue(DataRow row, BookItemElementName name, object def)
        {
            if (row == null)
                return def;
            int index = row.Table.Columns.IndexOf(name.ToString());
            // A missing column and a DBNull value both return def, so callers cannot tell them
            // apart.
            if (index < 0 || row[index] == DBNull.Value)
                return def;
            return row[index];
        }

        /// <summary>
        /// 値を設定します｡nullはDBNullとし､列が無い場合は何もしません｡
        /// </summary>
        protected static void SetDataRowValue(DataRow row, BookItemElementName name, object value)
        {
            // The row must not be null; a missing column is silently ignored.
            int index = row.Table.Columns.IndexOf(name.ToString());
            if (index >= 0)
                row[index] = value ?? DBNull.Value;
        }

        /// <summary>
        /// targetの新しい行に､同名の列の値を写して返します｡行は追加しません｡
        /// </summary>
        protected static DataRow CopyDataRow(DataRow source, DataTable target)
        {
            DataRow row = target.NewRow();
            foreach (DataColumn column in source.Table.Columns)
            {
                // Only columns whose names exist in both tables are copied; the others keep the
                // target's defaults.
                int index = target.Columns.IndexOf(column.ColumnName);
                if (index >= 0)
                    row[index] = source[column];
            }
            return row;
        }

        /// <summary>
        /// 行をindexの位置に移します｡行は作り直されるので､返された行を使ってください｡
        /// </summary>
        protected static DataRow MoveDataRow(DataRow row, int index)
        {
            DataTable table = row.Table;
            if (table.Rows.IndexOf(row) == index)
                return row;
            // Removing before inserting avoids a primary key clash with the copy; the old row ends
            // up detached and the new one is Added.
            object[] values = row.ItemArray;
            table.Rows.Remove(row);
            DataRow newRow = table.NewRow();
            newRow.ItemArray = values;
            // The index counts positions after the removal: moving a in rows a, b, c to index 2
            // gives b, c, a.
            table.Rows.InsertAt(newRow, index);
            return newRow;
        }

        /// <summary>
        /// nullとDBNullを同じとみなして比較します｡
        /// </summary>
        protected static bool ObjectEquals(object a, object b)
        {
            if (a == null)
                a = DBNull.Value;
            if (b == null)
                b = DBNull.Value;
            // Equals follows the runtime type of a, so for example a boxed int and a boxed long
            // are unequal.
            return a.Equals(b);
        }

        /// <summary>
        /// 発売日の文字列(yyyy/MM/dd､yyyy/MM､yyyy)を日付にします｡
        /// roundUpがtrueなら年月のみの日付はその期間の末日とし､読めない日付はMaxValueとします｡
        /// </summary>
        public static DateTime PublicationDateToDateTime(string date, bool roundUp)
        {
            string[] formats = { "yyyy/M/d", "yyyy/M", "yyyy" };
            // The full date is tried first; the single-letter formats also accept two-digit month
            // and day, as in "yyyy/MM/dd".
            for (int i = 0; i != formats.Length; i++)
            {
                DateTime d;
                if (DateTime.TryParseExact(date, formats[i], CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                {
                    // For a month-only value, AddMonths(1).AddDays(-1) gives the month's last day,
                    // which in February is the 28th or 29th.
                    if (roundUp && i == 1)
                        return d.AddMonths(1).AddDays(-1);
                    // For a year-only value, AddYears(1).AddDays(-1) gives the last day of
                    // December.
                    if (roundUp && i == 2)
                        return d.AddYears(1).AddDays(-1);
                    return d;
                }
            }
            // Null or unreadable input gives MaxValue when rounding up and MinValue otherwise.
            return roundUp ? DateTime.MaxValue : DateTime.MinValue;
        }

        #endregion
    }
}
