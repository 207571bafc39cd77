using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace HondanaSan.Amazon
{
    /// <summary>
    /// 商品カタログWebサービスのクライアント。接続先はアプリケーション設定から読む。
    /// </summary>
    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "AWSECommerceServiceBinding", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public partial class AWSECommerceService : SoapHttpClientProtocol
    {
        public AWSECommerceService()
        {
            this.Url = global::HondanaSan.Properties.Settings.Default.HondanaSan_Amazon_AWSECommerceService;
        }

        [SoapDocumentMethod("http://soap.amazon.com/ItemSearch", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ItemSearchResponse", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
        public ItemSearchResponse ItemSearch([XmlElement("ItemSearch", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")] ItemSearch ItemSearch1)
        {
            object[] results = this.Invoke("ItemSearch", new object[] { ItemSearch1 });
            return ((ItemSearchResponse)(results[0]));
        }

        [SoapDocumentMethod("http://soap.amazon.com/ItemLookup", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ItemLookupResponse", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
        public ItemLookupResponse ItemLookup([XmlElement("ItemLookup", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")] ItemLookup ItemLookup1)
        {
            object[] results = this.Invoke("ItemLookup", new object[] { ItemLookup1 });
            return ((ItemLookupResponse)(results[0]));
        }

        [SoapDocumentMethod("http://soap.amazon.com/BrowseNodeLookup", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("BrowseNodeLookupResponse", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
        public BrowseNodeLookupResponse BrowseNodeLookup([XmlElement("BrowseNodeLookup", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")] BrowseNodeLookup BrowseNodeLookup1)
        {
            object[] results = this.Invoke("BrowseNodeLookup", new object[] { BrowseNodeLookup1 });
            return ((BrowseNodeLookupResponse)(results[0]));
        }

        [SoapDocumentMethod("http://soap.amazon.com/CartCreate", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("CartCreateResponse", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
        public CartCreateResponse CartCreate([XmlElement("CartCreate", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")] CartCreate CartCreate1)
        {
            object[] results = this.Invoke("CartCreate", new object[] { CartCreate1 });
            return ((CartCreateResponse)(results[0]));
        }

        [SoapDocumentMethod("http://soap.amazon.com/CartAdd", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("CartAddResponse", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
        public CartAddResponse CartAdd([XmlElement("CartAdd", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")] CartAdd CartAdd1)
        {
            object[] results = this.Invoke("CartAdd", new object[] { CartAdd1 });
            return ((CartAddResponse)(results[0]));
        }

        [SoapDocumentMethod("http://soap.amazon.com/CartModify", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("CartModifyResponse", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
        public CartModifyResponse CartModify([XmlElement("CartModify", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")] CartModify CartModify1)
        {
            object[] results = this.Invoke("CartModify", new object[] { CartModify1 });
            return ((CartModifyResponse)(results[0]));
        }

        [SoapDocumentMethod("http://soap.amazon.com/CartGet", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("CartGetResponse", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
        public CartGetResponse CartGet([XmlElement("CartGet", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")] CartGet CartGet1)
        {
            object[] results = this.Invoke("CartGet", new object[] { CartGet1 });
            return ((CartGetResponse)(results[0]));
        }

        [SoapDocumentMethod("http://soap.amazon.com/CartClear", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("CartClearResponse", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
        public CartClearResponse CartClear([XmlElement("CartClear", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")] CartClear CartClear1)
        {
            object[] results = this.Invoke("CartClear", new object[] { CartClear1 });
            return ((CartClearResponse)(results[0]));
        }

        [SoapDocumentMethod("http://soap.amazon.com/SellerListingLookup", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("SellerListingLookupResponse", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
        public SellerListingLookupResponse SellerListingLookup([XmlElement("SellerListingLookup", Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")] SellerListingLookup SellerListingLookup1)
        {
            object[] results = this.Invoke("SellerListingLookup", new object[] { SellerListingLookup1 });
            return ((SellerListingLookupResponse)(results[0]));
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class ItemSearch
    {
        public string AWSAccessKeyId { get; set; }
        public string SubscriptionId { get; set; }
        public string AssociateTag { get; set; }
        [XmlElement("Request")]
        public ItemSearchRequest[] Request { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class ItemLookup
    {
        public string AWSAccessKeyId { get; set; }
        public string SubscriptionId { get; set; }
        public string AssociateTag { get; set; }
        [XmlElement("Request")]
        public ItemLookupRequest[] Request { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class BrowseNodeLookup
    {
        public string AWSAccessKeyId { get; set; }
        public string SubscriptionId { get; set; }
        public string AssociateTag { get; set; }
        [XmlElement("Request")]
        public BrowseNodeLookupRequest[] Request { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartCreate
    {
        public string AWSAccessKeyId { get; set; }
        public string SubscriptionId { get; set; }
        public string AssociateTag { get; set; }
        [XmlElement("Request")]
        public CartCreateRequest[] Request { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartAdd
    {
        public string AWSAccessKeyId { get; set; }
        public string SubscriptionId { get; set; }
        public string AssociateTag { get; set; }
        [XmlElement("Request")]
        public CartAddRequest[] Request { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartModify
    {
        public string AWSAccessKeyId { get; set; }
        public string SubscriptionId { get; set; }
        public string AssociateTag { get; set; }
        [XmlElement("Request")]
        public CartModifyRequest[] Request { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartGet
    {
        public string AWSAccessKeyId { get; set; }
        public string SubscriptionId { get; set; }
        public string AssociateTag { get; set; }
        [XmlElement("Request")]
        public CartGetRequest[] Request { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartClear
    {
        public string AWSAccessKeyId { get; set; }
        public string SubscriptionId { get; set; }
        public string AssociateTag { get; set; }
        [XmlElement("Request")]
        public CartClearRequest[] Request { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class SellerListingLookup
    {
        public string AWSAccessKeyId { get; set; }
        public string SubscriptionId { get; set; }
        public string AssociateTag { get; set; }
        [XmlElement("Request")]
        public SellerListingLookupRequest[] Request { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class ItemSearchRequest
    {
        public string Actor { get; set; }
        public string Artist { get; set; }
        public string Author { get; set; }
        public string Brand { get; set; }
        public string BrowseNode { get; set; }
        public string Composer { get; set; }
        public Condition Condition { get; set; }
        [XmlIgnore]
        public bool ConditionSpecified { get; set; }
        public string Conductor { get; set; }
        public string Director { get; set; }
        [XmlElement(DataType = "positiveInteger")]
        public string ItemPage { get; set; }
        public string Keywords { get; set; }
        public string Manufacturer { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string MaximumPrice { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string MinimumPrice { get; set; }
        public string MusicLabel { get; set; }
        public string Orchestra { get; set; }
        public string Publisher { get; set; }
        [XmlElement("ResponseGroup")]
        public string[] ResponseGroup { get; set; }
        public string SearchIndex { get; set; }
        public string Sort { get; set; }
        public string Title { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class ItemLookupRequest
    {
        public Condition Condition { get; set; }
        [XmlIgnore]
        public bool ConditionSpecified { get; set; }
        public ItemLookupRequestIdType IdType { get; set; }
        [XmlIgnore]
        public bool IdTypeSpecified { get; set; }
        [XmlElement("ItemId")]
        public string[] ItemId { get; set; }
        public string MerchantId { get; set; }
        [XmlElement(DataType = "positiveInteger")]
        public string OfferPage { get; set; }
        [XmlElement("ResponseGroup")]
        public string[] ResponseGroup { get; set; }
        [XmlElement(DataType = "positiveInteger")]
        public string ReviewPage { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class BrowseNodeLookupRequest
    {
        [XmlElement("BrowseNodeId")]
        public string[] BrowseNodeId { get; set; }
        [XmlElement("ResponseGroup")]
        public string[] ResponseGroup { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartCreateRequest
    {
        [XmlArrayItem("Item", IsNullable = false)]
        public CartCreateRequestItem[] Items { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartCreateRequestItem
    {
        public string OfferListingId { get; set; }
        [XmlElement(DataType = "positiveInteger")]
        public string Quantity { get; set; }
        public string AssociateTag { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartAddRequest
    {
        public string CartId { get; set; }
        public string HMAC { get; set; }
        [XmlArrayItem("Item", IsNullable = false)]
        public CartAddRequestItem[] Items { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartAddRequestItem
    {
        public string OfferListingId { get; set; }
        [XmlElement(DataType = "positiveInteger")]
        public string Quantity { get; set; }
        public string AssociateTag { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartModifyRequest
    {
        public string CartId { get; set; }
        public string HMAC { get; set; }
        [XmlArrayItem("Item", IsNullable = false)]
        public CartModifyRequestItem[] Items { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartModifyRequestItem
    {
        public string CartItemId { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string Quantity { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartGetRequest
    {
        public string CartId { get; set; }
        public string HMAC { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartClearRequest
    {
        public string CartId { get; set; }
        public string HMAC { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class SellerListingLookupRequest
    {
        public string Id { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class ItemSearchResponse
    {
        [XmlElement("Items")]
        public Items[] Items { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class ItemLookupResponse
    {
        [XmlElement("Items")]
        public Items[] Items { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class BrowseNodeLookupResponse
    {
        [XmlElement("BrowseNodes")]
        public BrowseNodes[] BrowseNodes { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartCreateResponse
    {
        [XmlElement("Cart")]
        public Cart[] Cart { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartAddResponse
    {
        [XmlElement("Cart")]
        public Cart[] Cart { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartModifyResponse
    {
        [XmlElement("Cart")]
        public Cart[] Cart { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartGetResponse
    {
        [XmlElement("Cart")]
        public Cart[] Cart { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartClearResponse
    {
        [XmlElement("Cart")]
        public Cart[] Cart { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class SellerListingLookupResponse
    {
        [XmlElement("SellerListings")]
        public SellerListings[] SellerListings { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class Items
    {
        public Request Request { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string TotalResults { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string TotalPages { get; set; }
        [XmlElement("Item")]
        public Item[] Item { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class Request
    {
        [XmlArrayItem("Error", IsNullable = false)]
        public ErrorsError[] Errors { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class ErrorsError
    {
        public string Code { get; set; }
        public string Message { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class Item
    {
        public string ASIN { get; set; }
        [XmlArrayItem("Error", IsNullable = false)]
        public ErrorsError[] Errors { get; set; }
        public string DetailPageURL { get; set; }
        public string SalesRank { get; set; }
        public Image SmallImage { get; set; }
        public Image MediumImage { get; set; }
        public Image LargeImage { get; set; }
        [XmlElement("ImageSets")]
        public ItemImageSets[] ImageSets { get; set; }
        public ItemAttributes ItemAttributes { get; set; }
        public OfferSummary OfferSummary { get; set; }
        public Offers Offers { get; set; }
        public CustomerReviews CustomerReviews { get; set; }
        [XmlArrayItem("EditorialReview", IsNullable = false)]
        public EditorialReview[] EditorialReviews { get; set; }
        [XmlArrayItem("Disc", IsNullable = false)]
        public TracksDisc[] Tracks { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class ItemImageSets
    {
        [XmlElement("ImageSet")]
        public ImageSet[] ImageSet { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class ImageSet
    {
        public Image SmallImage { get; set; }
        public Image MediumImage { get; set; }
        public Image LargeImage { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class Image
    {
        public string URL { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class ItemAttributes
    {
        [XmlElement("Actor")]
        public string[] Actor { get; set; }
        [XmlElement("Artist")]
        public string[] Artist { get; set; }
        public string AspectRatio { get; set; }
        [XmlElement("Author")]
        public string[] Author { get; set; }
        public string Binding { get; set; }
        public string Brand { get; set; }
        public string Color { get; set; }
        public DecimalWithUnits CPUSpeed { get; set; }
        public string CPUType { get; set; }
        [XmlElement("Creator")]
        public ItemAttributesCreator[] Creator { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string DVDLayers { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string DVDSides { get; set; }
        public string EAN { get; set; }
        public string Edition { get; set; }
        [XmlElement("Format")]
        public string[] Format { get; set; }
        public DecimalWithUnits HardDiskSize { get; set; }
        public bool IsAdultProduct { get; set; }
        [XmlIgnore]
        public bool IsAdultProductSpecified { get; set; }
        public bool IsPreannounce { get; set; }
        [XmlIgnore]
        public bool IsPreannounceSpecified { get; set; }
        public string ISBN { get; set; }
        public string Label { get; set; }
        [XmlArrayItem("Language", IsNullable = false)]
        public ItemAttributesLanguage[] Languages { get; set; }
        public Price ListPrice { get; set; }
        public string Manufacturer { get; set; }
        public DecimalWithUnits ManufacturerMaximumAge { get; set; }
        public DecimalWithUnits ManufacturerMinimumAge { get; set; }
        public string Model { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string NumberOfDiscs { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string NumberOfItems { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string NumberOfPages { get; set; }
        public DecimalWithUnits OpticalZoom { get; set; }
        public ItemAttributesPackageDimensions PackageDimensions { get; set; }
        [XmlElement("PictureFormat")]
        public string[] PictureFormat { get; set; }
        [XmlElement("Platform")]
        public string[] Platform { get; set; }
        public string ProductGroup { get; set; }
        public string PublicationDate { get; set; }
        public string Publisher { get; set; }
        public string ReadingLevel { get; set; }
        public string RegionCode { get; set; }
        public string ReleaseDate { get; set; }
        public DecimalWithUnits RunningTime { get; set; }
        public string Studio { get; set; }
        public DecimalWithUnits SystemMemorySize { get; set; }
        public string Title { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class ItemAttributesCreator
    {
        [XmlAttribute]
        public string Role { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class ItemAttributesLanguage
    {
        public string Name { get; set; }
        public string Type { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class ItemAttributesPackageDimensions
    {
        public DecimalWithUnits Height { get; set; }
        public DecimalWithUnits Length { get; set; }
        public DecimalWithUnits Weight { get; set; }
        public DecimalWithUnits Width { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class DecimalWithUnits
    {
        [XmlAttribute]
        public string Units { get; set; }
        [XmlText]
        public decimal Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class Price
    {
        [XmlElement(DataType = "integer")]
        public string Amount { get; set; }
        public string FormattedPrice { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class OfferSummary
    {
        public Price LowestNewPrice { get; set; }
        public Price LowestUsedPrice { get; set; }
        public Price LowestCollectiblePrice { get; set; }
        public Price LowestRefurbishedPrice { get; set; }
        public string TotalNew { get; set; }
        public string TotalUsed { get; set; }
        public string TotalCollectible { get; set; }
        public string TotalRefurbished { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class Offers
    {
        [XmlElement(DataType = "nonNegativeInteger")]
        public string TotalOffers { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string TotalOfferPages { get; set; }
        [XmlElement("Offer")]
        public Offer[] Offer { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class Offer
    {
        public Merchant Merchant { get; set; }
        public Seller Seller { get; set; }
        public OfferAttributes OfferAttributes { get; set; }
        [XmlElement("OfferListing")]
        public OfferListing[] OfferListing { get; set; }
        public LoyaltyPoints LoyaltyPoints { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class Merchant
    {
        public string MerchantId { get; set; }
        public string Name { get; set; }
        public string GlancePage { get; set; }
        public decimal AverageFeedbackRating { get; set; }
        [XmlIgnore]
        public bool AverageFeedbackRatingSpecified { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string TotalFeedback { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class Seller
    {
        public string SellerId { get; set; }
        public string Nickname { get; set; }
        public string GlancePage { get; set; }
        public decimal AverageFeedbackRating { get; set; }
        [XmlIgnore]
        public bool AverageFeedbackRatingSpecified { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string TotalFeedback { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class OfferAttributes
    {
        public string Condition { get; set; }
        public string ConditionNote { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class OfferListing
    {
        public string OfferListingId { get; set; }
        public string ExchangeId { get; set; }
        public Price Price { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string PercentageSaved { get; set; }
        public string Availability { get; set; }
        public OfferListingAvailabilityAttributes AvailabilityAttributes { get; set; }
        [XmlElement(DataType = "integer")]
        public string Quantity { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class OfferListingAvailabilityAttributes
    {
        public string AvailabilityType { get; set; }
        public bool IsPreorder { get; set; }
        [XmlIgnore]
        public bool IsPreorderSpecified { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class LoyaltyPoints
    {
        public Price TypicalRedemptionValue { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CustomerReviews
    {
        public decimal AverageRating { get; set; }
        [XmlIgnore]
        public bool AverageRatingSpecified { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string TotalReviews { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string TotalReviewPages { get; set; }
        [XmlElement("Review")]
        public Review[] Review { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class Review
    {
        public decimal Rating { get; set; }
        [XmlIgnore]
        public bool RatingSpecified { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string HelpfulVotes { get; set; }
        public string CustomerId { get; set; }
        [XmlElement(DataType = "nonNegativeInteger")]
        public string TotalVotes { get; set; }
        public string Date { get; set; }
        public string Summary { get; set; }
        public string Content { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class EditorialReview
    {
        public string Source { get; set; }
        public string Content { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class TracksDisc
    {
        [XmlElement("Track")]
        public TracksDiscTrack[] Track { get; set; }
        [XmlAttribute(DataType = "positiveInteger")]
        public string Number { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class TracksDiscTrack
    {
        [XmlAttribute(DataType = "positiveInteger")]
        public string Number { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class BrowseNodes
    {
        public Request Request { get; set; }
        [XmlElement("BrowseNode")]
        public BrowseNode[] BrowseNode { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class BrowseNode
    {
        public string BrowseNodeId { get; set; }
        public string Name { get; set; }
        [XmlArrayItem("BrowseNode", IsNullable = false)]
        public BrowseNode[] Children { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class Cart
    {
        public Request Request { get; set; }
        public string CartId { get; set; }
        public string HMAC { get; set; }
        public string PurchaseURL { get; set; }
        public CartItems CartItems { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartItems
    {
        public Price SubTotal { get; set; }
        [XmlElement("CartItem")]
        public CartItem[] CartItem { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class CartItem
    {
        public string CartItemId { get; set; }
        public string ASIN { get; set; }
        public string ExchangeId { get; set; }
        public string MerchantId { get; set; }
        public string SellerId { get; set; }
        public string SellerNickname { get; set; }
        public string Quantity { get; set; }
        public string Title { get; set; }
        public string ProductGroup { get; set; }
        public Price Price { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class SellerListings
    {
        public Request Request { get; set; }
        [XmlElement("SellerListing")]
        public SellerListing[] SellerListing { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
    public class SellerListing
    {
        public string ASIN { get; set; }
        public string EAN { get; set; }
        public string Title { get; set; }
        public Price Price { get; set; }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public partial class ItemSearchCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal ItemSearchCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public partial class HelpCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal HelpCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public partial class BrowseNodeLookupCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal BrowseNodeLookupCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public partial class CartGetCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal CartGetCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public partial class CartCreateCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal CartCreateCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public partial class CartAddCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal CartAddCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public partial class CartModifyCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal CartModifyCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public partial class CartClearCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal CartClearCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public partial class CustomerContentLookupCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal CustomerContentLookupCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public partial class CustomerContentSearchCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal CustomerContentSearchCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public partial class ItemLookupCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal ItemLookupCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    [GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public partial class ListLookupCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal ListLookupCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }
}
