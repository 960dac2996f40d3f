namespace Zenranix.Modeler.AppStoreConnector.AppStoreService {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppsPageCountGetAppsType {
        
        /// <remarks/>
        All,
        
        /// <remarks/>
        Category,
        
        /// <remarks/>
        Subcategory,
        
        /// <remarks/>
        Tag,
        
        /// <remarks/>
        Publisher,
        
        /// <remarks/>
        Search,
    }
    
}
namespace Zenranix.Modeler.AppStoreConnector.AppStoreService {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppResponseAppVersionViewAppView_VersionVersionPublishedByType {
        
        /// <remarks/>
        Me,
        
        /// <remarks/>
        Organisation,
    }
    
}
namespace Zenranix.Modeler.AppStoreConnector.AppStoreService {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppsGetAppsType {
        
        /// <remarks/>
        All,
        
        /// <remarks/>
        Category,
        
        /// <remarks/>
        Subcategory,
        
        /// <remarks/>
        Tag,
        
        /// <remarks/>
        Publisher,
        
        /// <remarks/>
        Search,
    }
    
}
namespace Zenranix.Modeler.AppStoreConnector.AppStoreService {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetCategoriesResponseCategoryCategory {
        
        /// <remarks/>
        All,
        
        /// <remarks/>
        Featured,
        
        /// <remarks/>
        Applications,
        
        /// <remarks/>
        Add_Ons,
        
        /// <remarks/>
        Business_Modelers,
        
        /// <remarks/>
        Academy,
        
        /// <remarks/>
        Business_Components,
        
        /// <remarks/>
        Technical_Components,
        
        /// <remarks/>
        Themes,
        
        /// <remarks/>
        Widgets,
        
        /// <remarks/>
        App_Services,
        
        /// <remarks/>
        Layouts,
        
        /// <remarks/>
        Modules,
        
        /// <remarks/>
        Solutions,
        
        /// <remarks/>
        Examples,
        
        /// <remarks/>
        Subscriptions,
        
        /// <remarks/>
        Partners,
        
        /// <remarks/>
        GitHub,
        
        /// <remarks/>
        GettingStarted,
        
        /// <remarks/>
        ThemeStartingPoints,
        
        /// <remarks/>
        Connectors,
    }
    
}
namespace Zenranix.Modeler.AppStoreConnector.AppStoreService {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppsResponseAppVersionViewAppView_VersionVersionPublishedByType {
        
        /// <remarks/>
        Me,
        
        /// <remarks/>
        Organisation,
    }
    
}
namespace Zenranix.Modeler.AppStoreConnector.AppStoreService {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppsSortOn {
        
        /// <remarks/>
        Name,
        
        /// <remarks/>
        Date,
        
        /// <remarks/>
        NumberOfDownloads,
    }
    
}
namespace Zenranix.Modeler.AppStoreConnector.AppStoreService {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppsSortOrder {
        
        /// <remarks/>
        Asc,
        
        /// <remarks/>
        Desc,
    }
    
}
namespace Zenranix.Modeler.AppStoreConnector.AppStoreService {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetOlderVersionsResponseAppVersionViewsAppTypeView {
        
        /// <remarks/>
        Module,
        
        /// <remarks/>
        Project,
        
        /// <remarks/>
        Widget,
        
        /// <remarks/>
        Theme,
        
        /// <remarks/>
        AppService,
    }
    
}
namespace Zenranix.Modeler.AppStoreConnector.AppStoreService {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppsResponseAppVersionViewPricing {
        
        /// <remarks/>
        Free,
        
        /// <remarks/>
        Request_Information,
    }
    
}
namespace Zenranix.Modeler.AppStoreConnector.AppStoreService {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppsResponseAppVersionViewAppTypeView {
        
        /// <remarks/>
        Module,
        
        /// <remarks/>
        Project,
        
        /// <remarks/>
        Widget,
        
        /// <remarks/>
        Theme,
        
        /// <remarks/>
        AppService,
    }
    
}
namespace Zenranix.Modeler.AppStoreConnector.AppStoreService {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppResponseAppVersionViewPricing {
        
        /// <remarks/>
        Free,
        
        /// <remarks/>
        Request_Information,
    }
    
}
namespace Zenranix.Modeler.AppStoreConnector.AppStoreService {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppResponseAppVersionViewAppTypeView {
        
        /// <remarks/>
        Module,
        
        /// <remarks/>
        Project,
        
        /// <remarks/>
        Widget,
        
        /// <remarks/>
        Theme,
        
        /// <remarks/>
        AppService,
    }
    
}
