/*
 * Registered as a service, this makes the open-user-task page action available with weight 140. It
 * only overrides action creation, which builds a new OpenUserTaskClientAction in the given
 * container, so the form part and tasks come from the base ActionFormPartProvider.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.Pages.Actions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Gui.Forms.Actions;

namespace Zenranix.Modeler.Workflows.View.Pages.Actions
{
    [Service]
    public class OpenUserTaskActionFormPartProvider : ActionFormPartProvider<OpenUserTaskClientAction>
    {
        public override int Weight { get { return 140; } }

        protected override OpenUserTaskClientAction CreateAction(IActionContainer container)
        {
            return new OpenUserTaskClientAction(container);
        }
    }
}
