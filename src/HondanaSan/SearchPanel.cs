using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace HondanaSan {
	/// <summary>
	/// ジャンルツリーと検索条件の入力欄を持つ検索パネル
	/// </summary>
	public partial class SearchPanel : UserControl {

		private ItemSearchRequest _itemSearchRequest;
		private ItemSearchRequest _editingItemSearchRequest = ItemSearchRequest.DefaultRequest;
		private bool _suspendFormValue;

		public SearchPanel() {
			InitializeComponent();
			AddRootNode("すべて", null, SearchIndexType.Blended);
			AddRootNode("本", "465392", SearchIndexType.Books);
			AddRootNode("洋書", "800100", SearchIndexType.ForeignBooks);
			AddRootNode("ミュージック", "800200", SearchIndexType.Music);
			AddRootNode("クラシック", "800300", SearchIndexType.Classical);
			AddRootNode("ビデオ", null, SearchIndexType.Video);
			AddRootNode("DVD", "800400", SearchIndexType.DVD);
			AddRootNode("VHS", null, SearchIndexType.VHS);
			AddRootNode("家電＆カメラ", "800700", SearchIndexType.Electronics);
			AddRootNode("おもちゃ", "800800", SearchIndexType.Toys);
			AddRootNode("ゲーム", "800500", SearchIndexType.VideoGames);
			AddRootNode("ホーム＆キッチン", "800900", SearchIndexType.Kitchen);
			AddRootNode("PCソフト", "800600", SearchIndexType.Software);
			AddRootNode("スポーツ＆アウトドア", null, SearchIndexType.SportingGoods);
			AddRootNode("ヘルス＆ビューティー", null, SearchIndexType.HealthPersonalCare);
			AddRootNode("曲名", null, SearchIndexType.MusicTracks);
			AddRootNode("時計", null, SearchIndexType.Watches);
			AddRootNode("ベビー＆マタニティ", null, SearchIndexType.Baby);
			AddRootNode("アパレル", null, SearchIndexType.Apparel);
			ItemSearchRequest = ItemSearchRequest.DefaultRequest;
		}

		/// <summary>
		/// ジャンルIDの無いルートは子ジャンルを取得しません
		/// </summary>
		private void AddRootNode(string text, string browseNodeID, SearchIndexType searchIndex) {
			treeView1.Nodes.Add(new BrowseTreeNode(text, browseNodeID, searchIndex, browseNodeID == null, false));
		}

		/// <summary>
		/// 表示するリクエストを取得/設定します。設定すると編集中のリクエストはその複製になります
		/// </summary>
		[Browsable(false),DefaultValue(null)]
		public ItemSearchRequest ItemSearchRequest {
			get {
				return _itemSearchRequest;
			}
			set {
				_itemSearchRequest = value;
				_editingItemSearchRequest = new ItemSearchRequest();
				_editingItemSearchRequest.SearchIndex = value.SearchIndex;
				_editingItemSearchRequest.BrowseNode = value.BrowseNode;
				foreach(PropertyInfo info in typeof(ItemSearchRequest).GetProperties()) {
					if(Attribute.IsDefined(info, typeof(RequestPropertyAttribute))) {
						info.SetValue(_editingItemSearchRequest, info.GetValue(value, null), null);
					}
				}
				SearchIndexType index = value.SearchIndexType;
				BrowseTreeNode node = null;
				BrowseTreeNode root = null;
				foreach(TreeNode n in treeView1.Nodes) {
					if(((BrowseTreeNode)n).SearchIndexType == index) {
						root = (BrowseTreeNode)n;
						node = root.Get(value.BrowseNode, index);
					}
				}
				// ツリーに無いジャンルは仮にルートの下に置き、親ジャンルの取得時に移動させます
				if(node == null && root != null && !string.IsNullOrEmpty(value.BrowseNode)) {
					node = new BrowseTreeNode(value.BrowseNode, value.BrowseNode, index, false, true);
					root.Nodes.Add(node);
				}
				_suspendFormValue = true;
				try {
					treeView1.SelectedNode = node != null ? node : root;
				}
				finally {
					_suspendFormValue = false;
				}
				UpdateFormControls();
			}
		}

		/// <summary>
		/// 編集中のリクエスト
		/// </summary>
		[Browsable(false)]
		public ItemSearchRequest EditingItemSearchRequest {
			get {
				return _editingItemSearchRequest;
			}
		}

		/// <summary>
		/// 選択しているジャンル名
		/// </summary>
		[Browsable(false)]
		public string BrowseNodeName {
			get {
				return treeView1.SelectedNode == null ? null : treeView1.SelectedNode.Text;
			}
		}

		[Browsable(true),DefaultValue(160)]
		public int SplitterDistance {
			get {
				return splitContainer1.SplitterDistance;
			}
			set {
				splitContainer1.SplitterDistance = value;
			}
		}

		/// <summary>
		/// Verticalでツリーを上に、Horizontalでツリーを左に置きます
		/// </summary>
		[Browsable(true),DefaultValue(Orientation.Horizontal)]
		public Orientation Orientation {
			get {
				return splitContainer1.Orientation == Orientation.Vertical ? Orientation.Horizontal : Orientation.Vertical;
			}
			set {
				splitContainer1.Orientation = value == Orientation.Vertical ? Orientation.Horizontal : Orientation.Vertical;
			}
		}

		public event SearchButtonClickEventHandler SearchButtonClick;

		public event EventHandler FormEnter;

		// 選択したジャンルで検索するようにし、子ジャンルを取得する
		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e) {
			BrowseTreeNode node = (BrowseTreeNode)e.Node;
			if(!_suspendFormValue) {
				_editingItemSearchRequest.SearchIndex = node.SearchIndex;
				_editingItemSearchRequest.BrowseNode = node.BrowseNode;
				UpdateFormControls();
			}
			node.Update();
		}

		/// <summary>
		/// 編集中のサーチインデックスで使える項目の入力欄を作り直します。使えない項目は消去します
		/// </summary>
		private void UpdateFormControls() {
			SearchIndexType index = _editingItemSearchRequest.SearchIndexType;
			_suspendFormValue = true;
			tableLayoutPanel1.SuspendLayout();
			try {
				while(tableLayoutPanel1.Controls.Count > 0) {
					tableLayoutPanel1.Controls[0].Dispose();
				}
				tableLayoutPanel1.RowCount = 0;
				tableLayoutPanel1.RowStyles.Clear();
				foreach(PropertyInfo info in typeof(ItemSearchRequest).GetProperties()) {
					RequestPropertyAttribute attribute = Attribute.GetCustomAttribute(info, typeof(RequestPropertyAttribute)) as RequestPropertyAttribute;
					if(attribute == null) {
						continue;
					}
					if((attribute.SearchIndex & index) == 0) {
						info.SetValue(_editingItemSearchRequest, null, null);
						continue;
					}
					string value = info.GetValue(_editingItemSearchRequest, null) as string;
					Control control;
					switch(attribute.ControlType) {
						case SearchIndexControlType.ComboBox:
							FormComboBox comboBox = new FormComboBox();
							comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
							comboBox.DisplayMember = "Text";
							foreach(RequestEnumPropertyAttribute enumAttribute in Attribute.GetCustomAttributes(info, typeof(RequestEnumPropertyAttribute))) {
								if((enumAttribute.SearchIndex & index) != 0) {
									comboBox.Items.AddRange(enumAttribute.QueryItems);
								}
							}
							foreach(RequestEnumPropertyAttribute.QueryItem item in comboBox.Items) {
								if(item.Tag == (value ?? "")) {
									comboBox.SelectedItem = item;
								}
							}
							// 使えない値は指定無しにします
							if(comboBox.SelectedItem == null && comboBox.Items.Count > 0) {
								comboBox.SelectedIndex = 0;
								info.SetValue(_editingItemSearchRequest, null, null);
							}
							control = comboBox;
							break;
						case SearchIndexControlType.NumericUpDown:
							FormNumericUpDown numericUpDown = new FormNumericUpDown();
							numericUpDown.Maximum = 10000000;
							numericUpDown.Increment = 100;
							decimal price;
							numericUpDown.Value = decimal.TryParse(value, out price) ? price : 0;
							control = numericUpDown;
							break;
						default:
							control = new FormTextBox();
							control.Text = value;
							break;
					}
					control.Tag = info;
					control.Dock = DockStyle.Fill;
					((FormControl)control).FormValueChanged += new EventHandler(formControl_FormValueChanged);
					((FormControl)control).FormEnter += new EventHandler(formControl_FormEnter);
					Label label = new Label();
					label.Text = attribute.Info;
					label.AutoSize = true;
					label.Anchor = AnchorStyles.Left;
					tableLayoutPanel1.Controls.Add(label, 0, tableLayoutPanel1.RowCount);
					tableLayoutPanel1.Controls.Add(control, 1, tableLayoutPanel1.RowCount++);
					tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.AutoSize));
				}
				// 余白は最後の空の行に置きます
				tableLayoutPanel1.RowCount++;
				tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			}
			finally {
				tableLayoutPanel1.ResumeLayout();
				_suspendFormValue = false;
			}
		}

		// 入力された値を編集中のリクエストに書き込む
		private void formControl_FormValueChanged(object sender, EventArgs e) {
			if(_suspendFormValue) {
				return;
			}
			Control control = (Control)sender;
			string value = control.Text;
			if(control is FormComboBox) {
				value = ((RequestEnumPropertyAttribute.QueryItem)((FormComboBox)control).SelectedItem).Tag;
			}
			else if(control is FormNumericUpDown && value == "0") {
				value = null;
			}
			((PropertyInfo)control.Tag).SetValue(_editingItemSearchRequest, string.IsNullOrEmpty(value) ? null : value, null);
		}

		private void formControl_FormEnter(object sender, EventArgs e) {
			if(FormEnter != null) {
				FormEnter(this, e);
			}
		}

		// 新しいタブで検索ボタンでは常に新しいタブを開く
		private void button_Search_Click(object sender, EventArgs e) {
			if(SearchButtonClick != null) {
				SearchButtonClick(this, new SearchButtonClickEventArgs(sender == button_NewTabSearch || MySettings.Instance.CreateTab_Search));
			}
		}
	}
}
