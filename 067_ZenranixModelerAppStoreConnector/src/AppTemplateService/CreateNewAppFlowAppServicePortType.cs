namespace Zenranix.Modeler.AppStoreConnector.AppTemplateService {
    using System.Xml.Serialization;
    using System;
    using System.Threading.Tasks;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://appstore.vendor.example/2017/03/", ConfigurationName="AppTemplateService.CreateNewAppFlowAppServicePortType")]
    public interface CreateNewAppFlowAppServicePortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://appstore.vendor.example/2017/03/GetCreateNewAppContents", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetCreateNewAppContentsResponse GetCreateNewAppContents(GetCreateNewAppContentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://appstore.vendor.example/2017/03/GetCreateNewAppContents", ReplyAction="*")]
        System.Threading.Tasks.Task<GetCreateNewAppContentsResponse> GetCreateNewAppContentsAsync(GetCreateNewAppContentsRequest request);
    }
}
