/*
 * Follows references out of pages into the rest of the project. Page settings, microflow settings
 * and calls, menu widgets, widget values and column grids name target pages, microflows, menu item
 * collections and tooltip pages, and those targets are queued as roots. Each target is therefore
 * processed once, however many objects refer to it, with the referring object added to the trace.
 * The base class then walks the children.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.CrossCuttingConcerns;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets;

namespace Zenranix.Modeler.WebUI.Visitors
{
  public abstract class ProjectVisitor : PageVisitor
  {
    protected override void Process(IDocumentObject obj, Trace trace)
    {
      var pageSettings = obj as PageSettings;
      if (pageSettings != null && pageSettings.PageId != null)
      {
        EnqueueRoot(pageSettings.PageId.Resolve(obj), trace.With(pageSettings));
      }

      var microflowSettings = obj as MicroflowSettings;
      if (microflowSettings != null && microflowSettings.MicroflowId != null)
      {
        EnqueueRoot(microflowSettings.MicroflowId.Resolve(obj), trace.With(microflowSettings));
      }

      var microflowAction = obj as MicroflowCall;
      if (microflowAction != null && microflowAction.MicroflowId != null)
      {
        EnqueueRoot(microflowAction.MicroflowId.Resolve(obj), trace.With(microflowAction));
      }

      var menuWidget = obj as MenuWidget;
      if (menuWidget != null)
      {
        // The menu source supplies the collection object directly, so nothing is resolved from an
        // identifier here.
        EnqueueRoot(menuWidget.MenuSource.GetMenuItemCollection(), trace.With(menuWidget));
      }

      var widgetValue = obj as WidgetValue;
      if (widgetValue != null && widgetValue.PageId != null)
      {
        EnqueueRoot(widgetValue.PageId.Resolve(obj), trace.With(widgetValue));
      }

      // A widget value can name both a page and a microflow, and in that case both are queued.
      if (widgetValue != null && widgetValue.MicroflowId != null)
      {
        EnqueueRoot(widgetValue.MicroflowId.Resolve(obj), trace.With(widgetValue));
      }

      var gridTooltipWidget = obj as ColumnGrid;
      if (gridTooltipWidget != null && gridTooltipWidget.TooltipPageId != null)
      {
        EnqueueRoot(gridTooltipWidget.TooltipPageId.Resolve(obj), trace.With(gridTooltipWidget));
      }

      base.Process(obj, trace);
    }
  }
}
