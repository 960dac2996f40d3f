/*
 * Builds the controls for a create-object action: an entity-path selector, the page-settings
 * controls, and, only when the action is inside a native document, the close-before-open controls
 * from a CanClosePagesFormPart.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions {
  public class CreateObjectClientActionFormPart : IClientActionFormPart {
    private readonly CreateObjectClientAction action;
    private readonly CanClosePagesFormPart canClosePagesFormPart;

    public CreateObjectClientActionFormPart(CreateObjectClientAction action) {
      this.action = action;
      this.canClosePagesFormPart = new CanClosePagesFormPart(action);
    }

    public void CollectControls(IGroup group) {
      // The selector shows the stored entity reference as a path and converts a chosen path back
      // into a reference, so clearing the selection sets EntityRef to null.
      group.AddSelector<EntityPath>("Entity (path)",
        (path) => ClientActionUtil.SelectEntityPath(this.action, path))
        .Get(() => this.action.EntityRef?.ToPath())
        .Set(v => this.action.EntityRef = v?.ToRef(null));
      PageSettingsUtil.CollectControls(this.action.PageSettings, group, null, false);
      if (this.action.InsideNativeDocument()) {
        this.canClosePagesFormPart.CollectCloseBeforeOpenControls(group);
      }
    }
  }
}
