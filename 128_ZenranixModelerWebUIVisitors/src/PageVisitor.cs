/*
 * Adds page-structure rules to the object walk. It prunes grid control bar buttons that are not
 * shown, and conditional editability settings outside an editable context. Snippet calls are
 * walked inline under an extended trace, and layout calls are queued as roots.
 */
namespace Zenranix.Modeler.WebUI.Visitors
{
    using System.Linq;
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
    using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
    using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
    using Zenranix.Modeler.WebUI.Forms.ConditionSettings;

    public abstract class PageVisitor : ObjectVisitor
    {
        protected override bool ShouldProcess(IDocumentObject obj)
        {
            if (!base.ShouldProcess(obj))
            {
                return false;
            }

            var controlBarButton = obj as GridControlBarButton;
            // A button on a hidden control bar is still walked when it is the default button.
            if (controlBarButton is GridControlBarButton c)
            {
                if (!c.Container.Container.IsControlBarVisible && !c.IsDefaultButton)
                {
                    return false;
                }
            }

            var conditionalEditability = obj as ConditionalEditabilitySettings;
            if ((conditionalEditability != null) && !ConditionallyEditableUtil.IsInEditableContext(conditionalEditability))
            {
                return false;
            }

            return true;
        }

        protected override void Process(IDocumentObject obj, Trace trace)
        {
            var snippetCall = obj as SnippetCall;
            if (snippetCall != null)
            {
                // Snippets are walked inline rather than queued, so visitedObjects does not guard
                // them; without this check a snippet whose own call leads back to itself would
                // recurse forever.
                if (trace.Steps.Contains(snippetCall))
                {
                    /* We're looping over snippet calls. We've already been here. */
                    return;
                }

                this.VisitNode(snippetCall.Snippet, trace.With(snippetCall));
            }
            else if (obj is LayoutCall cast)
            {
                // Layouts go through the queue, so a layout shared by many pages is walked only
                // once.
                this.EnqueueRoot(cast.Layout, trace);
            }

            // This runs after the snippet walk, so the call's own children are walked after the
            // snippet's content.
            base.Process(obj, trace);
        }
    }
}
