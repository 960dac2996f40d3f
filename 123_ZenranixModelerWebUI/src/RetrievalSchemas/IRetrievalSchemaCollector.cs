using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;

namespace Zenranix.Modeler.WebUI.RetrievalSchemas
{
    /// <summary>
    /// Returns two separate name lists: the association paths and the attributes a data source retrieves.
    /// </summary>
    public interface IRetrievalSchemaCollector
    {
        (IEnumerable<string> Associations, IEnumerable<string> Attributes) CollectSchema(IDataSourceContainer root);

        bool RetrievesPartialObjects(DataSource dataSource);
    }
}
