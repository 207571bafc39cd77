namespace HondanaSan
{
	partial class MainForm
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel_LoadImage = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_Message = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_Count = new System.Windows.Forms.ToolStripStatusLabel();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.treeView = new System.Windows.Forms.TreeView();
			this.contextMenuStrip_TreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.imageList_TreeView = new System.Windows.Forms.ImageList(this.components);
			this.tabControl_MainTab = new HondanaSan.DragableTabControl();
			this.contextMenuStrip_Tab = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.dataGridView1 = new HondanaSan.BookTagingDataGridView();
			this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
			this.contextMenuStrip_DataGridView = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.panelToolStrip_SearchPanel = new HondanaSan.PanelToolStrip();
			this.searchPanel1 = new HondanaSan.SearchPanel();
			this.panelToolStrip_ItemLookUp = new HondanaSan.PanelToolStrip();
			this.itemLookupPanel1 = new HondanaSan.ItemLookupPanel();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.toolStrip_Main = new System.Windows.Forms.ToolStrip();
			this.toolStrip_Filter = new System.Windows.Forms.ToolStrip();
			this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripTextBox1 = new System.Windows.Forms.ToolStripTextBox();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenuStrip_NotifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.toolStripMenuItem_AmazonCheckImport = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_Close = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_AllSelect = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_Search = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_EANInput = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_FixedThumbnail = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_EnableIgnore = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_EnableTask = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_Option = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Version = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_FileMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_EditMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_ViewMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_ToolMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_HelpMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripButton_SearchPanel = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_ItemLookUpPanel = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton_OpenPage = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_Copy = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_Cart = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_ItemCheck = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_Ignore = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_Delete = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton_Thumbnail = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_EnableSchedule = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton_Help = new System.Windows.Forms.ToolStripButton();
			this.toolStripMenuItem_KeywordFilter = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_TagFilter1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_TagFilter2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_TitleFilter = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_CreaterFilter = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_PublisherFilter = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Type = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Price_OverFilter = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Price_Under_Filter = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_SellingPrice_OverFilter = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_SellingPrice_UnderFilter = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Tab = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_NewTab = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_Update = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Schedule = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_CancelUpdate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_NewFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Favorite = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_TreeSave = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Compaction = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Remove = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_TabUpdate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_TabCancel = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_Lock = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_TabSave = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_RemoveTab = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_TabClear = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_CreaterTag = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_TypeTag = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_SearchItemTag = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_OpenPage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Copy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_EditTag = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_AddTag = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_DeleteTag = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_ClearTag = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_ItemTag = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_DataBaseAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_DataBaseDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_DataBaseNew = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_SendCart = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_SendItemCheck = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Ignore = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Delete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_NotifyIcon_Visible = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_NotifyIcon_Close = new System.Windows.Forms.ToolStripMenuItem();
			this.Column1 = new HondanaSan.DataGridViewThumbnailViewColumn();
			this.Column_Title = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_Creater = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_Publisher = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_PublicationDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_Price = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_ProductGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_Tag = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_IsDataBase = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.Column_CartItemCount = new HondanaSan.DataGridViewNumericUpDownColumn();
			this.Column_CartItemPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_CartItemShopName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_SellingPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_LoyaltyPoints = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_PercentageSaved = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_Availability = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_QuantityOfStock = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_LowestPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_LowestNewPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_LowestUsedPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_SalesRank = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_AverageRating = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_Ignore = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.Column_Delete = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.Column_UpdateDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_AddDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_EAN = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_Asin = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.LeftToolStripPanel.SuspendLayout();
			this.toolStripContainer1.RightToolStripPanel.SuspendLayout();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.contextMenuStrip_TreeView.SuspendLayout();
			this.contextMenuStrip_Tab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
			this.contextMenuStrip_DataGridView.SuspendLayout();
			this.panelToolStrip_SearchPanel.SuspendLayout();
			this.panelToolStrip_ItemLookUp.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.toolStrip_Main.SuspendLayout();
			this.toolStrip_Filter.SuspendLayout();
			this.contextMenuStrip_NotifyIcon.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripContainer1
			// 
			this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip1);
			this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
			this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(500, 372);
			this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer1.RightToolStripPanel.Controls.Add(this.panelToolStrip_ItemLookUp);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.Size = new System.Drawing.Size(700, 466);
			this.toolStripContainer1.TabIndex = 0;
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuStrip1);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip_Main);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip_Filter);
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.panelToolStrip_SearchPanel);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabel_LoadImage,
			this.toolStripStatusLabel_Message,
			this.toolStripStatusLabel_Count});
			this.statusStrip1.Location = new System.Drawing.Point(0, 0);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(700, 22);
			this.statusStrip1.Tag = true;
			// 
			// toolStripStatusLabel_LoadImage
			// 
			this.toolStripStatusLabel_LoadImage.Image = global::HondanaSan.Properties.Resources.StatuStop;
			this.toolStripStatusLabel_LoadImage.Name = "toolStripStatusLabel_LoadImage";
			// 
			// toolStripStatusLabel_Message
			// 
			this.toolStripStatusLabel_Message.Name = "toolStripStatusLabel_Message";
			this.toolStripStatusLabel_Message.Spring = true;
			this.toolStripStatusLabel_Message.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripStatusLabel_Count
			// 
			this.toolStripStatusLabel_Count.Name = "toolStripStatusLabel_Count";
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.treeView);
			this.splitContainer1.Panel2.Controls.Add(this.tabControl_MainTab);
			this.splitContainer1.Panel2.Controls.Add(this.dataGridView1);
			this.splitContainer1.Size = new System.Drawing.Size(500, 372);
			this.splitContainer1.SplitterDistance = 160;
			// 
			// treeView
			// 
			this.treeView.AllowDrop = true;
			this.treeView.ContextMenuStrip = this.contextMenuStrip_TreeView;
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
			this.treeView.HideSelection = false;
			this.treeView.ImageList = this.imageList_TreeView;
			this.treeView.LabelEdit = true;
			this.treeView.Name = "treeView";
			this.treeView.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeView1_DrawNode);
			this.treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView1_ItemDrag);
			this.treeView.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView1_DragOver);
			this.treeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView1_DragDrop);
			this.treeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView1_AfterLabelEdit);
			this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
			this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView_KeyDown);
			this.treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
			// 
			// contextMenuStrip_TreeView
			// 
			this.contextMenuStrip_TreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_Tab,
			this.toolStripMenuItem_NewTab,
			this.toolStripSeparator7,
			this.toolStripMenuItem_Update,
			this.toolStripMenuItem_Schedule,
			this.toolStripMenuItem_CancelUpdate,
			this.toolStripSeparator8,
			this.toolStripMenuItem_NewFolder,
			this.toolStripMenuItem_Favorite,
			this.toolStripSeparator9,
			this.toolStripMenuItem_TreeSave,
			this.toolStripMenuItem_Compaction,
			this.toolStripMenuItem_Remove});
			this.contextMenuStrip_TreeView.Name = "contextMenuStrip_TreeView";
			this.contextMenuStrip_TreeView.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_TreeView_Opening);
			// 
			// toolStripMenuItem_Tab
			// 
			this.toolStripMenuItem_Tab.Name = "toolStripMenuItem_Tab";
			this.toolStripMenuItem_Tab.Text = "タブで開く(&O)";
			this.toolStripMenuItem_Tab.Click += new System.EventHandler(this.toolStripMenuItem_Tab_Click);
			// 
			// toolStripMenuItem_NewTab
			// 
			this.toolStripMenuItem_NewTab.Name = "toolStripMenuItem_NewTab";
			this.toolStripMenuItem_NewTab.Text = "新しいタブで開く(&N)";
			this.toolStripMenuItem_NewTab.Click += new System.EventHandler(this.toolStripMenuItem_NewTab_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			// 
			// toolStripMenuItem_Update
			// 
			this.toolStripMenuItem_Update.Name = "toolStripMenuItem_Update";
			this.toolStripMenuItem_Update.Text = "更新(&U)";
			this.toolStripMenuItem_Update.Click += new System.EventHandler(this.toolStripMenuItem_Update_Click);
			// 
			// toolStripMenuItem_Schedule
			// 
			this.toolStripMenuItem_Schedule.Name = "toolStripMenuItem_Schedule";
			this.toolStripMenuItem_Schedule.Text = "新作チェック(&S)";
			this.toolStripMenuItem_Schedule.Click += new System.EventHandler(this.toolStripMenuItem_Schedule_Click);
			// 
			// toolStripMenuItem_CancelUpdate
			// 
			this.toolStripMenuItem_CancelUpdate.Name = "toolStripMenuItem_CancelUpdate";
			this.toolStripMenuItem_CancelUpdate.Text = "更新の中止(&C)";
			this.toolStripMenuItem_CancelUpdate.Click += new System.EventHandler(this.toolStripMenuItem_CancelUpdate_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			// 
			// toolStripMenuItem_NewFolder
			// 
			this.toolStripMenuItem_NewFolder.Name = "toolStripMenuItem_NewFolder";
			this.toolStripMenuItem_NewFolder.Text = "新しいフォルダ(&F)";
			this.toolStripMenuItem_NewFolder.Click += new System.EventHandler(this.toolStripMenuItem_NewFolder_Click);
			// 
			// toolStripMenuItem_Favorite
			// 
			this.toolStripMenuItem_Favorite.Name = "toolStripMenuItem_Favorite";
			this.toolStripMenuItem_Favorite.Text = "新しいお気に入り(&A)";
			this.toolStripMenuItem_Favorite.Click += new System.EventHandler(this.toolStripMenuItem_Favorite_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			// 
			// toolStripMenuItem_TreeSave
			// 
			this.toolStripMenuItem_TreeSave.Name = "toolStripMenuItem_TreeSave";
			this.toolStripMenuItem_TreeSave.Text = "保存(&V)";
			this.toolStripMenuItem_TreeSave.Click += new System.EventHandler(this.toolStripMenuItem_TreeSave_Click);
			// 
			// toolStripMenuItem_Compaction
			// 
			this.toolStripMenuItem_Compaction.Name = "toolStripMenuItem_Compaction";
			this.toolStripMenuItem_Compaction.Text = "最適化(&M)";
			this.toolStripMenuItem_Compaction.Click += new System.EventHandler(this.toolStripMenuItem_Compaction_Click);
			// 
			// toolStripMenuItem_Remove
			// 
			this.toolStripMenuItem_Remove.Name = "toolStripMenuItem_Remove";
			this.toolStripMenuItem_Remove.Text = "削除(&D)";
			this.toolStripMenuItem_Remove.Click += new System.EventHandler(this.toolStripMenuItem_Remove_Click);
			// 
			// imageList_TreeView
			// 
			this.imageList_TreeView.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList_TreeView.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList_TreeView.Images.Add("Folder", new System.Drawing.Bitmap(16, 16));
			this.imageList_TreeView.Images.Add("Search", global::HondanaSan.Properties.Resources.Search);
			this.imageList_TreeView.Images.Add("Cart", global::HondanaSan.Properties.Resources.Cart);
			this.imageList_TreeView.Images.Add("ItemCheck", global::HondanaSan.Properties.Resources.ItemCheck);
			this.imageList_TreeView.Images.Add("DataBase", new System.Drawing.Bitmap(16, 16));
			this.imageList_TreeView.Images.Add("Favorite", new System.Drawing.Bitmap(16, 16));
			this.imageList_TreeView.Images.Add("LocalSearch", global::HondanaSan.Properties.Resources.Search1);
			this.imageList_TreeView.Images.Add("Tag", new System.Drawing.Bitmap(16, 16));
			// 
			// tabControl_MainTab
			// 
			this.tabControl_MainTab.AllowDrop = true;
			this.tabControl_MainTab.AutoDragSort = true;
			this.tabControl_MainTab.ContextMenuStrip = this.contextMenuStrip_Tab;
			this.tabControl_MainTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl_MainTab.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.tabControl_MainTab.Name = "tabControl_MainTab";
			this.tabControl_MainTab.SelectedIndex = 0;
			this.tabControl_MainTab.TabDoubleClick += new System.EventHandler(this.tabControl_MainTab_TabDoubleClick);
			this.tabControl_MainTab.SelectedIndexChanged += new System.EventHandler(this.tabControl_MainTab_SelectedIndexChanged);
			this.tabControl_MainTab.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.tabControl_MainTab_ControlAdded);
			this.tabControl_MainTab.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.tabControl_MainTab_ControlRemoved);
			this.tabControl_MainTab.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl_MainTab_DrawItem);
			// 
			// contextMenuStrip_Tab
			// 
			this.contextMenuStrip_Tab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_TabUpdate,
			this.toolStripMenuItem_TabCancel,
			this.toolStripSeparator10,
			this.toolStripMenuItem_Lock,
			this.toolStripMenuItem_TabSave,
			this.toolStripSeparator11,
			this.toolStripMenuItem_RemoveTab,
			this.toolStripMenuItem_TabClear});
			this.contextMenuStrip_Tab.Name = "contextMenuStrip_Tab";
			this.contextMenuStrip_Tab.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Tab_Opening);
			// 
			// toolStripMenuItem_TabUpdate
			// 
			this.toolStripMenuItem_TabUpdate.Name = "toolStripMenuItem_TabUpdate";
			this.toolStripMenuItem_TabUpdate.Text = "更新(&U)";
			this.toolStripMenuItem_TabUpdate.Click += new System.EventHandler(this.toolStripMenuItem_TabUpdate_Click);
			// 
			// toolStripMenuItem_TabCancel
			// 
			this.toolStripMenuItem_TabCancel.Name = "toolStripMenuItem_TabCancel";
			this.toolStripMenuItem_TabCancel.Text = "更新の中止(&C)";
			this.toolStripMenuItem_TabCancel.Click += new System.EventHandler(this.toolStripMenuItem_TabCancel_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			// 
			// toolStripMenuItem_Lock
			// 
			this.toolStripMenuItem_Lock.Name = "toolStripMenuItem_Lock";
			this.toolStripMenuItem_Lock.Text = "タブをロック(&L)";
			this.toolStripMenuItem_Lock.Click += new System.EventHandler(this.toolStripMenuItem_Lock_Click);
			// 
			// toolStripMenuItem_TabSave
			// 
			this.toolStripMenuItem_TabSave.Name = "toolStripMenuItem_TabSave";
			this.toolStripMenuItem_TabSave.Text = "保存(&V)";
			this.toolStripMenuItem_TabSave.Click += new System.EventHandler(this.toolStripMenuItem_TabSave_Click);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			// 
			// toolStripMenuItem_RemoveTab
			// 
			this.toolStripMenuItem_RemoveTab.Name = "toolStripMenuItem_RemoveTab";
			this.toolStripMenuItem_RemoveTab.Text = "タブを閉じる(&X)";
			this.toolStripMenuItem_RemoveTab.Click += new System.EventHandler(this.toolStripMenuItem_RemoveTab_Click);
			// 
			// toolStripMenuItem_TabClear
			// 
			this.toolStripMenuItem_TabClear.Name = "toolStripMenuItem_TabClear";
			this.toolStripMenuItem_TabClear.Text = "すべてのタブを閉じる(&A)";
			this.toolStripMenuItem_TabClear.Click += new System.EventHandler(this.toolStripMenuItem_TabClear_Click);
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.AutoGenerateColumns = false;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.Column1,
			this.Column_Title,
			this.Column_Creater,
			this.Column_Publisher,
			this.Column_PublicationDate,
			this.Column_Price,
			this.Column_ProductGroup,
			this.Column_Tag,
			this.Column_IsDataBase,
			this.Column_CartItemCount,
			this.Column_CartItemPrice,
			this.Column_CartItemShopName,
			this.Column_SellingPrice,
			this.Column_LoyaltyPoints,
			this.Column_PercentageSaved,
			this.Column_Availability,
			this.Column_QuantityOfStock,
			this.Column_LowestPrice,
			this.Column_LowestNewPrice,
			this.Column_LowestUsedPrice,
			this.Column_SalesRank,
			this.Column_AverageRating,
			this.Column_Ignore,
			this.Column_Delete,
			this.Column_UpdateDate,
			this.Column_AddDate,
			this.Column_EAN,
			this.Column_Asin});
			this.dataGridView1.ContextMenuStrip = this.contextMenuStrip_DataGridView;
			this.dataGridView1.DataSource = this.bindingSource1;
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.Visible = false;
			this.dataGridView1.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.dataGridView1_RowPrePaint);
			this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
			this.dataGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
			this.dataGridView1.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridView1_RowsRemoved);
			this.dataGridView1.CurrentItemChanged += new System.EventHandler(this.dataGridView1_CurrentItemChanged);
			this.dataGridView1.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDoubleClick);
			this.dataGridView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.dataGridView1_ItemDrag);
			this.dataGridView1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_ColumnHeaderMouseClick);
			this.dataGridView1.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGridView1_CellParsing);
			this.dataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
			// 
			// Column1
			// 
			this.Column1.DataPropertyName = "Thumbnail";
			this.Column1.HeaderText = "画像";
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column1.EnableImage = global::HondanaSan.Properties.Resources.ImageEnable;
			this.Column1.DisableImage = global::HondanaSan.Properties.Resources.ImageDisble;
			this.Column1.ErrorImage = global::HondanaSan.Properties.Resources.ImageError;
			// 
			// Column_Title
			// 
			this.Column_Title.DataPropertyName = "Title";
			this.Column_Title.HeaderText = "タイトル";
			this.Column_Title.Name = "Column_Title";
			this.Column_Title.ReadOnly = true;
			this.Column_Title.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_Title.Width = 200;
			// 
			// Column_Creater
			// 
			this.Column_Creater.DataPropertyName = "Creater";
			this.Column_Creater.HeaderText = "作者";
			this.Column_Creater.Name = "Column_Creater";
			this.Column_Creater.ReadOnly = true;
			this.Column_Creater.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_Creater.Width = 100;
			// 
			// Column_Publisher
			// 
			this.Column_Publisher.DataPropertyName = "Publisher";
			this.Column_Publisher.HeaderText = "出版社";
			this.Column_Publisher.Name = "Column_Publisher";
			this.Column_Publisher.ReadOnly = true;
			this.Column_Publisher.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_Publisher.Width = 100;
			// 
			// Column_PublicationDate
			// 
			this.Column_PublicationDate.DataPropertyName = "PublicationDate";
			this.Column_PublicationDate.HeaderText = "発売日";
			this.Column_PublicationDate.Name = "Column_PublicationDate";
			this.Column_PublicationDate.ReadOnly = true;
			this.Column_PublicationDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_PublicationDate.Width = 80;
			// 
			// Column_Price
			// 
			this.Column_Price.DataPropertyName = "Price";
			this.Column_Price.HeaderText = "価格";
			this.Column_Price.Name = "Column_Price";
			this.Column_Price.ReadOnly = true;
			this.Column_Price.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_Price.Width = 60;
			// 
			// Column_ProductGroup
			// 
			this.Column_ProductGroup.DataPropertyName = "ProductGroup";
			this.Column_ProductGroup.HeaderText = "種類";
			this.Column_ProductGroup.Name = "Column_ProductGroup";
			this.Column_ProductGroup.ReadOnly = true;
			this.Column_ProductGroup.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_ProductGroup.Width = 60;
			// 
			// Column_Tag
			// 
			this.Column_Tag.DataPropertyName = "Tag";
			this.Column_Tag.HeaderText = "タグ";
			this.Column_Tag.Name = "Column_Tag";
			this.Column_Tag.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_Tag.Width = 100;
			// 
			// Column_IsDataBase
			// 
			this.Column_IsDataBase.DataPropertyName = "IsDataBase";
			this.Column_IsDataBase.HeaderText = "DB";
			this.Column_IsDataBase.Name = "Column_IsDataBase";
			this.Column_IsDataBase.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_IsDataBase.Width = 30;
			// 
			// Column_CartItemCount
			// 
			this.Column_CartItemCount.DataPropertyName = "CartItemCount";
			this.Column_CartItemCount.HeaderText = "数量";
			this.Column_CartItemCount.Name = "Column_CartItemCount";
			this.Column_CartItemCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_CartItemCount.Width = 50;
			// 
			// Column_CartItemPrice
			// 
			this.Column_CartItemPrice.DataPropertyName = "CartItemPrice";
			this.Column_CartItemPrice.HeaderText = "カート価格";
			this.Column_CartItemPrice.Name = "Column_CartItemPrice";
			this.Column_CartItemPrice.ReadOnly = true;
			this.Column_CartItemPrice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_CartItemPrice.Width = 70;
			// 
			// Column_CartItemShopName
			// 
			this.Column_CartItemShopName.DataPropertyName = "CartItemShopName";
			this.Column_CartItemShopName.HeaderText = "ショップ";
			this.Column_CartItemShopName.Name = "Column_CartItemShopName";
			this.Column_CartItemShopName.ReadOnly = true;
			this.Column_CartItemShopName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_CartItemShopName.Width = 80;
			// 
			// Column_SellingPrice
			// 
			this.Column_SellingPrice.DataPropertyName = "SellingPrice";
			this.Column_SellingPrice.HeaderText = "販売価格";
			this.Column_SellingPrice.Name = "Column_SellingPrice";
			this.Column_SellingPrice.ReadOnly = true;
			this.Column_SellingPrice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_SellingPrice.Width = 70;
			// 
			// Column_LoyaltyPoints
			// 
			this.Column_LoyaltyPoints.DataPropertyName = "LoyaltyPoints";
			this.Column_LoyaltyPoints.HeaderText = "ポイント";
			this.Column_LoyaltyPoints.Name = "Column_LoyaltyPoints";
			this.Column_LoyaltyPoints.ReadOnly = true;
			this.Column_LoyaltyPoints.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_LoyaltyPoints.Width = 60;
			// 
			// Column_PercentageSaved
			// 
			this.Column_PercentageSaved.DataPropertyName = "PercentageSaved";
			this.Column_PercentageSaved.HeaderText = "割引率";
			this.Column_PercentageSaved.Name = "Column_PercentageSaved";
			this.Column_PercentageSaved.ReadOnly = true;
			this.Column_PercentageSaved.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_PercentageSaved.Width = 50;
			// 
			// Column_Availability
			// 
			this.Column_Availability.DataPropertyName = "Availability";
			this.Column_Availability.HeaderText = "在庫状況";
			this.Column_Availability.Name = "Column_Availability";
			this.Column_Availability.ReadOnly = true;
			this.Column_Availability.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_Availability.Width = 100;
			// 
			// Column_QuantityOfStock
			// 
			this.Column_QuantityOfStock.DataPropertyName = "QuantityOfStock";
			this.Column_QuantityOfStock.HeaderText = "在庫数";
			this.Column_QuantityOfStock.Name = "Column_QuantityOfStock";
			this.Column_QuantityOfStock.ReadOnly = true;
			this.Column_QuantityOfStock.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_QuantityOfStock.Width = 50;
			// 
			// Column_LowestPrice
			// 
			this.Column_LowestPrice.DataPropertyName = "LowestPrice";
			this.Column_LowestPrice.HeaderText = "最安値";
			this.Column_LowestPrice.Name = "Column_LowestPrice";
			this.Column_LowestPrice.ReadOnly = true;
			this.Column_LowestPrice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_LowestPrice.Width = 60;
			// 
			// Column_LowestNewPrice
			// 
			this.Column_LowestNewPrice.DataPropertyName = "LowestNewPrice";
			this.Column_LowestNewPrice.HeaderText = "新品最安値";
			this.Column_LowestNewPrice.Name = "Column_LowestNewPrice";
			this.Column_LowestNewPrice.ReadOnly = true;
			this.Column_LowestNewPrice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_LowestNewPrice.Width = 70;
			// 
			// Column_LowestUsedPrice
			// 
			this.Column_LowestUsedPrice.DataPropertyName = "LowestUsedPrice";
			this.Column_LowestUsedPrice.HeaderText = "中古最安値";
			this.Column_LowestUsedPrice.Name = "Column_LowestUsedPrice";
			this.Column_LowestUsedPrice.ReadOnly = true;
			this.Column_LowestUsedPrice.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_LowestUsedPrice.Width = 70;
			// 
			// Column_SalesRank
			// 
			this.Column_SalesRank.DataPropertyName = "SalesRank";
			this.Column_SalesRank.HeaderText = "ランキング";
			this.Column_SalesRank.Name = "Column_SalesRank";
			this.Column_SalesRank.ReadOnly = true;
			this.Column_SalesRank.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_SalesRank.Width = 60;
			// 
			// Column_AverageRating
			// 
			this.Column_AverageRating.DataPropertyName = "AverageRating";
			this.Column_AverageRating.HeaderText = "評価";
			this.Column_AverageRating.Name = "Column_AverageRating";
			this.Column_AverageRating.ReadOnly = true;
			this.Column_AverageRating.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_AverageRating.Width = 40;
			// 
			// Column_Ignore
			// 
			this.Column_Ignore.DataPropertyName = "Ignore";
			this.Column_Ignore.HeaderText = "無視";
			this.Column_Ignore.Name = "Column_Ignore";
			this.Column_Ignore.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_Ignore.Width = 30;
			// 
			// Column_Delete
			// 
			this.Column_Delete.DataPropertyName = "Delete";
			this.Column_Delete.HeaderText = "削除";
			this.Column_Delete.Name = "Column_Delete";
			this.Column_Delete.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_Delete.Width = 30;
			// 
			// Column_UpdateDate
			// 
			this.Column_UpdateDate.DataPropertyName = "UpdateDate";
			this.Column_UpdateDate.HeaderText = "更新日時";
			this.Column_UpdateDate.Name = "Column_UpdateDate";
			this.Column_UpdateDate.ReadOnly = true;
			this.Column_UpdateDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_UpdateDate.Width = 110;
			// 
			// Column_AddDate
			// 
			this.Column_AddDate.DataPropertyName = "AddDate";
			this.Column_AddDate.HeaderText = "登録日";
			this.Column_AddDate.Name = "Column_AddDate";
			this.Column_AddDate.ReadOnly = true;
			this.Column_AddDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_AddDate.Width = 80;
			// 
			// Column_EAN
			// 
			this.Column_EAN.DataPropertyName = "EAN";
			this.Column_EAN.HeaderText = "EAN";
			this.Column_EAN.Name = "Column_EAN";
			this.Column_EAN.ReadOnly = true;
			this.Column_EAN.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_EAN.Width = 100;
			// 
			// Column_Asin
			// 
			this.Column_Asin.DataPropertyName = "Asin";
			this.Column_Asin.HeaderText = "ASIN";
			this.Column_Asin.Name = "Column_Asin";
			this.Column_Asin.ReadOnly = true;
			this.Column_Asin.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Column_Asin.Width = 80;
			// 
			// bindingSource1
			// 
			this.bindingSource1.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.bindingSource1_ListChanged);
			// 
			// contextMenuStrip_DataGridView
			// 
			this.contextMenuStrip_DataGridView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_OpenPage,
			this.toolStripMenuItem_Copy,
			this.toolStripSeparator12,
			this.toolStripMenuItem_EditTag,
			this.toolStripMenuItem_AddTag,
			this.toolStripMenuItem_DeleteTag,
			this.toolStripMenuItem_ClearTag,
			this.toolStripMenuItem_ItemTag,
			this.toolStripSeparator13,
			this.toolStripMenuItem_Edit,
			this.toolStripMenuItem_DataBaseAdd,
			this.toolStripMenuItem_DataBaseDelete,
			this.toolStripMenuItem_DataBaseNew,
			this.toolStripSeparator14,
			this.toolStripMenuItem_SendCart,
			this.toolStripMenuItem_SendItemCheck,
			this.toolStripMenuItem_Ignore,
			this.toolStripMenuItem_Delete});
			this.contextMenuStrip_DataGridView.Name = "contextMenuStrip_DataGridView";
			this.contextMenuStrip_DataGridView.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_DataGridView_Opening);
			// 
			// toolStripMenuItem_OpenPage
			// 
			this.toolStripMenuItem_OpenPage.Name = "toolStripMenuItem_OpenPage";
			this.toolStripMenuItem_OpenPage.Text = "ページを開く(&O)";
			this.toolStripMenuItem_OpenPage.Click += new System.EventHandler(this.toolStripMenuItem_OpenPage_Click);
			// 
			// toolStripMenuItem_Copy
			// 
			this.toolStripMenuItem_Copy.Name = "toolStripMenuItem_Copy";
			this.toolStripMenuItem_Copy.Text = "コピー(&C)";
			this.toolStripMenuItem_Copy.Click += new System.EventHandler(this.toolStripMenuItem_Copy_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			// 
			// toolStripMenuItem_EditTag
			// 
			this.toolStripMenuItem_EditTag.Name = "toolStripMenuItem_EditTag";
			this.toolStripMenuItem_EditTag.Text = "タグ(&T)";
			// 
			// toolStripMenuItem_AddTag
			// 
			this.toolStripMenuItem_AddTag.Name = "toolStripMenuItem_AddTag";
			this.toolStripMenuItem_AddTag.Text = "タグを追加(&T)";
			// 
			// toolStripMenuItem_DeleteTag
			// 
			this.toolStripMenuItem_DeleteTag.Name = "toolStripMenuItem_DeleteTag";
			this.toolStripMenuItem_DeleteTag.Text = "タグを外す(&R)";
			// 
			// toolStripMenuItem_ClearTag
			// 
			this.toolStripMenuItem_ClearTag.Name = "toolStripMenuItem_ClearTag";
			this.toolStripMenuItem_ClearTag.Text = "タグをクリア(&L)";
			this.toolStripMenuItem_ClearTag.Click += new System.EventHandler(this.toolStripMenuItem_ClearTag_Click);
			// 
			// toolStripMenuItem_ItemTag
			// 
			this.toolStripMenuItem_ItemTag.Name = "toolStripMenuItem_ItemTag";
			this.toolStripMenuItem_ItemTag.Text = "自動タグ(&U)";
			this.toolStripMenuItem_ItemTag.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_CreaterTag,
			this.toolStripMenuItem_TypeTag,
			this.toolStripMenuItem_SearchItemTag});
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			// 
			// toolStripMenuItem_Edit
			// 
			this.toolStripMenuItem_Edit.Name = "toolStripMenuItem_Edit";
			this.toolStripMenuItem_Edit.Text = "編集(&E)...";
			this.toolStripMenuItem_Edit.Click += new System.EventHandler(this.toolStripMenuItem_Edit_Click);
			// 
			// toolStripMenuItem_DataBaseAdd
			// 
			this.toolStripMenuItem_DataBaseAdd.Name = "toolStripMenuItem_DataBaseAdd";
			this.toolStripMenuItem_DataBaseAdd.Text = "データベースに登録(&B)";
			this.toolStripMenuItem_DataBaseAdd.Click += new System.EventHandler(this.toolStripMenuItem_DataBaseAdd_Click);
			// 
			// toolStripMenuItem_DataBaseDelete
			// 
			this.toolStripMenuItem_DataBaseDelete.Name = "toolStripMenuItem_DataBaseDelete";
			this.toolStripMenuItem_DataBaseDelete.Text = "データベースから削除(&M)";
			this.toolStripMenuItem_DataBaseDelete.Click += new System.EventHandler(this.toolStripMenuItem_DataBaseDelete_Click);
			// 
			// toolStripMenuItem_DataBaseNew
			// 
			this.toolStripMenuItem_DataBaseNew.Name = "toolStripMenuItem_DataBaseNew";
			this.toolStripMenuItem_DataBaseNew.Text = "新規登録(&N)...";
			this.toolStripMenuItem_DataBaseNew.Click += new System.EventHandler(this.toolStripMenuItem_DataBaseNew_Click);
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			// 
			// toolStripMenuItem_SendCart
			// 
			this.toolStripMenuItem_SendCart.Name = "toolStripMenuItem_SendCart";
			this.toolStripMenuItem_SendCart.Text = "カートに入れる(&K)";
			this.toolStripMenuItem_SendCart.Click += new System.EventHandler(this.toolStripMenuItem_SendCart_Click);
			// 
			// toolStripMenuItem_SendItemCheck
			// 
			this.toolStripMenuItem_SendItemCheck.Name = "toolStripMenuItem_SendItemCheck";
			this.toolStripMenuItem_SendItemCheck.Text = "アイテム監視に追加(&W)";
			this.toolStripMenuItem_SendItemCheck.Click += new System.EventHandler(this.toolStripMenuItem_SendItemCheck_Click);
			// 
			// toolStripMenuItem_Ignore
			// 
			this.toolStripMenuItem_Ignore.Name = "toolStripMenuItem_Ignore";
			this.toolStripMenuItem_Ignore.Text = "無視(&I)";
			this.toolStripMenuItem_Ignore.Click += new System.EventHandler(this.toolStripMenuItem_Ignore_Click);
			// 
			// toolStripMenuItem_Delete
			// 
			this.toolStripMenuItem_Delete.Name = "toolStripMenuItem_Delete";
			this.toolStripMenuItem_Delete.Text = "削除(&D)";
			this.toolStripMenuItem_Delete.Click += new System.EventHandler(this.toolStripMenuItem_Delete_Click);
			// 
			// toolStripMenuItem_CreaterTag
			// 
			this.toolStripMenuItem_CreaterTag.Name = "toolStripMenuItem_CreaterTag";
			this.toolStripMenuItem_CreaterTag.Text = "作者をタグに追加(&C)";
			this.toolStripMenuItem_CreaterTag.Click += new System.EventHandler(this.toolStripMenuItem_CreaterTag_Click);
			// 
			// toolStripMenuItem_TypeTag
			// 
			this.toolStripMenuItem_TypeTag.Name = "toolStripMenuItem_TypeTag";
			this.toolStripMenuItem_TypeTag.Text = "種類をタグに追加(&Y)";
			this.toolStripMenuItem_TypeTag.Click += new System.EventHandler(this.toolStripMenuItem_TypeTag_Click);
			// 
			// toolStripMenuItem_SearchItemTag
			// 
			this.toolStripMenuItem_SearchItemTag.Name = "toolStripMenuItem_SearchItemTag";
			this.toolStripMenuItem_SearchItemTag.Text = "検索名をタグに追加(&S)";
			this.toolStripMenuItem_SearchItemTag.Click += new System.EventHandler(this.toolStripMenuItem_SearchItemTag_Click);
			// 
			// panelToolStrip_SearchPanel
			// 
			this.panelToolStrip_SearchPanel.Controls.Add(this.searchPanel1);
			this.panelToolStrip_SearchPanel.Location = new System.Drawing.Point(0, 49);
			this.panelToolStrip_SearchPanel.Name = "panelToolStrip_SearchPanel";
			this.panelToolStrip_SearchPanel.Size = new System.Drawing.Size(700, 180);
			this.panelToolStrip_SearchPanel.Tag = true;
			this.panelToolStrip_SearchPanel.Text = "検索";
			this.panelToolStrip_SearchPanel.OrientationChanged += new System.EventHandler(this.panelToolStrip_SearchPanel_OrientationChanged);
			this.panelToolStrip_SearchPanel.VisibleChanged += new System.EventHandler(this.panelToolStrip_SearchPanel_VisibleChanged);
			// 
			// searchPanel1
			// 
			this.searchPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.searchPanel1.Name = "searchPanel1";
			this.searchPanel1.SearchButtonClick += new HondanaSan.SearchButtonClickEventHandler(this.searchPanel1_SearchButtonClick);
			this.searchPanel1.FormEnter += new System.EventHandler(this.searchPanel1_FormEnter);
			// 
			// panelToolStrip_ItemLookUp
			// 
			this.panelToolStrip_ItemLookUp.Controls.Add(this.itemLookupPanel1);
			this.panelToolStrip_ItemLookUp.Location = new System.Drawing.Point(0, 0);
			this.panelToolStrip_ItemLookUp.Name = "panelToolStrip_ItemLookUp";
			this.panelToolStrip_ItemLookUp.Size = new System.Drawing.Size(250, 400);
			this.panelToolStrip_ItemLookUp.Tag = true;
			this.panelToolStrip_ItemLookUp.Text = "アイテム詳細";
			this.panelToolStrip_ItemLookUp.OrientationChanged += new System.EventHandler(this.panelToolStrip_ItemLookUp_OrientationChanged);
			this.panelToolStrip_ItemLookUp.VisibleChanged += new System.EventHandler(this.panelToolStrip_ItemLookUp_VisibleChanged);
			// 
			// itemLookupPanel1
			// 
			this.itemLookupPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.itemLookupPanel1.Name = "itemLookupPanel1";
			this.itemLookupPanel1.AddCart += new HondanaSan.AddCartEventHandler(this.itemLookupPanel1_AddCart);
			this.itemLookupPanel1.ItemLoaded += new System.EventHandler(this.itemLookupPanel1_ItemLoaded);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_FileMenu,
			this.toolStripMenuItem_EditMenu,
			this.toolStripMenuItem_ViewMenu,
			this.toolStripMenuItem_ToolMenu,
			this.toolStripMenuItem_HelpMenu});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Tag = true;
			// 
			// toolStripMenuItem_FileMenu
			// 
			this.toolStripMenuItem_FileMenu.Name = "toolStripMenuItem_FileMenu";
			this.toolStripMenuItem_FileMenu.Text = "ファイル(&F)";
			this.toolStripMenuItem_FileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_AmazonCheckImport,
			this.toolStripSeparator1,
			this.toolStripMenuItem_Close});
			// 
			// toolStripMenuItem_EditMenu
			// 
			this.toolStripMenuItem_EditMenu.Name = "toolStripMenuItem_EditMenu";
			this.toolStripMenuItem_EditMenu.Text = "編集(&E)";
			this.toolStripMenuItem_EditMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_AllSelect,
			this.toolStripSeparator2,
			this.toolStripMenuItem_Search,
			this.toolStripMenuItem_EANInput});
			// 
			// toolStripMenuItem_ViewMenu
			// 
			this.toolStripMenuItem_ViewMenu.Name = "toolStripMenuItem_ViewMenu";
			this.toolStripMenuItem_ViewMenu.Text = "表示(&V)";
			this.toolStripMenuItem_ViewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_FixedThumbnail,
			this.toolStripMenuItem_EnableIgnore});
			// 
			// toolStripMenuItem_ToolMenu
			// 
			this.toolStripMenuItem_ToolMenu.Name = "toolStripMenuItem_ToolMenu";
			this.toolStripMenuItem_ToolMenu.Text = "ツール(&T)";
			this.toolStripMenuItem_ToolMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_EnableTask,
			this.toolStripSeparator3,
			this.toolStripMenuItem_Option});
			// 
			// toolStripMenuItem_HelpMenu
			// 
			this.toolStripMenuItem_HelpMenu.Name = "toolStripMenuItem_HelpMenu";
			this.toolStripMenuItem_HelpMenu.Text = "ヘルプ(&H)";
			this.toolStripMenuItem_HelpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_Version});
			// 
			// toolStripMenuItem_AmazonCheckImport
			// 
			this.toolStripMenuItem_AmazonCheckImport.Name = "toolStripMenuItem_AmazonCheckImport";
			this.toolStripMenuItem_AmazonCheckImport.Text = "AmazonCheck設定のインポート(&I)...";
			this.toolStripMenuItem_AmazonCheckImport.Click += new System.EventHandler(this.toolStripMenuItem_AmazonCheckImport_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			// 
			// toolStripMenuItem_Close
			// 
			this.toolStripMenuItem_Close.Name = "toolStripMenuItem_Close";
			this.toolStripMenuItem_Close.Text = "終了(&X)";
			this.toolStripMenuItem_Close.Click += new System.EventHandler(this.toolStripMenuItem_Close_Click);
			// 
			// toolStripMenuItem_AllSelect
			// 
			this.toolStripMenuItem_AllSelect.Name = "toolStripMenuItem_AllSelect";
			this.toolStripMenuItem_AllSelect.Text = "すべて選択(&A)";
			this.toolStripMenuItem_AllSelect.Click += new System.EventHandler(this.toolStripMenuItem_AllSelect_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			// 
			// toolStripMenuItem_Search
			// 
			this.toolStripMenuItem_Search.Name = "toolStripMenuItem_Search";
			this.toolStripMenuItem_Search.Text = "データベース検索(&S)...";
			this.toolStripMenuItem_Search.Click += new System.EventHandler(this.toolStripMenuItem_Search_Click);
			// 
			// toolStripMenuItem_EANInput
			// 
			this.toolStripMenuItem_EANInput.Name = "toolStripMenuItem_EANInput";
			this.toolStripMenuItem_EANInput.Text = "EAN/ISBNで検索(&E)...";
			this.toolStripMenuItem_EANInput.Click += new System.EventHandler(this.toolStripMenuItem_EANInput_Click);
			// 
			// toolStripMenuItem_FixedThumbnail
			// 
			this.toolStripMenuItem_FixedThumbnail.Name = "toolStripMenuItem_FixedThumbnail";
			this.toolStripMenuItem_FixedThumbnail.Text = "画像の列を固定(&F)";
			this.toolStripMenuItem_FixedThumbnail.Click += new System.EventHandler(this.toolStripMenuItem_FixedThumbnail_Click);
			// 
			// toolStripMenuItem_EnableIgnore
			// 
			this.toolStripMenuItem_EnableIgnore.Name = "toolStripMenuItem_EnableIgnore";
			this.toolStripMenuItem_EnableIgnore.Text = "無視したアイテムを表示(&I)";
			this.toolStripMenuItem_EnableIgnore.Click += new System.EventHandler(this.toolStripMenuItem_EnableIgnore_Click);
			// 
			// toolStripMenuItem_EnableTask
			// 
			this.toolStripMenuItem_EnableTask.Name = "toolStripMenuItem_EnableTask";
			this.toolStripMenuItem_EnableTask.Text = "タスクトレイに常駐(&T)";
			this.toolStripMenuItem_EnableTask.Click += new System.EventHandler(this.toolStripMenuItem_EnableTask_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			// 
			// toolStripMenuItem_Option
			// 
			this.toolStripMenuItem_Option.Name = "toolStripMenuItem_Option";
			this.toolStripMenuItem_Option.Text = "オプション(&O)...";
			this.toolStripMenuItem_Option.Click += new System.EventHandler(this.toolStripMenuItem_Option_Click);
			// 
			// toolStripMenuItem_Version
			// 
			this.toolStripMenuItem_Version.Name = "toolStripMenuItem_Version";
			this.toolStripMenuItem_Version.Text = "バージョン情報(&A)...";
			this.toolStripMenuItem_Version.Click += new System.EventHandler(this.toolStripMenuItem_Version_Click);
			// 
			// toolStrip_Main
			// 
			this.toolStrip_Main.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButton_SearchPanel,
			this.toolStripButton_ItemLookUpPanel,
			this.toolStripSeparator4,
			this.toolStripButton_OpenPage,
			this.toolStripButton_Copy,
			this.toolStripButton_Cart,
			this.toolStripButton_ItemCheck,
			this.toolStripButton_Ignore,
			this.toolStripButton_Delete,
			this.toolStripSeparator5,
			this.toolStripButton_Thumbnail,
			this.toolStripButton_EnableSchedule,
			this.toolStripSeparator6,
			this.toolStripButton_Help});
			this.toolStrip_Main.Location = new System.Drawing.Point(3, 24);
			this.toolStrip_Main.Name = "toolStrip_Main";
			this.toolStrip_Main.Tag = true;
			// 
			// toolStripButton_SearchPanel
			// 
			this.toolStripButton_SearchPanel.Name = "toolStripButton_SearchPanel";
			this.toolStripButton_SearchPanel.Text = "検索パネル";
			this.toolStripButton_SearchPanel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton_SearchPanel.Image = global::HondanaSan.Properties.Resources.Search;
			this.toolStripButton_SearchPanel.Click += new System.EventHandler(this.toolStripButton_SearchPanel_Click);
			// 
			// toolStripButton_ItemLookUpPanel
			// 
			this.toolStripButton_ItemLookUpPanel.Name = "toolStripButton_ItemLookUpPanel";
			this.toolStripButton_ItemLookUpPanel.Text = "アイテム詳細";
			this.toolStripButton_ItemLookUpPanel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton_ItemLookUpPanel.Image = global::HondanaSan.Properties.Resources.ItemLookUp;
			this.toolStripButton_ItemLookUpPanel.Click += new System.EventHandler(this.toolStripButton_ItemLookUpPanel_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			// 
			// toolStripButton_OpenPage
			// 
			this.toolStripButton_OpenPage.Name = "toolStripButton_OpenPage";
			this.toolStripButton_OpenPage.Text = "ページを開く";
			this.toolStripButton_OpenPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton_OpenPage.Image = global::HondanaSan.Properties.Resources.html;
			this.toolStripButton_OpenPage.Click += new System.EventHandler(this.toolStripButton_OpenPage_Click);
			// 
			// toolStripButton_Copy
			// 
			this.toolStripButton_Copy.Name = "toolStripButton_Copy";
			this.toolStripButton_Copy.Text = "コピー";
			this.toolStripButton_Copy.Click += new System.EventHandler(this.toolStripButton_Copy_Click);
			// 
			// toolStripButton_Cart
			// 
			this.toolStripButton_Cart.Name = "toolStripButton_Cart";
			this.toolStripButton_Cart.Text = "カートに入れる";
			this.toolStripButton_Cart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton_Cart.Image = global::HondanaSan.Properties.Resources.Cart;
			this.toolStripButton_Cart.Click += new System.EventHandler(this.toolStripButton_Cart_Click);
			// 
			// toolStripButton_ItemCheck
			// 
			this.toolStripButton_ItemCheck.Name = "toolStripButton_ItemCheck";
			this.toolStripButton_ItemCheck.Text = "アイテム監視に追加";
			this.toolStripButton_ItemCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton_ItemCheck.Image = global::HondanaSan.Properties.Resources.ItemCheck;
			this.toolStripButton_ItemCheck.Click += new System.EventHandler(this.toolStripButton_ItemCheck_Click);
			// 
			// toolStripButton_Ignore
			// 
			this.toolStripButton_Ignore.Name = "toolStripButton_Ignore";
			this.toolStripButton_Ignore.Text = "無視";
			this.toolStripButton_Ignore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton_Ignore.Image = global::HondanaSan.Properties.Resources.kesigomu;
			this.toolStripButton_Ignore.Click += new System.EventHandler(this.toolStripButton_Ignore_Click);
			// 
			// toolStripButton_Delete
			// 
			this.toolStripButton_Delete.Name = "toolStripButton_Delete";
			this.toolStripButton_Delete.Text = "削除";
			this.toolStripButton_Delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton_Delete.Image = global::HondanaSan.Properties.Resources.Delete;
			this.toolStripButton_Delete.Click += new System.EventHandler(this.toolStripButton_Delete_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			// 
			// toolStripButton_Thumbnail
			// 
			this.toolStripButton_Thumbnail.Name = "toolStripButton_Thumbnail";
			this.toolStripButton_Thumbnail.Text = "画像の表示";
			this.toolStripButton_Thumbnail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton_Thumbnail.Image = global::HondanaSan.Properties.Resources.ImageEnable;
			this.toolStripButton_Thumbnail.Click += new System.EventHandler(this.toolStripButton_Thumbnail_Click);
			// 
			// toolStripButton_EnableSchedule
			// 
			this.toolStripButton_EnableSchedule.Name = "toolStripButton_EnableSchedule";
			this.toolStripButton_EnableSchedule.Text = "新作チェック";
			this.toolStripButton_EnableSchedule.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton_EnableSchedule.Image = global::HondanaSan.Properties.Resources.Timer;
			this.toolStripButton_EnableSchedule.Click += new System.EventHandler(this.toolStripButton_EnableSchedule_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			// 
			// toolStripButton_Help
			// 
			this.toolStripButton_Help.Name = "toolStripButton_Help";
			this.toolStripButton_Help.Text = "ヘルプ";
			this.toolStripButton_Help.Click += new System.EventHandler(this.toolStripButton_Help_Click);
			// 
			// toolStrip_Filter
			// 
			this.toolStrip_Filter.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip_Filter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripSplitButton1,
			this.toolStripTextBox1});
			this.toolStrip_Filter.Location = new System.Drawing.Point(500, 24);
			this.toolStrip_Filter.Name = "toolStrip_Filter";
			this.toolStrip_Filter.Tag = true;
			// 
			// toolStripSplitButton1
			// 
			this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_KeywordFilter,
			this.toolStripMenuItem_TagFilter1,
			this.toolStripMenuItem_TagFilter2,
			this.toolStripMenuItem_TitleFilter,
			this.toolStripMenuItem_CreaterFilter,
			this.toolStripMenuItem_PublisherFilter,
			this.toolStripMenuItem_Type,
			this.toolStripMenuItem_Price_OverFilter,
			this.toolStripMenuItem_Price_Under_Filter,
			this.toolStripMenuItem_SellingPrice_OverFilter,
			this.toolStripMenuItem_SellingPrice_UnderFilter});
			this.toolStripSplitButton1.Image = global::HondanaSan.Properties.Resources.Search1;
			this.toolStripSplitButton1.Name = "toolStripSplitButton1";
			this.toolStripSplitButton1.Text = "フィルタ";
			// 
			// toolStripMenuItem_KeywordFilter
			// 
			this.toolStripMenuItem_KeywordFilter.Name = "toolStripMenuItem_KeywordFilter";
			this.toolStripMenuItem_KeywordFilter.Text = "キーワード(&K)";
			this.toolStripMenuItem_KeywordFilter.Click += new System.EventHandler(this.toolStripMenuItem_KeywordFilter_Click);
			// 
			// toolStripMenuItem_TagFilter1
			// 
			this.toolStripMenuItem_TagFilter1.Name = "toolStripMenuItem_TagFilter1";
			this.toolStripMenuItem_TagFilter1.Text = "タグ(&G)";
			this.toolStripMenuItem_TagFilter1.Click += new System.EventHandler(this.toolStripMenuItem_TagFilter1_Click);
			// 
			// toolStripMenuItem_TagFilter2
			// 
			this.toolStripMenuItem_TagFilter2.Name = "toolStripMenuItem_TagFilter2";
			this.toolStripMenuItem_TagFilter2.Text = "タグ部分(&P)";
			this.toolStripMenuItem_TagFilter2.Click += new System.EventHandler(this.toolStripMenuItem_TagFilter2_Click);
			// 
			// toolStripMenuItem_TitleFilter
			// 
			this.toolStripMenuItem_TitleFilter.Name = "toolStripMenuItem_TitleFilter";
			this.toolStripMenuItem_TitleFilter.Text = "タイトル(&T)";
			this.toolStripMenuItem_TitleFilter.Click += new System.EventHandler(this.toolStripMenuItem_TitleFilter_Click);
			// 
			// toolStripMenuItem_CreaterFilter
			// 
			this.toolStripMenuItem_CreaterFilter.Name = "toolStripMenuItem_CreaterFilter";
			this.toolStripMenuItem_CreaterFilter.Text = "作者(&C)";
			this.toolStripMenuItem_CreaterFilter.Click += new System.EventHandler(this.toolStripMenuItem_CreaterFilter_Click);
			// 
			// toolStripMenuItem_PublisherFilter
			// 
			this.toolStripMenuItem_PublisherFilter.Name = "toolStripMenuItem_PublisherFilter";
			this.toolStripMenuItem_PublisherFilter.Text = "出版社(&U)";
			this.toolStripMenuItem_PublisherFilter.Click += new System.EventHandler(this.toolStripMenuItem_PublisherFilter_Click);
			// 
			// toolStripMenuItem_Type
			// 
			this.toolStripMenuItem_Type.Name = "toolStripMenuItem_Type";
			this.toolStripMenuItem_Type.Text = "種類(&Y)";
			this.toolStripMenuItem_Type.Click += new System.EventHandler(this.toolStripMenuItem_Type_Click);
			// 
			// toolStripMenuItem_Price_OverFilter
			// 
			this.toolStripMenuItem_Price_OverFilter.Name = "toolStripMenuItem_Price_OverFilter";
			this.toolStripMenuItem_Price_OverFilter.Text = "価格 以上(&1)";
			this.toolStripMenuItem_Price_OverFilter.Click += new System.EventHandler(this.toolStripMenuItem_Price_OverFilter_Click);
			// 
			// toolStripMenuItem_Price_Under_Filter
			// 
			this.toolStripMenuItem_Price_Under_Filter.Name = "toolStripMenuItem_Price_Under_Filter";
			this.toolStripMenuItem_Price_Under_Filter.Text = "価格 以下(&2)";
			this.toolStripMenuItem_Price_Under_Filter.Click += new System.EventHandler(this.toolStripMenuItem_Price_Under_Filter_Click);
			// 
			// toolStripMenuItem_SellingPrice_OverFilter
			// 
			this.toolStripMenuItem_SellingPrice_OverFilter.Name = "toolStripMenuItem_SellingPrice_OverFilter";
			this.toolStripMenuItem_SellingPrice_OverFilter.Text = "販売価格 以上(&3)";
			this.toolStripMenuItem_SellingPrice_OverFilter.Click += new System.EventHandler(this.toolStripMenuItem_SellingPrice_OverFilter_Click);
			// 
			// toolStripMenuItem_SellingPrice_UnderFilter
			// 
			this.toolStripMenuItem_SellingPrice_UnderFilter.Name = "toolStripMenuItem_SellingPrice_UnderFilter";
			this.toolStripMenuItem_SellingPrice_UnderFilter.Text = "販売価格 以下(&4)";
			this.toolStripMenuItem_SellingPrice_UnderFilter.Click += new System.EventHandler(this.toolStripMenuItem_SellingPrice_UnderFilter_Click);
			// 
			// toolStripTextBox1
			// 
			this.toolStripTextBox1.Name = "toolStripTextBox1";
			this.toolStripTextBox1.Size = new System.Drawing.Size(150, 25);
			this.toolStripTextBox1.TextBox.MinimumSize = new System.Drawing.Size(150, 0);
			this.toolStripTextBox1.TextChanged += new System.EventHandler(this.toolStripTextBox1_TextChanged);
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip_NotifyIcon;
			this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
			// 
			// contextMenuStrip_NotifyIcon
			// 
			this.contextMenuStrip_NotifyIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_NotifyIcon_Visible,
			this.toolStripMenuItem_NotifyIcon_Close});
			this.contextMenuStrip_NotifyIcon.Name = "contextMenuStrip_NotifyIcon";
			// 
			// toolStripMenuItem_NotifyIcon_Visible
			// 
			this.toolStripMenuItem_NotifyIcon_Visible.Name = "toolStripMenuItem_NotifyIcon_Visible";
			this.toolStripMenuItem_NotifyIcon_Visible.Text = "表示(&S)";
			this.toolStripMenuItem_NotifyIcon_Visible.Click += new System.EventHandler(this.toolStripMenuItem_NotifyIcon_Visible_Click);
			// 
			// toolStripMenuItem_NotifyIcon_Close
			// 
			this.toolStripMenuItem_NotifyIcon_Close.Name = "toolStripMenuItem_NotifyIcon_Close";
			this.toolStripMenuItem_NotifyIcon_Close.Text = "終了(&X)";
			this.toolStripMenuItem_NotifyIcon_Close.Click += new System.EventHandler(this.toolStripMenuItem_NotifyIcon_Close_Click);
			// 
			// timer1
			// 
			this.timer1.Interval = 60000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(700, 466);
			this.Controls.Add(this.toolStripContainer1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.Text = "HondanaSan";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.LeftToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.RightToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.ResumeLayout(false);
			this.statusStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.contextMenuStrip_TreeView.ResumeLayout(false);
			this.contextMenuStrip_Tab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
			this.contextMenuStrip_DataGridView.ResumeLayout(false);
			this.panelToolStrip_SearchPanel.ResumeLayout(false);
			this.panelToolStrip_ItemLookUp.ResumeLayout(false);
			this.menuStrip1.ResumeLayout(false);
			this.toolStrip_Main.ResumeLayout(false);
			this.toolStrip_Filter.ResumeLayout(false);
			this.contextMenuStrip_NotifyIcon.ResumeLayout(false);
			this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
			this.toolStripContainer1.LeftToolStripPanel.PerformLayout();
			this.toolStripContainer1.RightToolStripPanel.PerformLayout();
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.toolStripContainer1.PerformLayout();
			this.statusStrip1.PerformLayout();
			this.menuStrip1.PerformLayout();
			this.toolStrip_Main.PerformLayout();
			this.toolStrip_Filter.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_LoadImage;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Message;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Count;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.TreeView treeView;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_TreeView;
		private System.Windows.Forms.ImageList imageList_TreeView;
		private HondanaSan.DragableTabControl tabControl_MainTab;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_Tab;
		private HondanaSan.BookTagingDataGridView dataGridView1;
		private System.Windows.Forms.BindingSource bindingSource1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_DataGridView;
		private HondanaSan.PanelToolStrip panelToolStrip_SearchPanel;
		private HondanaSan.SearchPanel searchPanel1;
		private HondanaSan.PanelToolStrip panelToolStrip_ItemLookUp;
		private HondanaSan.ItemLookupPanel itemLookupPanel1;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStrip toolStrip_Main;
		private System.Windows.Forms.ToolStrip toolStrip_Filter;
		private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
		private System.Windows.Forms.ToolStripTextBox toolStripTextBox1;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip_NotifyIcon;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AmazonCheckImport;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Close;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AllSelect;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Search;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_EANInput;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_FixedThumbnail;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_EnableIgnore;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_EnableTask;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Option;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Version;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_FileMenu;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_EditMenu;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ViewMenu;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ToolMenu;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_HelpMenu;
		private System.Windows.Forms.ToolStripButton toolStripButton_SearchPanel;
		private System.Windows.Forms.ToolStripButton toolStripButton_ItemLookUpPanel;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton toolStripButton_OpenPage;
		private System.Windows.Forms.ToolStripButton toolStripButton_Copy;
		private System.Windows.Forms.ToolStripButton toolStripButton_Cart;
		private System.Windows.Forms.ToolStripButton toolStripButton_ItemCheck;
		private System.Windows.Forms.ToolStripButton toolStripButton_Ignore;
		private System.Windows.Forms.ToolStripButton toolStripButton_Delete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripButton toolStripButton_Thumbnail;
		private System.Windows.Forms.ToolStripButton toolStripButton_EnableSchedule;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripButton toolStripButton_Help;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_KeywordFilter;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TagFilter1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TagFilter2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TitleFilter;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_CreaterFilter;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_PublisherFilter;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Type;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Price_OverFilter;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Price_Under_Filter;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SellingPrice_OverFilter;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SellingPrice_UnderFilter;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Tab;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_NewTab;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Update;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Schedule;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_CancelUpdate;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_NewFolder;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Favorite;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TreeSave;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Compaction;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Remove;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TabUpdate;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TabCancel;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Lock;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TabSave;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_RemoveTab;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TabClear;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_CreaterTag;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_TypeTag;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SearchItemTag;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_OpenPage;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Copy;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_EditTag;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_AddTag;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_DeleteTag;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ClearTag;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ItemTag;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Edit;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_DataBaseAdd;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_DataBaseDelete;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_DataBaseNew;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SendCart;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SendItemCheck;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Ignore;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Delete;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_NotifyIcon_Visible;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_NotifyIcon_Close;
		private HondanaSan.DataGridViewThumbnailViewColumn Column1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Title;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Creater;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Publisher;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_PublicationDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Price;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_ProductGroup;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Tag;
		private System.Windows.Forms.DataGridViewCheckBoxColumn Column_IsDataBase;
		private HondanaSan.DataGridViewNumericUpDownColumn Column_CartItemCount;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_CartItemPrice;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_CartItemShopName;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_SellingPrice;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_LoyaltyPoints;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_PercentageSaved;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Availability;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_QuantityOfStock;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_LowestPrice;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_LowestNewPrice;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_LowestUsedPrice;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_SalesRank;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_AverageRating;
		private System.Windows.Forms.DataGridViewCheckBoxColumn Column_Ignore;
		private System.Windows.Forms.DataGridViewCheckBoxColumn Column_Delete;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_UpdateDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_AddDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_EAN;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Asin;
	}
}
