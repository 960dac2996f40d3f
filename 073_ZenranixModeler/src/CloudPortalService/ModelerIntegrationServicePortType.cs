namespace Zenranix.Modeler.CloudPortalService {
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(Namespace="http://www.cloudportal.example/", ConfigurationName="CloudPortalService.ModelerIntegrationServicePortType")]
    public interface ModelerIntegrationServicePortType {
        
        // CODEGEN: Generating message contract since the operation GetApps is neither RPC nor document wrapped.
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://www.cloudportal.example/GetApps", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Zenranix.Modeler.CloudPortalService.GetAppsResponse GetApps(Zenranix.Modeler.CloudPortalService.GetAppsRequest request);
        
        // CODEGEN: Generating message contract since the operation GetAppInfo is neither RPC nor document wrapped.
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://www.cloudportal.example/GetAppInfo", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Zenranix.Modeler.CloudPortalService.GetAppInfoResponse1 GetAppInfo(Zenranix.Modeler.CloudPortalService.GetAppInfoRequest request);
        
        // CODEGEN: Generating message contract since the operation UploadMDAComplete is neither RPC nor document wrapped.
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://www.cloudportal.example/UploadMDAComplete", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Zenranix.Modeler.CloudPortalService.UploadMDACompleteResponse1 UploadMDAComplete(Zenranix.Modeler.CloudPortalService.UploadMDACompleteRequest request);
        
        // CODEGEN: Generating message contract since the operation CreateMDA is neither RPC nor document wrapped.
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://www.cloudportal.example/CreateMDA", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Zenranix.Modeler.CloudPortalService.CreateMDAResponse1 CreateMDA(Zenranix.Modeler.CloudPortalService.CreateMDARequest request);
        
        // CODEGEN: Generating message contract since the operation CanBuildZenranixVersion is neither RPC nor document wrapped.
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://www.cloudportal.example/CanBuildZenranixVersion", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Zenranix.Modeler.CloudPortalService.CanBuildZenranixVersionResponse1 CanBuildZenranixVersion(Zenranix.Modeler.CloudPortalService.CanBuildZenranixVersionRequest request);
        
        // CODEGEN: Generating message contract since the operation BuildMDA is neither RPC nor document wrapped.
        /// <remarks/>
        [global::System.ServiceModel.OperationContractAttribute(Action="http://www.cloudportal.example/BuildMDA", ReplyAction="*")]
        [global::System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Zenranix.Modeler.CloudPortalService.BuildMDAResponse1 BuildMDA(Zenranix.Modeler.CloudPortalService.BuildMDARequest request);
    }
}
