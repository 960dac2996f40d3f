/*
 * Supplies the editor view for a call-workflow activity, with a properties form and two
 * context-menu actions. One opens the referenced workflow, and the other picks a different one
 * through CallWorkflowActivityForm.SelectWorkflow. CallWorkflowActivityViewProvider hands its
 * injected icon and analytics services to each view it creates.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.View;
using Zenranix.Modeler.Workflows.View.ViewModel;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    /// <summary>
    /// View for a single CallWorkflowActivity; it keeps only the icon manager, and the base class
    /// receives the analytics manager.
    /// </summary>
    public class CallWorkflowActivityView : WorkflowActivityView<CallWorkflowActivity>, IContextMenu
    {
        private readonly IIconManager iconManager;

        public CallWorkflowActivityView(CallWorkflowActivity element, IIconManager iconManager, IAnalyticsEventManager analyticsEventManager) : base(element, analyticsEventManager)
        {
            this.iconManager = iconManager;
        }

        public override IDocumentObjectForm GetProperties()
        {
            return new CallWorkflowActivityForm(Element);
        }

        /// <summary>
        /// Builds the menu from the element's current WorkflowId; editor and click location are
        /// ignored.
        /// </summary>
        public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            string text = "Go to workflow";
            if (Element.WorkflowId != null)
            {
                // Appends the referenced workflow's full name to the label when an identifier is
                // set.
                text += $" ({Element.WorkflowId.FullName})";
            }
            return new List<MenuItemModel>
            {
                new ActionMenuItemModel(text, delegate
                {
                    // Reads the identifier again at click time and resolves it against the
                    // element, so the workflow opened is whatever the identifier points to then.
                    WorkflowIdentifier workflowId = Element.WorkflowId;
                    if (!(workflowId == null))
                    {
                        DocumentUtil.Edit(workflowId.Resolve(Element));
                    }
                }, iconManager.GetIcon(typeof(Workflow)), null, Keys.None, Element.WorkflowId != null),
                new ActionMenuItemModel("Select workflow…", delegate
                {
                    // Passes the current workflow as the picker's initial selection; a cancelled
                    // picker leaves HasValue false and changes nothing.
                    SelectorResult<Workflow> selectorResult = CallWorkflowActivityForm.SelectWorkflow(Element, Element.Workflow);
                    if (selectorResult.HasValue)
                    {
                        UndoManager.PropDo(Element, "workflow", delegate
                        {
                            // Assigns the picked workflow inside an undoable property change named
                            // "workflow"; a result with no workflow assigns null.
                            base.Element.Workflow = selectorResult.Value;
                        });
                    }
                }),

            };
        }
    }

    /// <summary>
    /// Registered as a service so the editor can find the view factory for CallWorkflowActivity
    /// elements.
    /// </summary>
    [Service]
    public class CallWorkflowActivityViewProvider : WorkflowElementViewProvider<CallWorkflowActivity>
    {
        private readonly IIconManager iconManager;
        private readonly IAnalyticsEventManager analyticsEventManager;

        public CallWorkflowActivityViewProvider(IIconManager iconManager, IAnalyticsEventManager analyticsEventManager)
        {
            this.iconManager = iconManager;
            this.analyticsEventManager = analyticsEventManager;
        }

        protected override WorkflowElementView<CallWorkflowActivity> CreateView(CallWorkflowActivity element)
        {
            return new CallWorkflowActivityView(element, iconManager, analyticsEventManager);
        }
    }
}
