/*
 * Sets SourceVariable on delete actions inside snippets that have exactly one parameter. Snippets
 * come from GetDocuments with the SourceOrProtected and Both filters rather than from all storage
 * objects. Within each snippet, a DeleteClientAction changes only when it uses a page variable and
 * has no entity context. It then gets a page variable for the snippet's parameter, followed by
 * FixIDs.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Conversions
{
    /// <summary>
    /// The conversion fills up the new SourceVariable property based on the existing ContainsPageVariable property for snippets that contain a single parameter.
    /// </summary>
    class SourceVariableForDeleteActionConversion : OneTimeConversionBase
    {
        public override String Name
        {
            get { return "SourceVariableForDeleteActionConversion"; }
        }
        public override void Convert(IProject project)
        {
            var snippets = project.GetDocuments<Snippet>(ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.Both);
            foreach (var snippet in snippets)
            {
                if (snippet.Parameters.Count != 1)
                {
                    // Only update snippets with 1 parameter
                    continue;
                }

                foreach (var action in snippet.GetAllStorageObjects<DeleteClientAction>())
                {
                    if (!action.ContainsPageVariable)
                    {
                        continue;
                    }

                    // Actions that already sit in an entity context are left untouched.
                    if (action.FindEntityContext() != null)
                    {
                        continue;
                    }

                    // Single() cannot throw because the count check above ensures exactly one
                    // parameter, and any existing SourceVariable is overwritten.
                    var parameterIdentifier = new LocalIdentifier<SnippetParameter>(action, snippet.Parameters.Single().Name);
                    action.SourceVariable = PageVariable.FromSnippetParameter(action, parameterIdentifier);
                    FixIDs(action);
                }
            }
        }
    }
}
