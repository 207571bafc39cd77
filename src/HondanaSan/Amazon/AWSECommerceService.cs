using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace HondanaSan.Amazon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2009-10-01")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    public class ItemLink
    {
        private string descriptionField;
        private string uRLField;

        public string Description
        {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }

        public string URL
        {
            get { return this.uRLField; }
            set { this.uRLField = value; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2009-10-01")]
    public class RelatedItems
    {
        private RelatedItemsRelationship relationshipField;
        private bool relationshipFieldSpecified;
        private string relationshipTypeField;
        private string relatedItemCountField;
        private string relatedItemPageCountField;
        private string relatedItemPageField;
        private RelatedItem[] relatedItemField;

        public RelatedItemsRelationship Relationship
        {
            get { return this.relationshipField; }
            set { this.relationshipField = value; }
        }

        [XmlIgnore]
        public bool RelationshipSpecified
        {
            get { return this.relationshipFieldSpecified; }
            set { this.relationshipFieldSpecified = value; }
        }

        public string RelationshipType
        {
            get { return this.relationshipTypeField; }
            set { this.relationshipTypeField = value; }
        }

        [XmlElement(DataType = "nonNegativeInteger")]
        public string RelatedItemCount
        {
            get { return this.relatedItemCountField; }
            set { this.relatedItemCountField = value; }
        }

        [XmlElement(DataType = "nonNegativeInteger")]
        public string RelatedItemPageCount
        {
            get { return this.relatedItemPageCountField; }
            set { this.relatedItemPageCountField = value; }
        }

        [XmlElement(DataType = "nonNegativeInteger")]
        public string RelatedItemPage
        {
            get { return this.relatedItemPageField; }
            set { this.relatedItemPageField = value; }
        }

        [XmlElement("RelatedItem")]
        public RelatedItem[] RelatedItem
        {
            get { return this.relatedItemField; }
            set { this.relatedItemField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2009-10-01")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class RelatedItem
    {
        private Item itemField;

        public Item Item
        {
            get { return this.itemField; }
            set { this.itemField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2009-10-01")]
    public class MerchantLocation
    {
        private string countryCodeField;
        private string stateCodeField;

        public string CountryCode
        {
            get { return this.countryCodeField; }
            set { this.countryCodeField = value; }
        }

        public string StateCode
        {
            get { return this.stateCodeField; }
            set { this.stateCodeField = value; }
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2009-10-01")]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [DebuggerStepThrough]
    public class OfferListingQuantityRestriction
    {
        private string quantityLimitField;

        [XmlElement(DataType = "integer")]
        public string QuantityLimit
        {
            get { return this.quantityLimitField; }
            set { this.quantityLimitField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2009-10-01")]
    [DebuggerStepThrough]
    public class UniversalListItem
    {
        private string titleField;
        private string productUrlField;
        private string imageUrlField;
        private string soldByField;
        private Price savedPriceField;

        public string Title
        {
            get { return this.titleField; }
            set { this.titleField = value; }
        }

        public string ProductUrl
        {
            get { return this.productUrlField; }
            set { this.productUrlField = value; }
        }

        public string ImageUrl
        {
            get { return this.imageUrlField; }
            set { this.imageUrlField = value; }
        }

        public string SoldBy
        {
            get { return this.soldByField; }
            set { this.soldByField = value; }
        }

        public Price SavedPrice
        {
            get { return this.savedPriceField; }
            set { this.savedPriceField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2009-10-01")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [DesignerCategory("code")]
    public class VehicleSearch
    {
        private string marketplaceDomainField;
        private string aWSAccessKeyIdField;
        private string subscriptionIdField;
        private string associateTagField;
        private string validateField;
        private string xMLEscapingField;
        private VehicleSearchRequest sharedField;
        private VehicleSearchRequest[] requestField;

        public string MarketplaceDomain
        {
            get { return this.marketplaceDomainField; }
            set { this.marketplaceDomainField = value; }
        }

        public string AWSAccessKeyId
        {
            get { return this.aWSAccessKeyIdField; }
            set { this.aWSAccessKeyIdField = value; }
        }

        public string SubscriptionId
        {
            get { return this.subscriptionIdField; }
            set { this.subscriptionIdField = value; }
        }

        public string AssociateTag
        {
            get { return this.associateTagField; }
            set { this.associateTagField = value; }
        }

        public string Validate
        {
            get { return this.validateField; }
            set { this.validateField = value; }
        }

        public string XMLEscaping
        {
            get { return this.xMLEscapingField; }
            set { this.xMLEscapingField = value; }
        }

        public VehicleSearchRequest Shared
        {
            get { return this.sharedField; }
            set { this.sharedField = value; }
        }

        [XmlElement("Request")]
        public VehicleSearchRequest[] Request
        {
            get { return this.requestField; }
            set { this.requestField = value; }
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2009-10-01")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    public class VehicleSearchResponse
    {
        private OperationRequest operationRequestField;
        private VehicleYears[] vehicleYearsField;

        public OperationRequest OperationRequest
        {
            get { return this.operationRequestField; }
            set { this.operationRequestField = value; }
        }

        [XmlElement("VehicleYears")]
        public VehicleYears[] VehicleYears
        {
            get { return this.vehicleYearsField; }
            set { this.vehicleYearsField = value; }
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2009-10-01")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class VehicleYears
    {
        private Request requestField;
        private VehicleYear[] vehicleYearField;

        public Request Request
        {
            get { return this.requestField; }
            set { this.requestField = value; }
        }

        [XmlElement("VehicleYear")]
        public VehicleYear[] VehicleYear
        {
            get { return this.vehicleYearField; }
            set { this.vehicleYearField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2009-10-01")]
    [DebuggerStepThrough]
    public class VehicleYear
    {
        private string yearField;
        private string isValidField;
        private VehicleMake[] vehicleMakesField;

        [XmlElement(DataType = "nonNegativeInteger")]
        public string Year
        {
            get { return this.yearField; }
            set { this.yearField = value; }
        }

        public string IsValid
        {
            get { return this.isValidField; }
            set { this.isValidField = value; }
        }

        [XmlArrayItem("VehicleMake", IsNullable = false)]
        public VehicleMake[] VehicleMakes
        {
            get { return this.vehicleMakesField; }
            set { this.vehicleMakesField = value; }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2009-10-01")]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    public class VehicleMake
    {
        private string makeNameField;
        private string makeIdField;
        private string isValidField;
        private VehicleModel[] vehicleModelsField;

        public string MakeName
        {
            get { return this.makeNameField; }
            set { this.makeNameField = value; }
        }

        [XmlElement(DataType = "nonNegativeInteger")]
        public string MakeId
        {
            get { return this.makeIdField; }
            set { this.makeIdField = value; }
        }

        public string IsValid
        {
            get { return this.isValidField; }
            set { this.isValidField = value; }
        }

        [XmlArrayItem("VehicleModel", IsNullable = false)]
        public VehicleModel[] VehicleModels
        {
            get { return this.vehicleModelsField; }
            set { this.vehicleModelsField = value; }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2009-10-01")]
    [DebuggerStepThrough]
    public class VehicleModel
    {
        private string modelNameField;
        private string modelIdField;
        private string isValidField;
        private VehicleTrim[] vehicleTrimsField;

        public string ModelName
        {
            get { return this.modelNameField; }
            set { this.modelNameField = value; }
        }

        [XmlElement(DataType = "nonNegativeInteger")]
        public string ModelId
        {
            get { return this.modelIdField; }
            set { this.modelIdField = value; }
        }

        public string IsValid
        {
            get { return this.isValidField; }
            set { this.isValidField = value; }
        }

        [XmlArrayItem("VehicleTrim", IsNullable = false)]
        public VehicleTrim[] VehicleTrims
        {
            get { return this.vehicleTrimsField; }
            set { this.vehicleTrimsField = value; }
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2009-10-01")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class VehicleTrim
    {
        private string trimNameField;
        private string trimIdField;
        private string isValidField;
        private VehicleOptions vehicleOptionsField;

        public string TrimName
        {
            get { return this.trimNameField; }
            set { this.trimNameField = value; }
        }

        [XmlElement(DataType = "nonNegativeInteger")]
        public string TrimId
        {
            get { return this.trimIdField; }
            set { this.trimIdField = value; }
        }

        public string IsValid
        {
            get { return this.isValidField; }
            set { this.isValidField = value; }
        }

        public VehicleOptions VehicleOptions
        {
            get { return this.vehicleOptionsField; }
            set { this.vehicleOptionsField = value; }
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://webservices.amazon.com/AWSECommerceService/2009-10-01")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "2.0.50727.3082")]
    public class VehicleOptions
    {
        private VehicleBed[] vehicleBedOptionsField;
        private VehicleBodyStyle[] vehicleBodyStyleOptionsField;
        private VehicleBrakes[] vehicleBrakesOptionsField;
        private VehicleDriveType[] vehicleDriveTypeOptionsField;
        private VehicleEngine[] vehicleEngineOptionsField;
        private VehicleMfrBodyCode[] vehicleMfrBodyCodeOptionsField;
        private VehicleSpringTypes[] vehicleSpringTypesOptionsField;
        private VehicleSteering[] vehicleSteeringOptionsField;
        private VehicleTransmission[] vehicleTransmissionOptionsField;
        private VehicleWheelbase[] vehicleWheelbaseOptionsField;

        [XmlArrayItem("VehicleBed", IsNullable = false)]
        public VehicleBed[] VehicleBedOptions
        {
            get { return this.vehicleBedOptionsField; }
            set { this.vehicleBedOptionsField = value; }
        }

        [XmlArrayItem("VehicleBodyStyle", IsNullable = false)]
        public VehicleBodyStyle[] VehicleBodyStyleOptions
        {
            get { return this.vehicleBodyStyleOptionsField; }
            set { this.vehicleBodyStyleOptionsField = value; }
        }

        [XmlArrayItem("VehicleBrakes", IsNullable = false)]
        public VehicleBrakes[] VehicleBrakesOptions
        {
            get { return this.vehicleBrakesOptionsField; }
            set { this.vehicleBrakesOptionsField = value; }
        }

        [XmlArrayItem("VehicleDriveType", IsNullable = false)]
        public VehicleDriveType[] VehicleDriveTypeOptions
        {
            get { return this.vehicleDriveTypeOptionsField; }
            set { this.vehicleDriveTypeOptionsField = value; }
        }

        [XmlArrayItem("VehicleEngine", IsNullable = false)]
        public VehicleEngine[] VehicleEngineOptions
        {
            get { return this.vehicleEngineOptionsField; }
            set { this.vehicleEngineOptionsField = value; }
        }

        [XmlArrayItem("VehicleMfrBodyCode", IsNullable = false)]
        public VehicleMfrBodyCode[] VehicleMfrBodyCodeOptions
        {
            get { return this.vehicleMfrBodyCodeOptionsField; }
            set { this.vehicleMfrBodyCodeOptionsField = value; }
        }

        [XmlArrayItem("VehicleSpringTypes", IsNullable = false)]
        public VehicleSpringTypes[] VehicleSpringTypesOptions
        {
            get { return this.vehicleSpringTypesOptionsField; }
            set { this.vehicleSpringTypesOptionsField = value; }
        }

        [XmlArrayItem("VehicleSteering", IsNullable = false)]
        public VehicleSteering[] VehicleSteeringOptions
        {
            get { return this.vehicleSteeringOptionsField; }
            set { this.vehicleSteeringOptionsField = value; }
        }

        [XmlArrayItem("VehicleTransmission", IsNullable = false)]
        public VehicleTransmission[] VehicleTransmissionOptions
        {
            get { return this.vehicleTransmissionOptionsField; }
            set { this.vehicleTransmissionOptionsField = value; }
        }

        [XmlArrayItem("VehicleWheelbase", IsNullable = false)]
        public VehicleWheelbase[] VehicleWheelbaseOptions
        {
            get { return this.vehicleWheelbaseOptionsField; }
            set { this.vehicleWheelbaseOptionsField = value; }
        }
    }
}
