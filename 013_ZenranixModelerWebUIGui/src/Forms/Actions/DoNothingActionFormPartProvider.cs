/*
 * Form part provider for the do-nothing action. It uses every base default and has weight 0, the
 * lowest of the providers shown. EmptyClientActionFormPart is the no-field part that the base
 * class and the close-page provider return.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
  [Service]
  public class DoNothingActionFormPartProvider : ActionFormPartProvider<DoNothingClientAction>
  {
    public override int Weight
    {
      get { return 0; }
    }

    protected override DoNothingClientAction CreateAction(IActionContainer container)
    {
      return new DoNothingClientAction(container);
    }
  }

  internal sealed class EmptyClientActionFormPart : IClientActionFormPart
  {
    public void CollectControls(IGroup grp)
    {
      // no fields
    }
  }
}
