using System;
using System.ServiceModel;
using System.Xml;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Network.Soap;

namespace Zenranix.Modeler.CloudConnector
{
    /// <summary>
    /// The IDE's connection to the cloud build service: every call goes through the facade as the
    /// signed-in user, and a failed call surfaces as a CloudServiceException with its error type.
    /// </summary>
    [Service]
    internal class CloudConnector : ICloudConnector
    {
        private readonly CloudServiceFacade cloudServiceFacade;

        public CloudConnector(ICloudServiceEndPointProvider cloudServiceEndPointProvider, ISignInManager signInManager, ISoapConfigurationProvider soapConfigurationProvider)
        {
            this.cloudServiceFacade = new CloudServiceFacade(cloudServiceEndPointProvider, signInManager, soapConfigurationProvider);
        }

        public bool CanBuildZenranixVersion(string zenranixVersion) =>
            DoWebServiceCall(() => this.cloudServiceFacade.CanBuildZenranixVersion(zenranixVersion));

        public IApp GetApp(string applicationID) =>
            DoWebServiceCall(() => this.cloudServiceFacade.GetApp(applicationID));

        public string StartDeployment(string applicationID, string branch, string revision, long tagMajor, long tagMinor, long tagPatch, string tagMessage) =>
            DoWebServiceCall(() => this.cloudServiceFacade.BuildDeploymentPackage(applicationID, branch, revision, tagMajor, tagMinor, tagPatch, tagMessage));

        public IDeploymentResult GetDeploymentResult(string jobID) =>
            DoWebServiceCall(() => this.cloudServiceFacade.GetBuildJobStatus(jobID));

        /// <summary>
        /// An authentication fault, a fault whose detail carries the service's error code, and any
        /// other failure each become a CloudServiceException of their own error type. The
        /// facade's InvalidOperationException for a signed-out user passes through unchanged.
        /// </summary>
        private static T DoWebServiceCall<T>(Func<T> callWebService)
        {
            try
            {
                return callWebService();
            }
            catch (InvalidOperationException)
            {
                throw;
            }
            catch (FaultException ex)
            {
                if (ex.Code.Name == "AuthenticationError")
                {
                    throw new CloudServiceException(ex.Message, ex, CloudServiceErrorType.AuthenticationError, "");
                }

                var messageFault = ex.CreateMessageFault();
                if (messageFault.HasDetail)
                {
                    using (XmlDictionaryReader reader = messageFault.GetReaderAtDetailContents())
                    {
                        reader.ReadStartElement();
                        throw new CloudServiceException(ex.Message, ex, CloudServiceErrorType.KnownError, reader.ReadString());
                    }
                }

                throw new CloudServiceException(ex.Message, ex, CloudServiceErrorType.UnknownError, "");
            }
            catch (Exception ex)
            {
                throw new CloudServiceException(ex.Message, ex, CloudServiceErrorType.UnknownError, "");
            }
        }
    }
}
