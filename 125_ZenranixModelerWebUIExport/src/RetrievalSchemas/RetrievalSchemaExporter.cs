/*
 * Collects retrieval schemas for a project by visiting each page document with one shared
 * collector and returning the schemas gathered across all pages.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.RetrievalSchemas;

namespace Zenranix.Modeler.WebUI.Export.RetrievalSchemas
{
    [Service]
    internal class RetrievalSchemaExporter : IRetrievalSchemaExporter
    {
        public IEnumerable<RetrievalSchema> Export(IProject project)
        {
            // A fresh visitor per call keeps widgets from earlier exports out of the result.
            var visitor = new RetrievalSchemaCollectorVisitor();

            project.GetDocuments<Page>(false, false)
                   .ForEach(page => visitor.Visit(page, null));

            return visitor.GetRetrievalSchemas();
        }
    }
}
