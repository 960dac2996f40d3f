namespace Zenranix.Modeler.AppStoreConnector.AppStoreService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:AppStore", ConfigurationName="AppStoreService.AppStoreServiceMx6_1PortType")]
    public interface AppStoreServiceMx6_1PortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreGetCategories", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetCategoriesResponse GetCategories(GetCategoriesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreGetOlderVersions", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetOlderVersionsResponse GetOlderVersions(GetOlderVersionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreGetApp", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAppResponse1 GetApp(GetAppRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreGetOrganisation", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetOrganisationResponse1 GetOrganisation(GetOrganisationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreGetEmployee", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetEmployeeResponse1 GetEmployee(GetEmployeeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreGetDownloadUrl", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDownloadUrlResponse1 GetDownloadUrl(GetDownloadUrlRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreRequestInformation", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        RequestInformationResponse1 RequestInformation(RequestInformationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreNewComment", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        NewCommentResponse1 NewComment(NewCommentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreGetUserComment", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetUserCommentResponse1 GetUserComment(GetUserCommentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreGetExamplesCategory", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetExamplesCategoryResponse1 GetExamplesCategory(GetExamplesCategoryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreGetAppsPageCount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAppsPageCountResponse1 GetAppsPageCount(GetAppsPageCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreGetApps", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAppsResponse GetApps(GetAppsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreGetExampleProjectDownloadUrl", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetExampleProjectDownloadUrlResponse1 GetExampleProjectDownloadUrl(GetExampleProjectDownloadUrlRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreGetZenranixSSOModuleUUID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetZenranixSSOModuleUUIDResponse1 GetZenranixSSOModuleUUID(GetZenranixSSOModuleUUIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreGetAppByKey", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAppByKeyResponse1 GetAppByKey(GetAppByKeyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:AppStoreGetLayoutsCategory", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetLayoutsCategoryResponse1 GetLayoutsCategory(GetLayoutsCategoryRequest request);
    }
}
