/*
 * Fills in a page generated from the user-task template. It takes the outermost data view, meaning
 * one not nested in another data view, and the first data view inside it. The outer view is bound
 * to the user task instance, and the inner view to the workflow context entity reached through the
 * task's workflow instance. The "inputs" placeholder is then swapped for a generated editor of
 * that entity, and the "buttons" placeholder for outcome buttons. Pages without the nested pair
 * are left unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.Pages.Actions;

namespace Zenranix.Modeler.Workflows.View.Pages
{
    public static class UserTaskPageGenerator
    {
        public static void DecoratePage(Page page, UserTask task)
        {
            var outerView = page.GetAllStorageObjects<DataView>().FirstOrDefault(dv => dv.FindContaining<DataView>() == null);
            var innerView = outerView?.GetAllStorageObjects<DataView>().FirstOrDefault(dv => dv != outerView);
            if (innerView == null)
            {
                return;
            }
            // The workflow's own context entity takes precedence; only when it has none is the
            // module's generic workflow context entity resolved relative to the task.
            var entity = task.GetWorkflow().ContextEntity ?? WorkflowModuleIdentifiers.WorkflowContextInstance.Resolve<IEntity>(task);
            outerView.DataSource = new DataViewSource(outerView, new RootEntityPath(WorkflowModuleIdentifiers.WorkflowUserTaskInstance));
            // The path has two steps: from the task to its workflow instance, then from that
            // instance to the context entity chosen above.
            innerView.DataSource = new DataViewSource(innerView, new StepsEntityPath(new EntityPathStep(WorkflowModuleIdentifiers.WorkflowTaskToWorkflowInstance, WorkflowModuleIdentifiers.WorkflowInstance), new EntityPathStep(WorkflowModuleIdentifiers.WorkflowInstanceToWorkflowContext, entity.Identifier)));
            var inputPlaceholder = innerView.GetAllStorageObjects<TemplatePlaceholder>().FirstOrDefault(p => p.Type == "inputs");
            if (inputPlaceholder != null)
            {
                var widgets = new List<Widget>();
                DataViewGenerator.GenerateEntityEditor(entity, inputPlaceholder.Container, widgets);
                inputPlaceholder.Container.ReplaceChild(inputPlaceholder, widgets);
            }
            innerView.GetAllStorageObjects<TemplatePlaceholder>().FirstOrDefault(p => p.Type == "buttons")?.
                Container.ReplaceChild(innerView.GetAllStorageObjects<TemplatePlaceholder>().FirstOrDefault(p => p.Type == "buttons"),
                    CreateOutcomeButtons(innerView.GetAllStorageObjects<TemplatePlaceholder>().FirstOrDefault(p => p.Type == "buttons").Container, task));
        }

        private static IEnumerable<ActionButton> CreateOutcomeButtons(IWidgetContainer container, UserTask task)
        {
            // The fixed caption applies only with zero or one outcome. With two or more outcomes
            // this is null, so each button shows its own outcome value.
            string outcomeCaption = task.Outcomes.Count <= 1 ? "Complete task" : null;
            if (!task.Outcomes.Any())
            {
                // With no outcomes, a single "Complete task" button is produced, and it carries no
                // action.
                yield return new ActionButton(container, outcomeCaption, outcomeCaption);
            }

            foreach (var outcome in task.Outcomes)
            {
                yield return CreateOutcomeButton(container, outcome, outcomeCaption);
            }
        }

        private static ActionButton CreateOutcomeButton(IWidgetContainer container, UserTaskOutcome outcome, string caption = null)
        {
            // Each button sets the task outcome to the outcome's value. For example, an outcome
            // "Approved" among several gives a button captioned "Approved" that sets "Approved".
            return new ActionButton(container, caption ?? outcome.Value, caption ?? outcome.Value) { Action = new SetTaskOutcomeClientAction((IActionContainer)null) { OutcomeValue = outcome.Value } };
        }
    }
}
