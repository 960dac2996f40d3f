/*
 * Builds the editability controls of a widget's property form, including a conditional option
 * whose condition is edited through the view. In an editable context it adds two "Editable" radio
 * groups, one for each target, and a read-only condition box with an Edit button. Outside such a
 * context it shows only a fixed "Never (inherited)" choice.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
  using System;
  using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
  using Zenranix.Modeler.Utility;
  using Zenranix.Modeler.UIFramework;
  using Zenranix.Modeler.WebUI.Forms.Common;
  using System.Linq;

  public abstract class ConditionallyEditableWidgetForm<TWidget, TWidgetView> : ConditionallyVisibleWidgetForm<TWidget, TWidgetView>
    where TWidget : ConditionallyEditableWidget
    where TWidgetView : ConditionallyEditableWidgetView<TWidget>
  {
    protected ConditionallyEditableWidgetForm(TWidgetView view)
      : base(view)
    {
    }

    protected override void CollectEditabilityControls(IGroup grp)
    {
      if (EditableUtil.IsInEditableContext(this.Element))
      {
        grp.AddRadioButtonsEnum<EditableEnum>("Editable", false)
          .Get(() => this.Element.Editable)
          .Set(v =>
            {
              this.Element.Editable = v;
              // In the model assistant the choice is stored at once, and any value other than
              // Conditional drops the stored condition settings, so a non-conditional widget keeps
              // none.
              if (v != EditableEnum.Conditional)
              {
                this.Element.ConditionalEditabilitySettings = null;
              }
            })
          .Target(Target.ModelAssistant);

        grp.AddRadioButtonsEnum<EditableEnum>("Editable", false)
          .Get(() => this.Element.Editable)
          .Set(v =>
            {
              // In Studio, picking Conditional stores nothing here: it opens the condition editor
              // through the view and returns, leaving Editable as it was.
              if (v == EditableEnum.Conditional)
              {
                view.EditCondition();
                return;
              }

              this.Element.Editable = v;
              this.Element.ConditionalEditabilitySettings = null;
            })
          .Target(Target.Studio)
          .DefaultValue(EditableEnum.Always);

        grp.AddTextBoxAndButton("Condition", "Edit...", new Action(view.EditCondition), readOnly: true)
          .Get(() => string.Concat(this.Element.ConditionalEditabilitySettings))
          .Validate(() => this.Element.Editable != EditableEnum.Conditional || this.Element.ConditionalEditabilitySettings != null
            ? null
            : Validation.BlockingError("Please configure the condition or set the editability to 'Default' or 'Never'."));
      }
      else
      {
         // The only choice is false, captioned as inherited, and no setter is given, so the value
         // cannot be changed here.
         grp.AddRadioButtons(
          "Editable",
          new[] { false },
          _ => "Never (inherited)"
          ).Get(() => false)
          .DefaultValue(false);
      }
    }
  }
}
