/*
 * Talks to a package store over REST. It extends the shared REST client with a bearer token
 * header, fetches the metadata of one package version, and streams a version's download into a
 * local file. The token is kept as a SecureString and turned into plain text only while headers
 * are built. DownloadAsync removes the target file when the request or the copy fails, and closes
 * any response stream it obtained.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Rest;
using System;
using System.IO;
using System.Security;
using System.Threading.Tasks;

namespace Zenranix.Modeler.AppStoreConnector.PackagesApi
{
    public class AppStoreClient : RestClientBase, IAppStoreClient
    {
        private readonly IFileSystem fileSystem;
        /// <summary>
        /// Kept only in secure form; every GetHeaders call converts it to a plain string again.
        /// </summary>
        private readonly SecureString accessToken;

        public AppStoreClient(string endpoint, string userAgent, ProxySettings proxySettings, IProxyAwareHttpClientFactory proxyAwareHttpClientFactory, IFileSystem fileSystem, SecureString accessToken)
            : base("Marketplace", endpoint, userAgent, proxySettings, proxyAwareHttpClientFactory)
        {
            this.fileSystem = fileSystem;
            this.accessToken = accessToken;
        }

        protected override System.Collections.Generic.IList<(string Name, string Value)> GetHeaders()
        {
            // Appends to the base header list rather than replacing it, so the headers the base
            // class supplies are still sent alongside Authorization.
            var headers = base.GetHeaders();
            headers.Add(("Authorization", $"Bearer {SecureStringUtil.ToUnsecuredString(accessToken)}"));
            return headers;
        }

        public Task<Result<PackageVersionInfo>> GetVersionAsync(string uuid)
        {
            return this.RequestAsync<PackageVersionInfo>(CreateEndpointUri($"version/{uuid}"), null);
        }

        public async Task<Result> DownloadAsync(string uuid, string targetFilePath)
        {
            // Starts as a result wrapping a null stream, so the catch and finally blocks can read
            // it even when the request never ran; in that case the ?. in finally closes nothing.
            Result<Stream> sourceFileStreamResult = (Stream)null;

            try
            {
                // Opens the target before requesting, so a path that cannot be written fails
                // before any network call; Create truncates an existing longer file.
                using (FileStream targetFileStream = File.Create(targetFilePath))
                {
                    // Headers are passed explicitly here, so the download carries the bearer
                    // token.
                    sourceFileStreamResult = await this.RequestFileAsync(CreateEndpointUri($"version/{uuid}/download"), GetHeaders());
                    if (!sourceFileStreamResult.Successful)
                    {
                        // File.Create has already left an empty file at the path, so it is removed
                        // before the request's own failure is returned.
                        fileSystem.DeleteFile(targetFilePath);
                        return sourceFileStreamResult.WithoutValue();
                    }

                    // An exception from the copy goes to the catch, which deletes the partly
                    // written file.
                    await sourceFileStreamResult.Value.CopyToAsync(targetFileStream);

                    return Result.Success();
                }
            }
            catch (Exception e)
            {
                // The using block has disposed the target stream by the time the catch runs, so
                // this delete works on a closed file.
                try
                {
                    fileSystem.DeleteFile(targetFilePath);
                }
                catch (Exception e2)
                {
                    // If the delete also throws, a request that had already failed is reported as
                    // it is; otherwise the delete's exception is wrapped and the first exception
                    // is dropped.
                    return sourceFileStreamResult.Failed ? sourceFileStreamResult.WithoutValue() : Result.Failure(new ServiceResponseException(serviceDisplayName, e2));
                }
                return sourceFileStreamResult.Failed ? sourceFileStreamResult.WithoutValue() : Result.Failure(new ServiceResponseException(serviceDisplayName, e));
            }
            finally
            {
                // Runs on every exit, including the early returns inside the try.
                sourceFileStreamResult.Value?.Close();
            }
        }
    }
}
