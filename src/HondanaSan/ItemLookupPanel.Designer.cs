namespace HondanaSan {
	partial class ItemLookupPanel {
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 使用されているリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemLookupPanel));
			this.contextMenuStrip_Copy = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem_Copy = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip_Market = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem_MarketCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_MarketCart = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_MarketOpenPage = new System.Windows.Forms.ToolStripMenuItem();
			this.dataSet1 = new System.Data.DataSet();
			this.dataTable_Review = new System.Data.DataTable();
			this.dataColumn1 = new System.Data.DataColumn();
			this.dataColumn2 = new System.Data.DataColumn();
			this.dataColumn3 = new System.Data.DataColumn();
			this.dataColumn4 = new System.Data.DataColumn();
			this.dataColumn5 = new System.Data.DataColumn();
			this.dataColumn6 = new System.Data.DataColumn();
			this.dataColumn7 = new System.Data.DataColumn();
			this.dataTable_Market = new System.Data.DataTable();
			this.dataColumn8 = new System.Data.DataColumn();
			this.dataColumn9 = new System.Data.DataColumn();
			this.dataColumn10 = new System.Data.DataColumn();
			this.dataColumn11 = new System.Data.DataColumn();
			this.dataColumn12 = new System.Data.DataColumn();
			this.dataColumn13 = new System.Data.DataColumn();
			this.dataColumn14 = new System.Data.DataColumn();
			this.dataColumn15 = new System.Data.DataColumn();
			this.dataColumn16 = new System.Data.DataColumn();
			this.dataColumn17 = new System.Data.DataColumn();
			this.dataColumn18 = new System.Data.DataColumn();
			this.dataColumn19 = new System.Data.DataColumn();
			this.dataColumn20 = new System.Data.DataColumn();
			this.dataColumn21 = new System.Data.DataColumn();
			this.dataColumn22 = new System.Data.DataColumn();
			this.bindingSource_Review = new System.Windows.Forms.BindingSource(this.components);
			this.bindingSource_Market = new System.Windows.Forms.BindingSource(this.components);
			this.tabControl1 = new HondanaSan.BorderTabControl();
			this.tabPageImage = new System.Windows.Forms.TabPage();
			this.pictureViewer1 = new PictureViewer.PictureViewer();
			this.tabPageData = new System.Windows.Forms.TabPage();
			this.dataGridView_Data = new System.Windows.Forms.DataGridView();
			this.Column_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_Param = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tabPageReview = new System.Windows.Forms.TabPage();
			this.splitContainer_Review = new System.Windows.Forms.SplitContainer();
			this.dataGridView_Review = new System.Windows.Forms.DataGridView();
			this.summaryDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ratingDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dateDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.helpfulVotesDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.totalVotesDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.textBox_Review = new System.Windows.Forms.TextBox();
			this.tabPageMarket = new System.Windows.Forms.TabPage();
			this.splitContainer_Market = new System.Windows.Forms.SplitContainer();
			this.dataGridView_Market = new HondanaSan.DragableDataGridView();
			this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.priceDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.loyaltyPointsDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.quantityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.conditionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.availabilityDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.averageFeedbackRatingDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.totalFeedbackDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.textBox_Market = new System.Windows.Forms.TextBox();
			this.contextMenuStrip_Copy.SuspendLayout();
			this.contextMenuStrip_Market.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable_Review)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable_Market)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource_Review)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource_Market)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPageImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureViewer1)).BeginInit();
			this.tabPageData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView_Data)).BeginInit();
			this.tabPageReview.SuspendLayout();
			this.splitContainer_Review.Panel1.SuspendLayout();
			this.splitContainer_Review.Panel2.SuspendLayout();
			this.splitContainer_Review.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView_Review)).BeginInit();
			this.tabPageMarket.SuspendLayout();
			this.splitContainer_Market.Panel1.SuspendLayout();
			this.splitContainer_Market.Panel2.SuspendLayout();
			this.splitContainer_Market.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView_Market)).BeginInit();
			this.SuspendLayout();
			// 
			// contextMenuStrip_Copy
			// 
			this.contextMenuStrip_Copy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Copy});
			this.contextMenuStrip_Copy.Name = "contextMenuStrip_Copy";
			this.contextMenuStrip_Copy.Size = new System.Drawing.Size(171, 26);
			// 
			// toolStripMenuItem_Copy
			// 
			this.toolStripMenuItem_Copy.Name = "toolStripMenuItem_Copy";
			this.toolStripMenuItem_Copy.Size = new System.Drawing.Size(170, 22);
			this.toolStripMenuItem_Copy.Text = "この項目をコピー(&C)";
			this.toolStripMenuItem_Copy.Click += new System.EventHandler(this.toolStripMenuItem_Copy_Click);
			// 
			// contextMenuStrip_Market
			// 
			this.contextMenuStrip_Market.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_MarketCopy,
            this.toolStripMenuItem_MarketCart,
            this.toolStripMenuItem_MarketOpenPage});
			this.contextMenuStrip_Market.Name = "contextMenuStrip_Market";
			this.contextMenuStrip_Market.Size = new System.Drawing.Size(258, 70);
			// 
			// toolStripMenuItem_MarketCopy
			// 
			this.toolStripMenuItem_MarketCopy.Name = "toolStripMenuItem_MarketCopy";
			this.toolStripMenuItem_MarketCopy.Size = new System.Drawing.Size(257, 22);
			this.toolStripMenuItem_MarketCopy.Text = "この項目をコピー(&C)";
			this.toolStripMenuItem_MarketCopy.Click += new System.EventHandler(this.toolStripMenuItem_MarketCopy_Click);
			// 
			// toolStripMenuItem_MarketCart
			// 
			this.toolStripMenuItem_MarketCart.Name = "toolStripMenuItem_MarketCart";
			this.toolStripMenuItem_MarketCart.Size = new System.Drawing.Size(257, 22);
			this.toolStripMenuItem_MarketCart.Text = "この出品者の商品をカートに入れる(&C)";
			this.toolStripMenuItem_MarketCart.Click += new System.EventHandler(this.toolStripMenuItem_MarketCart_Click);
			// 
			// toolStripMenuItem_MarketOpenPage
			// 
			this.toolStripMenuItem_MarketOpenPage.Name = "toolStripMenuItem_MarketOpenPage";
			this.toolStripMenuItem_MarketOpenPage.Size = new System.Drawing.Size(257, 22);
			this.toolStripMenuItem_MarketOpenPage.Text = "関連付けられているページを開く(&O)";
			this.toolStripMenuItem_MarketOpenPage.Click += new System.EventHandler(this.toolStripMenuItem_MarketOpenPage_Click);
			// 
			// dataSet1
			// 
			this.dataSet1.DataSetName = "NewDataSet";
			this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable_Review,
            this.dataTable_Market});
			// 
			// dataTable_Review
			// 
			this.dataTable_Review.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7});
			this.dataTable_Review.TableName = "Table_Review";
			// 
			// dataColumn1
			// 
			this.dataColumn1.Caption = "題";
			this.dataColumn1.ColumnName = "Summary";
			// 
			// dataColumn2
			// 
			this.dataColumn2.Caption = "評価";
			this.dataColumn2.ColumnName = "Rating";
			this.dataColumn2.DataType = typeof(int);
			// 
			// dataColumn3
			// 
			this.dataColumn3.Caption = "評価日";
			this.dataColumn3.ColumnName = "Date";
			// 
			// dataColumn4
			// 
			this.dataColumn4.Caption = "ID";
			this.dataColumn4.ColumnName = "CustomerId";
			// 
			// dataColumn5
			// 
			this.dataColumn5.Caption = "総評価人数";
			this.dataColumn5.ColumnName = "TotalVotes";
			this.dataColumn5.DataType = typeof(int);
			// 
			// dataColumn6
			// 
			this.dataColumn6.Caption = "参考にした人の数";
			this.dataColumn6.ColumnName = "HelpfulVotes";
			this.dataColumn6.DataType = typeof(int);
			// 
			// dataColumn7
			// 
			this.dataColumn7.Caption = "内容";
			this.dataColumn7.ColumnName = "Content";
			// 
			// dataTable_Market
			// 
			this.dataTable_Market.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn8,
            this.dataColumn9,
            this.dataColumn10,
            this.dataColumn11,
            this.dataColumn12,
            this.dataColumn13,
            this.dataColumn14,
            this.dataColumn15,
            this.dataColumn16,
            this.dataColumn17,
            this.dataColumn18,
            this.dataColumn19,
            this.dataColumn20,
            this.dataColumn21,
            this.dataColumn22});
			this.dataTable_Market.TableName = "Table_Market";
			// 
			// dataColumn8
			// 
			this.dataColumn8.ColumnName = "Asin";
			// 
			// dataColumn9
			// 
			this.dataColumn9.Caption = "店舗名";
			this.dataColumn9.ColumnName = "Name";
			// 
			// dataColumn10
			// 
			this.dataColumn10.Caption = "販売価格";
			this.dataColumn10.ColumnName = "Price";
			this.dataColumn10.DataType = typeof(int);
			// 
			// dataColumn11
			// 
			this.dataColumn11.Caption = "ポイント";
			this.dataColumn11.ColumnName = "LoyaltyPoints";
			this.dataColumn11.DataType = typeof(int);
			// 
			// dataColumn12
			// 
			this.dataColumn12.Caption = "在庫数";
			this.dataColumn12.ColumnName = "Quantity";
			this.dataColumn12.DataType = typeof(int);
			// 
			// dataColumn13
			// 
			this.dataColumn13.Caption = "状態";
			this.dataColumn13.ColumnName = "Condition";
			// 
			// dataColumn14
			// 
			this.dataColumn14.ColumnName = "ConditionNote";
			// 
			// dataColumn15
			// 
			this.dataColumn15.Caption = "発送可能状況";
			this.dataColumn15.ColumnName = "Availability";
			// 
			// dataColumn16
			// 
			this.dataColumn16.ColumnName = "SellerId";
			// 
			// dataColumn17
			// 
			this.dataColumn17.ColumnName = "MerchantId";
			// 
			// dataColumn18
			// 
			this.dataColumn18.ColumnName = "OfferListingId";
			// 
			// dataColumn19
			// 
			this.dataColumn19.ColumnName = "ExchangeId";
			// 
			// dataColumn20
			// 
			this.dataColumn20.Caption = "平均評価";
			this.dataColumn20.ColumnName = "AverageFeedbackRating";
			this.dataColumn20.DataType = typeof(decimal);
			// 
			// dataColumn21
			// 
			this.dataColumn21.Caption = "過去一年の評価数";
			this.dataColumn21.ColumnName = "TotalFeedback";
			this.dataColumn21.DataType = typeof(int);
			// 
			// dataColumn22
			// 
			this.dataColumn22.ColumnName = "GlancePage";
			// 
			// bindingSource_Review
			// 
			this.bindingSource_Review.DataSource = this.dataSet1;
			this.bindingSource_Review.DataMember = "Table_Review";
			this.bindingSource_Review.CurrentItemChanged += new System.EventHandler(this.bindingSource_Review_CurrentItemChanged);
			// 
			// bindingSource_Market
			// 
			this.bindingSource_Market.DataSource = this.dataSet1;
			this.bindingSource_Market.DataMember = "Table_Market";
			this.bindingSource_Market.CurrentChanged += new System.EventHandler(this.bindingSource_Market_CurrentChanged);
			// 
			// tabControl1
			// 
			this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabControl1.Controls.Add(this.tabPageImage);
			this.tabControl1.Controls.Add(this.tabPageData);
			this.tabControl1.Controls.Add(this.tabPageReview);
			this.tabControl1.Controls.Add(this.tabPageMarket);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(293, 325);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabPage_SelectedIndexChanged);
			// 
			// tabPageImage
			// 
			this.tabPageImage.Controls.Add(this.pictureViewer1);
			this.tabPageImage.Location = new System.Drawing.Point(4, 24);
			this.tabPageImage.Name = "tabPageImage";
			this.tabPageImage.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageImage.Size = new System.Drawing.Size(285, 297);
			this.tabPageImage.TabIndex = 0;
			this.tabPageImage.Text = "画像";
			this.tabPageImage.UseVisualStyleBackColor = true;
			this.tabPageImage.Resize += new System.EventHandler(this.tabPage_Resize);
			// 
			// pictureViewer1
			// 
			this.pictureViewer1.BackColor = System.Drawing.Color.White;
			this.pictureViewer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureViewer1.ErrorImage = null;
			this.pictureViewer1.Image = null;
			this.pictureViewer1.ImageAngle = 0;
			this.pictureViewer1.ImagePosition = ((System.Drawing.PointF)(resources.GetObject("pictureViewer1.ImagePosition")));
			this.pictureViewer1.IsCopy = true;
			this.pictureViewer1.IsLocation = true;
			this.pictureViewer1.IsOpen = false;
			this.pictureViewer1.IsPrint = true;
			this.pictureViewer1.IsSave = true;
			this.pictureViewer1.LoadingImage = HondanaSan.Properties.Resources.StatusAnim;
			this.pictureViewer1.Location = new System.Drawing.Point(3, 3);
			this.pictureViewer1.LocationMode = PictureViewer.PictureViewer.EnumLocationMode.Fit;
			this.pictureViewer1.MinimumSize = new System.Drawing.Size(50, 50);
			this.pictureViewer1.Name = "pictureViewer1";
			this.pictureViewer1.NeedDisposeErrorImage = false;
			this.pictureViewer1.NeedDisposeImage = false;
			this.pictureViewer1.NeedDisposeLoadingImage = false;
			this.pictureViewer1.Size = new System.Drawing.Size(279, 291);
			this.pictureViewer1.TabIndex = 4;
			this.pictureViewer1.ViewerMode = PictureViewer.PictureViewer.EnumViewerMode.Move;
			this.pictureViewer1.WaitOnLoad = false;
			// 
			// tabPageData
			// 
			this.tabPageData.Controls.Add(this.dataGridView_Data);
			this.tabPageData.Location = new System.Drawing.Point(4, 24);
			this.tabPageData.Name = "tabPageData";
			this.tabPageData.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageData.Size = new System.Drawing.Size(285, 297);
			this.tabPageData.TabIndex = 1;
			this.tabPageData.Text = "詳細";
			this.tabPageData.UseVisualStyleBackColor = true;
			this.tabPageData.Resize += new System.EventHandler(this.tabPage_Resize);
			// 
			// dataGridView_Data
			// 
			this.dataGridView_Data.AllowUserToAddRows = false;
			this.dataGridView_Data.AllowUserToDeleteRows = false;
			this.dataGridView_Data.AllowUserToResizeRows = false;
			this.dataGridView_Data.BackgroundColor = System.Drawing.Color.White;
			this.dataGridView_Data.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dataGridView_Data.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView_Data.ColumnHeadersVisible = false;
			this.dataGridView_Data.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Name,
            this.Column_Param});
			this.dataGridView_Data.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView_Data.Location = new System.Drawing.Point(3, 3);
			this.dataGridView_Data.MultiSelect = false;
			this.dataGridView_Data.Name = "dataGridView_Data";
			this.dataGridView_Data.ReadOnly = true;
			this.dataGridView_Data.RowHeadersVisible = false;
			this.dataGridView_Data.RowTemplate.Height = 17;
			this.dataGridView_Data.Size = new System.Drawing.Size(279, 291);
			this.dataGridView_Data.TabIndex = 1;
			this.dataGridView_Data.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_CellMouseDown);
			// 
			// Column_Name
			// 
			this.Column_Name.HeaderText = "Name";
			this.Column_Name.Name = "Column_Name";
			this.Column_Name.ReadOnly = true;
			// 
			// Column_Param
			// 
			this.Column_Param.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Column_Param.ContextMenuStrip = this.contextMenuStrip_Copy;
			this.Column_Param.HeaderText = "Param";
			this.Column_Param.Name = "Column_Param";
			this.Column_Param.ReadOnly = true;
			// 
			// tabPageReview
			// 
			this.tabPageReview.Controls.Add(this.splitContainer_Review);
			this.tabPageReview.Location = new System.Drawing.Point(4, 24);
			this.tabPageReview.Name = "tabPageReview";
			this.tabPageReview.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageReview.Size = new System.Drawing.Size(285, 297);
			this.tabPageReview.TabIndex = 2;
			this.tabPageReview.Text = "レビュー";
			this.tabPageReview.UseVisualStyleBackColor = true;
			this.tabPageReview.Resize += new System.EventHandler(this.tabPage_Resize);
			// 
			// splitContainer_Review
			// 
			this.splitContainer_Review.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer_Review.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer_Review.Location = new System.Drawing.Point(3, 3);
			this.splitContainer_Review.Name = "splitContainer_Review";
			this.splitContainer_Review.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer_Review.Panel1
			// 
			this.splitContainer_Review.Panel1.Controls.Add(this.dataGridView_Review);
			// 
			// splitContainer_Review.Panel2
			// 
			this.splitContainer_Review.Panel2.Controls.Add(this.textBox_Review);
			this.splitContainer_Review.Size = new System.Drawing.Size(279, 291);
			this.splitContainer_Review.SplitterDistance = 124;
			this.splitContainer_Review.TabIndex = 3;
			// 
			// dataGridView_Review
			// 
			this.dataGridView_Review.AllowUserToAddRows = false;
			this.dataGridView_Review.AllowUserToDeleteRows = false;
			this.dataGridView_Review.AllowUserToResizeRows = false;
			this.dataGridView_Review.AutoGenerateColumns = false;
			this.dataGridView_Review.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dataGridView_Review.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridView_Review.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridView_Review.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView_Review.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.summaryDataGridViewTextBoxColumn,
            this.ratingDataGridViewTextBoxColumn,
            this.dateDataGridViewTextBoxColumn,
            this.helpfulVotesDataGridViewTextBoxColumn,
            this.totalVotesDataGridViewTextBoxColumn});
			this.dataGridView_Review.ContextMenuStrip = this.contextMenuStrip_Market;
			this.dataGridView_Review.DataSource = this.bindingSource_Review;
			this.dataGridView_Review.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView_Review.Location = new System.Drawing.Point(0, 0);
			this.dataGridView_Review.MultiSelect = false;
			this.dataGridView_Review.Name = "dataGridView_Review";
			this.dataGridView_Review.ReadOnly = true;
			this.dataGridView_Review.RowHeadersVisible = false;
			this.dataGridView_Review.RowTemplate.Height = 17;
			this.dataGridView_Review.Size = new System.Drawing.Size(279, 124);
			this.dataGridView_Review.TabIndex = 2;
			this.dataGridView_Review.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
			// 
			// summaryDataGridViewTextBoxColumn
			// 
			this.summaryDataGridViewTextBoxColumn.DataPropertyName = "Summary";
			this.summaryDataGridViewTextBoxColumn.HeaderText = "題";
			this.summaryDataGridViewTextBoxColumn.Name = "summaryDataGridViewTextBoxColumn";
			this.summaryDataGridViewTextBoxColumn.ReadOnly = true;
			this.summaryDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// ratingDataGridViewTextBoxColumn
			// 
			this.ratingDataGridViewTextBoxColumn.DataPropertyName = "Rating";
			this.ratingDataGridViewTextBoxColumn.HeaderText = "評価";
			this.ratingDataGridViewTextBoxColumn.Name = "ratingDataGridViewTextBoxColumn";
			this.ratingDataGridViewTextBoxColumn.ReadOnly = true;
			this.ratingDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.ratingDataGridViewTextBoxColumn.Width = 30;
			// 
			// dateDataGridViewTextBoxColumn
			// 
			this.dateDataGridViewTextBoxColumn.DataPropertyName = "Date";
			this.dateDataGridViewTextBoxColumn.HeaderText = "評価日";
			this.dateDataGridViewTextBoxColumn.Name = "dateDataGridViewTextBoxColumn";
			this.dateDataGridViewTextBoxColumn.ReadOnly = true;
			this.dateDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.dateDataGridViewTextBoxColumn.Width = 80;
			// 
			// helpfulVotesDataGridViewTextBoxColumn
			// 
			this.helpfulVotesDataGridViewTextBoxColumn.DataPropertyName = "HelpfulVotes";
			this.helpfulVotesDataGridViewTextBoxColumn.HeaderText = "参考になった人の数";
			this.helpfulVotesDataGridViewTextBoxColumn.Name = "helpfulVotesDataGridViewTextBoxColumn";
			this.helpfulVotesDataGridViewTextBoxColumn.ReadOnly = true;
			this.helpfulVotesDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.helpfulVotesDataGridViewTextBoxColumn.Width = 30;
			// 
			// totalVotesDataGridViewTextBoxColumn
			// 
			this.totalVotesDataGridViewTextBoxColumn.DataPropertyName = "TotalVotes";
			this.totalVotesDataGridViewTextBoxColumn.HeaderText = "総参考人数";
			this.totalVotesDataGridViewTextBoxColumn.Name = "totalVotesDataGridViewTextBoxColumn";
			this.totalVotesDataGridViewTextBoxColumn.ReadOnly = true;
			this.totalVotesDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.totalVotesDataGridViewTextBoxColumn.Width = 30;
			// 
			// textBox_Review
			// 
			this.textBox_Review.BackColor = System.Drawing.SystemColors.Window;
			this.textBox_Review.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_Review.Location = new System.Drawing.Point(0, 0);
			this.textBox_Review.Multiline = true;
			this.textBox_Review.Name = "textBox_Review";
			this.textBox_Review.ReadOnly = true;
			this.textBox_Review.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox_Review.Size = new System.Drawing.Size(279, 163);
			this.textBox_Review.TabIndex = 0;
			// 
			// tabPageMarket
			// 
			this.tabPageMarket.Controls.Add(this.splitContainer_Market);
			this.tabPageMarket.Location = new System.Drawing.Point(4, 24);
			this.tabPageMarket.Name = "tabPageMarket";
			this.tabPageMarket.Size = new System.Drawing.Size(285, 297);
			this.tabPageMarket.TabIndex = 3;
			this.tabPageMarket.Text = "価格";
			this.tabPageMarket.UseVisualStyleBackColor = true;
			this.tabPageMarket.Resize += new System.EventHandler(this.tabPage_Resize);
			// 
			// splitContainer_Market
			// 
			this.splitContainer_Market.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer_Market.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer_Market.Location = new System.Drawing.Point(0, 0);
			this.splitContainer_Market.Name = "splitContainer_Market";
			this.splitContainer_Market.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer_Market.Panel1
			// 
			this.splitContainer_Market.Panel1.Controls.Add(this.dataGridView_Market);
			// 
			// splitContainer_Market.Panel2
			// 
			this.splitContainer_Market.Panel2.Controls.Add(this.textBox_Market);
			this.splitContainer_Market.Size = new System.Drawing.Size(285, 297);
			this.splitContainer_Market.SplitterDistance = 125;
			this.splitContainer_Market.TabIndex = 2;
			// 
			// dataGridView_Market
			// 
			this.dataGridView_Market.AllowUserToAddRows = false;
			this.dataGridView_Market.AllowUserToDeleteRows = false;
			this.dataGridView_Market.AllowUserToResizeRows = false;
			this.dataGridView_Market.AutoGenerateColumns = false;
			this.dataGridView_Market.BackgroundColor = System.Drawing.SystemColors.Window;
			this.dataGridView_Market.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridView_Market.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridView_Market.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView_Market.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.priceDataGridViewTextBoxColumn,
            this.loyaltyPointsDataGridViewTextBoxColumn,
            this.quantityDataGridViewTextBoxColumn,
            this.conditionDataGridViewTextBoxColumn,
            this.availabilityDataGridViewTextBoxColumn,
            this.averageFeedbackRatingDataGridViewTextBoxColumn,
            this.totalFeedbackDataGridViewTextBoxColumn});
			this.dataGridView_Market.ContextMenuStrip = this.contextMenuStrip_Market;
			this.dataGridView_Market.DataSource = this.bindingSource_Market;
			this.dataGridView_Market.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView_Market.Location = new System.Drawing.Point(0, 0);
			this.dataGridView_Market.Name = "dataGridView_Market";
			this.dataGridView_Market.ReadOnly = true;
			this.dataGridView_Market.RowHeadersVisible = false;
			this.dataGridView_Market.RowTemplate.Height = 17;
			this.dataGridView_Market.Size = new System.Drawing.Size(285, 125);
			this.dataGridView_Market.TabIndex = 1;
			this.dataGridView_Market.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_CellMouseDown);
			this.dataGridView_Market.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
			this.dataGridView_Market.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.dataGridView_Market_ItemDrag);
			this.dataGridView_Market.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_Market_CellMouseDoubleClick);
			// 
			// nameDataGridViewTextBoxColumn
			// 
			this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
			this.nameDataGridViewTextBoxColumn.HeaderText = "店舗名";
			this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
			this.nameDataGridViewTextBoxColumn.ReadOnly = true;
			this.nameDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// priceDataGridViewTextBoxColumn
			// 
			this.priceDataGridViewTextBoxColumn.DataPropertyName = "Price";
			this.priceDataGridViewTextBoxColumn.HeaderText = "価格";
			this.priceDataGridViewTextBoxColumn.Name = "priceDataGridViewTextBoxColumn";
			this.priceDataGridViewTextBoxColumn.ReadOnly = true;
			this.priceDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.priceDataGridViewTextBoxColumn.Width = 50;
			// 
			// loyaltyPointsDataGridViewTextBoxColumn
			// 
			this.loyaltyPointsDataGridViewTextBoxColumn.DataPropertyName = "LoyaltyPoints";
			this.loyaltyPointsDataGridViewTextBoxColumn.HeaderText = "ポイント";
			this.loyaltyPointsDataGridViewTextBoxColumn.Name = "loyaltyPointsDataGridViewTextBoxColumn";
			this.loyaltyPointsDataGridViewTextBoxColumn.ReadOnly = true;
			this.loyaltyPointsDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.loyaltyPointsDataGridViewTextBoxColumn.Width = 50;
			// 
			// quantityDataGridViewTextBoxColumn
			// 
			this.quantityDataGridViewTextBoxColumn.DataPropertyName = "Quantity";
			this.quantityDataGridViewTextBoxColumn.HeaderText = "在庫数";
			this.quantityDataGridViewTextBoxColumn.Name = "quantityDataGridViewTextBoxColumn";
			this.quantityDataGridViewTextBoxColumn.ReadOnly = true;
			this.quantityDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.quantityDataGridViewTextBoxColumn.Width = 30;
			// 
			// conditionDataGridViewTextBoxColumn
			// 
			this.conditionDataGridViewTextBoxColumn.DataPropertyName = "Condition";
			this.conditionDataGridViewTextBoxColumn.HeaderText = "状態";
			this.conditionDataGridViewTextBoxColumn.Name = "conditionDataGridViewTextBoxColumn";
			this.conditionDataGridViewTextBoxColumn.ReadOnly = true;
			this.conditionDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.conditionDataGridViewTextBoxColumn.Width = 80;
			// 
			// availabilityDataGridViewTextBoxColumn
			// 
			this.availabilityDataGridViewTextBoxColumn.DataPropertyName = "Availability";
			this.availabilityDataGridViewTextBoxColumn.HeaderText = "発送可能状況";
			this.availabilityDataGridViewTextBoxColumn.Name = "availabilityDataGridViewTextBoxColumn";
			this.availabilityDataGridViewTextBoxColumn.ReadOnly = true;
			this.availabilityDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// averageFeedbackRatingDataGridViewTextBoxColumn
			// 
			this.averageFeedbackRatingDataGridViewTextBoxColumn.DataPropertyName = "AverageFeedbackRating";
			this.averageFeedbackRatingDataGridViewTextBoxColumn.HeaderText = "平均評価";
			this.averageFeedbackRatingDataGridViewTextBoxColumn.Name = "averageFeedbackRatingDataGridViewTextBoxColumn";
			this.averageFeedbackRatingDataGridViewTextBoxColumn.ReadOnly = true;
			this.averageFeedbackRatingDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.averageFeedbackRatingDataGridViewTextBoxColumn.Width = 30;
			// 
			// totalFeedbackDataGridViewTextBoxColumn
			// 
			this.totalFeedbackDataGridViewTextBoxColumn.DataPropertyName = "TotalFeedback";
			this.totalFeedbackDataGridViewTextBoxColumn.HeaderText = "評価数(過去一年)";
			this.totalFeedbackDataGridViewTextBoxColumn.Name = "totalFeedbackDataGridViewTextBoxColumn";
			this.totalFeedbackDataGridViewTextBoxColumn.ReadOnly = true;
			this.totalFeedbackDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// textBox_Market
			// 
			this.textBox_Market.BackColor = System.Drawing.SystemColors.Window;
			this.textBox_Market.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox_Market.Location = new System.Drawing.Point(0, 0);
			this.textBox_Market.Multiline = true;
			this.textBox_Market.Name = "textBox_Market";
			this.textBox_Market.ReadOnly = true;
			this.textBox_Market.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox_Market.Size = new System.Drawing.Size(285, 168);
			this.textBox_Market.TabIndex = 1;
			// 
			// ItemLookupPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabControl1);
			this.Name = "ItemLookupPanel";
			this.Size = new System.Drawing.Size(293, 325);
			this.Load += new System.EventHandler(this.ItemLookupPanel_Load);
			this.contextMenuStrip_Copy.ResumeLayout(false);
			this.contextMenuStrip_Market.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable_Review)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataTable_Market)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource_Review)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource_Market)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPageImage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureViewer1)).EndInit();
			this.tabPageData.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView_Data)).EndInit();
			this.tabPageReview.ResumeLayout(false);
			this.splitContainer_Review.Panel1.ResumeLayout(false);
			this.splitContainer_Review.Panel2.ResumeLayout(false);
			this.splitContainer_Review.Panel2.PerformLayout();
			this.splitContainer_Review.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView_Review)).EndInit();
			this.tabPageMarket.ResumeLayout(false);
			this.splitContainer_Market.Panel1.ResumeLayout(false);
			this.splitContainer_Market.Panel2.ResumeLayout(false);
			this.splitContainer_Market.Panel2.PerformLayout();
			this.splitContainer_Market.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView_Market)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private BorderTabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageImage;
		private System.Windows.Forms.TabPage tabPageData;
		private System.Windows.Forms.TabPage tabPageReview;
		private System.Windows.Forms.DataGridView dataGridView_Data;
		private System.Windows.Forms.DataGridView dataGridView_Review;
		private System.Windows.Forms.TabPage tabPageMarket;
		private DragableDataGridView dataGridView_Market;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Copy;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Copy;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Market;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_MarketCopy;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_MarketCart;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_MarketOpenPage;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Name;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Param;
		private System.Windows.Forms.SplitContainer splitContainer_Review;
		private System.Windows.Forms.TextBox textBox_Review;
		private System.Windows.Forms.SplitContainer splitContainer_Market;
		private System.Windows.Forms.TextBox textBox_Market;
		private System.Data.DataSet dataSet1;
		private System.Data.DataTable dataTable_Review;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataColumn dataColumn3;
		private System.Data.DataColumn dataColumn4;
		private System.Data.DataColumn dataColumn5;
		private System.Data.DataColumn dataColumn6;
		private System.Data.DataColumn dataColumn7;
		private System.Data.DataTable dataTable_Market;
		private System.Data.DataColumn dataColumn8;
		private System.Data.DataColumn dataColumn9;
		private System.Data.DataColumn dataColumn10;
		private System.Data.DataColumn dataColumn11;
		private System.Data.DataColumn dataColumn12;
		private System.Data.DataColumn dataColumn13;
		private System.Data.DataColumn dataColumn14;
		private System.Data.DataColumn dataColumn15;
		private System.Data.DataColumn dataColumn16;
		private System.Data.DataColumn dataColumn17;
		private System.Data.DataColumn dataColumn18;
		private System.Data.DataColumn dataColumn19;
		private System.Data.DataColumn dataColumn20;
		private System.Data.DataColumn dataColumn21;
		private System.Data.DataColumn dataColumn22;
		private System.Windows.Forms.BindingSource bindingSource_Review;
		private System.Windows.Forms.BindingSource bindingSource_Market;
		private System.Windows.Forms.DataGridViewTextBoxColumn summaryDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn ratingDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn dateDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn helpfulVotesDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn totalVotesDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn priceDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn loyaltyPointsDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn quantityDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn conditionDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn availabilityDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn averageFeedbackRatingDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn totalFeedbackDataGridViewTextBoxColumn;
		private PictureViewer.PictureViewer pictureViewer1;
	}
}
