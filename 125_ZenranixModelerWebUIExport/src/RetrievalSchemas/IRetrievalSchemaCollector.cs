/*
 * Declares a collector that, from a root data source container, yields attribute type names and
 * reference type names.
 */
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;

namespace Zenranix.Modeler.WebUI.Export.RetrievalSchemas
{
    public interface IRetrievalSchemaCollector
    {
        (IEnumerable<string> AttributeTypes, IEnumerable<string> ReferenceTypes) CollectSchema(
            IDataSourceContainer root);
    }
}
