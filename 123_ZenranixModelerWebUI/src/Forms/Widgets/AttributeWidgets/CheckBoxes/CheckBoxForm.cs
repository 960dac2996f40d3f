/*
 * Properties form for check boxes: the input widget form without the required setting.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.CheckBoxes
{
  class CheckBoxForm : InputWidgetForm<CheckBox>
  {
    public CheckBoxForm(CheckBoxView obj)
      : base(obj)
    {
    }

    protected override bool ShowRequired
    {
      get { return false; }
    }
  }
}
