/*
 * Adds a form layer for widgets that can be shown conditionally. The shared conditional-visibility
 * helper fills the visibility group from the element, and the override is sealed so subclasses
 * cannot replace it.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
  using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
  using Zenranix.Modeler.UIFramework;

  public abstract class ConditionallyVisibleWidgetForm<TWidget, TWidgetView> : WidgetForm<TWidget, TWidgetView>
    where TWidget : ConditionallyVisibleWidget
    where TWidgetView : ConditionallyVisibleWidgetView<TWidget>
  {
    protected ConditionallyVisibleWidgetForm(TWidgetView view)
      : base(view)
    {
    }

    protected ConditionallyVisibleWidgetForm(TWidget element)
      : base(element)
    {
    }

    protected sealed override void CollectVisibilityControls(IGroup grp)
    {
      ConditionalVisibilitySettingsHelper.CollectControls(grp, this.Element);
    }
  }
}
