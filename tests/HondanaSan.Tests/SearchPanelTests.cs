/*
 * Tests the search panel inside a real main window. Choosing a search index in the panel's tree
 * rebuilds the labels and text boxes that edit the request. Enter in the keyword box runs a search
 * that ends as a list under the temporary folder. Selecting a category loads its children, and
 * giving the panel a request whose genre is missing from the tree adds and names that genre. The
 * constructor gives each test a new window, and Dispose waits for outstanding requests before
 * disposing it. WaitFor fails the test when TestHost.Pump returns false.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HondanaSan;
using Xunit;

public class SearchPanelTests : IDisposable
{
    readonly MainForm _form;
    readonly SearchPanel _panel;

    public SearchPanelTests()
    {
        TestHost.Init();
        _form = new MainForm();
        _form.Show();
        _panel = Field<SearchPanel>(_form, "searchPanel1");
    }

    public void Dispose()
    {
        TestHost.WaitForRequests();
        _form.Dispose();
    }

    static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

    static void WaitFor(Func<bool> done)
    {
        Assert.True(TestHost.Pump(done));
    }

    TreeNode Root(string searchIndex) =>
        Field<TreeView>(_panel, "treeView1").Nodes.Cast<TreeNode>().First(n => ((BrowseTreeNode)n).SearchIndex == searchIndex);

    string[] Labels() => Field<TableLayoutPanel>(_panel, "tableLayoutPanel1").Controls.OfType<Label>().Select(l => l.Text).ToArray();

    /// <summary>
    /// Each field box carries in its Tag the PropertyInfo of the request property it edits. First
    /// throws if the chosen index shows no box for that property.
    /// </summary>
    FormTextBox Box(string property) => Field<TableLayoutPanel>(_panel, "tableLayoutPanel1").Controls.OfType<FormTextBox>()
        .First(c => ((PropertyInfo)c.Tag).Name == property);

    [Fact]
    public void ChoosingAnIndexShowsItsFields()
    {
        Field<TreeView>(_panel, "treeView1").SelectedNode = Root("Books");
        Assert.Equal("Books", _panel.EditingItemSearchRequest.SearchIndex);
        // Every listed label must appear among the shown labels, and more may be shown.
        Assert.Subset(Labels().ToHashSet(), new[] { "キーワード", "タイトル", "作者", "出版社", "最高価格", "ソート" }.ToHashSet());
        Assert.DoesNotContain("アーティスト", Labels());
        Box("Author").Text = "山科";
        Assert.Equal("山科", _panel.EditingItemSearchRequest.Author);

        Field<TreeView>(_panel, "treeView1").SelectedNode = Root("Music");
        Assert.Contains("アーティスト", Labels());
        Assert.DoesNotContain("作者", Labels());
        // Switching to Music rebuilds the fields and clears Author.
        Assert.Null(_panel.EditingItemSearchRequest.Author);
    }

    [Fact]
    public void KeywordAndEnterMakeASearchListFromTheCatalogue()
    {
        Field<TreeView>(_panel, "treeView1").SelectedNode = Root("Books");
        var keyword = Box("Keywords");
        keyword.Text = "月影";
        // Enter goes through the protected ProcessCmdKey with an empty Message.
        var msg = new Message();
        typeof(FormTextBox).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(keyword, new object[] { msg, Keys.Enter });

        var temporary = Field<RootBookFolder>(_form, "_rootBookFolder").TemporaryFolder;
        // The wait ends on a completed list named "月影"; Last takes the newest if several exist.
        WaitFor(() => temporary.Nodes.OfType<SearchBookItems>().Any(i => i.Text == "月影" && i.IsComplete));
        var list = temporary.Nodes.OfType<SearchBookItems>().Last(i => i.Text == "月影");
        Assert.Contains(list.GetViewTable().Rows.Cast<System.Data.DataRow>(), r => r["Title"] as string == "月影の庭");
    }

    [Fact]
    public void OpeningACategoryLoadsItsChildren()
    {
        var books = Root("Books");
        Field<TreeView>(_panel, "treeView1").SelectedNode = books;
        WaitFor(() => books.Nodes.Count > 0);
        Assert.Contains(books.Nodes.Cast<TreeNode>(), n => n.Text == "文学・評論" && ((BrowseTreeNode)n).BrowseNode == "465401");
        Assert.Equal("本", _panel.BrowseNodeName);
    }

    [Fact]
    public void AListsGenreMissingFromTheTreeIsAddedAndNamed()
    {
        _panel.ItemSearchRequest = new ItemSearchRequest { SearchIndex = "Books", BrowseNode = "465411", Keywords = "庭" };
        Assert.Equal("465411", _panel.EditingItemSearchRequest.BrowseNode);
        // The keyword box shows the request's keywords at once, while the genre name arrives
        // later, so only the name is waited for.
        Assert.Equal("庭", Box("Keywords").Text);
        WaitFor(() => _panel.BrowseNodeName == "日本文学");
    }
}
