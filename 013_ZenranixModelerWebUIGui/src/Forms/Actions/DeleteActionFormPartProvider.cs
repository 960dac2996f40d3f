/*
 * Provides the editor for delete actions. A new action is created for each container. When the
 * action is entered inside a list widget, its ClosePage flag is switched off. The form then shows
 * a yes/no "Close page" choice that defaults to yes.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Gui.Forms.Actions;

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
  [Service]
  public class DeleteActionFormPartProvider : ActionFormPartProvider<DeleteClientAction>
  {
    public override int Weight
    {
      get { return 90; }
    }

    protected override DeleteClientAction CreateAction(IActionContainer container)
    {
      return new DeleteClientAction(container);
    }

    protected override bool OnEnter(DeleteClientAction action)
    {
      // Entering always succeeds here; the only effect is that a delete action within a list
      // widget starts with ClosePage false instead of prompting anything.
      if (action.FindContaining<IListWidget>() != null)
      {
        action.ClosePage = false;
      }

      return true;
    }

    protected override IClientActionFormPart CreateFormPart(DeleteClientAction action)
    {
      return new DeleteClientActionFormPart(action);
    }
  }

  internal class DeleteClientActionFormPart : IClientActionFormPart
  {
    private readonly DeleteClientAction action;

    public DeleteClientActionFormPart(DeleteClientAction action)
    {
      this.action = action;
    }

    public void CollectControls(IGroup grp)
    {
      grp.AddRadioButtonsBool("Close page", "Yes", "No")
        .Get(() => this.action.ClosePage)
        .Set(v => this.action.ClosePage = v)
        .DefaultValue(true);
    }
  }
}
