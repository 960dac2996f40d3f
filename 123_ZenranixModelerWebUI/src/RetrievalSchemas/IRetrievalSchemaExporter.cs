/*
 * Contract that turns a project into a sequence of retrieval schemas.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.RetrievalSchemas
{
    public interface IRetrievalSchemaExporter
    {
        IEnumerable<RetrievalSchema> Export(IProject project);
    }
}
