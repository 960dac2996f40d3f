using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates
{
    /// <summary>
    /// A template offered when an edit page for an object is made (the generated edit pages).
    /// </summary>
    [ModelClass("Forms", "EditPageTemplateType", SdkName = "Pages$EditPageTemplateType")]
    public sealed class EditPageTemplateType : TemplateType
    {
        public EditPageTemplateType(PageTemplate container) : base(container)
        {
        }
    }
}
