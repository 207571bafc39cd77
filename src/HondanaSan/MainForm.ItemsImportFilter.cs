/*
 * Handles MainForm actions on book item rows, creating and editing database items, side panel
 * events, XML import of exported book trees, and the list filter. Row actions toggle or copy
 * DataRow values and swallow any failure. Database edits go through ItemEditDialog and write the
 * result back into the row's DataTable, while memo text is saved separately with
 * positional-parameter commands. The import runs as a ProgressDialog worker that walks the XML
 * with ForeachElement and ForeachChildElement and hands every tree change to the form thread
 * through Invoke. The filter handlers set FilterType and FilterText, and GetFilterString combines
 * them with the Delete and Ignore flags into the filter string for bindingSource1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Reflection;

namespace HondanaSan
{
    public partial class MainForm : Form
    {
        // コンテキストメニュー
        private void OpenPage(DataRow row)
        {
            // Opens DetailPageURL through the shell. A DBNull URL fails the string cast and, like
            // any start failure, is silently ignored.
            try
            {
                string url = (string)row["DetailPageURL"];
                System.Diagnostics.Process.Start(url);
            }
            catch
            {
            }
        }
        private void SendCart(DataRow row)
        {
            try
            {
                // Copies the row into the root cart list. Errors from AddItem are swallowed, so a
                // menu click never raises.
                _rootBookFolder.CartItems.AddItem(row);
            }
            catch
            {
            }
        }
        private void SendCheckItem(DataRow row)
        {
            try
            {
                // Works like SendCart but targets the root CheckItems list.
                _rootBookFolder.CheckItems.AddItem(row);
            }
            catch
            {
            }
        }
        private void DeleteItem(DataRow row)
        {
            try
            {
                // Toggles the soft-delete flag. GetFilterString adds "Delete = False" whenever the
                // column exists, so a flagged row drops out of the list without being removed from
                // the table. A missing column or a DBNull value throws and is ignored.
                row["Delete"] = !(bool)row["Delete"];
            }
            catch
            {
            }
        }
        private void SetIgnore(DataRow row)
        {
            try
            {
                // Toggles Ignore. The row is hidden only while EnableIgnore is on, because only
                // then does GetFilterString add "Ignore = False".
                row["Ignore"] = !(bool)row["Ignore"];
            }
            catch
            {
            }
        }
        private void SaveTemporaryItem(BaseBookItems item)
        {
            // Only temporary items are moved. A permanent item stays where it is and the tree
            // selection does not change.
            if (item.IsTemporaryItem)
            {
                item.MoveTo(_rootBookFolder.ItemFolder);
                // Selecting after the move makes the tree show the item at its new place under
                // ItemFolder.
                treeView.SelectedNode = item;
            }
        }

        #region ListView

        // 表示の更新
        private void RefreshItemList()
        {
            // The current item is cleared and then set back, so the CurrentListBookItems setter
            // sees two real changes instead of one same-value assignment.
            var current = CurrentListBookItems;
            CurrentListBookItems = null;
            CurrentListBookItems = current;
        }

        #endregion

        #region データベースアイテム

        // データベースアイテムの新規作成
        private void NewDataBaseItem(DataTable table)
        {
            try
            {
                // IsCreateItem and EnableEdit open the dialog in create mode with every field
                // editable. AddDate defaults to today.
                var dlg = new ItemEditDialog();
                dlg.IsCreateItem = true;
                dlg.EnableEdit = true;
                dlg.ItemAddDate = DateTime.Today;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // DataTableに反映
                    DataRow row = table.NewRow();
                    // ID is derived only when an EAN was entered. For example, EAN 9784000000000
                    // gives ID "EAN:9784000000000". Otherwise both columns keep the defaults from
                    // NewRow.
                    if (!string.IsNullOrEmpty(dlg.ItemEAN))
                    {
                        row["EAN"] = dlg.ItemEAN;
                        row["ID"] = "EAN:" + dlg.ItemEAN;
                    }
                    // Each empty text field is stored as DBNull rather than an empty string. The
                    // nullable Price and AddDate likewise map null to DBNull.
                    row["Title"] = string.IsNullOrEmpty(dlg.ItemTitle) ? (object)DBNull.Value : dlg.ItemTitle;
                    row["Creater"] = string.IsNullOrEmpty(dlg.ItemCreater) ? (object)DBNull.Value : dlg.ItemCreater;
                    row["Publisher"] = string.IsNullOrEmpty(dlg.ItemPublisher) ? (object)DBNull.Value : dlg.ItemPublisher;
                    row["Price"] = dlg.ItemPrice.HasValue ? (object)dlg.ItemPrice : DBNull.Value;
                    row["PublicationDate"] = string.IsNullOrEmpty(dlg.ItemPublicationDate) ? (object)DBNull.Value : dlg.ItemPublicationDate;
                    row["DetailPageURL"] = string.IsNullOrEmpty(dlg.ItemDetailPageURL) ? (object)DBNull.Value : dlg.ItemDetailPageURL;
                    row["Thumbnail"] = string.IsNullOrEmpty(dlg.ItemThumbnail) ? (object)DBNull.Value : dlg.ItemThumbnail;
                    row["ProductGroup"] = string.IsNullOrEmpty(dlg.ItemType) ? (object)DBNull.Value : dlg.ItemType;
                    row["AddDate"] = dlg.ItemAddDate.HasValue ? (object)dlg.ItemAddDate : DBNull.Value;
                    // UpdateDate always takes the current time, while AddDate keeps the value
                    // chosen in the dialog.
                    row["UpdateDate"] = DateTime.Now;
                    row["Tag"] = string.IsNullOrEmpty(dlg.ItemTag) ? (object)DBNull.Value : dlg.ItemTag;

                    // The new row must already carry an int RecordID before it is added. If it
                    // does not, the exception skips Rows.Add and the general handler reports the
                    // failure, so the table is left unchanged.
                    if (!(row["RecordID"] is int)) // データベースに登録して、かつ、RecordIDを取得できなかったら
                    {
                        throw new Exception("データベースへの登録に失敗しました。");
                    }

                    // Adding can raise ConstraintException when a key clashes with an existing
                    // row. That case is reported as a duplicate item by the first catch.
                    table.Rows.Add(row);

                    // Memo text is not stored in the DataTable. It is written to the database by
                    // RecordID only after the row has been added.
                    if (!string.IsNullOrEmpty(dlg.ItemMemoText))
                    {
                        // Repeats WriteMemoText until it succeeds or the user presses Cancel. On
                        // Cancel the row stays added but the memo is not saved.
                        while (true)
                        {
                            try
                            {
                                WriteMemoText((int)(row["RecordID"]), dlg.ItemMemoText);
                                break;
                            }
                            catch (Exception e)
                            {
                                if (DialogResult.OK == MessageBox.Show
                                ("データベースを変更出来ませんでした｡\r\n" + e.Message + "\r\n再実行しますか?", "エラー", MessageBoxButtons.OKCancel, MessageBoxIcon.Error))
                                    continue;
                                break;
                            }
                        }
                    }
                }
            }
            catch (ConstraintException)
            {
                // This handler must come before the general Exception handler, since C# rejects a
                // catch for a derived type placed after its base type.
                MySettings.ShowErrorDialog(this, "既に同じアイテムが登録されています｡");
                return;
            }
            catch (Exception e)
            {
                // Any other failure, including a missing RecordID, shows the exception message
                // after a generic failure line.
                MySettings.ShowErrorDialog(this, "登録に失敗しました。\r\n" + e.Message);
                return;
            }
        }
        // メモの読込み
        private string ReadMemoText(int recordID)
        {
            // Uses the read connection. The ? placeholder is positional, so the single parameter
            // binds to RecordID.
            DbCommand command = MySettings.Instance.ReadConnection.CreateCommand();
            command.CommandText = "SELECT MemoText FROM [Items] WHERE RecordID=?";
            command.Parameters.Add(command.CreateParameter());
            command.Parameters[0].DbType = DbType.Int32;
            command.Parameters[0].Value = recordID;
            // Returns null both when no row matches and when MemoText is NULL, because "as string"
            // turns DBNull into null.
            return command.ExecuteScalar() as string;
        }
        // メモの書込み
        private void WriteMemoText(int recordID, string memoText)
        {
            // Writes through the separate write connection. Failures propagate, so the callers can
            // offer a retry.
            DbCommand command = MySettings.Instance.WriteConnection.CreateCommand();
            command.CommandText = "UPDATE [Items] SET MemoText = ? WHERE RecordID=?";
            // Two positional parameters are created and must stay in the order of the ? marks:
            // memo first, RecordID second.
            for (int i = 0; i != 2; i++)
                command.Parameters.Add(command.CreateParameter());
            command.Parameters[0].DbType = DbType.String;
            command.Parameters[1].DbType = DbType.Int32;
            // A null or empty memo sets the column to NULL, so ReadMemoText later returns null for
            // it.
            command.Parameters[0].Value = string.IsNullOrEmpty(memoText) ? DBNull.Value : (object)memoText;
            command.Parameters[1].Value = recordID;
            command.ExecuteNonQuery();
        }
        // データベースアイテムの編集
        private void EditDataBaseItem(DataRow row)
        {
            // Every failure is swallowed by the bare catch at the end, so the method simply
            // returns. This covers a non-database row, a bad RecordID cast and dialog errors.
            try
            {
                // データベースアイテムかどうか確認
                if (!(bool)row["IsDataBase"])
                    throw new ArgumentException("row");

                // Throws InvalidCastException if RecordID is DBNull, which the catch below
                // absorbs.
                var recordID = (int)row["RecordID"];

                var dlg = new ItemEditDialog();
                dlg.IsCreateItem = false;
                // Full editing is allowed only when RecordID is the table's first primary key
                // column. Otherwise only Tag and memo are shown and written back. A table with no
                // primary key throws here, and the edit is abandoned.
                dlg.EnableEdit = row.Table.PrimaryKey[0].ColumnName == "RecordID";
                if (dlg.EnableEdit)
                {
                    dlg.ItemTitle = row["Title"] as string;
                    dlg.ItemCreater = row["Creater"] as string;
                    dlg.ItemPublisher = row["Publisher"] as string;
                    // Any value that is not an int, including DBNull, becomes null. The same
                    // pattern maps an AddDate that is not a DateTime to null.
                    dlg.ItemPrice = row["Price"] is int ? (int)row["Price"] : (int?)null;
                    dlg.ItemPublicationDate = row["PublicationDate"] as string;
                    dlg.ItemType = row["ProductGroup"] as string;
                    dlg.ItemDetailPageURL = row["DetailPageURL"] as string;
                    dlg.ItemThumbnail = row["Thumbnail"] as string;
                    dlg.ItemEAN = row["EAN"] as string;
                    dlg.ItemAddDate = row["AddDate"] is DateTime ? (DateTime)row["AddDate"] : (DateTime?)null;
                }
                dlg.ItemTag = row["Tag"] as string;
                // The memo is read fresh from the database and kept, so an unchanged memo is not
                // written again.
                var oldMemoText = dlg.ItemMemoText = ReadMemoText(recordID);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // DataTableに反映
                    if (dlg.EnableEdit)
                    {
                        // Uses the same empty-to-DBNull mapping as NewDataBaseItem. EAN and ID are
                        // loaded into the dialog but are not written back here.
                        row["Title"] = string.IsNullOrEmpty(dlg.ItemTitle) ? (object)DBNull.Value : dlg.ItemTitle;
                        row["Creater"] = string.IsNullOrEmpty(dlg.ItemCreater) ? (object)DBNull.Value : dlg.ItemCreater;
                        row["Publisher"] = string.IsNullOrEmpty(dlg.ItemPublisher) ? (object)DBNull.Value : dlg.ItemPublisher;
                        row["Price"] = dlg.ItemPrice.HasValue ? (object)dlg.ItemPrice : DBNull.Value;
                        row["PublicationDate"] = string.IsNullOrEmpty(dlg.ItemPublicationDate) ? (object)DBNull.Value : dlg.ItemPublicationDate;
                        row["ProductGroup"] = string.IsNullOrEmpty(dlg.ItemType) ? (object)DBNull.Value : dlg.ItemType;
                        row["DetailPageURL"] = string.IsNullOrEmpty(dlg.ItemDetailPageURL) ? (object)DBNull.Value : dlg.ItemDetailPageURL;
                        row["Thumbnail"] = string.IsNullOrEmpty(dlg.ItemThumbnail) ? (object)DBNull.Value : dlg.ItemThumbnail;
                        row["AddDate"] = dlg.ItemAddDate.HasValue ? (object)dlg.ItemAddDate : DBNull.Value;
                        // UpdateDate is refreshed only when the full set of fields was editable.
                        row["UpdateDate"] = DateTime.Now;
                    }
                    // Tag is written in both modes, exactly as the dialog returns it.
                    row["Tag"] = dlg.ItemTag;

                    // 変更されていなければ処理しない
                    if (oldMemoText != dlg.ItemMemoText)
                    {
                        // Uses the same retry loop as creation: OK repeats the write, and Cancel
                        // leaves the old memo in the database while the row changes stay. Since !=
                        // compares string values, clearing text to empty counts as a change and
                        // stores NULL.
                        while (true)
                        {
                            try
                            {
                                // メモを保存
                                WriteMemoText(recordID, dlg.ItemMemoText);
                                break;
                            }
                            catch (Exception e)
                            {
                                if (DialogResult.OK == MessageBox.Show
                                ("データベースを変更出来ませんでした｡\r\n" + e.Message + "\r\n再実行しますか?", "エラー", MessageBoxButtons.OKCancel, MessageBoxIcon.Error))
                                    continue;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                return;
            }
        }

        #endregion

        #region SearchPanel

        private void panelToolStrip_SearchPanel_OrientationChanged(object sender, EventArgs e)
        {
            try {
                // The sender must be a PanelToolStrip. A failed cast or any other error is
                // ignored, and the orientation is left unchanged.
                var toolstrip = (PanelToolStrip)sender;
                // The panel lays out vertically only when its host strip reports a vertical parent
                // orientation. Every other value maps to horizontal.
                if (toolstrip.ParentOrientation == Orientation.Vertical)
                    searchPanel1.Orientation = Orientation.Vertical;
                else
                    searchPanel1.Orientation = Orientation.Horizontal;
            } catch { }
        }

        // SearchPanelの表示状態更新
        private void panelToolStrip_SearchPanel_VisibleChanged(object sender, EventArgs e)
        {
            // Tag keeps the latest visibility as a bool, and the toolbar button's check mark is
            // set to match, so both follow the panel.
            panelToolStrip_SearchPanel.Tag = panelToolStrip_SearchPanel.Visible;
            toolStripButton_SearchPanel.Checked = panelToolStrip_SearchPanel.Visible;
        }

        // Amazon検索
        private void searchPanel1_SearchButtonClick(object sender, SearchButtonClickEventArgs e)
        {
            // Passes the button's NewTab flag through to Search.
            Search(e.NewTab);
        }

        private void searchPanel1_FormEnter(object sender, EventArgs e)
        {
            // Entering the panel's form also starts a search, using the Search overload with no
            // arguments.
            Search();
        }

        #endregion

        #region ItemLookUpPanel

        private void panelToolStrip_ItemLookUp_VisibleChanged(object sender, EventArgs e)
        {
            // Keeps Tag and the toolbar button in step with the panel, as the search panel does.
            panelToolStrip_ItemLookUp.Tag = panelToolStrip_ItemLookUp.Visible;
            toolStripButton_ItemLookUpPanel.Checked = panelToolStrip_ItemLookUp.Visible;

            // View updates are suspended while the panel is hidden and resume when it is shown.
            itemLookupPanel1.SuspendView = !panelToolStrip_ItemLookUp.Visible;
        }

        private void panelToolStrip_ItemLookUp_OrientationChanged(object sender, EventArgs e)
        {
            try
            {
                var toolstrip = (PanelToolStrip)sender;
                if (toolstrip.ParentOrientation == Orientation.Vertical)
                    itemLookupPanel1.Orientation = Orientation.Vertical;
                else
                    itemLookupPanel1.Orientation = Orientation.Horizontal;
            }
            catch { }
        }
        
        private void itemLookupPanel1_AddCart(object sender, AddCartEventArgs e)
        {
            // Answers the panel's request with the root cart, so items it adds land in the same
            // list as SendCart.
            e.Cart = _rootBookFolder.CartItems;
        }
        private void itemLookupPanel1_ItemLoaded(object sender, EventArgs e)
        {
            // The caption falls back to the plain label when no title is loaded. Otherwise the
            // loaded title is put in front of the label.
            var title = itemLookupPanel1.LoadedTitle;
            if (string.IsNullOrEmpty(title))
                panelToolStrip_ItemLookUp.Text = "アイテム詳細";
            else
                panelToolStrip_ItemLookUp.Text = itemLookupPanel1.LoadedTitle + " - アイテム詳細";
        }

        #endregion

        #region Amazon発注チェックインポート
        private void ImportAmazonCheck(string path)
        {
            // Cancel is disabled, so the worker runs until the end of the file or until the first
            // exception.
            var dlg = new ProgressDialog();
            dlg.CanCancel = false;
            // The lambda is the dialog's worker body. sender is the BackgroundWorker, and e.Result
            // carries any exception back to this method.
            dlg.ShowDialog(this, (sender, e) =>
            {
                try {
                var worker = (BackgroundWorker)sender;

                // AmazonCheckImportフォルダを作成
                BaseBookFolder importFolder = null;
                // Folder creation goes through Invoke onto the form's thread. Invoke waits for it
                // to finish, so importFolder is set before reading starts.
                Invoke((MethodInvoker)delegate {
                    var parent = _rootBookFolder.ItemFolder;
                    importFolder = (BaseBookFolder)
                        BaseBookItems.CreateObject(typeof(BookFolder), parent, "AmazonCheckImport", false);
                });

                    // 読み込み
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (XmlTextReader reader = new XmlTextReader(stream) { XmlResolver = null })
                {
                    // The progress callback is built at the first ItemRoot and reused. It reports
                    // the file stream's position as a percentage, so position 3072 of a 12288-byte
                    // file gives 25.
                    ReportProgressHandler report = null;
                    // ファイルから要素を読み込み
                    foreach (XmlReader child in ForeachElement(reader))
                    {
                        // ForeachElement visits elements at any depth, but only ItemRoot is
                        // handled. ReadXML consumes an ItemRoot's content, so elements inside it
                        // are not visited again here.
                        switch (child.Name)
                        {
                            case "ItemRoot":
                                if (report == null)
                                    report = new ReportProgressHandler(
                                        state => worker.ReportProgress((int)((double)stream.Position / stream.Length * 100), state));
                                ReadXML(child, importFolder, report);
                                break;
                        }
                    }
                }
                }catch(Exception ex){
                    // The exception is stored rather than thrown, so it leaves the worker body
                    // through e.Result.
                    e.Result = ex;
                }
            }
            );
            // Any exception the worker recorded is rethrown here to this method's caller after the
            // dialog closes.
            if (dlg.Result is Exception)
                throw (Exception)dlg.Result;
        }
        #endregion

        #region オートメーションブックアイテムインポート(XML)
        // オートメーションブックアイテムインポート(XML)
        private void ReadXML(XmlReader reader, BaseBookFolder folder, ReportProgressHandler reportProgress)
        {
            // Processes each direct child of the current element and creates tree items under
            // folder. Progress is reported once per child, whether or not its name is recognised.
            foreach (XmlReader child in ForeachChildElement(reader))
            {
                // title starts as null for each child, so unrecognised elements and
                // CheckItemFolder report a null progress state.
                string title = null;
                switch (child.Name)
                {
                    case "RequestRoot":
                    case "ItemGroup": // フォルダ
                        // Both delegates are created at most once per group. They capture
                        // newFolder and title, so each Invoke sees the values current at that
                        // moment.
                        MethodInvoker createFolder = null;
                        MethodInvoker setItemToFolder = null;
                        BookFolder newFolder = null;
                        title = "名前未取得フォルダ";
                        foreach (XmlReader _child in ForeachChildElement(child))
                        {
                            switch (_child.Name)
                            {
                                case "Title":
                                    // Each Title element creates a folder with that name through
                                    // Invoke, and newFolder then points at the latest one.
                                    title = _child.ReadElementString();
                                    if (createFolder == null)
                                        createFolder = () => newFolder = (BookFolder)
                                        BaseBookItems.CreateObject(typeof(BookFolder), folder, title, false);
                                    Invoke(createFolder);
                                    break;
                                case "Child":
                                    // A Child that comes before any Title still gets a folder,
                                    // created with the default name. Later Child elements reuse
                                    // it.
                                    if (setItemToFolder == null)
                                        setItemToFolder = () =>
                                        {
                                            if (newFolder == null)
                                                newFolder = (BookFolder)
                                                BaseBookItems.CreateObject(typeof(BookFolder), folder, title, false);
                                        };
                                    Invoke(setItemToFolder);
                                    // The recursion reads the Child's own elements into newFolder,
                                    // so groups can nest to any depth.
                                    ReadXML(_child, newFolder, reportProgress);
                                    break;
                            }
                        }
                        break;

                    // チェックアイテムフォルダ
                    case "CheckItemFolder":
                        {
                            // If there is no ItemList child, the dictionary stays empty and
                            // nothing is added.
                            var checkItems = new Dictionary<string, bool>();
                            foreach (XmlReader _child in ForeachChildElement(child))
                            {
                                switch (_child.Name)
                                {
                                    case "ItemList":
                                        // A later ItemList replaces an earlier one instead of
                                        // merging with it. The same holds in the GoodsFolder and
                                        // RequestItem cases.
                                        checkItems = ReadAsinList(_child);
                                        break;
                                }
                            }
                            // The keys go to the root's watch list, which keeps no ignore flag.
                            Invoke((MethodInvoker)delegate
                            {
                                foreach (var item in checkItems)
                                    _rootBookFolder.CheckItems.AddID(item.Key);
                            });
                        }
                        break;

                    // グッズフォルダ
                    case "GoodsFolder":
                        // The default name is used when no Title child appears. The item is
                        // created only after all children are read, so the order of Title and
                        // ItemList does not matter.
                        title = "名前未取得のお気に入り";
                        {
                            var asinList = new Dictionary<string, bool>();
                            foreach (XmlReader _child in ForeachChildElement(child))
                            {
                                switch (_child.Name)
                                {
                                    case "Title":
                                        title = _child.ReadElementString();
                                        break;
                                    case "ItemList":
                                        asinList = ReadAsinList(_child);
                                        break;
                                }
                            }
                            Invoke((MethodInvoker)delegate
                            {
                                // Only the keys are added, so the Ignore flags read by
                                // ReadAsinList are dropped for favourites.
                                var newGoods = (FavoriteBookItems)BaseBookItems.CreateObject(typeof(FavoriteBookItems), folder, title, false);
                                foreach (var item in asinList)
                                    newGoods.AddID(item.Key);
                            });
                        }
                        break;

                    // 登録済み検索リクエスト
                    case "RequestItem":
                        {
                            // Collects search settings as name/value pairs, one for each child of
                            // ItemSearchRequest.
                            var attributes = new Dictionary<string, string>();
                            title = "名前未取得の検索リクエスト";
                            var asinList = new Dictionary<string, bool>();
                            var lastDate = DateTime.MinValue;
                            foreach (XmlReader _child in ForeachChildElement(child))
                            {
                                switch (_child.Name)
                                {
                                    case "Title":
                                        title = _child.ReadElementString();
                                        break;
                                    case "ItemSearchRequest":
                                        {
                                            // Dictionary.Add throws on a repeated child name. The
                                            // exception reaches the worker's catch and ends the
                                            // import.
                                            foreach (XmlReader _attr in ForeachChildElement(_child))
                                                attributes.Add(_attr.Name, _attr.ReadElementString());
                                        }
                                        break;
                                    case "ItemList":
                                        asinList = ReadAsinList(_child);
                                        break;
                                    case "LastUpdate":
                                        // LastUpdate is parsed with the current culture. An
                                        // unparsable date throws and ends the import. A missing
                                        // LastUpdate leaves DateTime.MinValue.
                                        lastDate = DateTime.Parse(_child.ReadElementString());
                                        break;
                                }
                            }

                            {
                                string _searchIndex = null;
                                attributes.TryGetValue("SearchIndex", out _searchIndex);
                                string _browseNode = null;
                                attributes.TryGetValue("BrowseNode", out _browseNode);
                                // A request is built only when SearchIndex names a member of
                                // SearchIndexType. Otherwise the whole RequestItem, including its
                                // item list, is skipped without any message.
                                if (!string.IsNullOrEmpty(_searchIndex) && Enum.IsDefined(typeof(SearchIndexType), _searchIndex))
                                {
                                    var searchIndex = (SearchIndexType)Enum.Parse(typeof(SearchIndexType), _searchIndex);
                                    var request = new ItemSearchRequest();
                                    request.SearchIndex = _searchIndex;
                                    request.BrowseNode = _browseNode;
                                    // 属性に応じたプロパティを設定
                                    foreach (var attr in attributes)
                                    {
                                        var strValue = attr.Value;
                                        if (!string.IsNullOrEmpty(strValue))
                                        {
                                            // Each pair is matched to a public property of
                                            // ItemSearchRequest with the same name. Unknown names
                                            // and empty values are ignored.
                                            var prop = typeof(ItemSearchRequest).GetProperty(attr.Key);
                                            if (prop != null)
                                            {
                                                var opt = Attribute.GetCustomAttribute(prop, typeof(RequestPropertyAttribute)) as RequestPropertyAttribute;
                                                // A property is set only if its
                                                // RequestPropertyAttribute flags contain the chosen
                                                // index. For example, flags A|B with index A gives
                                                // (A|B)&A == A, so the property is set. Flags B
                                                // alone give 0, so it is skipped.
                                                if (opt != null && (opt.SearchIndex & searchIndex) == searchIndex)
                                                {
                                                    // An enum property is set only when the text names a
                                                    // defined member. Other properties receive the raw
                                                    // string.
                                                    if (prop.PropertyType.IsEnum)
                                                    {
                                                        var enumType = prop.PropertyType;
                                                        if (Enum.IsDefined(enumType, strValue))
                                                            prop.SetValue(request, Enum.Parse(enumType, strValue), null);
                                                    }
                                                    else
                                                        prop.SetValue(request, strValue, null);
                                                }
                                            }
                                        }
                                    }

                                    // All tree changes for the request happen in a single Invoke
                                    // on the form thread.
                                    Invoke((MethodInvoker)delegate
                                    {
                                        var item = (SearchBookItems)BaseBookItems.CreateObject(typeof(SearchBookItems), folder, title, false);
                                        item.SetItemSearchRequest(request);
                                        // The imported request is marked Complete and gets the
                                        // saved LastUpdate, or MinValue if none was read.
                                        item.State = SearchBookItems.SearchState.Complete;
                                        item.LastUpdate = lastDate;
                                        // The value returned by AddID is indexed by "Ignore",
                                        // which takes the flag read from the file for that ASIN.
                                        foreach (var asin in asinList)
                                            item.AddID(asin.Key)["Ignore"] = asin.Value;
                                    });
                                }
                            }
                        } break;
                }

                // リスプレス更新
                if (reportProgress != null)
                    reportProgress(string.IsNullOrEmpty(title) ? null : string.Format("｢{0}｣を処理しました…", title));
            }
        }
        private Dictionary<string, bool> ReadAsinList(XmlReader reader)
        {
            // Maps each ASIN to its Ignore flag. When an ASIN appears twice the first entry is
            // kept, because the duplicate Add throws ArgumentException and is caught.
            var asinList = new Dictionary<string, bool>();
            foreach (XmlReader _child in ForeachChildElement(reader))
            {
                switch (_child.Name)
                {
                    // A bare Asin element carries no flag and is stored as not ignored.
                    case "Asin":
                        try
                        {
                            asinList.Add(_child.ReadElementString(), false);
                        }
                        catch (ArgumentException) { }
                        break;
                    case "Item":
                    // Item and CheckItem wrap an Asin child and an optional Ignore child, in
                    // either order.
                    case "CheckItem":
                        {
                            string asin = null;
                            var ignore = false;
                            foreach (XmlReader __child in ForeachChildElement(_child))
                            {
                                switch (__child.Name)
                                {
                                    case "Asin":
                                        asin = __child.ReadElementString();
                                        break;
                                    case "Ignore":
                                        // bool.Parse accepts True or False in any letter case. Any
                                        // other text throws and ends the import.
                                        ignore = bool.Parse(__child.ReadElementString());
                                        break;
                                }
                            }
                            // Entries without a non-empty Asin are dropped.
                            if (!string.IsNullOrEmpty(asin))
                            {
                                try
                                {
                                    asinList.Add(asin, ignore);
                                }
                                catch (ArgumentException) { }
                            }
                        }
                        break;
                }
            }
            return asinList;
        }

        // 直属の子要素のみ列挙
        private IEnumerable<XmlReader> ForeachChildElement(XmlReader reader)
        {
            // An empty element such as <x/> has no content or end tag, so there are no children to
            // read.
            if (reader.IsEmptyElement)
                yield break;

            // This is the parent's depth. The loop stops at the parent's end element, which has
            // the same depth, so only this element's content is walked.
            var depth = reader.Depth;
            while (reader.Read() && reader.Depth > depth)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // ReadSubtree limits the child reader to one element. Disposing it when the
                    // caller asks for the next item moves the parent reader to that element's end,
                    // so grandchildren are never yielded at this level. The caller must finish
                    // with a yielded reader before requesting the next, because both share one
                    // underlying reader.
                    using (var subtree = reader.ReadSubtree())
                    {
                        // The first Read places the subtree reader on the child element itself, so
                        // callers can use Name and ReadElementString right away.
                        subtree.Read();
                        yield return subtree;
                    }
                }
            }
        }

        // 要素を列挙
        private IEnumerable<XmlReader> ForeachElement(XmlReader reader)
        {
            // Unlike ForeachChildElement, this yields the reader itself at every element of any
            // depth. Whatever the caller reads from it also moves this loop forward.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    yield return reader;
                }
            }
        }
        #endregion

        #region フィルタ関連

        #region イベント
        // 出版社でフィルター
        private void toolStripMenuItem_PublisherFilter_Click(object sender, EventArgs e)
        {
            // Only the filter mode changes here, and the text is kept.
            this.FilterType = HondanaSan.FilterType.Publisher;
        }
        // キーワードでフィルター
        private void toolStripMenuItem_KeywordFilter_Click(object sender, EventArgs e)
        {
            this.FilterType = HondanaSan.FilterType.Keyword;
        }
        // タグでフィルター
        private void toolStripMenuItem_TagFilter1_Click(object sender, EventArgs e)
        {
            this.FilterType = HondanaSan.FilterType.Tag;
        }
        // タグテキストでフィルター
        private void toolStripMenuItem_TagFilter2_Click(object sender, EventArgs e)
        {
            this.FilterType = HondanaSan.FilterType.TagText;
        }
        // タイトルでフィルター
        private void toolStripMenuItem_TitleFilter_Click(object sender, EventArgs e)
        {
            this.FilterType = HondanaSan.FilterType.Title;
        }

        // 作者でフィルター
        private void toolStripMenuItem_CreaterFilter_Click(object sender, EventArgs e)
        {
            this.FilterType = HondanaSan.FilterType.Creater;
        }
        // 種類でフィルター
        private void toolStripMenuItem_Type_Click(object sender, EventArgs e)
        {
            this.FilterType = HondanaSan.FilterType.Type;
        }
        // 価格で以上
        private void toolStripMenuItem_Price_OverFilter_Click(object sender, EventArgs e)
        {
            this.FilterType = HondanaSan.FilterType.Price_Over;
        }
        // 価格で以下
        private void toolStripMenuItem_Price_Under_Filter_Click(object sender, EventArgs e)
        {
            this.FilterType = HondanaSan.FilterType.Price_Under;
        }
        // 販売価格で以上
        private void toolStripMenuItem_SellingPrice_OverFilter_Click(object sender, EventArgs e)
        {
            this.FilterType = HondanaSan.FilterType.SellingPrice_Over;
        }
        // 販売価格で以下
        private void toolStripMenuItem_SellingPrice_UnderFilter_Click(object sender, EventArgs e)
        {
            this.FilterType = HondanaSan.FilterType.SellingPrice_Under;
        }
        // テキストボックスの内容が変更された時
        private void toolStripTextBox1_TextChanged(object sender, EventArgs e)
        {
            // FilterText follows the box on every edit, as typed.
            this.FilterText = this.toolStripTextBox1.Text;
        }
        #endregion

        #region リストビューのフィルター

        // フィルター適応
        private void UpdateFilter()
        {
            // An empty string from GetFilterString removes the binding filter, so every row is
            // shown.
            bindingSource1.Filter = GetFilterString();
        }

        // フィルター文字列取得
        private string GetFilterString()
        {
            // sb holds the flag conditions and filter_str holds the text condition. The two are
            // joined with AND at the end.
            var sb = new StringBuilder();
            if (CurrentDataTable != null)
            {
                // Each flag condition is added only if the current table has that column, since a
                // filter naming an absent column fails to evaluate.
                if (CurrentDataTable.Columns.IndexOf("Delete") >= 0)
                    sb.Append("Delete = False");
                if (EnableIgnore && CurrentDataTable.Columns.IndexOf("Ignore") >= 0)
                {
                    // The AND is inserted only when a Delete condition is already present.
                    if (!string.IsNullOrEmpty(sb.ToString()))
                        sb.Append(" AND ");
                    sb.Append("Ignore = False");
                }

                var hasTagColumn = CurrentDataTable.Columns.IndexOf("Tag") >= 0;
                var filter_str = new StringBuilder();
                // An empty FilterText leaves only the flag conditions.
                if (!string.IsNullOrEmpty(FilterText))
                {
                    switch (FilterType)
                    {
                        case FilterType.Tag:
                            if (hasTagColumn)
                                filter_str.Append(new WhereStringBuilder('*', '%').Build(FilterText, "Tag", true));
                            break;
                        case FilterType.TagText:
                            if (hasTagColumn)
                                filter_str.Append(new WhereStringBuilder('*', '%').Build(FilterText, "Tag"));
                            break;
                        case FilterType.Title:
                            if (CurrentDataTable.Columns.IndexOf("Title") >= 0)
                                filter_str.Append(new WhereStringBuilder('*', '%').Build(FilterText, "Title"));
                            break;
                        case FilterType.Creater:
                            if (CurrentDataTable.Columns.IndexOf("Creater") >= 0)
                                filter_str.Append(new WhereStringBuilder('*', '%').Build(FilterText, "Creater"));
                            break;
                        case FilterType.Publisher:
                            if (CurrentDataTable.Columns.IndexOf("Publisher") >= 0)
                                filter_str.Append(new WhereStringBuilder('*', '%').Build(FilterText, "Publisher"));
                            break;
                        case FilterType.Type:
                            if (CurrentDataTable.Columns.IndexOf("ProductGroup") >= 0)
                                filter_str.Append(new WhereStringBuilder('*', '%').Build(FilterText, "ProductGroup"));
                            break;
                        case FilterType.Keyword:
                            {
                                // Keyword mode searches every text column that exists, passed as
                                // one space-separated list. When all exist the list is "Tag Title
                                // Creater Publisher ProductGroup ".
                                var columns = string.Empty;
                                if (hasTagColumn)
                                    columns += "Tag ";
                                if (CurrentDataTable.Columns.IndexOf("Title") >= 0)
                                    columns += "Title ";
                                if (CurrentDataTable.Columns.IndexOf("Creater") >= 0)
                                    columns += "Creater ";
                                if (CurrentDataTable.Columns.IndexOf("Publisher") >= 0)
                                    columns += "Publisher ";
                                if (CurrentDataTable.Columns.IndexOf("ProductGroup") >= 0)
                                    columns += "ProductGroup ";
                                filter_str.Append(new WhereStringBuilder('*', '%').Build(FilterText, columns));
                            }
                            break;
                        case FilterType.Price_Over:
                            if (CurrentDataTable.Columns.IndexOf("Price") >= 0)
                            {
                                try
                                {
                                    // Price modes need a non-negative whole number. Text such as
                                    // "1,500" or "-1" fails to parse and adds no condition.
                                    uint price = uint.Parse(FilterText);
                                    // The lower bound is inclusive, while Price_Under uses a
                                    // strict <, so the same value splits the rows into two
                                    // non-overlapping sets.
                                    filter_str.Append(string.Format("Price >= {0}", price));
                                }
                                catch { }
                            }
                            break;
                        case FilterType.Price_Under:
                            if (CurrentDataTable.Columns.IndexOf("Price") >= 0)
                            {
                                try
                                {
                                    uint price = uint.Parse(FilterText);
                                    filter_str.Append(string.Format("Price < {0}", price));
                                }
                                catch { }
                            }
                            break;
                        case FilterType.SellingPrice_Over:
                            if (CurrentDataTable.Columns.IndexOf("SellingPrice") >= 0)
                            {
                                try
                                {
                                    uint price = uint.Parse(FilterText);
                                    // The SellingPrice modes work like the Price modes but on the
                                    // SellingPrice column.
                                    filter_str.Append(string.Format("SellingPrice >= {0}", price));
                                }
                                catch { }
                            }
                            break;
                        case FilterType.SellingPrice_Under:
                            if (CurrentDataTable.Columns.IndexOf("SellingPrice") >= 0)
                            {
                                try
                                {
                                    uint price = uint.Parse(FilterText);
                                    filter_str.Append(string.Format("SellingPrice < {0}", price));
                                }
                                catch { }
                            }
                            break;
                    }
                }
                if (filter_str.Length > 0)
                {
                    if (sb.Length > 0) sb.Append(" AND ");
                    // The text condition is wrapped in parentheses so it stays grouped apart from
                    // the flag conditions. For example, with both flags present and Price_Over set
                    // to 1500, the result is "Delete = False AND Ignore = False AND (Price >=
                    // 1500)".
                    sb.Append("(" + filter_str.ToString() + ")");
                }
            }
            // Without a current table the result is empty, which clears the filter.
            return sb.ToString();
        }



        #endregion
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only on explicit disposal, not when called
            // from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
