/*
 * Offers a toolbox entry that turns a workflow dropped onto a form into an action button that
 * calls it. CreateButton builds the button and its call-workflow action from the dropped document
 * object. Parameterize lets the user pick a workflow afterwards and retitles the button to match.
 */
using Eto.Drawing;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Gui.Forms.Actions;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.Pages.Actions;

namespace Zenranix.Modeler.Workflows.View.Pages.Actions
{
    [Service]
    public class CallWorkflowActionToolboxProvider : ActionButtonToolbarProvider<CallWorkflowClientAction>
    {
        public override int Weight => 20;

        public override string ToolboxCaption => "Call workflow button";

        public override System.Drawing.Image LegacyIcon => Icons.ButtonWorkflow;

        public override Image Icon => EtoIcons.ButtonWorkflow;

        public override bool CanCreateFor(IFormBase form, IDocumentObject documentObject)
        {
            // Only workflows placed on forms that sit inside a web document qualify; any other
            // object or form is refused.
            return form.InsideWebDocument() && documentObject is Model.Workflow;
        }

        public override ActionButton CreateButton(IWidgetContainer container, IDocumentObject documentObject)
        {
            var workflow = documentObject as Model.Workflow;
            // A null or non-workflow object yields a null caption, so the button falls back to the
            // generic "Call workflow" and "Start workflow" texts.
            var caption = workflow?.Name.DeCamelCase();
            var button = new ActionButton(container, caption ?? "Call workflow", caption ?? "Start workflow");
            button.JustDo(() =>
            {
                // The action stores only the workflow's identifier, which stays null when the
                // dropped object is not a workflow.
                return button.Action = new CallWorkflowClientAction(button)
                {
                    WorkflowId = (documentObject as Model.Workflow)?.Identifier
                };
            });
            return button;
        }

        protected override bool Parameterize(ActionButton button, CallWorkflowClientAction action)
        {
            return button.JustDo(() =>
            {
                var selectorResult = CommonSelectors.SelectDocument(action, action.Workflow);
                if (!selectorResult.HasValue)
                {
                    // Returning false when the selector is cancelled leaves both the action and
                    // the caption as they were.
                    return false;
                }
                action.Workflow = selectorResult.Value;
                var caption = selectorResult.Value?.Name.DeCamelCase();
                if (caption != null)
                {
                    // The caption template is replaced by a single text in the project's default
                    // language, so the button title follows the newly chosen workflow.
                    button.Caption.SetTemplate(new Text(null, button.GetProject().Settings.LanguageSettings.DefaultLanguageCode, caption));
                }
                return true;
            });
        }
    }
}
