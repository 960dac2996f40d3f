/*
 * Declares the asynchronous lookups for template categories and for a single app by its id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.AppStoreConnector
{
    public interface IAppTemplateProvider
    {
        Task<IEnumerable<MxSubcategory>> GetCategoriesAsync();

        Task<MxApp> GetAppAsync(string appId);
    }
}
