/*
 * Drives the main window through its private fields and handlers, found by name with reflection,
 * and checks the folder tree, the search panel's docking and resizing, list tabs, filtering,
 * ignoring, tag edits that reach the database, the cart and the item count label. Each test gets a
 * new window from Open, which first resets the shared settings. Throwaway lists are built with
 * NewList and shown with OpenList. Because F looks fields up by string, renaming a MainForm field
 * breaks these tests only when they run. Tests pump the message queue with Application.DoEvents or
 * TestHost.WaitForRequests so queued layout and background requests have finished before they
 * assert.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HondanaSan;
using Xunit;

public class MainFormTests
{
    /// <summary>
    /// Reads a non-public instance field of MainForm by name and casts it to T. A wrong name makes
    /// GetField return null, so the GetValue call throws NullReferenceException; a wrong T throws
    /// InvalidCastException.
    /// </summary>
    internal static T F<T>(MainForm form, string name)
    {
        return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    /// <summary>
    /// The saved tab pages and filter text are cleared and ignoring is turned on before the window
    /// is created, so settings left by an earlier test cannot change what this window shows. The
    /// window is shown and the queue pumped once so its start-up work has run before the caller
    /// continues.
    /// </summary>
    internal static MainForm Open()
    {
        TestHost.Init();
        MySettings.Instance.TabPages.Clear();
        MySettings.Instance.FilterText = "";
        MySettings.Instance.EnableIgnore = true;
        MainForm form = new TestHost.Window();
        form.Show();
        Application.DoEvents();
        return form;
    }

    /// <summary>
    /// Selecting the list in the tree and clicking the new-tab item opens it in a new tab. The grid
    /// is read after the pump, so it is whatever the form holds in dataGridView1 by then.
    /// </summary>
    static DataGridView OpenList(MainForm form, BaseBookItems items)
    {
        F<TreeView>(form, "treeView").SelectedNode = items;
        F<ToolStripMenuItem>(form, "toolStripMenuItem_NewTab").PerformClick();
        Application.DoEvents();
        return F<DataGridView>(form, "dataGridView1");
    }

    /// <summary>
    /// The list sits under the temporary folder, and a GUID in its name keeps every list distinct.
    /// Each row gets a random 10-character Asin cut from a GUID, so test rows never match stored
    /// items. With no titles the list is empty.
    /// </summary>
    static BaseBookItems NewList(MainForm form, params string[] titles)
    {
        RootBookFolder root = F<RootBookFolder>(form, "_rootBookFolder");
        BaseBookItems items = BaseBookItems.CreateObject(typeof(SearchBookItems), root.TemporaryFolder, "検索" + Guid.NewGuid().ToString("N"), false);
        DataTable table = items.GetViewTable();
        foreach (string title in titles)
        {
            DataRow row = table.NewRow();
            row["Asin"] = Guid.NewGuid().ToString("N").Substring(0, 10);
            row["Title"] = title;
            table.Rows.Add(row);
        }
        return items;
    }

    [Fact]
    public void WindowShowsTheRootsFolders()
    {
        using (MainForm form = Open())
        {
            RootBookFolder root = F<RootBookFolder>(form, "_rootBookFolder");
            // The root folder is itself the tree's first node.
            Assert.Same(root, F<TreeView>(form, "treeView").Nodes[0]);
            Assert.Contains(root.ItemFolder, root.Nodes.Cast<TreeNode>());
            Assert.Contains(root.TagListFolder, root.Nodes.Cast<TreeNode>());
        }
    }

    [Fact]
    public void SearchPanelDocksOnTheLeft()
    {
        using (MainForm form = Open())
        {
            PanelToolStrip panel = F<PanelToolStrip>(form, "panelToolStrip_SearchPanel");
            F<ToolStripContainer>(form, "toolStripContainer1").LeftToolStripPanel.Join(panel);
            Application.DoEvents();
            Assert.Equal(Orientation.Vertical, panel.ParentOrientation);
        }
    }

    [Fact]
    public void SearchPanelBottomEdgeFollowsTheMouse()
    {
        using (MainForm form = Open())
        {
            PanelToolStrip panel = F<PanelToolStrip>(form, "panelToolStrip_SearchPanel");
            // Join with row 3 places the panel in a lower row of the top panel, which gives it a
            // Top above zero.
            F<ToolStripContainer>(form, "toolStripContainer1").TopToolStripPanel.Join(panel, 3);
            Application.DoEvents();
            Assert.True(panel.Top > 0);
            // Calls the protected mouse handlers directly with x fixed at 50 and the given y. For
            // a Height of 100, the press lands at y 99 on the bottom pixel row, the drag and
            // release land at 140, and the panel must end up 140 high.
            Action<string, int> mouse = (name, y) => typeof(PanelToolStrip).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 50, y, 0) });
            int height = panel.Height;
            mouse("OnMouseDown", height - 1);
            mouse("OnMouseMove", height + 40);
            mouse("OnMouseUp", height + 40);
            Assert.Equal(height + 40, panel.Height);
        }
    }

    [Fact]
    public void DragOverAnEmptyTreeAreaWithNothingSelected()
    {
        using (MainForm form = Open())
        {
            TreeView tree = F<TreeView>(form, "treeView");
            // Collapsing everything, clearing the selection and putting the cursor 10 pixels below
            // the root node's bounds leaves the drag point over no node.
            tree.CollapseAll();
            tree.SelectedNode = null;
            Cursor.Position = tree.PointToScreen(new System.Drawing.Point(5, tree.Nodes[0].Bounds.Bottom + 10));
            MethodInfo dragOver = typeof(MainForm).GetMethod("treeView1_DragOver", BindingFlags.NonPublic | BindingFlags.Instance);
            DragEventArgs e = new DragEventArgs(new DataObject(typeof(TreeNode).FullName, tree.Nodes[0]), 0, 0, 0, DragDropEffects.Move, DragDropEffects.None);
            dragOver.Invoke(form, new object[] { tree, e });
            // The handler runs twice over the same point with a 300 ms gap, and the effect must
            // still be None after the second pass.
            System.Threading.Thread.Sleep(300);
            dragOver.Invoke(form, new object[] { tree, e });
            Assert.Equal(DragDropEffects.None, e.Effect);
        }
    }

    [Fact]
    public void OpenedListShowsItsRowsInATab()
    {
        using (MainForm form = Open())
        {
            BaseBookItems items = NewList(form, "猫の本", "犬の本");
            DataGridView grid = OpenList(form, items);
            TabControl tabs = F<TabControl>(form, "tabControl_MainTab");
            Assert.Equal(items.Title, tabs.SelectedTab.Text);
            Assert.Same(tabs.SelectedTab, grid.Parent);
            Assert.Equal(2, grid.Rows.Count);
            // The label joins the visible row count and "Item" with no space, so two rows read
            // "2Item".
            Assert.Equal("2Item", F<ToolStripStatusLabel>(form, "toolStripStatusLabel_Count").Text);
        }
    }

    [Fact]
    public void FilterKeepsOnlyMatchingRows()
    {
        using (MainForm form = Open())
        {
            DataGridView grid = OpenList(form, NewList(form, "猫の本", "犬の本"));
            F<ToolStripMenuItem>(form, "toolStripMenuItem_TitleFilter").PerformClick();
            // Only Text is set and no key or button event is raised, so the filter must apply as
            // soon as the text changes.
            F<ToolStripTextBox>(form, "toolStripTextBox1").Text = "猫";
            Assert.Equal(1, grid.Rows.Count);
            Assert.Equal("猫の本", ((DataRowView)grid.Rows[0].DataBoundItem)["Title"]);
        }
    }

    [Fact]
    public void IgnoredRowsHideOnlyWhileIgnoredRowsAreHidden()
    {
        using (MainForm form = Open())
        {
            DataGridView grid = OpenList(form, NewList(form, "猫の本", "犬の本"));
            grid.CurrentCell = grid.Rows[0].Cells["Column_Title"];
            // Ignore acts on the current row. The first row is hidden, leaving one row.
            F<ToolStripButton>(form, "toolStripButton_Ignore").PerformClick();
            Assert.Equal(1, grid.Rows.Count);
            // Open set ignoring on, so this click turns it off and the ignored row shows again.
            F<ToolStripMenuItem>(form, "toolStripMenuItem_EnableIgnore").PerformClick();
            Assert.Equal(2, grid.Rows.Count);
        }
    }

    [Fact]
    public void SortedAndFilteredListGivesWayToAListWithoutThoseColumns()
    {
        using (MainForm form = Open())
        {
            DataGridView grid = OpenList(form, NewList(form, "猫の本", "犬の本"));
            // The grid is left sorted on Column_Ignore before the switch. The switch must still
            // make the database list and its view table the current ones.
            grid.Sort(grid.Columns["Column_Ignore"], System.ComponentModel.ListSortDirection.Ascending);
            RootBookFolder root = F<RootBookFolder>(form, "_rootBookFolder");
            F<TreeView>(form, "treeView").SelectedNode = root.DataBaseItems;
            F<ToolStripMenuItem>(form, "toolStripMenuItem_Tab").PerformClick();
            Assert.Same(root.DataBaseItems, F<BaseBookItems>(form, "_currentListBookItems"));
            Assert.Same(root.DataBaseItems.GetViewTable(), F<DataTable>(form, "_currentDataTable"));
        }
    }

    [Fact]
    public void TagTypedInTheGridReachesTheDatabase()
    {
        using (MainForm form = Open())
        {
            DataGridView grid = OpenList(form, NewList(form, "猫の本"));
            grid.CurrentCell = grid.Rows[0].Cells["Column_Tag"];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "猫";
            grid.EndEdit();

            DbCommand command = MySettings.Instance.ReadConnection.CreateCommand();
            // The ID is "ASIN:" followed by the row's Asin, passed as a positional ? parameter
            // through the read connection.
            command.CommandText = "SELECT Tag FROM [Items] WHERE ID=?";
            command.Parameters.Add(command.CreateParameter());
            command.Parameters[0].Value = "ASIN:" + ((DataRowView)grid.Rows[0].DataBoundItem)["Asin"];
            Assert.Equal("猫", command.ExecuteScalar());
        }
    }
    [Fact]
    public void ClickOnTheCurrentCellBeforeItIsSelectedShowsItsItem()
    {
        using (MainForm form = Open())
        {
            DataGridView grid = OpenList(form, NewList(form, "猫の本", "犬の本"));
            // The lookup row starts at the second row so that a move to the first row can be seen.
            // The click is raised on the current cell after the selection is cleared, and it must
            // still update ItemLookUpRow.
            form.ItemLookUpRow = ((DataRowView)grid.Rows[1].DataBoundItem).Row;
            grid.CurrentCell = grid.Rows[0].Cells["Column_Title"];
            grid.ClearSelection();
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.CurrentCell.ColumnIndex, 0) });
            Assert.Same(((DataRowView)grid.Rows[0].DataBoundItem).Row, form.ItemLookUpRow);
        }
    }

    [Fact]
    public void RowsAlreadyInAListShowTheirStoredTag()
    {
        using (MainForm form = Open())
        {
            DataGridView grid = OpenList(form, NewList(form, "猫の本"));
            grid.CurrentCell = grid.Rows[0].Cells["Column_Tag"];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "猫";
            grid.EndEdit();
            // The second list gets one row carrying only the tagged row's Asin, with no title or
            // tag. When opened, it must show the stored tag and mark the row IsDataBase.
            BaseBookItems items = NewList(form);
            DataRow row = items.GetViewTable().NewRow();
            row["Asin"] = ((DataRowView)grid.Rows[0].DataBoundItem)["Asin"];
            items.GetViewTable().Rows.Add(row);
            grid = OpenList(form, items);
            Assert.Equal("猫", ((DataRowView)grid.Rows[0].DataBoundItem)["Tag"]);
            Assert.Equal(true, ((DataRowView)grid.Rows[0].DataBoundItem)["IsDataBase"]);
        }
    }
    [Fact]
    public void QuantityCellOpensForEditing()
    {
        TestHost.Init();
        using (Form form = new Form())
        {
            // A bare form outside MainForm holds one numeric up-down column. AllowUserToAddRows is
            // off, so the only row is the one added with value 1. BeginEdit returning true means
            // the editor opened.
            DataGridView grid = new DataGridView { AllowUserToAddRows = false };
            grid.Columns.Add(new DataGridViewNumericUpDownColumn());
            form.Controls.Add(grid);
            form.Show();
            grid.Rows.Add(1);
            grid.CurrentCell = grid.Rows[0].Cells[0];
            Assert.True(grid.BeginEdit(true));
        }
    }
    [Fact]
    public void TreeMenuActsOnTheRightClickedNode()
    {
        using (MainForm form = Open())
        {
            TreeView tree = F<TreeView>(form, "treeView");
            RootBookFolder root = F<RootBookFolder>(form, "_rootBookFolder");
            // The database list is selected first so a change can be seen. The cursor is put at
            // the centre of the tag list folder, and the menu's protected OnOpening is raised;
            // afterwards the node under the cursor must be the selected one.
            tree.SelectedNode = root.DataBaseItems;
            System.Drawing.Rectangle r = root.TagListFolder.Bounds;
            Cursor.Position = tree.PointToScreen(new System.Drawing.Point(r.X + r.Width / 2, r.Y + r.Height / 2));
            typeof(ToolStripDropDown).GetMethod("OnOpening", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(F<ContextMenuStrip>(form, "contextMenuStrip_TreeView"), new object[] { new System.ComponentModel.CancelEventArgs() });
            Assert.Same(root.TagListFolder, tree.SelectedNode);
        }
    }

    [Fact]
    public void ClosingTheSelectedTabWhileItsListHasTheFocus()
    {
        using (MainForm form = Open())
        {
            OpenList(form, NewList(form, "猫の本")).Focus();
            TabControl tabs = F<TabControl>(form, "tabControl_MainTab");
            // The tab menu's Tag names the tab to close. Removing the only tab while its grid has
            // focus must leave no tabs and SelectedIndex -1.
            F<ContextMenuStrip>(form, "contextMenuStrip_Tab").Tag = (BookItemsTabPage)tabs.SelectedTab;
            F<ToolStripMenuItem>(form, "toolStripMenuItem_RemoveTab").PerformClick();
            Assert.Equal(0, tabs.TabCount);
            Assert.Equal(-1, tabs.SelectedIndex);
        }
    }

    [Fact]
    public void CartRowTickedForDeletionLeavesTheGrid()
    {
        using (MainForm form = Open())
        {
            CartBookItems cart = F<RootBookFolder>(form, "_rootBookFolder").CartItems;
            // Emptying the cart and waiting for its requests makes the three added items the only
            // rows. The rows are made from a throwaway list's table so they have the list schema,
            // and each carries an OfferListingId built from its Asin.
            cart.ClearCart();
            TestHost.WaitForRequests();
            DataTable table = NewList(form).GetViewTable();
            foreach (string asin in new[] { "B0CAT00101", "B0CAT00102", "B0CAT00103" })
            {
                DataRow row = table.NewRow();
                row["Asin"] = asin;
                row["OfferListingId"] = asin + ".0";
                cart.AddItem(row);
            }
            DataGridView grid = OpenList(form, cart);
            TestHost.WaitForRequests();
            // Ticks the second row's delete box through the editing-cell interface and marks the
            // cell dirty. Moving the current cell commits the edit, and once the requests finish,
            // three rows become two.
            grid.CurrentCell = grid.Rows[1].Cells["Column_Delete"];
            grid.BeginEdit(true);
            ((IDataGridViewEditingCell)grid.CurrentCell).EditingCellFormattedValue = true;
            grid.NotifyCurrentCellDirty(true);
            grid.CurrentCell = grid.Rows[0].Cells["Column_Title"];
            TestHost.WaitForRequests();
            Assert.Equal(2, grid.Rows.Count);
        }
    }

    [Fact]
    public void EditInARowIsCommittedWhenAnotherListIsShown()
    {
        using (MainForm form = Open())
        {
            BaseBookItems items = NewList(form, "猫の本");
            DataGridView grid = OpenList(form, items);
            grid.CurrentCell = grid.Rows[0].Cells["Column_Tag"];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "猫";
            grid.EndEdit();
            OpenList(form, NewList(form));
            // The Current version holds the tag only once the row edit has ended. The value is
            // read from the table itself, so it shows that opening another list committed the
            // pending edit.
            Assert.Equal("猫", items.GetViewTable().Rows[0]["Tag", DataRowVersion.Current]);

            // 三行目を選んだまま一行の一覧のタブに戻っても、そこから先へ移れる。
            BaseBookItems one = NewList(form, "鳥の本");
            OpenList(form, one);
            grid = OpenList(form, NewList(form, "猫の本", "猫の絵本", "犬の本"));
            grid.CurrentCell = grid.Rows[2].Cells["Column_Tag"];
            // Stepping back one tab reaches the one-row "鳥の本" list while row 2 of the three-row
            // list was current. The label must show that list's single row.
            F<TabControl>(form, "tabControl_MainTab").SelectedIndex--;
            Assert.Equal("1Item", F<ToolStripStatusLabel>(form, "toolStripStatusLabel_Count").Text);
            OpenList(form, items);
            Assert.Equal("猫", items.GetViewTable().Rows[0]["Tag"]);
        }
    }

    [Fact]
    public void ItemCountFollowsRowsThatArriveAndTheFilter()
    {
        using (MainForm form = Open())
        {
            BaseBookItems items = NewList(form);
            OpenList(form, items);
            foreach (DataRow row in NewList(form, "猫の本", "犬の本").GetViewTable().Rows)
                items.GetViewTable().Rows.Add(row.ItemArray);
            Assert.Equal("2Item", F<ToolStripStatusLabel>(form, "toolStripStatusLabel_Count").Text);
            Assert.Same(items.GetViewTable().Rows[0], form.ItemLookUpRow);
            F<ToolStripMenuItem>(form, "toolStripMenuItem_TitleFilter").PerformClick();
            F<ToolStripTextBox>(form, "toolStripTextBox1").Text = "猫";
            Assert.Equal("1Item", F<ToolStripStatusLabel>(form, "toolStripStatusLabel_Count").Text);
            F<ToolStripTextBox>(form, "toolStripTextBox1").Text = "";
            items.GetViewTable().Rows[0]["Tag"] = "猫";
            // The database table is read before its list is opened, and the label must match its
            // row count, whatever it holds after the tag set above.
            DataTable stock = F<RootBookFolder>(form, "_rootBookFolder").DataBaseItems.GetViewTable();
            OpenList(form, F<RootBookFolder>(form, "_rootBookFolder").DataBaseItems);
            Assert.Equal(stock.Rows.Count + "Item", F<ToolStripStatusLabel>(form, "toolStripStatusLabel_Count").Text);
        }
    }
}
