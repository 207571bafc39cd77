/*
 * Handles the main form's events for the tree's context menu, the tab strip, the shared item grid,
 * the grid's context menu and the toolbar, and adds helpers that load item collections into tabs
 * and start searches. A collection (a BaseBookItems tree node) reaches the screen through
 * TabLoadItems, which picks or creates a BookItemsTabPage. tabControl_MainTab_SelectedIndexChanged
 * then moves the single dataGridView1 onto the selected page and sets CurrentListBookItems. The
 * tab menu's Tag holds the page under the cursor from Opening until a click handler reads it. Grid
 * rows are restyled lazily: a null row Tag means "restyle", SetRowColor sets it to true, and
 * bindingSource1_ListChanged clears it again.
 */
namespace HondanaSan
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Collections.Generic;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;

    public partial class MainForm : System.Windows.Forms.Form
    {
        #region Functions
        #region ContextMenuStrip_Tree
        /// <summary>
        /// Schedules an update of the selected tree node's collection with no delay. With no node
        /// selected the cast yields null and the call throws NullReferenceException. A node of
        /// another type throws InvalidCastException. Either way the catch shows the message in an
        /// error dialog.
        /// </summary>
        private void toolStripMenuItem_Schedule_Click(object sender, System.EventArgs e)
        {
            try
            {
                BaseBookItems baseBookItems = (BaseBookItems)this.treeView.SelectedNode;
                baseBookItems.ScheduleUpdate(System.TimeSpan.Zero);
            }
            catch (System.Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
            }
        }
        private void toolStripMenuItem_NewFolder_Click(object sender, System.EventArgs e)
        {
            try
            {
                BaseBookItems baseBookItems = (BaseBookItems)this.treeView.SelectedNode;
                // Creates a BookFolder under the selected node with a default name.
                BaseBookItems bookItems = BaseBookItems.CreateObject(typeof(BookFolder), baseBookItems, "新しいフォルダ", false);
                // NewItem with rename=true and select=true expands the new node's parents, opens
                // its label for editing and selects it. It does not load the node into a tab.
                this.NewItem(bookItems, true, false, false, true);
            }
            catch (System.Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
            }
        }
        private void toolStripMenuItem_Favorite_Click(object sender, System.EventArgs e)
        {
            try
            {
                BaseBookItems baseBookItems = (BaseBookItems)this.treeView.SelectedNode;
                // Same flow as the new-folder item, but it creates a FavoriteBookItems.
                BaseBookItems bookItems = BaseBookItems.CreateObject(typeof(FavoriteBookItems), baseBookItems, "新しいお気に入り", false);
                this.NewItem(bookItems, true, false, false, true);
            }
            catch (System.Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
            }
        }
        private void toolStripMenuItem_Remove_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Disposes the selected collection; any failure is shown in an error dialog.
                BaseBookItems baseBookItems = (BaseBookItems)this.treeView.SelectedNode;
                baseBookItems.Dispose();
            }
            catch (System.Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
            }
        }
        private void toolStripMenuItem_Compaction_Click(object sender, System.EventArgs e)
        {
            try
            {
                BaseBookItems baseBookItems = (BaseBookItems)this.treeView.SelectedNode;
                baseBookItems.Compaction();
            }
            catch (System.Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
            }
        }
        private void toolStripMenuItem_CancelUpdate_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Unlike the other tree-menu handlers, failures here are swallowed without a
                // dialog.
                BaseBookItems baseBookItems = (BaseBookItems)this.treeView.SelectedNode;
                baseBookItems.CancelUpdate();
            }
            catch
            {
            }
        }
        private void toolStripMenuItem_TreeSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                BaseBookItems baseBookItems = (BaseBookItems)this.treeView.SelectedNode;
                // Hands the selected collection to SaveTemporaryItem, the same helper the tab
                // menu's save item uses.
                this.SaveTemporaryItem(baseBookItems);
            }
            catch (System.Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
            }
        }
        #endregion
        #region TabPages
        private void tabControl_MainTab_TabDoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                // With no tab selected, SelectedTab is null and the Update call throws
                // NullReferenceException, which the empty catch swallows.
                BookItemsTabPage bookItemsPage = (BookItemsTabPage)this.tabControl_MainTab.SelectedTab;
                bookItemsPage.BookItems.Update();
            }
            catch
            {
            }
        }
        private void contextMenuStrip_Tab_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Converts the cursor's screen position into the tab control's client coordinates, so
            // it can be compared with GetTabRect, which uses those coordinates.
            System.Drawing.Point tabControlMouseDownPoint = this.tabControl_MainTab.PointToClient(System.Windows.Forms.Cursor.Position);
            BookItemsTabPage bookItemsPage = null;
            // The loop has no break, so if two tab rectangles held the point, the later tab would
            // win.
            for (int i = 0; i != this.tabControl_MainTab.TabPages.Count; i++)
            {
                if (this.tabControl_MainTab.GetTabRect(i).Contains(tabControlMouseDownPoint))
                {
                    bookItemsPage = (BookItemsTabPage)this.tabControl_MainTab.TabPages[i];
                }
            }
            // The Tag is the state shared with the tab-menu click handlers below; each of them
            // casts it back to BookItemsTabPage.
            this.contextMenuStrip_Tab.Tag = bookItemsPage;
            // When the cursor is not over any tab header, for example over the page body, the menu
            // does not open.
            e.Cancel = (this.contextMenuStrip_Tab.Tag == null);
            if (bookItemsPage != null)
            {
                this.toolStripMenuItem_Lock.Checked = bookItemsPage.Lock;
                // The save item shows as checked once the collection is no longer temporary.
                this.toolStripMenuItem_TabSave.Checked = (!bookItemsPage.BookItems.IsTemporaryItem);
            }
        }
        private void toolStripMenuItem_RemoveTab_Click(object sender, System.EventArgs e)
        {
            try
            {
                // A null Tag cannot reach here normally because Opening cancels the menu in that
                // case; any exception is swallowed.
                BookItemsTabPage bookItemsPage = (BookItemsTabPage)this.contextMenuStrip_Tab.Tag;
                // Mono moves the focus out of a removed page before it mends the selected index, so the
                // tab control's Enter reads the removed page and throws, and the index stays past the
                // last tab for the next paint. The focus goes to the tab control first.
                if (Type.GetType("Mono.Runtime") != null) this.tabControl_MainTab.Focus();
                // The grid lives on the selected page, so removing that page takes the grid with
                // it. It stays detached until SelectedIndexChanged adds it to the newly selected
                // page.
                this.tabControl_MainTab.TabPages.Remove(bookItemsPage);
                BaseBookItems baseBookItem = bookItemsPage.BookItems;
                // Only temporary collections are disposed with their tab; other collections are
                // just detached from the tab.
                if (baseBookItem.IsTemporaryItem)
                {
                    baseBookItem.Dispose();
                }
            }
            catch
            {
            }
        }
        private void toolStripMenuItem_Lock_Click(object sender, System.EventArgs e)
        {
            try
            {
                BookItemsTabPage bookItemsPage = (BookItemsTabPage)this.contextMenuStrip_Tab.Tag;
                // Locking changes only how TabLoadItems treats this page (a locked page is never
                // reused for other items) and how DrawItem paints its title.
                bookItemsPage.Lock = (!bookItemsPage.Lock);
                // Forces a repaint so DrawItem switches the title to or from the underline font at
                // once.
                this.tabControl_MainTab.Invalidate();
            }
            catch
            {
            }
        }
        private void toolStripMenuItem_TabUpdate_Click(object sender, System.EventArgs e)
        {
            try
            {
                BookItemsTabPage bookItemsPage = (BookItemsTabPage)this.contextMenuStrip_Tab.Tag;
                // Re-runs the update for the tab under the cursor, not necessarily the selected
                // tab.
                bookItemsPage.BookItems.Update();
            }
            catch
            {
            }
        }
        private void toolStripMenuItem_TabCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                BookItemsTabPage bookItemsPage = (BookItemsTabPage)this.contextMenuStrip_Tab.Tag;
                bookItemsPage.BookItems.CancelUpdate();
            }
            catch
            {
            }
        }
        private void toolStripMenuItem_TabClear_Click(object sender, System.EventArgs e)
        {
            // The pages are copied first because removing pages from the collection while a
            // foreach enumerates it would invalidate the enumerator.
            System.Collections.Generic.List<System.Windows.Forms.TabPage> tabPages = new List<TabPage>();
            foreach (TabPage tabPage in this.tabControl_MainTab.TabPages)
            {
                tabPages.Add(tabPage);
            }
            foreach (TabPage tabPage in tabPages)
            {
                // Each page has its own try, so a failure on one page does not stop the others
                // from being removed.
                try
                {
                    BookItemsTabPage bookItemsPage = (BookItemsTabPage)tabPage;
                    this.tabControl_MainTab.TabPages.Remove(tabPage);
                    BaseBookItems baseBookItem = bookItemsPage.BookItems;
                    if (baseBookItem.IsTemporaryItem)
                    {
                        baseBookItem.Dispose();
                    }
                }
                catch
                {
                }
            }
        }
        private void toolStripMenuItem_TabSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                BookItemsTabPage bookItemsPage = (BookItemsTabPage)this.contextMenuStrip_Tab.Tag;
                this.SaveTemporaryItem(bookItemsPage.BookItems);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Skipped while IsInitializing is set. Otherwise it keeps the one shared grid on the
        /// selected page and points CurrentListBookItems at that page's collection. Example: with
        /// no tab left, page is null. If the grid still has a parent, adding it to a null page
        /// throws; if not, reading page.BookItems throws. The catch then sets CurrentListBookItems
        /// to null in either case.
        /// </summary>
        private void tabControl_MainTab_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!this.IsInitializing)
            {
                try
                {
                    BookItemsTabPage page = (BookItemsTabPage)this.tabControl_MainTab.SelectedTab;
                    // Controls.Add moves the grid out of its previous page, so it is only called
                    // when the grid is not already on this page.
                    if (this.dataGridView1.Parent != (TabPage)page)
                    {
                        this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
                        this.dataGridView1.Visible = true;
                        ((TabPage)page).Controls.Add(this.dataGridView1);
                    }
                    // Set even when the grid did not move, so a reused page that now holds other
                    // items rebinds; TabLoadItems depends on this.
                    this.CurrentListBookItems = page.BookItems;
                }
                catch
                {
                    this.CurrentListBookItems = null;
                }
            }
        }
        /// <summary>
        /// When raised for a page being added or removed, it re-runs the selection logic; the
        /// target ignores sender and e, so the ControlEventArgs pass through unused.
        /// </summary>
        private void tabControl_MainTab_ControlAdded(object sender, System.Windows.Forms.ControlEventArgs e)
        {
            this.tabControl_MainTab_SelectedIndexChanged(sender, e);
        }
        private void tabControl_MainTab_ControlRemoved(object sender, System.Windows.Forms.ControlEventArgs e)
        {
            this.tabControl_MainTab_SelectedIndexChanged(sender, e);
        }
        /// <summary>
        /// Owner-draws each tab title. The text is orange while the collection's IsUpdate is true
        /// and black otherwise. It is underlined (TabControlUnderlineFont) when the page is locked.
        /// The selected tab gets a ControlLightLight background. The text is centred on one line
        /// and cut with an ellipsis when it does not fit.
        /// </summary>
        private void tabControl_MainTab_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // e.Index indexes TabPages directly, so every page must be a BookItemsTabPage or the
            // cast throws during painting.
            BookItemsTabPage bookItemsPage = (BookItemsTabPage)this.tabControl_MainTab.TabPages[e.Index];
            System.Drawing.RectangleF paintRect = e.Bounds;
            System.Drawing.Brush brush = (bookItemsPage.BookItems.IsUpdate ? System.Drawing.Brushes.Orange : System.Drawing.Brushes.Black);
            System.Drawing.Font font = (bookItemsPage.Lock ? this.TabControlUnderlineFont : this.tabControl_MainTab.Font);
            System.Drawing.StringFormat stringFormat = new StringFormat();
            stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            if (e.Index == this.tabControl_MainTab.SelectedIndex)
            {
                e.Graphics.FillRectangle(System.Drawing.SystemBrushes.ControlLightLight, e.Bounds);
            }
            e.Graphics.DrawString(bookItemsPage.BookItems.Title, font, brush, paintRect, stringFormat);
            // The StringFormat is created per draw call and disposed after use; the shared brushes
            // are not disposed because they belong to Brushes.
            stringFormat.Dispose();
        }
        #endregion
        #region DataGridView
        /// <summary>
        /// Restyles rows lazily just before they paint. A row whose Tag is null gets SetRowColor
        /// and is marked with true, so later paints skip it until bindingSource1_ListChanged clears
        /// the mark.
        /// </summary>
        private void dataGridView1_RowPrePaint(object sender, System.Windows.Forms.DataGridViewRowPrePaintEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0)
                {
                    System.Windows.Forms.DataGridViewRow gridViewRow = this.dataGridView1.Rows[e.RowIndex];
                    if (gridViewRow.Tag == null)
                    {
                        this.SetRowColor(gridViewRow);
                        gridViewRow.Tag = true;
                    }
                }
            }
            catch
            {
            }
            // Then walks the rows after the painted one, up to the displayed-row count. It stops
            // at the first row that is displayed or already marked, and styles the undisplayed
            // unmarked rows in between ahead of time.
            int displayedRowCount = this.dataGridView1.DisplayedRowCount(true);
            for (int i = 1; i != displayedRowCount; i++)
            {
                try
                {
                    if ((e.RowIndex + displayedRowCount) >= 0)
                    {
                        // Past the last row the indexer throws ArgumentOutOfRangeException; the
                        // per-iteration catch swallows it and the loop goes on.
                        System.Windows.Forms.DataGridViewRow gridViewRow = this.dataGridView1.Rows[e.RowIndex + i];
                        if (gridViewRow.Displayed)
                        {
                            break;
                        }
                        else if (gridViewRow.Tag == null)
                        {
                            this.SetRowColor(gridViewRow);
                            gridViewRow.Tag = true;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                catch
                {
                }
            }
        }
        private void dataGridView1_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
        }
        /// <summary>
        /// Refreshes the row count in the status strip. With FirstAutoSelect on, it looks up the
        /// item when the grid holds exactly one row. Example: a search that adds its first row
        /// gives Count == 1 and triggers the lookup; rows added after it do not. e is never read,
        /// which lets bindingSource1_ListChanged call this with null.
        /// </summary>
        private void dataGridView1_RowsAdded(object sender, System.Windows.Forms.DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                this.toolStripStatusLabel_Count.Text = this.dataGridView1.Rows.Count.ToString() + "Item";
                System.Windows.Forms.DataGridView dataGridView = (System.Windows.Forms.DataGridView)sender;
                if (MySettings.Instance.FirstAutoSelect && dataGridView.Rows.Count == 1)
                {
                    // The grid is bound through a DataView, so each row's DataBoundItem is a
                    // DataRowView whose Row is the underlying DataRow.
                    this.ItemLookUpRow = ((System.Data.DataRowView)dataGridView.Rows[0].DataBoundItem).Row;
                }
            }
            catch
            {
            }
        }
        private void dataGridView1_RowsRemoved(object sender, System.Windows.Forms.DataGridViewRowsRemovedEventArgs e)
        {
            this.toolStripStatusLabel_Count.Text = this.dataGridView1.Rows.Count.ToString() + "Item";
        }
        private void dataGridView1_CurrentItemChanged(object sender, System.EventArgs e)
        {
            // Keeps ItemLookUpRow following the current item of the selection.
            this.ItemLookUpRow = this.SelectDataRow;
        }
        private void dataGridView1_CellMouseDoubleClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            // A negative RowIndex is the column header row, so header double-clicks do nothing.
            if (e.RowIndex >= 0)
            {
                System.Windows.Forms.DataGridView dataGridView = (System.Windows.Forms.DataGridView)sender;
                switch (MySettings.Instance.DoubleClickAction)
                {
                    case DoubleClickAction.Page:
                        // Page and Cart act on SelectDataRow, the selected row, while Copy below
                        // uses the clicked cell itself.
                        this.OpenPage(this.SelectDataRow);
                        break;
                    case DoubleClickAction.Cart:
                        this.SendCart(this.SelectDataRow);
                        break;
                    case DoubleClickAction.Copy:
                        if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && dataGridView[e.ColumnIndex, e.RowIndex].Value != null)
                        {
                            string str = dataGridView[e.ColumnIndex, e.RowIndex].Value.ToString();
                            // Clipboard.SetText rejects null or empty text, hence the check before
                            // calling it.
                            if (!string.IsNullOrEmpty(str))
                            {
                                System.Windows.Forms.Clipboard.SetText(str);
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Starts a copy drag whose data is a DataRow array of every selected row; when nothing is
        /// selected no drag starts.
        /// </summary>
        private void dataGridView1_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            System.Windows.Forms.DataGridView dataGridView = (System.Windows.Forms.DataGridView)sender;
            List<System.Data.DataRow> itemDataRows = new List<DataRow>();
            foreach (DataRow dataRow in this.SelectDataRows)
            {
                itemDataRows.Add(dataRow);
            }
            if (itemDataRows.Count > 0)
            {
                dataGridView.DoDragDrop(itemDataRows.ToArray(), System.Windows.Forms.DragDropEffects.Copy);
            }
        }
        /// <summary>
        /// Clicking a header cycles its sort through three states: another or no column sorted
        /// gives Ascending, Ascending gives Descending, and Descending clears the sort. Example:
        /// three clicks on the same header give ascending, descending, then the binding source's
        /// unsorted order.
        /// </summary>
        private void dataGridView1_ColumnHeaderMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            System.Windows.Forms.DataGridView dataGridView = (System.Windows.Forms.DataGridView)sender;
            System.Windows.Forms.DataGridViewColumn sortColumn = dataGridView.Columns[e.ColumnIndex];
            if (sortColumn == dataGridView.SortedColumn && dataGridView.SortOrder == System.Windows.Forms.SortOrder.Descending)
            {
                // Clearing the binding source's Sort string removes the sort, returning rows to
                // the source's unsorted order.
                this.bindingSource1.Sort = null;
            }
            else if (sortColumn == dataGridView.SortedColumn && dataGridView.SortOrder == System.Windows.Forms.SortOrder.Ascending)
            {
                dataGridView.Sort(sortColumn, System.ComponentModel.ListSortDirection.Descending);
            }
            else
            {
                dataGridView.Sort(sortColumn, System.ComponentModel.ListSortDirection.Ascending);
            }
        }
        /// <summary>
        /// Text typed into the Tag column is normalised by TagTextBuilder before it is stored, so
        /// the stored form matches what the tag menus compare against. Mono raises no CellParsing;
        /// there the table's ColumnChanging handlers (MainForm.cs) do the same.
        /// </summary>
        private void dataGridView1_CellParsing(object sender, System.Windows.Forms.DataGridViewCellParsingEventArgs e)
        {
            // If CreateTagText throws, e.Value is left unchanged and ParsingApplied stays false,
            // so the grid falls back to its default parsing.
            try
            {
                if (this.dataGridView1.Columns[e.ColumnIndex].DataPropertyName == "Tag")
                {
                    e.Value = TagTextBuilder.CreateTagText(e.Value as string);
                    e.ParsingApplied = true;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Shows multi-line Creater values on one line by turning each CRLF into a slash. Example:
        /// "A\r\nB" is shown as "A/B" while the stored value keeps its line breaks. A DBNull value
        /// fails the string cast and a null fails at Replace; the catch then leaves the value to
        /// default formatting.
        /// </summary>
        private void dataGridView1_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (this.dataGridView1.Columns[e.ColumnIndex].DataPropertyName == "Creater")
                {
                    e.Value = ((string)e.Value).Replace("\r\n", "/");
                    e.FormattingApplied = true;
                }
            }
            catch
            {
            }
        }
        #endregion
        #region ContextMenuStrip_DataGridView
        /// <summary>
        /// Rebuilds the tag submenus each time the menu opens, since the tag list and the selection
        /// may have changed. A selection within one row gets the Edit item and a checkable EditTag
        /// list. A selection across several rows gets AddTag and DeleteTag lists applied to all
        /// selected rows.
        /// </summary>
        private void contextMenuStrip_DataGridView_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.toolStripMenuItem_EditTag.DropDown.Items.Clear();
            this.toolStripMenuItem_AddTag.DropDown.Items.Clear();
            this.toolStripMenuItem_DeleteTag.DropDown.Items.Clear();
            this.toolStripMenuItem_AddTag.Visible = false;
            this.toolStripMenuItem_DeleteTag.Visible = false;
            this.toolStripMenuItem_EditTag.Visible = false;
            this.toolStripMenuItem_Edit.Enabled = false;
            bool multiRow = false;
            System.Data.DataRow itemDataRow = null;
            // Scans the selected cells and stops at the first cell whose row differs from the
            // first cell's row. With no cells selected, itemDataRow stays null: the reads below
            // throw inside their try blocks, leaving Edit disabled.
            foreach (DataGridViewCell viewCell in this.dataGridView1.SelectedCells)
            {
                if (itemDataRow == null || itemDataRow == ((System.Data.DataRowView)viewCell.OwningRow.DataBoundItem).Row)
                {
                    itemDataRow = ((System.Data.DataRowView)viewCell.OwningRow.DataBoundItem).Row;
                }
                else
                {
                    multiRow = true;
                    break;
                }
            }
            if (!multiRow)
            {
                {
                    try
                    {
                        // Edit is enabled only when the row's IsDataBase is true; DBNull or a
                        // missing column fails the cast and disables it.
                        this.toolStripMenuItem_Edit.Enabled = (bool)itemDataRow["IsDataBase"];
                    }
                    catch
                    {
                        this.toolStripMenuItem_Edit.Enabled = false;
                    }
                }
                this.toolStripMenuItem_EditTag.Visible = true;
                string tagText = null;
                try
                {
                    tagText = itemDataRow["Tag"] as string;
                }
                catch
                {
                }
                foreach (string word in this._rootBookFolder.TagListFolder.TagTexts)
                {
                    if (!string.IsNullOrEmpty(word))
                    {
                        System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem();
                        // Items.Count is the number already added, so the first ten tags get
                        // mnemonics 0 to 9. Example: the third tag reads "2 word(&2)", and
                        // pressing 2 picks it. Later tags show the bare word.
                        if (this.toolStripMenuItem_EditTag.DropDown.Items.Count < 10)
                        {
                            item.Text = string.Format("{0} {1}(&{0})", this.toolStripMenuItem_EditTag.DropDown.Items.Count, word);
                        }
                        else
                        {
                            item.Text = word;
                        }
                        item.Checked = TagTextBuilder.TagTextContains(tagText, word);
                        item.Tag = word;
                        // The handler captures itemDataRow, so it writes to the row that was
                        // selected when the menu opened, not the selection at click time.
                        item.Click += new System.EventHandler(delegate (object _sender, System.EventArgs _e)
                        {
                            try
                            {
                                System.Windows.Forms.ToolStripMenuItem menu = (System.Windows.Forms.ToolStripMenuItem)_sender;
                                // It re-reads the row's Tag at click time rather than the tagText
                                // read above, so changes made since the menu opened are kept.
                                itemDataRow["Tag"] = TagTextBuilder.TagTextToggle(itemDataRow["Tag"] as string, (string)menu.Tag);
                            }
                            catch
                            {
                            }
                        });
                        this.toolStripMenuItem_EditTag.DropDown.Items.Add(item);
                    }
                }
            }
            else
            {
                this.toolStripMenuItem_DeleteTag.Visible = true;
                this.toolStripMenuItem_AddTag.Visible = true;
                // These handlers read SelectDataRows when clicked, so they act on every row
                // selected at that moment.
                this.AddTagDropDownItem(this.toolStripMenuItem_AddTag, delegate (object _sender, System.EventArgs _e)
                {
                    try
                    {
                        System.Windows.Forms.ToolStripMenuItem menu = (System.Windows.Forms.ToolStripMenuItem)_sender;
                        foreach (System.Data.DataRow dataRow in this.SelectDataRows)
                        {
                            dataRow["Tag"] = TagTextBuilder.TagTextAdd(dataRow["Tag"] as string, (string)menu.Tag);
                        }
                    }
                    catch
                    {
                    }
                });
                this.AddTagDropDownItem(this.toolStripMenuItem_DeleteTag, delegate (object _sender, System.EventArgs _e)
                {
                    try
                    {
                        System.Windows.Forms.ToolStripMenuItem menu = (System.Windows.Forms.ToolStripMenuItem)_sender;
                        foreach (System.Data.DataRow dataRow in this.SelectDataRows)
                        {
                            dataRow["Tag"] = TagTextBuilder.TagTextRemove(dataRow["Tag"] as string, (string)menu.Tag);
                        }
                    }
                    catch
                    {
                    }
                });
            }
        }
        /// <summary>
        /// Adds one item per non-empty tag word to the menu's dropdown, all sharing the given click
        /// handler; each item's Tag holds its word so the handler knows which tag was chosen.
        /// shortcutKey counts only added items, so empty words do not leave gaps in the 0 to 9
        /// mnemonics, the same numbering as the EditTag list.
        /// </summary>
        private void AddTagDropDownItem(System.Windows.Forms.ToolStripMenuItem menu, System.EventHandler click)
        {
            int shortcutKey = 0;
            foreach (string word in this._rootBookFolder.TagListFolder.TagTexts)
            {
                if (!string.IsNullOrEmpty(word))
                {
                    System.Windows.Forms.ToolStripMenuItem item = new System.Windows.Forms.ToolStripMenuItem();
                    if (shortcutKey < 10)
                    {
                        item.Text = string.Format("{0} {1}(&{0})", shortcutKey++, word);
                    }
                    else
                    {
                        item.Text = word;
                    }
                    item.Tag = word;
                    item.Click += click;
                    menu.DropDown.Items.Add(item);
                }
            }
        }
        private void toolStripMenuItem_Delete_Click(object sender, System.EventArgs e)
        {
            foreach (System.Data.DataRow dataRow in this.SelectDataRows)
            {
                this.DeleteItem(dataRow);
            }
        }
        private void toolStripMenuItem_Ignore_Click(object sender, System.EventArgs e)
        {
            foreach (System.Data.DataRow dataRow in this.SelectDataRows)
            {
                this.SetIgnore(dataRow);
            }
        }
        private void toolStripMenuItem_OpenPage_Click(object sender, System.EventArgs e)
        {
            foreach (System.Data.DataRow dataRow in this.SelectDataRows)
            {
                // The break limits this to the first selected row, so only one page opens however
                // many rows are selected.
                this.OpenPage(dataRow);
                break;
            }
        }
        private void toolStripMenuItem_SendCart_Click(object sender, System.EventArgs e)
        {
            foreach (System.Data.DataRow dataRow in this.SelectDataRows)
            {
                this.SendCart(dataRow);
            }
        }
        private void toolStripMenuItem_SendItemCheck_Click(object sender, System.EventArgs e)
        {
            foreach (System.Data.DataRow dataRow in this.SelectDataRows)
            {
                this.SendCheckItem(dataRow);
            }
        }
        /// <summary>
        /// Copies only the first non-empty value met in SelectedCells' enumeration order, since the
        /// clipboard holds a single text.
        /// </summary>
        private void toolStripMenuItem_Copy_Click(object sender, System.EventArgs e)
        {
            if (this.dataGridView1 != null)
            {
                foreach (DataGridViewCell viewCell in this.dataGridView1.SelectedCells)
                {
                    if (viewCell.Value != null)
                    {
                        string str = viewCell.Value.ToString();
                        if (!string.IsNullOrEmpty(str))
                        {
                            System.Windows.Forms.Clipboard.SetText(str);
                            break;
                        }
                    }
                }
            }
        }
        private void toolStripMenuItem_ClearTag_Click(object sender, System.EventArgs e)
        {
            try
            {
                foreach (System.Data.DataRow dataRow in this.SelectDataRows)
                {
                    dataRow["Tag"] = null;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Edits the single selected row; Opening enables this item only for a one-row selection
        /// whose IsDataBase is true.
        /// </summary>
        private void toolStripMenuItem_Edit_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Data.DataRow dataRow = this.SelectDataRow;
                this.EditDataBaseItem(dataRow);
            }
            catch
            {
            }
        }
        private void toolStripMenuItem_DataBaseAdd_Click(object sender, System.EventArgs e)
        {
            try
            {
                // An exception stops the loop at the failing row, so rows after it keep their old
                // IsDataBase value.
                foreach (System.Data.DataRow dataRow in this.SelectDataRows)
                {
                    dataRow["IsDataBase"] = true;
                }
            }
            catch
            {
            }
        }
        private void toolStripMenuItem_DataBaseDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                foreach (System.Data.DataRow dataRow in this.SelectDataRows)
                {
                    dataRow["IsDataBase"] = false;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Creates a new database item for the table behind the current tab; any failure is
        /// swallowed.
        /// </summary>
        private void toolStripMenuItem_DataBaseNew_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.NewDataBaseItem(this.CurrentDataTable);
            }
            catch
            {
            }
        }
        private void toolStripMenuItem_CreaterTag_Click(object sender, System.EventArgs e)
        {
            try
            {
                foreach (System.Data.DataRow dataRow in this.SelectDataRows)
                {
                    // The tag text is built up locally and written to the row once after all
                    // creators are added. Rows with an empty or non-string Creater are left
                    // untouched.
                    string tagText = dataRow["Tag"] as string;
                    if (!string.IsNullOrEmpty(dataRow["Creater"] as string))
                    {
                        // Creator names are stored one per line. Splitting on both CR and LF with
                        // RemoveEmptyEntries drops the empty piece between them; "A\r\nB" gives
                        // "A" and "B".
                        string[] creaters = ((string)dataRow["Creater"]).Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                        foreach (string creater in creaters)
                        {
                            tagText = TagTextBuilder.TagTextAdd(tagText, TagTextBuilder.CreateTagWord(creater));
                        }
                        dataRow["Tag"] = tagText;
                    }
                }
            }
            catch
            {
            }
        }
        private void toolStripMenuItem_TypeTag_Click(object sender, System.EventArgs e)
        {
            try
            {
                foreach (System.Data.DataRow dataRow in this.SelectDataRows)
                {
                    // Rows without a ProductGroup string are skipped; the group is turned into a
                    // tag word before it is added.
                    if (!string.IsNullOrEmpty(dataRow["ProductGroup"] as string))
                    {
                        dataRow["Tag"] = TagTextBuilder.TagTextAdd(dataRow["Tag"] as string, TagTextBuilder.CreateTagWord((string)dataRow["ProductGroup"]));
                    }
                }
            }
            catch
            {
            }
        }
        private void toolStripMenuItem_SearchItemTag_Click(object sender, System.EventArgs e)
        {
            try
            {
                foreach (System.Data.DataRow dataRow in this.SelectDataRows)
                {
                    // Tags each selected row with the current tab's title. With no current list
                    // the title read throws and the catch leaves the rows as they are.
                    dataRow["Tag"] = TagTextBuilder.TagTextAdd(dataRow["Tag"] as string, TagTextBuilder.CreateTagWord(this.CurrentListBookItems.Title));
                }
            }
            catch
            {
            }
        }
        #endregion
        #region ToolStrip
        /// <summary>
        /// Same behaviour as the context menu's copy item: the first non-empty selected cell value
        /// goes to the clipboard.
        /// </summary>
        private void toolStripButton_Copy_Click(object sender, System.EventArgs e)
        {
            if (this.dataGridView1 != null)
            {
                foreach (DataGridViewCell viewCell in this.dataGridView1.SelectedCells)
                {
                    if (viewCell.Value != null)
                    {
                        string str = viewCell.Value.ToString();
                        if (!string.IsNullOrEmpty(str))
                        {
                            System.Windows.Forms.Clipboard.SetText(str);
                            break;
                        }
                    }
                }
            }
        }
        private void toolStripButton_Ignore_Click(object sender, System.EventArgs e)
        {
            foreach (System.Data.DataRow dataRow in this.SelectDataRows)
            {
                this.SetIgnore(dataRow);
            }
        }
        private void toolStripButton_Cart_Click(object sender, System.EventArgs e)
        {
            // Unlike the menu's cart item, errors here are shown in a dialog; the first failing
            // row ends the loop.
            try
            {
                foreach (System.Data.DataRow dataRow in this.SelectDataRows)
                {
                    this.SendCart(dataRow);
                }
            }
            catch (System.Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
            }
        }
        private void toolStripButton_ItemCheck_Click(object sender, System.EventArgs e)
        {
            foreach (System.Data.DataRow dataRow in this.SelectDataRows)
            {
                this.SendCheckItem(dataRow);
            }
        }
        private void toolStripButton_OpenPage_Click(object sender, System.EventArgs e)
        {
            // Like the menu item, only the first selected row's page is opened.
            foreach (System.Data.DataRow dataRow in this.SelectDataRows)
            {
                this.OpenPage(dataRow);
                break;
            }
        }
        private void toolStripButton_Delete_Click(object sender, System.EventArgs e)
        {
            foreach (System.Data.DataRow dataRow in this.SelectDataRows)
            {
                this.DeleteItem(dataRow);
            }
        }
        private void toolStripButton_Thumbnail_Click(object sender, System.EventArgs e)
        {
            // Flips the EnableThumbnail property; what the setter does with the value is outside
            // this handler.
            this.EnableThumbnail = (!this.EnableThumbnail);
        }
        private void toolStripButton_EnableSchedule_Click(object sender, System.EventArgs e)
        {
            // Flips EnableSchedule the same way.
            this.EnableSchedule = (!this.EnableSchedule);
        }
        private void toolStripButton_SearchPanel_Click(object sender, System.EventArgs e)
        {
            // Toggles visibility of the search panel.
            this.panelToolStrip_SearchPanel.Visible = (!this.panelToolStrip_SearchPanel.Visible);
        }
        private void toolStripButton_ItemLookUpPanel_Click(object sender, System.EventArgs e)
        {
            // Toggles visibility of the item lookup panel.
            this.panelToolStrip_ItemLookUp.Visible = (!this.panelToolStrip_ItemLookUp.Visible);
        }
        private void toolStripButton_Help_Click(object sender, System.EventArgs e)
        {
            MySettings.ShowHelp();
        }
        #endregion
        #region Other
        /// <summary>
        /// Clears row marks so RowPrePaint restyles the affected rows. A Reset, such as a new
        /// filter or a rebind, clears every row. An ItemChanged clears only the changed row, and
        /// only when the change touches a column SetRowColor reads (Ignore, Tag or UpdateDate) or
        /// names no property at all.
        /// </summary>
        private void bindingSource1_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case System.ComponentModel.ListChangedType.Reset:
                    for (int i = 0; this.dataGridView1.Rows.Count != i; i++)
                    {
                        System.Windows.Forms.DataGridViewRow gridViewRow = this.dataGridView1.Rows[i];
                        gridViewRow.Tag = null;
                    }
                    break;
                case System.ComponentModel.ListChangedType.ItemChanged:
                    if (e.PropertyDescriptor == null || e.PropertyDescriptor.Name == "Ignore" || e.PropertyDescriptor.Name == "Tag" || e.PropertyDescriptor.Name == "UpdateDate")
                    {
                        // e.NewIndex is the position in the binding source, which matches the grid
                        // row index because the grid is bound to that source.
                        System.Windows.Forms.DataGridViewRow gridViewRow = this.dataGridView1.Rows[e.NewIndex];
                        gridViewRow.Tag = null;
                    }
                    break;
            }
            // Mono raises no RowsAdded for bound rows, so the count and the first-row selection
            // also follow rows that arrive and the rows shown after a reset (a new filter).
            if (Type.GetType("Mono.Runtime") != null && (e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded || e.ListChangedType == System.ComponentModel.ListChangedType.Reset))
            {
                this.dataGridView1_RowsAdded(this.dataGridView1, null);
            }
        }
        #endregion

        /// <summary>
        /// Sets three independent styles on a row. A tag colour sets both ForeColor and
        /// SelectionBackColor, so a selected tagged row shows its colour as background. Ignore sets
        /// LightGray BackColor and SelectionForeColor. A stale UpdateDate strikes out the price and
        /// stock cells. Color.Empty clears a row override so the grid's defaults apply.
        /// </summary>
        private void SetRowColor(System.Windows.Forms.DataGridViewRow gridViewRow)
        {
            try
            {
                // Layout is suspended while the styles change and resumed in the finally, even if
                // a step throws.
                this.dataGridView1.SuspendLayout();
                System.Data.DataRowView rowView = gridViewRow.DataBoundItem as System.Data.DataRowView;
                System.Data.DataRow row = rowView.Row;
                System.Drawing.Color foreColor = System.Drawing.Color.Empty;
                System.Drawing.Color selectionBackColor = System.Drawing.Color.Empty;
                {
                    try
                    {
                        // A DBNull Tag fails the string cast; the catch leaves both colours Empty,
                        // clearing any earlier tag colour.
                        string tagText = (string)row["Tag"];
                        if (!string.IsNullOrEmpty(tagText))
                        {
                            System.Drawing.Color color = this._rootBookFolder.TagListFolder.GetTagColor(tagText);
                            if (color != System.Drawing.Color.Empty)
                            {
                                selectionBackColor = foreColor = color;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // Each style is assigned only when it differs, so rows already styled correctly
                // are not changed again.
                if (gridViewRow.DefaultCellStyle.ForeColor != foreColor)
                {
                    gridViewRow.DefaultCellStyle.ForeColor = foreColor;
                }
                if (gridViewRow.DefaultCellStyle.SelectionBackColor != selectionBackColor)
                {
                    gridViewRow.DefaultCellStyle.SelectionBackColor = selectionBackColor;
                }
                System.Drawing.Color backColor = System.Drawing.Color.Empty;
                System.Drawing.Color selectionForeColor = System.Drawing.Color.Empty;
                {
                    try
                    {
                        // A DBNull Ignore fails the bool cast and the row is treated as not
                        // ignored.
                        bool ignore = (bool)row["Ignore"];
                        if (ignore)
                        {
                            backColor = selectionForeColor = System.Drawing.Color.LightGray;
                        }
                    }
                    catch
                    {
                    }
                }
                if (gridViewRow.DefaultCellStyle.BackColor != backColor)
                {
                    gridViewRow.DefaultCellStyle.BackColor = backColor;
                }
                if (gridViewRow.DefaultCellStyle.SelectionForeColor != selectionForeColor)
                {
                    gridViewRow.DefaultCellStyle.SelectionForeColor = selectionForeColor;
                }
                // Starts as stale so a missing or DBNull UpdateDate leaves the row struck out.
                bool isStale = true;
                {
                    try
                    {
                        System.DateTime updateDate = (System.DateTime)row["UpdateDate"];
                        // Fresh means updated within the last 12 hours. Example: an update 11
                        // hours ago is fresh and shows normally; one 13 hours ago is stale and
                        // struck out.
                        if (updateDate > System.DateTime.Now.AddHours(-12))
                        {
                            isStale = false;
                        }
                    }
                    catch
                    {
                    }
                }
                foreach (DataGridViewCell viewCell in gridViewRow.Cells)
                {
                    if (viewCell.OwningColumn.DataPropertyName == "SellingPrice"
                        || viewCell.OwningColumn.DataPropertyName == "LoyaltyPoints"
                        || viewCell.OwningColumn.DataPropertyName == "PercentageSaved"
                        || viewCell.OwningColumn.DataPropertyName == "Availability"
                        || viewCell.OwningColumn.DataPropertyName == "QuantityOfStock"
                        || viewCell.OwningColumn.DataPropertyName == "LowestPrice"
                        || viewCell.OwningColumn.DataPropertyName == "LowestNewPrice"
                        || viewCell.OwningColumn.DataPropertyName == "LowestUsedPrice"
                        )
                    {
                        // The current state is read from the cell's own font, so the font is
                        // swapped only when it must change. Restoring uses the grid's default cell
                        // font.
                        bool isStruckOut = (viewCell.Style.Font != null && viewCell.Style.Font.Strikeout);
                        if (isStale != isStruckOut)
                        {
                            if (isStale)
                            {
                                viewCell.Style.Font = this.DataGridViewStrikeoutFont;
                            }
                            else
                            {
                                viewCell.Style.Font = this.dataGridView1.DefaultCellStyle.Font;
                            }
                        }
                    }
                }
            }
            finally
            {
                this.dataGridView1.ResumeLayout();
            }
        }
        /// <summary>
        /// Shows a collection in a tab. A tab that already shows it is reused. Otherwise a new tab
        /// is added when there are no tabs or newTab is true. If not, the selected tab is reused
        /// unless it is locked, in which case a new tab is added. When a tab is reused for other
        /// items, its previous collection is disposed if temporary.
        /// </summary>
        private void TabLoadItems(BaseBookItems items, bool newTab)
        {
            BookItemsTabPage page = null;
            foreach (TabPage tabPage in this.tabControl_MainTab.TabPages)
            {
                if (((BookItemsTabPage)tabPage).BookItems == items)
                {
                    page = (BookItemsTabPage)tabPage;
                    break;
                }
            }
            if (page == null)
            {
                if (this.tabControl_MainTab.TabPages.Count == 0 || newTab)
                {
                    page = new BookItemsTabPage(items);
                    this.tabControl_MainTab.TabPages.Add(page);
                }
                else
                {
                    page = (BookItemsTabPage)this.tabControl_MainTab.TabPages[this.tabControl_MainTab.SelectedIndex];
                    if (page.Lock)
                    {
                        page = new BookItemsTabPage(items);
                        this.tabControl_MainTab.TabPages.Add(page);
                    }
                    else
                    {
                        BaseBookItems old = page.BookItems;
                        page.BookItems = items;
                        if (old.IsTemporaryItem)
                        {
                            old.Dispose();
                        }
                    }
                }
            }
            // SelectedIndexChanged is called directly because selecting the tab that is already
            // selected raises no event. A reused page still needs the grid and
            // CurrentListBookItems moved to its new collection.
            this.tabControl_MainTab.SelectedTab = page;
            this.tabControl_MainTab_SelectedIndexChanged(null, null);
        }
        /// <summary>
        /// Surfaces a new or found tree node. The bool flags choose whether to open its label for
        /// editing, load it into a tab (in a new tab when newTab), and select it. Exceptions go to
        /// the caller's catch.
        /// </summary>
        private void NewItem(BaseBookItems items, bool rename, bool load, bool newTab, bool select)
        {
            // BaseBookItems is itself a TreeNode, so the collection is used as the tree node
            // directly.
            System.Windows.Forms.TreeNode targetTreeNode = items;
            {
                System.Windows.Forms.TreeNode node = targetTreeNode;
                // Expands every ancestor up to the root so the node is visible before it is edited
                // or selected.
                while (node.Parent != null)
                {
                    node.Parent.Expand();
                    node = node.Parent;
                }
            }
            if (rename)
            {
                // TreeNode.BeginEdit throws InvalidOperationException when the tree's LabelEdit is
                // off; the callers' catch blocks handle it.
                targetTreeNode.BeginEdit();
            }
            if (load)
            {
                this.TabLoadItems(items, newTab);
            }
            if (select)
            {
                this.treeView.SelectedNode = targetTreeNode;
            }
        }
        private void Search()
        {
            // The tab choice comes from the CreateTab_Search setting.
            this.Search(MySettings.Instance.CreateTab_Search);
        }
        private void Search(bool newTab)
        {
            try
            {
                // Uses the request being edited in the search panel and its browse node name; an
                // empty name is replaced by a default title.
                ItemSearchRequest searchRequest = this.searchPanel1.EditingItemSearchRequest;
                string searchBrowseNodeName = this.searchPanel1.BrowseNodeName;
                if (string.IsNullOrEmpty(searchBrowseNodeName))
                {
                    searchBrowseNodeName = "新しい検索";
                }
                // Results go under the root's TemporaryFolder, named by the request. If
                // CreateObject returned something other than SearchBookItems, the as cast gives
                // null and the next call throws into the empty catch.
                SearchBookItems newitems = BaseBookItems.CreateObject(typeof(SearchBookItems), this._rootBookFolder.TemporaryFolder, searchRequest.CreateRequestName(searchBrowseNodeName), false) as SearchBookItems;
                newitems.SetItemSearchRequest(searchRequest);
                newitems.Update();
                // The update starts before the node is shown; NewItem loads it into a tab and
                // selects it without opening a rename.
                this.NewItem(newitems, false, true, newTab, true);
            }
            catch
            {
            }
        }
        private void EANSearch(string[] ean, bool newTab)
        {
            try
            {
                // Does nothing for an empty array; a null array throws on Length and is swallowed.
                if (ean.Length > 0)
                {
                    EANSearchBookItems newitems = BaseBookItems.CreateObject(typeof(EANSearchBookItems), this._rootBookFolder.TemporaryFolder, "EAN検索", false) as EANSearchBookItems;
                    foreach (string id in ean)
                    {
                        // Each ID is added in its own try, so an ID that AddID rejects is skipped
                        // and the rest are still searched.
                        try
                        {
                            newitems.AddID(id);
                        }
                        catch
                        {
                        }
                    }
                    newitems.Update();
                    this.NewItem(newitems, false, true, newTab, true);
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
