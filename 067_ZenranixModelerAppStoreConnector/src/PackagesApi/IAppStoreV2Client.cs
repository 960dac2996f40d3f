/*
 * Declares the second-version API calls: read one package version by uuid, and download its file
 * to a path.
 */
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.AppStoreConnector.PackagesApi.Client;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.AppStoreConnector.PackagesApi
{
    public interface IAppStoreV2Client
    {
        Task<Result<PackageVersionV2Dto>> GetAppTemplateAsync(string uuid);
        /// <summary>
        /// Returns Nothing on success, or an error naming the uuid and the request address.
        /// </summary>
        Task<Result<Nothing, AppStoreClientError>> DownloadAsync(string uuid, string targetFilePath);
    }
}
