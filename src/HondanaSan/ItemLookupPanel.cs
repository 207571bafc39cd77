/*
 * Shows one product, looked up by ASIN or by EAN, in four tabs: images, a name/value detail grid,
 * reviews and market offers. Setting Asin or EAN clears the other key and calls UpdateView. While
 * no loaded item matches the key, UpdateView cancels pending requests and sends a lookup or search
 * through SearchManager. The completion callback stores _item and calls UpdateView again, which
 * now fills only the selected tab and records that item's ASIN so the tab is not rebuilt. Reviews
 * and offers arrive in pages: each callback appends rows to the designer's DataTables and requests
 * the next page until the reported page count is reached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Diagnostics;
using HondanaSan.Amazon;

namespace HondanaSan {
	public partial class ItemLookupPanel : UserControl {

		/// <summary>
		/// The two lookup keys are kept exclusive: each setter nulls the other, so at most one of
		/// them is set after any property assignment.
		/// </summary>
		private string _asin;
		private string _ean;
		/// <summary>
		/// The last item accepted by a completion callback; it can belong to an earlier key, so
		/// readers go through LoadedItem, which checks it against the current key.
		/// </summary>
		private Item _item;

		/// <summary>
		/// The ASIN each tab last rendered. The UpdateXView methods return early when the item's
		/// ASIN equals their field, so switching tabs back and forth does not rebuild grids or
		/// restart review and offer paging.
		/// </summary>
		private string _imageAsin;
		private string _dataAsin;
		private string _reviewAsin;
		private string _marketAsin;

		/// <summary>
		/// While true, UpdateView returns at once; clearing it through SuspendView runs one
		/// catch-up UpdateView.
		/// </summary>
		private bool _suspendView;

		public ItemLookupPanel() {
			InitializeComponent();
			// Monoは行の高さに収まらない日本語を描かないので、Monoでは表の行を一覧と同じ高さにする
			if(Type.GetType("Mono.Runtime")!=null) {
				// The chained assignment sets all three grids to 21 pixels, replacing the 17 set
				// in InitializeComponent.
				dataGridView_Data.RowTemplate.Height=dataGridView_Review.RowTemplate.Height=dataGridView_Market.RowTemplate.Height=21;
			}
		}

		/// <summary>
		/// The designer leaves NeedDisposeImage false; it is switched on here once the control
		/// loads, and then any key assigned before loading is processed.
		/// </summary>
		private void ItemLookupPanel_Load(object sender,EventArgs e) {
			pictureViewer1.NeedDisposeImage=true;
			UpdateView();
		}

		/// <summary>
		/// Tabs are filled lazily: switching tabs makes UpdateView draw the newly selected page, or
		/// return early if that page already shows the loaded ASIN.
		/// </summary>
		private void tabPage_SelectedIndexChanged(object sender,EventArgs e) {
			UpdateView();
		}

		// ページをサイズ変更した時に、非表示のページも合わせてサイズ変更する。
		private void tabPage_Resize(object sender,EventArgs e) {
			// Every tab page's Resize is wired here; the selected page's size is copied to all
			// pages, including itself.
			for(int i=0;i!=tabControl1.TabCount;i++) {
				tabControl1.TabPages[i].Size=tabControl1.TabPages[tabControl1.SelectedIndex].Size;
			}
		}

		/// <summary>
		/// Assigning the current value does nothing. A new value clears EAN, so LoadedItem compares
		/// by ASIN only. For example, with an item loaded by EAN, setting Asin to a different ASIN
		/// makes LoadedItem null and UpdateView starts a lookup.
		/// </summary>
		[Browsable(false),DefaultValue(null)]
		public string Asin {
			get {
				return _asin;
			}
			set {
				if(_asin!=value) {
					_ean=null;
					_asin=value;
					UpdateView();
				}
			}
		}

		/// <summary>
		/// Mirror of Asin: a new EAN clears the ASIN key, so only a loaded item whose
		/// ItemAttributes.EAN equals it counts as loaded.
		/// </summary>
		[Browsable(false),DefaultValue(null)]
		public string EAN {
			get {
				return _ean;
			}
			set {
				if(_ean!=value) {
					_asin=null;
					_ean=value;
					UpdateView();
				}
			}
		}

		/// <summary>
		/// A pass-through to the tab control; a change raises SelectedIndexChanged and so
		/// UpdateView.
		/// </summary>
		[Browsable(false),DefaultValue(0)]
		public int SelectedIndex {
			get {
				return tabControl1.SelectedIndex;
			}
			set {
				tabControl1.SelectedIndex=value;
			}
		}

		/// <summary>
		/// Only a change of value acts; turning suspension off refreshes at once, turning it on
		/// just stops later refreshes.
		/// </summary>
		[Browsable(false),DefaultValue(false)]
		public bool SuspendView {
			get {
				return _suspendView;
			}
			set {
				if(_suspendView!=value) {
					_suspendView=value;
					if(!_suspendView) {
						UpdateView();
					}
				}
			}
		}

		/// <summary>
		/// A pass-through to the review split; unlike Orientation, an exception from the setter is
		/// not caught here.
		/// </summary>
		[Browsable(true),DefaultValue(125)]
		public int ReviewSplitterDistance{
			get {
				return splitContainer_Review.SplitterDistance;
			}
			set {
				splitContainer_Review.SplitterDistance=value;
			}
		}

		/// <summary>
		/// A pass-through to the market split container's splitter position.
		/// </summary>
		[Browsable(true),DefaultValue(125)]
		public int MarketSplitterDistance{
			get {
				return splitContainer_Market.SplitterDistance;
			}
			set {
				splitContainer_Market.SplitterDistance=value;
			}
		}

		/// <summary>
		/// The getter reads only the market container. The setter applies the value to both
		/// containers, each in its own try, so a failure on one still lets the other change, and
		/// any failure is silently dropped.
		/// </summary>
		[Browsable(true),DefaultValue(Orientation.Horizontal)]
		public Orientation Orientation {
			get {
				return splitContainer_Market.Orientation;
			}
			set {
				try {
					splitContainer_Market.Orientation=value;
				}
				catch {
				}
				try {
					splitContainer_Review.Orientation=value;
				}
				catch {
				}
			}
		}

		/// <summary>
		/// Returns _item only when it matches the current key. For example, Asin "A1" with
		/// _item.ASIN "A1" returns the item; after Asin becomes "B2" it returns null until a
		/// matching response arrives. The EAN branch also requires ItemAttributes.
		/// </summary>
		public Item LoadedItem {
			get {
				if(_item==null) {
					return null;
				}
				else if(!string.IsNullOrEmpty(Asin) && _item.ASIN==Asin) {
					return _item;
				}
				else if(!string.IsNullOrEmpty(EAN) && _item.ItemAttributes!=null && _item.ItemAttributes.EAN==EAN) {
					return _item;
				}
				else {
					return null;
				}
			}
		}

		/// <summary>
		/// UpdateView treats a null here as "nothing matching is loaded" and sends a request.
		/// </summary>
		public string LoadedAsin {
			get {
				if(LoadedItem==null) {
					return null;
				}
				else {
					return LoadedItem.ASIN;
				}
			}
		}

		/// <summary>
		/// The title of the matching item, or null while nothing matching is loaded.
		/// </summary>
		public string LoadedTitle {
			get {
				if(LoadedItem==null) {
					return null;
				}
				else {
					return LoadedItem.ItemAttributes.Title;
				}
			}
		}

		/// <summary>
		/// Raised by Market_Cart, whose handler is expected to put the target cart in the args'
		/// Cart.
		/// </summary>
		public event AddCartEventHandler AddCart;

		/// <summary>
		/// Raised after a callback has stored a matching item and refreshed the view, so handlers
		/// already see LoadedItem.
		/// </summary>
		public event EventHandler ItemLoaded;

		// 現在の状態に応じて表示を更新する
		private void UpdateView() {
			// Nothing to show without a key.
			if(Asin==null && EAN==null) {
				return;
			}

			if(SuspendView) {
				return;
			}

			if(LoadedAsin==null) {
				// Requests are cancelled by the owner object they were sent with: review pages by
				// the review grid, offer pages by the market grid, and the main lookup by this
				// control, so late responses for an earlier key stop arriving.
				SearchManager.Instance.CancelRequest(dataGridView_Review);
				SearchManager.Instance.CancelRequest(dataGridView_Market);
				SearchManager.Instance.CancelRequest(this);
				// A non-empty Asin is looked up directly with the Large and OfferFull response
				// groups, all conditions and all merchants. Otherwise the EAN is sent as the
				// keywords of a Blended search for the first page, and ItemSearchComplete accepts
				// only a single hit.
				if(!string.IsNullOrEmpty(Asin)) {
					ItemLookupRequest request=new ItemLookupRequest();
					request.ItemId=new string[] { Asin };
					request.IdType=ItemLookupRequestIdType.ASIN;
					request.IdTypeSpecified=true;
					request.ConditionSpecified=true;
					request.Condition=Condition.All;
					request.ResponseGroup=new string[] { "Large","OfferFull" };
					request.MerchantId="All";
					SearchManager.Instance.ItemLookupRequest(request,ItemLookupComplete,null,this,SearchManager.RequestPriority.View_ItemLookUp);
				}
				else {
					Amazon.ItemSearchRequest request=new Amazon.ItemSearchRequest();
					request.SearchIndex="Blended";
					request.Keywords=EAN;
					request.ItemPage="1";
					request.ConditionSpecified=true;
					request.Condition=Condition.All;
					request.ResponseGroup=new string[] { "Large","OfferFull" };
					SearchManager.Instance.ItemSearchRequest(request,ItemSearchComplete,null,this,SearchManager.RequestPriority.View_ItemLookUp);
				}
				// Nothing is drawn yet; the completion callback calls UpdateView again once _item
				// matches.
				return;
			}
			else {
				// Captions show counts taken from the item's summary fields, not from rows fetched
				// so far; the detail tab at index 1 keeps its caption.
				tabControl1.TabPages[0].Text=string.Format("画像({0})",GetViewImageCount(LoadedItem));
				tabControl1.TabPages[2].Text=string.Format("レビュー({0})",GetViewReviewCount(LoadedItem));
				tabControl1.TabPages[3].Text=string.Format("マーケット({0})",GetViewMarketCount(LoadedItem));

				// Only the visible tab is filled; the others wait for
				// tabPage_SelectedIndexChanged.
				if(tabControl1.SelectedTab==tabPageImage) {
					UpdateImageView(LoadedItem);
				}
				else if(tabControl1.SelectedTab==tabPageData) {
					UpdateDataView(LoadedItem);
				}
				else if(tabControl1.SelectedTab==tabPageReview) {
					UpdateReviewView(LoadedItem);
				}
				else if(tabControl1.SelectedTab==tabPageMarket) {
					UpdateMarketView(LoadedItem);
				}
			}
		}

		// 商品情報のアーカイブ画像を編集する
		private void UpdateImageView(Item item) {
			// Cache check: the viewer is cleared and refilled only when the ASIN differs from the
			// one last shown.
			if(item!=null && item.ASIN==_imageAsin) {
				return;
			}
			_imageAsin=item.ASIN;
			pictureViewer1.ClearUrlList();

			if(item==null) {
				return;
			}

			// One URL is taken per image set: Large if present, else Medium, else Small; a set
			// with none of the three adds nothing. Without ImageSets the item's own images give at
			// most one URL.
			List<string> urlList=new List<string>();

			if(item.ImageSets!=null) {
				foreach(ItemImageSets imageSets in item.ImageSets) {
					foreach(ImageSet imageSet in imageSets.ImageSet) {
						HondanaSan.Amazon.Image image=null;
						if(imageSet.LargeImage!=null) {
							image=imageSet.LargeImage;
						}
						if(imageSet.MediumImage!=null && image==null) {
							image=imageSet.MediumImage;
						}
						if(imageSet.SmallImage!=null && image==null) {
							image=imageSet.SmallImage;
						}
						if(image!=null) {
							urlList.Add(image.URL);
						}
					}
				}
			}
			else {
				HondanaSan.Amazon.Image image=null;
				if(item.LargeImage!=null) {
					image=item.LargeImage;
				}
				if(item.MediumImage!=null && image==null) {
					image=item.MediumImage;
				}
				if(item.SmallImage!=null && image==null) {
					image=item.SmallImage;
				}
				if(image!=null) {
					urlList.Add(image.URL);
				}
			}

			string[] urls=urlList.ToArray();

			// With no URLs the viewer stays cleared.
			if(urls!=null && urls.Length>0) {
				pictureViewer1.AddRangeUrlList(urls);
			}
		}

		// 商品情報のアーカイブ詳細を編集する
		private void UpdateDataView(Item item) {
			// Same per-ASIN cache as the image tab. The grid is rebuilt from scratch as
			// label/value rows in a fixed order, each added only when its source field is present.
			if(item!=null && item.ASIN==_dataAsin) {
				return;
			}
			_dataAsin=item.ASIN;
			dataGridView_Data.Rows.Clear();

			if(item==null) {
				return;
			}

			DataGridViewRowCollection rows=dataGridView_Data.Rows;

			if(item.ItemAttributes.Title!=null) {
				rows.Add(new string[] { "タイトル",item.ItemAttributes.Title });
			}
			if(item.ASIN!=null) {
				dataGridView_Data.Rows.Add("Asin",item.ASIN);
			}
			if(item.ItemAttributes.ISBN!=null) {
				dataGridView_Data.Rows.Add("ISBN",item.ItemAttributes.ISBN);
			}
			// For ProductGroup "Book", the EAN is also shown converted to ISBN-10 by IDConverter,
			// and again as ISBN-13.
			if(item.ItemAttributes.EAN!=null) {
				dataGridView_Data.Rows.Add("EAN",item.ItemAttributes.EAN);
				if(item.ItemAttributes.ProductGroup!=null && item.ItemAttributes.ProductGroup=="Book") {
					dataGridView_Data.Rows.Add("ISBN",IDConverter.ISBN13toISBN10(item.ItemAttributes.EAN));
					dataGridView_Data.Rows.Add("ISBN-13",item.ItemAttributes.EAN);
				}
			}
			if(item.ItemAttributes.ProductGroup!=null) {
				rows.Add("ジャンル",item.ItemAttributes.ProductGroup);
			}
			if(item.CustomerReviews!=null && item.CustomerReviews.AverageRatingSpecified) {
				// The generated types pair value fields with a *Specified flag; the rating is
				// shown only when that flag is set, so an unset zero is never displayed.
				rows.Add(new string[] { "お勧め度",item.CustomerReviews.AverageRating.ToString() });
			}
			if(item.ItemAttributes.Actor!=null) {
				foreach(string actor in item.ItemAttributes.Actor) {
					dataGridView_Data.Rows.Add("出演者",actor);
				}
			}
			if(item.ItemAttributes.Artist!=null) {
				foreach(string artist in item.ItemAttributes.Artist) {
					dataGridView_Data.Rows.Add("アーティスト",artist);
				}
			}
			if(item.ItemAttributes.Author!=null) {
				foreach(string author in item.ItemAttributes.Author) {
					dataGridView_Data.Rows.Add("著作者",author);
				}
			}
			if(item.ItemAttributes.Creator!=null) {
				foreach(ItemAttributesCreator creator in item.ItemAttributes.Creator) {
					// The label carries the creator's role, so a creator whose role is "R" is
					// listed as "作成･R".
					dataGridView_Data.Rows.Add(string.Format("作成･{0}",creator.Role),creator.Value);
				}
			}
			if(item.SalesRank!=null) {
				dataGridView_Data.Rows.Add("セールスランク",item.SalesRank);
			}
			if(item.ItemAttributes.ListPrice!=null) {
				dataGridView_Data.Rows.Add("定価",item.ItemAttributes.ListPrice.FormattedPrice);
			}
			if(item.Offers!=null && item.Offers.Offer!=null) {
				foreach(Offer offer in item.Offers.Offer) {
					// Only offers whose merchant id equals this fixed id produce the
					// Amazon-labelled rows, one group per offer listing; the points row comes from
					// the offer, so it repeats for each listing.
					if(offer.Merchant!=null && "AN1VRQENFRJN5"==offer.Merchant.MerchantId) {
						foreach(OfferListing offerListing in offer.OfferListing) {
							if(offerListing.Price!=null) {
								dataGridView_Data.Rows.Add("Amazon価格",offerListing.Price.FormattedPrice);
							}
							if(offer.LoyaltyPoints!=null && offer.LoyaltyPoints.TypicalRedemptionValue!=null) {
								dataGridView_Data.Rows.Add("Amazonポイント",offer.LoyaltyPoints.TypicalRedemptionValue.FormattedPrice);
							}
							if(offerListing.PercentageSaved!=null) {
								dataGridView_Data.Rows.Add("Amazon割引率",string.Format("{0}%Off",offerListing.PercentageSaved));
							}
							if(offerListing.Availability!=null) {
								dataGridView_Data.Rows.Add("Amazon発送可能状況",offerListing.Availability);
							}
							if(offerListing.Quantity!=null) {
								// A quantity of "-1" is displayed as 不明; any other string is shown
								// as received.
								dataGridView_Data.Rows.Add("Amazon在庫数",offerListing.Quantity=="-1"?"不明":offerListing.Quantity);
							}
							if(offerListing.AvailabilityAttributes!=null) {
								// Only the availability types now, unknown and futuredate get a
								// status row; any other value adds none.
								switch(offerListing.AvailabilityAttributes.AvailabilityType) {
									case "now":
										dataGridView_Data.Rows.Add("Amazon商品状態","在庫あり、または予約受付中");
										break;
									case "unknown":
										dataGridView_Data.Rows.Add("Amazon商品状態","お取り寄せ");
										break;
									case "futuredate":
										dataGridView_Data.Rows.Add("Amazon商品状態","予約商品");
										break;
								}
								if(offerListing.AvailabilityAttributes.IsPreorderSpecified) {
									dataGridView_Data.Rows.Add("Amazonでの予約可否",offerListing.AvailabilityAttributes.IsPreorder?"可能":"不可");
								}
							}
						}
					}
				}
			}
			if(item.OfferSummary!=null) {
				if(item.OfferSummary.LowestNewPrice!=null) {
					dataGridView_Data.Rows.Add("新品最低価格",item.OfferSummary.LowestNewPrice.FormattedPrice);
				}
				if(item.OfferSummary.LowestUsedPrice!=null) {
					dataGridView_Data.Rows.Add("中古最低価格",item.OfferSummary.LowestUsedPrice.FormattedPrice);
				}
				if(item.OfferSummary.LowestCollectiblePrice!=null) {
					dataGridView_Data.Rows.Add(new string[] { "コレクター品最低価格",item.OfferSummary.LowestCollectiblePrice.FormattedPrice });
				}
				if(item.OfferSummary.LowestRefurbishedPrice!=null) {
					dataGridView_Data.Rows.Add(new string[] { "再生品最低価格",item.OfferSummary.LowestRefurbishedPrice.FormattedPrice });
				}
				// Seller counts appear only alongside their lowest price, so TotalUsed without
				// LowestUsedPrice gives no row.
				if(item.OfferSummary.LowestNewPrice!=null && item.OfferSummary.TotalNew!=null) {
					dataGridView_Data.Rows.Add(new string[] { "新品販売者数",item.OfferSummary.TotalNew });
				}
				if(item.OfferSummary.LowestUsedPrice!=null && item.OfferSummary.TotalUsed!=null) {
					dataGridView_Data.Rows.Add(new string[] { "中古販売者数",item.OfferSummary.TotalUsed });
				}
				if(item.OfferSummary.LowestCollectiblePrice!=null && item.OfferSummary.TotalCollectible!=null) {
					dataGridView_Data.Rows.Add(new string[] { "コレクター品販売者数",item.OfferSummary.TotalCollectible });
				}
				if(item.OfferSummary.LowestRefurbishedPrice!=null && item.OfferSummary.TotalRefurbished!=null) {
					dataGridView_Data.Rows.Add(new string[] { "再生品販売者数",item.OfferSummary.TotalRefurbished });
				}
			}
			if(item.ItemAttributes.NumberOfPages!=null) {
				rows.Add(new string[] { "ページ数",item.ItemAttributes.NumberOfPages });
			}
			if(item.ItemAttributes.Edition!=null) {
				rows.Add(new string[] { "Version",item.ItemAttributes.Edition });
			}
			if(item.ItemAttributes.NumberOfDiscs!=null) {
				rows.Add(new string[] { "ディスク枚数",item.ItemAttributes.NumberOfDiscs });
			}
			if(item.ItemAttributes.Model!=null) {
				rows.Add(new string[] { "モデル",item.ItemAttributes.Model });
			}
			if(item.ItemAttributes.Label!=null) {
				rows.Add(new string[] { "レーベル",item.ItemAttributes.Label });
			}
			if(item.ItemAttributes.Manufacturer!=null) {
				rows.Add(new string[] { "発売元",item.ItemAttributes.Manufacturer });
			}
			if(item.ItemAttributes.Brand!=null) {
				rows.Add(new string[] { "ブランド",item.ItemAttributes.Brand });
			}
			if(item.ItemAttributes.Studio!=null) {
				rows.Add(new string[] { "スタジオ",item.ItemAttributes.Studio });
			}
			if(item.ItemAttributes.Binding!=null) {
				rows.Add(new string[] { "形態",item.ItemAttributes.Binding });
			}
			if(item.ItemAttributes.NumberOfItems!=null) {
				rows.Add(new string[] { "商品点数",item.ItemAttributes.NumberOfItems });
			}
			if(item.ItemAttributes.ReleaseDate!=null) {
				rows.Add(new string[] { "発売日",item.ItemAttributes.ReleaseDate });
			}
			if(item.ItemAttributes.PublicationDate!=null) {
				rows.Add(new string[] { "出版日",item.ItemAttributes.PublicationDate });
			}
			if(item.ItemAttributes.Platform!=null) {
				foreach(string platform in item.ItemAttributes.Platform) {
					rows.Add(new string[] { "プラットフォーム",platform });
				}
			}
			if(item.ItemAttributes.ReadingLevel!=null) {
				rows.Add(new string[] { "レーティングレベル",item.ItemAttributes.ReadingLevel });
			}
			if(item.ItemAttributes.Color!=null) {
				rows.Add(new string[] { "カラー",item.ItemAttributes.Color });
			}
			if(item.ItemAttributes.PackageDimensions!=null) {
				if(item.ItemAttributes.PackageDimensions.Weight!=null) {
					rows.Add(new string[] { "重さ",string.Format("{0} {1}",item.ItemAttributes.PackageDimensions.Weight.Value,item.ItemAttributes.PackageDimensions.Weight.Units) });
				}
				if(item.ItemAttributes.PackageDimensions.Height!=null) {
					rows.Add(new string[] { "高さ",string.Format("{0} {1}",item.ItemAttributes.PackageDimensions.Height.Value,item.ItemAttributes.PackageDimensions.Height.Units) });
				}
				if(item.ItemAttributes.PackageDimensions.Width!=null) {
					rows.Add(new string[] { "横幅",string.Format("{0} {1}",item.ItemAttributes.PackageDimensions.Width.Value,item.ItemAttributes.PackageDimensions.Width.Units) });
				}
				if(item.ItemAttributes.PackageDimensions.Length!=null) {
					rows.Add(new string[] { "長さ",string.Format("{0} {1}",item.ItemAttributes.PackageDimensions.Length.Value,item.ItemAttributes.PackageDimensions.Length.Units) });
				}
			}
			if(item.Tracks!=null) {
				foreach(TracksDisc disc in item.Tracks) {
					foreach(TracksDiscTrack track in disc.Track) {
						rows.Add(new string[] { string.Format("ディスク{0},Track{1}",disc.Number,track.Number),track.Value });
					}
				}
			}
			if(item.ItemAttributes.IsAdultProductSpecified && item.ItemAttributes.IsAdultProduct) {
				rows.Add(new string[] { "アダルト商品","Yes" });
			}
			if(item.ItemAttributes.IsPreannounceSpecified) {
				string text=item.ItemAttributes.IsPreannounce?"リリース前":"リリース済み";
				rows.Add(new string[] { "リリース",text });
			}
			if(item.ItemAttributes.NumberOfItems!=null) {
				rows.Add(new string[] { "個数",item.ItemAttributes.NumberOfItems });
			}
			if(item.ItemAttributes.ReadingLevel!=null) {
				rows.Add(new string[] { "対象年齢",item.ItemAttributes.ReadingLevel });
			}
			if(item.ItemAttributes.ManufacturerMaximumAge!=null) {
				string max;
				// Ages in months: below 12 they stay in months, otherwise they are divided by 12
				// into years. For example, 6 gives "6ヶ月以下" and 18 gives "1.5歳以下". Other units are
				// printed as value and unit.
				switch(item.ItemAttributes.ManufacturerMaximumAge.Units) {
					case "months":
						float months=float.Parse(item.ItemAttributes.ManufacturerMaximumAge.Value.ToString());
						if(months<12) {
							max=string.Format("{0}ヶ月以下",months.ToString());
						}
						else {
							max=string.Format("{0}歳以下",(months/12.0).ToString());
						}
						break;
					default:
						max=string.Format("{0} {1}",item.ItemAttributes.ManufacturerMaximumAge.Value,item.ItemAttributes.ManufacturerMaximumAge.Units);
						break;
				}
				rows.Add(new string[] { "推奨最大年齢",max });
			}
			if(item.ItemAttributes.ManufacturerMinimumAge!=null) {
				string min;
				switch(item.ItemAttributes.ManufacturerMinimumAge.Units) {
					case "months":
						// The same months-to-years rule as the maximum age, with 以上 instead of 以下;
						// 24 months gives "2歳以上".
						float months=float.Parse(item.ItemAttributes.ManufacturerMinimumAge.Value.ToString());
						if(months<12) {
							min=string.Format("{0}ヶ月以上",months.ToString());
						}
						else {
							min=string.Format("{0}歳以上",(months/12.0).ToString());
						}
						break;
					default:
						min=string.Format("{0} {1}",item.ItemAttributes.ManufacturerMinimumAge.Value,item.ItemAttributes.ManufacturerMinimumAge.Units);
						break;
				}
				rows.Add(new string[] { "推奨最小年齢",min });
			}
			if(item.ItemAttributes.Format!=null) {
				string text="";
				int count=0;
				// The count tells the first entry from later ones, so ["DVD","Widescreen"] becomes
				// "DVD,Widescreen" with no leading comma.
				foreach(string format in item.ItemAttributes.Format) {
					if(count>0) {
						text=text+','+format;
					}
					else {
						text+=format;
					}
					count++;
				}
				rows.Add(new string[] { "フォーマット",text });
			}
			if(item.ItemAttributes.Languages!=null) {
				string text="";
				int count=0;
				// Languages are split in two passes by Type: "Original Language" names form the 言語
				// row, and "Subtitled" names form the 字幕 row. Other types are ignored, and a pass
				// that finds nothing adds no row.
				foreach(ItemAttributesLanguage lang in item.ItemAttributes.Languages) {
					if(lang.Type=="Original Language") {
						if(count>0) {
							text=text+','+lang.Name;
						}
						else {
							text+=lang.Name;
						}
						count++;
					}
				}
				if(text.Length>0) {
					rows.Add(new string[] { "言語",text });
				}
				text="";
				count=0;
				foreach(ItemAttributesLanguage lang in item.ItemAttributes.Languages) {
					if(lang.Type=="Subtitled") {
						if(count>0) {
							text=text+','+lang.Name;
						}
						else {
							text+=lang.Name;
						}
						count++;
					}
				}
				if(text.Length>0) {
					rows.Add(new string[] { "字幕",text });
				}
			}
			if(item.ItemAttributes.AspectRatio!=null) {
				rows.Add(new string[] { "画面サイズ",item.ItemAttributes.AspectRatio });
			}
			if(item.ItemAttributes.DVDLayers!=null) {
				rows.Add(new string[] { "DVDレイヤー層",item.ItemAttributes.DVDLayers });
			}
			if(item.ItemAttributes.DVDSides!=null) {
				rows.Add(new string[] { "DVD面数",item.ItemAttributes.DVDSides });
			}
			if(item.ItemAttributes.PictureFormat!=null) {
				foreach(string pictureFormat in item.ItemAttributes.PictureFormat) {
					rows.Add(new string[] { "DVDピクチャーフォーマット",pictureFormat });
				}
			}
			if(item.ItemAttributes.RegionCode!=null) {
				rows.Add(new string[] { "DVDリージョンコード",string.Format("リージョン{0}",item.ItemAttributes.RegionCode) });
			}
			if(item.ItemAttributes.RunningTime!=null) {
				rows.Add(new string[] { "再生時間",string.Format("{0} {1}",item.ItemAttributes.RunningTime.Value,item.ItemAttributes.RunningTime.Units) });
			}
			if(item.ItemAttributes.OpticalZoom!=null) {
				rows.Add(new string[] { "OpticalZoom",string.Format("{0} {1}",item.ItemAttributes.OpticalZoom.Value,item.ItemAttributes.OpticalZoom.Units) });
			}
			if(item.ItemAttributes.HardDiskSize!=null) {
				rows.Add(new string[] { "必要HDD容量",string.Format("{0} {1}以上",item.ItemAttributes.HardDiskSize.Value,item.ItemAttributes.HardDiskSize.Units) });
			}
			if(item.ItemAttributes.SystemMemorySize!=null) {
				rows.Add(new string[] { "必要メモリ容量",string.Format("{0} {1}以上",item.ItemAttributes.SystemMemorySize.Value,item.ItemAttributes.SystemMemorySize.Units) });
			}
			if(item.ItemAttributes.CPUType!=null) {
				rows.Add(new string[] { "CPU",item.ItemAttributes.CPUType });
			}
			if(item.ItemAttributes.CPUSpeed!=null) {
				rows.Add(new string[] { "CPUSpeed",string.Format("{0} {1}",item.ItemAttributes.CPUSpeed.Value,item.ItemAttributes.CPUSpeed.Units) });
			}
		}

		// 商品情報のレビュー欄を編集する
		private void UpdateReviewView(Item item) {
			// Same cache check as the other tabs; the table and the detail text are emptied before
			// refilling.
			if(item!=null && item.ASIN==_reviewAsin) {
				return;
			}
			_reviewAsin=item.ASIN;
			dataTable_Review.Rows.Clear();
			textBox_Review.Text=string.Empty;

			if(item==null) {
				return;
			}
			// Pages still arriving from an earlier review run would append to the cleared table,
			// so they are cancelled first.
			SearchManager.Instance.CancelRequest(dataGridView_Review);

			// The loaded item's own reviews serve as page 0, and that call requests any further
			// pages; its status message is discarded here.
			ItemLookupReviewComplete(item,item.ItemAttributes.Title,0);
		}

		// 商品情報のマーケットを編集する
		private void UpdateMarketView(Item item) {
			// As with reviews, but nothing is cancelled here; market paging is cancelled only in
			// UpdateView when a new lookup starts.
			if(item!=null && item.ASIN==_marketAsin) {
				return;
			}
			_marketAsin=item.ASIN;
			dataTable_Market.Rows.Clear();
			textBox_Market.Text=string.Empty;

			if(item==null) {
				return;
			}

			// The loaded item's offers serve as page 0, so the first page of rows appears without
			// a further request.
			ItemLookupMarketComplete(item,null,item.ItemAttributes.Title,0);
		}

		// 商品情報のアーカイブ画像の数を返す
		private int GetViewImageCount(Item item) {
			// Applies the same Large/Medium/Small choice as UpdateImageView, so the caption count
			// equals the number of URLs the viewer receives.
			if(item==null) {
				return 0;
			}
			int count=0;

			if(item.ImageSets!=null) {
				foreach(ItemImageSets imageSets in item.ImageSets) {
					foreach(ImageSet imageSet in imageSets.ImageSet) {
						HondanaSan.Amazon.Image image=null;
						if(imageSet.LargeImage!=null) {
							image=imageSet.LargeImage;
						}
						if(imageSet.MediumImage!=null && image==null) {
							image=imageSet.MediumImage;
						}
						if(imageSet.SmallImage!=null && image==null) {
							image=imageSet.SmallImage;
						}
						if(image!=null) {
							count++;
						}
					}
				}
			}
			else {
				HondanaSan.Amazon.Image image=null;
				if(item.LargeImage!=null) {
					image=item.LargeImage;
				}
				if(item.MediumImage!=null && image==null) {
					image=item.MediumImage;
				}
				if(item.SmallImage!=null && image==null) {
					image=item.SmallImage;
				}
				if(image!=null) {
					count=1;
				}
			}
			return count;
		}

		// 商品情報のレビュー数を返す
		private int GetViewReviewCount(Item item) {
			// Editorial reviews plus the reported customer total; for example, 2 editorial reviews
			// and TotalReviews "15" give 17.
			int count=0;
			if(item!=null && item.EditorialReviews!=null) {
				count+=item.EditorialReviews.Length;
			}
			if(item!=null && item.CustomerReviews!=null && item.CustomerReviews.TotalReviews!=null) {
				count+=int.Parse(item.CustomerReviews.TotalReviews);
			}
			return count;
		}

		// 商品情報のマーケット数を返す
		private int GetViewMarketCount(Item item) {
			// Sums the four seller totals; TotalNew "3" and TotalUsed "5" with the others missing
			// give 8.
			int count=0;
			if(item!=null && item.OfferSummary!=null) {
				if(item.OfferSummary.TotalNew!=null) {
					count+=int.Parse(item.OfferSummary.TotalNew);
				}
				if(item.OfferSummary.TotalUsed!=null) {
					count+=int.Parse(item.OfferSummary.TotalUsed);
				}
				if(item.OfferSummary.TotalCollectible!=null) {
					count+=int.Parse(item.OfferSummary.TotalCollectible);
				}
				if(item.OfferSummary.TotalRefurbished!=null) {
					count+=int.Parse(item.OfferSummary.TotalRefurbished);
				}
			}
			return count;
		}

		// 商品情報を取得完了時に表示を更新する
		private string ItemLookupComplete(ItemLookupResponse response,ItemLookup itemLookup,object args) {
			if(response==null) {
				throw new Exception("結果取得できませんでした｡");
			}
			if(response.Items==null) {
				throw new Exception("結果取得できませんでした｡");
			}
			if(response.Items.Length==0) {
				throw new Exception("結果取得できませんでした｡");
			}

			Items items=response.Items[0];

			if(items.Request.Errors!=null) {
				throw new Exception(items.Request.Errors[0].Message+":"+items.Request.Errors[0].Code);
			}

			if(items.Item==null) {
				throw new Exception("結果取得できませんでした｡");
			}
			if(items.Item.Length==0) {
				throw new Exception("結果取得できませんでした｡");
			}

			Item item=items.Item[0];
			// The response is dropped when neither its ASIN matches the current Asin nor its EAN
			// matches the current EAN, which happens when the key changed after the request was
			// sent.
			if(item.ASIN!=Asin && item.ItemAttributes.EAN!=EAN) {
				if(item.ItemAttributes!=null) {
					return string.Format("｢{0}｣についての詳細情報を取得しましたがキャンセルされました。",item.ItemAttributes.Title);
				}
				else {
					return string.Format("｢ASIN:{0}｣についての詳細情報を取得しましたがキャンセルされました。",item.ASIN);
				}
			}
			// Storing the item before UpdateView lets LoadedAsin become non-null, so this second
			// call draws the tabs instead of requesting again.
			_item=item;
			UpdateView();

			if(ItemLoaded!=null) {
				ItemLoaded(this,new EventArgs());
			}

			string title=(item.ItemAttributes!=null && !string.IsNullOrEmpty(item.ItemAttributes.Title))?item.ItemAttributes.Title:null;
			if(!string.IsNullOrEmpty(title)) {
				return string.Format("｢{0}｣についての詳細情報を取得しました｡",title);
			}
			else {
				return string.Format("｢Asin:{0}｣についての詳細情報を取得しました｡",item.ASIN);
			}
		}

		/// <summary>
		/// Same flow as ItemLookupComplete, for the EAN search. Exactly one hit is required: zero
		/// results or several products for one EAN both throw.
		/// </summary>
		private string ItemSearchComplete(ItemSearchResponse response,ItemSearch itemSearch,object args) {
			if(response==null) {
				throw new Exception("結果取得できませんでした｡");
			}
			if(response.Items==null) {
				throw new Exception("結果取得できませんでした｡");
			}
			if(response.Items.Length==0) {
				throw new Exception("結果取得できませんでした｡");
			}

			Items items=response.Items[0];

			if(items.Request.Errors!=null) {
				throw new Exception(items.Request.Errors[0].Message+":"+items.Request.Errors[0].Code);
			}

			if(items.Item==null) {
				throw new Exception("結果取得できませんでした｡");
			}
			if(items.Item.Length!=1) {
				throw new Exception("結果取得できませんでした｡");
			}

			Item item=items.Item[0];
			// The same stale-key check as for a lookup, since the key may have changed while the
			// search ran.
			if(item.ASIN!=Asin && item.ItemAttributes.EAN!=EAN) {
				if(item.ItemAttributes!=null) {
					return string.Format("｢{0}｣についての詳細情報を取得しましたがキャンセルされました。",item.ItemAttributes.Title);
				}
				else {
					return string.Format("｢ASIN:{0}｣についての詳細情報を取得しましたがキャンセルされました。",item.ASIN);
				}
			}
			_item=item;
			UpdateView();

			if(ItemLoaded!=null) {
				ItemLoaded(this,new EventArgs());
			}

			string title=(item.ItemAttributes!=null && !string .IsNullOrEmpty (item.ItemAttributes.Title))?item.ItemAttributes.Title:null;
			if(!string.IsNullOrEmpty(title)) {
				return string.Format("｢{0}｣についての詳細情報を取得しました｡",title);
			}
			else {
				return string.Format("｢Asin:{0}｣についての詳細情報を取得しました｡",item.ASIN);
			}
		}

		// 右クリック時に、押したセルをSelectされるようにしておく
		private void dataGridView_CellMouseDown(object sender,DataGridViewCellMouseEventArgs e) {
			// Right-click first selects the cell under the pointer, so the context menu acts on
			// it; header clicks, where an index is -1, are ignored.
			if((e.Button&MouseButtons.Right)>0) {
				if(e.ColumnIndex>=0 && e.RowIndex>=0) {
					((DataGridView)sender)[e.ColumnIndex,e.RowIndex].Selected=true;
				}
			}
		}

		// ヘッダーがクリックされたらソートする。
		private void dataGridView_ColumnHeaderMouseClick(object sender,DataGridViewCellMouseEventArgs e) {
			// Header clicks cycle the sort: another or unsorted column goes ascending, ascending
			// goes descending, and a second click on a descending column clears the binding
			// source's Sort, restoring the table's insertion order.
			DataGridView dataGridView=(DataGridView)sender;
			DataGridViewColumn newColumn=dataGridView.Columns[e.ColumnIndex];
			if(newColumn==dataGridView.SortedColumn && dataGridView.SortOrder==SortOrder.Descending) {
				if(dataGridView==dataGridView_Market) {
					bindingSource_Market.Sort=null;
				}
				else if(dataGridView==dataGridView_Review) {
					bindingSource_Review.Sort=null;
				}
			}
			else if(newColumn==dataGridView.SortedColumn && dataGridView.SortOrder==SortOrder.Ascending) {
				dataGridView.Sort(newColumn,ListSortDirection.Descending);
			}
			else {
				dataGridView.Sort(newColumn,ListSortDirection.Ascending);
			}
		}

		#region 詳細コピー
		/// <summary>
		/// Copies the first selected cell's value to the clipboard; nothing happens when no cell is
		/// selected or the value is not a string.
		/// </summary>
		private void toolStripMenuItem_Copy_Click(object sender,EventArgs e) {
			if(dataGridView_Data.SelectedCells.Count<1) {
				return;
			}

			DataGridViewCell selectedCell=dataGridView_Data.SelectedCells[0];
			string str=selectedCell.Value as string;
			if(str==null) {
				return;
			}
			System.Windows.Forms.Clipboard.SetText(str);
		}
		#endregion
		#region レビューコピー

		/// <summary>
		/// Strips \r, spaces, angle brackets and a trailing slash to get the tag name, so
		/// "&lt;/b&gt;" becomes "/b" and "&lt;br /&gt;" becomes "br". The b tag becomes ◆, li
		/// becomes tab plus ●, and br, /br and /li become line breaks. Any other matched tag is
		/// removed.
		/// </summary>
		private static string MatchEvaluator(Match match) {
			string tag=match.Value.TrimStart(new char[] { '\r',' ','<','>' });
			tag=tag.TrimEnd(new char[] { '\r',' ','<','>','/' });
			switch(tag) {
				case "b":
					return "◆";
				case "/b":
					return "";
				case "br"://Amazonの仕様ではない
				case "/br"://Amazonの仕様ではない
				case "/li":
					return "\r\n";
				case "li":
					return "\t●";
			}
			return "";
		}
		private void bindingSource_Review_CurrentItemChanged(object sender,EventArgs e) {
			string text=string.Empty;
			if(bindingSource_Review.Current!=null) {
				DataRowView rowView=(DataRowView)bindingSource_Review.Current;
				if(!string.IsNullOrEmpty(rowView["Content"] as string)) {
					text=(string)rowView["Content"];
					// Raw newlines are removed first, so line breaks come only from tags. The
					// pattern matches an optional \r plus a lowercase tag, turning "Good<br>Nice"
					// into "Good", CRLF, "Nice".
					Regex r=new Regex(@"\r?<[a-z\s\/]+>");
					text=text.Replace("\n","");
					text=r.Replace(text,MatchEvaluator);
					StringBuilder sb=new StringBuilder();
					// A non-int Rating, such as DBNull for editorial reviews, gives zero stars.
					// The text shows the quoted summary, the stars, a blank line and then the
					// content; a row with empty Content shows nothing.
					int count=rowView["Rating"] is int?(int)rowView["Rating"]:0;
					for(int i=0;i!=count;i++) {
						sb.Append("☆");
					}
					text=string.Format("｢{0}｣\r\n{1}\r\n\r\n{2}",rowView["Summary"] as string,sb,text);
				}
			}
			textBox_Review.Text=text;
		}

		/// <summary>
		/// Paging callback: args is the {name, page} array built in the overload below, and the
		/// response is ignored when its item is no longer the loaded one.
		/// </summary>
		private string ItemLookupReviewComplete(ItemLookupResponse response,ItemLookup itemLookup,object args) {
			string name=(string)((object[])args)[0];
			if(response==null) {
				throw new Exception(string.Format("｢{0}｣についてのレビュー情報を取得できませんでした｡",name));
			}
			if(response.Items==null) {
				throw new Exception(string.Format("｢{0}｣についてのレビュー情報を取得できませんでした｡",name));
			}
			if(response.Items.Length==0) {
				throw new Exception(string.Format("｢{0}｣についてのレビュー情報を取得できませんでした｡",name));
			}

			Items items=response.Items[0];

			if(items.Request.Errors!=null) {
				throw new Exception(items.Request.Errors[0].Message+";"+items.Request.Errors[0].Code);
			}

			if(items.Item==null) {
				throw new Exception(string.Format("｢{0}｣についてのレビュー情報を取得できませんでした｡",name));
			}
			if(items.Item.Length==0) {
				throw new Exception(string.Format("｢{0}｣についてのレビュー情報を取得できませんでした｡",name));
			}

			Item item=items.Item[0];
			if(item.ASIN!=LoadedAsin) {
				return string.Format("｢{0}｣についてのレビュー情報を取得しましたがキャンセルされました｡",name);
			}
			return ItemLookupReviewComplete(item,name,(int)((object[])args)[1]);
		}

		/// <summary>
		/// Paging starts at page 0 with the loaded item's data. After adding rows, page is
		/// incremented and the next page is requested while it stays below the total. With
		/// TotalReviewPages "3", pages 1 and 2 are requested, and the callback for page 2 finishes.
		/// </summary>
		private string ItemLookupReviewComplete(Item item,string name,int page) {
			if(item==null) {
				return null;
			}
			if(item.EditorialReviews!=null) {
				foreach(EditorialReview editorialReview in item.EditorialReviews) {
					AddReview(editorialReview);
				}
			}
			// Without customer reviews only editorial rows are added and the method returns null.
			if(item.CustomerReviews==null) {
				return null;
			}
			foreach(Review review in item.CustomerReviews.Review) {
				AddReview(review);
			}
			if(item.CustomerReviews.TotalReviewPages!=null) {
				int pageCount=int.Parse(item.CustomerReviews.TotalReviewPages);
				page++;
				if(pageCount>page) {
					SearchManager.Instance.ItemLookupReviewRequest(_reviewAsin,page,ItemLookupReviewComplete,new object[] { name,page },this.dataGridView_Review);
					// The running count includes editorial rows, so it can differ from
					// TotalReviews.
					return string.Format("｢{0}｣についてのレビュー情報を{1}件中{2}件目まで取得しました。",name,item.CustomerReviews.TotalReviews,dataTable_Review.Rows.Count);
				}
			}
			return string.Format("｢{0}｣についてのレビュー情報の取得を完了しました｡{1}件のレビューが見つかりました｡",name,dataTable_Review.Rows.Count);
		}

		/// <summary>
		/// The editorial source fills the Summary column; a null review becomes an empty instance,
		/// so a blank row is still added.
		/// </summary>
		private void AddReview(EditorialReview review) {
			DataRow dataRow=dataTable_Review.NewRow();
			if(review==null) {
				review=new EditorialReview();
			}
			dataRow["Summary"]=review.Source;
			dataRow["Content"]=review.Content;
			dataTable_Review.Rows.Add(dataRow);
		}

		/// <summary>
		/// Rating and vote counts are set only when present. Unset columns stay DBNull and sort as
		/// empty; the text view shows no stars for such a row.
		/// </summary>
		private void AddReview(Review review) {
			DataRow dataRow=dataTable_Review.NewRow();
			if(review==null) {
				review=new Review();
			}
			dataRow["Summary"]=review.Summary;
			dataRow["Content"]=review.Content;
			dataRow["CustomerId"]=review.CustomerId;
			dataRow["Date"]=review.Date;
			if(review.RatingSpecified) {
				dataRow["Rating"]=(int)review.Rating;
			}
			if(review.TotalVotes!=null) {
				dataRow["TotalVotes"]=int.Parse(review.TotalVotes);
			}
			if(review.HelpfulVotes!=null) {
				dataRow["HelpfulVotes"]=int.Parse(review.HelpfulVotes);
			}
			dataTable_Review.Rows.Add(dataRow);
		}

		#endregion
		#region マーケットコピー

		private void toolStripMenuItem_MarketCopy_Click(object sender,EventArgs e) {
			Market_Copy();
		}

		private void toolStripMenuItem_MarketCart_Click(object sender,EventArgs e) {
			Market_Cart();
		}

		private void toolStripMenuItem_MarketOpenPage_Click(object sender,EventArgs e) {
			Market_OpenItemPage();
		}

		/// <summary>
		/// ConditionNote newlines are widened to CRLF for the multiline TextBox; a missing note,
		/// which is DBNull and so fails the string check, leaves the text empty.
		/// </summary>
		private void bindingSource_Market_CurrentChanged(object sender,EventArgs e) {
			string text=string.Empty;
			if(bindingSource_Market.Current!=null) {
				DataRowView rowView=bindingSource_Market.Current as DataRowView;
				if(rowView!=null && rowView["ConditionNote"] as string!=null) {
					text=(string)rowView["ConditionNote"];
					text=text.Replace("\n","\r\n");
				}
			}
			textBox_Market.Text=text;
		}

		/// <summary>
		/// Clicks on headers are ignored. The action comes from user settings, and any value other
		/// than the three cases does nothing.
		/// </summary>
		private void dataGridView_Market_CellMouseDoubleClick(object sender,DataGridViewCellMouseEventArgs e) {
			if(e.RowIndex<0 || e.ColumnIndex<0) {
				return;
			}
			DoubleClickAction action=MySettings.Instance.DoubleClickMarketAction;
			switch(action) {
				case DoubleClickAction.Page:
					Market_OpenItemPage();
					return;
				case DoubleClickAction.Cart:
					Market_Cart();
					return;
				case DoubleClickAction.Copy:
					Market_Copy();
					return;
			}
		}

		// 商品情報を取得完了時に表示を更新する
		private string ItemLookupMarketComplete(ItemLookupResponse response,ItemLookup itemLookup,object args) {
			string name=(string)((object[])args)[0];
			if(response==null) {
				throw new Exception(string.Format("｢{0}｣についてのマーケットプレイス情報を取得できませんでした｡",name));
			}
			if(response.Items==null) {
				throw new Exception(string.Format("｢{0}｣についてのマーケットプレイス情報を取得できませんでした｡",name));
			}
			if(response.Items.Length==0) {
				throw new Exception(string.Format("｢{0}｣についてのマーケットプレイス情報を取得できませんでした｡",name));
			}

			Items items=response.Items[0];

			if(items.Request.Errors!=null) {
				throw new Exception(items.Request.Errors[0].Message+";"+items.Request.Errors[0].Code);
			}

			if(items.Item==null) {
				throw new Exception(string.Format("｢{0}｣についてのマーケットプレイス情報を取得できませんでした｡",name));
			}
			if(items.Item.Length==0) {
				throw new Exception(string.Format("｢{0}｣についてのマーケットプレイス情報を取得できませんでした｡",name));
			}

			Item item=items.Item[0];
			if(item.ASIN!=LoadedAsin) {
				return string.Format("｢{0}｣についてのマーケットプレイス情報を取得しましたがキャンセルされました。",name,item.ASIN);
			}
			return ItemLookupMarketComplete(item,itemLookup,name,(int)((object[])args)[1]);
		}

		/// <summary>
		/// Same paging scheme as reviews, using TotalOfferPages. An item without offers returns
		/// null, and no further page is requested.
		/// </summary>
		private string ItemLookupMarketComplete(Item item,ItemLookup itemLookup,string name,int page) {
			if(item==null) {
				return null;
			}
			if(item.Offers==null || item.Offers.Offer==null) {
				return null;
			}
			foreach(Offer offer in item.Offers.Offer) {
				AddOffer(offer);
			}
			if(item.Offers.TotalOfferPages!=null) {
				int pageCount=int.Parse(item.Offers.TotalOfferPages);
				page++;
				if(pageCount>page) {
					SearchManager.Instance.ItemLookupMarketRequest(_marketAsin,page,ItemLookupMarketComplete,new object[] { name,page },this.dataGridView_Market);
					return string.Format("｢{0}｣についてのマーケットプレイス情報を{1}件中{2}件目まで取得しました。",name,item.Offers.TotalOffers,dataTable_Market.Rows.Count);
				}
			}
			return string.Format("｢{0}｣についてのマーケットプレイス情報の取得を完了｡{1}件のオファーが見つかりました｡",name,dataTable_Market.Rows.Count);
		}

		/// <summary>
		/// Each row is tagged with the loaded item's ASIN. Merchant details take precedence over
		/// Seller. Only the first offer listing is read, and its Amount and Quantity strings are
		/// parsed as ints; absent fields stay DBNull.
		/// </summary>
		private void AddOffer(Offer offer) {
			DataRow dataRow=dataTable_Market.NewRow();
			dataRow["Asin"]=LoadedItem.ASIN;
			if(offer==null) {
				offer=new Offer();
			}
			if(offer.Merchant!=null) {
				dataRow["Name"]=offer.Merchant.Name;
				dataRow["MerchantId"]=offer.Merchant.MerchantId;
				if(offer.Merchant.AverageFeedbackRatingSpecified) {
					dataRow["AverageFeedbackRating"]=offer.Merchant.AverageFeedbackRating;
				}
				if(!string.IsNullOrEmpty(offer.Merchant.TotalFeedback)) {
					dataRow["TotalFeedback"]=int.Parse(offer.Merchant.TotalFeedback);
				}
				dataRow["GlancePage"]=offer.Merchant.GlancePage;
			}
			else if(offer.Seller!=null) {
				dataRow["Name"]=offer.Seller.Nickname;
				dataRow["SellerId"]=offer.Seller.SellerId;
				if(offer.Seller.AverageFeedbackRatingSpecified) {
					dataRow["AverageFeedbackRating"]=offer.Seller.AverageFeedbackRating;
				}
				if(!string.IsNullOrEmpty(offer.Seller.TotalFeedback)) {
					dataRow["TotalFeedback"]=int.Parse(offer.Seller.TotalFeedback);
				}
				dataRow["GlancePage"]=offer.Seller.GlancePage;
			}
			if(offer.OfferAttributes!=null) {
				// New and Used are translated for display; any other condition is stored as
				// received.
				switch(offer.OfferAttributes.Condition) {
					case "New":
						dataRow["Condition"]="新品";
						break;
					case "Used":
						dataRow["Condition"]="中古品";
						break;
					default:
						dataRow["Condition"]=offer.OfferAttributes.Condition;
						break;
				}

				dataRow["ConditionNote"]=offer.OfferAttributes.ConditionNote;
			}
			if(offer.OfferListing!=null && offer.OfferListing.Length>0) {
				OfferListing offerListing=offer.OfferListing[0];
				if(offerListing.Price!=null) {
					dataRow["Price"]=int.Parse(offerListing.Price.Amount);
				}
				if(offer.LoyaltyPoints!=null && offer.LoyaltyPoints.TypicalRedemptionValue!=null) {
					dataRow["LoyaltyPoints"]=int.Parse(offer.LoyaltyPoints.TypicalRedemptionValue.Amount);
				}
				dataRow["OfferListingId"]=offerListing.OfferListingId;
				dataRow["ExchangeId"]=offerListing.ExchangeId;
				dataRow["Availability"]=offerListing.Availability;
				if(offerListing.Quantity!=null) {
					dataRow["Quantity"]=int.Parse(offerListing.Quantity);
				}
			}
			dataTable_Market.Rows.Add(dataRow);
		}
		/// <summary>
		/// A dictionary serves as a set of rows, so a row with several selected cells is dragged
		/// once; the resulting DataRow array is offered as a copy drag.
		/// </summary>
		private void dataGridView_Market_ItemDrag(object sender,ItemDragEventArgs e) {
			Dictionary<DataRow,object> selectedRows=new Dictionary<DataRow,object>();
			foreach(DataGridViewCell cell in dataGridView_Market.SelectedCells) {
				try {
					DataRowView data=dataGridView_Market.Rows[cell.RowIndex].DataBoundItem as DataRowView;
					if(data!=null) {
						selectedRows[data.Row]=null;
					}
				}
				catch(KeyNotFoundException) {
				}
			}
			DataRow[] rows=new DataRow[selectedRows.Count];
			int i=0;
			foreach(KeyValuePair<DataRow,object> pair in selectedRows) {
				rows[i++]=pair.Key;
			}
			DoDragDrop(rows,DragDropEffects.Copy);
		}

		/// <summary>
		/// 商品の販売元ページを開く
		/// </summary>
		private void Market_OpenItemPage() {
			// Opens the current row's GlancePage through the shell. Any exception, such as no
			// current row or a DBNull page, is swallowed and nothing opens.
			try {
				DataRowView rowView=bindingSource_Market.Current as DataRowView;
				System.Diagnostics.Process.Start((string)rowView["GlancePage"]);
			}
			catch {
			}
		}
		/// <summary>
		/// 商品の販売元の商品をカートに入れる
		/// </summary>
		private void Market_Cart() {
			// The AddCart handler must supply the cart in args.Cart. With no subscriber or no
			// current row the call throws, the catch swallows it, and nothing is added.
			try {
				AddCartEventArgs args=new AddCartEventArgs();
				AddCart(this,args);
				CartBookItems cart=args.Cart;

				DataRowView rowView=bindingSource_Market.Current as DataRowView;
				cart.AddItem(rowView.Row);

			}
			catch {

			}
		}
		/// <summary>
		/// マーケット情報をコピーする
		/// </summary>
		private void Market_Copy() {
			// Mirrors the detail-grid copy: the first selected cell's value is copied only if it
			// is a string, so numeric columns such as Price copy nothing.
			if(dataGridView_Market.SelectedCells.Count<1) {
				return;
			}
			DataGridViewCell selectedCell=dataGridView_Market.SelectedCells[0];
			string str=selectedCell.Value as string;
			if(str==null) {
				return;
			}
			System.Windows.Forms.Clipboard.SetText(str);
		}

		#endregion
	}
}
