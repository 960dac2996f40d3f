using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Gui.Forms.Actions;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions
{
  internal class OpenPageClientActionFormPart : IClientActionFormPart
  {
    private readonly OpenPageClientAction action;
    private readonly CanClosePagesFormPart canClosePagesFormPart;

    public OpenPageClientActionFormPart(OpenPageClientAction action)
    {
      this.action = action;
      this.canClosePagesFormPart = new CanClosePagesFormPart(action);
    }

    public void CollectControls(IGroup group)
    {
      PageSettingsUtil.CollectControls(this.action.PageSettings, group, "Page", true);

      if (this.action.EntityId != null)
      {
        group.AddTextBoxAndButton("Pages for specialization", "Edit...", () => EditFormBindings(this.action), true, false)
          .Get(() => this.action.FormsForSpecializationsString);
      }
      else
      {
        // Without an entity, specialization pages have no meaning, so they are cleared; JustDo
        // makes this change while controls are being collected.
        UndoManager.JustDo(this.action, this.action.ClearSpecializations);
      }

      if (this.action.InsideNativeDocument())
      {
        this.canClosePagesFormPart.CollectCloseBeforeOpenControls(group);
      }
    }

    internal static void EditFormBindings(OpenPageClientAction action)
    {
      // The transaction returns whether the dialog ended with OK, which decides if the edit is
      // kept.
      action.TransactionDo("edit pages for specializations", () =>
      {
        // If the stored specializations no longer fit the current entity, they are cleared before
        // the dialog opens and the user is told why.
        if (!action.CheckSpecializations())
        {
          action.ClearSpecializations();
          Dialogs.Info("The specializations have been cleared because the entity was changed.");
        }
        using (var formsForSpecializationsForm = new Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.FormsForSpecializationsForm(action.EntityId.Resolve(action), action))
        {
          return formsForSpecializationsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK;
        }
      });
    }
  }
}
