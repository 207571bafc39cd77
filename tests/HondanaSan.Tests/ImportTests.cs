/*
 * Imports a sample AmazonCheck XML file into a fresh main window and checks the folders and rows
 * built from it. The test snapshots the item folder's children, invokes the private
 * ImportAmazonCheck by reflection, and picks out the one new folder. Child finds a list by title
 * under a node, and Rows turns a list into Asin and Ignore pairs.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HondanaSan;
using Xunit;

public class ImportTests
{
    /// <summary>
    /// One group holds three kinds of entry: two watched ASINs, the second marked Ignore; one plain
    /// list; and one saved search whose item is marked Ignore.
    /// </summary>
    const string File1 = @"<AmazonCheck><ItemRoot><ItemGroup><Title>棚</Title><Child>
<CheckItemFolder><ItemList>
  <CheckItem><Asin>B000000001</Asin><Ignore>False</Ignore></CheckItem>
  <CheckItem><Asin>B000000002</Asin><Ignore>True</Ignore></CheckItem>
</ItemList></CheckItemFolder>
<GoodsFolder><Title>欲しい物</Title><ItemList><Asin>B000000003</Asin></ItemList></GoodsFolder>
<RequestItem><Title>猫の本</Title><ItemSearchRequest><SearchIndex>Books</SearchIndex><Keywords>猫</Keywords></ItemSearchRequest>
  <ItemList><Item><Asin>B000000004</Asin><Ignore>True</Ignore></Item></ItemList></RequestItem>
</Child></ItemGroup></ItemRoot></AmazonCheck>";

    /// <summary>
    /// Single throws unless exactly one child of type T has the title.
    /// </summary>
    static T Child<T>(TreeNode parent, string title) where T : BaseBookItems =>
        parent.Nodes.OfType<T>().Single(n => n.Title == title);

    /// <summary>
    /// GetDataRowValue is given null as the default, so a row without an Ignore value yields null.
    /// </summary>
    static object[][] Rows(BaseBookItems items) =>
        items.GetViewTable().Rows.Cast<DataRow>().Select(r => new[] { r["Asin"], BaseBookItems.GetDataRowValue(r, BookItemElementName.Ignore, null) }).ToArray();

    [Fact]
    public void ImportMakesListsUnderAmazonCheckImport()
    {
        TestHost.Init();
        using (var form = new TestHost.Window())
        {
            form.Show();
            Application.DoEvents();
            var path = Path.GetTempFileName();
            File.WriteAllText(path, File1);
            var root = (RootBookFolder)typeof(MainForm).GetField("_rootBookFolder", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            // Copied now, so the folder the import adds is the only node missing from before.
            var before = root.ItemFolder.Nodes.Cast<TreeNode>().ToList();
            typeof(MainForm).GetMethod("ImportAmazonCheck", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { path });

            var import = root.ItemFolder.Nodes.OfType<BookFolder>().Single(n => !before.Contains(n));
            Assert.StartsWith("AmazonCheckImport", import.Title);
            var folder = Child<BookFolder>(import, "棚");
            // 監視するASINはルートの監視リストへ入ります。監視と一覧にはIgnore列がなく、除外の印は検索の行にだけ付きます。
            var watched = root.CheckItems.GetViewTable().Rows.Cast<DataRow>().Select(r => r["Asin"]).ToList();
            Assert.Contains("B000000001", watched);
            // The Ignore mark does not keep B000000002 out of the watch list.
            Assert.Contains("B000000002", watched);
            // The plain list keeps its ASIN with no Ignore value.
            Assert.Equal(new[] { new object[] { "B000000003", null } }, Rows(Child<FavoriteBookItems>(folder, "欲しい物")));
            var search = Child<SearchBookItems>(folder, "猫の本");
            // The search row keeps the Ignore value True from the file.
            Assert.Equal(new[] { new object[] { "B000000004", true } }, Rows(search));
            var request = search.ItemSearchRequest;
            Assert.Equal("Books", request.SearchIndex);
            Assert.Equal("猫", request.Keywords);
        }
    }
}
