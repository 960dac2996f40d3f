/*
 * Receives entity paths that a widget context must record and pass upward.
 */
using Zenranix.Modeler.DomainModels.Paths;

namespace Zenranix.Modeler.WebUI.Export.RetrievalSchemas
{
    internal interface IRetrievalSchemaContext
    {
        void Include(EntityPath entityPath);
    }
}
