/*
 * Wraps the designer's text boxes and date picker as typed properties, so a caller can fill in an
 * item, show the dialog and read the values back after OK. Two mode switches shape the form:
 * IsCreateItem sets the title and whether the EAN box accepts typing, and EnableEdit turns the
 * descriptive fields on or off. Most properties pass control text straight through, while price
 * and registration date convert to nullable values. The constructor must build the controls first,
 * since every property reads or writes them.
 */
using System;
using System.Windows.Forms;

namespace HondanaSan
{
    /// <summary>
    /// データベースアイテムを作成または編集するダイアログです。
    /// </summary>
    public partial class ItemEditDialog : Form
    {
        public ItemEditDialog()
        {
            InitializeComponent();
        }

        private bool _isCreateItem;
        /// <summary>
        /// 新規作成かどうかを取得または設定します。新規作成の時だけEANを入力できます。
        /// </summary>
        public bool IsCreateItem
        {
            get { return _isCreateItem; }
            set
            {
                _isCreateItem = value;
                Text = value ? "アイテムの新規作成" : "アイテムの編集";
                // ReadOnly rather than Enabled blocks typing while leaving the EAN selectable for
                // copying.
                textBox_EAN.ReadOnly = !value;
            }
        }

        private bool _enableEdit;
        /// <summary>
        /// タグとメモ以外の項目を編集できるかどうかを取得または設定します。
        /// </summary>
        public bool EnableEdit
        {
            get { return _enableEdit; }
            set
            {
                _enableEdit = value;
                // Tag and memo boxes are not in this array, so they stay editable whatever the
                // flag is; a new field must be added here to follow it.
                foreach (Control c in new Control[] { textBox_Title, textBox_Creater, textBox_Publisher, textBox_PublicationDate, textBox_Price, textBox_Type, textBox_DetailPageURL, textBox_Thumbnail, dateTimePicker_AddDate })
                    c.Enabled = value;
            }
        }

        #region 項目
        public string ItemEAN
        {
            get { return textBox_EAN.Text; }
            set { textBox_EAN.Text = value; }
        }
        public string ItemTitle
        {
            get { return textBox_Title.Text; }
            set { textBox_Title.Text = value; }
        }
        public string ItemCreater
        {
            get { return textBox_Creater.Text; }
            set { textBox_Creater.Text = value; }
        }
        public string ItemPublisher
        {
            get { return textBox_Publisher.Text; }
            set { textBox_Publisher.Text = value; }
        }
        public string ItemPublicationDate
        {
            get { return textBox_PublicationDate.Text; }
            set { textBox_PublicationDate.Text = value; }
        }
        /// <summary>
        /// 価格を取得または設定します。数値でなければnullです。
        /// </summary>
        public int? ItemPrice
        {
            get
            {
                int price;
                // TryParse fails on empty, non-numeric or out-of-range text, so "" or "1,200" give
                // null while " 980 " gives 980.
                return int.TryParse(textBox_Price.Text, out price) ? price : (int?)null;
            }
            // A null price clears the box, so it reads back as null through the getter.
            set { textBox_Price.Text = value.HasValue ? value.ToString() : string.Empty; }
        }
        public string ItemType
        {
            get { return textBox_Type.Text; }
            set { textBox_Type.Text = value; }
        }
        public string ItemDetailPageURL
        {
            get { return textBox_DetailPageURL.Text; }
            set { textBox_DetailPageURL.Text = value; }
        }
        public string ItemThumbnail
        {
            get { return textBox_Thumbnail.Text; }
            set { textBox_Thumbnail.Text = value; }
        }
        /// <summary>
        /// 登録日を取得または設定します。チェックがなければnullです。
        /// </summary>
        public DateTime? ItemAddDate
        {
            // An unchecked picker yields null even though it still shows a date.
            get { return dateTimePicker_AddDate.Checked ? dateTimePicker_AddDate.Value : (DateTime?)null; }
            set
            {
                // Only a real date is written to Value, so null keeps the last shown date and just
                // clears the check; a date outside the picker's MinDate to MaxDate range throws
                // ArgumentOutOfRangeException.
                if (value.HasValue)
                    dateTimePicker_AddDate.Value = value.Value;
                dateTimePicker_AddDate.Checked = value.HasValue;
            }
        }
        public string ItemTag
        {
            get { return textBox_Tag.Text; }
            set { textBox_Tag.Text = value; }
        }
        public string ItemMemoText
        {
            get { return textBox_MemoText.Text; }
            set { textBox_MemoText.Text = value; }
        }
        #endregion
    }
}
