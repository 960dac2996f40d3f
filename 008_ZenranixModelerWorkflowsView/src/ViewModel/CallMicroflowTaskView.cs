/*
 * Supplies the workflow editor's view for a call-microflow task: a properties form, plus
 * context-menu actions to open the called microflow, pick another one, or rebuild the task's
 * outcomes. CallMicroflowTaskViewProvider holds the injected icon, dialog and analytics services.
 * It passes them into each CallMicroflowTaskView it creates for an element. Edits made from the
 * menu go through UndoManager, so each can be undone as one step.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.View;
using Zenranix.Modeler.Workflows.View.Analytics;
using Zenranix.Modeler.Workflows.View.ViewModel;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    /// <summary>
    /// Editor view for a single CallMicroflowTask; its context menu reads the element's state each
    /// time it is built.
    /// </summary>
    public class CallMicroflowTaskView : WorkflowActivityView<CallMicroflowTask>, IContextMenu
    {
        private readonly IIconManager iconManager;
        private readonly IDialogs dialogs;

        public CallMicroflowTaskView(CallMicroflowTask element, IIconManager iconManager, IDialogs dialogs, IAnalyticsEventManager analyticsEventManager) : base(element, analyticsEventManager)
        {
            this.iconManager = iconManager;
            this.dialogs = dialogs;
        }

        /// <summary>
        /// Builds a fresh form for each request and passes it the services the form needs.
        /// </summary>
        public override IDocumentObjectForm GetProperties()
        {
            return new CallMicroflowTaskForm(Element, analyticsEventManager, dialogs);
        }

        /// <summary>
        /// Item labels and enabled states come from the element at the moment the menu is built.
        /// The editor and location arguments are not used.
        /// </summary>
        public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            string text = "Go to microflow";
            if (Element.MicroflowId != null)
            {
                // The label carries the referenced microflow's full name, so "Go to microflow"
                // becomes "Go to microflow (" + FullName + ")".
                text += $" ({Element.MicroflowId.FullName})";
            }
            return new List<MenuItemModel>
            {
                new ActionMenuItemModel(text, delegate
                {
                    // Runs at click time and opens whatever Element.Microflow returns then; the
                    // item's last constructor argument ties it to Microflow being non-null at
                    // build time.
                    DocumentUtil.Edit(Element.Microflow);
                }, iconManager.GetIcon(typeof(Zenranix.Modeler.Microflows.Microflow)), null, Keys.None, Element.Microflow != null),
                new ActionMenuItemModel("Select microflow…", delegate
                {
                    // Opens the microflow picker with null as the current selection; a cancelled
                    // dialog leaves HasValue false, so nothing changes.
                    SelectorResult<Zenranix.Modeler.Microflows.Microflow> selectorResult = CallMicroflowTaskForm.SelectMicroflow(Element, null);
                    if (selectorResult.HasValue)
                    {
                        UndoManager.PropDo(Element, "microflow", delegate
                        {
                            // A result that holds no microflow passes a null identifier, so
                            // SetMicroflow receives null.
                            WorkflowUtils.SetMicroflow(Element, selectorResult.Value?.Identifier);
                        });
                        // The analytics event is sent after the undoable change has been recorded,
                        // not inside it.
                        analyticsEventManager.SendEvent(() => new OutcomesGeneratedAnalyticsEvent(Element, EditLocation.Properties));
                    }
                }),
                new SeparatorMenuItemModel(),
                new ActionMenuItemModel("Regenerate outcomes", delegate
                {
                    // Regeneration and its analytics event run together as one undo step named
                    // "regenerate outcomes".
                    UndoManager.Do(Element, "regenerate outcomes", delegate
                    {
                        WorkflowUtils.GenerateOutcomes(Element);

                        analyticsEventManager.SendEvent(() => new OutcomesGeneratedAnalyticsEvent(Element, EditLocation.ContextMenu));
                    });
                }, null, null, Keys.None, Element.Microflow != null)
            };
        }
    }

    /// <summary>
    /// Registered as a service so the editor can find the view factory for CallMicroflowTask
    /// elements.
    /// </summary>
    [Service]
    public class CallMicroflowTaskViewProvider : WorkflowElementViewProvider<CallMicroflowTask>
    {
        private readonly IIconManager iconManager;
        private readonly IDialogs dialogs;
        private readonly IAnalyticsEventManager analyticsEventManager;

        public CallMicroflowTaskViewProvider(IIconManager iconManager, IDialogs dialogs, IAnalyticsEventManager analyticsEventManager)
        {
            this.iconManager = iconManager;
            this.dialogs = dialogs;
            this.analyticsEventManager = analyticsEventManager;
        }

        /// <summary>
        /// Creates a new view for each element and shares the provider's service instances with it.
        /// </summary>
        protected override WorkflowElementView<CallMicroflowTask> CreateView(CallMicroflowTask element)
        {
            return new CallMicroflowTaskView(element, iconManager, dialogs, analyticsEventManager);
        }
    }
}
