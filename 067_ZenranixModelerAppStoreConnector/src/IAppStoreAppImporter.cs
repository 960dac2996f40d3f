/*
 * Declares the steps for bringing a store app in: support and compatibility checks, an import
 * check, download and import.
 */
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.AppStoreConnector
{
    public interface IAppStoreAppImporter
    {
        bool IsAppSupported(HandlerInfo info);
        Result IsAppCompatible(HandlerInfo info);

        Result CanImportApp(HandlerInfo info);

        Task<Result> DownloadAppAsync(HandlerInfo info);

        Result<bool> ImportApp(HandlerInfo info);
    }
}
