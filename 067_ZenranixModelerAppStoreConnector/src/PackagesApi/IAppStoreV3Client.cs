/*
 * Declares the third-version API calls: list categories, then list every template for a chosen
 * category.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.AppStoreConnector.PackagesApi
{
    public interface IAppStoreV3Client
    {
        Task<Result<List<CategoryDto>>> GetCategoriesAsync(CancellationToken token);
        Task<Result<List<PackageVersionV3Dto>>> GetAppTemplatesAsync(CategoryDto category, CancellationToken token);
    }
}
