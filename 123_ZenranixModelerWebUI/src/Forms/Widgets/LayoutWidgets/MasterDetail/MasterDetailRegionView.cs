/*
 * Designer view for one region. It draws a 16-pixel header bar with the subclass's caption, above
 * a MaybeWidgetViewHelper that lays out the region's widget. Size calculation, placement and
 * height requests are passed to the helper, offset by the header height, and the reported sizes
 * add that height back. Listing and deleting children also go through the helper, and undo uses
 * the region's undo manager.
 */
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.MasterDetail
{
  internal abstract class MasterDetailRegionView<T> : FormsElementView<T>, ICanGrowVertically, IDeterminesHeight, IFormsView, IView, IDescribable, IFormsContainerView, IContainerView, IUndoManagerProvider where T : MasterDetailRegion
  {
    private const int EMPTY_CONTENT_HEIGHT = 150;
    /// <summary>
    /// Every offset below uses the literal 16, which matches this constant. Changing one without
    /// the others misaligns the header and the content.
    /// </summary>
    private const int HEADER_HEIGHT = 16;
    private static readonly Font HEADER_FONT = new Font("Verdana", 8f);
    private readonly MaybeWidgetViewHelper viewHelper;

    protected abstract string HeaderTitle { get; }

    /// <summary>
    /// Changes made through the region's view are recorded in its region's undo history.
    /// </summary>
    public UndoManager GetUndoManager()
    {
      return this.Element.GetUndoManager();
    }

    int IFormsView.Width
    {
      get
      {
        return this.Width;
      }
      set
      {
        this.Width = value;
      }
    }

    int IFormsView.Height
    {
      get
      {
        return this.Height;
      }
      set
      {
        this.Height = value;
      }
    }

    protected MasterDetailRegionView(MasterDetailView container, T element)
      : base(container, element)
    {
      int currentDepth = 0;
      // The helper reads and writes the region's widget through a getter and setter pointer, so
      // changes made in the designer go through the Widget setter and its PostSetWidget hook.
      // RenderCompact is taken from the parent MasterDetailView.
      this.viewHelper = new MaybeWidgetViewHelper(this, PointerUtil.New<Widget>(() => this.Element.Widget, w => this.Element.Widget = w), ref currentDepth, container.RenderCompact, 5, 150, new Color(), false, false);
    }

    public Size CalculateSizeInner(Graphics graphics, int maxWidth)
    {
      this.viewHelper.CalculateSize(graphics, maxWidth);
      // The width is always the full maxWidth. The height is the header plus the helper's height,
      // for example 16 + 150 = 166.
      return new Size(maxWidth, 16 + this.viewHelper.Rectangle.Height);
    }

    public override void SetLocation(Graphics graphics, Point _location)
    {
      base.SetLocation(graphics, _location);
      // The content starts directly below the header bar.
      this.viewHelper.SetLocation(graphics, new Point(this.Rectangle.X, this.Rectangle.Y + 16));
    }

    public void SetPreferredHeight(int preferredHeight)
    {
      // The header height is subtracted before asking the helper and added back afterwards. For
      // example, a request of 200 gives the helper 184, and this view then takes 16 plus the
      // height the helper settled on.
      this.viewHelper.SetPreferredHeight(preferredHeight - 16);
      this.Height = this.viewHelper.Rectangle.Height + 16;
    }

    public override void Paint(Graphics graphics)
    {
      // The header band is the top 16 pixels of the view, filled with a vertical gradient from
      // white to the table header colour and then outlined.
      Rectangle rect = new Rectangle(this.Rectangle.X, this.Rectangle.Y, this.Rectangle.Width, 16);
      GraphicsUtil.FillRectangleGradient(graphics, rect, Color.White, TableViewUtil.HEADER_COLOR, LinearGradientMode.Vertical);
      graphics.DrawRectangle(FormsDraw.LinePen, rect);
      graphics.DrawString(this.HeaderTitle, MasterDetailRegionView<T>.HEADER_FONT, Brushes.DimGray, (RectangleF) rect, TableColumnView.WIDTH_STRING_FORMAT);
      // Outlines the content area below the header, using the helper's height.
      graphics.DrawRectangle(FormsDraw.LinePen, new Rectangle(this.Rectangle.X, this.Rectangle.Y + 16, this.Rectangle.Width, this.viewHelper.Height));
    }

    public IEnumerable<IView> GetChildren(bool onlyVisible)
    {
      return this.viewHelper.GetChildren();
    }

    public IView DeleteChild(IMoveableView childView)
    {
      return this.viewHelper.RemoveChild(childView);
    }
  }
}
