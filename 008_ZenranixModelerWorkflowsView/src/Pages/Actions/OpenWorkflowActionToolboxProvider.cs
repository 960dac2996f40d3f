/*
 * Registered as a service, this puts a "Show workflow admin page button" into the page toolbox
 * with weight 50 and the workflow button icons. CreateButton makes an action button in the given
 * container. Inside one undo step on that button it then sets the caption and attaches a new
 * OpenWorkflowClientAction.
 */
using System.Drawing;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Pages.Actions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Gui.Forms.Actions;
using Eto.Drawing;

namespace Zenranix.Modeler.Workflows.View.Pages.Actions
{
    [Service]
    public class OpenWorkflowActionToolboxProvider : ActionButtonToolbarProvider<OpenWorkflowClientAction>
    {
        public override int Weight { get { return 50; } }
        public override string ToolboxCaption { get { return "Show workflow admin page button"; } }
        public override System.Drawing.Image LegacyIcon { get { return Icons.ButtonWorkflow; } }
        public override Eto.Drawing.Image Icon { get { return EtoIcons.ButtonWorkflow; } }

        public override ActionButton CreateButton(IWidgetContainer container, IDocumentObject documentObject)
        {
            // The button and its caption text both use the project's default language code.
            var languageCode = container.GetProject().Settings.LanguageSettings.DefaultLanguageCode;
            var button = new ActionButton(container, languageCode);
            UndoManager.JustDo(button, () =>
            {
                button.Caption.SetTemplate(new Text(null, languageCode, "Show admin page"));
                // The action is created with the button as its container, so the button owns it.
                button.Action = new OpenWorkflowClientAction(button);
            });
            return button;
        }
    }
}
