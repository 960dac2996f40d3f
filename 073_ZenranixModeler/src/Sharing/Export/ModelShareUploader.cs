/*
 * Uploads a packaged document to the model share service and returns the URL of the new share.
 * UploadPackage requires a signed-in user. It builds a POST to "models" carrying the package, user
 * name, access token, title and description. It sends this with a client built from the
 * ModelShareService setting and the modeler's user agent. Every failure, whether a transport
 * error, a reply without JSON or an error status, is logged and rethrown as ShareDocumentException
 * with a message meant for the user.
 */
using System;
using System.Net;
using System.Security;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Rest;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using RestSharp;

namespace Zenranix.Modeler.Sharing.Export
{
    [Service]
    internal class ModelShareUploader : IModelShareUploader
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IRestClientFactory restClientFactory;
        private readonly ISignInManager signInManager;
        private readonly IConfigurationProvider configurationProvider;
        private readonly IModelerVersionProvider modelerVersionProvider;

        public ModelShareUploader(IRestClientFactory restClientFactory, ISignInManager signInManager, IConfigurationProvider configurationProvider, IModelerVersionProvider modelerVersionProvider)
        {
            this.restClientFactory = restClientFactory;
            this.signInManager = signInManager;
            this.configurationProvider = configurationProvider;
            this.modelerVersionProvider = modelerVersionProvider;
        }

        /// <returns>Returns URL of created model share.</returns>
        public string UploadPackage(string title, string description, byte[] packageFile)
        {
            // Checked before the request is built, because CreateRequest reads the user name and
            // access token from the sign-in manager.
            if (!signInManager.IsUserSignedIn)
                throw new InvalidOperationException("User is not signed in.");

            var request = CreateRequest(title, description, packageFile);
            LoggerUtil.Debug(logger, "Executing upload package request.");

            var client = restClientFactory.Create(configurationProvider.GetSetting("ModelShareService"), modelerVersionProvider.GetModelerUserAgent());
            var response = client.Execute<ShareResponse>(request);

            // Transport-level failures are handled before the status code is looked at.
            if (response.ErrorException != null)
            {
                LoggerUtil.ErrorException(logger, "A transport or framework error occurred while uploading a package.", response.ErrorException);
                throw new ShareDocumentException(GetDefaultErrorMessage(response.ErrorException.Message));
            }

            // Only 201 Created counts as success, so even 200 is treated as an error. A body that
            // did not deserialize into ShareResponse leaves Data null and gets the generic
            // unavailable message.
            if (response.StatusCode != HttpStatusCode.Created)
            {
                if (response.Data == null)
                {
                    LoggerUtil.Error(logger, "Service did not respond with a JSON payload while uploading a package. Status code: {0}, response content: {1}", response.StatusCode, response.Content);
                    throw new ShareDocumentException("The Model Share service is unavailable at the moment, please try again later.");
                }

                LoggerUtil.Error(logger, "A HTTP protocol error occurred while uploading a package. Status code: {0}, error message: {1}", response.StatusCode, response.Data.ErrorMessage);
                throw new ShareDocumentException(GetErrorMessage(response));
            }

            LoggerUtil.Debug(logger, "Upload succeeded. URL: {0}", response.Data.Url);
            // On success the share URL comes from the deserialized body.
            return response.Data.Url;
        }

        private static string GetErrorMessage(IRestResponse<ShareResponse> response)
        {
            var containedData = response.Data;

            // Example: a 401 reply yields the sign-in guidance whatever the server sent, while a
            // 400 with ErrorMessage "x" yields the default text ending in "Details: x". Data is
            // non-null here because the caller checked it.
            switch (response.StatusCode)
            {
                case HttpStatusCode.Unauthorized:
                    return "Signing in to the model share server failed." +
                           Environment.NewLine +
                           "Note: if you changed your password recently, please sign out, sign in with the new password and retry this operation.";
                default:
                    return GetDefaultErrorMessage(containedData.ErrorMessage);
            }
        }

        private static string GetDefaultErrorMessage(string details)
        {
            return "An error occurred while sharing your document. Details: " + details;
        }

        private IRestRequest CreateRequest(string title, string description, byte[] packageFile)
        {
            var request = new RestRequest("models", Method.POST);
            // The package is attached as the "model" file field under the fixed name document.mpk.
            request.AddFile("model", packageFile, "document.mpk");
            request.AddParameter("username", signInManager.RetrieveUserName().ValueOrDefault());
            // The access token, converted with ToUnsecuredString, is sent in the form field named
            // "password".
            request.AddParameter("password", signInManager.RetrieveAccessToken().ValueOrDefault().ToUnsecuredString());
            request.AddParameter("title", title);
            request.AddParameter("description", description);
            return request;
        }
    }

    /// <summary>
    /// Exception carrying a message worded for the user; every failure path in UploadPackage throws
    /// this type.
    /// </summary>
    internal class ShareDocumentException : Exception
    {
        public ShareDocumentException(string errorMessage) : base(errorMessage)
        {}
    }
}
