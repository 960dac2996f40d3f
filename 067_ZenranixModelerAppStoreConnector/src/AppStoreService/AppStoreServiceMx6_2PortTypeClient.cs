using Zenranix.Modeler.AppStoreConnector.AppStoreService;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using System.ServiceModel;

namespace Zenranix.Modeler.AppStoreConnector.AppStoreService
{
	[System.Diagnostics.DebuggerStepThrough()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	public class AppStoreServiceMx6_2PortTypeClient : System.ServiceModel.ClientBase<AppStoreServiceMx6_2PortType>, AppStoreServiceMx6_2PortType
{
	public AppStoreServiceMx6_2PortTypeClient()
{
}

public AppStoreServiceMx6_2PortTypeClient(string endpointConfigurationName) : 
        base(endpointConfigurationName)
{
}

public AppStoreServiceMx6_2PortTypeClient(string endpointConfigurationName, string remoteAddress) : 
        base(endpointConfigurationName, remoteAddress)
{
}

public AppStoreServiceMx6_2PortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
        base(endpointConfigurationName, remoteAddress)
{
}

public AppStoreServiceMx6_2PortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
        base(binding, remoteAddress)
{
}
 
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetCategoriesResponse global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.GetCategories(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetCategoriesRequest request)
{
    return base.Channel.GetCategories(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetCategoriesResponseCategory[] GetCategories(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetCategories GetCategories1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetCategoriesRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetCategoriesRequest();
    inValue.authentication = authentication;
    inValue.GetCategories = GetCategories1;
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetCategoriesResponse retVal = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).GetCategories(inValue);
    return retVal.GetCategoriesResponse1;
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetOlderVersionsResponse global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.GetOlderVersions(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetOlderVersionsRequest request)
{
    return base.Channel.GetOlderVersions(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetOlderVersionsResponseAppVersionViews[] GetOlderVersions(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetOlderVersions GetOlderVersions1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetOlderVersionsRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetOlderVersionsRequest();
    inValue.authentication = authentication;
    inValue.GetOlderVersions = GetOlderVersions1;
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetOlderVersionsResponse retVal = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).GetOlderVersions(inValue);
    return retVal.GetOlderVersionsResponse1;
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppResponse1 global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.GetApp(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppRequest request)
{
    return base.Channel.GetApp(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppResponse GetApp(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetApp GetApp1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppRequest();
    inValue.authentication = authentication;
    inValue.GetApp = GetApp1;
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppResponse1 retVal = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).GetApp(inValue);
    return retVal.GetAppResponse;
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetOrganisationResponse1 global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.GetOrganisation(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetOrganisationRequest request)
{
    return base.Channel.GetOrganisation(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetOrganisationResponse GetOrganisation(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetOrganisation GetOrganisation1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetOrganisationRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetOrganisationRequest();
    inValue.authentication = authentication;
    inValue.GetOrganisation = GetOrganisation1;
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetOrganisationResponse1 retVal = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).GetOrganisation(inValue);
    return retVal.GetOrganisationResponse;
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetEmployeeResponse1 global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.GetEmployee(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetEmployeeRequest request)
{
    return base.Channel.GetEmployee(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetEmployeeResponse GetEmployee(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetEmployee GetEmployee1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetEmployeeRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetEmployeeRequest();
    inValue.authentication = authentication;
    inValue.GetEmployee = GetEmployee1;
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetEmployeeResponse1 retVal = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).GetEmployee(inValue);
    return retVal.GetEmployeeResponse;
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetDownloadUrlResponse1 global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.GetDownloadUrl(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetDownloadUrlRequest request)
{
    return base.Channel.GetDownloadUrl(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetDownloadUrlResponse GetDownloadUrl(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetDownloadUrl GetDownloadUrl1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetDownloadUrlRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetDownloadUrlRequest();
    inValue.authentication = authentication;
    inValue.GetDownloadUrl = GetDownloadUrl1;
    GetDownloadUrlResponse1 tesponse = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).GetDownloadUrl(inValue);
    return tesponse.GetDownloadUrlResponse;
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.RequestInformationResponse1 global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.RequestInformation(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.RequestInformationRequest request)
{
    return base.Channel.RequestInformation(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.RequestInformationResponse RequestInformation(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.RequestInformation RequestInformation1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.RequestInformationRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.RequestInformationRequest();
    inValue.authentication = authentication;
    inValue.RequestInformation = RequestInformation1;
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.RequestInformationResponse1 retVal = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).RequestInformation(inValue);
    return retVal.RequestInformationResponse;
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.NewCommentResponse1 global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.NewComment(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.NewCommentRequest request)
{
    return base.Channel.NewComment(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.NewCommentResponse NewComment(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.NewComment NewComment1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.NewCommentRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.NewCommentRequest();
    inValue.authentication = authentication;
    inValue.NewComment = NewComment1;
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.NewCommentResponse1 retVal = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).NewComment(inValue);
    return retVal.NewCommentResponse;
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetUserCommentResponse1 global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.GetUserComment(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetUserCommentRequest request)
{
    return base.Channel.GetUserComment(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetUserCommentResponse GetUserComment(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetUserComment GetUserComment1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetUserCommentRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetUserCommentRequest();
    inValue.authentication = authentication;
    inValue.GetUserComment = GetUserComment1;
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetUserCommentResponse1 retVal = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).GetUserComment(inValue);
    return retVal.GetUserCommentResponse;
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetExamplesCategoryResponse1 global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.GetExamplesCategory(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetExamplesCategoryRequest request)
{
    return base.Channel.GetExamplesCategory(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetExamplesCategoryResponse GetExamplesCategory(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetExamplesCategory GetExamplesCategory1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetExamplesCategoryRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetExamplesCategoryRequest();
    inValue.authentication = authentication;
    inValue.GetExamplesCategory = GetExamplesCategory1;
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetExamplesCategoryResponse1 retVal = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).GetExamplesCategory(inValue);
    return retVal.GetExamplesCategoryResponse;
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppsPageCountResponse1 global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.GetAppsPageCount(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppsPageCountRequest request)
{
    return base.Channel.GetAppsPageCount(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppsPageCountResponse GetAppsPageCount(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppsPageCount GetAppsPageCount1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppsPageCountRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppsPageCountRequest();
    inValue.authentication = authentication;
    inValue.GetAppsPageCount = GetAppsPageCount1;
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppsPageCountResponse1 retVal = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).GetAppsPageCount(inValue);
    return retVal.GetAppsPageCountResponse;
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppsResponse global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.GetApps(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppsRequest request)
{
    return base.Channel.GetApps(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppsResponseAppVersionView[] GetApps(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetApps GetApps1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppsRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppsRequest();
    inValue.authentication = authentication;
    inValue.GetApps = GetApps1;
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppsResponse retVal = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).GetApps(inValue);
    return retVal.GetAppsResponse1;
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetExampleProjectDownloadUrlResponse1 global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.GetExampleProjectDownloadUrl(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetExampleProjectDownloadUrlRequest request)
{
    return base.Channel.GetExampleProjectDownloadUrl(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetExampleProjectDownloadUrlResponse GetExampleProjectDownloadUrl(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetExampleProjectDownloadUrl GetExampleProjectDownloadUrl1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetExampleProjectDownloadUrlRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetExampleProjectDownloadUrlRequest();
    inValue.authentication = authentication;
    inValue.GetExampleProjectDownloadUrl = GetExampleProjectDownloadUrl1;
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetExampleProjectDownloadUrlResponse1 retVal = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).GetExampleProjectDownloadUrl(inValue);
    return retVal.GetExampleProjectDownloadUrlResponse;
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetZenranixSSOModuleUUIDResponse1 global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.GetZenranixSSOModuleUUID(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetZenranixSSOModuleUUIDRequest request)
{
    return base.Channel.GetZenranixSSOModuleUUID(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetZenranixSSOModuleUUIDResponse GetZenranixSSOModuleUUID(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetZenranixSSOModuleUUID GetZenranixSSOModuleUUID1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetZenranixSSOModuleUUIDRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetZenranixSSOModuleUUIDRequest();
    inValue.authentication = authentication;
    inValue.GetZenranixSSOModuleUUID = GetZenranixSSOModuleUUID1;
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetZenranixSSOModuleUUIDResponse1 tesponse = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).GetZenranixSSOModuleUUID(inValue);
    return tesponse.GetZenranixSSOModuleUUIDResponse;
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppByKeyResponse1 global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.GetAppByKey(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppByKeyRequest request)
{
    return base.Channel.GetAppByKey(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppByKeyResponse GetAppByKey(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppByKey GetAppByKey1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppByKeyRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppByKeyRequest();
    inValue.authentication = authentication;
    inValue.GetAppByKey = GetAppByKey1;
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetAppByKeyResponse1 retVal = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).GetAppByKey(inValue);
    return retVal.GetAppByKeyResponse;
}

[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetLayoutsCategoryResponse1 global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType.GetLayoutsCategory(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetLayoutsCategoryRequest request)
{
    return base.Channel.GetLayoutsCategory(request);
}

public global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetLayoutsCategoryResponse GetLayoutsCategory(global::Zenranix.Modeler.AppStoreConnector.AppStoreService.authentication authentication, global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetLayoutsCategory GetLayoutsCategory1)
{
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetLayoutsCategoryRequest inValue = new global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetLayoutsCategoryRequest();
    inValue.authentication = authentication;
    inValue.GetLayoutsCategory = GetLayoutsCategory1;
    global::Zenranix.Modeler.AppStoreConnector.AppStoreService.GetLayoutsCategoryResponse1 retVal = ((global::Zenranix.Modeler.AppStoreConnector.AppStoreService.AppStoreServiceMx6_2PortType)(this)).GetLayoutsCategory(inValue);
    return retVal.GetLayoutsCategoryResponse;
}
}
}
