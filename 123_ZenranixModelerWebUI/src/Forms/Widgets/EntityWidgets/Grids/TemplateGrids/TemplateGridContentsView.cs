/*
 * Lays out and paints a template grid's contents in the form editor as side-by-side columns, with
 * a gray note below when the grid has more rows than are shown. Child widgets are sized for one
 * column, then repainted at each further column's offset and shaded. CalculateSize must run before
 * SetPreferredHeight and Paint, because they read the width and note height it stores.
 */
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids
{
  internal class TemplateGridContentsView : WidgetContainerViewHelper, IViewHelper
  {
    static readonly int MARGIN = DpiUtil.DpiAware(5);
    static readonly int DROP_ZONE_HEIGHT = DpiUtil.DpiAware(20);
    static readonly int MESSAGE_X_OFFSET = DpiUtil.DpiAware(8);
    static readonly Font MESSAGE_FONT = StyleSheet.SmallFont;

    readonly TemplateGrid grid;

    /// <summary>
    /// Both are zero until CalculateSize runs; contentWidth spans every column.
    /// </summary>
    int contentWidth;
    int messageHeight;

    public TemplateGridContentsView(TemplateGridView view, ref int index)
      : base(view, view.Element.Contents, view.Element.Contents.Widgets, ref index, view.RenderCompact, DROP_ZONE_HEIGHT, MARGIN, false)
    {
      grid = view.Element;
    }

    string ExtraRowText
    {
      get
      {
        // With 4 rows this gives "(3 more rows)"; with 2 rows it gives the singular text.
        var extraRows = grid.NumberOfRows - 1;

        return extraRows == 1
          ? "(One more row)"
          : "(" + extraRows + " more rows)";
      }
    }

    private void PaintGridAtLocation(Graphics graphics, Point offset)
    {
      // Undoing the shift afterwards keeps later drawing, like the row note, in the original
      // coordinates.
      graphics.TranslateTransform(offset.X, offset.Y);

      foreach (var childView in GetChildren())
      {
        FormEditorControl.PaintElement(graphics, childView);
      }

      graphics.TranslateTransform(-offset.X, -offset.Y);
    }

    private void DrawMoreRowsThanShownMessage(Graphics graphics)
    {
      if (grid.NumberOfRows > 1)
      {
        // Bottom minus messageHeight is the top of the strip that Rectangle adds below the cells.
        graphics.DrawString(ExtraRowText, MESSAGE_FONT, Brushes.Gray, Rectangle.X + MESSAGE_X_OFFSET, Rectangle.Bottom - messageHeight);
      }
    }
    
    private int GetColumnWidth(int availableWidth)
    {
      // Integer division: with MARGIN 5, a width of 320 and 3 columns give (320 - 5) / 3 - 5 =
      // 100.
      return (availableWidth - MARGIN) / grid.NumberOfColumns - MARGIN;
    }

    public override void Paint(Graphics graphics)
    {
      // This is the stride between columns; with a single column the loop below paints nothing
      // extra.
      var widthOfContents = GetColumnWidth(Rectangle.Width) + MARGIN;

      base.Paint(graphics);

      foreach (var i in Enumerable.Range(1, grid.NumberOfColumns - 1))
      {
        PaintGridAtLocation(graphics, new IntVector2(widthOfContents * i, 0));
      }
      DrawMoreRowsThanShownMessage(graphics);
      // The overlay starts 2 px past the first column and covers only the cells' height, so the row
      // note below stays unshaded and the first cell stays clear.
      graphics.FillRectangle(FormCallViewHelper.OVERLAY_BRUSH, new Rectangle(Rectangle.X + widthOfContents + 2, Rectangle.Y, Rectangle.Width - widthOfContents - 2, height));
    }

    public override Rectangle Rectangle
    {
      get
      {
        return new Rectangle(location, new Size(contentWidth, height + messageHeight));
      }
    }
    #region Implementation of IViewHelper

    void IViewHelper.CalculateSize(Graphics graphics, int maxWidth)
    {
      var availableWidth = GetColumnWidth(maxWidth);
      
      // Children lay out for one column plus a margin on each side: 110 in the GetColumnWidth
      // example.
      CalculateSize(graphics, availableWidth + (2 * MARGIN));

      contentWidth = maxWidth;
      messageHeight = grid.NumberOfRows > 1 ? (int) graphics.MeasureString(ExtraRowText, MESSAGE_FONT).Height : 0;
    }

    public override void SetPreferredHeight(int preferredHeight)
    {
      // The note strip is taken off first, so a preferred 120 with a 15-pixel note leaves 105 for
      // the cells.
      var heightPerGrid = preferredHeight - messageHeight;

      base.SetPreferredHeight(heightPerGrid);
    }

    #endregion
  }
}
