/*
 * Talks to the second version of the marketplace package API: it reads one package version by uuid
 * and downloads its file to disk. Every request carries a bearer token taken from the stored
 * access token. A download writes into a new local file and deletes that file again if the
 * transfer fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.AppStoreConnector.PackagesApi.Client;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Network;
using Zenranix.Modeler.Utility.Network.Rest;
using Zenranix.Modeler.Utility.Rest;

namespace Zenranix.Modeler.AppStoreConnector.PackagesApi
{
    public class AppStoreV2Client : RestClientBase, IAppStoreV2Client
    {
        private readonly IFileSystem fileSystem;
        /// <summary>
        /// Read again on each header build, so the stored token is the one sent with every request.
        /// </summary>
        private readonly SecureString accessToken;

        public AppStoreV2Client(
            string endpoint,
            string userAgent,
            SecureString accessToken,
            ProxySettings proxySettings,
            IProxyAwareHttpClientFactory proxyAwareHttpClientFactory,
            IFileSystem fileSystem)
            : base("Marketplace", endpoint, userAgent, proxySettings, proxyAwareHttpClientFactory)
        {
            this.fileSystem = fileSystem;
            this.accessToken = accessToken;
        }

        /// <summary>
        /// Adds an Authorization header to the base headers, so each request made through them is
        /// authenticated.
        /// </summary>
        protected override IList<(string, string)> GetHeaders()
        {
            var headers = base.GetHeaders();
            headers.Add(("Authorization", "Bearer " + this.accessToken.ToUnsecuredString()));
            return headers;
        }

        /// <summary>
        /// Requests the endpoint path "version/{uuid}" and returns the parsed result without
        /// further checks.
        /// </summary>
        public Task<Result<PackageVersionV2Dto>> GetAppTemplateAsync(string uuid)
        {
            Uri uri = CreateEndpointUri("version/" + uuid);
            return RequestAsync<PackageVersionV2Dto>(uri);
        }

        /// <summary>
        /// Creates the target file first and then streams the response into it, so a failed request
        /// leaves a file that must be removed.
        /// </summary>
        public async Task<Result<Nothing, AppStoreClientError>> DownloadAsync(string uuid, string targetFilePath)
        {
            Uri uri;
            // Set before the try, so the catch, the finally and the local error builder can all
            // read it.
            Result<Stream> sourceFileStreamResult = (Stream)null;

            uri = CreateEndpointUri("version/" + uuid + "/download");

            try
            {
                // FileMode.Create replaces any file already at the path.
                using (var targetFileStream = new FileStream(targetFilePath, FileMode.Create, FileAccess.Write))
                {
                    sourceFileStreamResult = await RequestFileAsync(uri, GetHeaders());

                    // On success the whole response body is copied before Ok is returned.
                    if (sourceFileStreamResult.Successful == true)
                    {
                        await sourceFileStreamResult.Value.CopyToAsync(targetFileStream);
                        return NewResult.Ok();
                    }

                    // The target file has already been created, so it is removed before the
                    // error is returned.
                    fileSystem.DeleteFile(targetFilePath);
                    return NewResult.Error(NewDownloadError());
                }
            }
            catch (Exception exception)
            {
                try
                {
                    fileSystem.DeleteFile(targetFilePath);
                }
                catch (Exception deleteException)
                {
                    // If deleting the partial file also fails, the delete exception is reported
                    // instead of the first one, unless the request itself had failed.
                    return sourceFileStreamResult.Failed
                        ? NewResult.Error(NewDownloadError())
                        : NewResult.Error(NewDownloadError(deleteException));
                }

                // When the request had failed, the service's own error message is kept; otherwise
                // the caught exception is reported.
                return sourceFileStreamResult.Failed
                    ? NewResult.Error(NewDownloadError())
                    : NewResult.Error(NewDownloadError(exception));
            }
            finally
            {
                // Closes the response stream on every path; the null-conditional skips it when no
                // stream was received.
                sourceFileStreamResult.Value?.Close();
            }

            // Captures uuid, uri and the request result; without an exception the error text comes
            // from that result.
            AppStoreClientError NewDownloadError(Exception exception = null)
            {
                return exception != null
                    ? new AppStoreClientError(uuid, uri, "V2", new ServiceResponseException(serviceDisplayName, exception).Message, exception)
                    : new AppStoreClientError(uuid, uri, "V2", sourceFileStreamResult.ErrorMessage);
            }
        }
    }
}
