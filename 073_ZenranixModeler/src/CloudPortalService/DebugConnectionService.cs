using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace Zenranix.Modeler.CloudPortalService
{
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.mendixcloud.com/")]
public class BuildMDA : object, System.ComponentModel.INotifyPropertyChanged {
    
    private long revisionField;
    
    private string tagMessageField;
    
    private string applicationIDField;
    
    private string branchField;
    
    private string userNameField;
    
    private long tagMinorField;
    
    private long tagMajorField;
    
    private long tagPatchField;
    
    private string passwordField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public long Revision {
        get {
            return this.revisionField;
        }
        set {
            this.revisionField = value;
            this.RaisePropertyChanged("Revision");
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string TagMessage {
        get {
            return this.tagMessageField;
        }
        set {
            this.tagMessageField = value;
            this.RaisePropertyChanged("TagMessage");
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string ApplicationID {
        get {
            return this.applicationIDField;
        }
        set {
            this.applicationIDField = value;
            this.RaisePropertyChanged("ApplicationID");
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=3, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Branch {
        get {
            return this.branchField;
        }
        set {
            this.branchField = value;
            this.RaisePropertyChanged("Branch");
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=4, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string UserName {
        get {
            return this.userNameField;
        }
        set {
            this.userNameField = value;
            this.RaisePropertyChanged("UserName");
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=5, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public long TagMinor {
        get {
            return this.tagMinorField;
        }
        set {
            this.tagMinorField = value;
            this.RaisePropertyChanged("TagMinor");
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=6, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public long TagMajor {
        get {
            return this.tagMajorField;
        }
        set {
            this.tagMajorField = value;
            this.RaisePropertyChanged("TagMajor");
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=7, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public long TagPatch {
        get {
            return this.tagPatchField;
        }
        set {
            this.tagPatchField = value;
            this.RaisePropertyChanged("TagPatch");
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=8, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Password {
        get {
            return this.passwordField;
        }
        set {
            this.passwordField = value;
            this.RaisePropertyChanged("Password");
        }
    }
    
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    
    protected void RaisePropertyChanged(string propertyName) {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
        if ((propertyChanged != null)) {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class ModelerIntegrationServicePortTypeClient : System.ServiceModel.ClientBase<ModelerIntegrationServicePortType>, ModelerIntegrationServicePortType {
    
    public ModelerIntegrationServicePortTypeClient() {
    }
    
    public ModelerIntegrationServicePortTypeClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public ModelerIntegrationServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public ModelerIntegrationServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public ModelerIntegrationServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    GetAppsResponse ModelerIntegrationServicePortType.GetApps(GetAppsRequest request) {
        return base.Channel.GetApps(request);
    }
    
    /// <remarks/>
    public GetAppsResponseApps[] GetApps(authentication authentication, GetApps GetApps1) {
        GetAppsRequest inValue = new GetAppsRequest();
        inValue.authentication = authentication;
        inValue.GetApps = GetApps1;
        GetAppsResponse retVal = ((ModelerIntegrationServicePortType)(this)).GetApps(inValue);
        return retVal.GetAppsResponse1;
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    GetAppInfoResponse1 ModelerIntegrationServicePortType.GetAppInfo(GetAppInfoRequest request) {
        return base.Channel.GetAppInfo(request);
    }
    
    /// <remarks/>
    public GetAppInfoResponse GetAppInfo(authentication authentication, GetAppInfo GetAppInfo1) {
        GetAppInfoRequest inValue = new GetAppInfoRequest();
        inValue.authentication = authentication;
        inValue.GetAppInfo = GetAppInfo1;
        GetAppInfoResponse1 retVal = ((ModelerIntegrationServicePortType)(this)).GetAppInfo(inValue);
        return retVal.GetAppInfoResponse;
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    UploadMDACompleteResponse1 ModelerIntegrationServicePortType.UploadMDAComplete(UploadMDACompleteRequest request) {
        return base.Channel.UploadMDAComplete(request);
    }
    
    /// <remarks/>
    public UploadMDACompleteResponse UploadMDAComplete(authentication authentication, UploadMDAComplete UploadMDAComplete1) {
        UploadMDACompleteRequest inValue = new UploadMDACompleteRequest();
        inValue.authentication = authentication;
        inValue.UploadMDAComplete = UploadMDAComplete1;
        UploadMDACompleteResponse1 retVal = ((ModelerIntegrationServicePortType)(this)).UploadMDAComplete(inValue);
        return retVal.UploadMDACompleteResponse;
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    CreateMDAResponse1 ModelerIntegrationServicePortType.CreateMDA(CreateMDARequest request) {
        return base.Channel.CreateMDA(request);
    }
    
    /// <remarks/>
    public CreateMDAResponse CreateMDA(authentication authentication, CreateMDA CreateMDA1) {
        CreateMDARequest inValue = new CreateMDARequest();
        inValue.authentication = authentication;
        inValue.CreateMDA = CreateMDA1;
        CreateMDAResponse1 retVal = ((ModelerIntegrationServicePortType)(this)).CreateMDA(inValue);
        return retVal.CreateMDAResponse;
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    CanBuildZenranixVersionResponse1 ModelerIntegrationServicePortType.CanBuildZenranixVersion(CanBuildZenranixVersionRequest request) {
        return base.Channel.CanBuildZenranixVersion(request);
    }
    
    /// <remarks/>
    public CanBuildZenranixVersionResponse CanBuildZenranixVersion(authentication authentication, CanBuildZenranixVersion CanBuildZenranixVersion1) {
        CanBuildZenranixVersionRequest inValue = new CanBuildZenranixVersionRequest();
        inValue.authentication = authentication;
        inValue.CanBuildZenranixVersion = CanBuildZenranixVersion1;
        CanBuildZenranixVersionResponse1 retVal = ((ModelerIntegrationServicePortType)(this)).CanBuildZenranixVersion(inValue);
        return retVal.CanBuildZenranixVersionResponse;
    }
    
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    BuildMDAResponse1 ModelerIntegrationServicePortType.BuildMDA(BuildMDARequest request) {
        return base.Channel.BuildMDA(request);
    }
    
    /// <remarks/>
    public BuildMDAResponse BuildMDA(authentication authentication, BuildMDA BuildMDA1) {
        BuildMDARequest inValue = new BuildMDARequest();
        inValue.authentication = authentication;
        inValue.BuildMDA = BuildMDA1;
        BuildMDAResponse1 retVal = ((ModelerIntegrationServicePortType)(this)).BuildMDA(inValue);
        return retVal.BuildMDAResponse;
    }
}
}
