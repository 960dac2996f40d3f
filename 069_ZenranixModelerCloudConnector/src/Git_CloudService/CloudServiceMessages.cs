// The message and data types of the cloud build service's SOAP contract (CloudServicePortType) that the
// generated client and the facades exchange, written from their callers: the login header, each
// operation's request body and response.

namespace Zenranix.Modeler.CloudConnector.Git_CloudService
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cloudvendor.example/cloud")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.cloudvendor.example/cloud", IsNullable=false)]
    public partial class MxIDLogin : Zenranix.Modeler.CloudConnector.Facades.IMxIDLogin
    {
        /// <summary>
        /// Order puts UserName first and Password second in the header element. Unqualified leaves
        /// these children without a namespace prefix.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string UserName { get; set; }

        /// <summary>
        /// Sent as plain element text in the SOAP header of any request that sets this login
        /// object.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string Password { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cloudvendor.example/cloud")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.cloudvendor.example/cloud", IsNullable=false)]
    public partial class CanBuildZenranixVersion
    {
        /// <summary>
        /// The version text goes out unchanged. A null value drops the element from the request
        /// body.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string ZenranixVersion { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cloudvendor.example/cloud")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.cloudvendor.example/cloud", IsNullable=false)]
    public partial class CanBuildZenranixVersionResponse
    {
        /// <summary>
        /// A bool defaults to false, so a missing CanBuild element reads as false instead of
        /// raising an error.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public bool CanBuild { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cloudvendor.example/cloud")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.cloudvendor.example/cloud", IsNullable=false)]
    public partial class GetApp
    {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string ApplicationID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cloudvendor.example/cloud")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.cloudvendor.example/cloud", IsNullable=false)]
    public partial class GetAppResponse
    {
        /// <summary>
        /// Null when the response carries no App element, so the nested fields are not reachable
        /// until that is checked.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public GetAppResponseApp App { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cloudvendor.example/cloud")]
    public partial class GetAppResponseApp
    {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string URL { get; set; }

        /// <summary>
        /// This must match a member name of GetAppResponseAppAppType. Unknown text makes
        /// XmlSerializer throw during deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public GetAppResponseAppAppType AppType { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string LicenseeName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cloudvendor.example/cloud")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.cloudvendor.example/cloud", IsNullable=false)]
    public partial class BuildDeploymentPackage
    {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string ApplicationID { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string Branch { get; set; }

        /// <summary>
        /// Revision is a string, so any text is sent as given and a null revision is left out of
        /// the request.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string Revision { get; set; }

        /// <summary>
        /// The tag parts are 64-bit value types that are always serialized; an unset part goes out
        /// as 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public long TagMajor { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public long TagMinor { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public long TagPatch { get; set; }

        /// <summary>
        /// A null message omits the TagMessage element. An empty string still writes an empty
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public string TagMessage { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cloudvendor.example/cloud")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.cloudvendor.example/cloud", IsNullable=false)]
    public partial class BuildDeploymentPackageResponse
    {
        /// <summary>
        /// The returned JobID matches the type and element name used by GetBuildJobStatus, so it
        /// can be passed back as is.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string JobID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cloudvendor.example/cloud")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.cloudvendor.example/cloud", IsNullable=false)]
    public partial class GetBuildJobStatus
    {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string JobID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cloudvendor.example/cloud")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.cloudvendor.example/cloud", IsNullable=false)]
    public partial class GetBuildJobStatusResponse
    {
        /// <summary>
        /// The status block is nested and may come back null if the response omits it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public GetBuildJobStatusResponseBuildJobStatus BuildJobStatus { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.cloudvendor.example/cloud")]
    public partial class GetBuildJobStatusResponseBuildJobStatus
    {
        /// <summary>
        /// The enum is parsed from element text, and the string fields that follow stay null when
        /// the service does not send them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public GetBuildJobStatusResponseBuildJobStatusStatus Status { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string ReasonForFailure { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string ErrorMessage { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string ErrorUrl { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public string ErrorLinkCaption { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class BuildDeploymentPackageRequest
    {
        /// <summary>
        /// Placed in the SOAP header, so credentials sit apart from the operation payload in the
        /// body.
        /// </summary>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.cloudvendor.example/cloud")]
        public MxIDLogin MxIDLogin;

        /// <summary>
        /// With IsWrapped=false no operation wrapper is added, and BuildDeploymentPackage's own
        /// root element is the body content.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.cloudvendor.example/cloud", Order=0)]
        public BuildDeploymentPackage BuildDeploymentPackage;

        /// <summary>
        /// A public parameterless constructor is required for the service runtime to create message
        /// contract instances.
        /// </summary>
        public BuildDeploymentPackageRequest()
        {
        }

        public BuildDeploymentPackageRequest(MxIDLogin MxIDLogin, BuildDeploymentPackage BuildDeploymentPackage)
        {
            // The parameters shadow the fields of the same name, so this is needed for these
            // assignments to reach the fields.
            this.MxIDLogin = MxIDLogin;
            this.BuildDeploymentPackage = BuildDeploymentPackage;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class BuildDeploymentPackageResponse1
    {
        /// <summary>
        /// The suffix keeps this message contract distinct from the BuildDeploymentPackageResponse
        /// body type it holds.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.cloudvendor.example/cloud", Order=0)]
        public BuildDeploymentPackageResponse BuildDeploymentPackageResponse;

        public BuildDeploymentPackageResponse1()
        {
        }

        /// <summary>
        /// Wraps a ready body. A null argument leaves the message with no body content.
        /// </summary>
        public BuildDeploymentPackageResponse1(BuildDeploymentPackageResponse BuildDeploymentPackageResponse)
        {
            this.BuildDeploymentPackageResponse = BuildDeploymentPackageResponse;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetAppRequest
    {
        /// <summary>
        /// Same login header as every other request, with GetApp as the single unwrapped body
        /// member.
        /// </summary>
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.cloudvendor.example/cloud")]
        public MxIDLogin MxIDLogin;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.cloudvendor.example/cloud", Order=0)]
        public GetApp GetApp;

        public GetAppRequest()
        {
        }

        public GetAppRequest(MxIDLogin MxIDLogin, GetApp GetApp)
        {
            this.MxIDLogin = MxIDLogin;
            this.GetApp = GetApp;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetAppResponse1
    {
        /// <summary>
        /// The GetAppResponse element is read directly from the SOAP body into this field.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.cloudvendor.example/cloud", Order=0)]
        public GetAppResponse GetAppResponse;

        public GetAppResponse1()
        {
        }

        public GetAppResponse1(GetAppResponse GetAppResponse)
        {
            this.GetAppResponse = GetAppResponse;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CanBuildZenranixVersionRequest
    {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.cloudvendor.example/cloud")]
        public MxIDLogin MxIDLogin;

        /// <summary>
        /// Only the version text goes in the body, and the login travels in the header.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.cloudvendor.example/cloud", Order=0)]
        public CanBuildZenranixVersion CanBuildZenranixVersion;

        public CanBuildZenranixVersionRequest()
        {
        }

        public CanBuildZenranixVersionRequest(MxIDLogin MxIDLogin, CanBuildZenranixVersion CanBuildZenranixVersion)
        {
            this.MxIDLogin = MxIDLogin;
            this.CanBuildZenranixVersion = CanBuildZenranixVersion;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CanBuildZenranixVersionResponse1
    {
        /// <summary>
        /// Holds the body whose CanBuild falls back to false when absent.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.cloudvendor.example/cloud", Order=0)]
        public CanBuildZenranixVersionResponse CanBuildZenranixVersionResponse;

        public CanBuildZenranixVersionResponse1()
        {
        }

        public CanBuildZenranixVersionResponse1(CanBuildZenranixVersionResponse CanBuildZenranixVersionResponse)
        {
            this.CanBuildZenranixVersionResponse = CanBuildZenranixVersionResponse;
        }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetBuildJobStatusRequest
    {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.cloudvendor.example/cloud")]
        public MxIDLogin MxIDLogin;

        /// <summary>
        /// The JobID here is the value returned in BuildDeploymentPackageResponse.
        /// </summary>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.cloudvendor.example/cloud", Order=0)]
        public GetBuildJobStatus GetBuildJobStatus;

        public GetBuildJobStatusRequest()
        {
        }

        public GetBuildJobStatusRequest(MxIDLogin MxIDLogin, GetBuildJobStatus GetBuildJobStatus)
        {
            // this is needed because both parameters share their field names.
            this.MxIDLogin = MxIDLogin;
            this.GetBuildJobStatus = GetBuildJobStatus;
        }
    }
}
