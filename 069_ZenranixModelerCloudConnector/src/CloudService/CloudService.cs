using System;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Xml.Serialization;
using System.Threading.Tasks;

namespace Zenranix.Modeler.CloudConnector.CloudService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.zenranix.com/cloud")]
    public enum GetAppResponseAppAppType {
        
        Licensed,
        
        Unlicensed,
        
        Sandbox,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.zenranix.com/cloud")]
    public enum GetBuildJobStatusResponseBuildJobStatusStatus {
        
        Queued,
        
        Building,
        
        Succeeded,
        
        Failed,
        
        Uploading,
        
        Deployed,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.zenranix.com/cloud", ConfigurationName="CloudService.CloudServicePortType")]
    public interface CloudServicePortType
    {
        
        // CODEGEN: Generating message contract since the operation BuildDeploymentPackage is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zenranix.com/cloudBuildDeploymentPackage", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        BuildDeploymentPackageResponse1 BuildDeploymentPackage(BuildDeploymentPackageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zenranix.com/cloudBuildDeploymentPackage", ReplyAction="*")]
        System.Threading.Tasks.Task<BuildDeploymentPackageResponse1> BuildDeploymentPackageAsync(BuildDeploymentPackageRequest request);
        
        // CODEGEN: Generating message contract since the operation GetApp is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zenranix.com/cloudGetApp", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAppResponse1 GetApp(GetAppRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zenranix.com/cloudGetApp", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAppResponse1> GetAppAsync(GetAppRequest request);
        
        // CODEGEN: Generating message contract since the operation CanBuildZenranixVersion is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zenranix.com/cloudCanBuildZenranixVersion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CanBuildZenranixVersionResponse1 CanBuildZenranixVersion(CanBuildZenranixVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zenranix.com/cloudCanBuildZenranixVersion", ReplyAction="*")]
        System.Threading.Tasks.Task<CanBuildZenranixVersionResponse1> CanBuildZenranixVersionAsync(CanBuildZenranixVersionRequest request);
        
        // CODEGEN: Generating message contract since the operation GetBuildJobStatus is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zenranix.com/cloudGetBuildJobStatus", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetBuildJobStatusResponse1 GetBuildJobStatus(GetBuildJobStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zenranix.com/cloudGetBuildJobStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<GetBuildJobStatusResponse1> GetBuildJobStatusAsync(GetBuildJobStatusRequest request);
        
        // CODEGEN: Generating message contract since the operation GetApps is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://www.zenranix.com/cloudGetApps", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetAppsResponse GetApps(GetAppsRequest request);
    }
}
