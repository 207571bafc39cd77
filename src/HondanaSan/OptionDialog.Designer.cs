namespace HondanaSan
{
    partial class OptionDialog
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage_Book = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label_DoubleClickAction = new System.Windows.Forms.Label();
            this.comboBox_DoubleClickAction = new System.Windows.Forms.ComboBox();
            this.label_DoubleClickMarketAction = new System.Windows.Forms.Label();
            this.comboBox_DoubleClickMarketAction = new System.Windows.Forms.ComboBox();
            this.checkBox_FirstAutoSelect = new System.Windows.Forms.CheckBox();
            this.checkBox_CreateTab_Tree = new System.Windows.Forms.CheckBox();
            this.checkBox_CreateTab_Search = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableBalloon = new System.Windows.Forms.CheckBox();
            this.tabPage_Schedule = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBox_StartUpSchedule = new System.Windows.Forms.CheckBox();
            this.label_ScheduleInterval = new System.Windows.Forms.Label();
            this.numericUpDown_ScheduleInterval = new System.Windows.Forms.NumericUpDown();
            this.label_AutoNewReleaseCheckItemCount = new System.Windows.Forms.Label();
            this.numericUpDown_AutoNewReleaseCheckItemCount = new System.Windows.Forms.NumericUpDown();
            this.checkBox_EnableItemCheckPublicationDateCheck = new System.Windows.Forms.CheckBox();
            this.tabPage_View = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBox_EnableSalesRankView = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableAverageRatingView = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableSellingPriceView = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableLoyaltyPointsView = new System.Windows.Forms.CheckBox();
            this.checkBox_EnablePercentageSavedView = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableAvailabilityView = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableQuantityOfStockView = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableLowestPriceView = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableLowestNewPriceView = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableLowestUsedPriceView = new System.Windows.Forms.CheckBox();
            this.tabPage_Check = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBox_EnableCreaterAutoTag = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableTypeAutoTag = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableSearchItemAutoTag = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableSellingPriceCheck = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableLowestPriceCheck = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableLowestNewPriceCheck = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableLowestUsedPriceCheck = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableTitleCheck = new System.Windows.Forms.CheckBox();
            this.checkBox_EnablePublicationDateCheck = new System.Windows.Forms.CheckBox();
            this.checkBox_EnableReleaseCheck = new System.Windows.Forms.CheckBox();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ScheduleInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_AutoNewReleaseCheckItemCount)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage_Book);
            this.tabControl1.Controls.Add(this.tabPage_Schedule);
            this.tabControl1.Controls.Add(this.tabPage_View);
            this.tabControl1.Controls.Add(this.tabPage_Check);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(360, 300);
            // 
            // tabPage_Book
            // 
            this.tabPage_Book.Controls.Add(this.flowLayoutPanel1);
            this.tabPage_Book.Name = "tabPage_Book";
            this.tabPage_Book.Text = "本棚";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Controls.Add(this.label_DoubleClickAction);
            this.flowLayoutPanel1.Controls.Add(this.comboBox_DoubleClickAction);
            this.flowLayoutPanel1.Controls.Add(this.label_DoubleClickMarketAction);
            this.flowLayoutPanel1.Controls.Add(this.comboBox_DoubleClickMarketAction);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_FirstAutoSelect);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_CreateTab_Tree);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_CreateTab_Search);
            this.flowLayoutPanel1.Controls.Add(this.checkBox_EnableBalloon);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.WrapContents = false;
            // 
            // label_DoubleClickAction
            // 
            this.label_DoubleClickAction.AutoSize = true;
            this.label_DoubleClickAction.Name = "label_DoubleClickAction";
            this.label_DoubleClickAction.Text = "タグのない本棚でのダブルクリック:";
            // 
            // comboBox_DoubleClickAction
            // 
            this.comboBox_DoubleClickAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_DoubleClickAction.Items.AddRange(new object[] {
            "ページを開く",
            "カートに入れる",
            "コピー"});
            this.comboBox_DoubleClickAction.Name = "comboBox_DoubleClickAction";
            this.comboBox_DoubleClickAction.Size = new System.Drawing.Size(150, 19);
            // 
            // label_DoubleClickMarketAction
            // 
            this.label_DoubleClickMarketAction.AutoSize = true;
            this.label_DoubleClickMarketAction.Name = "label_DoubleClickMarketAction";
            this.label_DoubleClickMarketAction.Text = "タグのある本棚でのダブルクリック:";
            // 
            // comboBox_DoubleClickMarketAction
            // 
            this.comboBox_DoubleClickMarketAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_DoubleClickMarketAction.Items.AddRange(new object[] {
            "ページを開く",
            "カートに入れる",
            "コピー"});
            this.comboBox_DoubleClickMarketAction.Name = "comboBox_DoubleClickMarketAction";
            this.comboBox_DoubleClickMarketAction.Size = new System.Drawing.Size(150, 19);
            // 
            // checkBox_FirstAutoSelect
            // 
            this.checkBox_FirstAutoSelect.AutoSize = true;
            this.checkBox_FirstAutoSelect.Name = "checkBox_FirstAutoSelect";
            this.checkBox_FirstAutoSelect.Text = "本棚を開いた時に一つ目のアイテムを選択する";
            // 
            // checkBox_CreateTab_Tree
            // 
            this.checkBox_CreateTab_Tree.AutoSize = true;
            this.checkBox_CreateTab_Tree.Name = "checkBox_CreateTab_Tree";
            this.checkBox_CreateTab_Tree.Text = "タグのある本棚で2つ目以降のタブを開く";
            // 
            // checkBox_CreateTab_Search
            // 
            this.checkBox_CreateTab_Search.AutoSize = true;
            this.checkBox_CreateTab_Search.Name = "checkBox_CreateTab_Search";
            this.checkBox_CreateTab_Search.Text = "タグのない本棚で2つ目以降のタブを開く";
            // 
            // checkBox_EnableBalloon
            // 
            this.checkBox_EnableBalloon.AutoSize = true;
            this.checkBox_EnableBalloon.Name = "checkBox_EnableBalloon";
            this.checkBox_EnableBalloon.Text = "タブの自動選択の完了をバルーンで知らせる";
            // 
            // tabPage_Schedule
            // 
            this.tabPage_Schedule.Controls.Add(this.flowLayoutPanel2);
            this.tabPage_Schedule.Name = "tabPage_Schedule";
            this.tabPage_Schedule.Text = "新刊チェック";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoScroll = true;
            this.flowLayoutPanel2.Controls.Add(this.checkBox_StartUpSchedule);
            this.flowLayoutPanel2.Controls.Add(this.label_ScheduleInterval);
            this.flowLayoutPanel2.Controls.Add(this.numericUpDown_ScheduleInterval);
            this.flowLayoutPanel2.Controls.Add(this.label_AutoNewReleaseCheckItemCount);
            this.flowLayoutPanel2.Controls.Add(this.numericUpDown_AutoNewReleaseCheckItemCount);
            this.flowLayoutPanel2.Controls.Add(this.checkBox_EnableItemCheckPublicationDateCheck);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.WrapContents = false;
            // 
            // checkBox_StartUpSchedule
            // 
            this.checkBox_StartUpSchedule.AutoSize = true;
            this.checkBox_StartUpSchedule.Name = "checkBox_StartUpSchedule";
            this.checkBox_StartUpSchedule.Text = "起動時に予約実行する";
            // 
            // label_ScheduleInterval
            // 
            this.label_ScheduleInterval.AutoSize = true;
            this.label_ScheduleInterval.Name = "label_ScheduleInterval";
            this.label_ScheduleInterval.Text = "カート通知しない間隔（時間）:";
            // 
            // numericUpDown_ScheduleInterval
            // 
            this.numericUpDown_ScheduleInterval.Maximum = new decimal(new int[] {
            8760,
            0,
            0,
            0});
            this.numericUpDown_ScheduleInterval.Name = "numericUpDown_ScheduleInterval";
            this.numericUpDown_ScheduleInterval.Size = new System.Drawing.Size(150, 19);
            // 
            // label_AutoNewReleaseCheckItemCount
            // 
            this.label_AutoNewReleaseCheckItemCount.AutoSize = true;
            this.label_AutoNewReleaseCheckItemCount.Name = "label_AutoNewReleaseCheckItemCount";
            this.label_AutoNewReleaseCheckItemCount.Text = "新刊発売予定日を調べる最大アイテム数:";
            // 
            // numericUpDown_AutoNewReleaseCheckItemCount
            // 
            this.numericUpDown_AutoNewReleaseCheckItemCount.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericUpDown_AutoNewReleaseCheckItemCount.Name = "numericUpDown_AutoNewReleaseCheckItemCount";
            this.numericUpDown_AutoNewReleaseCheckItemCount.Size = new System.Drawing.Size(150, 19);
            // 
            // checkBox_EnableItemCheckPublicationDateCheck
            // 
            this.checkBox_EnableItemCheckPublicationDateCheck.AutoSize = true;
            this.checkBox_EnableItemCheckPublicationDateCheck.Name = "checkBox_EnableItemCheckPublicationDateCheck";
            this.checkBox_EnableItemCheckPublicationDateCheck.Text = "アイテム更新時に発売日を調べる";
            // 
            // tabPage_View
            // 
            this.tabPage_View.Controls.Add(this.flowLayoutPanel3);
            this.tabPage_View.Name = "tabPage_View";
            this.tabPage_View.Text = "表示項目";
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.AutoScroll = true;
            this.flowLayoutPanel3.Controls.Add(this.checkBox_EnableSalesRankView);
            this.flowLayoutPanel3.Controls.Add(this.checkBox_EnableAverageRatingView);
            this.flowLayoutPanel3.Controls.Add(this.checkBox_EnableSellingPriceView);
            this.flowLayoutPanel3.Controls.Add(this.checkBox_EnableLoyaltyPointsView);
            this.flowLayoutPanel3.Controls.Add(this.checkBox_EnablePercentageSavedView);
            this.flowLayoutPanel3.Controls.Add(this.checkBox_EnableAvailabilityView);
            this.flowLayoutPanel3.Controls.Add(this.checkBox_EnableQuantityOfStockView);
            this.flowLayoutPanel3.Controls.Add(this.checkBox_EnableLowestPriceView);
            this.flowLayoutPanel3.Controls.Add(this.checkBox_EnableLowestNewPriceView);
            this.flowLayoutPanel3.Controls.Add(this.checkBox_EnableLowestUsedPriceView);
            this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.WrapContents = false;
            // 
            // checkBox_EnableSalesRankView
            // 
            this.checkBox_EnableSalesRankView.AutoSize = true;
            this.checkBox_EnableSalesRankView.Name = "checkBox_EnableSalesRankView";
            this.checkBox_EnableSalesRankView.Text = "売り上げランク";
            // 
            // checkBox_EnableAverageRatingView
            // 
            this.checkBox_EnableAverageRatingView.AutoSize = true;
            this.checkBox_EnableAverageRatingView.Name = "checkBox_EnableAverageRatingView";
            this.checkBox_EnableAverageRatingView.Text = "平均評価";
            // 
            // checkBox_EnableSellingPriceView
            // 
            this.checkBox_EnableSellingPriceView.AutoSize = true;
            this.checkBox_EnableSellingPriceView.Name = "checkBox_EnableSellingPriceView";
            this.checkBox_EnableSellingPriceView.Text = "売価";
            // 
            // checkBox_EnableLoyaltyPointsView
            // 
            this.checkBox_EnableLoyaltyPointsView.AutoSize = true;
            this.checkBox_EnableLoyaltyPointsView.Name = "checkBox_EnableLoyaltyPointsView";
            this.checkBox_EnableLoyaltyPointsView.Text = "ロイヤルティポイント";
            // 
            // checkBox_EnablePercentageSavedView
            // 
            this.checkBox_EnablePercentageSavedView.AutoSize = true;
            this.checkBox_EnablePercentageSavedView.Name = "checkBox_EnablePercentageSavedView";
            this.checkBox_EnablePercentageSavedView.Text = "割引率";
            // 
            // checkBox_EnableAvailabilityView
            // 
            this.checkBox_EnableAvailabilityView.AutoSize = true;
            this.checkBox_EnableAvailabilityView.Name = "checkBox_EnableAvailabilityView";
            this.checkBox_EnableAvailabilityView.Text = "供給状態";
            // 
            // checkBox_EnableQuantityOfStockView
            // 
            this.checkBox_EnableQuantityOfStockView.AutoSize = true;
            this.checkBox_EnableQuantityOfStockView.Name = "checkBox_EnableQuantityOfStockView";
            this.checkBox_EnableQuantityOfStockView.Text = "在庫数";
            // 
            // checkBox_EnableLowestPriceView
            // 
            this.checkBox_EnableLowestPriceView.AutoSize = true;
            this.checkBox_EnableLowestPriceView.Name = "checkBox_EnableLowestPriceView";
            this.checkBox_EnableLowestPriceView.Text = "最安値";
            // 
            // checkBox_EnableLowestNewPriceView
            // 
            this.checkBox_EnableLowestNewPriceView.AutoSize = true;
            this.checkBox_EnableLowestNewPriceView.Name = "checkBox_EnableLowestNewPriceView";
            this.checkBox_EnableLowestNewPriceView.Text = "最安値（新品）";
            // 
            // checkBox_EnableLowestUsedPriceView
            // 
            this.checkBox_EnableLowestUsedPriceView.AutoSize = true;
            this.checkBox_EnableLowestUsedPriceView.Name = "checkBox_EnableLowestUsedPriceView";
            this.checkBox_EnableLowestUsedPriceView.Text = "最安値（中古）";
            // 
            // tabPage_Check
            // 
            this.tabPage_Check.Controls.Add(this.flowLayoutPanel4);
            this.tabPage_Check.Name = "tabPage_Check";
            this.tabPage_Check.Text = "項目検査";
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.AutoScroll = true;
            this.flowLayoutPanel4.Controls.Add(this.checkBox_EnableCreaterAutoTag);
            this.flowLayoutPanel4.Controls.Add(this.checkBox_EnableTypeAutoTag);
            this.flowLayoutPanel4.Controls.Add(this.checkBox_EnableSearchItemAutoTag);
            this.flowLayoutPanel4.Controls.Add(this.checkBox_EnableSellingPriceCheck);
            this.flowLayoutPanel4.Controls.Add(this.checkBox_EnableLowestPriceCheck);
            this.flowLayoutPanel4.Controls.Add(this.checkBox_EnableLowestNewPriceCheck);
            this.flowLayoutPanel4.Controls.Add(this.checkBox_EnableLowestUsedPriceCheck);
            this.flowLayoutPanel4.Controls.Add(this.checkBox_EnableTitleCheck);
            this.flowLayoutPanel4.Controls.Add(this.checkBox_EnablePublicationDateCheck);
            this.flowLayoutPanel4.Controls.Add(this.checkBox_EnableReleaseCheck);
            this.flowLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel4.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.WrapContents = false;
            // 
            // checkBox_EnableCreaterAutoTag
            // 
            this.checkBox_EnableCreaterAutoTag.AutoSize = true;
            this.checkBox_EnableCreaterAutoTag.Name = "checkBox_EnableCreaterAutoTag";
            this.checkBox_EnableCreaterAutoTag.Text = "作者をタグに加える";
            // 
            // checkBox_EnableTypeAutoTag
            // 
            this.checkBox_EnableTypeAutoTag.AutoSize = true;
            this.checkBox_EnableTypeAutoTag.Name = "checkBox_EnableTypeAutoTag";
            this.checkBox_EnableTypeAutoTag.Text = "種類をタグに加える";
            // 
            // checkBox_EnableSearchItemAutoTag
            // 
            this.checkBox_EnableSearchItemAutoTag.AutoSize = true;
            this.checkBox_EnableSearchItemAutoTag.Name = "checkBox_EnableSearchItemAutoTag";
            this.checkBox_EnableSearchItemAutoTag.Text = "検索名をタグに加える";
            // 
            // checkBox_EnableSellingPriceCheck
            // 
            this.checkBox_EnableSellingPriceCheck.AutoSize = true;
            this.checkBox_EnableSellingPriceCheck.Name = "checkBox_EnableSellingPriceCheck";
            this.checkBox_EnableSellingPriceCheck.Text = "売価の変更を知らせる";
            // 
            // checkBox_EnableLowestPriceCheck
            // 
            this.checkBox_EnableLowestPriceCheck.AutoSize = true;
            this.checkBox_EnableLowestPriceCheck.Name = "checkBox_EnableLowestPriceCheck";
            this.checkBox_EnableLowestPriceCheck.Text = "最安値の変更を知らせる";
            // 
            // checkBox_EnableLowestNewPriceCheck
            // 
            this.checkBox_EnableLowestNewPriceCheck.AutoSize = true;
            this.checkBox_EnableLowestNewPriceCheck.Name = "checkBox_EnableLowestNewPriceCheck";
            this.checkBox_EnableLowestNewPriceCheck.Text = "最安値（新品）の変更を知らせる";
            // 
            // checkBox_EnableLowestUsedPriceCheck
            // 
            this.checkBox_EnableLowestUsedPriceCheck.AutoSize = true;
            this.checkBox_EnableLowestUsedPriceCheck.Name = "checkBox_EnableLowestUsedPriceCheck";
            this.checkBox_EnableLowestUsedPriceCheck.Text = "最安値（中古）の変更を知らせる";
            // 
            // checkBox_EnableTitleCheck
            // 
            this.checkBox_EnableTitleCheck.AutoSize = true;
            this.checkBox_EnableTitleCheck.Name = "checkBox_EnableTitleCheck";
            this.checkBox_EnableTitleCheck.Text = "タイトルの変更を知らせる";
            // 
            // checkBox_EnablePublicationDateCheck
            // 
            this.checkBox_EnablePublicationDateCheck.AutoSize = true;
            this.checkBox_EnablePublicationDateCheck.Name = "checkBox_EnablePublicationDateCheck";
            this.checkBox_EnablePublicationDateCheck.Text = "発売日の変更を知らせる";
            // 
            // checkBox_EnableReleaseCheck
            // 
            this.checkBox_EnableReleaseCheck.AutoSize = true;
            this.checkBox_EnableReleaseCheck.Name = "checkBox_EnableReleaseCheck";
            this.checkBox_EnableReleaseCheck.Text = "発売日の経過を知らせる";
            // 
            // button_OK
            // 
            this.button_OK.Location = new System.Drawing.Point(216, 322);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(75, 23);
            this.button_OK.Text = "OK";
            this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.Location = new System.Drawing.Point(297, 322);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.Text = "キャンセル";
            // 
            // OptionDialog
            // 
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(384, 357);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.button_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "オプション";
            this.Load += new System.EventHandler(this.OptionDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_ScheduleInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_AutoNewReleaseCheckItemCount)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage_Book;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label_DoubleClickAction;
        private System.Windows.Forms.ComboBox comboBox_DoubleClickAction;
        private System.Windows.Forms.Label label_DoubleClickMarketAction;
        private System.Windows.Forms.ComboBox comboBox_DoubleClickMarketAction;
        private System.Windows.Forms.CheckBox checkBox_FirstAutoSelect;
        private System.Windows.Forms.CheckBox checkBox_CreateTab_Tree;
        private System.Windows.Forms.CheckBox checkBox_CreateTab_Search;
        private System.Windows.Forms.CheckBox checkBox_EnableBalloon;
        private System.Windows.Forms.TabPage tabPage_Schedule;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.CheckBox checkBox_StartUpSchedule;
        private System.Windows.Forms.Label label_ScheduleInterval;
        private System.Windows.Forms.NumericUpDown numericUpDown_ScheduleInterval;
        private System.Windows.Forms.Label label_AutoNewReleaseCheckItemCount;
        private System.Windows.Forms.NumericUpDown numericUpDown_AutoNewReleaseCheckItemCount;
        private System.Windows.Forms.CheckBox checkBox_EnableItemCheckPublicationDateCheck;
        private System.Windows.Forms.TabPage tabPage_View;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.CheckBox checkBox_EnableSalesRankView;
        private System.Windows.Forms.CheckBox checkBox_EnableAverageRatingView;
        private System.Windows.Forms.CheckBox checkBox_EnableSellingPriceView;
        private System.Windows.Forms.CheckBox checkBox_EnableLoyaltyPointsView;
        private System.Windows.Forms.CheckBox checkBox_EnablePercentageSavedView;
        private System.Windows.Forms.CheckBox checkBox_EnableAvailabilityView;
        private System.Windows.Forms.CheckBox checkBox_EnableQuantityOfStockView;
        private System.Windows.Forms.CheckBox checkBox_EnableLowestPriceView;
        private System.Windows.Forms.CheckBox checkBox_EnableLowestNewPriceView;
        private System.Windows.Forms.CheckBox checkBox_EnableLowestUsedPriceView;
        private System.Windows.Forms.TabPage tabPage_Check;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private System.Windows.Forms.CheckBox checkBox_EnableCreaterAutoTag;
        private System.Windows.Forms.CheckBox checkBox_EnableTypeAutoTag;
        private System.Windows.Forms.CheckBox checkBox_EnableSearchItemAutoTag;
        private System.Windows.Forms.CheckBox checkBox_EnableSellingPriceCheck;
        private System.Windows.Forms.CheckBox checkBox_EnableLowestPriceCheck;
        private System.Windows.Forms.CheckBox checkBox_EnableLowestNewPriceCheck;
        private System.Windows.Forms.CheckBox checkBox_EnableLowestUsedPriceCheck;
        private System.Windows.Forms.CheckBox checkBox_EnableTitleCheck;
        private System.Windows.Forms.CheckBox checkBox_EnablePublicationDateCheck;
        private System.Windows.Forms.CheckBox checkBox_EnableReleaseCheck;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_Cancel;
    }
}
