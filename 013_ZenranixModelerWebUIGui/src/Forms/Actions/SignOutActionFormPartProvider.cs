/*
 * Creates sign-out actions for a container and reports a weight of 110; no form part or task
 * overrides are defined here.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Gui.Forms.Actions;

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
  [Service]
  public class SignOutActionFormPartProvider : ActionFormPartProvider<SignOutClientAction>
  {
    public override int Weight
    {
      get { return 110; }
    }

    protected override SignOutClientAction CreateAction(IActionContainer container)
    {
      return new SignOutClientAction(container);
    }
  }
}
