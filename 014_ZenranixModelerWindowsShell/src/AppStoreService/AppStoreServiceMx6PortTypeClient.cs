namespace Zenranix.Modeler.WindowsShell.AppStoreService {
    

    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AppStoreServiceMx6PortTypeClient : System.ServiceModel.ClientBase<Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType>, Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType {
        
        public AppStoreServiceMx6PortTypeClient() {
        }
        
        public AppStoreServiceMx6PortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AppStoreServiceMx6PortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AppStoreServiceMx6PortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AppStoreServiceMx6PortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.WindowsShell.AppStoreService.GetCategoriesResponse Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType.GetCategories(Zenranix.Modeler.WindowsShell.AppStoreService.GetCategoriesRequest request) {
            return base.Channel.GetCategories(request);
        }

        public Zenranix.Modeler.WindowsShell.AppStoreService.GetCategoriesResponseCategory[] GetCategories(Zenranix.Modeler.WindowsShell.AppStoreService.authentication authentication, Zenranix.Modeler.WindowsShell.AppStoreService.GetCategories GetCategories1) {
            Zenranix.Modeler.WindowsShell.AppStoreService.GetCategoriesRequest inValue = new Zenranix.Modeler.WindowsShell.AppStoreService.GetCategoriesRequest();
            inValue.authentication = authentication;
            inValue.GetCategories = GetCategories1;
            Zenranix.Modeler.WindowsShell.AppStoreService.GetCategoriesResponse retVal = ((Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType)(this)).GetCategories(inValue);
            return retVal.GetCategoriesResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.WindowsShell.AppStoreService.GetOlderVersionsResponse Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType.GetOlderVersions(Zenranix.Modeler.WindowsShell.AppStoreService.GetOlderVersionsRequest request) {
            return base.Channel.GetOlderVersions(request);
        }

        public Zenranix.Modeler.WindowsShell.AppStoreService.GetOlderVersionsResponseAppVersionViews[] GetOlderVersions(Zenranix.Modeler.WindowsShell.AppStoreService.authentication authentication, Zenranix.Modeler.WindowsShell.AppStoreService.GetOlderVersions GetOlderVersions1) {
            Zenranix.Modeler.WindowsShell.AppStoreService.GetOlderVersionsRequest inValue = new Zenranix.Modeler.WindowsShell.AppStoreService.GetOlderVersionsRequest();
            inValue.authentication = authentication;
            inValue.GetOlderVersions = GetOlderVersions1;
            Zenranix.Modeler.WindowsShell.AppStoreService.GetOlderVersionsResponse retVal = ((Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType)(this)).GetOlderVersions(inValue);
            return retVal.GetOlderVersionsResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.WindowsShell.AppStoreService.GetAppResponse1 Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType.GetApp(Zenranix.Modeler.WindowsShell.AppStoreService.GetAppRequest request) {
            return base.Channel.GetApp(request);
        }
        
        public Zenranix.Modeler.WindowsShell.AppStoreService.GetAppResponse GetApp(Zenranix.Modeler.WindowsShell.AppStoreService.authentication authentication, Zenranix.Modeler.WindowsShell.AppStoreService.GetApp GetApp1) {
            Zenranix.Modeler.WindowsShell.AppStoreService.GetAppRequest inValue = new Zenranix.Modeler.WindowsShell.AppStoreService.GetAppRequest();
            inValue.authentication = authentication;
            inValue.GetApp = GetApp1;
            Zenranix.Modeler.WindowsShell.AppStoreService.GetAppResponse1 retVal = ((Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType)(this)).GetApp(inValue);
            return retVal.GetAppResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.WindowsShell.AppStoreService.GetOrganisationResponse1 Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType.GetOrganisation(Zenranix.Modeler.WindowsShell.AppStoreService.GetOrganisationRequest request) {
            return base.Channel.GetOrganisation(request);
        }
        
        public Zenranix.Modeler.WindowsShell.AppStoreService.GetOrganisationResponse GetOrganisation(Zenranix.Modeler.WindowsShell.AppStoreService.authentication authentication, Zenranix.Modeler.WindowsShell.AppStoreService.GetOrganisation GetOrganisation1) {
            Zenranix.Modeler.WindowsShell.AppStoreService.GetOrganisationRequest inValue = new Zenranix.Modeler.WindowsShell.AppStoreService.GetOrganisationRequest();
            inValue.authentication = authentication;
            inValue.GetOrganisation = GetOrganisation1;
            Zenranix.Modeler.WindowsShell.AppStoreService.GetOrganisationResponse1 retVal = ((Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType)(this)).GetOrganisation(inValue);
            return retVal.GetOrganisationResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.WindowsShell.AppStoreService.GetEmployeeResponse1 Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType.GetEmployee(Zenranix.Modeler.WindowsShell.AppStoreService.GetEmployeeRequest request) {
            return base.Channel.GetEmployee(request);
        }
        
        public Zenranix.Modeler.WindowsShell.AppStoreService.GetEmployeeResponse GetEmployee(Zenranix.Modeler.WindowsShell.AppStoreService.authentication authentication, Zenranix.Modeler.WindowsShell.AppStoreService.GetEmployee GetEmployee1) {
            Zenranix.Modeler.WindowsShell.AppStoreService.GetEmployeeRequest inValue = new Zenranix.Modeler.WindowsShell.AppStoreService.GetEmployeeRequest();
            inValue.authentication = authentication;
            inValue.GetEmployee = GetEmployee1;
            Zenranix.Modeler.WindowsShell.AppStoreService.GetEmployeeResponse1 retVal = ((Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType)(this)).GetEmployee(inValue);
            return retVal.GetEmployeeResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.WindowsShell.AppStoreService.GetDownloadUrlResponse1 Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType.GetDownloadUrl(Zenranix.Modeler.WindowsShell.AppStoreService.GetDownloadUrlRequest request) {
            return base.Channel.GetDownloadUrl(request);
        }
        
        public Zenranix.Modeler.WindowsShell.AppStoreService.GetDownloadUrlResponse GetDownloadUrl(Zenranix.Modeler.WindowsShell.AppStoreService.authentication authentication, Zenranix.Modeler.WindowsShell.AppStoreService.GetDownloadUrl GetDownloadUrl1) {
            Zenranix.Modeler.WindowsShell.AppStoreService.GetDownloadUrlRequest inValue = new Zenranix.Modeler.WindowsShell.AppStoreService.GetDownloadUrlRequest();
            inValue.authentication = authentication;
            inValue.GetDownloadUrl = GetDownloadUrl1;
            Zenranix.Modeler.WindowsShell.AppStoreService.GetDownloadUrlResponse1 retVal = ((Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType)(this)).GetDownloadUrl(inValue);
            return retVal.GetDownloadUrlResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.WindowsShell.AppStoreService.RequestInformationResponse1 Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType.RequestInformation(Zenranix.Modeler.WindowsShell.AppStoreService.RequestInformationRequest request) {
            return base.Channel.RequestInformation(request);
        }
        
        public Zenranix.Modeler.WindowsShell.AppStoreService.RequestInformationResponse RequestInformation(Zenranix.Modeler.WindowsShell.AppStoreService.authentication authentication, Zenranix.Modeler.WindowsShell.AppStoreService.RequestInformation RequestInformation1) {
            Zenranix.Modeler.WindowsShell.AppStoreService.RequestInformationRequest inValue = new Zenranix.Modeler.WindowsShell.AppStoreService.RequestInformationRequest();
            inValue.authentication = authentication;
            inValue.RequestInformation = RequestInformation1;
            Zenranix.Modeler.WindowsShell.AppStoreService.RequestInformationResponse1 retVal = ((Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType)(this)).RequestInformation(inValue);
            return retVal.RequestInformationResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.WindowsShell.AppStoreService.NewCommentResponse1 Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType.NewComment(Zenranix.Modeler.WindowsShell.AppStoreService.NewCommentRequest request) {
            return base.Channel.NewComment(request);
        }
        
        public Zenranix.Modeler.WindowsShell.AppStoreService.NewCommentResponse NewComment(Zenranix.Modeler.WindowsShell.AppStoreService.authentication authentication, Zenranix.Modeler.WindowsShell.AppStoreService.NewComment NewComment1) {
            Zenranix.Modeler.WindowsShell.AppStoreService.NewCommentRequest inValue = new Zenranix.Modeler.WindowsShell.AppStoreService.NewCommentRequest();
            inValue.authentication = authentication;
            inValue.NewComment = NewComment1;
            Zenranix.Modeler.WindowsShell.AppStoreService.NewCommentResponse1 retVal = ((Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType)(this)).NewComment(inValue);
            return retVal.NewCommentResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.WindowsShell.AppStoreService.GetUserCommentResponse1 Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType.GetUserComment(Zenranix.Modeler.WindowsShell.AppStoreService.GetUserCommentRequest request) {
            return base.Channel.GetUserComment(request);
        }
        
        public Zenranix.Modeler.WindowsShell.AppStoreService.GetUserCommentResponse GetUserComment(Zenranix.Modeler.WindowsShell.AppStoreService.authentication authentication, Zenranix.Modeler.WindowsShell.AppStoreService.GetUserComment GetUserComment1) {
            Zenranix.Modeler.WindowsShell.AppStoreService.GetUserCommentRequest inValue = new Zenranix.Modeler.WindowsShell.AppStoreService.GetUserCommentRequest();
            inValue.authentication = authentication;
            inValue.GetUserComment = GetUserComment1;
            Zenranix.Modeler.WindowsShell.AppStoreService.GetUserCommentResponse1 retVal = ((Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType)(this)).GetUserComment(inValue);
            return retVal.GetUserCommentResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.WindowsShell.AppStoreService.GetExamplesCategoryResponse1 Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType.GetExamplesCategory(Zenranix.Modeler.WindowsShell.AppStoreService.GetExamplesCategoryRequest request) {
            return base.Channel.GetExamplesCategory(request);
        }
        
        public Zenranix.Modeler.WindowsShell.AppStoreService.GetExamplesCategoryResponse GetExamplesCategory(Zenranix.Modeler.WindowsShell.AppStoreService.authentication authentication, Zenranix.Modeler.WindowsShell.AppStoreService.GetExamplesCategory GetExamplesCategory1) {
            Zenranix.Modeler.WindowsShell.AppStoreService.GetExamplesCategoryRequest inValue = new Zenranix.Modeler.WindowsShell.AppStoreService.GetExamplesCategoryRequest();
            inValue.authentication = authentication;
            inValue.GetExamplesCategory = GetExamplesCategory1;
            Zenranix.Modeler.WindowsShell.AppStoreService.GetExamplesCategoryResponse1 retVal = ((Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType)(this)).GetExamplesCategory(inValue);
            return retVal.GetExamplesCategoryResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.WindowsShell.AppStoreService.GetAppsPageCountResponse1 Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType.GetAppsPageCount(Zenranix.Modeler.WindowsShell.AppStoreService.GetAppsPageCountRequest request) {
            return base.Channel.GetAppsPageCount(request);
        }
        
        public Zenranix.Modeler.WindowsShell.AppStoreService.GetAppsPageCountResponse GetAppsPageCount(Zenranix.Modeler.WindowsShell.AppStoreService.authentication authentication, Zenranix.Modeler.WindowsShell.AppStoreService.GetAppsPageCount GetAppsPageCount1) {
            Zenranix.Modeler.WindowsShell.AppStoreService.GetAppsPageCountRequest inValue = new Zenranix.Modeler.WindowsShell.AppStoreService.GetAppsPageCountRequest();
            inValue.authentication = authentication;
            inValue.GetAppsPageCount = GetAppsPageCount1;
            Zenranix.Modeler.WindowsShell.AppStoreService.GetAppsPageCountResponse1 retVal = ((Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType)(this)).GetAppsPageCount(inValue);
            return retVal.GetAppsPageCountResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.WindowsShell.AppStoreService.GetAppsResponse Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType.GetApps(Zenranix.Modeler.WindowsShell.AppStoreService.GetAppsRequest request) {
            return base.Channel.GetApps(request);
        }

        public Zenranix.Modeler.WindowsShell.AppStoreService.GetAppsResponseApps[] GetApps(Zenranix.Modeler.WindowsShell.AppStoreService.authentication authentication, Zenranix.Modeler.WindowsShell.AppStoreService.GetApps GetApps1) {
            Zenranix.Modeler.WindowsShell.AppStoreService.GetAppsRequest inValue = new Zenranix.Modeler.WindowsShell.AppStoreService.GetAppsRequest();
            inValue.authentication = authentication;
            inValue.GetApps = GetApps1;
            Zenranix.Modeler.WindowsShell.AppStoreService.GetAppsResponse retVal = ((Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType)(this)).GetApps(inValue);
            return retVal.GetAppsResponse1;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.WindowsShell.AppStoreService.GetExampleProjectDownloadUrlResponse1 Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType.GetExampleProjectDownloadUrl(Zenranix.Modeler.WindowsShell.AppStoreService.GetExampleProjectDownloadUrlRequest request) {
            return base.Channel.GetExampleProjectDownloadUrl(request);
        }
        
        public Zenranix.Modeler.WindowsShell.AppStoreService.GetExampleProjectDownloadUrlResponse GetExampleProjectDownloadUrl(Zenranix.Modeler.WindowsShell.AppStoreService.authentication authentication, Zenranix.Modeler.WindowsShell.AppStoreService.GetExampleProjectDownloadUrl GetExampleProjectDownloadUrl1) {
            Zenranix.Modeler.WindowsShell.AppStoreService.GetExampleProjectDownloadUrlRequest inValue = new Zenranix.Modeler.WindowsShell.AppStoreService.GetExampleProjectDownloadUrlRequest();
            inValue.authentication = authentication;
            inValue.GetExampleProjectDownloadUrl = GetExampleProjectDownloadUrl1;
            Zenranix.Modeler.WindowsShell.AppStoreService.GetExampleProjectDownloadUrlResponse1 retVal = ((Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType)(this)).GetExampleProjectDownloadUrl(inValue);
            return retVal.GetExampleProjectDownloadUrlResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.WindowsShell.AppStoreService.GetZenranixSSOModuleUUIDResponse1 Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType.GetZenranixSSOModuleUUID(Zenranix.Modeler.WindowsShell.AppStoreService.GetZenranixSSOModuleUUIDRequest request) {
            return base.Channel.GetZenranixSSOModuleUUID(request);
        }
        
        public Zenranix.Modeler.WindowsShell.AppStoreService.GetZenranixSSOModuleUUIDResponse GetZenranixSSOModuleUUID(Zenranix.Modeler.WindowsShell.AppStoreService.authentication authentication, Zenranix.Modeler.WindowsShell.AppStoreService.GetZenranixSSOModuleUUID GetZenranixSSOModuleUUID1) {
            Zenranix.Modeler.WindowsShell.AppStoreService.GetZenranixSSOModuleUUIDRequest inValue = new Zenranix.Modeler.WindowsShell.AppStoreService.GetZenranixSSOModuleUUIDRequest();
            inValue.authentication = authentication;
            inValue.GetZenranixSSOModuleUUID = GetZenranixSSOModuleUUID1;
            Zenranix.Modeler.WindowsShell.AppStoreService.GetZenranixSSOModuleUUIDResponse1 retVal = ((Zenranix.Modeler.WindowsShell.AppStoreService.AppStoreServiceMx6PortType)(this)).GetZenranixSSOModuleUUID(inValue);
            return retVal.GetZenranixSSOModuleUUIDResponse;
        }
    }
}
