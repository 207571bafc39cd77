/*
 * Turns per-field change notices on book rows into short notification texts and shows them one at
 * a time in a balloon near the taskbar clock. It also rewrites the space-separated Tag column of
 * the Items table when a tag folder is removed or renamed, and handles drawing, drag and drop,
 * label edits, clicks and the context menu of the folder tree. The balloon part shares
 * _messageQueue, keyed by ASIN plus field name, and _balloon. The Disposed event of each balloon
 * calls the dequeue step again, so closing one balloon opens the next. Drag hovering keeps the
 * last cursor point and its tick count between DragOver calls.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;

namespace HondanaSan
{
    public partial class MainForm : Form
    {
        #region EVENT@BookItems.CheckBookInformation

        /// <summary>
        /// Builds a message only for rows that have both a title and an ASIN. Each field case is
        /// gated by its own setting, and a case that builds nothing leaves message null. The result
        /// always goes to EnqueueBalloonTipMessage under the key ASIN plus field name, so one book
        /// has a separate queue slot per field.
        /// </summary>
        private void Instance_CheckBookItemsChanged(object sender, CheckBookItemsChangedEventArgs e)
        {
            string title = BaseBookItems.GetDataRowValue(e.Row, BookItemElementName.Title) as string;
            string asin = BaseBookItems.GetDataRowValue(e.Row, BookItemElementName.Asin) as string;
            if (!string.IsNullOrEmpty(title) && !string.IsNullOrEmpty(asin))
            {
                string message = null;
                switch (e.Name)
                {
                    case BookItemElementName.Title:

                        if (!MySettings.Instance.EnableTitleCheck)
                            break;

                        string title_n = e.NewValue as string;
                        string title_o = e.OldValue as string;

                        // A title change is reported only when both the old and the new title are
                        // non-empty, and it quotes the old title rather than the row's title.
                        if (!string.IsNullOrEmpty(title_n) && !string.IsNullOrEmpty(title_o))
                            message = string.Format("「{0}」\n\rのタイトルが\n\r｢{1}｣\n\rに変更になりました。",
                                title_o, title_n);

                        break;
                    case BookItemElementName.PublicationDate:

                        if (!MySettings.Instance.EnablePublicationDateCheck)
                            break;

                        string date_n = e.NewValue as string;
                        string date_o = e.OldValue as string;

                        // The dates are handled as strings. Both set means a change, and only the
                        // new one set means a first date. A date that becomes empty produces no
                        // message.
                        if (!string.IsNullOrEmpty(date_n) && !string.IsNullOrEmpty(date_o))
                            message = string.Format("「{0}」\n\rの発売日が\n\r｢{1}｣\n\rから\n\r｢{2}｣\n\rに変更になりました。",
                                title, date_o, date_n);
                        else if (!string.IsNullOrEmpty(date_n) && string.IsNullOrEmpty(date_o))
                            message = string.Format("「{0}」\n\rの発売日が\n\r｢{1}｣\n\rになりました。",
                                title, date_n);
                        break;
                    case BookItemElementName.LowestPrice:
                    case BookItemElementName.LowestNewPrice:
                    case BookItemElementName.LowestUsedPrice:

                        // The three price fields share the code below, so this first checks the
                        // setting that belongs to whichever field actually changed.
                        if ((BookItemElementName.LowestPrice == e.Name && !MySettings.Instance.EnableLowestPriceCheck) ||
                            (BookItemElementName.LowestNewPrice == e.Name && !MySettings.Instance.EnableLowestNewPriceCheck) ||
                            (BookItemElementName.LowestUsedPrice == e.Name && !MySettings.Instance.EnableLowestUsedPriceCheck))
                            break;

                        string messageHead = null;
                        switch (e.Name)
                        {
                            case BookItemElementName.LowestPrice:
                                messageHead = "全店舗の最安価格";
                                break;
                            case BookItemElementName.LowestNewPrice:
                                messageHead = "Amazonを除く、新品での最安価格";
                                break;
                            case BookItemElementName.LowestUsedPrice:
                                messageHead = "中古での最安価格";
                                break;
                        }

                        if (string.IsNullOrEmpty(messageHead))
                            break;


                        // DBNull becomes null. Any other value is unboxed directly, so these
                        // fields must hold boxed int values.
                        int? price_n = e.NewValue == DBNull.Value ? (int?)null : (int)e.NewValue;
                        int? price_o = e.OldValue == DBNull.Value ? (int?)null : (int)e.OldValue;
                        // No message is built when either side is null or the two prices are
                        // equal. Example: old 1000, new 800 gives (800-1000)*100.0/1000 = -20 and
                        // text "(-20.00%)". Old 800, new 1000 gives 25 and "(+25.00%)". The sign
                        // appears only for rises because the format adds '+' itself. {2:C} uses
                        // the current culture's currency format.
                        if (price_n.HasValue && price_o.HasValue)
                        {
                            if (price_o > price_n)
                                message = string.Format(
        "「{0}」の{1}が下がりました。\n\r{2:C} → {3:C}\n\r({4:F2}%)",
        title, messageHead, price_o, price_n, (price_n.Value - price_o) * 100.0 / (double)price_o);
                            else if (price_o < price_n)
                                message = string.Format(
        "「{0}」の{1}が上がりました。\n\r{2:C} → {3:C}\n\r(+{4:F2}%)",
        title, messageHead, price_o, price_n, (price_n.Value - price_o) * 100.0 / (double)price_o);
                        }

                        break;
                    case BookItemElementName.SellingPrice:
                        if (!MySettings.Instance.EnableSellingPriceCheck)
                            break;
                        // Here a null price means the item is out of stock at Amazon.co.jp. That
                        // covers four cases: it goes out of stock, it comes into stock, the price
                        // changes, or it stays null and nothing is built.
                        int? amazonPrice_n = e.NewValue == DBNull.Value ? (int?)null : (int)e.NewValue;
                        int? amazonPrice_o = e.OldValue == DBNull.Value ? (int?)null : (int)e.OldValue;

                        if (!amazonPrice_n.HasValue && amazonPrice_o.HasValue)
                            message = string.Format("Amazon.co.jpでの「{0}」の在庫が無くなりました。",
                                title);
                        else if (amazonPrice_n.HasValue && !amazonPrice_o.HasValue)
                            message = string.Format("「{0}」がAmazon.co.jpに{1:C}で入荷されました。",
                                title, amazonPrice_n);
                        else if (amazonPrice_n.HasValue && amazonPrice_o.HasValue)
                        {
                            if (amazonPrice_o > amazonPrice_n)
                                message = string.Format(
        "「{0}」のAmazon.co.jpでの価格が下がりました。\n\r{1:C} → {2:C}\n\r({3:F2}%)",
        title, amazonPrice_o, amazonPrice_n, (amazonPrice_n - amazonPrice_o) * 100.0 / (double)amazonPrice_o);
                            else if (amazonPrice_o < amazonPrice_n)
                                message = string.Format(
        "「{0}」のAmazon.co.jpでの価格が上がりました。\n\r{1:C} → {2:C}\n\r(+{3:F2}%)",
        title, amazonPrice_o, amazonPrice_n, (amazonPrice_n - amazonPrice_o) * 100.0 / (double)amazonPrice_o);
                        }
                        break;
                }

                // This is called even when message is null, because the enqueue method ignores
                // empty messages itself.
                EnqueueBalloonTipMessage(message, asin + e.Name.ToString());
            }
        }

        /// <summary>
        /// A message is dropped when the balloon now open already shows the same key. Add throws
        /// ArgumentException for a key that is already queued, and that exception is swallowed. So
        /// while an entry waits, the first queued text for a key wins and later changes to the same
        /// field are lost.
        /// </summary>
        void EnqueueBalloonTipMessage(string message, string key)
        {
            if (!string.IsNullOrEmpty(message) && !string.IsNullOrEmpty(key))
            {
                bool enqueue = true;

                // _balloon.Tag holds the key of the message on display; the dequeue step sets it.
                if (_balloon != null && !_balloon.IsDisposed)
                    if (key == _balloon.Tag as string)
                        enqueue = false;

                if(enqueue)
                try
                {
                    _messageQueue.Add(key, message);
                }
                catch (ArgumentException) { }

                // The sound plays only when this message starts an empty queue and no balloon is
                // showing, so a burst of changes beeps once. Mono has no winmm: no sound there.
                if (MySettings.Instance.EnableBalloon && _messageQueue.Count == 1 && Type.GetType("Mono.Runtime") == null)
                    if (_balloon == null || _balloon.IsDisposed)
                        NativeMethods.PlaySound("MailBeep", IntPtr.Zero, NativeMethods.PlaySoundFlags.SND_ASYNC | NativeMethods.PlaySoundFlags.SND_NODEFAULT | NativeMethods.PlaySoundFlags.SND_ALIAS);

                // Dequeue does nothing while a balloon is still open. The queued message then
                // waits for that balloon's Disposed handler.
                DequeueBalloonTipMessage();
            }
        }

        /// <summary>
        /// Runs only when no live balloon exists. It removes entries from the first one the
        /// dictionary enumeration yields, not in any guaranteed order. It keeps going until it
        /// finds a non-empty message or the queue is empty, then builds and shows one balloon for
        /// that message.
        /// </summary>
        void DequeueBalloonTipMessage()
        {
            if (_messageQueue.Count > 0)
            {
                if (_balloon == null || _balloon.IsDisposed)
                {
                    if (_balloon != null)
                        _balloon.Dispose();

                    string message = null;
                    string asinKey = null;
                    // The foreach breaks after one item, just to read an arbitrary first entry.
                    // Enqueue never stores empty messages, so this loop normally ends after one
                    // removal.
                    while (_messageQueue.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> kvp in _messageQueue)
                        {
                            asinKey = kvp.Key;
                            message = kvp.Value;
                            break;
                        }
                        _messageQueue.Remove(asinKey);

                        if (!string.IsNullOrEmpty(message))
                            break;
                    }
                    // With balloons turned off, or under Mono (the balloon is a Win32 window), the
                    // dequeued message is still consumed and simply dropped.
                    if (MySettings.Instance.EnableBalloon && !string.IsNullOrEmpty(message) && Type.GetType("Mono.Runtime") == null)
                    {
                        _balloon = new BalloonToolTip();
                        _balloon.Title = MySettings.ApplicationVersionTitle;

                        _balloon.Icon = ToolTipIcon.Info;
                        _balloon.Text = message;

                        _balloon.IsPositionAbsolute = false;

                        // Storing the key lets Enqueue suppress repeats of the message now on
                        // screen.
                        _balloon.Tag = asinKey;

                        // Chaining the next dequeue to Disposed makes the balloons appear one
                        // after another. Each closing balloon pulls the next queued message.
                        _balloon.Disposed += delegate(object sender, EventArgs e)
                        {
                            DequeueBalloonTipMessage();
                        };

                        // Looks up the Win32 taskbar, its notification area and the clock inside
                        // it. Each FindWindowEx searches under the handle found before it.
                        IntPtr[] wnd = new IntPtr[]
                        {
                            NativeMethods.FindWindow("Shell_TrayWnd", IntPtr.Zero),
                            IntPtr.Zero,
                            IntPtr.Zero
                        };
                        wnd[1] = NativeMethods.FindWindowEx(wnd[0], IntPtr.Zero, "TrayNotifyWnd", IntPtr.Zero);
                        wnd[2] = NativeMethods.FindWindowEx(wnd[1], IntPtr.Zero, "TrayClockWClass", IntPtr.Zero);

                        // Anchor choice in order of preference: the clock with TopLeft alignment,
                        // then the taskbar, then the notification area with TopRight, and the
                        // desktop window with BottomLeft as the last resort.
                        if (wnd[2] != IntPtr.Zero)
                        {
                            _balloon.Alignment = ContentAlignment.TopLeft;
                            _balloon.Show(wnd[2]);
                            return;
                        }
                        _balloon.Alignment = ContentAlignment.TopRight;
                        if (wnd[0] != IntPtr.Zero)
                        {
                            _balloon.Show(wnd[0]);
                            return;
                        }
                        else if (wnd[1] != IntPtr.Zero)
                        {
                            _balloon.Show(wnd[1]);
                            return;
                        }
                        _balloon.Alignment = ContentAlignment.BottomLeft;
                        _balloon.Show(NativeMethods.GetDesktopWindow());
                    }

                }
            }
        }
        #endregion

        #region EVENT@TagListBookFolder
        /// <summary>
        /// Deletes the removed tag word from every Items row whose Tag contains it. A failure
        /// offers to retry the whole update, and Cancel vetoes the removal through e.Cancel. The
        /// item list is refreshed after the loop whether the update succeeded or was cancelled.
        /// </summary>
        void TagFolder_TagItemRemoving(object sender, TagListBookFolder.TagItemCancelEventArgs e)
        {
            if (!e.Cancel)
            {
                string tag = e.Items.Tag;
                while (true)
                {
                    try
                    {
                        // The builder is given the LIKE wildcards '_' and '%'. Its FormatRegular
                        // output goes into the LIKE pattern below, while InStr receives the raw
                        // tag.
                        WhereStringBuilder rw = new WhereStringBuilder(new char[] { '_', '%' });
                        DbConnection con = MySettings.Instance.WriteConnection;
                        using (DbCommand cmd = con.CreateCommand())
                        {
                            // Tag is padded with spaces so every word has a space on both sides.
                            // InStr (textual compare) finds p, the start of " tag ". Mid(s,1,p)
                            // keeps everything up to its leading space, and Mid(s,p+len) resumes
                            // at its trailing space. Example: Tag "a b c", tag "b": s=" a b c ",
                            // p=3, len=3, giving " a " + "c " then Trim, "a c". Only the first
                            // match in each row is removed.
                            cmd.CommandText =
                    "UPDATE [Items] SET Tag = " +
                    "Trim(Mid(' '+Tag+' ',1,InStr(1,' '+Tag+' ',?,1))+" +
                    "Mid(' '+Tag+' ',InStr(1,' '+Tag+' ',?,1)+?))  " +
                    "WHERE ' '+Tag+' ' LIKE(?)";
                            // The parameters are positional '?' markers, so their order must match
                            // the SQL: search text, search text, its length, LIKE pattern.
                            for (int i = 0; i != 4; i++)
                                cmd.Parameters.Add(cmd.CreateParameter());

                            cmd.Parameters[0].DbType = DbType.String;
                            cmd.Parameters[1].DbType = DbType.String;
                            cmd.Parameters[2].DbType = DbType.Int32;
                            cmd.Parameters[3].DbType = DbType.String;

                            cmd.Parameters[0].Value = " " + tag + " ";
                            cmd.Parameters[1].Value = " " + tag + " ";
                            cmd.Parameters[2].Value = (" " + tag + " ").Length;
                            // "% tag %" against the padded Tag matches the tag only as a whole
                            // word, never as part of a longer tag.
                            cmd.Parameters[3].Value = "% " + rw.FormatRegular(tag) + " %";

                            cmd.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {
                        // OK loops back and runs the whole update again; Cancel sets e.Cancel so
                        // the folder keeps the tag.
                        if (DialogResult.OK ==
                            MessageBox.Show("タグを削除出来ませんでした｡\r\n" + ex.Message + "\r\n再実行しますか?",
                            "エラー",
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Error))
                            continue;
                        else
                            e.Cancel = true;
                    }
                    break;
                }

                this.RefreshItemList();
            }
        }

        void TagFolder_TagItemRemoved(object sender, TagListBookFolder.TagItemEventArgs e)
        {

        }
        /// <summary>
        /// Renames a tag in every row that has it, with the same retry or cancel dialog as removal.
        /// When the regular forms of the two names differ, it runs two updates, so a row that
        /// already has the new tag does not get it twice. When the regular forms are equal, one
        /// update replaces the old word in place in every row.
        /// </summary>
        void TagFolder_TagItemTitleChanging(object sender, TagListBookFolder.TagTextChangingEventArgs e)
        {
            // Runs only for a real title change that no earlier handler has cancelled. The old tag
            // text is taken from e.Items.Tag.
            if (e.Title != e.Items.Title && !e.Cancel)
            {
                string tag_new = e.Title;
                string tag_old = e.Items.Tag;
                while (true)
                {
                    try
                    {
                        DbConnection con = MySettings.Instance.WriteConnection;
                        using (DbCommand cmd = con.CreateCommand())
                        {
                            WhereStringBuilder rw = new WhereStringBuilder(new char[] { '_', '%' });

                            if (TagTextBuilder.TagTextRegular(tag_new) != TagTextBuilder.TagTextRegular(tag_old))
                            {
                                // Same splice as in removal, but with "new " inserted between the
                                // two halves. Example: Tag "a b c", old "b", new "x": " a " + "x "
                                // + "c ", trimmed to "a x c". It only touches rows that have the
                                // old tag and lack the new one.
                                cmd.CommandText =
                        "UPDATE [Items] SET Tag = " +
                        "Trim(Mid(' '+Tag+' ',1,InStr(1,' '+Tag+' ',?,1))+?+" +
                        "Mid(' '+Tag+' ',InStr(1,' '+Tag+' ',?,1)+?))  " +
                        "WHERE (' '+Tag+' ' LIKE(?))AND NOT(' '+Tag+' ' LIKE(?))";

                                for (int i = 0; i != 6; i++)
                                    cmd.Parameters.Add(cmd.CreateParameter());

                                cmd.Parameters[0].DbType = DbType.String;
                                cmd.Parameters[1].DbType = DbType.String;
                                cmd.Parameters[2].DbType = DbType.String;
                                cmd.Parameters[3].DbType = DbType.Int32;
                                cmd.Parameters[4].DbType = DbType.String;
                                cmd.Parameters[5].DbType = DbType.String;

                                cmd.Parameters[0].Value = " " + tag_old + " ";
                                cmd.Parameters[1].Value = tag_new + " ";
                                cmd.Parameters[2].Value = " " + tag_old + " ";
                                cmd.Parameters[3].Value = (" " + tag_old + " ").Length;
                                cmd.Parameters[4].Value = "% " + rw.FormatRegular(tag_old) + " %";
                                cmd.Parameters[5].Value = "% " + rw.FormatRegular(tag_new) + " %";
                                cmd.ExecuteNonQuery();

                                // Second pass over rows that still have both tags: the old word is
                                // removed, leaving the new one once. Rows changed by the first
                                // pass no longer contain the old tag, so they are skipped here.
                                cmd.CommandText =
                        "UPDATE [Items] SET Tag = " +
                        "Trim(Mid(' '+Tag+' ',1,InStr(1,' '+Tag+' ',?,1))+" +
                        "Mid(' '+Tag+' ',InStr(1,' '+Tag+' ',?,1)+?))  " +
                        "WHERE (' '+Tag+' ' LIKE(?))AND (' '+Tag+' ' LIKE(?))";

                                // The same command object is reused, so the six parameters of the
                                // first statement must be cleared before the five of this one are
                                // added.
                                cmd.Parameters.Clear();
                                for (int i = 0; i != 5; i++)
                                    cmd.Parameters.Add(cmd.CreateParameter());

                                cmd.Parameters[0].DbType = DbType.String;
                                cmd.Parameters[1].DbType = DbType.String;
                                cmd.Parameters[2].DbType = DbType.Int32;
                                cmd.Parameters[3].DbType = DbType.String;
                                cmd.Parameters[4].DbType = DbType.String;

                                cmd.Parameters[0].Value = " " + tag_old + " ";
                                cmd.Parameters[1].Value = " " + tag_old + " ";
                                cmd.Parameters[2].Value = (" " + tag_old + " ").Length;
                                cmd.Parameters[3].Value = "% " + rw.FormatRegular(tag_old) + " %";
                                cmd.Parameters[4].Value = "% " + rw.FormatRegular(tag_new) + " %";
                                cmd.ExecuteNonQuery();
                            }
                            else
                            {
                                // The names share a regular form, so a row cannot already hold the
                                // new one as a separate tag. Every row with the old word gets it
                                // replaced in place.
                                cmd.CommandText =
                        "UPDATE [Items] SET Tag = " +
                        "Trim(Mid(' '+Tag+' ',1,InStr(1,' '+Tag+' ',?,1))+?+" +
                        "Mid(' '+Tag+' ',InStr(1,' '+Tag+' ',?,1)+?))  " +
                        "WHERE ' '+Tag+' ' LIKE(?)";

                                for (int i = 0; i != 5; i++)
                                    cmd.Parameters.Add(cmd.CreateParameter());

                                cmd.Parameters[0].DbType = DbType.String;
                                cmd.Parameters[1].DbType = DbType.String;
                                cmd.Parameters[2].DbType = DbType.String;
                                cmd.Parameters[3].DbType = DbType.Int32;
                                cmd.Parameters[4].DbType = DbType.String;

                                cmd.Parameters[0].Value = " " + tag_old + " ";
                                cmd.Parameters[1].Value = tag_new + " ";
                                cmd.Parameters[2].Value = " " + tag_old + " ";
                                cmd.Parameters[3].Value = (" " + tag_old + " ").Length;
                                cmd.Parameters[4].Value = "% " + rw.FormatRegular(tag_old) + " %";
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (DialogResult.OK ==
                            MessageBox.Show("タグを変更出来ませんでした｡\r\n" + ex.Message + "\r\n再実行しますか?",
                            "エラー",
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Error))
                            continue;
                        else
                            e.Cancel = true;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// The list is refreshed only when the folder title really changed, matching the condition
        /// under which the rows were rewritten.
        /// </summary>
        void TagFolder_TagItemTitleChanged(object sender, TagListBookFolder.TagTextChangedEventArgs e)
        {
            if (e.Title != e.Items.Title)
                this.RefreshItemList();
        }
        #endregion
        #region EVENT@treeView
        /// <summary>
        /// Follows labels from index down through nodes, matching Text exactly and taking the first
        /// match at each level. With a non-null defNode, each matched node becomes the new default,
        /// so a missing segment returns the deepest match. With null it returns null. Example:
        /// "A\B\C" where only A and B exist returns B in near mode and null otherwise. The while
        /// runs at most once.
        /// </summary>
        private TreeNode GetPathNode(string[] labels, int index, TreeNodeCollection nodes, TreeNode defNode)
        {
            while (labels.Length != index)
            {

                foreach (TreeNode node in nodes)
                {
                    if (node.Text == labels[index])
                    {
                        index++;
                        if (index == labels.Length)
                            return node;
                        return GetPathNode(labels, index, node.Nodes, defNode == null ? null : node);
                    }
                }

                break;
            }

            return defNode;
        }

        /// <summary>
        /// Splitting drops empty segments, so "\A\\B\" finds the same node as "A\B". Near mode
        /// falls back to _rootBookFolder; exact mode returns null for an empty or unmatched path.
        /// </summary>
        private TreeNode GetPathNode(string path, bool near)
        {
            if (!string.IsNullOrEmpty(path))
                return GetPathNode(path.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries), 0, treeView.Nodes, near ? _rootBookFolder : null);

            if (!near)
                return null;

            return _rootBookFolder;
        }
        /// <summary>
        /// Owner-draws each node and casts it to BaseBookItems, so the tree may only hold such
        /// nodes. System nodes use the underlined font. A focused selection uses highlight colours
        /// and an unfocused one the InactiveBorder back colour. Updating nodes always get orange
        /// text, even when selected. A non-empty SubText is drawn in parentheses just to the right
        /// of the label.
        /// </summary>
        private void treeView1_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            BaseBookItems node = (BaseBookItems)e.Node;

            TreeNodeStates states = e.State;

            Graphics g = e.Graphics;
            TreeNode n = e.Node;
            Rectangle bounds = e.Node.Bounds;
            Font font = n.TreeView.Font;

            if (node.IsSystem)
                font = TreeViewUnderlineFont;


            bool nodeSelected = ((states & TreeNodeStates.Selected) == TreeNodeStates.Selected);
            bool focused = (e.State & TreeNodeStates.Focused) != 0;
            bool update = node.IsUpdate;

            // Highlight text is used only when the node is both selected and focused; otherwise
            // the node's own fore colour, falling back to the tree's.
            Color foreColor =
                nodeSelected && focused == true ?
                SystemColors.HighlightText :
                n.ForeColor != Color.Empty ?
                n.ForeColor :
                n.TreeView.ForeColor;

            if (update)
                foreColor = Color.Orange;
            Color backColor =
                nodeSelected ?
                    focused ?
                        SystemColors.Highlight :
                        SystemColors.InactiveBorder :
                n.BackColor != Color.Empty ?
                n.BackColor :
                n.TreeView.BackColor;

            using (Brush b = new SolidBrush(backColor))
                g.FillRectangle(b, bounds);

            if (focused)
                ControlPaint.DrawFocusRectangle(g, bounds, foreColor, SystemColors.Highlight);

            TextRenderer.DrawText(g, e.Node.Text, font, bounds, foreColor, TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter);

            string text = node.SubText;
            Color nodeSubTextForeColor = node.SubTextColor;
            if (!string.IsNullOrEmpty(text))
            {
                text = string.Format("({0})", text);
                // The width is measured with the label font, underlined for system nodes, before
                // the font is reset to the tree font for drawing the sub text.
                Size text_Size = TextRenderer.MeasureText(text, font);

                font = n.TreeView.Font;
                // The sub text starts at the right edge of the label bounds, in a box exactly as
                // wide as the measured text.
                bounds = new Rectangle(bounds.X + bounds.Width, bounds.Y, text_Size.Width, bounds.Height);
                TextRenderer.DrawText(g, text, font, bounds, nodeSubTextForeColor, SystemColors.Window, TextFormatFlags.VerticalCenter);
            }
        }

        /// <summary>
        /// The node is stored under the TreeNode type's full name, which is the format
        /// GetDataPresent(typeof(TreeNode)) checks in DragOver and DragDrop.
        /// </summary>
        private void treeView1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode t = e.Item as TreeNode;
            if (t != null)
                treeView.DoDragDrop(new DataObject(typeof(TreeNode).FullName, t), DragDropEffects.Move);
        }

        /// <summary>
        /// Tree nodes move and DataRow arrays copy; anything else, or no node under the cursor, is
        /// refused. The node under the cursor is selected while dragging, so the target shows.
        /// Moving over empty space clears the selection.
        /// </summary>
        private void treeView1_DragOver(object sender, DragEventArgs e)
        {
            Point mPoint = treeView.PointToClient(Cursor.Position);

            TreeNode t = treeView.GetNodeAt(mPoint);

            if (t != null)
            {
                if (e.Data.GetDataPresent(typeof(TreeNode)))
                    e.Effect = DragDropEffects.Move;
                else if (e.Data.GetDataPresent(typeof(DataRow[])))
                    e.Effect = DragDropEffects.Copy;
                else
                    e.Effect = DragDropEffects.None;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }

            if (treeView.SelectedNode == t)
            {
                // If the cursor rests on the selected node for more than 250 ms, a hidden
                // neighbour is selected so the tree scrolls. Otherwise the node is expanded. Over
                // an empty area with no node selected there is no node to act on.
                if (t != null && _preTreeViewDragPosition == mPoint && Environment.TickCount - _preTreeViewDragPositionTick > 250)
                {
                    if (t.PrevVisibleNode != null && !t.PrevVisibleNode.IsVisible)
                        treeView.SelectedNode = t.PrevVisibleNode;
                    else if (t.NextVisibleNode != null && !t.NextVisibleNode.IsVisible)
                        treeView.SelectedNode = t.NextVisibleNode;
                    else
                        t.Expand();
                }
            }
            else
            {
                treeView.SelectedNode = t;
            }
            // The tick is reset only when the cursor moves, so the 250 ms test measures how long
            // it has stayed still. Example: still since tick 1000, a DragOver at 1300 acts, and
            // later ones keep acting until it moves.
            if (_preTreeViewDragPosition != mPoint)
            {
                _preTreeViewDragPosition = mPoint;
                _preTreeViewDragPositionTick = Environment.TickCount;
            }
        }

        /// <summary>
        /// Re-runs DragOver first so the selection and effect match the drop point. Errors other
        /// than per-row insert failures are shown in an error dialog.
        /// </summary>
        private void treeView1_DragDrop(object sender, DragEventArgs e)
        {
            treeView1_DragOver(sender, e);

            try
            {
                Point mPoint = treeView.PointToClient(Cursor.Position);

                BaseBookItems target = (BaseBookItems)treeView.GetNodeAt(mPoint);

                if (target != null)
                {
                    if (e.Data.GetDataPresent(typeof(TreeNode)))
                    {
                        TreeNode t = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                        BaseBookItems source = (BaseBookItems)t;

                        // Dropping a node onto itself does nothing. Otherwise it is moved under
                        // the target and selected again.
                        if (!object.ReferenceEquals(source, target))
                        {
                            source.MoveTo(target);

                            treeView.SelectedNode = source;
                        }
                    }
                    else if (e.Data.GetDataPresent(typeof(DataRow[])))
                    {
                        DataRow[] inserts = e.Data.GetData(typeof(DataRow[])) as DataRow[];

                        // Each row is added on its own and its failure is ignored, so one bad row
                        // does not stop the rest.
                        foreach (DataRow insert in inserts)
                        {
                            try
                            {
                                target.AddItem(insert);
                            }
                            catch { }
                        }
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch (Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
            }
        }

        /// <summary>
        /// Writes the edited text to the node's Title. An ArgumentNullException cancels the edit
        /// silently, and any other error shows a dialog and cancels it too, so the tree keeps the
        /// old label.
        /// </summary>
        private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                BaseBookItems items = (BaseBookItems)e.Node;

                items.Title = e.Label;
            }
            catch (ArgumentNullException)
            {
                e.CancelEdit = true;
            }
            catch (Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
                e.CancelEdit = true;
            }
        }
        /// <summary>
        /// Acts only when the cursor is on a node's label, not on the expander or blank row space.
        /// Any button selects the node; only the left button also loads it into a tab, with the
        /// CreateTab_Tree setting in the flag that the Tab and NewTab menu items pass as false and
        /// true.
        /// </summary>
        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {


            try
            {
                TreeViewHitTestInfo info = treeView.HitTest(treeView.PointToClient(Cursor.Position));
                if (info != null)
                    if ((info.Location & TreeViewHitTestLocations.Label) == TreeViewHitTestLocations.Label)
                    {
                        treeView.SelectedNode = e.Node;
                        if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
                        {
                            BaseBookItems items = (BaseBookItems)e.Node;
                            TabLoadItems(items, MySettings.Instance.CreateTab_Tree);
                        }
                    }
            }
            catch (Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
            }
        }
        /// <summary>
        /// Enter opens the selected node in the same way a left click on its label does.
        /// </summary>
        private void treeView_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    BaseBookItems items = (BaseBookItems)treeView.SelectedNode;
                    TabLoadItems(items, MySettings.Instance.CreateTab_Tree);
                }
            }
            catch (Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
            }
        }
        /// <summary>
        /// A double click fetches items only for a node that has none yet; nodes that already hold
        /// items are left alone.
        /// </summary>
        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                BaseBookItems items = (BaseBookItems)e.Node;

                if (items.Items.Count == 0)
                    items.Update();
            }
            catch (Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
            }
        }

        #endregion
        #region EVENT@ContextMenu@TreeView
        /// <summary>
        /// The menu opens only when a node is selected. The Update and Schedule items take their
        /// text from the BookItemsMethodInfoAttribute on the node type's public Update and
        /// ScheduleUpdate methods, keep the &amp;U and &amp;S access keys, and are hidden when the
        /// attribute is absent. Both method names must resolve on every node type.
        /// </summary>
        private void contextMenuStrip_TreeView_Opening(object sender, CancelEventArgs e)
        {
            // MonoはNodeMouseClickより先にメニューを開くので、右クリックしたノードをここで選ぶ
            TreeViewHitTestInfo hit = treeView.HitTest(treeView.PointToClient(Cursor.Position));
            if (Type.GetType("Mono.Runtime") != null && (hit.Location & TreeViewHitTestLocations.Label) == TreeViewHitTestLocations.Label)
                treeView.SelectedNode = hit.Node;

            TreeNode n = treeView.SelectedNode;

            e.Cancel = n == null;
            if (!e.Cancel)
            {
                BaseBookItems items = (BaseBookItems)n;

                System.Reflection.MethodInfo mi = items.GetType().GetMethod("Update");
                BookItemsMethodInfoAttribute info = System.Attribute.GetCustomAttribute(mi, typeof(BookItemsMethodInfoAttribute)) as BookItemsMethodInfoAttribute;
                toolStripMenuItem_Update.Text = (info != null ? info.Info : "") + "(&U)";
                toolStripMenuItem_Update.Visible = info != null;

                mi = items.GetType().GetMethod("ScheduleUpdate");
                info = System.Attribute.GetCustomAttribute(mi, typeof(BookItemsMethodInfoAttribute)) as BookItemsMethodInfoAttribute;
                toolStripMenuItem_Schedule.Text = (info != null ? info.Info : "") + "(&S)";
                toolStripMenuItem_Schedule.Visible = info != null;


                // The save item shows as checked for nodes that are not temporary.
                toolStripMenuItem_TreeSave.Checked = !items.IsTemporaryItem;

                BookMenuExtension.Attach(items, contextMenuStrip_TreeView);
            }
        }

        /// <summary>
        /// Loads the selected node with the flag false, the same call the NewTab item makes with
        /// true.
        /// </summary>
        private void toolStripMenuItem_Tab_Click(object sender, EventArgs e)
        {
            try
            {
                BaseBookItems items = (BaseBookItems)treeView.SelectedNode;
                TabLoadItems(items, false);
            }
            catch (Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
            }

        }

        private void toolStripMenuItem_NewTab_Click(object sender, EventArgs e)
        {
            try
            {
                BaseBookItems items = (BaseBookItems)treeView.SelectedNode;
                TabLoadItems(items, true);
            }
            catch (Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
            }
        }

        /// <summary>
        /// Runs Update on the selected node directly, whatever its item count, unlike the
        /// double-click path.
        /// </summary>
        private void toolStripMenuItem_Update_Click(object sender, EventArgs e)
        {
            try
            {
                BaseBookItems items = (BaseBookItems)treeView.SelectedNode;

                items.Update();
            }
            catch (Exception ex)
            {
                MySettings.ShowErrorDialog(this, ex.Message);
            }
        }
        #endregion
    }
}
