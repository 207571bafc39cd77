namespace HondanaSan
{
    partial class ItemEditDialog
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label_EAN = new System.Windows.Forms.Label();
            this.textBox_EAN = new System.Windows.Forms.TextBox();
            this.label_Title = new System.Windows.Forms.Label();
            this.textBox_Title = new System.Windows.Forms.TextBox();
            this.label_Creater = new System.Windows.Forms.Label();
            this.textBox_Creater = new System.Windows.Forms.TextBox();
            this.label_Publisher = new System.Windows.Forms.Label();
            this.textBox_Publisher = new System.Windows.Forms.TextBox();
            this.label_PublicationDate = new System.Windows.Forms.Label();
            this.textBox_PublicationDate = new System.Windows.Forms.TextBox();
            this.label_Price = new System.Windows.Forms.Label();
            this.textBox_Price = new System.Windows.Forms.TextBox();
            this.label_Type = new System.Windows.Forms.Label();
            this.textBox_Type = new System.Windows.Forms.TextBox();
            this.label_DetailPageURL = new System.Windows.Forms.Label();
            this.textBox_DetailPageURL = new System.Windows.Forms.TextBox();
            this.label_Thumbnail = new System.Windows.Forms.Label();
            this.textBox_Thumbnail = new System.Windows.Forms.TextBox();
            this.label_AddDate = new System.Windows.Forms.Label();
            this.dateTimePicker_AddDate = new System.Windows.Forms.DateTimePicker();
            this.label_Tag = new System.Windows.Forms.Label();
            this.textBox_Tag = new System.Windows.Forms.TextBox();
            this.label_MemoText = new System.Windows.Forms.Label();
            this.textBox_MemoText = new System.Windows.Forms.TextBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_EAN
            // 
            this.label_EAN.AutoSize = true;
            this.label_EAN.Location = new System.Drawing.Point(12, 15);
            this.label_EAN.Name = "label_EAN";
            this.label_EAN.Text = "EAN:";
            // 
            // textBox_EAN
            // 
            this.textBox_EAN.Location = new System.Drawing.Point(90, 12);
            this.textBox_EAN.Name = "textBox_EAN";
            this.textBox_EAN.Size = new System.Drawing.Size(300, 19);
            this.textBox_EAN.TabIndex = 0;
            // 
            // label_Title
            // 
            this.label_Title.AutoSize = true;
            this.label_Title.Location = new System.Drawing.Point(12, 42);
            this.label_Title.Name = "label_Title";
            this.label_Title.Text = "タイトル:";
            // 
            // textBox_Title
            // 
            this.textBox_Title.Location = new System.Drawing.Point(90, 39);
            this.textBox_Title.Name = "textBox_Title";
            this.textBox_Title.Size = new System.Drawing.Size(300, 19);
            this.textBox_Title.TabIndex = 1;
            // 
            // label_Creater
            // 
            this.label_Creater.AutoSize = true;
            this.label_Creater.Location = new System.Drawing.Point(12, 69);
            this.label_Creater.Name = "label_Creater";
            this.label_Creater.Text = "作者:";
            // 
            // textBox_Creater
            // 
            this.textBox_Creater.Location = new System.Drawing.Point(90, 66);
            this.textBox_Creater.Name = "textBox_Creater";
            this.textBox_Creater.Size = new System.Drawing.Size(300, 19);
            this.textBox_Creater.TabIndex = 2;
            // 
            // label_Publisher
            // 
            this.label_Publisher.AutoSize = true;
            this.label_Publisher.Location = new System.Drawing.Point(12, 96);
            this.label_Publisher.Name = "label_Publisher";
            this.label_Publisher.Text = "出版社:";
            // 
            // textBox_Publisher
            // 
            this.textBox_Publisher.Location = new System.Drawing.Point(90, 93);
            this.textBox_Publisher.Name = "textBox_Publisher";
            this.textBox_Publisher.Size = new System.Drawing.Size(300, 19);
            this.textBox_Publisher.TabIndex = 3;
            // 
            // label_PublicationDate
            // 
            this.label_PublicationDate.AutoSize = true;
            this.label_PublicationDate.Location = new System.Drawing.Point(12, 123);
            this.label_PublicationDate.Name = "label_PublicationDate";
            this.label_PublicationDate.Text = "発売日:";
            // 
            // textBox_PublicationDate
            // 
            this.textBox_PublicationDate.Location = new System.Drawing.Point(90, 120);
            this.textBox_PublicationDate.Name = "textBox_PublicationDate";
            this.textBox_PublicationDate.Size = new System.Drawing.Size(300, 19);
            this.textBox_PublicationDate.TabIndex = 4;
            // 
            // label_Price
            // 
            this.label_Price.AutoSize = true;
            this.label_Price.Location = new System.Drawing.Point(12, 150);
            this.label_Price.Name = "label_Price";
            this.label_Price.Text = "価格:";
            // 
            // textBox_Price
            // 
            this.textBox_Price.Location = new System.Drawing.Point(90, 147);
            this.textBox_Price.Name = "textBox_Price";
            this.textBox_Price.Size = new System.Drawing.Size(300, 19);
            this.textBox_Price.TabIndex = 5;
            // 
            // label_Type
            // 
            this.label_Type.AutoSize = true;
            this.label_Type.Location = new System.Drawing.Point(12, 177);
            this.label_Type.Name = "label_Type";
            this.label_Type.Text = "種類:";
            // 
            // textBox_Type
            // 
            this.textBox_Type.Location = new System.Drawing.Point(90, 174);
            this.textBox_Type.Name = "textBox_Type";
            this.textBox_Type.Size = new System.Drawing.Size(300, 19);
            this.textBox_Type.TabIndex = 6;
            // 
            // label_DetailPageURL
            // 
            this.label_DetailPageURL.AutoSize = true;
            this.label_DetailPageURL.Location = new System.Drawing.Point(12, 204);
            this.label_DetailPageURL.Name = "label_DetailPageURL";
            this.label_DetailPageURL.Text = "詳細ページ:";
            // 
            // textBox_DetailPageURL
            // 
            this.textBox_DetailPageURL.Location = new System.Drawing.Point(90, 201);
            this.textBox_DetailPageURL.Name = "textBox_DetailPageURL";
            this.textBox_DetailPageURL.Size = new System.Drawing.Size(300, 19);
            this.textBox_DetailPageURL.TabIndex = 7;
            // 
            // label_Thumbnail
            // 
            this.label_Thumbnail.AutoSize = true;
            this.label_Thumbnail.Location = new System.Drawing.Point(12, 231);
            this.label_Thumbnail.Name = "label_Thumbnail";
            this.label_Thumbnail.Text = "画像URL:";
            // 
            // textBox_Thumbnail
            // 
            this.textBox_Thumbnail.Location = new System.Drawing.Point(90, 228);
            this.textBox_Thumbnail.Name = "textBox_Thumbnail";
            this.textBox_Thumbnail.Size = new System.Drawing.Size(300, 19);
            this.textBox_Thumbnail.TabIndex = 8;
            // 
            // label_AddDate
            // 
            this.label_AddDate.AutoSize = true;
            this.label_AddDate.Location = new System.Drawing.Point(12, 258);
            this.label_AddDate.Name = "label_AddDate";
            this.label_AddDate.Text = "登録日:";
            // 
            // dateTimePicker_AddDate
            // 
            this.dateTimePicker_AddDate.Location = new System.Drawing.Point(90, 255);
            this.dateTimePicker_AddDate.Name = "dateTimePicker_AddDate";
            this.dateTimePicker_AddDate.ShowCheckBox = true;
            this.dateTimePicker_AddDate.Size = new System.Drawing.Size(300, 19);
            this.dateTimePicker_AddDate.TabIndex = 9;
            // 
            // label_Tag
            // 
            this.label_Tag.AutoSize = true;
            this.label_Tag.Location = new System.Drawing.Point(12, 285);
            this.label_Tag.Name = "label_Tag";
            this.label_Tag.Text = "タグ:";
            // 
            // textBox_Tag
            // 
            this.textBox_Tag.Location = new System.Drawing.Point(90, 282);
            this.textBox_Tag.Name = "textBox_Tag";
            this.textBox_Tag.Size = new System.Drawing.Size(300, 19);
            this.textBox_Tag.TabIndex = 10;
            // 
            // label_MemoText
            // 
            this.label_MemoText.AutoSize = true;
            this.label_MemoText.Location = new System.Drawing.Point(12, 312);
            this.label_MemoText.Name = "label_MemoText";
            this.label_MemoText.Text = "メモ:";
            // 
            // textBox_MemoText
            // 
            this.textBox_MemoText.Location = new System.Drawing.Point(90, 309);
            this.textBox_MemoText.Name = "textBox_MemoText";
            this.textBox_MemoText.AcceptsReturn = true;
            this.textBox_MemoText.Multiline = true;
            this.textBox_MemoText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox_MemoText.Size = new System.Drawing.Size(300, 100);
            this.textBox_MemoText.TabIndex = 11;
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(234, 422);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 12;
            this.button_OK.Text = "OK";
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(315, 422);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 13;
            this.button_Cancel.Text = "キャンセル";
            // 
            // ItemEditDialog
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(402, 457);
            this.Controls.Add(this.label_EAN);
            this.Controls.Add(this.textBox_EAN);
            this.Controls.Add(this.label_Title);
            this.Controls.Add(this.textBox_Title);
            this.Controls.Add(this.label_Creater);
            this.Controls.Add(this.textBox_Creater);
            this.Controls.Add(this.label_Publisher);
            this.Controls.Add(this.textBox_Publisher);
            this.Controls.Add(this.label_PublicationDate);
            this.Controls.Add(this.textBox_PublicationDate);
            this.Controls.Add(this.label_Price);
            this.Controls.Add(this.textBox_Price);
            this.Controls.Add(this.label_Type);
            this.Controls.Add(this.textBox_Type);
            this.Controls.Add(this.label_DetailPageURL);
            this.Controls.Add(this.textBox_DetailPageURL);
            this.Controls.Add(this.label_Thumbnail);
            this.Controls.Add(this.textBox_Thumbnail);
            this.Controls.Add(this.label_AddDate);
            this.Controls.Add(this.dateTimePicker_AddDate);
            this.Controls.Add(this.label_Tag);
            this.Controls.Add(this.textBox_Tag);
            this.Controls.Add(this.label_MemoText);
            this.Controls.Add(this.textBox_MemoText);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ItemEditDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "アイテムの編集";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label_EAN;
        private System.Windows.Forms.TextBox textBox_EAN;
        private System.Windows.Forms.Label label_Title;
        private System.Windows.Forms.TextBox textBox_Title;
        private System.Windows.Forms.Label label_Creater;
        private System.Windows.Forms.TextBox textBox_Creater;
        private System.Windows.Forms.Label label_Publisher;
        private System.Windows.Forms.TextBox textBox_Publisher;
        private System.Windows.Forms.Label label_PublicationDate;
        private System.Windows.Forms.TextBox textBox_PublicationDate;
        private System.Windows.Forms.Label label_Price;
        private System.Windows.Forms.TextBox textBox_Price;
        private System.Windows.Forms.Label label_Type;
        private System.Windows.Forms.TextBox textBox_Type;
        private System.Windows.Forms.Label label_DetailPageURL;
        private System.Windows.Forms.TextBox textBox_DetailPageURL;
        private System.Windows.Forms.Label label_Thumbnail;
        private System.Windows.Forms.TextBox textBox_Thumbnail;
        private System.Windows.Forms.Label label_AddDate;
        private System.Windows.Forms.DateTimePicker dateTimePicker_AddDate;
        private System.Windows.Forms.Label label_Tag;
        private System.Windows.Forms.TextBox textBox_Tag;
        private System.Windows.Forms.Label label_MemoText;
        private System.Windows.Forms.TextBox textBox_MemoText;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
    }
}
