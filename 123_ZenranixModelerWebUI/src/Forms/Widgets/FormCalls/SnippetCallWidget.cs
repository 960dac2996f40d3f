/*
 * Models a snippet placed inside a page element as a widget that owns one SnippetCall. The setter
 * stores the call and makes this widget its container. The constructor goes through that setter,
 * so a new widget starts with its own call. Check runs the widget checks and then the call's.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls
{
    /// <summary>
    /// A snippet placed on a page, layout or snippet.
    /// </summary>
    [ModelClass("Forms", "SnippetCallWidget", SdkName = "Pages$SnippetCallWidget")]
    public sealed class SnippetCallWidget : Widget
    {
        private readonly UndoAware<SnippetCall> _snippetCall;

        public SnippetCallWidget(IWidgetContainer container) : base(container)
        {
            _snippetCall = new UndoAware<SnippetCall>(this, null);
            // Set through the property so the new call's container is this widget.
            SnippetCall = new SnippetCall(this);
        }

        [ModelProperty("FormCall", RetentionType.Owned, SdkName = "snippetCall", IsPublic = true)]
        public SnippetCall SnippetCall
        {
            get { return _snippetCall.Value; }
            set
            {
                _snippetCall.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        public override bool HasTabIndex => false;

        /// <summary>
        /// Counted as a layout widget rather than an input, and it is not a tab stop.
        /// </summary>
        public override bool IsLayoutWidget => true;

        public override string GetNamePrefix() => "snippetCall";

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // Relies on the call the constructor created being present.
            SnippetCall.Check(problems);
        }

        public override string GetHelpPageName() => "snippet-call";
    }
}
