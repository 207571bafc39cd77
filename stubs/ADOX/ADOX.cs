// Stand-in for the ADOX COM library (Microsoft ADO Ext. for DDL and Security) on this machine:
// Catalog.Create makes the empty database file that the Jet stand-in (stubs/Jet) opens with SQLite.
using System.Data.Common;
using System.IO;

namespace ADOX
{
    public interface _Catalog
    {
        object Create(string ConnectString);
    }

    public interface Catalog : _Catalog
    {
    }

    /// <summary>
    /// データベースのカタログです。
    /// </summary>
    public class CatalogClass : _Catalog, Catalog
    {
        /// <summary>
        /// 接続文字列の Data Source に空のデータベース ファイルを作ります。
        /// </summary>
        public virtual object Create(string ConnectString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = ConnectString;
            File.Create((string)builder["Data Source"]).Dispose();
            return null;
        }
    }
}
