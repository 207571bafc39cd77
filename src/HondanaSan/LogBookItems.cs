/*
 * Keeps a book list's DataTable in step with an append-only text log that sits beside the header
 * file. On attach, the log is replayed into the table to rebuild rows and the active-row count,
 * and only then are this class's table handlers hooked, so the replay is not logged again. After
 * that, each changed stored column and each insertion before the end queues a "key,type,value"
 * line in a LogFileWriteRequest that appends to FilePath plus ".log". Count lives in the header,
 * and compaction rewrites the log from the live table, leaving out deleted rows and default
 * values.
 */
namespace HondanaSan
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.IO;
    using System.Reflection;

    [BookItemsSubFile("log")]
    public abstract class LogBookItems : HeaderBookItems
    {
        /// <summary>
        /// Number of rows whose Delete flag is not true, persisted through the header.
        /// </summary>
        private uint _count;
        private bool _logReadFailed;
        public LogBookItems(string name, BaseBookFolder parent) : base(name, parent) { }

        /// <summary>
        /// Header and log share a base path: the header is FilePath itself and the log is FilePath
        /// plus .log.
        /// </summary>
        protected override string HeaderFile
        { get { return FilePath; } }

        #region Count プロパティ
        public uint Count {
            get { return _count; }
            // Any change rewrites the header at once, so replay and every handler that moves Count
            // also triggers a header write.
            set {
                if (Count != value) {
                    _count = value;
                    WriteHeader();
                }
            }
        }
        #endregion

        #region LogWriteRequest プロパティ
        /// <summary>
        /// Created on first use and kept in FileWriteQueue under the "log" key, so every caller
        /// appends to the same pending list until it is written.
        /// </summary>
        public LogFileWriteRequest LogWriteRequest {
            get {
                IFileWriteRequest req = null;
                FileWriteQueue.TryGetValue("log", out req);
                if (req == null) {
                    req = new LogFileWriteRequest(this,KeyElementType);
                    FileWriteQueue.Add("log", req);
                }
                return (LogFileWriteRequest)req;
            }
        }
        #endregion

        #region LogFilePath プロパティ
        public string LogFilePath {
            get { return FilePath + ".log"; }
        }
        #endregion

        public override string SubText {
            get { return Count.ToString();  }
        }

        #region OnAttachTable
        protected override void OnAttachTable(DataTable table)
        {
            base.OnAttachTable(table);
            try {
                ReadBookItemValue(table, StorageElementType); //rowの値が確定してから呼ばないと駄目 
            } catch {
                // The table then lacks the log's rows, so CompactionInternal must not rewrite the
                // log from it. Later changes are still appended to the log.
                _logReadFailed = true;
            }
            table.ColumnChanging += new DataColumnChangeEventHandler(OnTableColumnChanging);
            table.RowChanged += new DataRowChangeEventHandler(OnTableRowChanged);
            table.RowDeleting += new DataRowChangeEventHandler(OnTableRowDeleting);
        }
        #endregion

        #region WriteBookHeader , ReadBookHeader 関数
        protected override void OnReadHeader(string key, string value)
        {
            switch ( key ) {
                case "Count":
                    try {
                        // A Count that fails to parse is ignored and the previous value stays.
                        Count = uint.Parse( value );
                    } catch { }
                break;
            }
        }

        protected override Dictionary<string, string> OnWriteHeader()
        {
            // Extends the base header set so Count survives to the next load.
            Dictionary<string,string> headers = base.OnWriteHeader();
            headers.Add( "Count" , Count.ToString() );
            return headers;
        }
        #endregion // WriteBookHeader , ReadBookHeader


        /// <summary>
        /// Replays the log into the table. After a header line, each line is key,type,value: the
        /// key's row is found or appended, a named element is set from the value (an empty value
        /// means DBNull), and an Index line moves the row. Example with Asin as the key type:
        /// "Asin,Type,Value" is the header; "A,Asin,A" appends row A and count becomes 1;
        /// "A,Delete,True" sets the flag and count returns to 0.
        /// </summary>
        private void ReadBookItemValue(DataTable table, BookItemElementName filter)
        {
            // OpenOrCreate turns a missing log into an empty one, so a new list replays to zero
            // rows.
            using ( FileStream logfs = File.Open(LogFilePath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read) ) {
                using ( StreamReader logReader = new StreamReader(logfs, Encoding.UTF8) ) {
                    BookItemElementName keyType = BookItemElementName.Empty;
                    string line;
                    uint count = 0;
                    while ( ( line = logReader.ReadLine() ) != null ) {
                        // At most three fields are split off, so commas inside the value survive;
                        // only the key and type must be free of commas.
                        string[] fields = line.Split(new char[] { ',' },3 );
                        // Malformed lines are echoed to the console and skipped, and the replay
                        // goes on.
                        if (fields.Length != 3) {
                            foreach (string s in fields) {
                                Console.WriteLine("{0}-",s);
                            }
                            Console.WriteLine("\n\r");
                            continue;
                        } else if (fields[2].Contains("\\n")) {
                            fields[2] = fields[2].Replace("\\n", "\r\n");
                        }
                        // Until a line names KeyElementType, every line is treated as a candidate
                        // header; a parse failure or a different key type keeps keyType Empty and
                        // the line is dropped.
                        if ( keyType == BookItemElementName.Empty ) {
                            try {
                                BookItemElementName value = (BookItemElementName)Enum.Parse( typeof( BookItemElementName ) ,
                                    fields[0] , false );
                                if ( value != KeyElementType )
                                    throw new Exception( "指定されたキーではありません｡" );
                                keyType = value;
                            } catch { }
                        } else {
                            // This lookup by key needs a primary key on the table that holds the
                            // key values.
                            DataRow row = table.Rows.Find( fields[0] );
                            try {
                                // A key seen for the first time appends a row, which is why
                                // appended rows need no Index line.
                                if ( row == null ) {
                                    row = table.NewRow();
                                    row[keyType.ToString()] = fields[0];
                                    table.Rows.Add( row );
                                    count++;
                                }
                                if ( Enum.IsDefined( typeof( BookItemElementName ) , fields[1] ) ) {
                                    // Assigning the string lets the column convert it to its own
                                    // type; a failed conversion drops only this line.
                                    if ( string.IsNullOrEmpty( fields[2] ) )
                                        row[fields[1]] = DBNull.Value;
                                    else
                                        row[fields[1]] = fields[2];
                                    // Delete lines adjust the running count by the flag just set:
                                    // a replayed True lowers it and False raises it.
                                    if ( fields[1] == "Delete" ) {
                                        if ( (bool)row["Delete"] )
                                            count--;
                                        else
                                            count++;
                                    }
                                } else {
                                    // Type names outside the enum are commands; only Index is
                                    // acted on, and it moves the row to the logged position.
                                    switch ( fields[1] ) {
                                        case "Index":{
                                                int index = int.Parse(fields[2]);
                                                row = MoveDataRow(row, index);
                                            }break;
                                    }
                                }
                            } catch {
                            }
                        }
                    }
                    // Set through the property, so the header is rewritten when the replayed count
                    // differs from the stored one.
                    Count = count;
                }
            }
        }

        protected virtual void OnTableRowChanged( object sender , DataRowChangeEventArgs e )
        {
            // Appended rows need no log line because replay appends new keys in order; only a row
            // inserted before the end records an Index line. A known key moved to the end is
            // logged by InsertID.
            if ( e.Action == DataRowAction.Add ) {
                int index = e.Row.Table.Rows.IndexOf(e.Row);
                if (e.Row.Table.Rows.Count-1 != index) {
                    LogBookItems.LogFileWriteRequest request = LogWriteRequest;
                    request.Add((string)e.Row[KeyElementType.ToString()], "Index" ,index.ToString() , e.Row.Table);
                    DequeueFileWriteQueue();
                }

                // Every added row counts as active, whether or not an Index line was written.
                Count++;
            }
        }
        protected virtual void OnTableRowDeleting( object sender , DataRowChangeEventArgs e )
        {
            // A row whose Delete flag is already true was uncounted then, so only an active row
            // lowers Count.
            if ( !(bool)GetDataRowValue( e.Row , BookItemElementName.Delete , false ) )
                Count--;
        }
        /// <summary>
        /// Logs a change to a stored element before the change is applied, and keeps Count in step
        /// with flips of the Delete flag.
        /// </summary>
        protected virtual void OnTableColumnChanging( object sender , DataColumnChangeEventArgs e )
        {
            try {
                object value = e.Row[e.Column];
                object proposed = e.ProposedValue;
                // Columns whose names are not enum members throw here and are skipped by the outer
                // catch.
                BookItemElementName type = (BookItemElementName)Enum.Parse( typeof( BookItemElementName ) , e.Column.ColumnName );

                try {
                    // Only real changes to columns inside StorageElementType are logged; other
                    // columns live only in the table.
                    if ( ( !ObjectEquals( value , proposed ) ) && ( ( type & StorageElementType ) == type ) ) {
                        string key = e.Row[KeyElementType.ToString()] as string;
                        // When the key column itself is being set on a row that has no key yet,
                        // the new value serves as the key.
                        if ( type == KeyElementType )
                            if ( string.IsNullOrEmpty( key ) )
                                key = proposed.ToString();
                        if ( string.IsNullOrEmpty( key ) ) {
                            throw new Exception( "idがNULLです｡" );
                        }

                        // A cleared cell logs an empty value, which replay turns back into DBNull;
                        // DBNull's string form is also empty.
                        string st = ( proposed != null ) ? proposed.ToString() : string.Empty;
                        LogFileWriteRequest request = LogWriteRequest;
                        request.Add( key , type.ToString() , st , e.Row.Table );
                        DequeueFileWriteQueue();
                    }
                } finally {
                    // Runs in finally so Count follows the Delete flag even when logging threw;
                    // e.g. false to true lowers Count by one. If either side is not a bool, the
                    // cast throws and Count stays as it was.
                    if ( type == BookItemElementName.Delete ) {
                        if ( (bool)proposed != (bool)value ) {
                            if ( (bool)proposed )
                                Count--;
                            else
                                Count++;
                        }
                    }
                }
            } catch { }
        }

        /// <summary>
        /// Copies a row from another table into this list at index, or revives and moves an
        /// existing row with the same key. Only the key and the storage elements are taken, and
        /// elements missing from either table are skipped one at a time. The values are assigned
        /// after InsertAt, so any column-changing handler on the table sees them as changes to a
        /// row already in it.
        /// </summary>
        protected DataRow InsertItemInternal(DataRow row, int index)
        {
            DataTable table = AttachTable();
            // The key column is looked up on the source row's table; without it the copy cannot be
            // keyed.
            int keyIndex = row.Table.Columns.IndexOf(KeyElementType.ToString());
            if (keyIndex < 0) throw new Exception("必要な値がありません｡");

            string id = (string)row[KeyElementType.ToString()];
            if ( string.IsNullOrEmpty( id ) ) throw new Exception("キー値がNullです｡");

            DataRow retVal;
            try {
                // Raised for the whole insertion and lowered in finally, so an exception cannot
                // leave it raised.
                SuspendFileWrite++;
                
                DataRow newRow = table.Rows.Find( id );
                if ( newRow != null ) {
                    // An existing key is reused: its Delete and Ignore flags are cleared and it is
                    // moved, and no values are copied from the source row.
                    SetDataRowValue( newRow , BookItemElementName.Delete , false );
                    SetDataRowValue( newRow , BookItemElementName.Ignore , false );
                    newRow = MoveDataRow(newRow,index);
                } else {
                    newRow = table.NewRow();
                    newRow[KeyElementType.ToString()] = id;

                    table.Rows.InsertAt(newRow, index);

                    BookItemElementName type = StorageElementType;
                    foreach ( BookItemElementName name in BookItem.EnumBookItemElementName() ) {
                        try {
                            if ( ( name & type ) != name ) continue;
                            newRow[name.ToString()] = row[name.ToString()];
                        } catch { }
                    }
                }
                retVal = newRow;
            } finally {
                SuspendFileWrite--;
            }
            return retVal;
        }
        /// <summary>
        /// Empties the table, the pending lines and the log file, then resets Count.
        /// FileMode.Truncate needs the log file to exist; the next Write finds an empty file and
        /// starts again with the header line.
        /// </summary>
        protected void ClearItemsInternal()
        {
            DataTable table = Table;
            if ( table != null ) {
                table.Rows.Clear();
            }
            LogFileWriteRequest request = LogWriteRequest;
            request.Clear();
            using (FileStream wfs = File.Open(LogFilePath, FileMode.Truncate, FileAccess.Write, FileShare.None)) { }
            Count = 0;
        }

        /// <summary>
        /// Rewrites the log from the table: each row not flagged Delete becomes a key line followed
        /// by its non-DBNull stored values, so deleted rows vanish and rows replay in table order
        /// without Index lines.
        /// </summary>
        protected void CompactionInternal()
        {
            DataTable table = AttachTable();
            if ( _logReadFailed ) throw new Exception( "ログを読み込めなかったため最適化できません｡" );

            LogFileWriteRequest request = LogWriteRequest;
            // Pending lines are dropped first so none of them is appended after the rewrite.
            request.Clear();

            using ( FileStream fs = File.Open( LogFilePath , FileMode.Truncate ,FileAccess.Write , FileShare.None) ) { }        
      
            SuspendFileWrite++;
            try {
                foreach ( DataRow row in table.Rows ) {
                    bool del = (bool)GetDataRowValue(row, BookItemElementName.Delete, false );
                    if ( !del ) {
                        string key = GetDataRowValue(row , KeyElementType , false ) as string;
                        // Rows without a key are left out of the rewritten log.
                        if ( string.IsNullOrEmpty( key ) ) {
                        } else {
                            // On replay this key line appends the row; its element value is the
                            // key itself.
                            request.Add(key , KeyElementType.ToString(), key, table);
                            // 格納される値を取り出す
                            foreach (BookItemElementName name in BookItem.EnumBookItemElementName()) {
                                try {
                                    if ( ( name & StorageElementType ) != name )
                                        continue;
                                    if ( name == KeyElementType )
                                        continue;
                                    object value = row[name.ToString()];
                                    if (value == DBNull.Value)
                                        continue;

                                    // A value equal to the default declared on its enum field adds
                                    // no line; elements without that attribute are always written.
                                    FieldInfo field = typeof(BookItemElementName).GetField( name.ToString() );
                                    BookItemElementNameDefaultValueAttribute at =
                                        Attribute.GetCustomAttribute( field , typeof(BookItemElementNameDefaultValueAttribute) )
                                        as BookItemElementNameDefaultValueAttribute;

                                    if (at != null) {
                                        if (value.Equals(at.defaultValue))
                                            continue;
                                    }

                                    request.Add(key,name.ToString(),value.ToString() , table);
                                } catch {}
                            }
                        }
                    }
                }
                // Queued lines are handed to the file-write queue before the suspension count is
                // lowered.
                DequeueFileWriteQueue();
            } finally {
                SuspendFileWrite--;
            }
        }

        #region AddID 関数
        /// <summary>
        /// 指定したキー値を持つデータ行を末尾に追加します｡キー値に一致するデータ行が存在する場合はそちらを末尾に移動した上で返します｡
        /// </summary>
        /// <param name="id">キー値となる値を指定します</param>
        /// <returns>DataRowを返します</returns>
        public DataRow AddID(string id)
        {
            DataTable table = AttachTable();
            // Inserting at Rows.Count puts a new row last and moves an existing row to the end.
            return InsertID(id, table.Rows.Count);
        }
        #endregion // AddID 関数

        #region InsertID 関数
        /// <summary>
        /// 指定したキー値を持つデータ行を指定したインデックスに挿入します｡キー値に一致するデータ行が存在する場合はそちらを指定したインデックスに移動した上で返します｡
        /// </summary>
        /// <param name="id">キー値となる値を指定します</param>
        /// <param name="index">挿入先のインデックスを指定します</param>
        public DataRow InsertID(string id ,int index)
        {
            if (string.IsNullOrEmpty (id))
            {
                throw new ArgumentNullException("asin");
            }

            DataTable table = AttachTable();
            DataRow row = table.Rows.Find(id);
            try {
                SuspendFileWrite++;

                if ( row != null ) {
                    // A known key is revived by clearing Delete and Ignore before it is moved.
                    SetDataRowValue(row, BookItemElementName.Delete, false);
                    SetDataRowValue(row, BookItemElementName.Ignore, false);
                    row = MoveDataRow(row, index);
                    // Replay keeps a known key where it was first logged, so a move to the end,
                    // which OnTableRowChanged leaves out, gets its own Index line.
                    if ( table.Rows.IndexOf( row ) == table.Rows.Count - 1 )
                        LogWriteRequest.Add( id , "Index" , ( table.Rows.Count - 1 ).ToString() , table );
                } else {
                    row = table.NewRow();
                    // A new row gets its key before InsertAt, so the Add handler can read the key
                    // when it logs an Index line.
                    row[KeyElementType.ToString()] = id;
                    table.Rows.InsertAt(row, index);
                }
            } finally {
                SuspendFileWrite--;
            }
            return row;
        }
        #endregion // InsertID 関数

        /// <summary>
        /// Pending log lines for one list: Add formats and queues them, and Write appends them to
        /// the log file.
        /// </summary>
        public class LogFileWriteRequest : IFileWriteRequest
        {
            DataTable _syncTable;
            private BookItemElementName keyElementType;
            LogBookItems _bookItems;
            List<string> _values = new List<string>();
            public LogFileWriteRequest(LogBookItems bookItems , BookItemElementName key )
            {
                _bookItems = bookItems;
                keyElementType = key;
            }

            #region Write メソッド
            public void Write()
            {
                // Appends at the end of the file; an empty file first gets the header line naming
                // the key type, which replay expects before any entry.
                using ( Stream file = OpenFile( _bookItems.LogFilePath , FileMode.OpenOrCreate , FileAccess.Write , FileShare.None ) ) {
                    file.Seek(0, SeekOrigin.End);
                    if ( file.Length == 0) {
                        byte[] data = Encoding.UTF8.GetBytes(string.Format("{0},Type,Value\r\n", keyElementType.ToString()));
                        file.Write(data, 0, data.Length);
                        file.Flush();
                    }
                    // Each line is removed only after it is written and flushed, so lines not yet
                    // written stay pending if a write fails.
                    while (_values.Count > 0) {
                        byte[] data = Encoding.UTF8.GetBytes(_values[0]);
                        file.Write(data, 0, data.Length);
                        file.Flush();
                        _values.RemoveAt(0);
                    }
                }
            }
            #endregion

            /// <summary>
            /// A line break in a value, CRLF or a bare LF, is escaped as a literal backslash-n so each
            /// entry stays on one line; replay turns it back into CRLF. A value containing a real
            /// backslash-n cannot be told apart on replay.
            /// </summary>
            public void Add( string key , string type , string value , DataTable syncTable )
            {
                // Only the first table passed is kept.
                if (_syncTable == null)
                    _syncTable = syncTable;
                if ( value.Contains( "\n" ) )
                    value = value.Replace( "\r\n" , "\n" ).Replace( "\n" , "\\n" );
                // One entry per line as key,type,value, the same layout that replay splits.
                _values.Add( string.Format( "{0},{1},{2}\r\n" , key , type , value ) );
            }
            /// <summary>
            /// Drops lines not yet written; the file itself is not touched.
            /// </summary>
            public void Clear()
            {
                _values.Clear();
            }
        }
    }
}
