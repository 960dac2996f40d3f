using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;

namespace Zenranix.Modeler.WebUI.RetrievalSchemas
{
    /// <summary>
    /// Returns two separate name lists, one for retrieved members and one for aggregates.
    /// </summary>
    public interface IRetrievalSchemaCollector
    {
        (IEnumerable<string> retrieve, IEnumerable<string> aggregate) CollectSchema(IDataSourceContainer root);

        bool RetrievesPartialObjects(DataSource dataSource);
    }
}
