using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates
{
    /// <summary>
    /// A template offered when a page to select an object is made (the generated select pages).
    /// </summary>
    [ModelClass("Forms", "SelectPageTemplateType", SdkName = "Pages$SelectPageTemplateType")]
    public sealed class SelectPageTemplateType : TemplateType
    {
        public SelectPageTemplateType(PageTemplate container) : base(container)
        {
        }
    }
}
