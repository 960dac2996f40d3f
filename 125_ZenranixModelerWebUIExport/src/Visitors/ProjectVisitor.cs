/*
 * Extends the page walk so that references between documents are followed. When an object points
 * at a page, microflow, nanoflow, menu or navigation target by id or provider, the target is
 * resolved and queued as a new root, usually with the referring object appended to the trace. The
 * switch takes only the first matching case, so the interface cases at the end apply only to
 * objects not matched by a concrete type above. Afterwards the base walk still descends into the
 * object's children.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.JavaScriptActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets;
using Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions;
using Zenranix.Modeler.WebUI.Native.Navigation;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Export.Visitors
{
    /// <summary>
    /// Aids with traversing a submission-unit by defining traversal rules such as instructing
    /// the traversal of references that are more loosely coupled such as a CallMicroflow action
    /// referencing a microflow, or a page referencing a snippet/microflow/nanoflow.
    /// </summary>
    public abstract class ProjectVisitor : PageVisitor
    {
        protected override void Process(IDocumentObject obj, Trace trace)
        {
            switch (obj)
            {
                case BottomBarItem bottomBarItem:
                    // A resolved id that comes back null is dropped by EnqueueRoot.
                    EnqueueRoot(bottomBarItem.PageId.Resolve(obj), trace.With(bottomBarItem));
                    break;

                case PageSettings pageSettings:
                    EnqueueRoot(pageSettings.PageId.Resolve(obj), trace.With(pageSettings));
                    break;

                case MicroflowSettings microflowSettings:
                    EnqueueRoot(microflowSettings.MicroflowId.Resolve(obj), trace.With(microflowSettings));
                    break;

                case MicroflowCall microflowCall:
                    EnqueueRoot(microflowCall.MicroflowId.Resolve(obj), trace.With(microflowCall));
                    break;

                case NanoflowCall nanoflowCall:
                    EnqueueRoot(nanoflowCall.NanoflowId.Resolve(obj), trace.With(nanoflowCall));
                    break;

                case CallNanoflowClientAction callNanoflowClientAction:
                    EnqueueRoot(callNanoflowClientAction.NanoflowId.Resolve(obj),
                        trace.With(callNanoflowClientAction));
                    break;

                // Every bottom bar item of every native profile in the project becomes a root,
                // each later handled by the BottomBarItem case above. Repeats across layouts are
                // removed by the visited set.
                case NativeLayoutContent nativeLayoutContent:
                    nativeLayoutContent.GetProject().GetNavigation().NativeProfiles
                        .ForEach(nativeProfile =>
                            nativeProfile.BottomBarItems.ForEach(bottomBarItem => EnqueueRoot(bottomBarItem, trace)));
                    break;

                case NanoflowSource nanoflowSource:
                    EnqueueRoot(nanoflowSource.NanoflowId.Resolve(obj), trace.With(nanoflowSource));
                    break;

                case MenuWidget menuWidget:
                    // The menu item collection becomes a root, so its items are reached as its
                    // children.
                    EnqueueRoot(menuWidget.MenuSource.GetMenuItemCollection(), trace.With(menuWidget));
                    break;

                case WidgetValue value:
                    // At most one target is followed, in the order page, then microflow, then
                    // nanoflow; a value holding several ids only reaches the first one present.
                    if (value.PageId != null)
                    {
                        EnqueueRoot(value.PageId.Resolve(obj), trace.With(value));
                    }
                    else if (value.MicroflowId != null)
                    {
                        EnqueueRoot(value.MicroflowId.Resolve(obj), trace.With(value));
                    }
                    else if (value.NanoflowId != null)
                    {
                        EnqueueRoot(value.NanoflowId.Resolve(obj), trace.With(value));
                    }

                    break;

                case ColumnGrid columnGrid:
                    // Only the tooltip page is queued here; the grid's other children are handled
                    // by the base walk.
                    EnqueueRoot(columnGrid.TooltipPageId.Resolve(obj), trace.With(columnGrid));
                    break;

                case JavaScriptActionCallAction javaScriptAction:
                    // Only parameter values that are nanoflow values and filled in are followed;
                    // each resolved nanoflow becomes a root with the action on its trace.
                    javaScriptAction.ParameterMappings
                        .SelectNotNull(mapping => mapping.Value as NanoflowParameterValue)
                        .Where(mappingValue => mappingValue.IsFilledIn)
                        .ForEach(mappingValue => EnqueueRoot(mappingValue.NanoflowId.Resolve(obj),
                            trace.With(javaScriptAction)));
                    break;

                case IMaybePageProvider pageProvider:
                    // An empty result queues nothing; unlike the id cases, the provider is not
                    // added to the trace.
                    pageProvider.GetPage()
                        .Do(page => EnqueueRoot(page, trace));
                    break;

                case IIndirectNavigationsProvider indirectNavigationsProvider:
                    // Each indirect navigation target becomes its own root with the provider
                    // recorded on its trace.
                    indirectNavigationsProvider.GetIndirectNavigations()
                        .ForEach(document =>
                            EnqueueRoot(document, trace.With(indirectNavigationsProvider)));
                    break;
            }

            base.Process(obj, trace);
        }
    }
}
