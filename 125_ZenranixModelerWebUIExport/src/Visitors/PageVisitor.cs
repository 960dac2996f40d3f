/*
 * Layers page rules over the generic walk. A node is pruned when it is a control-bar button that
 * would not be shown, or conditional-editability settings outside an editable context. Snippets
 * are walked inline under their call, and layouts are handed off as separate roots.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;

namespace Zenranix.Modeler.WebUI.Export.Visitors
{
    /// <summary>
    /// Aids with traversing pages by defining traversal rules such as disallowing
    /// visiting of invisible widgets or automatically continuing from layouts to the
    /// actual widgets.
    /// </summary>
    public abstract class PageVisitor : ObjectVisitor
    {
        protected override bool ShouldProcess(IDocumentObject obj)
        {
            if (!base.ShouldProcess(obj))
                return false;

            // The button is kept if the control bar two containers up is visible, or if the button
            // is the default one.
            if (obj is GridControlBarButton button)
                return button.Container.Container.IsControlBarVisible
                       || button.IsDefaultButton;

            if (obj is ConditionalEditabilitySettings ces)
                return ConditionallyEditableUtil.IsInEditableContext(ces);

            return true;
        }

        protected override void Process(IDocumentObject obj, Trace trace)
        {
            switch (obj)
            {
                case SnippetCall call:
                    // A snippet call already on the trace means the snippet calls itself, directly
                    // or indirectly; without this check VisitNode would recurse forever.
                    if (trace.Steps.Contains(call))
                        return;

                    // The snippet is walked inline with the call added to the trace, so it is not
                    // deduplicated and is revisited for every calling page.
                    VisitNode(call.Snippet, trace.With(call));
                    break;

                case LayoutCall layout:
                    // The trace is passed unchanged because EnqueueRoot appends the layout itself;
                    // as a root, a layout shared by many pages is processed only once.
                    EnqueueRoot(layout.Layout, trace);
                    break;
            }

            // The call's own children are still walked after the special handling.
            base.Process(obj, trace);
        }
    }
}
