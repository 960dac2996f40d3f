namespace Zenranix.Modeler.CloudConnector.Git_CloudService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cloudvendor.example/cloud")]
    public enum GetAppResponseAppAppType {
        
        Licensed,
        
        Unlicensed,
        
        Sandbox,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cloudvendor.example/cloud")]
    public enum GetBuildJobStatusResponseBuildJobStatusStatus {
        
        Queued,
        
        Building,
        
        Succeeded,
        
        Failed,
        
        Uploading,
        
        Deployed,
        
        DeployFailed,
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetBuildJobStatusResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.cloudvendor.example/cloud", Order=0)]
        public GetBuildJobStatusResponse GetBuildJobStatusResponse;
        
        public GetBuildJobStatusResponse1() {
        }
        
        public GetBuildJobStatusResponse1(GetBuildJobStatusResponse GetBuildJobStatusResponse) {
            this.GetBuildJobStatusResponse = GetBuildJobStatusResponse;
        }
    }
}
