namespace Zenranix.Modeler.AppStoreConnector.AppStoreService
{
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="urn:AppStore", ConfigurationName="AppStoreService.AppStoreServiceMx6_2PortType")]
    public interface AppStoreServiceMx6_2PortType
    {
        
        [OperationContractAttribute(Action="urn:AppStoreGetCategories", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetCategoriesResponse GetCategories(GetCategoriesRequest request);
        
        [OperationContractAttribute(Action="urn:AppStoreGetOlderVersions", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetOlderVersionsResponse GetOlderVersions(GetOlderVersionsRequest request);
        
        [OperationContractAttribute(Action="urn:AppStoreGetApp", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAppResponse1 GetApp(GetAppRequest request);
        
        [OperationContractAttribute(Action="urn:AppStoreGetOrganisation", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetOrganisationResponse1 GetOrganisation(GetOrganisationRequest request);
        
        [OperationContractAttribute(Action="urn:AppStoreGetEmployee", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetEmployeeResponse1 GetEmployee(GetEmployeeRequest request);
        
        [OperationContractAttribute(Action="urn:AppStoreGetDownloadUrl", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetDownloadUrlResponse1 GetDownloadUrl(GetDownloadUrlRequest request);
        
        [OperationContractAttribute(Action="urn:AppStoreRequestInformation", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        RequestInformationResponse1 RequestInformation(RequestInformationRequest request);
        
        [OperationContractAttribute(Action="urn:AppStoreNewComment", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        NewCommentResponse1 NewComment(NewCommentRequest request);
        
        [OperationContractAttribute(Action="urn:AppStoreGetUserComment", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetUserCommentResponse1 GetUserComment(GetUserCommentRequest request);
        
        [OperationContractAttribute(Action="urn:AppStoreGetExamplesCategory", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetExamplesCategoryResponse1 GetExamplesCategory(GetExamplesCategoryRequest request);
        
        [OperationContractAttribute(Action="urn:AppStoreGetAppsPageCount", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAppsPageCountResponse1 GetAppsPageCount(GetAppsPageCountRequest request);
        
        [OperationContractAttribute(Action="urn:AppStoreGetApps", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAppsResponse GetApps(GetAppsRequest request);
        
        [OperationContractAttribute(Action="urn:AppStoreGetExampleProjectDownloadUrl", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetExampleProjectDownloadUrlResponse1 GetExampleProjectDownloadUrl(GetExampleProjectDownloadUrlRequest request);
        
        [OperationContractAttribute(Action="urn:AppStoreGetZenranixSSOModuleUUID", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetZenranixSSOModuleUUIDResponse1 GetZenranixSSOModuleUUID(GetZenranixSSOModuleUUIDRequest request);
        
        [OperationContractAttribute(Action="urn:AppStoreGetAppByKey", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAppByKeyResponse1 GetAppByKey(GetAppByKeyRequest request);
        
        [OperationContractAttribute(Action="urn:AppStoreGetLayoutsCategory", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        GetLayoutsCategoryResponse1 GetLayoutsCategory(GetLayoutsCategoryRequest request);
    }
}
