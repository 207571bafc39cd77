namespace HondanaSan
{
    partial class LocalSearchDialog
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
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_SearchText = new System.Windows.Forms.ComboBox();
            this.radioButton_Tag = new System.Windows.Forms.RadioButton();
            this.radioButton_TagText = new System.Windows.Forms.RadioButton();
            this.checkBox_NewTab = new System.Windows.Forms.CheckBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "タグ:";
            // 
            // comboBox_SearchText
            // 
            this.comboBox_SearchText.Location = new System.Drawing.Point(60, 12);
            this.comboBox_SearchText.Name = "comboBox_SearchText";
            this.comboBox_SearchText.Size = new System.Drawing.Size(222, 20);
            this.comboBox_SearchText.TabIndex = 0;
            // 
            // radioButton_Tag
            // 
            this.radioButton_Tag.AutoSize = true;
            this.radioButton_Tag.Checked = true;
            this.radioButton_Tag.Location = new System.Drawing.Point(60, 40);
            this.radioButton_Tag.Name = "radioButton_Tag";
            this.radioButton_Tag.TabIndex = 1;
            this.radioButton_Tag.TabStop = true;
            this.radioButton_Tag.Text = "タグ検索";
            // 
            // radioButton_TagText
            // 
            this.radioButton_TagText.AutoSize = true;
            this.radioButton_TagText.Location = new System.Drawing.Point(160, 40);
            this.radioButton_TagText.Name = "radioButton_TagText";
            this.radioButton_TagText.TabIndex = 2;
            this.radioButton_TagText.Text = "タグ部分検索";
            // 
            // checkBox_NewTab
            // 
            this.checkBox_NewTab.AutoSize = true;
            this.checkBox_NewTab.Location = new System.Drawing.Point(60, 65);
            this.checkBox_NewTab.Name = "checkBox_NewTab";
            this.checkBox_NewTab.TabIndex = 3;
            this.checkBox_NewTab.Text = "新しいタブで開く";
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(126, 95);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.TabIndex = 4;
            this.button_OK.Text = "OK";
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(207, 95);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 5;
            this.button_Cancel.Text = "キャンセル";
            // 
            // LocalSearchDialog
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(294, 130);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox_SearchText);
            this.Controls.Add(this.radioButton_Tag);
            this.Controls.Add(this.radioButton_TagText);
            this.Controls.Add(this.checkBox_NewTab);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LocalSearchDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "本棚の検索";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox_SearchText;
        private System.Windows.Forms.RadioButton radioButton_Tag;
        private System.Windows.Forms.RadioButton radioButton_TagText;
        private System.Windows.Forms.CheckBox checkBox_NewTab;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
    }
}
