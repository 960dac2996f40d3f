namespace Zenranix.Modeler.CloudConnector.CloudService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.zenranix.com/cloud")]
    public class GetApps : object, System.ComponentModel.INotifyPropertyChanged {
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class GetAppsRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.zenranix.com/cloud")]
        public Zenranix.Modeler.CloudConnector.CloudService.MxIDLogin MxIDLogin;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.zenranix.com/cloud", Order=0)]
        public Zenranix.Modeler.CloudConnector.CloudService.GetApps GetApps;
        
        public GetAppsRequest() {
        }
        
        public GetAppsRequest(Zenranix.Modeler.CloudConnector.CloudService.MxIDLogin MxIDLogin, Zenranix.Modeler.CloudConnector.CloudService.GetApps GetApps) {
            this.MxIDLogin = MxIDLogin;
            this.GetApps = GetApps;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class GetAppsResponse {
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Apps", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetAppsResponse", Namespace="http://www.zenranix.com/cloud", Order=0)]
        public Zenranix.Modeler.CloudConnector.CloudService.GetAppsResponseApps[] GetAppsResponse1;
        
        public GetAppsResponse() {
        }
        
        public GetAppsResponse(Zenranix.Modeler.CloudConnector.CloudService.GetAppsResponseApps[] GetAppsResponse1) {
            this.GetAppsResponse1 = GetAppsResponse1;
        }
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.zenranix.com/cloud")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    public enum GetAppsResponseAppsAppType {
        
        Licensed,
        
        Trial,
        
        Unlicensed,
        
        Sandbox,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.zenranix.com/cloud")]
    public class GetAppsResponseApps : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;
        
        private string uRLField;
        
        private GetAppsResponseAppsAppType appTypeField;
        
        private string licenseeNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string URL {
            get {
                return this.uRLField;
            }
            set {
                this.uRLField = value;
                this.RaisePropertyChanged("URL");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public GetAppsResponseAppsAppType AppType {
            get {
                return this.appTypeField;
            }
            set {
                this.appTypeField = value;
                this.RaisePropertyChanged("AppType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string LicenseeName {
            get {
                return this.licenseeNameField;
            }
            set {
                this.licenseeNameField = value;
                this.RaisePropertyChanged("LicenseeName");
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
}
