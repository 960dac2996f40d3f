/*
 * Declares an asynchronous search from search text to service view models wrapped in a Result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    public interface IDataHubDataManager
    {
        Task<Result<List<DataHubServiceViewModel>>> SearchAsync(string searchText);
    }
}
