namespace HondanaSan
{
    partial class VersionDialog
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
            this.label_Version = new System.Windows.Forms.Label();
            this.label_Copyright = new System.Windows.Forms.Label();
            this.linkLabel_HomePage = new System.Windows.Forms.LinkLabel();
            this.button_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_Version
            // 
            this.label_Version.AutoSize = true;
            this.label_Version.Location = new System.Drawing.Point(12, 15);
            this.label_Version.Name = "label_Version";
            // 
            // label_Copyright
            // 
            this.label_Copyright.AutoSize = true;
            this.label_Copyright.Location = new System.Drawing.Point(12, 40);
            this.label_Copyright.Name = "label_Copyright";
            // 
            // linkLabel_HomePage
            // 
            this.linkLabel_HomePage.AutoSize = true;
            this.linkLabel_HomePage.Location = new System.Drawing.Point(12, 65);
            this.linkLabel_HomePage.Name = "linkLabel_HomePage";
            this.linkLabel_HomePage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_HomePage_LinkClicked);
            // 
            // button_OK
            // 
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_OK.Location = new System.Drawing.Point(207, 95);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.Text = "OK";
            // 
            // VersionDialog
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_OK;
            this.ClientSize = new System.Drawing.Size(294, 130);
            this.Controls.Add(this.label_Version);
            this.Controls.Add(this.label_Copyright);
            this.Controls.Add(this.linkLabel_HomePage);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VersionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "バージョン情報";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label_Version;
        private System.Windows.Forms.Label label_Copyright;
        private System.Windows.Forms.LinkLabel linkLabel_HomePage;
        private System.Windows.Forms.Button button_OK;
    }
}
