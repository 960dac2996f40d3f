/*
 * Creates sync actions for a container and reports a weight of 100; no form part or task overrides
 * are defined here.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Gui.Forms.Actions;

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
  [Service]
  public class SyncActionFormPartProvider : ActionFormPartProvider<SyncClientAction>
  {
    public override int Weight
    {
      get { return 100; }
    }

    protected override SyncClientAction CreateAction(IActionContainer container)
    {
      return new SyncClientAction(container);
    }
  }
}
