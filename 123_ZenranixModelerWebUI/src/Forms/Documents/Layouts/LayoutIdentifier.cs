using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Layouts
{
    [UINameAttribute("Layout")]
    public class LayoutIdentifier : NamedDocumentIdentifier<LayoutIdentifier, Layout>
    {
        /// <summary>
        /// The layout name must be unique within the given module.
        /// </summary>
        public LayoutIdentifier(ModuleIdentifier moduleIdentifier, string layoutName) : base(moduleIdentifier, layoutName)
        {
        }
    }
}
