using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates
{
    [UINameAttribute("Page template")]
    public class PageTemplateIdentifier : NamedDocumentIdentifier<PageTemplateIdentifier, PageTemplate>
    {
        /// <summary>
        /// The page template name must be unique within the given module.
        /// </summary>
        public PageTemplateIdentifier(ModuleIdentifier moduleIdentifier, string pageTemplateName) : base(moduleIdentifier, pageTemplateName)
        {
        }
    }
}
