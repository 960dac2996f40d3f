/*
 * Lays out the property form of input widgets as two tabs. The General tab holds one group box per
 * concern, from data source and label through editability, visibility, validation and events, and
 * the Common tab holds the common controls. Subclasses add more tabs by overriding
 * CollectAdditionalTabs, which runs last, so their tabs follow the two built-in ones.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
  using Zenranix.Modeler.Utility;
  using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
  using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets;
  using Zenranix.Modeler.UIFramework;
  using System.Diagnostics.CodeAnalysis;


  public abstract class InputWidgetForm<TWidget, TWidgetView> : ConditionallyEditableWidgetForm<TWidget, TWidgetView>
    where TWidget : InputWidget
    where TWidgetView : InputWidgetView<TWidget>
  {
    private const string LABEL_LABEL = "Label";

    protected InputWidgetForm(TWidgetView view)
      : base(view)
    {
    }

    public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
    {
      // Group boxes appear in the order of the calls below, so reordering these lines reorders the
      // sections on the General tab.
      TabControlSpec tabControl = grp.AddTabControl();
      TabPageSpec generalTab = tabControl.AddTabPage(GENERAL_LABEL);
      TabPageSpec commonTab = tabControl.AddTabPage(COMMON_LABEL);

      CollectGeneralControls(generalTab.AddGroupBox(GENERAL_LABEL));
      CollectDataSourceControls(generalTab.AddGroupBox(DATASOURCE_LABEL));
      CollectLabelControls(generalTab.AddGroupBox(LABEL_LABEL));
      CollectFormattingControls(generalTab.AddGroupBox(FORMATTING_LABEL));
      CollectEditabilityControls(generalTab.AddGroupBox(EDITABILITY_LABEL));
      CollectVisibilityControls(generalTab.AddGroupBox(VISIBILITY_LABEL));
      CollectValidationControls(generalTab.AddGroupBox(VALIDATION_LABEL));
      CollectEventsControls(generalTab.AddGroupBox(EVENTS_LABEL));

      CollectCommonControls(commonTab.AddGroupBox(COMMON_LABEL));

      CollectAdditionalTabs(tabControl);
    }

    protected virtual void CollectAdditionalTabs(TabControlSpec tabControl)
    {
    }

    private void CollectLabelControls(IGroup grp)
    {
      grp.AddRadioButtonsBool("Show label", "Yes", "No", false)
        .Get(() => this.Element.ShowLabel)
        .Set(v => this.Element.ShowLabel = v);

      // The caption box depends on ShowLabel as it is read while the controls are collected; with
      // ShowLabel false, no caption control is built.
      if (this.Element.ShowLabel)
      {
        grp.AddTextBox("Label caption")
          .Get(() => this.Element.Label)
          .Set(s => this.Element.Label = s);
      }
    }
  }
}
