using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
    /// <summary>
    /// A place in a page template that the page generator fills with generated widgets; its type
    /// names what goes there (e.g. "inputs" or "buttons"), one of the template kind's
    /// PlaceholderTypes.
    /// </summary>
    [ModelClass("Forms", "TemplatePlaceholder", SdkName = "Pages$TemplatePlaceholder")]
    public sealed class TemplatePlaceholder : Widget
    {
        private readonly UndoAware<string> _type;

        public TemplatePlaceholder(IWidgetContainer container) : base(container)
        {
            _type = new UndoAware<string>(this, "");
        }

        [ModelProperty("Type", RetentionType.Persistent, SdkName = "type")]
        public string Type
        {
            get { return _type.Value; }
            set { _type.Value = value; }
        }

        public override bool HasTabIndex => false;

        public override bool IsLayoutWidget => true;

        public override string GetNamePrefix() => "placeholder";
    }
}
