namespace Zenranix.Modeler.AppStoreConnector.AppStoreService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppsResponseAppsPricing {
        
        /// <remarks/>
        Free,
        
        /// <remarks/>
        Request_Information,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppsResponseAppsAppView_VersionVersionPublishedByType {
        
        /// <remarks/>
        Me,
        
        /// <remarks/>
        Organisation,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppsResponseAppsAppTypeView {
        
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppsType {
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class AppStoreServiceMx6_1PortTypeClient : System.ServiceModel.ClientBase<AppStoreServiceMx6_1PortType>, AppStoreServiceMx6_1PortType {

        public AppStoreServiceMx6_1PortTypeClient() {
        }

        public AppStoreServiceMx6_1PortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public AppStoreServiceMx6_1PortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public AppStoreServiceMx6_1PortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public AppStoreServiceMx6_1PortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCategoriesResponse AppStoreServiceMx6_1PortType.GetCategories(GetCategoriesRequest request) {
            return base.Channel.GetCategories(request);
        }
        
        public GetCategoriesResponseCategory[] GetCategories(authentication authentication, GetCategories GetCategories1) {
            GetCategoriesRequest inValue = new GetCategoriesRequest();
            inValue.authentication = authentication;
            inValue.GetCategories = GetCategories1;
            GetCategoriesResponse retVal = ((AppStoreServiceMx6_1PortType)(this)).GetCategories(inValue);
            return retVal.GetCategoriesResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetOlderVersionsResponse AppStoreServiceMx6_1PortType.GetOlderVersions(GetOlderVersionsRequest request) {
            return base.Channel.GetOlderVersions(request);
        }
        
        public GetOlderVersionsResponseAppVersionViews[] GetOlderVersions(authentication authentication, GetOlderVersions GetOlderVersions1) {
            GetOlderVersionsRequest inValue = new GetOlderVersionsRequest();
            inValue.authentication = authentication;
            inValue.GetOlderVersions = GetOlderVersions1;
            GetOlderVersionsResponse retVal = ((AppStoreServiceMx6_1PortType)(this)).GetOlderVersions(inValue);
            return retVal.GetOlderVersionsResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAppResponse1 AppStoreServiceMx6_1PortType.GetApp(GetAppRequest request) {
            return base.Channel.GetApp(request);
        }
        
        public GetAppResponse GetApp(authentication authentication, GetApp GetApp1) {
            GetAppRequest inValue = new GetAppRequest();
            inValue.authentication = authentication;
            inValue.GetApp = GetApp1;
            GetAppResponse1 retVal = ((AppStoreServiceMx6_1PortType)(this)).GetApp(inValue);
            return retVal.GetAppResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetOrganisationResponse1 AppStoreServiceMx6_1PortType.GetOrganisation(GetOrganisationRequest request) {
            return base.Channel.GetOrganisation(request);
        }
        
        public GetOrganisationResponse GetOrganisation(authentication authentication, GetOrganisation GetOrganisation1) {
            GetOrganisationRequest inValue = new GetOrganisationRequest();
            inValue.authentication = authentication;
            inValue.GetOrganisation = GetOrganisation1;
            GetOrganisationResponse1 retVal = ((AppStoreServiceMx6_1PortType)(this)).GetOrganisation(inValue);
            return retVal.GetOrganisationResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetEmployeeResponse1 AppStoreServiceMx6_1PortType.GetEmployee(GetEmployeeRequest request) {
            return base.Channel.GetEmployee(request);
        }
        
        public GetEmployeeResponse GetEmployee(authentication authentication, GetEmployee GetEmployee1) {
            GetEmployeeRequest inValue = new GetEmployeeRequest();
            inValue.authentication = authentication;
            inValue.GetEmployee = GetEmployee1;
            GetEmployeeResponse1 retVal = ((AppStoreServiceMx6_1PortType)(this)).GetEmployee(inValue);
            return retVal.GetEmployeeResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDownloadUrlResponse1 AppStoreServiceMx6_1PortType.GetDownloadUrl(GetDownloadUrlRequest request) {
            return base.Channel.GetDownloadUrl(request);
        }
        
        public GetDownloadUrlResponse GetDownloadUrl(authentication authentication, GetDownloadUrl GetDownloadUrl1) {
            GetDownloadUrlRequest inValue = new GetDownloadUrlRequest();
            inValue.authentication = authentication;
            inValue.GetDownloadUrl = GetDownloadUrl1;
            GetDownloadUrlResponse1 retVal = ((AppStoreServiceMx6_1PortType)(this)).GetDownloadUrl(inValue);
            return retVal.GetDownloadUrlResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RequestInformationResponse1 AppStoreServiceMx6_1PortType.RequestInformation(RequestInformationRequest request) {
            return base.Channel.RequestInformation(request);
        }
        
        public RequestInformationResponse RequestInformation(authentication authentication, RequestInformation RequestInformation1) {
            RequestInformationRequest inValue = new RequestInformationRequest();
            inValue.authentication = authentication;
            inValue.RequestInformation = RequestInformation1;
            RequestInformationResponse1 retVal = ((AppStoreServiceMx6_1PortType)(this)).RequestInformation(inValue);
            return retVal.RequestInformationResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        NewCommentResponse1 AppStoreServiceMx6_1PortType.NewComment(NewCommentRequest request) {
            return base.Channel.NewComment(request);
        }
        
        public NewCommentResponse NewComment(authentication authentication, NewComment NewComment1) {
            NewCommentRequest inValue = new NewCommentRequest();
            inValue.authentication = authentication;
            inValue.NewComment = NewComment1;
            NewCommentResponse1 retVal = ((AppStoreServiceMx6_1PortType)(this)).NewComment(inValue);
            return retVal.NewCommentResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetUserCommentResponse1 AppStoreServiceMx6_1PortType.GetUserComment(GetUserCommentRequest request) {
            return base.Channel.GetUserComment(request);
        }
        
        public GetUserCommentResponse GetUserComment(authentication authentication, GetUserComment GetUserComment1) {
            GetUserCommentRequest inValue = new GetUserCommentRequest();
            inValue.authentication = authentication;
            inValue.GetUserComment = GetUserComment1;
            GetUserCommentResponse1 retVal = ((AppStoreServiceMx6_1PortType)(this)).GetUserComment(inValue);
            return retVal.GetUserCommentResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetExamplesCategoryResponse1 AppStoreServiceMx6_1PortType.GetExamplesCategory(GetExamplesCategoryRequest request) {
            return base.Channel.GetExamplesCategory(request);
        }
        
        public GetExamplesCategoryResponse GetExamplesCategory(authentication authentication, GetExamplesCategory GetExamplesCategory1) {
            GetExamplesCategoryRequest inValue = new GetExamplesCategoryRequest();
            inValue.authentication = authentication;
            inValue.GetExamplesCategory = GetExamplesCategory1;
            GetExamplesCategoryResponse1 retVal = ((AppStoreServiceMx6_1PortType)(this)).GetExamplesCategory(inValue);
            return retVal.GetExamplesCategoryResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAppsPageCountResponse1 AppStoreServiceMx6_1PortType.GetAppsPageCount(GetAppsPageCountRequest request) {
            return base.Channel.GetAppsPageCount(request);
        }
        
        public GetAppsPageCountResponse GetAppsPageCount(authentication authentication, GetAppsPageCount GetAppsPageCount1) {
            GetAppsPageCountRequest inValue = new GetAppsPageCountRequest();
            inValue.authentication = authentication;
            inValue.GetAppsPageCount = GetAppsPageCount1;
            GetAppsPageCountResponse1 retVal = ((AppStoreServiceMx6_1PortType)(this)).GetAppsPageCount(inValue);
            return retVal.GetAppsPageCountResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAppsResponse AppStoreServiceMx6_1PortType.GetApps(GetAppsRequest request) {
            return base.Channel.GetApps(request);
        }
        
        public GetAppsResponseApps[] GetApps(authentication authentication, GetApps GetApps1) {
            GetAppsRequest inValue = new GetAppsRequest();
            inValue.authentication = authentication;
            inValue.GetApps = GetApps1;
            GetAppsResponse retVal = ((AppStoreServiceMx6_1PortType)(this)).GetApps(inValue);
            return retVal.GetAppsResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetExampleProjectDownloadUrlResponse1 AppStoreServiceMx6_1PortType.GetExampleProjectDownloadUrl(GetExampleProjectDownloadUrlRequest request) {
            return base.Channel.GetExampleProjectDownloadUrl(request);
        }
        
        public GetExampleProjectDownloadUrlResponse GetExampleProjectDownloadUrl(authentication authentication, GetExampleProjectDownloadUrl GetExampleProjectDownloadUrl1) {
            GetExampleProjectDownloadUrlRequest inValue = new GetExampleProjectDownloadUrlRequest();
            inValue.authentication = authentication;
            inValue.GetExampleProjectDownloadUrl = GetExampleProjectDownloadUrl1;
            GetExampleProjectDownloadUrlResponse1 retVal = ((AppStoreServiceMx6_1PortType)(this)).GetExampleProjectDownloadUrl(inValue);
            return retVal.GetExampleProjectDownloadUrlResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetZenranixSSOModuleUUIDResponse1 AppStoreServiceMx6_1PortType.GetZenranixSSOModuleUUID(GetZenranixSSOModuleUUIDRequest request) {
            return base.Channel.GetZenranixSSOModuleUUID(request);
        }
        
        public GetZenranixSSOModuleUUIDResponse GetZenranixSSOModuleUUID(authentication authentication, GetZenranixSSOModuleUUID GetZenranixSSOModuleUUID1) {
            GetZenranixSSOModuleUUIDRequest inValue = new GetZenranixSSOModuleUUIDRequest();
            inValue.authentication = authentication;
            inValue.GetZenranixSSOModuleUUID = GetZenranixSSOModuleUUID1;
            GetZenranixSSOModuleUUIDResponse1 retVal = ((AppStoreServiceMx6_1PortType)(this)).GetZenranixSSOModuleUUID(inValue);
            return retVal.GetZenranixSSOModuleUUIDResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAppByKeyResponse1 AppStoreServiceMx6_1PortType.GetAppByKey(GetAppByKeyRequest request) {
            return base.Channel.GetAppByKey(request);
        }
        
        public GetAppByKeyResponse GetAppByKey(authentication authentication, GetAppByKey GetAppByKey1) {
            GetAppByKeyRequest inValue = new GetAppByKeyRequest();
            inValue.authentication = authentication;
            inValue.GetAppByKey = GetAppByKey1;
            GetAppByKeyResponse1 retVal = ((AppStoreServiceMx6_1PortType)(this)).GetAppByKey(inValue);
            return retVal.GetAppByKeyResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLayoutsCategoryResponse1 AppStoreServiceMx6_1PortType.GetLayoutsCategory(GetLayoutsCategoryRequest request) {
            return base.Channel.GetLayoutsCategory(request);
        }
        
        public GetLayoutsCategoryResponse GetLayoutsCategory(authentication authentication, GetLayoutsCategory GetLayoutsCategory1) {
            GetLayoutsCategoryRequest inValue = new GetLayoutsCategoryRequest();
            inValue.authentication = authentication;
            inValue.GetLayoutsCategory = GetLayoutsCategory1;
            GetLayoutsCategoryResponse1 retVal = ((AppStoreServiceMx6_1PortType)(this)).GetLayoutsCategory(inValue);
            return retVal.GetLayoutsCategoryResponse;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppResponseResultPricing {
        
        /// <remarks/>
        Free,
        
        /// <remarks/>
        Request_Information,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppResponseResultAppView_VersionVersionPublishedByType {
        
        /// <remarks/>
        Me,
        
        /// <remarks/>
        Organisation,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:AppStore")]
    public enum GetAppResponseResultAppTypeView {
        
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
