/*
 * Draws a vertical flow in the form editor by handing layout, placement and the child views to a
 * helper built over the flow's widget list. The helper gets insert and remove delegates that act
 * through the model element, so edits made in the view change the VerticalFlow itself. The view
 * cannot be selected, is not a tab stop and has no properties form.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.VerticalFlows
{
  using Zenranix.Modeler.Common;
  using Zenranix.Modeler.Utility;
  using Zenranix.Modeler.WebUI.Forms.Elements;
  using System.Drawing;
  using System.Collections.Generic;
  using Zenranix.Modeler.FormEditorControls;
  using Zenranix.Modeler.WebUI.Forms.Common;
  using System.Diagnostics.CodeAnalysis;

  public class VerticalFlowView : WidgetView<VerticalFlow>, IFormsContainerView
  {
    private readonly VerticalFlowViewHelper viewHelper;

    public VerticalFlowView(IFormsContainerView container, VerticalFlow verticalFlow)
      : base(container, verticalFlow)
    {
      // zIndex starts at zero and is passed by reference so the helper can advance it; its final
      // value is not used here.
      var zIndex = 0;
      viewHelper = new VerticalFlowViewHelper(this, verticalFlow.Widgets, ref zIndex, InsertWidget, RemoveWidget, RenderCompact);
    }

    protected override IDocumentObjectForm GetPropertiesFormObject()
    {
      return null;
    }

    public override bool TabStop
    {
      get { return false; }
    }

    public override bool CanBeSelected
    {
      get { return false; }
    }

    void InsertWidget(int index, Widget widget)
    {
      Element.InsertWidget(index, widget);
    }

    void RemoveWidget(Widget widget)
    {
      Element.RemoveChild(widget);
    }

    public override Size CalculateSizeInner(Graphics graphics, int maxWidth)
    {
      viewHelper.CalculateSize(graphics, maxWidth);
      // The helper first computes the layout for the given width, and the size is then read from
      // its rectangle.
      return viewHelper.Rectangle.Size;
    }

    public override void SetPreferredHeight(int preferredHeight)
    {
      viewHelper.SetPreferredHeight(preferredHeight);
      // The helper adjusts to the preferred height, and this view takes the resulting height,
      // which can differ from the one asked for.
      Height = viewHelper.Rectangle.Height;
    }

    public override void SetLocation(Graphics graphics, Point location)
    {
      base.SetLocation(graphics, location);
      // The base location is set first, then the helper places the children from the same point.
      viewHelper.SetLocation(graphics, location);
    }

    #region IFormsContainerView Members

    public IEnumerable<IView> GetChildren(bool onlyVisible)
    {
      // onlyVisible is ignored; the helper's children are returned either way.
      return viewHelper.GetChildren();
    }

    public IView DeleteChild(IMoveableView childView)
    {
      return viewHelper.RemoveChild(childView);
    }

    #endregion
  }
}
