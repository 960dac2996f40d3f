/*
 * Form part for the close-page action that creates a CanClosePagesFormPart for the action and
 * passes each group to it to add the close controls.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Actions;

namespace Zenranix.Modeler.WebUI.Gui.Forms.Actions {
  public class ClosePageClientActionFormPart : IClientActionFormPart {
    private readonly CanClosePagesFormPart canClosePagesFormPart;

    public ClosePageClientActionFormPart(ClosePageClientAction action) {
      this.canClosePagesFormPart = new CanClosePagesFormPart(action);
    }

    public void CollectControls(IGroup group) {
      this.canClosePagesFormPart.CollectCloseControls(group);
    }
  }
}
