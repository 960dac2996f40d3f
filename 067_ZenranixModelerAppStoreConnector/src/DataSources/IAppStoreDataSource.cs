/*
 * Declares paging over app store data: a page count and one page's objects.
 */
using System.Collections;

namespace Zenranix.Modeler.AppStoreConnector.DataSources
{
    public interface IAppStoreDataSource
    {
        int GetNumberOfPages();
        IEnumerable GetObjects(int pageNumber);
    }
}
