/*
 * Lets a project-wide text search look through the names of widgets in document templates.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DocumentTemplates.Documents;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using System;

namespace Zenranix.Modeler.DocumentTemplates
{
    [Service]
    public class FindWidgetNames : IFindTextQuery
    {
        public string Name
        {
            get
            {
                return "Document template widget names";
            }
        }

        public void PerformQuery(IProject project, Action<IDocumentObject, string> match)
        {
            // Every widget of every document template is passed with its name to the match
            // callback, which decides whether the name fits the search.
            foreach (DocumentTemplate documentTemplate in project.GetDocuments<DocumentTemplate>(true))
            {
                foreach (Widget widget in documentTemplate.GetAllWidgets())
                {
                    match(widget, widget.Name);
                }
            }
        }

        public float Weight
        {
            get
            {
                return 4.5f;
            }
        }
    }
}
