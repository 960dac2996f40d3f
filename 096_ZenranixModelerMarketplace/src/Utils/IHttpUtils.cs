/*
 * Contract for package downloads and marketplace reachability checks, implemented by HttpUtils.
 */
using System.Security;

namespace Zenranix.Modeler.Marketplace.Utils;

public interface IHttpUtils
{
    (bool IsSuccess, string FilePath) DownloadApp(string downloadId, string appFileName);
    bool CheckMarketplaceAvailable(SecureString securePassword);
}
