/*
 * Runs whole jobs through MainForm against the test catalogue server: filling a cart and changing
 * its contents, updating a watched item, the scheduled search for new releases, locking and
 * closing tabs, copying a cell, and restoring the layout at the next start. Search builds and runs
 * a saved search, Show puts a list in a tab, and Book builds a catalogue entry for
 * TestHost.Server.Put. Every action that sends requests is followed by TestHost.WaitForRequests,
 * so each assert sees finished answers.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using HondanaSan;
using HondanaSan.Amazon;
using Xunit;
using static MainFormTests;

/// <summary>
/// The program's jobs as MainForm joins them, against the catalogue stand-in.
/// </summary>
public class JobTests
{
    // A search list made as the search panel makes one, with the catalogue's answer in it.
    static SearchBookItems Search(BaseBookItems folder, string keywords)
    {
        // The list is created in the given folder with the keywords as its title.
        SearchBookItems items = (SearchBookItems)BaseBookItems.CreateObject(typeof(SearchBookItems), folder, keywords, false);
        HondanaSan.ItemSearchRequest request = HondanaSan.ItemSearchRequest.DefaultRequest;
        request.Keywords = keywords;
        items.SetItemSearchRequest(request);
        // Update sends the search, and the next line blocks until its answer is in the list.
        items.Update();
        TestHost.WaitForRequests();
        return items;
    }

    // Shows the list in the selected tab (a new tab when there is none or it is locked).
    static DataGridView Show(MainForm form, BaseBookItems items)
    {
        F<TreeView>(form, "treeView").SelectedNode = items;
        // The Tab item shows the selected list in the current tab.
        F<ToolStripMenuItem>(form, "toolStripMenuItem_Tab").PerformClick();
        Application.DoEvents();
        return F<DataGridView>(form, "dataGridView1");
    }

    /// <summary>
    /// Builds one item. The EAN is 978 followed by the ASIN, so 4990900017 gives 9784990900017, and
    /// the same price goes on the item and its offer.
    /// </summary>
    static XElement Book(string asin, string title, int price, string date) => XElement.Parse(string.Format(
        "<item asin='{0}' ean='978{0}' node='465411' rank='1' date='{3}' price='{2}'><Title>{1}</Title><offer price='{2}'/></item>", asin, title, price, date));

    [Fact]
    public void CartHoldsWhatItsListShows()
    {
        using (MainForm form = Open())
        {
            RootBookFolder root = F<RootBookFolder>(form, "_rootBookFolder");
            // Empties any cart left by earlier tests, so the row counts start from zero.
            root.CartItems.ClearCart();
            TestHost.WaitForRequests();
            DataGridView grid = Show(form, Search(root.TemporaryFolder, "青葉ビジネス"));
            F<ToolStripMenuItem>(form, "toolStripMenuItem_AllSelect").PerformClick();
            // Sends every selected row of the search list to the cart.
            F<ToolStripButton>(form, "toolStripButton_Cart").PerformClick();
            TestHost.WaitForRequests();

            grid = Show(form, root.CartItems);
            // The search returned two items, and both reached the cart.
            Assert.Equal(2, grid.Rows.Count);
            grid.CurrentCell = grid.Rows[0].Cells["Column_CartItemCount"];
            grid.BeginEdit(true);
            // Editing the count to 3 sends a cart change, which the following wait lets finish.
            grid.EditingControl.Text = "3";
            grid.EndEdit();
            TestHost.WaitForRequests();
            grid.CurrentCell = grid.Rows[1].Cells["Column_Title"];
            // Deletes the second cart row, leaving one row.
            F<ToolStripButton>(form, "toolStripButton_Delete").PerformClick();
            TestHost.WaitForRequests();

            Cart cart = null;
            // Fetches the cart from the server and keeps its first cart, to compare with the grid.
            SearchManager.Instance.CartGetRequest(root.CartItems.HMAC, root.CartItems.CartId, (r, g, a) => cart = r.Cart[0], null, new object());
            TestHost.WaitForRequests();
            DataRowView[] shown = grid.Rows.Cast<DataGridViewRow>().Select(r => (DataRowView)r.DataBoundItem).ToArray();
            Assert.Equal(new[] { "3" }, shown.Select(r => r["CartItemCount"].ToString()));
            Assert.Equal(shown.Select(r => r["Asin"] + " " + r["CartItemCount"]), cart.CartItems.CartItem.Select(i => i.ASIN + " " + i.Quantity));
            // The price label is the sum of price × count, formatted as "￥ " plus grouped digits.
            // One row at 1,000 with count 3 gives "￥ 3,000".
            Assert.Equal(string.Format("￥ {0:#,0}", shown.Sum(r => (int)r["CartItemPrice"] * (int)r["CartItemCount"])), root.CartItems.Price);

            // A new cart is still made when the first item queued has no offer to send.
            CartBookItems fresh = new CartBookItems("新しいカート", root.TemporaryFolder);
            DataTable plain = new DataTable();
            plain.Columns.Add("Asin");
            // The first row queued has only an Asin column, so there is no offer to send.
            fresh.AddItem(plain.Rows.Add("4990100018"));
            fresh.AddItem(Search(root.TemporaryFolder, "月影").GetViewTable().Rows[0]);
            TestHost.WaitForRequests();
            Assert.NotNull(fresh.CartId);
            fresh.Dispose();
        }
    }

    [Fact]
    public void WatchedItemTakesTheCataloguesNewPriceAndTitle()
    {
        TestHost.Init();
        // The item is on the server before the form starts.
        TestHost.Server.Put(Book("4990900017", "見張りの塔", 1000, "2025-01-10"));
        using (MainForm form = Open())
        {
            RootBookFolder root = F<RootBookFolder>(form, "_rootBookFolder");
            DataGridView grid = Show(form, Search(root.TemporaryFolder, "見張りの塔"));
            grid.CurrentCell = grid.Rows[0].Cells["Column_Title"];
            // Sends the current row to the watch list.
            F<ToolStripMenuItem>(form, "toolStripMenuItem_SendItemCheck").PerformClick();
            TestHost.WaitForRequests();

            // Replaces the server's entry with a new title and price before the watch list is
            // updated.
            TestHost.Server.Put(Book("4990900017", "見張りの塔 新装版", 1200, "2025-01-10"));
            F<TreeView>(form, "treeView").SelectedNode = root.CheckItems;
            F<ToolStripMenuItem>(form, "toolStripMenuItem_Update").PerformClick();
            TestHost.WaitForRequests();
            // Rows.Find looks up the primary key, here the Asin.
            DataRow row = root.CheckItems.GetViewTable().Rows.Find("4990900017");
            Assert.Equal("見張りの塔 新装版", row["Title"]);
            Assert.Equal(1200, row["Price"]);
        }
    }

    [Fact]
    public void ScheduleFindsANewReleaseOfASavedSearch()
    {
        using (MainForm form = Open())
        {
            RootBookFolder root = F<RootBookFolder>(form, "_rootBookFolder");
            SearchBookItems saved = Search(root.ItemFolder, "灯台守の娘");
            // A release date one year ahead makes the new entry a future release of the saved
            // search.
            TestHost.Server.Put(Book("4990900025", "灯台守の娘 2", 1500, DateTime.Today.AddYears(1).ToString("yyyy-MM-dd")));
            TimeSpan interval = MySettings.Instance.ScheduleInterval;
            // A zero interval lets this tick run the schedule. The finally block restores the
            // user's value.
            MySettings.Instance.ScheduleInterval = TimeSpan.Zero;
            try
            {
                // Invokes the private timer handler directly instead of waiting for the timer.
                typeof(MainForm).GetMethod("timer1_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                TestHost.WaitForRequests();
            }
            finally
            {
                MySettings.Instance.ScheduleInterval = interval;
            }
            Assert.True(root.NewItems.GetViewTable().Rows.Contains("4990900025"));
            // A new, detached blank row is not reported as contained.
            Assert.False(root.NewItems.Contains(root.NewItems.GetViewTable().NewRow()));
            saved.Dispose();
        }
    }

    [Fact]
    public void LockedTabKeepsItsListAndAClosedTemporaryListGoes()
    {
        using (MainForm form = Open())
        {
            RootBookFolder root = F<RootBookFolder>(form, "_rootBookFolder");
            TabControl tabs = F<TabControl>(form, "tabControl_MainTab");
            // Opens the tab menu over the tab at index, as a right click there does.
            Action<int> tabMenu = index =>
            {
                Rectangle r = tabs.GetTabRect(index);
                // Puts the cursor at the tab's centre, since the tab menu works out its tab from
                // the cursor position.
                Cursor.Position = tabs.PointToScreen(new Point(r.X + r.Width / 2, r.Y + r.Height / 2));
                // Calls the protected OnOpening directly, as opening the menu would.
                typeof(ToolStripDropDown).GetMethod("OnOpening", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(F<ContextMenuStrip>(form, "contextMenuStrip_Tab"), new object[] { new CancelEventArgs() });
            };
            BaseBookItems first = BaseBookItems.CreateObject(typeof(SearchBookItems), root.TemporaryFolder, "一つ目", false);
            BaseBookItems second = BaseBookItems.CreateObject(typeof(SearchBookItems), root.TemporaryFolder, "二つ目", false);
            Show(form, first);
            tabMenu(0);
            F<ToolStripMenuItem>(form, "toolStripMenuItem_Lock").PerformClick();
            // The first tab is locked, so the second list opens in a new tab and both tabs remain.
            Show(form, second);
            Assert.Equal(new[] { first, second }, tabs.TabPages.Cast<TabPage>().Select(p => ((BookItemsTabPage)p).BookItems));

            tabMenu(0);
            // Closing the first tab also removes its temporary list from the temporary folder.
            F<ToolStripMenuItem>(form, "toolStripMenuItem_RemoveTab").PerformClick();
            Assert.Equal(new[] { second }, tabs.TabPages.Cast<TabPage>().Select(p => ((BookItemsTabPage)p).BookItems));
            Assert.DoesNotContain(first, root.TemporaryFolder.Nodes.Cast<TreeNode>());
        }
    }

    [Fact]
    public void CopyPutsTheCurrentCellOnTheClipboard()
    {
        using (MainForm form = Open())
        {
            DataGridView grid = Show(form, Search(F<RootBookFolder>(form, "_rootBookFolder").TemporaryFolder, "月影"));
            grid.CurrentCell = grid.Rows[0].Cells["Column_Title"];
            F<ToolStripMenuItem>(form, "toolStripMenuItem_Copy").PerformClick();
            Assert.Equal("月影の庭", Clipboard.GetText());
        }
    }

    [Fact]
    public void LayoutComesBackAtTheNextStart()
    {
        MySettings settings = MySettings.Instance;
        Size size = settings.Size;
        int splitter = settings.SplitterDistance1;
        var columns = settings.ColumnSettings.ToList();
        FieldInfo instance = typeof(MySettings).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
        try
        {
            using (MainForm form = Open())
            {
                RootBookFolder root = F<RootBookFolder>(form, "_rootBookFolder");
                form.Size = new Size(820, 610);
                F<SplitContainer>(form, "splitContainer1").SplitterDistance = 230;
                F<DataGridView>(form, "dataGridView1").Columns["Column_Title"].Width = 333;
                Show(form, root.NewItems);
                F<TreeView>(form, "treeView").SelectedNode = root.CheckItems;
                // Opens the watch list in a second tab, so two tabs are saved.
                F<ToolStripMenuItem>(form, "toolStripMenuItem_NewTab").PerformClick();
                form.Close();
            }

            // The next start reads the settings file afresh.
            instance.SetValue(null, null);
            using (MainForm again = new TestHost.Window())
            {
                again.Show();
                Application.DoEvents();
                Assert.Equal(new Size(820, 610), again.Size);
                Assert.Equal(230, F<SplitContainer>(again, "splitContainer1").SplitterDistance);
                Assert.Equal(333, F<DataGridView>(again, "dataGridView1").Columns["Column_Title"].Width);
                // Tabs come back in the order they were opened, with the lists' titles.
                Assert.Equal(new[] { "新作", "アイテム監視" }, F<TabControl>(again, "tabControl_MainTab").TabPages.Cast<TabPage>().Select(p => p.Text));
            }
        }
        finally
        {
            // Puts the original settings object back and resets the changed values, so later tests
            // start from the old layout with no saved tabs.
            instance.SetValue(null, settings);
            settings.Size = size;
            settings.SplitterDistance1 = splitter;
            settings.ColumnSettings = columns;
            settings.TabPages.Clear();
        }
    }
}
