using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    public static class ActionContainerUtil
    {
        /// <summary>
        /// Checks the runtime type of <paramref name="obj"/> and sets the appropriate type of action to this action container
        /// Supported types: Page, Microflow, Nanoflow
        /// </summary>
        public static void DropPageOrMicroflowOrNanoflow(this IActionContainer actionContainer, object obj)
        {
            switch (obj)
            {
                case Page page:
                    // Actions refer to the target by identifier rather than holding the document
                    // object.
                    actionContainer.Action = new OpenPageClientAction(actionContainer, page.Identifier); break;
                case Microflow microflow:
                    actionContainer.Action = new CallMicroflowClientAction(actionContainer, microflow.Identifier); break;
                case Nanoflow nanoflow:
                    actionContainer.Action = new CallNanoflowClientAction(actionContainer, nanoflow.Identifier); break;
            }
        }
    }
}
