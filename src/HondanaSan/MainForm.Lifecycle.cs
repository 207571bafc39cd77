/*
 * Runs the main window's startup, shutdown and tray and menu actions. On load it makes sure the
 * settings folder, the Access database file and its Items table exist. It then subscribes to
 * SearchManager events, builds the book-folder tree, and restores toggles, tabs, column order and
 * widths, and tool-strip layout from MySettings. Any failure shows an error and closes the form.
 * Window size and splitter positions are applied later, the first time the form becomes visible.
 * On closing it flushes each folder's file-write queue, asks before quitting while searches or
 * writes are unfinished, then writes the layout back to MySettings and saves it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using ADOX;
using System.IO;
using System.Drawing;
using System.Xml.Serialization;
using System.Data;
using System.Data.OleDb;
using System.Xml.Schema;
using System.Data.Common;
using System.Web;

namespace HondanaSan
{
  public partial class MainForm : Form
  {
    /// <summary>
    /// The whole setup sits in one try. IsInitializing is cleared in finally whatever happens, but
    /// IsInitialized is set only on success. FormClosing checks IsInitialized to skip saving after
    /// a failed start.
    /// </summary>
    private void MainForm_Load(object sender, EventArgs e)
    {
      try
      {
        // The folder has to exist before the database file can be created inside it.
        if (!Directory.Exists(MySettings.SettingsDirectory))
          Directory.CreateDirectory(MySettings.SettingsDirectory);

        if (!File.Exists(MySettings.ItemsFilePath))
        {
          var catalog = new Catalog();
          // Catalog.Create writes a new, empty Access database at the settings path; Engine Type=5
          // selects the Jet 4.0 file format.
          catalog.Create("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + MySettings.ItemsFilePath + ";Jet OLEDB:Engine Type=5");
          catalog = null;
        }

        // The table list comes from the read connection, and the match on "Items" is an exact,
        // case-sensitive string comparison.
        var schema = MySettings.Instance.ReadConnection.GetSchema("Tables");
        var exists = false;
        foreach (DataRow row in schema.Rows)
        {
          if ("Items" == row["TABLE_NAME"] as string)
          {
            exists = true;
            break;
          }
        }

        if (!exists)
        {
          var con = MySettings.Instance.WriteConnection;
          var cmd = con.CreateCommand();
          // RecordID is an autonumber starting at 0 and stepping by 1. ID is UNIQUE, so the
          // database rejects a second row with the same ID.
          cmd.CommandText = "CREATE TABLE Items" +
            "(RecordID IDENTITY(0,1) PRIMARY KEY," +
            "ID TEXT UNIQUE," +
            "UpdateDate DATETIME," +
            "AddDate DATETIME," +
            "DetailPageURL TEXT," +
            "Thumbnail TEXT," +
            "Title TEXT," +
            "Creater TEXT," +
            "Publisher TEXT," +
            "PublicationDate TEXT," +
            "Price INTEGER," +
            "Type TEXT," +
            "Tag TEXT," +
            "MemoText TEXT);";
          cmd.ExecuteNonQuery();
        }

        dataGridView1.AutoGenerateColumns = false;

        notifyIcon1.Text = MySettings.ApplicationVersionTitle;
        notifyIcon1.Icon = this.Icon;

        // The handlers below touch controls directly, so the context of the UI thread running Load
        // is handed to SearchManager as its SynchronizingObject.
        SearchManager.Instance.SynchronizingObject = SynchronizationContext.Current;
        SearchManager.Instance.AddRequest += new RequestHandler(Instance_AddRequest);
        SearchManager.Instance.RemoveRequest += new RequestHandler(Instance_RemoveRequest);
        SearchManager.Instance.BeginRequest += new RequestHandler(Instance_BeginRequest);
        SearchManager.Instance.EndRequest += new EndRequestHandler(Instance_EndRequest);
        SearchManager.Instance.AllEndRequest += new AllEndRequestHandler(Instance_AllEndRequest);
        SearchManager.Instance.RequestException += new RequestExceptionHandler(Instance_RequestException);
        SearchManager.Instance.CheckBookItemsChanged += new CheckBookItemsChangedEvent(Instance_CheckBookItemsChanged);
        SearchManager.Instance.NewItem += new NewItemEvent(Instance_NewItem);
        SearchManager.Instance.ReleaseItem += new ReleaseItemEvent(Instance_ReleaseItem);
        SearchManager.Instance.FileWriteException += new FileWriteExceptionEvent(Instance_FileWriteException);

        // The root must be in the tree before saved tab paths and the selected node are resolved
        // through GetPathNode below.
        _rootBookFolder = BaseBookItems.CreateRoot();
        this.treeView.Nodes.Add(_rootBookFolder);
        _rootBookFolder.Expand();
        _rootBookFolder.TagListFolder.Expand();
        _rootBookFolder.ItemFolder.Expand();
        _rootBookFolder.TemporaryFolder.Expand();

        _rootBookFolder.TagListFolder.TagItemTitleChanging += new TagListBookFolder.TagTextChangingEventHandler(TagFolder_TagItemTitleChanging);
        _rootBookFolder.TagListFolder.TagItemTitleChanged += new TagListBookFolder.TagTextChangedEventHandler(TagFolder_TagItemTitleChanged);
        _rootBookFolder.TagListFolder.TagItemRemoved += new TagListBookFolder.TagItemEventHandler(TagFolder_TagItemRemoved);
        _rootBookFolder.TagListFolder.TagItemRemoving += new TagListBookFolder.TagItemCancelEventHandler(TagFolder_TagItemRemoving);

        FixedThumbnail = MySettings.Instance.FixedThumbnail;
        EnableThumbnail = MySettings.Instance.EnableThumbnail;
        EnableIgnore = MySettings.Instance.EnableIgnore;
        EnableTask = MySettings.Instance.EnableTask;
        FilterType = MySettings.Instance.FilterType;
        FilterText = MySettings.Instance.FilterText;

        itemLookupPanel1.SelectedIndex = MySettings.Instance.SelectItemLookUpTab;

        // A saved tab whose path no longer resolves (GetPathNode returns null) is dropped without
        // a message.
        foreach (var tabPage in MySettings.Instance.TabPages)
        {
          TreeNode node = GetPathNode(tabPage.Path, false);
          if (node != null)
          {
            tabPage.BookItems = (BaseBookItems)node;
            this.tabControl_MainTab.TabPages.Add(tabPage);
          }
        }
        // The saved index can be out of range once tabs were dropped; the exception is swallowed
        // and the default selection stays.
        try
        {
          tabControl_MainTab.SelectedIndex = MySettings.Instance.SelectTab;
        }
        catch
        {
        }

        this.treeView.SelectedNode = GetPathNode(MySettings.Instance.SelectNode, true);

        // This map is keyed by DataPropertyName, so two grid columns with the same property name
        // would make Add throw and abort the whole load.
        var columnNameCache = new Dictionary<string, DataGridViewColumn>();
        foreach (DataGridViewColumn col in dataGridView1.Columns)
        {
          columnNameCache.Add(col.DataPropertyName, col);
        }

        int displayIndex = 0;
        // Saved settings are replayed in order. A name not in the map throws KeyNotFoundException
        // before displayIndex++ runs, so it is skipped without using an index. For example, saved
        // [Title, Unknown, Price] gives Title 0 and Price 1. Width is applied only to resizable
        // columns.
        foreach (var colinfo in MySettings.Instance.ColumnSettings)
        {
          try
          {
            var col = columnNameCache[colinfo.Name];
            if (col.Resizable != DataGridViewTriState.False)
              col.Width = colinfo.Width;
            col.DisplayIndex = displayIndex++;
          }
          catch
          {

          }
        }

        foreach (var toolStripSetting in MySettings.Instance.ToolStripSettingList)
        {
          // Strips with no saved position, or whose name isn't found in the container, keep their
          // designer layout.
          if (toolStripSetting.Position == BoundsPosition.Non)
            continue;
          var toolStrip = ControlTool.FindControl(toolStripContainer1, toolStripSetting.Name) as ToolStrip;

          if (toolStrip == null)
            continue;
          ToolStripPanel panel = null;
          switch (toolStripSetting.Position)
          {
            case BoundsPosition.Top:
              panel = this.toolStripContainer1.TopToolStripPanel;
              break;
            case BoundsPosition.Left:
              panel = this.toolStripContainer1.LeftToolStripPanel;
              break;
            case BoundsPosition.Bottom:
              panel = this.toolStripContainer1.BottomToolStripPanel;
              break;
            case BoundsPosition.Right:
              panel = this.toolStripContainer1.RightToolStripPanel;
              break;
            default:
              // Inside the switch, continue moves the foreach on to the next strip.
              continue;
          }
          // Empty bounds means the strip joins at the panel's default spot; otherwise it uses the
          // saved location and size.
          if (toolStripSetting.Bounds == Rectangle.Empty)
            panel.Join(toolStrip);
          else
          {
            panel.Join(toolStrip, toolStripSetting.Bounds.Location);
            // Size is set through the PanelToolStrip type, so that type's Size member is the one
            // used.
            if (toolStrip is PanelToolStrip)
              ((PanelToolStrip)toolStrip).Size = toolStripSetting.Bounds.Size;
            else
              toolStrip.Size = toolStripSetting.Bounds.Size;
          }
          // Visibility is restored after the strip has been placed.
          toolStrip.Visible = toolStripSetting.Visible;
        }
      }
      catch (Exception exception)
      {
        MySettings.ShowErrorDialog(this, "初期化に失敗しました。\r\n" + exception.Message);
        Close();
        // Returning here skips IsInitialized and schedule setup, but the finally block above still
        // clears IsInitializing.
        return;
      }
      finally
      {
        IsInitializing = false;
      }
      IsInitialized = true;
      // Called with null arguments to apply the restored tab selection now that IsInitialized is
      // true, so the handler must accept null sender and args.
      tabControl_MainTab_SelectedIndexChanged(null, null);


      if (MySettings.Instance.StartUpSchedule)
      {
        // A zero delay starts an update right away at startup.
        _rootBookFolder.ScheduleUpdate(TimeSpan.Zero);
      }
      EnableSchedule = MySettings.Instance.EnableSchedule;
    }

    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (!IsInitialized)//キャンセルされた時に保存しない
        return;
      // Under Mono the row edit the grid began (BookTagingDataGridView) is committed here, so its
      // change is written with the rest.
      if (Type.GetType("Mono.Runtime") != null) bindingSource1.EndEdit();
      {
        bool searchComplete = true;
        // For each folder the callback first flushes its pending file writes, then returns false
        // at a SearchBookItems that is still Searching with an update pending.
        _rootBookFolder.Foreach((items) =>
        {
          items.DequeueFileWriteQueue();
          if (items is SearchBookItems && ((SearchBookItems)items).State == SearchBookItems.SearchState.Searching && items.IsUpdate)
          {
            searchComplete = false;
            return false;
          }
          return true;
        });
        // Choosing Cancel sets e.Cancel and leaves the window open; OK goes on to the write check.
        if (!searchComplete && DialogResult.Cancel == MessageBox.Show("検索中のアイテムがまだあります。\r\n検索の中断されたアイテムは新作チェックが出来ません｡\r\nこのまま終了しますか?",
          "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
        {
          e.Cancel = true;
          return;
        }
      }

      {
        bool fileWriteComplete = true;
        // A second pass flushes the queues again and returns false at the first folder whose
        // writes did not complete.
        _rootBookFolder.Foreach((items) =>
        {
          items.DequeueFileWriteQueue();
          if (!items.IsFileWriteCompleted)
          {
            fileWriteComplete = false;
            return false;
          }
          return true;
        });
        if (!fileWriteComplete && DialogResult.Cancel == MessageBox.Show("ファイルに書き込めなかったデータがあります｡\r\nこのまま終了しますか?",
          "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
        {
          e.Cancel = true;
          return;
        }
      }

      // When maximized or minimized, RestoreBounds supplies the normal-state bounds. WindowState
      // is stored separately and reapplied in OnShown.
      MySettings.Instance.Size = this.WindowState == FormWindowState.Normal ? this.Size : this.RestoreBounds.Size;
      MySettings.Instance.Location = this.WindowState == FormWindowState.Normal ? this.Location : this.RestoreBounds.Location;
      MySettings.Instance.WindowState = this.WindowState;
      MySettings.Instance.SplitterDistance1 = splitContainer1.SplitterDistance;
      MySettings.Instance.SplitterDistance2 = searchPanel1.SplitterDistance;
      MySettings.Instance.SplitterDistance3 = itemLookupPanel1.ReviewSplitterDistance;
      MySettings.Instance.SplitterDistance4 = itemLookupPanel1.MarketSplitterDistance;
      MySettings.Instance.SelectItemLookUpTab = itemLookupPanel1.SelectedIndex;
      MySettings.Instance.SelectNode = this.treeView.SelectedNode != null ? this.treeView.SelectedNode.FullPath : null;

      // Each tab is cast to BookItemsTabPage, so any other TabPage type in the control would throw
      // InvalidCastException here.
      MySettings.Instance.TabPages.Clear();
      foreach (TabPage tabpage in this.tabControl_MainTab.TabPages)
      {
        MySettings.Instance.TabPages.Add((BookItemsTabPage)tabpage);
      }
      MySettings.Instance.SelectTab = this.tabControl_MainTab.SelectedIndex;

      MySettings.Instance.ColumnSettings.Clear();
      {
        // Keying by DisplayIndex saves columns in left-to-right order, which Load replays as
        // indexes 0, 1, and so on. For example, Price at DisplayIndex 0 and Title at 2 are saved
        // as [Price, Title].
        var columnsByDisplayIndex = new SortedDictionary<int, ColumnSetting>();
        foreach (DataGridViewColumn col in dataGridView1.Columns)
        {
          columnsByDisplayIndex.Add(col.DisplayIndex, new ColumnSetting(col.DataPropertyName, col.Width));
        }
        foreach (ColumnSetting setting in columnsByDisplayIndex.Values)
        {
          MySettings.Instance.ColumnSettings.Add(setting);
        }
      }

      MySettings.Instance.ToolStripSettingList.Clear();

      // Only ToolStripPanel children of the container are read. Each strip's position comes from
      // its panel's Dock, and any other dock style leaves it as Non.
      foreach (Control control in toolStripContainer1.Controls)
      {
        ToolStripPanel panel = control as ToolStripPanel;
        if (panel == null)
          continue;
        foreach (Control child in control.Controls)
        {
          ToolStrip strip = child as ToolStrip;
          if (strip == null)
            continue;
          var position = BoundsPosition.Non;
          switch (panel.Dock)
          {
            case DockStyle.Bottom:
              position = BoundsPosition.Bottom;
              break;
            case DockStyle.Left:
              position = BoundsPosition.Left;
              break;
            case DockStyle.Right:
              position = BoundsPosition.Right;
              break;
            case DockStyle.Top:
              position = BoundsPosition.Top;
              break;
          }
          // The strip's Tag is unboxed to bool, so a strip whose Tag is not a bool throws here.
          // The flag comes from Tag, not from Visible.
          var toolStripSetting = new ToolStripSetting(strip, position, (bool)strip.Tag);
          MySettings.Instance.ToolStripSettingList.Add(toolStripSetting);
        }
      }

      try
      {
        MySettings.Instance.Save();
      }
      catch (Exception ex)
      {
        // If saving fails, OK closes anyway without the saved settings, and Cancel keeps the form
        // open.
        if (DialogResult.OK != MessageBox.Show(ex.Message + "\r\nこのまま終了しますか?", "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Error))
        {
          e.Cancel = true;
          return;
        }
      }

      // Hiding the tray icon before exit keeps it from remaining in the notification area.
      notifyIcon1.Visible = false;
    }

    protected override void OnShown(EventArgs e)
    {
      // Only a maximized or minimized state is reapplied here; size and location are set in
      // OnVisibleChanged.
      if (MySettings.Instance.WindowState != FormWindowState.Normal)
        this.WindowState = MySettings.Instance.WindowState;
      this.Text = MySettings.ApplicationVersionTitle;

      base.OnShown(e);

      // Stores the time from process start until the window was first shown.
      MySettings.Instance.StartedTime = DateTime.Now - Process.GetCurrentProcess().StartTime;
    }


    protected override void OnVisibleChanged(EventArgs e)
    {
      // The flag makes this run only on the first show. Each splitter assignment has its own try,
      // so a saved distance the control rejects skips just that one splitter.
      if (this.Visible && !_isInitializeWindowSized)
      {
        _isInitializeWindowSized = true;
        this.Size = MySettings.Instance.Size;
        this.Location = MySettings.Instance.Location;
        try
        {
          splitContainer1.SplitterDistance = MySettings.Instance.SplitterDistance1;
        }
        catch
        {

        }
        try
        {
          searchPanel1.SplitterDistance = MySettings.Instance.SplitterDistance2;
        }
        catch
        {

        }
        try
        {
          itemLookupPanel1.ReviewSplitterDistance = MySettings.Instance.SplitterDistance3;
        }
        catch
        {

        }
        try
        {
          itemLookupPanel1.MarketSplitterDistance = MySettings.Instance.SplitterDistance4;
        }
        catch
        {

        }
      }
      base.OnVisibleChanged(e);
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      // With EnableTask on, minimizing hides the form, leaving the tray icon as the way back
      // (double-click or the tray menu).
      if (EnableTask && this.WindowState == FormWindowState.Minimized)
      {
        this.Visible = false;
      }
    }

    protected override void WndProc(ref Message m)
    {
      base.WndProc(ref m);
    }


    private void timer1_Tick(object sender, EventArgs e)
    {
      try
      {
        // A new scheduled update is queued only while SearchManager is idle. Exceptions are
        // swallowed so later ticks still run.
        if (!SearchManager.Instance.IsAlive)
        {
          _rootBookFolder.ScheduleUpdate(MySettings.Instance.ScheduleInterval);
        }
      }
      catch
      { }
    }


    private void toolStripMenuItem_Close_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void toolStripMenuItem_EnableIgnore_Click(object sender, EventArgs e)
    {
      EnableIgnore = !EnableIgnore;
    }

    private void toolStripMenuItem_Option_Click(object sender, EventArgs e)
    {
      MySettings.Instance.ShowDialog(this);
    }

    private void toolStripMenuItem_AmazonCheckImport_Click(object sender, EventArgs e)
    {
      var ofd = new OpenFileDialog();
      ofd.Multiselect = false;
      ofd.CheckFileExists = true;
      // With DereferenceLinks off, picking a shortcut returns the shortcut's own path rather than
      // its target.
      ofd.DereferenceLinks = false;
      ofd.Filter = "AmazonCheck設定ファイル |*.xml";
      ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
      if (ofd.ShowDialog(this) == DialogResult.OK)
      {
        try
        {
          ImportAmazonCheck(ofd.FileName);
        }
        catch (Exception ex)
        {
          MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    private void toolStripMenuItem_EnableTask_Click(object sender, EventArgs e)
    {
      EnableTask = !EnableTask;
    }

    private void toolStripMenuItem_Version_Click(object sender, EventArgs e)
    {
      using (VersionDialog dialog = new VersionDialog())
        dialog.ShowDialog();
    }

    private void toolStripMenuItem_AllSelect_Click(object sender, EventArgs e)
    {
      dataGridView1.SelectAll();
    }

    private void toolStripMenuItem_Search_Click(object sender, EventArgs e)
    {
      var dlg = new LocalSearchDialog(this._rootBookFolder);
      if (dlg.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(dlg.SearchText))
      {
        try
        {
          var parent = (BaseBookItems)treeView.SelectedNode;

          // The folder's display name depends on whether the search is a partial tag-text match or
          // a whole-tag search. The folder is created under TemporaryFolder and opened through
          // NewItem, in a new tab if the dialog asked for one.
          var name = dlg.SearchType == SearchType.TagText ? string.Format("タグ部分検索 ｢{0}｣", dlg.SearchText) : string.Format("タグ検索 ｢{0}｣", dlg.SearchText);
          var searchItem = (LocalSearchBookItems)BaseBookItems.CreateObject(typeof(LocalSearchBookItems), _rootBookFolder.TemporaryFolder, name, false);
          searchItem.SearchText = dlg.SearchText;
          searchItem.SearchType = dlg.SearchType;

          NewItem(searchItem, false, true, dlg.NewTab, true);
        }
        catch (Exception ex)
        {
          MySettings.ShowErrorDialog(this, ex.Message);
        }
      }
    }

    private void toolStripMenuItem_EANInput_Click(object sender, EventArgs e)
    {
      var dlg = new EANInputDialog();
      if (dlg.ShowDialog(this) == DialogResult.OK)
      {
        EANSearch(dlg.EAN, true);
      }
    }

    private void toolStripMenuItem_FixedThumbnail_Click(object sender, EventArgs e)
    {
      FixedThumbnail = !FixedThumbnail;
    }

    private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      // The form is made visible before un-minimizing, then activated so it comes to the front.
      this.Visible = true;
      if (this.WindowState == FormWindowState.Minimized)
        this.WindowState = FormWindowState.Normal;
      this.Activate();
    }

    private void toolStripMenuItem_NotifyIcon_Close_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void toolStripMenuItem_NotifyIcon_Visible_Click(object sender, EventArgs e)
    {
      this.Visible = true;
      if (this.WindowState == FormWindowState.Minimized)
        this.WindowState = FormWindowState.Normal;
      this.Activate();
    }

    private void Instance_FileWriteException(object sender, FileWriteExceptionEventArgs e)
    {
      // e.Cancel is set to false only when the user picks OK to retry; otherwise it keeps the
      // value the sender gave it.
      if (DialogResult.OK == MessageBox.Show(this, "ファイルを書き込めませんでした｡\r\n" + e.Err.Message + "\r\n再実行しますか?", "エラー", MessageBoxButtons.OKCancel, MessageBoxIcon.Error))
        e.Cancel = false;
    }

    private void Instance_AddRequest(object sender, RequestQueueEventArgs e)
    {
      try
      {
        // The `as` cast yields null for keys that are not BaseBookItems, and InvalidateItem
        // ignores null.
        InvalidateItem(e.Key as BaseBookItems);
      }
      catch (Exception)
      {
      }
    }

    private void Instance_RemoveRequest(object sender, RequestQueueEventArgs e)
    {
      try
      {
        InvalidateItem(e.Key as BaseBookItems);
      }
      catch (Exception)
      {
      }
    }

    private void Instance_BeginRequest(object sender, RequestQueueEventArgs e)
    {
      try
      {
        InvalidateItem(e.Key as BaseBookItems);

        // The animated status image shows while requests run; Instance_AllEndRequest switches it
        // back.
        toolStripStatusLabel_LoadImage.Image = HondanaSan.Properties.Resources.StatusAnim;
      }
      catch (Exception)
      {
      }
    }

    private void Instance_EndRequest(object sender, RequestQueueEndEventArgs e)
    {
      try
      {
        InvalidateItem(e.Key as BaseBookItems);
        // Only a non-empty string result is shown in the status bar; results of other types are
        // ignored.
        if (!string.IsNullOrEmpty(e.Return as string))
        {
          this.toolStripStatusLabel_Message.ToolTipText = (string)e.Return;
          this.toolStripStatusLabel_Message.Text = (string)e.Return;
        }

      }
      catch
      {
      }
    }

    private void Instance_RequestException(object sender, RequestQueueExceptionEventArgs e)
    {
      try
      {
        this.toolStripStatusLabel_Message.Text = e.Exception.Message;
        this.toolStripStatusLabel_Message.ToolTipText = e.Exception.Message;
      }
      catch (Exception)
      {
      }
    }

    private void Instance_AllEndRequest(object sender)
    {
      try
      {
        toolStripStatusLabel_LoadImage.Image = HondanaSan.Properties.Resources.StatuStop;
      }
      catch (Exception)
      {
      }
    }

    private void InvalidateItem(BaseBookItems items)
    {
      if (items != null)
      {
        // The invalidated rectangle is widened 100 pixels to the right of the node's bounds, e.g.
        // (10,20,80,16) becomes (10,20,180,16). The tab strip is repainted as a whole.
        var r = items.Bounds;
        r.Width += 100;
        treeView.Invalidate(r);
        tabControl_MainTab.Invalidate();
      }
    }

    private void Instance_NewItem(object sender, NewItemEventArgs e)
    {
      // With the date check off, pubdate stays at DateTime.MaxValue, so every item passes the date
      // test. With it on, only items published today or later pass.
      var pubdate = DateTime.MaxValue;
      if (MySettings.Instance.EnableItemCheckPublicationDateCheck)
        pubdate = BaseBookItems.PublicationDateToDateTime(e.Row["PublicationDate"] as string, true);
      // Rows already in NewItems are skipped, so a repeated event does not add or announce the
      // same row twice.
      if (pubdate >= DateTime.Today && !_rootBookFolder.NewItems.Contains(e.Row))
      {
        _rootBookFolder.NewItems.AddItem(e.Row);
        string title = BaseBookItems.GetDataRowValue(e.Row, BookItemElementName.Title) as string;
        string asin = BaseBookItems.GetDataRowValue(e.Row, BookItemElementName.Asin) as string;
        if (!string.IsNullOrEmpty(title) && !string.IsNullOrEmpty(asin))
        {
          // The balloon key is the ASIN plus a suffix, and a tip is queued only when both title
          // and ASIN are present.
          EnqueueBalloonTipMessage(string.Format("｢{0}｣で新作｢{1}｣が見つかりました｡", e.Name, title), asin + "NewRelease");
        }
      }
    }

    private void Instance_ReleaseItem(object sender, ReleaseItemEventArgs e)
    {
      if (MySettings.Instance.EnableReleaseCheck)
      {
        string title = BaseBookItems.GetDataRowValue(e.Row, BookItemElementName.Title) as string;
        string asin = BaseBookItems.GetDataRowValue(e.Row, BookItemElementName.Asin) as string;
        string message = null;
        if (!string.IsNullOrEmpty(title))
        {
          // With no title, message stays null but is still queued. Appending "" turns a null ASIN
          // into an empty key.
          message = string.Format("｢{0}｣\n\rの発売日 {1} を経過しました。", title, e.Row[BookItemElementName.PublicationDate.ToString()]);
        }
        EnqueueBalloonTipMessage(message, asin + "");
      }
    }
  }
}
