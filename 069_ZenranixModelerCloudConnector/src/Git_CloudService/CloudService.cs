namespace Zenranix.Modeler.CloudConnector.Git_CloudService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.cloudvendor.example/cloud", ConfigurationName="Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType")]
    public interface CloudServicePortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cloudvendor.example/cloudBuildDeploymentPackage", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackageResponse1 BuildDeploymentPackage(Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cloudvendor.example/cloudBuildDeploymentPackage", ReplyAction="*")]
        System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackageResponse1> BuildDeploymentPackageAsync(Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cloudvendor.example/cloudGetApp", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Zenranix.Modeler.CloudConnector.Git_CloudService.GetAppResponse1 GetApp(Zenranix.Modeler.CloudConnector.Git_CloudService.GetAppRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cloudvendor.example/cloudGetApp", ReplyAction="*")]
        System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.Git_CloudService.GetAppResponse1> GetAppAsync(Zenranix.Modeler.CloudConnector.Git_CloudService.GetAppRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cloudvendor.example/cloudCanBuildZenranixVersion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersionResponse1 CanBuildZenranixVersion(Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cloudvendor.example/cloudCanBuildZenranixVersion", ReplyAction="*")]
        System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersionResponse1> CanBuildZenranixVersionAsync(Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cloudvendor.example/cloudGetBuildJobStatus", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatusResponse1 GetBuildJobStatus(Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.cloudvendor.example/cloudGetBuildJobStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatusResponse1> GetBuildJobStatusAsync(Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatusRequest request);
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    public class CloudServicePortTypeClient : System.ServiceModel.ClientBase<Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType>, Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType {
        
        public CloudServicePortTypeClient() : 
                base(CloudServicePortTypeClient.GetDefaultBinding(), CloudServicePortTypeClient.GetDefaultEndpointAddress()) {
            this.Endpoint.Name = EndpointConfiguration.CloudServicePort.ToString();
        }
        
        public CloudServicePortTypeClient(EndpointConfiguration endpointConfiguration) : 
                base(CloudServicePortTypeClient.GetBindingForEndpoint(endpointConfiguration), CloudServicePortTypeClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public CloudServicePortTypeClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(CloudServicePortTypeClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public CloudServicePortTypeClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(CloudServicePortTypeClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public CloudServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackageResponse1 Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType.BuildDeploymentPackage(Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackageRequest request) {
            return base.Channel.BuildDeploymentPackage(request);
        }
        
        public Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackageResponse BuildDeploymentPackage(Zenranix.Modeler.CloudConnector.Git_CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackage BuildDeploymentPackage1) {
            Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackageRequest inValue = new Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackageRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.BuildDeploymentPackage = BuildDeploymentPackage1;
            Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackageResponse1 retVal = ((Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType)(this)).BuildDeploymentPackage(inValue);
            return retVal.BuildDeploymentPackageResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackageResponse1> Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType.BuildDeploymentPackageAsync(Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackageRequest request) {
            return base.Channel.BuildDeploymentPackageAsync(request);
        }
        
        public System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackageResponse1> BuildDeploymentPackageAsync(Zenranix.Modeler.CloudConnector.Git_CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackage BuildDeploymentPackage) {
            Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackageRequest inValue = new Zenranix.Modeler.CloudConnector.Git_CloudService.BuildDeploymentPackageRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.BuildDeploymentPackage = BuildDeploymentPackage;
            return ((Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType)(this)).BuildDeploymentPackageAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.CloudConnector.Git_CloudService.GetAppResponse1 Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType.GetApp(Zenranix.Modeler.CloudConnector.Git_CloudService.GetAppRequest request) {
            return base.Channel.GetApp(request);
        }
        
        public Zenranix.Modeler.CloudConnector.Git_CloudService.GetAppResponse GetApp(Zenranix.Modeler.CloudConnector.Git_CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.Git_CloudService.GetApp GetApp1) {
            Zenranix.Modeler.CloudConnector.Git_CloudService.GetAppRequest inValue = new Zenranix.Modeler.CloudConnector.Git_CloudService.GetAppRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.GetApp = GetApp1;
            Zenranix.Modeler.CloudConnector.Git_CloudService.GetAppResponse1 retVal = ((Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType)(this)).GetApp(inValue);
            return retVal.GetAppResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.Git_CloudService.GetAppResponse1> Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType.GetAppAsync(Zenranix.Modeler.CloudConnector.Git_CloudService.GetAppRequest request) {
            return base.Channel.GetAppAsync(request);
        }
        
        public System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.Git_CloudService.GetAppResponse1> GetAppAsync(Zenranix.Modeler.CloudConnector.Git_CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.Git_CloudService.GetApp GetApp) {
            Zenranix.Modeler.CloudConnector.Git_CloudService.GetAppRequest inValue = new Zenranix.Modeler.CloudConnector.Git_CloudService.GetAppRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.GetApp = GetApp;
            return ((Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType)(this)).GetAppAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersionResponse1 Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType.CanBuildZenranixVersion(Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersionRequest request) {
            return base.Channel.CanBuildZenranixVersion(request);
        }
        
        public Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersionResponse CanBuildZenranixVersion(Zenranix.Modeler.CloudConnector.Git_CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersion CanBuildZenranixVersion1) {
            Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersionRequest inValue = new Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersionRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.CanBuildZenranixVersion = CanBuildZenranixVersion1;
            Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersionResponse1 retVal = ((Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType)(this)).CanBuildZenranixVersion(inValue);
            return retVal.CanBuildZenranixVersionResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersionResponse1> Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType.CanBuildZenranixVersionAsync(Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersionRequest request) {
            return base.Channel.CanBuildZenranixVersionAsync(request);
        }
        
        public System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersionResponse1> CanBuildZenranixVersionAsync(Zenranix.Modeler.CloudConnector.Git_CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersion CanBuildZenranixVersion) {
            Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersionRequest inValue = new Zenranix.Modeler.CloudConnector.Git_CloudService.CanBuildZenranixVersionRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.CanBuildZenranixVersion = CanBuildZenranixVersion;
            return ((Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType)(this)).CanBuildZenranixVersionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatusResponse1 Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType.GetBuildJobStatus(Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatusRequest request) {
            return base.Channel.GetBuildJobStatus(request);
        }
        
        public Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatusResponse GetBuildJobStatus(Zenranix.Modeler.CloudConnector.Git_CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatus GetBuildJobStatus1) {
            Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatusRequest inValue = new Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatusRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.GetBuildJobStatus = GetBuildJobStatus1;
            Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatusResponse1 retVal = ((Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType)(this)).GetBuildJobStatus(inValue);
            return retVal.GetBuildJobStatusResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatusResponse1> Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType.GetBuildJobStatusAsync(Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatusRequest request) {
            return base.Channel.GetBuildJobStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatusResponse1> GetBuildJobStatusAsync(Zenranix.Modeler.CloudConnector.Git_CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatus GetBuildJobStatus) {
            Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatusRequest inValue = new Zenranix.Modeler.CloudConnector.Git_CloudService.GetBuildJobStatusRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.GetBuildJobStatus = GetBuildJobStatus;
            return ((Zenranix.Modeler.CloudConnector.Git_CloudService.CloudServicePortType)(this)).GetBuildJobStatusAsync(inValue);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.CloudServicePort)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.CloudServicePort)) {
                return new System.ServiceModel.EndpointAddress("http://localhost:8080/ws/CloudService");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding() {
            return CloudServicePortTypeClient.GetBindingForEndpoint(EndpointConfiguration.CloudServicePort);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress() {
            return CloudServicePortTypeClient.GetEndpointAddress(EndpointConfiguration.CloudServicePort);
        }
        
        public enum EndpointConfiguration {
            
            CloudServicePort,
        }
    }
}
