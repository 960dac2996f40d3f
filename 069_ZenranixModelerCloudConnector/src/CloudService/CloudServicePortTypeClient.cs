namespace Zenranix.Modeler.CloudConnector.CloudService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CloudServicePortTypeClient : System.ServiceModel.ClientBase<Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType>, Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType
    {
        
        public CloudServicePortTypeClient()
        {
        }
        
        public CloudServicePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public CloudServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public CloudServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public CloudServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.CloudConnector.CloudService.BuildDeploymentPackageResponse1 Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType.BuildDeploymentPackage(Zenranix.Modeler.CloudConnector.CloudService.BuildDeploymentPackageRequest request)
        {
            return base.Channel.BuildDeploymentPackage(request);
        }
        
        public Zenranix.Modeler.CloudConnector.CloudService.BuildDeploymentPackageResponse BuildDeploymentPackage(Zenranix.Modeler.CloudConnector.CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.CloudService.BuildDeploymentPackage BuildDeploymentPackage1)
        {
            Zenranix.Modeler.CloudConnector.CloudService.BuildDeploymentPackageRequest inValue = new Zenranix.Modeler.CloudConnector.CloudService.BuildDeploymentPackageRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.BuildDeploymentPackage = BuildDeploymentPackage1;
            Zenranix.Modeler.CloudConnector.CloudService.BuildDeploymentPackageResponse1 retVal = ((Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType)(this)).BuildDeploymentPackage(inValue);
            return retVal.BuildDeploymentPackageResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.CloudService.BuildDeploymentPackageResponse1> Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType.BuildDeploymentPackageAsync(Zenranix.Modeler.CloudConnector.CloudService.BuildDeploymentPackageRequest request)
        {
            return base.Channel.BuildDeploymentPackageAsync(request);
        }
        
        public System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.CloudService.BuildDeploymentPackageResponse1> BuildDeploymentPackageAsync(Zenranix.Modeler.CloudConnector.CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.CloudService.BuildDeploymentPackage BuildDeploymentPackage)
        {
            Zenranix.Modeler.CloudConnector.CloudService.BuildDeploymentPackageRequest inValue = new Zenranix.Modeler.CloudConnector.CloudService.BuildDeploymentPackageRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.BuildDeploymentPackage = BuildDeploymentPackage;
            return ((Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType)(this)).BuildDeploymentPackageAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.CloudConnector.CloudService.GetAppResponse1 Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType.GetApp(Zenranix.Modeler.CloudConnector.CloudService.GetAppRequest request)
        {
            return base.Channel.GetApp(request);
        }
        
        public Zenranix.Modeler.CloudConnector.CloudService.GetAppResponse GetApp(Zenranix.Modeler.CloudConnector.CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.CloudService.GetApp GetApp1)
        {
            Zenranix.Modeler.CloudConnector.CloudService.GetAppRequest inValue = new Zenranix.Modeler.CloudConnector.CloudService.GetAppRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.GetApp = GetApp1;
            Zenranix.Modeler.CloudConnector.CloudService.GetAppResponse1 retVal = ((Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType)(this)).GetApp(inValue);
            return retVal.GetAppResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.CloudService.GetAppResponse1> Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType.GetAppAsync(Zenranix.Modeler.CloudConnector.CloudService.GetAppRequest request)
        {
            return base.Channel.GetAppAsync(request);
        }
        
        public System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.CloudService.GetAppResponse1> GetAppAsync(Zenranix.Modeler.CloudConnector.CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.CloudService.GetApp GetApp)
        {
            Zenranix.Modeler.CloudConnector.CloudService.GetAppRequest inValue = new Zenranix.Modeler.CloudConnector.CloudService.GetAppRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.GetApp = GetApp;
            return ((Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType)(this)).GetAppAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.CloudConnector.CloudService.CanBuildZenranixVersionResponse1 Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType.CanBuildZenranixVersion(Zenranix.Modeler.CloudConnector.CloudService.CanBuildZenranixVersionRequest request)
        {
            return base.Channel.CanBuildZenranixVersion(request);
        }
        
        public Zenranix.Modeler.CloudConnector.CloudService.CanBuildZenranixVersionResponse CanBuildZenranixVersion(Zenranix.Modeler.CloudConnector.CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.CloudService.CanBuildZenranixVersion CanBuildZenranixVersion1)
        {
            Zenranix.Modeler.CloudConnector.CloudService.CanBuildZenranixVersionRequest inValue = new Zenranix.Modeler.CloudConnector.CloudService.CanBuildZenranixVersionRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.CanBuildZenranixVersion = CanBuildZenranixVersion1;
            Zenranix.Modeler.CloudConnector.CloudService.CanBuildZenranixVersionResponse1 retVal = ((Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType)(this)).CanBuildZenranixVersion(inValue);
            return retVal.CanBuildZenranixVersionResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.CloudService.CanBuildZenranixVersionResponse1> Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType.CanBuildZenranixVersionAsync(Zenranix.Modeler.CloudConnector.CloudService.CanBuildZenranixVersionRequest request)
        {
            return base.Channel.CanBuildZenranixVersionAsync(request);
        }
        
        public System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.CloudService.CanBuildZenranixVersionResponse1> CanBuildZenranixVersionAsync(Zenranix.Modeler.CloudConnector.CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.CloudService.CanBuildZenranixVersion CanBuildZenranixVersion)
        {
            Zenranix.Modeler.CloudConnector.CloudService.CanBuildZenranixVersionRequest inValue = new Zenranix.Modeler.CloudConnector.CloudService.CanBuildZenranixVersionRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.CanBuildZenranixVersion = CanBuildZenranixVersion;
            return ((Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType)(this)).CanBuildZenranixVersionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.CloudConnector.CloudService.GetBuildJobStatusResponse1 Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType.GetBuildJobStatus(Zenranix.Modeler.CloudConnector.CloudService.GetBuildJobStatusRequest request)
        {
            return base.Channel.GetBuildJobStatus(request);
        }
        
        public Zenranix.Modeler.CloudConnector.CloudService.GetBuildJobStatusResponse GetBuildJobStatus(Zenranix.Modeler.CloudConnector.CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.CloudService.GetBuildJobStatus GetBuildJobStatus1)
        {
            Zenranix.Modeler.CloudConnector.CloudService.GetBuildJobStatusRequest inValue = new Zenranix.Modeler.CloudConnector.CloudService.GetBuildJobStatusRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.GetBuildJobStatus = GetBuildJobStatus1;
            Zenranix.Modeler.CloudConnector.CloudService.GetBuildJobStatusResponse1 retVal = ((Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType)(this)).GetBuildJobStatus(inValue);
            return retVal.GetBuildJobStatusResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.CloudService.GetBuildJobStatusResponse1> Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType.GetBuildJobStatusAsync(Zenranix.Modeler.CloudConnector.CloudService.GetBuildJobStatusRequest request)
        {
            return base.Channel.GetBuildJobStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<Zenranix.Modeler.CloudConnector.CloudService.GetBuildJobStatusResponse1> GetBuildJobStatusAsync(Zenranix.Modeler.CloudConnector.CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.CloudService.GetBuildJobStatus GetBuildJobStatus)
        {
            Zenranix.Modeler.CloudConnector.CloudService.GetBuildJobStatusRequest inValue = new Zenranix.Modeler.CloudConnector.CloudService.GetBuildJobStatusRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.GetBuildJobStatus = GetBuildJobStatus;
            return ((Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType)(this)).GetBuildJobStatusAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Zenranix.Modeler.CloudConnector.CloudService.GetAppsResponse Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType.GetApps(Zenranix.Modeler.CloudConnector.CloudService.GetAppsRequest request)
        {
            return base.Channel.GetApps(request);
        }
        
        public Zenranix.Modeler.CloudConnector.CloudService.GetAppsResponseApps[] GetApps(Zenranix.Modeler.CloudConnector.CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.CloudService.GetApps GetApps1)
        {
            Zenranix.Modeler.CloudConnector.CloudService.GetAppsRequest inValue = new Zenranix.Modeler.CloudConnector.CloudService.GetAppsRequest();
            inValue.MxIDLogin = MxIDLogin;
            inValue.GetApps = GetApps1;
            Zenranix.Modeler.CloudConnector.CloudService.GetAppsResponse retVal = ((Zenranix.Modeler.CloudConnector.CloudService.CloudServicePortType)(this)).GetApps(inValue);
            return retVal.GetAppsResponse1;
        }
    }
}
