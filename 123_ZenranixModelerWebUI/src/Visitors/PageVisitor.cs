/*
 * Extends the visit for pages. Grid control bar buttons are skipped unless their bar is shown or
 * they are the default button, snippet contents are visited inline, and called layouts are queued
 * as separate roots.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.CrossCuttingConcerns;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;

namespace Zenranix.Modeler.WebUI.Visitors
{
  public abstract class PageVisitor : ObjectVisitor
  {
    protected override bool ShouldProcess(IDocumentObject obj)
    {
      if (!base.ShouldProcess(obj))
      {
        return false;
      }

      if (obj is GridControlBarButton)
      {
        var button = (GridControlBarButton)obj;
        return button.Container.Container.IsControlBarVisible || button.IsDefaultButton;
      }

      return true;
    }

    protected override void Process(IDocumentObject obj, Trace trace)
    {
      var snippetCall = obj as SnippetCall;
      if (snippetCall != null && snippetCall.SnippetId != null)
      {
        // The snippet is walked at once as part of this object rather than queued, so it is not
        // deduplicated, and its trace records the call.
        VisitNode(snippetCall.SnippetId.Resolve(obj), trace.With(snippetCall));
      }

      var layoutCall = obj as LayoutCall;
      if (layoutCall != null && layoutCall.LayoutId != null)
      {
        EnqueueRoot(layoutCall.LayoutId.Resolve(obj), trace);
      }

      base.Process(obj, trace);
    }
  }
}
