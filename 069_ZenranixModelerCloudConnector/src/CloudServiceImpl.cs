/*
 * Adapts a generated SOAP client to the ICloudService contract. The constructor builds one client
 * whose binding security follows the endpoint's URL scheme. Credentials set through
 * SetMxIDLoginData are kept in a field and sent with every request, so they must be set before any
 * remote call. Each remote call is wrapped by DoWebServiceCall, which first checks the credentials
 * and then turns faults and other exceptions into CloudServiceException with an error type.
 * Generated response types are copied into the connector's own App and BuildJob types, with enums
 * mapped by member name.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.ServiceModel;
using System.Xml;
using Zenranix.Modeler.CloudConnector.CloudService;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CloudConnector
{
    [Export(typeof(ICloudService))]
    internal class CloudServiceImpl : ICloudService
    {
        /// <summary>
        /// Created once in the constructor and reused by every remote call on this instance.
        /// </summary>
        private readonly CloudServicePortTypeClient client;
        /// <summary>
        /// Null until SetMxIDLoginData runs and again after ResetMxIDLoginData; while null,
        /// DoWebServiceCall refuses to call the service.
        /// </summary>
        private MxIDLogin mxIDLogin;

        public CloudServiceImpl(string endpointAddress)
        {
            this.client = CreateClient(endpointAddress);
        }

        private static CloudServicePortTypeClient CreateClient(string endpointAddress)
        {
            var security = endpointAddress.StartsWith("https")
                               ? BasicHttpSecurityMode.Transport
                               : BasicHttpSecurityMode.None;
            // The nested initializer sets Mode on the binding's existing Security object rather
            // than replacing that object.
            var basicHttpBinding = new BasicHttpBinding
                                       {
                                           Security = {Mode = security}
                                       };
            return new CloudServicePortTypeClient(basicHttpBinding,
                                                  new EndpointAddress(endpointAddress));
        }

        /// <summary>
        /// Shared wrapper for all remote calls: it runs the delegate and maps failures to
        /// CloudServiceException, keeping the original exception as the inner exception.
        /// </summary>
        private T DoWebServiceCall<T>(Func<T> callWebService)
        {
            // Checked before the delegate runs, so no request goes out without credentials.
            if (this.mxIDLogin == null)
            {
                throw new InvalidOperationException("MxID credentials not set.");
            }

            try
            {
                return callWebService();
            }
            catch (FaultException ex)
            {
                // A fault whose code name is "AuthenticationError" becomes the AuthenticationError
                // type with an empty server message.
                if (ex.Code.Name == "AuthenticationError")
                {
                    throw new CloudServiceException(ex.Message, ex, CloudServiceErrorType.AuthenticationError, "");
                }

                // Other faults are classified by whether the server attached a detail element.
                var messageFault = ex.CreateMessageFault();
                if (messageFault.HasDetail)
                {
                    using (XmlDictionaryReader xmlDictionaryReader = messageFault.GetReaderAtDetailContents())
                    {
                        // ReadStartElement steps past the detail's first element start, and
                        // ReadString returns the text inside it as the server's error message.
                        xmlDictionaryReader.ReadStartElement();
                        var receivedErrorMessage = xmlDictionaryReader.ReadString();
                        throw new CloudServiceException(ex.Message, ex, CloudServiceErrorType.KnownError, receivedErrorMessage);
                    }
                }

                // A fault without detail gives no message to pass on, so it is reported as
                // UnknownError.
                throw new CloudServiceException(ex.Message, ex, CloudServiceErrorType.UnknownError, "");
            }
            catch (Exception ex)
            {
                // Only exceptions thrown by the delegate reach this clause. A
                // CloudServiceException thrown in the fault handler above is not caught here,
                // because sibling catch clauses do not catch each other's exceptions.
                throw new CloudServiceException(ex.Message, ex, CloudServiceErrorType.UnknownError, "");
            }
        }

        /// <summary>
        /// Replaces any earlier credentials. Nothing is checked here; the service judges them on
        /// the next call.
        /// </summary>
        public void SetMxIDLoginData(string userName, string password)
        {
            this.mxIDLogin = new MxIDLogin
                                 {
                                     UserName = userName,
                                     Password = password
                                 };
        }

        /// <summary>
        /// Later remote calls throw InvalidOperationException until SetMxIDLoginData is called
        /// again.
        /// </summary>
        public void ResetMxIDLoginData()
        {
            this.mxIDLogin = null;
        }

        public bool CanBuildZenranixVersion(string zenranixVersion)
        {
            return DoWebServiceCall(() =>
                                        {
                                            var canBuildZenranixVersionResponse =
                                                this.client.CanBuildZenranixVersion(this.mxIDLogin, new CanBuildZenranixVersion
                                                                                                        {
                                                                                                            ZenranixVersion = zenranixVersion
                                                                                                        });
                                            // Only the CanBuild flag from the response is passed
                                            // back to the caller.
                                            return canBuildZenranixVersionResponse.CanBuild;
                                        });
        }

        public IApp GetApp(string applicationID)
        {
            return DoWebServiceCall(() =>
                                        {
                                            var app =
                                                this.client.GetApp(this.mxIDLogin, new GetApp
                                                                                       {
                                                                                           ApplicationID = applicationID
                                                                                       });
                                            // Copies the single app's fields into an App,
                                            // converting its generated type enum.
                                            return new App(app.App.Name, app.App.URL, GetAppType(app.App.AppType), app.App.LicenseeName);
                                        });
        }

        /// <summary>
        /// Converts by name: the generated member's name, for example "Trial", is passed to
        /// EnumUtil.Parse for AppType.
        /// </summary>
        private static AppType GetAppType(GetAppResponseAppAppType appType)
        {
            return EnumUtil.Parse<AppType>(appType.ToString());
        }

        public System.Collections.Generic.List<IApp> GetApps()
        {
            return DoWebServiceCall(() =>
                                        {
                                            var apps = this.client.GetApps(this.mxIDLogin, new GetApps());
                                            // Each returned entry becomes an App, so an empty
                                            // response gives an empty list.
                                            return apps.Select(a => new App(a.Name, a.URL, GetAppType(a.AppType), a.LicenseeName)).ToList<IApp>();
                                        });
        }

        /// <summary>
        /// A separate overload is needed because GetApps and GetApp responses use distinct
        /// generated enum types. Both overloads convert by name.
        /// </summary>
        private static AppType GetAppType(GetAppsResponseAppsAppType appType)
        {
            return EnumUtil.Parse<AppType>(appType.ToString());
        }

        public string BuildDeploymentPackage(string applicationID, string branch, long revision, long tagMajor, long tagMinor, long tagPatch, string tagMessage)
        {
            return DoWebServiceCall(() =>
                                        {
                                            var buildDeploymentPackageResponse =
                                                this.client.BuildDeploymentPackage(this.mxIDLogin, new BuildDeploymentPackage
                                                                                                       {
                                                                                                           ApplicationID = applicationID,
                                                                                                           Branch = branch,
                                                                                                           Revision = revision,
                                                                                                           TagMajor = tagMajor,
                                                                                                           TagMinor = tagMinor,
                                                                                                           TagPatch = tagPatch,
                                                                                                           TagMessage = tagMessage
                                                                                                       });
                                            // The returned job ID is the key a caller passes to
                                            // GetBuildJobStatus to poll the build.
                                            return buildDeploymentPackageResponse.JobID;
                                        });
        }

        public IBuildJob GetBuildJobStatus(string jobID)
        {
            return DoWebServiceCall(() =>
                                        {
                                            var buildJobStatus =
                                                this.client.GetBuildJobStatus(this.mxIDLogin, new GetBuildJobStatus
                                                                                                  {
                                                                                                      JobID = jobID
                                                                                                  });
                                            // Builds an immutable BuildJob from the reported
                                            // status and the failure reason string.
                                            return new BuildJob(GetBuildJobStatus(buildJobStatus.BuildJobStatus.Status), buildJobStatus.BuildJobStatus.ReasonForFailure);
                                        });
        }

        private static BuildJobStatus GetBuildJobStatus(GetBuildJobStatusResponseBuildJobStatusStatus status)
        {
            // Same name-based conversion, for example the generated status member's name parsed
            // into BuildJobStatus.
            return EnumUtil.Parse<BuildJobStatus>(status.ToString());
        }
    }
}
