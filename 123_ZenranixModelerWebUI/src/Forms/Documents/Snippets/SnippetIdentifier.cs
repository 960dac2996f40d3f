using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Snippets
{
    [UINameAttribute("Snippet")]
    public class SnippetIdentifier : NamedDocumentIdentifier<SnippetIdentifier, Snippet>
    {
        /// <summary>
        /// The snippet name must be unique within the given module.
        /// </summary>
        public SnippetIdentifier(ModuleIdentifier moduleIdentifier, string snippetName) : base(moduleIdentifier, snippetName)
        {
        }
    }
}
