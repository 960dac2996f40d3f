/*
 * Follows references from one model document to the documents it opens or calls, so the walk
 * crosses from navigation into pages, microflows and nanoflows. Each reference is resolved from
 * its id and queued as a new root, with the referring object added to the trace; EnqueueRoot then
 * drops a target that is null. Disabled action activities are pruned before the inherited
 * page-level checks run.
 */
namespace Zenranix.Modeler.WebUI.Visitors
{
    using System.Linq;
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.JavaScriptActions.CallActions;
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.Security;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.WebUI.Forms.Actions;
    using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
    using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
    using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
    using Zenranix.Modeler.WebUI.Forms.PageSettingss;
    using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
    using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
    using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
    using Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets;
    using Zenranix.Modeler.WebUI.Native.Navigation;
    using Zenranix.Modeler.WebUI.Projects;
    using Zenranix.Modeler.WebUI.Navigation;

    public abstract class ProjectVisitor : PageVisitor
    {
        protected override bool ShouldProcess(IDocumentObject obj)
        {
            // Checked before base, so a disabled activity and everything under it is skipped,
            // including any flow it calls.
            var activity = obj as ActionActivity;
            if ((activity != null) && activity.Disabled)
            {
                return false;
            }

            return base.ShouldProcess(obj);
        }

        protected override void Process(IDocumentObject obj, Trace trace)
        {
            // Only the first matching case runs, so the two interface cases at the end apply only
            // to objects that match none of the types listed above them.
            switch (obj)
            {
                case BottomBarItem bottomBarItem:
                    this.EnqueueRoot(IdentifierUtil.Resolve(bottomBarItem.PageId, obj), trace.With(bottomBarItem));
                    break;

                case PageSettings pageSettings:
                    this.EnqueueRoot(IdentifierUtil.Resolve(pageSettings.PageId, obj), trace.With(pageSettings));
                    break;

                case MicroflowSettings microflow:
                    this.EnqueueRoot(IdentifierUtil.Resolve(microflow.MicroflowId, obj), trace.With(microflow));
                    break;
                case MicroflowCall microflowCall:
                    this.EnqueueRoot(IdentifierUtil.Resolve(microflowCall.MicroflowId, obj), trace.With(microflowCall));
                    break;

                case NanoflowCall nanoflowCall:
                    this.EnqueueRoot(IdentifierUtil.Resolve(nanoflowCall.NanoflowId, obj), trace.With(nanoflowCall));
                    break;
                case CallNanoflowClientAction nanoflowCall:
                    this.EnqueueRoot(IdentifierUtil.Resolve(nanoflowCall.NanoflowId, obj), trace.With(nanoflowCall));
                    break;

                // Non-native layouts match no case here; each bottom bar item is queued as itself,
                // so its page is resolved later by the BottomBarItem case.
                case Layout c when c.IsNativeExported:
                    // A native layout (its content held by the layout itself) makes every bottom bar
                    // item of every native profile reachable, whatever the layout.
                    c.GetProject().GetNavigation().NativeProfiles.ToList().ForEach(nativeProfile =>
                        nativeProfile.BottomBarItems.ToList().ForEach(bottomBarItem =>
                            this.EnqueueRoot(bottomBarItem, trace)));
                    break;

                case NanoflowSource nanoflowSource:
                    this.EnqueueRoot(IdentifierUtil.Resolve(nanoflowSource.NanoflowId, obj), trace.With(nanoflowSource));
                    break;

                case MenuWidget menuWidget:
                    this.EnqueueRoot(menuWidget.MenuSource.GetMenuItemCollection(), trace.With(menuWidget));
                    break;

                case WidgetValue widgetValue:
                    // Only the first id that is set is followed, in the order page, microflow,
                    // nanoflow; e.g. a value with both a page id and a microflow id reaches just
                    // the page.
                    if (widgetValue.PageId != null)
                    {
                        this.EnqueueRoot(IdentifierUtil.Resolve(widgetValue.PageId, obj), trace.With(widgetValue));
                    }
                    else if (widgetValue.MicroflowId != null)
                    {
                        this.EnqueueRoot(IdentifierUtil.Resolve(widgetValue.MicroflowId, obj), trace.With(widgetValue));
                    }
                    else if (widgetValue.NanoflowId != null)
                    {
                        this.EnqueueRoot(IdentifierUtil.Resolve(widgetValue.NanoflowId, obj), trace.With(widgetValue));
                    }

                    break;

                case ColumnGrid columnGrid:
                    // Only the tooltip page is followed here; the grid's other parts are reached
                    // by the child walk in base.Process.
                    this.EnqueueRoot(IdentifierUtil.Resolve(columnGrid.TooltipPageId, obj), trace.With(columnGrid));
                    break;

                case JavaScriptActionCallAction jsActionCall:
                    // Only filled-in nanoflow parameters are followed, and each is queued with the
                    // action call, not the mapping, as its last trace step before the nanoflow.
                    jsActionCall.ParameterMappings
                        .SelectNotNull(mapping => mapping.Value as NanoflowParameterValue)
                        .Where(mappingValue => mappingValue.IsFilledIn)
                        .ToList()
                        .ForEach(mappingValue => this.EnqueueRoot(
                            IdentifierUtil.Resolve(mappingValue.NanoflowId, obj),
                            trace.With(jsActionCall)));
                    break;

                case IMaybePageProvider pageProvider:
                    // Do runs only when a page is present; the trace is not extended with the
                    // provider.
                    pageProvider.GetPage().Do(page => this.EnqueueRoot(page, trace));
                    break;

                case IIndirectNavigationsProvider navigationsProvider:
                    navigationsProvider.GetIndirectNavigations().ToList().ForEach(
                        document => this.EnqueueRoot(document, trace.With(navigationsProvider)));
                    break;

                default:
                    break;
            }

            // Every case still goes on to PageVisitor's snippet and layout handling and to the
            // child walk.
            base.Process(obj, trace);
        }
    }
}
