using Zenranix.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Layouts
{
    /// <summary>
    /// The call of a layout by a page (or a layout with a master layout): one argument (a widget)
    /// per placeholder of the layout, matched by name.
    /// </summary>
    [ModelClass("Forms", "LayoutCall", SdkName = "Pages$LayoutCall")]
    public sealed class LayoutCall : FormCall<Layout, LayoutIdentifier>
    {
        public LayoutCall(IFormsElementContainer container) : base(container)
        {
        }

        public LayoutCall(IFormsElementContainer container, LayoutIdentifier layoutId) : base(container, layoutId)
        {
        }

        [ModelProperty("Layout", RetentionType.Model, SdkName = "layout", Optional = true, IsPublic = true)]
        public LayoutIdentifier LayoutId
        {
            get { return FormId; }
            set { FormId = value; }
        }

        public Layout Layout => Form;

        public void AddArgument(string placeholderName, [NotNull] Widget widget, bool fix = true)
        {
            AddFormCallArgument(placeholderName, widget, fix);
        }
    }
}
