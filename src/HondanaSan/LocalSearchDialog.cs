/*
 * Collects a tag search from the user: the combo box offers the shelf's existing tags, two radio
 * buttons choose exact or partial matching, and a check box asks for a new tab, all read back
 * through properties after the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace HondanaSan
{
    /// <summary>
    /// 本棚のアイテムをタグで検索するダイアログです。
    /// </summary>
    public partial class LocalSearchDialog : Form
    {
        /// <summary>
        /// タグの候補を本棚のタグ一覧から取り込みます。
        /// </summary>
        /// <param name="root">本棚のルートフォルダを指定します。</param>
        public LocalSearchDialog(RootBookFolder root)
        {
            InitializeComponent();
            // Tags are copied once here, so tags added later do not appear until a new dialog is
            // built.
            foreach (string tag in root.TagListFolder.TagTexts)
                comboBox_SearchText.Items.Add(tag);
        }

        /// <summary>
        /// 検索するタグを取得します。
        /// </summary>
        public string SearchText
        {
            // Text, not SelectedItem, so a typed tag missing from the list is returned as well.
            get { return comboBox_SearchText.Text; }
        }

        /// <summary>
        /// 検索の種類を取得します。
        /// </summary>
        public SearchType SearchType
        {
            // Any state except the partial-match button checked maps to Tag.
            get { return radioButton_TagText.Checked ? SearchType.TagText : SearchType.Tag; }
        }

        /// <summary>
        /// 新しいタブで開くかどうかを取得します。
        /// </summary>
        public bool NewTab
        {
            get { return checkBox_NewTab.Checked; }
        }
    }
}
