// The dialog of the "Edit action" task (ActionBase.RegisterTasks), written from its caller: it is given the
// container and shows the controls of the action the container holds.
using System.Linq;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    public class ActionEditForm : DefaultFormSpec
    {
        private readonly IActionContainer container;

        public ActionEditForm(IActionContainer container)
        {
            this.container = container;
        }

        public override string Title => "Edit Action";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            container.GetAllStorageObjects<ActionBase>().FirstOrDefault(a => a.Container == container)?.CollectControls(grp);
        }
    }
}
