using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    /// <summary>
    /// A page template as offered in the create-page lists: the template document and the full
    /// name (module and name) under which it is known.
    /// </summary>
    public sealed class PageTemplateItem
    {
        public PageTemplateItem(PageTemplate template)
        {
            Template = template;
            FullName = template.GetModule().Name + "." + template.Name;
        }

        public PageTemplate Template { get; }

        public string FullName { get; }
    }
}
