namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
  using Zenranix.Modeler.UIFramework;
  using Zenranix.Modeler.WebUI.Forms.Common;

  /// <summary>
  /// The widget form made from the element alone (the forms the form registry makes); the form
  /// opened from a widget view is WidgetForm&lt;TWidget, TWidgetView&gt; below.
  /// </summary>
  public abstract class WidgetForm<TWidget> : CommonForm<TWidget>
    where TWidget : Widget
  {
    readonly NamedElementFormPart namedElementFormPart;

    protected WidgetForm(TWidget element)
      : base(element)
    {
      namedElementFormPart = new NamedElementFormPart(element);
    }

    /// <summary>
    /// The tab index control appears only for widgets that report HasTabIndex; class and style
    /// always appear.
    /// </summary>
    protected override void CollectCommonControls(IGroup grp)
    {
      CollectCommonControls(grp, this.Element.HasTabIndex, true);
    }

    protected void CollectCommonControls(IGroup grp, bool showTabIndex, bool showClassAndStyle)
    {
      namedElementFormPart.CollectControls(grp);

      if (showClassAndStyle)
      {
        CollectThemableControls(grp, this.Element);
      }

      if (showTabIndex)
      {
        // Range is -1 to 65535 in steps of 1, with 0 as the default.
        grp.AddNumericUpDown("Tab index", -1, 65535, 1)
          .Get(() => this.Element.TabIndex)
          .Set(v => this.Element.TabIndex = v)
          .DefaultValue(0);
      }
    }

    /// <summary>
    /// Base validation runs first; the name part is only consulted when it passes, and either
    /// failure keeps the dialog open.
    /// </summary>
    public override bool OnOKPressed()
    {
      if (!base.OnOKPressed())
      {
        return false;
      }
      return namedElementFormPart.OnOKPressed();
    }
  }

  public abstract class WidgetForm<TWidget, TWidgetView> : WidgetForm<TWidget>
    where TWidget : Widget
    where TWidgetView : WidgetView<TWidget>
  {
    protected readonly TWidgetView view;

    protected WidgetForm(TWidgetView view)
      : base(view.Element)
    {
      this.view = view;
    }

    /// <summary>
    /// For the forms the form registry makes from the element alone; such a form has no view.
    /// </summary>
    protected WidgetForm(TWidget element)
      : base(element)
    {
    }
  }
}
