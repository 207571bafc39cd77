using System;
using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace HondanaSan.Amazon {
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
public delegate void ItemSearchCompletedEventHandler(object sender, ItemSearchCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
public delegate void HelpCompletedEventHandler(object sender, HelpCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
public delegate void BrowseNodeLookupCompletedEventHandler(object sender, BrowseNodeLookupCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
public delegate void CartGetCompletedEventHandler(object sender, CartGetCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
public delegate void CartCreateCompletedEventHandler(object sender, CartCreateCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
public delegate void CartAddCompletedEventHandler(object sender, CartAddCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
public delegate void CartModifyCompletedEventHandler(object sender, CartModifyCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
public delegate void CartClearCompletedEventHandler(object sender, CartClearCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
public delegate void CustomerContentLookupCompletedEventHandler(object sender, CustomerContentLookupCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
public delegate void CustomerContentSearchCompletedEventHandler(object sender, CustomerContentSearchCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
public delegate void ItemLookupCompletedEventHandler(object sender, ItemLookupCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
public delegate void ListLookupCompletedEventHandler(object sender, ListLookupCompletedEventArgs e);

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
public enum AudienceRating {
    
    /// <remarks/>
    G,
    
    /// <remarks/>
    PG,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("PG-13")]
    PG13,
    
    /// <remarks/>
    R,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("NC-17")]
    NC17,
    
    /// <remarks/>
    NR,
    
    /// <remarks/>
    Unrated,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("6")]
    Item6,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("12")]
    Item12,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("16")]
    Item16,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("18")]
    Item18,
    
    /// <remarks/>
    FamilyViewing,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
public enum Condition {
    
    /// <remarks/>
    All,
    
    /// <remarks/>
    New,
    
    /// <remarks/>
    Used,
    
    /// <remarks/>
    Collectible,
    
    /// <remarks/>
    Refurbished,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
public enum CartModifyRequestItemAction {
    
    /// <remarks/>
    MoveToCart,
    
    /// <remarks/>
    SaveForLater,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
public enum DeliveryMethod {
    
    /// <remarks/>
    Ship,
    
    /// <remarks/>
    ISPU,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
public enum HelpRequestHelpType {
    
    /// <remarks/>
    Operation,
    
    /// <remarks/>
    ResponseGroup,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
public enum ItemLookupRequestIdType {
    
    /// <remarks/>
    ASIN,
    
    /// <remarks/>
    UPC,
    
    /// <remarks/>
    SKU,
    
    /// <remarks/>
    EAN,
    
    /// <remarks/>
    ISBN,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
public enum ItemSearchRequestAvailability {
    
    /// <remarks/>
    Available,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
public enum ListLookupRequestListType {
    
    /// <remarks/>
    WishList,
    
    /// <remarks/>
    Listmania,
    
    /// <remarks/>
    WeddingRegistry,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://webservices.amazon.com/AWSECommerceService/2007-07-16")]
public enum ListListType {
    
    /// <remarks/>
    WishList,
    
    /// <remarks/>
    WeddingRegistry,
    
    /// <remarks/>
    BabyRegistry,
    
    /// <remarks/>
    Listmania,
}
}
