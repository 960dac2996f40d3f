/*
 * Provides the save-changes action editor: the provider creates the action and its form part. The
 * form part binds two yes/no choices to the action's ClosePage and SyncAutomatically flags:
 * closing the page, defaulting to yes, and auto-synchronizing, defaulting to no.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Gui.Forms.Actions;

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
  [Service]
  public class SaveChangesActionFormPartProvider : ActionFormPartProvider<SaveChangesClientAction>
  {
    public override int Weight
    {
      get { return 60; }
    }

    protected override SaveChangesClientAction CreateAction(IActionContainer container)
    {
      return new SaveChangesClientAction(container);
    }

    protected override IClientActionFormPart CreateFormPart(SaveChangesClientAction action)
    {
      return new SaveChangesClientActionFormPart(action);
    }
  }

  internal class SaveChangesClientActionFormPart : IClientActionFormPart
  {
    private readonly SaveChangesClientAction action;

    public SaveChangesClientActionFormPart(SaveChangesClientAction action)
    {
      this.action = action;
    }

    public void CollectControls(IGroup grp)
    {
      grp.AddRadioButtonsBool("Close page", "Yes", "No")
        .Get(() => this.action.ClosePage)
        .Set(v => this.action.ClosePage = v)
        .DefaultValue(true);

      // The label added right after this choice explains it, so the two must stay in this order
      // for the text to appear below the auto-synchronize option.
      grp.AddRadioButtonsBool("Auto-synchronize", "Yes", "No")
        .Get(() => this.action.SyncAutomatically)
        .Set(v => this.action.SyncAutomatically = v)
        .DefaultValue(false);
      grp.AddLabel("When inside the offline profile, automatically synchronize objects after save.").IndentControlMargin();
    }
  }
}
