// Stand-in for the Jet 4.0 OLE DB provider (Microsoft.Jet.OLEDB.4.0) on this machine: its
// connection, command and data adapter hand the program's SQL to SQLite through Mono.Data.Sqlite,
// translating the Jet forms the program uses; integers come back as Int32, as Jet gives them.
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Jet
{
    /// <summary>
    /// Jet OLE DB プロバイダの代わりのファクトリです。DbProviderFactories が Instance を使います。
    /// </summary>
    public sealed class JetFactory : DbProviderFactory
    {
        public static readonly JetFactory Instance = new JetFactory();

        static JetFactory()
        {
            // Jet の関数と LIKE を SQLite の関数として登録します。
            SqliteFunction.RegisterFunction(typeof(MidFunction));
            SqliteFunction.RegisterFunction(typeof(InStrFunction));
            SqliteFunction.RegisterFunction(typeof(LikeFunction));
        }

        public override DbConnection CreateConnection()
        {
            return new JetConnection();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return new JetDataAdapter();
        }
    }

    /// <summary>
    /// 接続文字列をそのまま SQLite に渡す接続です。Data Source のファイルがデータベースになります。
    /// </summary>
    public sealed class JetConnection : DbConnection
    {
        private readonly SqliteConnection _connection = new SqliteConnection();

        public override string ConnectionString
        {
            get { return _connection.ConnectionString; }
            set { _connection.ConnectionString = value; }
        }
        public override string Database { get { return _connection.Database; } }
        public override string DataSource { get { return _connection.DataSource; } }
        public override string ServerVersion { get { return _connection.ServerVersion; } }
        public override ConnectionState State { get { return _connection.State; } }

        public override void Open()
        {
            _connection.Open();
        }

        public override void Close()
        {
            _connection.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            _connection.ChangeDatabase(databaseName);
        }

        /// <summary>
        /// "Tables" は TABLE_NAME 列に表の名前を持つ表を返します。
        /// </summary>
        public override DataTable GetSchema(string collectionName)
        {
            return _connection.GetSchema(collectionName);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return _connection.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new JetCommand(this, _connection.CreateCommand());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _connection.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Jet の SQL を SQLite の SQL に直して実行するコマンドです。パラメータは ? の位置で結び付きます。
    /// </summary>
    public sealed class JetCommand : DbCommand
    {
        private readonly SqliteCommand _command;
        private JetConnection _connection;

        internal JetCommand(JetConnection connection, SqliteCommand command)
        {
            _connection = connection;
            _command = command;
        }

        public override string CommandText { get; set; }
        public override int CommandTimeout
        {
            get { return _command.CommandTimeout; }
            set { _command.CommandTimeout = value; }
        }
        public override CommandType CommandType
        {
            get { return _command.CommandType; }
            set { _command.CommandType = value; }
        }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set { _connection = (JetConnection)value; }
        }
        protected override DbParameterCollection DbParameterCollection { get { return _command.Parameters; } }
        /// <summary>
        /// Only stored: it is never given to the SQLite command. With OleDb, a command on a
        /// connection that has a pending local transaction must be given that transaction.
        /// </summary>
        protected override DbTransaction DbTransaction { get; set; }

        public override void Cancel()
        {
            _command.Cancel();
        }

        /// <summary>
        /// Empty here, so nothing is prepared ahead of time. The SQL is translated and handed to
        /// SQLite only when an Execute method runs.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return _command.CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            _command.CommandText = Translate();
            return _command.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            _command.CommandText = Translate();
            return ToJet(_command.ExecuteScalar());
        }

        /// <summary>
        /// 結果を読み切って返します。整数の列は Int32 になります。
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            // Unlike OleDbDataReader, which streams rows from the open connection, this runs the
            // query to the end and serves the rows from an in-memory DataTable. The reader it
            // returns no longer uses the connection.
            _command.CommandText = Translate();
            DataTable table = new DataTable();
            using (SqliteDataReader reader = _command.ExecuteReader(behavior))
            {
                for (int i = 0; i != reader.FieldCount; i++)
                {
                    Type type = reader.GetFieldType(i);
                    table.Columns.Add(reader.GetName(i), type == typeof(long) ? typeof(int) : type);
                }
                object[] values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    for (int i = 0; i != values.Length; i++)
                        values[i] = ToJet(values[i]);
                    table.Rows.Add(values);
                }
            }
            return table.CreateDataReader();
        }

        private static object ToJet(object value)
        {
            return value is long ? (object)(int)(long)value : value;
        }

        /// <summary>
        /// IDENTITY(n,m) の主キー、@@IDENTITY、文字列をつなぐ + を SQLite の形に直します。
        /// + は隣が数値のパラメータか数字のときだけ足し算で、それ以外は文字列の連結 || です。
        /// </summary>
        private string Translate()
        {
            // The seed and increment are dropped, so keys always start at 1 and step by 1. Jet
            // honours both values of IDENTITY(seed, increment).
            string sql = Regex.Replace(CommandText, @"IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s*PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, "@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
            StringBuilder sb = new StringBuilder();
            int param = 0;
            for (int i = 0; i != sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    // 文字列リテラルはそのまま写します ('' は引用符)。
                    int end = sql.IndexOf('\'', i + 1);
                    while (end + 1 < sql.Length && sql[end + 1] == '\'')
                        end = sql.IndexOf('\'', end + 2);
                    sb.Append(sql, i, end - i + 1);
                    i = end;
                    continue;
                }
                if (c == '?')
                    param++;
                if (c == '+' && !IsNumber(sql, i, -1, param - 1) && !IsNumber(sql, i, 1, param))
                    sb.Append("||");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// + の左 (step -1) か右 (step 1) が数字か、Int32 のパラメータ (番号 index) かを調べます。
        /// </summary>
        private bool IsNumber(string sql, int i, int step, int index)
        {
            do
                i += step;
            while (i >= 0 && i < sql.Length && sql[i] == ' ');
            if (i < 0 || i == sql.Length)
                return false;
            if (sql[i] == '?')
                return _command.Parameters[index].DbType == DbType.Int32;
            return char.IsDigit(sql[i]);
        }
    }

    /// <summary>
    /// Jet のコマンドを受け付けるデータアダプタです。
    /// </summary>
    public sealed class JetDataAdapter : DbDataAdapter
    {
    }

    /// <summary>
    /// Jet の Mid(文字列, 開始位置[, 長さ]) です。開始位置は 1 からです。
    /// </summary>
    [SqliteFunction(Name = "MID", Arguments = -1, FuncType = FunctionType.Scalar)]
    public sealed class MidFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull)
                return DBNull.Value;
            string s = Convert.ToString(args[0]);
            int start = Math.Min(Convert.ToInt32(args[1]) - 1, s.Length);
            int length = s.Length - start;
            if (args.Length > 2)
                length = Math.Min(Convert.ToInt32(args[2]), length);
            return s.Substring(start, length);
        }
    }

    /// <summary>
    /// Jet の InStr(開始位置, 文字列, 探す文字列, 比較方法) です。比較方法 1 は大文字と小文字を区別しません。
    /// 見つからなければ 0 を返します。
    /// </summary>
    [SqliteFunction(Name = "INSTR", Arguments = 4, FuncType = FunctionType.Scalar)]
    public sealed class InStrFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[1] is DBNull || args[2] is DBNull)
                return DBNull.Value;
            StringComparison comparison = Convert.ToInt32(args[3]) == 1 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            // In Jet, a start position past the end of the string gives 0. Here IndexOf throws for
            // a start beyond the string's length.
            return Convert.ToString(args[1]).IndexOf(Convert.ToString(args[2]), Convert.ToInt32(args[0]) - 1, comparison) + 1;
        }
    }

    /// <summary>
    /// Jet の LIKE です。% と _ がワイルドカードで、[ ] の中の文字はそのまま (先頭の ! は否定) 比べます。
    /// 大文字と小文字は区別しません。SQLite は "値 LIKE パターン" を like(パターン, 値) として呼びます。
    /// </summary>
    [SqliteFunction(Name = "LIKE", Arguments = 2, FuncType = FunctionType.Scalar)]
    public sealed class LikeFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull || args[1] is DBNull)
                return DBNull.Value;
            string pattern = Convert.ToString(args[0]);
            StringBuilder regex = new StringBuilder("^");
            for (int i = 0; i != pattern.Length; i++)
            {
                char c = pattern[i];
                int end = c == '[' && i + 1 < pattern.Length ? pattern.IndexOf(']', i + 2) : -1;
                if (c == '%')
                    regex.Append(".*");
                else if (c == '_')
                    regex.Append('.');
                else if (c == '[' && i + 1 < pattern.Length && pattern[i + 1] == ']')
                    i++;    // [] は長さ 0 の文字列に合います。
                else if (end > 0)
                {
                    regex.Append('[');
                    for (int j = i + 1; j != end; j++)
                    {
                        char d = pattern[j];
                        if (j == i + 1 && d == '!')
                            regex.Append('^');
                        else if (d == '-' && j != i + 1 && j != end - 1)
                            regex.Append('-');
                        else
                            regex.Append("\\]^-[".IndexOf(d) < 0 ? d.ToString() : "\\" + d);
                    }
                    regex.Append(']');
                    i = end;
                }
                else
                    regex.Append(Regex.Escape(c.ToString()));
            }
            regex.Append('$');
            return Regex.IsMatch(Convert.ToString(args[1]), regex.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant) ? 1 : 0;
        }
    }
}
