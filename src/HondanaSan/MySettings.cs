/*
 * Holds the application's persisted user settings as a lazily created singleton, read from and
 * written to an XML file in a folder named after the Windows user under the executable's startup
 * folder. The first Instance access deserializes that file through Load, falls back to defaults
 * when the file is missing or unreadable, and then folds the Enable...View flags into the
 * OptionalItemElement bit set. OptionalItemElement has no setter, so XmlSerializer does not store
 * it and it is rebuilt on each load. Save writes a temporary file and moves it over the old one,
 * so a failed serialization leaves the existing file untouched. The class also lazily opens one
 * shared database connection from ProviderAndConnection, and offers static helpers for assembly
 * metadata, help and home-page links and error dialogs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Data.Common;
using System.Drawing;

namespace HondanaSan
{
    /// <summary>
    /// 各種構成設定を保持するクラスです｡
    /// シングルトン クラスです｡
    /// </summary>
    public class MySettings
    {
        #region 定数
        /// <summary>
        /// 多重起動を防ぐためのMutex名です｡
        /// </summary>
        public static readonly string MutexName = ApplicationTitle + "Mutex";
        /// <summary>
        /// 設定ファイルを保存するフォルダの位置です｡
        /// </summary>
        public static readonly string SettingsDirectory = Application.StartupPath + "\\" + Environment.UserName;
        /// <summary>
        /// 設定ファイルを保存する位置です｡
        /// </summary>
        public static readonly string SettingsFilePath = SettingsDirectory + "\\settings.xml";
        /// <summary>
        /// 本棚ファイルを保存する位置です｡
        /// </summary>
        public static readonly string BookPath = SettingsDirectory + "\\Book.root";
        /// <summary>
        /// 一時アイテムファイルを保存する位置です｡
        /// </summary>
        public static readonly string TemporaryPath = BookPath + "\\一時アイテム.temporary";
        /// <summary>
        /// アイテムファイルを保存する位置です｡
        /// </summary>
        public static readonly string ItemsPath = BookPath + "\\Items.folder";
        /// <summary>
        /// アイテムファイルを保存する位置です｡
        /// </summary>
        public static readonly string ItemsFilePath = SettingsDirectory + "\\Items.MDB";
        /// <summary>
        /// ホームページの位置です｡
        /// </summary>
        public static readonly string HomePageAddress = "http://bookshelf-app.example/";
        /// <summary>
        /// ヘルプページの位置です｡
        /// </summary>
        public static readonly string HelpAddress = "http://bookshelf-app.example/help.html";
        /// <summary>
        /// インストール済みデータプロバイダ。0:プロバイダ名　1:接続文字列
        /// </summary>
        public static string[] ProviderAndConnection = new string[] { "System.Data.OleDb", "provider=Microsoft.Jet.OLEDB.4.0;Data Source = " + ItemsFilePath + ";" };
        #endregion
        #region インスタンス生成
        /// <summary>
        /// インスタンスを記憶する静的変数です｡
        /// </summary>
        private static MySettings _instance = null;
        /// <summary>
        /// インスタンスを取得します｡
        /// </summary>
        public static MySettings Instance
        {
            get
            {
                // Everything below runs only on the first access; afterwards the cached object is
                // returned and the settings file is not read again, so edits to the file during a
                // run are not picked up.
                if (_instance == null)
                {
                    // Load returns null for a missing file or folder and, after showing an error
                    // dialog, for any other read or parse failure; the fallback below then builds
                    // defaults, so Instance itself returns a non-null object.
                    _instance = Load(SettingsFilePath) as MySettings;
                    if (_instance == null)
                    {
                        // The private constructor gives an object whose fields hold only their
                        // initializer values.
                        _instance = new MySettings();
                    }
                    // The bits are only ever OR'd in here, once per process, and the backing field
                    // is private, so changing a view flag later leaves OptionalItemElement as it
                    // was; e.g. a fresh default instance ends with SellingPrice | LowestPrice,
                    // since those two flags start true.
                    if (_instance.EnableSalesRankView == true)
                    {
                        _instance._optionalItemElement |= BookItemElementName.SalesRank;
                    }
                    if (_instance.EnableAverageRatingView == true)
                    {
                        _instance._optionalItemElement |= BookItemElementName.AverageRating;
                    }
                    if (_instance.EnableSellingPriceView == true)
                    {
                        _instance._optionalItemElement |= BookItemElementName.SellingPrice;
                    }
                    if (_instance.EnableLoyaltyPointsView == true)
                    {
                        _instance._optionalItemElement |= BookItemElementName.LoyaltyPoints;
                    }
                    if (_instance.EnablePercentageSavedView == true)
                    {
                        _instance._optionalItemElement |= BookItemElementName.PercentageSaved;
                    }
                    if (_instance.EnableAvailabilityView == true)
                    {
                        _instance._optionalItemElement |= BookItemElementName.Availability;
                    }
                    if (_instance.EnableQuantityOfStockView == true)
                    {
                        _instance._optionalItemElement |= BookItemElementName.QuantityOfStock;
                    }
                    if (_instance.EnableLowestPriceView == true)
                    {
                        _instance._optionalItemElement |= BookItemElementName.LowestPrice;
                    }
                    if (_instance.EnableLowestNewPriceView == true)
                    {
                        _instance._optionalItemElement |= BookItemElementName.LowestNewPrice;
                    }
                    if (_instance.EnableLowestUsedPriceView == true)
                    {
                        _instance._optionalItemElement |= BookItemElementName.LowestUsedPrice;
                    }
                }
                return _instance;
            }
        }
        #endregion
        #region プロパティ
        #region ウィンドウの設定
        /// <summary>
        /// Field initializers in this class are the defaults: a fresh instance keeps them, and
        /// XmlSerializer keeps them too for any property missing from an older file, so new
        /// settings can be added without breaking existing files.
        /// </summary>
        private Size _size = new Size(700, 500);
        /// <summary>
        /// 前のウィンドウサイズを保持または設定します。
        /// </summary>
        public System.Drawing.Size Size
        {
            get { return _size; }
            set { _size = value; }
        }

        private Point _location = new Point(100, 100);
        /// <summary>
        /// 前のウィンドウ位置を保持または設定します。
        /// </summary>
        public System.Drawing.Point Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// With no initializer this starts as FormWindowState.Normal, the enum's zero value.
        /// </summary>
        private FormWindowState _windowState;
        /// <summary>
        /// 前のメインウィンドウ状態を保持または設定します。
        /// </summary>
        public FormWindowState WindowState
        {
            get { return _windowState; }
            set { _windowState = value; }
        }

        private int _splitterDistance1 = 100;
        /// <summary>
        /// 前の分割位置を保持または設定します。
        /// </summary>
        public int SplitterDistance1
        {
            get { return _splitterDistance1; }
            set { _splitterDistance1 = value; }
        }

        private int _splitterDistance2 = 100;
        /// <summary>
        /// 前の分割位置を保持または設定します。
        /// </summary>
        public int SplitterDistance2
        {
            get { return _splitterDistance2; }
            set { _splitterDistance2 = value; }
        }

        private int _splitterDistance3 = 100;
        /// <summary>
        /// 前の分割位置を保持または設定します。
        /// </summary>
        public int SplitterDistance3
        {
            get { return _splitterDistance3; }
            set { _splitterDistance3 = value; }
        }

        private int _splitterDistance4 = 100;
        /// <summary>
        /// 前の分割位置を保持または設定します。
        /// </summary>
        public int SplitterDistance4
        {
            get { return _splitterDistance4; }
            set { _splitterDistance4 = value; }
        }

        private int _selectItemLookUpTab = 0;
        /// <summary>
        /// 選択しているページの種類を表す数値を保持または取得します。＜タブ切り替え＞
        /// </summary>
        public int SelectItemLookUpTab
        {
            get
            {
                return _selectItemLookUpTab;
            }
            set
            {
                _selectItemLookUpTab = value;
            }
        }

        /// <summary>
        /// Initialized so readers do not see null when the file has no element for this list; on
        /// load XmlSerializer fills the list it gets from the getter, or assigns one through the
        /// setter.
        /// </summary>
        private List<BookItemsTabPage> _tabPages = new List<BookItemsTabPage>();
        /// <summary>
        /// 表示ページのリストを取得または設定します。
        /// </summary>
        public List<BookItemsTabPage> TabPages
        {
            get { return _tabPages; }
            set { _tabPages = value; }
        }

        private List<ColumnSetting> _columnSettings = new List<ColumnSetting>();
        /// <summary>
        /// 各リストビューの列の大きさを保持する一覧を取得または設定します。
        /// </summary>
        public List<ColumnSetting> ColumnSettings
        {
            get { return _columnSettings; }
            set { _columnSettings = value; }
        }

        private List<ToolStripSetting> _toolStripSettingList = new List<ToolStripSetting>();
        /// <summary>
        /// 各ツールストリップの表示状態を保持する一覧を取得または設定します。
        /// </summary>
        public List<ToolStripSetting> ToolStripSettingList
        {
            get { return _toolStripSettingList; }
            set { _toolStripSettingList = value; }
        }

        private int _selectTab = 0;
        /// <summary>
        /// 選択しているメインタブを表す数値を保持または取得します。＜タブ切り替え＞
        /// </summary>
        public int SelectTab
        {
            get { return _selectTab; }
            set { _selectTab = value; }
        }

        /// <summary>
        /// Null means no node was recorded; XmlSerializer omits a null string when saving, so it is
        /// still null after a save and reload.
        /// </summary>
        private string _selectNode = null;
        /// <summary>
        /// 選択しているノードを表す文字列を保持または取得します。＜ノード切り替え＞
        /// </summary>
        public string SelectNode
        {
            get { return _selectNode; }
            set { _selectNode = value; }
        }
        #endregion
        #region カートの通知設定
        /// <summary>
        /// Twenty-four hours by default. XmlSerializer does not store TimeSpan in a usable form, so
        /// this property is XmlIgnore and is persisted through ScheduleIntervalTicks instead; e.g.
        /// 24 hours is saved as 864000000000 ticks.
        /// </summary>
        private TimeSpan _scheduleInterval = new TimeSpan(24, 0, 0);
        /// <summary>
        /// カート通知しない間隔（時）
        /// </summary>
        [XmlIgnore]
        public TimeSpan ScheduleInterval
        {
            get
            {
                return _scheduleInterval;
            }
            set
            {
                _scheduleInterval = value;
            }
        }
        /// <summary>
        /// カート通知しない間隔（ティック）
        /// </summary>
        public long ScheduleIntervalTicks
        {
            get
            {
                return _scheduleInterval.Ticks;
            }
            set
            {
                // Replaces the whole interval; a negative tick count gives a negative TimeSpan and
                // is accepted as is.
                _scheduleInterval = new TimeSpan(value);
            }
        }
        #endregion
        #region 本棚のタブページのアクション設定
        /// <summary>
        /// No initializer, so the untagged-shelf action starts as DoubleClickAction's zero value,
        /// while the tagged-shelf action below starts as Cart.
        /// </summary>
        private DoubleClickAction _doubleClickAction;
        /// <summary>
        /// タグのない本棚上でのダブルクリック時のアクションを表す値を保持または取得します。
        /// </summary>
        public DoubleClickAction DoubleClickAction
        {
            get
            {
                return _doubleClickAction;
            }
            set
            {
                _doubleClickAction = value;
            }
        }

        private DoubleClickAction _doubleClickMarketAction = DoubleClickAction.Cart;
        /// <summary>
        /// タグのある本棚上でのダブルクリック時のアクションを表す値を保持または取得します。
        /// </summary>
        public DoubleClickAction DoubleClickMarketAction
        {
            get
            {
                return _doubleClickMarketAction;
            }
            set
            {
                _doubleClickMarketAction = value;
            }
        }

        private bool _firstAutoSelect = true;
        /// <summary>
        /// 本棚が開かれた時に一つ目のアイテムを自動選択するかどうかを表す値を保持または取得します。
        /// </summary>
        public bool FirstAutoSelect
        {
            get
            {
                return _firstAutoSelect;
            }
            set
            {
                _firstAutoSelect = value;
            }
        }
        #endregion
        #region 本棚の新刊チェック設定
        private bool _startUpSchedule;
        /// <summary>
        /// 起動時に予約実行するようにタイマーに仕掛けられているかを表す値を保持または取得します。
        /// </summary>
        public bool StartUpSchedule
        {
            get
            {
                return _startUpSchedule;
            }
            set
            {
                _startUpSchedule = value;
            }
        }

        /// <summary>
        /// Default of 500 items per new-release lookup; no bounds are enforced here, so zero or a
        /// negative number is stored unchanged.
        /// </summary>
        private int _autoNewReleaseCheckItemCount = 500;
        /// <summary>
        /// 新刊発売予定日を調べる際の最大アイテム数を表す値を保持または取得します。
        /// </summary>
        public int AutoNewReleaseCheckItemCount
        {
            get
            {
                return _autoNewReleaseCheckItemCount;
            }
            set
            {
                _autoNewReleaseCheckItemCount = value;
            }
        }

        private bool _enableItemCheckPublicationDateCheck = true;
        /// <summary>
        /// アイテム更新時に発売日を調べるタグの設定は有効かどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableItemCheckPublicationDateCheck
        {
            get
            {
                return _enableItemCheckPublicationDateCheck;
            }
            set
            {
                _enableItemCheckPublicationDateCheck = value;
            }
        }
        #endregion
        #region 詳細設定のタブ自動選択設定
        private bool _enableBalloon = true;
        /// <summary>
        /// タブの自動選択が完了したことを伝えるバルーンを表示するかどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableBalloon
        {
            get
            {
                return _enableBalloon;
            }
            set
            {
                _enableBalloon = value;
            }
        }
        private bool _createTab_Tree = true;
        /// <summary>
        /// タグのある本棚上での2つ目以降のタブ選択を許可するかどうかを表す値を保持または取得します。
        /// </summary>
        public bool CreateTab_Tree
        {
            get
            {
                return _createTab_Tree;
            }
            set
            {
                _createTab_Tree = value;
            }
        }
        private bool _createTab_Search = true;
        /// <summary>
        /// タグのない本棚上での2つ目以降のタブ選択を許可するかどうかを表す値を保持または取得します。
        /// </summary>
        public bool CreateTab_Search
        {
            get
            {
                return _createTab_Search;
            }
            set
            {
                _createTab_Search = value;
            }
        }
        #endregion
        #region 詳細設定のAmazon選択設定
        /// <summary>
        /// Adding a view flag to this group also needs a matching BookItemElementName check in
        /// Instance; otherwise the flag is saved but never reaches OptionalItemElement.
        /// </summary>
        private bool _enableSalesRankView = false;
        /// <summary>
        /// 売り上げランクを含めるかどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableSalesRankView
        {
            get
            {
                return _enableSalesRankView;
            }
            set
            {
                _enableSalesRankView = value;
            }
        }

        private bool _enableAverageRatingView = false;
        /// <summary>
        /// 平均的なユーザの評価を含めるかどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableAverageRatingView
        {
            get
            {
                return _enableAverageRatingView;
            }
            set
            {
                _enableAverageRatingView = value;
            }
        }

        private bool _enableSellingPriceView = true;
        /// <summary>
        /// アイテム提供者の提示する売価を含めるかどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableSellingPriceView
        {
            get
            {
                return _enableSellingPriceView;
            }
            set
            {
                _enableSellingPriceView = value;
            }
        }

        private bool _enableLoyaltyPointsView = false;
        /// <summary>
        /// ロイヤルティポイントを含めるかどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableLoyaltyPointsView
        {
            get
            {
                return _enableLoyaltyPointsView;
            }
            set
            {
                _enableLoyaltyPointsView = value;
            }
        }

        private bool _enablePercentageSavedView = false;
        /// <summary>
        /// アイテム提供者の割引率を含めるかどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnablePercentageSavedView
        {
            get
            {
                return _enablePercentageSavedView;
            }
            set
            {
                _enablePercentageSavedView = value;
            }
        }

        private bool _enableAvailabilityView = false;
        /// <summary>
        /// アイテムの供給状態を含めるかどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableAvailabilityView
        {
            get
            {
                return _enableAvailabilityView;
            }
            set
            {
                _enableAvailabilityView = value;
            }
        }

        private bool _enableQuantityOfStockView = false;
        /// <summary>
        /// アイテムの在庫数を含めるかどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableQuantityOfStockView
        {
            get
            {
                return _enableQuantityOfStockView;
            }
            set
            {
                _enableQuantityOfStockView = value;
            }
        }

        private bool _enableLowestPriceView = true;
        /// <summary>
        /// 最安値を含めるかどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableLowestPriceView
        {
            get
            {
                return _enableLowestPriceView;
            }
            set
            {
                _enableLowestPriceView = value;
            }
        }

        private bool _enableLowestNewPriceView = false;
        /// <summary>
        /// 最安値（新品)を含めるかどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableLowestNewPriceView
        {
            get
            {
                return _enableLowestNewPriceView;
            }
            set
            {
                _enableLowestNewPriceView = value;
            }
        }

        private bool _enableLowestUsedPriceView = false;
        /// <summary>
        /// 最安値（中古）を含めるかどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableLowestUsedPriceView
        {
            get
            {
                return _enableLowestUsedPriceView;
            }
            set
            {
                _enableLowestUsedPriceView = value;
            }
        }

        /// <summary>
        /// Starts as the enum's zero value and is only set in Instance, from the view flags, each
        /// time the singleton is created.
        /// </summary>
        private BookItemElementName _optionalItemElement;
        /// <summary>
        /// 選択情報を返します｡
        /// </summary>
        public BookItemElementName OptionalItemElement
        {
            get
            {
                return _optionalItemElement;
            }
        }
        #endregion
        #region 詳細設定の項目検査設定
        private bool _enableCreaterAutoTag;
        /// <summary>
        /// アーティスト形式チェックが有効かどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableCreaterAutoTag
        {
            get
            {
                return _enableCreaterAutoTag;
            }
            set
            {
                _enableCreaterAutoTag = value;
            }
        }
        private bool _enableTypeAutoTag;
        /// <summary>
        /// メディア種別チェックが有効かどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableTypeAutoTag
        {
            get
            {
                return _enableTypeAutoTag;
            }
            set
            {
                _enableTypeAutoTag = value;
            }
        }
        private bool _enableSearchItemAutoTag;
        /// <summary>
        /// 検索アイテムチェックが有効かどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableSearchItemAutoTag
        {
            get
            {
                return _enableSearchItemAutoTag;
            }
            set
            {
                _enableSearchItemAutoTag = value;
            }
        }
        #region デリゲートチェック
        /// <summary>
        /// Only the selling-price check starts on; every other check in this group starts false.
        /// </summary>
        private bool _enableSellingPriceCheck = true;
        /// <summary>
        /// 売価チェックが有効かどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableSellingPriceCheck
        {
            get
            {
                return _enableSellingPriceCheck;
            }
            set
            {
                _enableSellingPriceCheck = value;
            }
        }
        private bool _enableLowestPriceCheck;
        /// <summary>
        /// 最安値チェックが有効かどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableLowestPriceCheck
        {
            get
            {
                return _enableLowestPriceCheck;
            }
            set
            {
                _enableLowestPriceCheck = value;
            }
        }
        private bool _enableLowestNewPriceCheck;
        /// <summary>
        /// 最安値(新品）チェックが有効かどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableLowestNewPriceCheck
        {
            get
            {
                return _enableLowestNewPriceCheck;
            }
            set
            {
                _enableLowestNewPriceCheck = value;
            }
        }
        private bool _enableLowestUsedPriceCheck;
        /// <summary>
        /// 最安値（中古）チェックが有効かどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableLowestUsedPriceCheck
        {
            get
            {
                return _enableLowestUsedPriceCheck;
            }
            set
            {
                _enableLowestUsedPriceCheck = value;
            }
        }
        private bool _enableTitleCheck;
        /// <summary>
        /// タイトルチェックが有効かどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableTitleCheck
        {
            get
            {
                return _enableTitleCheck;
            }
            set
            {
                _enableTitleCheck = value;
            }
        }
        private bool _enablePublicationDateCheck;
        /// <summary>
        /// 発売日チェックが有効かどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnablePublicationDateCheck
        {
            get
            {
                return _enablePublicationDateCheck;
            }
            set
            {
                _enablePublicationDateCheck = value;
            }
        }
        private bool _enableReleaseCheck;
        /// <summary>
        /// 新刊発売日検査チェック2が有効かどうかを表す値を保持または取得します。
        /// </summary>
        public bool EnableReleaseCheck
        {
            get
            {
                return _enableReleaseCheck;
            }
            set
            {
                _enableReleaseCheck = value;
            }
        }
        #endregion
        #endregion
        #region 詳細設定のアイテム設定
        private bool _fixedThumbnail = true;
        /// <summary>
        /// サムネールのサイズをタグ毎に変えないかどうかを表す値を取得または設定します。
        /// </summary>
        public bool FixedThumbnail
        {
            get
            {
                return _fixedThumbnail;
            }
            set
            {
                _fixedThumbnail = value;
            }
        }
        private bool _enableThumbnail = true;
        /// <summary>
        /// サムネールを使用するかどうかを表す値を取得または設定します。
        /// </summary>
        public bool EnableThumbnail
        {
            get
            {
                return _enableThumbnail;
            }
            set
            {
                _enableThumbnail = value;
            }
        }
        private bool _enableIgnore = true;
        /// <summary>
        /// 除外リストを使用するかどうかを表す値を取得または設定します。
        /// </summary>
        public bool EnableIgnore
        {
            get
            {
                return _enableIgnore;
            }
            set
            {
                _enableIgnore = value;
            }
        }
        #endregion
        #region 定時実行設定
        private bool _enableSchedule = true;
        /// <summary>
        /// 定時実行を有効にするかどうかを表す値を取得または設定します。
        /// </summary>
        public bool EnableSchedule
        {
            get
            {
                return _enableSchedule;
            }
            set
            {
                _enableSchedule = value;
            }
        }

        private bool _enableTask;
        /// <summary>
        /// タスクトレイ上で定時実行を有効にするかどうかを表す値を取得または設定します。
        /// </summary>
        public bool EnableTask
        {
            get
            {
                return _enableTask;
            }
            set
            {
                _enableTask = value;
            }
        }
        #endregion
        #region 本棚のフィルタ文字列操作
        private FilterType _filterType;
        /// <summary>
        /// フィルタの種類を表すフィルタオプションを保持または取得します。
        /// </summary>
        public FilterType FilterType
        {
            get
            {
                return _filterType;
            }
            set
            {
                _filterType = value;
            }
        }

        private string _filterText = string.Empty;
        /// <summary>
        /// フィルタ文字列を保持または取得します。
        /// </summary>
        public string FilterText
        {
            get
            {
                return _filterText;
            }
            set
            {
                _filterText = value;
            }
        }
        #endregion
        #region DBのMDB側
        /// <summary>
        /// 開始時間を取得または設定します。
        /// </summary>
        [XmlIgnore]
        public TimeSpan StartedTime
        {
            get
            {
                return _startedTime;
            }
            set
            {
                // Write-once: the first assignment replaces the MinValue marker and later ones are
                // ignored; e.g. setting 09:00 and then 10:00 leaves 09:00. XmlIgnore keeps it out
                // of the file, so each run starts unset.
                if (_startedTime == TimeSpan.MinValue)
                {
                    _startedTime = value;
                }
            }
        }
        /// <summary>
        /// TimeSpan.MinValue marks 'not yet set'; assigning MinValue itself leaves the property
        /// still open to its first real value.
        /// </summary>
        private TimeSpan _startedTime = TimeSpan.MinValue;
        /// <summary>
        /// アプリケーションのタイトルを取得します。
        /// </summary>
        public static string ApplicationTitle
        {
            get
            {
                // Read from the assembly attributes on every call. MutexName depends on this value, so
                // changing the AssemblyTitle changes the mutex name.
                return ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute))).Title;
            }
        }
        /// <summary>
        /// アプリケーションのバージョン情報を取得します。
        /// </summary>
        public static string ApplicationVersionTitle
        {
            get
            {
                return string.Format("{0} Ver.{1}", ApplicationTitle, ((AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyFileVersionAttribute))).Version);
            }
        }
        /// <summary>
        /// アプリケーションの著作権情報を取得します。
        /// </summary>
        public static string Copyright
        {
            get
            {
                return ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute))).Copyright;
            }
        }

        /// <summary>
        /// 順方向の接続を取得します。
        /// </summary>
        public DbConnection WriteConnection
        {
            get
            {
                // Both directions hand out the single connection that ReadConnection opens, so
                // reads and writes share one open connection.
                return ReadConnection;
            }
        }

        /// <summary>
        /// 逆方向の接続を取得します。
        /// </summary>
        public DbConnection ReadConnection
        {
            get
            {
                if (_writeConnection != null)
                {
                    _writeConnection.Close();
                    _writeConnection.Dispose();
                    _writeConnection = null;
                }
                // Opened once, on first use, and then kept for the life of the instance; later
                // calls return the same object as is, without reopening it.
                if (_readConnection == null)
                {
                    DbConnection connection = DbProviderFactory.CreateConnection();
                    // The connection string comes from ProviderAndConnection[1], which embeds
                    // ItemsFilePath as computed when the class's static fields were initialized.
                    connection.ConnectionString = ProviderAndConnection[1];
                    // If Open throws, _readConnection stays null because the assignment comes
                    // after it, so the next access tries again from scratch.
                    connection.Open();
                    _readConnection = connection;
                }
                return _readConnection;
            }
        }
        private DbConnection _writeConnection;
        private DbConnection _readConnection;

        /// <summary>
        /// データベースのファクトリクラスを取得します。
        /// </summary>
        public DbProviderFactory DbProviderFactory
        {
            get
            {
                if (_dbProviderFactory == null)
                {
                    // GetFactory looks up the invariant name among the registered providers and
                    // throws if it is not registered; on success the factory is cached and later
                    // calls skip the lookup.
                    _dbProviderFactory = DbProviderFactories.GetFactory(ProviderAndConnection[0]);
                }
                return _dbProviderFactory;
            }
        }
        private DbProviderFactory _dbProviderFactory;

        /// <summary>
        /// 最後のレコードが書き込まれた連番を取得します。
        /// </summary>
        public int LastInsertRecordID
        {
            get
            {
                using (DbCommand cmd = WriteConnection.CreateCommand())
                {
                    // @@IDENTITY is scoped to a connection, so the INSERT must have run on this
                    // same connection; it does whenever inserts go through WriteConnection or
                    // ReadConnection, since both return one object.
                    cmd.CommandText = "SELECT @@IDENTITY";
                    // The result is unboxed as int, so this only succeeds when the provider
                    // returns a 32-bit integer.
                    return (int)cmd.ExecuteScalar();
                }
            }
        }
        #endregion
        #endregion

        #region メソッド
        #region シングルトンのお約束
        /// <summary>
        /// MySettingsクラスのnew作成を抑止します｡
        /// </summary>
        private MySettings() { }
        #endregion
        #region Setting設定
        /// <summary>
        /// 設定情報を保存します｡
        /// </summary>
        public void Save()
        {
            Save(SettingsFilePath);
        }
        /// <summary>
        /// 設定情報を保存します｡
        /// </summary>
        public void Save(string path)
        {
            // Serializing to the path plus an underscore keeps the existing file whole until
            // serialization succeeds; e.g. settings.xml is first written as settings.xml_ and only
            // then moved into place.
            string tempFilePath = path + "_";
            //例外処理
            try
            {
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                // The using covers only the Serialize call, so the temporary file is closed before
                // the move below, which could not move a file still held open.
                using (FileStream file = new FileStream(tempFilePath, FileMode.Create))
                serializer.Serialize(file, this);
            }
            catch (Exception e)
            {
                // Any serialization failure, including a missing settings folder, removes the
                // partial temporary file and is rethrown as a plain Exception whose text is the
                // fixed prefix plus the original message.
                if (File.Exists(tempFilePath))
                    File.Delete(tempFilePath);
                throw new Exception("オプションの保存に失敗しました｡\n" + e.Message);
            }
            // File.Move does not overwrite an existing target, hence the delete first; between the
            // two steps only the temporary file holds the settings, and errors here reach the
            // caller unwrapped.
            if (File.Exists(path))
                File.Delete(path);
            File.Move(tempFilePath, path);
        }
        /// <summary>
        /// 設定情報を読み込みます｡
        /// </summary>
        public static object Load()
        {
            return Load(SettingsFilePath);
        }
        /// <summary>
        /// 設定情報を読み込みます｡
        /// </summary>
        public static object Load(string path)
        {
            //設定情報を読み込む
            try
            {
                //シリアライザでファイルの読み出しを行う
                XmlSerializer serializer = new XmlSerializer(typeof(MySettings));
                // The whole file is read into memory and parsed from a MemoryStream, so the file
                // handle is released before deserialization starts.
                byte[] buffer;
                // A missing file or folder throws here and is swallowed below without a dialog,
                // which is the normal first-run path; Instance then builds defaults.
                using (FileStream file = new FileStream(path, FileMode.Open))
                {
                    //2GB以上の設定ファイルは認めたくない
                    //おそらく何らかのロジックのミスによるものだと思う
                    if (file.Length > int.MaxValue)
                        throw new Exception("ファイルが大きすぎます｡");
                    // The array length and the Read count are ints, which is why the size check
                    // above caps the file at int.MaxValue bytes.
                    buffer = new byte[file.Length];
                    file.Read(buffer, 0, (int)file.Length);
                }
                using (MemoryStream stream = new MemoryStream(buffer))
                {
                    //読まれたファイルを返します｡
                    return serializer.Deserialize(stream);
                }
            }
            //読む必要のないファイルの場合
            catch (FileNotFoundException) { }
            catch (DirectoryNotFoundException) { }
            //例外処理
            catch (Exception e)
            {
                // Any other failure, such as malformed XML, shows an ownerless error dialog and
                // then returns null, so startup continues with defaults and the next Save()
                // replaces the damaged file.
                MySettings.ShowErrorDialog(null, "設定情報が一部壊れています｡\r\n" + e.Message);
            }
            return null;
        }
        #endregion
        /// <summary>
        /// ヘルプを開きます｡
        /// </summary>
        public static void ShowHelp()
        {
            // Process.Start with an address goes through shell execution, which opens it in the
            // system's default browser.
            Process.Start(HelpAddress);
        }
        /// <summary>
        /// ホームページを開きます｡
        /// </summary>
        public static void ShowHomePage()
        {
            Process.Start(HomePageAddress);
        }
        /// <summary>
        /// エラーを通知するためのMessageBoxを表示します｡
        /// </summary>
        /// <param name="owner">Ownerを指定します｡</param>
        /// <param name="message">説明を指定します。</param>
        public static void ShowErrorDialog(System.Windows.Forms.IWin32Window owner, string message) {
            // A null owner, as Load passes, shows the box without a parent window.
            System.Windows.Forms.MessageBox.Show(owner,message,"エラー",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
        }

        private bool _showDialog;
        /// <summary>
        /// MySettingsDialogを表示します｡
        /// </summary>
        /// <param name="owner">Ownerを指定します｡</param>
        public void ShowDialog(IWin32Window owner)
        {
            // A call made while the option dialog is still showing returns at once instead of
            // opening a second dialog.
            if (!_showDialog)
            {
                try
                {
                    _showDialog = true;
                    // Modal forms are not disposed when they close, so the using releases the
                    // dialog after ShowDialog returns.
                    using (OptionDialog dialog = new OptionDialog())
                        dialog.ShowDialog(owner);
                }
                finally
                {
                    // Reset in finally so an exception from the dialog does not leave every later
                    // call blocked.
                    _showDialog = false;
                }
            }
        }
        #endregion
    }
}
