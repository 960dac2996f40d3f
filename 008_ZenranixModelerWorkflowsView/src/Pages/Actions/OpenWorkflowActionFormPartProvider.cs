/*
 * Registered as a service, this wires the open-workflow page action into the page editor. It
 * creates the action, supplies OpenWorkflowClientActionFormPart for its properties, and registers
 * two tasks under a "workflowSettings" category. The page document type comes in through the
 * constructor and is used both by the form part and by the page selection task. The icon manager
 * supplies the icon for the go-to task.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Workflows.Pages.Actions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Gui.Forms.Actions;
using System.Windows.Forms;

namespace Zenranix.Modeler.Workflows.View.Pages.Actions
{
    [Service]
    public class OpenWorkflowActionFormPartProvider : ActionFormPartProvider<OpenWorkflowClientAction>
    {
        private readonly IPageDocumentType pageDocumentType;
        private readonly IIconManager iconManager;

        public OpenWorkflowActionFormPartProvider(IPageDocumentType pageDocumentType, IIconManager iconManager)
        {
            this.pageDocumentType = pageDocumentType;
            this.iconManager = iconManager;
        }

        public override int Weight { get { return 130; } }

        protected override OpenWorkflowClientAction CreateAction(IActionContainer container)
        {
            return new OpenWorkflowClientAction(container);
        }

        protected override IClientActionFormPart CreateFormPart(OpenWorkflowClientAction action)
        {
            return new OpenWorkflowClientActionFormPart(action, pageDocumentType);
        }

        protected override void RegisterTasks(TaskRegistry registry, OpenWorkflowClientAction action, bool omitActionName)
        {
            registry.RegisterCategory("workflowSettings", 10);

            // The caption adds the page name when a default page is set, e.g. "Go to admin page
            // (Overview)". The task is enabled only while DefaultPage is not null; otherwise it
            // carries the message "No valid admin page selected".
            registry.RegisterAction("Go to admin page" + (action.DefaultPage == null ? "" : " (" + action.DefaultPage.Name + ")"), () => DocumentUtil.Edit(action.DefaultPage), "workflowSettings",
                        Result.Conditional(action.DefaultPage != null, "No valid admin page selected"),
                        image: iconManager.GetLegacyIcon(typeof(Page), IconSize.Small),
                        shortcutKeys: Keys.None);


            registry.RegisterAction("Select admin page…", () =>
            {
                // This reuses the same selector as the form part, so both paths offer the same
                // page choice and the same option to create a new page.
                var result = OpenWorkflowClientActionFormPart.SelectPage(action, action.DefaultPage, pageDocumentType);
                // If the selector returns no value the action stays unchanged; a chosen page is
                // assigned in an undo step named "select admin page".
                if (!result.HasValue)
                    return;
                UndoManager.Do(action, "select admin page",
                               () => action.DefaultPage = result.Value);
            }, "workflowSettings");
        }

    }
}
