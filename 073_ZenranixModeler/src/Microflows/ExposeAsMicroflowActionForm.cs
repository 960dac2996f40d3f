/*
 * Supplies the "Expose as microflow action" tab for a microflow. It points the shared
 * exposed-action form at the microflow's MicroflowActionInfo property and gives it the explanatory
 * text.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.Microflows
{
  [Service]
  public class ExposeAsMicroflowActionForm : ExposedActionForm
  {
    public override string Name { get => "Expose as microflow action"; }
    public override float Weight => 1f;
    
    /// <summary>
    /// The pointer reads and writes the microflow property directly, so the base form's checkbox
    /// sets it to null or to a new info object, and that change lands on the microflow itself.
    /// </summary>
    protected override Pointer<CodeActions.MicroflowActionInfo> GetActionInfo(Microflow microflow)
    {
      return PointerUtil.New<CodeActions.MicroflowActionInfo>(
        () => microflow.MicroflowActionInfo,
        v => microflow.MicroflowActionInfo = v);
    }

    protected override string GetInformationText(Microflow microflow)
    {
      return
        $"Exposing this {microflow.Type()} will make it appear in the Toolbox window when editing a microflow, in the category you choose. " +
        $"When this action is used in a microflow, it will show the provided caption and icon.";
    }
  }
}
