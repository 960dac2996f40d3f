/*
 * Declares async lookup of a package version by uuid and download to a file path.
 */
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.AppStoreConnector.PackagesApi
{
    public interface IAppStoreClient
    {
        Task<Result<PackageVersionInfo>> GetVersionAsync(string uuid);


        Task<Result> DownloadAsync(string uuid, string targetFilePath);
    }
}
