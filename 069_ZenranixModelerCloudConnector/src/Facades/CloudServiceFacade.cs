/*
 * Holds the plumbing shared by the cloud-service facades. Subclasses implement the four abstract
 * operations, and for every request they build a WCF client through CreateClient and a credential
 * object through GetIDLogin. The endpoint address and the sign-in state are read from the injected
 * providers at call time, not cached. Two generic helpers map the generated reply enums to AppType
 * and BuildJobStatus by member name.
 */
using Zenranix.Modeler.UserManagement;
using System;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using System.ServiceModel;

namespace Zenranix.Modeler.CloudConnector.Facades
{
    internal abstract class CloudServiceFacade
    {
        private readonly ICloudServiceEndPointProvider cloudServiceEndPointProvider;
        private readonly ISignInManager signInManager;

        public abstract bool CanBuildZenranixVersion(string zenranixVersion);
        public abstract App GetApp(string applicationID);
        public abstract string BuildDeploymentPackage(string applicationID, string branch, string revision, long tagMajor, long tagMinor, long tagPatch, string tagMessage);
        public abstract DeploymentResult GetBuildJobStatus(string jobID);

        protected CloudServiceFacade(ICloudServiceEndPointProvider cloudServiceEndPointProvider, ISignInManager signInManager)
        {
            this.cloudServiceEndPointProvider = cloudServiceEndPointProvider;
            this.signInManager = signInManager;
        }

        protected T CreateClient<T>(Func<BasicHttpBinding, EndpointAddress, T> factory)
        {
            var endpointAddress = cloudServiceEndPointProvider.EndPointAddress;
            var binding = new BasicHttpBinding
            {
                Security =
                {
                    Mode = endpointAddress.StartsWith("https") ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None
                }
            };
            return factory(binding, new EndpointAddress(endpointAddress));
        }

        protected T GetIDLogin<T>() where T : IMxIDLogin, new()
        {
            // Checked first, so no login object is built for a signed-out user.
            if (!signInManager.IsUserSignedIn)
            {
                throw new InvalidOperationException("MxID credentials not set.");
            }

            var login = new T();
            login.UserName = OptionUtil.ValueOrDefault(signInManager.RetrieveUserName());
            // The Password field carries the sign-in access token, converted from its SecureString
            // to a plain string for the SOAP message.
            login.Password = SecureStringUtil.ToUnsecuredString(OptionUtil.ValueOrDefault(signInManager.RetrieveAccessToken()));
            return login;
        }

        protected static AppType GetAppType<T>(T appType) where T : Enum
        {
            // Maps by member name, not by numeric value, so Sandbox becomes AppType.Sandbox and
            // both enums must keep matching names.
            return EnumUtil.Parse<AppType>(appType.ToString());
        }

        protected static BuildJobStatus GetBuildJobStatus<T>(T status) where T : Enum
        {
            return EnumUtil.Parse<BuildJobStatus>(status.ToString());
        }
    }
}
