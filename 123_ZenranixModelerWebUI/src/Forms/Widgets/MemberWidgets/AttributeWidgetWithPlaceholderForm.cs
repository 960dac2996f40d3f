/*
 * Adds a placeholder text box to the general controls of attribute-widget forms, ahead of the base
 * class's general controls.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets
{
  public abstract class AttributeWidgetWithPlaceholderForm<TWidget> : AttributeWidgetForm<TWidget> where TWidget : AttributeWidgetWithPlaceholder
  {
    protected AttributeWidgetWithPlaceholderForm(TWidget element) : base(element)
    {
    }

    protected override void CollectGeneralControls(IGroup grp)
    {
      // Reads and writes Placeholder directly on the widget.
      grp.AddTextBox("Placeholder text").Get(() => Element.Placeholder).Set(v => Element.Placeholder = v);
      base.CollectGeneralControls(grp);
    }
  }
}
