/*
 * Shows a pop-up grid where the user picks a table's rows and columns with the mouse or the
 * keyboard. The dropdown dialog hosts the drawable selector and forwards key presses to it. It
 * follows the selector's events: it resizes and moves when the grid grows or changes direction,
 * and it closes with Ok and the chosen size or with Cancel. The selector starts from an anchor
 * point, measures its label, then places itself on screen. It grows right and down, or left and up
 * where space runs out, and in the upward case the label band moves above the grid. Mouse moves
 * and arrow keys grow the grid within a maximum derived from the screen and set the selected size,
 * and each change repaints the control.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.TableSizeSelector;

public sealed class TableSizeSelectorDropDown : TransparentDialog
{
  /// <summary>
  /// Stays None until the selector raises Ok or Cancel or focus is lost; OnLostFocus reads it so
  /// that a later focus loss can't overwrite a result already recorded.
  /// </summary>
  public DialogResult DialogResult { get; private set; } = DialogResult.None;

  /// <summary>
  /// Set only on Ok; after Cancel it keeps its default empty size.
  /// </summary>
  public Size TableSize { get; private set; }

  private TableSizeSelector TableSizeSelector { get; set; }

  public TableSizeSelectorDropDown(Size displaySize, Point location)
  {
    Style = TableSizeSelectorDropDownStyling.DIALOG_STYLE;
    Location = location;

    // The selector's constructor already places itself and raises LocationChanged before the
    // handler below is attached, so the dialog stays at the location passed in until a later
    // placement, starting with the one in OnShown.
    TableSizeSelector = new TableSizeSelector(displaySize, location);
    TableSizeSelector.TableSizeSelectedOk += (_, args) =>
    {
      DialogResult = DialogResult.Ok;
      TableSize = args.NewTableSize;
      Close();
    };
    TableSizeSelector.TableSizeSelectedCancel += (_, _) =>
    {
      DialogResult = DialogResult.Cancel;
      Close();
    };
    // The dialog starts at the selector's calculated size and afterwards follows TableSizeChanged,
    // which only ever reports a larger size.
    Size = new Size(TableSizeSelector.CalcWidth(), TableSizeSelector.CalcHeight());
    TableSizeSelector.TableSizeChanged += (_, args) =>
    {
      Size = args.NewSize;
    };
    TableSizeSelector.LocationChanged += (_, args) =>
    {
      Location = args.NewLocation;
    };
    Content = TableSizeSelector;
  }

  protected override void OnKeyDown(KeyEventArgs e)
  {
    // The selector may raise Ok or Cancel here, which closes the dialog before the base handler
    // runs.
    TableSizeSelector.ProcessKeyPress(e);
    base.OnKeyDown(e);
  }

  protected override void OnLostFocus(EventArgs e)
  {
    // Clicking away counts as Cancel only when no result has been recorded yet.
    if (DialogResult != DialogResult.None)
    {
      return;
    }

    DialogResult = DialogResult.Cancel;
    Close();
  }
}

/// <summary>
/// Draws the grid at a 24-pixel pitch (a 20-pixel cell plus a 4-pixel gap) with a label band that
/// acts as a cancel or confirm button, and reports results through its four events.
/// </summary>
internal class TableSizeSelector : Drawable
{
  private readonly int DISPLAY_CELL_SIZE = 20;

  private readonly int CELL_SPACING = 4;

  /// <summary>
  /// Set only by a press inside the frame; a release without such a press is ignored.
  /// </summary>
  private bool seenMouseDown;

  private Size DisplaySize { get; set; }

  private Size TableSize { get; set; }

  /// <summary>
  /// Set by any arrow key and never cleared in this class; from then on mouse moves and leaving the
  /// control no longer change the selection.
  /// </summary>
  private bool SelectingByKeyboard { get; set; }

  /// <summary>
  /// Label band height: the measured text height plus 4 pixels above and 4 below.
  /// </summary>
  private int TextDisplayHeight { get; set; }

  /// <summary>
  /// True while a press that began on the label band is held; the band is then painted with the
  /// pressed fill.
  /// </summary>
  private bool IsSelectingButton { get; set; }

  /// <summary>
  /// CalcLocation clears these two flags when the grid would cross the screen's right or bottom
  /// edge. This class never sets them back, and while they are false, painting and hit tests mirror
  /// the grid.
  /// </summary>
  private bool DrawLeftToRight { get; set; } = true;

  private bool DrawTopToBottom { get; set; } = true;

  /// <summary>
  /// Anchor for placement and for the maximum size: a 10 x 10 box at the start point, moved by
  /// CalcLocation only on axes that still grow forward.
  /// </summary>
  private Rectangle ParentRectangle { get; set; }

  /// <summary>
  /// Negative until CalcMaxSize runs, so every display size check fails before then.
  /// </summary>
  private Size MaxDisplaySize { get; set; } = new Size(-1, -1);

  /// <summary>
  /// Built from the calculated size, not the control's actual size, so hit tests and painting
  /// follow DisplaySize even before the window has been resized.
  /// </summary>
  private Rectangle ClientRectangle => new Rectangle(Bounds.X, Bounds.Y, CalcWidth(), CalcHeight());

  private readonly Pen regularBorderPen = TableSizeSelectorDropDownStyling.PEN;
  private readonly Pen selectedBorderPen = TableSizeSelectorDropDownStyling.SELECTED_BORDER_PEN;
  private readonly Pen selectedButtonBorderPen = TableSizeSelectorDropDownStyling.SELECTED_BUTTON_BORDER_PEN;
  private readonly Brush selectedCellBackgroundBrush = TableSizeSelectorDropDownStyling.SELECTED_CELL_BRUSH;
  private readonly Brush selectedButtonBrush = TableSizeSelectorDropDownStyling.BRUSH_BUTTON_SELECTING;
  private readonly Brush textBrush = TableSizeSelectorDropDownStyling.BRUSH_TEXT;

  public event EventHandler<SizeChangedEventArgs> TableSizeChanged;
  public event EventHandler<LocationChangedEventArgs> LocationChanged;
  public event EventHandler<TableSizeEventArgs> TableSizeSelectedOk;
  public event EventHandler<EventArgs> TableSizeSelectedCancel;

  public class SizeChangedEventArgs : EventArgs
  {
    public Size NewSize { get; private set; }

    public SizeChangedEventArgs(Size newSize)
    {
      NewSize = newSize;
    }
  }

  public class LocationChangedEventArgs : EventArgs
  {
    public Point NewLocation { get; private set; }

    public LocationChangedEventArgs(Point newLocation)
    {
      NewLocation = newLocation;
    }
  }

  public class TableSizeEventArgs : EventArgs
  {
    public Size NewTableSize { get; private set; }

    public TableSizeEventArgs(Size newTableSize)
    {
      NewTableSize = newTableSize;
    }
  }

  public TableSizeSelector(Size displaySize, Point startLocation)
  {
    DisplaySize = displaySize;
    ParentRectangle = new Rectangle()
    {
      Location = startLocation,
      Width = 10,
      Height = 10
    };
    // Measures the label, places the control and derives the maximum grid; OnShown repeats all
    // three.
    UpdateSizingInfo();
  }

  protected override void OnShown(EventArgs e)
  {
    base.OnShown(e);
    UpdateSizingInfo();
  }

  protected override void OnMouseLeave(MouseEventArgs e)
  {
    base.OnMouseLeave(e);
    // Clears the selection to 0 x 0, which turns the label back to Cancel; keyboard mode keeps the
    // selection.
    if (!SelectingByKeyboard)
    {
      UpdateTableSize(new Size(0, 0));
    }
  }

  protected override void OnMouseMove(MouseEventArgs e)
  {
    if (SelectingByKeyboard)
    {
      return;
    }

    Size size = DisplaySize;
    // Dragging with the primary button past the growing edge adds one column or row. Growing
    // forward, that edge is x >= 24 * width, the last cell's right edge. Mirrored, it is the first
    // 4 pixels, or for rows the 4-pixel gap between the label band and the first row.
    if ((e.Buttons & MouseButtons.Primary) != 0)
    {
      if (DrawLeftToRight)
      {
        if (e.Location.X >= DisplaySize.Width * (DISPLAY_CELL_SIZE + CELL_SPACING))
        {
          size.Width++;
        }
      }
      else
      {
        if (e.Location.X <= CELL_SPACING)
        {
          size.Width++;
        }
      }

      if (DrawTopToBottom)
      {
        if (e.Location.Y >= DisplaySize.Height * (DISPLAY_CELL_SIZE + CELL_SPACING))
        {
          size.Height++;
        }
      }
      else if (!OverCancelRect((int)e.Location.Y))
      {
        if (e.Location.Y <= TextDisplayHeight + CELL_SPACING)
        {
          size.Height++;
        }
      }
    }

    Size newSize = new Size(0, 0);
    // Over the label band the selection stays 0 x 0. A cell counts once the pointer passes the gap
    // before it: x = 30 gives 30 / 24 = 1, plus 1 because 30 % 24 - 4 = 2 > 0, so 2 columns; x =
    // 26 gives 1 column.
    if (!OverCancelRect((int)e.Location.Y))
    {
      if (DrawLeftToRight)
      {
        newSize.Width = (int)e.Location.X / (CELL_SPACING + DISPLAY_CELL_SIZE) + (((e.Location.X % (CELL_SPACING + DISPLAY_CELL_SIZE)) - CELL_SPACING) > 0f ? 1 : 0);
      }
      else
      {
        // Mirrored columns are counted the same way from the client area's right edge.
        newSize.Width = (int)(ClientSize.Width - e.Location.X) / (CELL_SPACING + DISPLAY_CELL_SIZE) + (((ClientSize.Width - e.Location.X) % (CELL_SPACING + DISPLAY_CELL_SIZE) - CELL_SPACING) > 0f ? 1 : 0);
      }

      if (DrawTopToBottom)
      {
        newSize.Height = (int)e.Location.Y / (CELL_SPACING + DISPLAY_CELL_SIZE) + (((e.Location.Y % (CELL_SPACING + DISPLAY_CELL_SIZE)) - CELL_SPACING) > 0f ? 1 : 0);
      }
      else
      {
        // Mirrored rows count up from the bottom, and any remainder adds a row with no gap
        // subtracted: 30 pixels above the bottom gives 1 + 1 = 2 rows.
        var wholeCellCount = (ClientRectangle.Bottom - e.Location.Y) / (CELL_SPACING + DISPLAY_CELL_SIZE);
        int extraPx = ((ClientRectangle.Bottom - e.Location.Y) % (CELL_SPACING + DISPLAY_CELL_SIZE)) > 0f ? 1 : 0;
        newSize.Height = (int)wholeCellCount + extraPx;
      }
    }

    // The grown display size is applied first, so the new selection is checked against it.
    UpdateDisplayAndSelectedSize(size, newSize);
  }

  protected override void OnMouseDown(MouseEventArgs e)
  {
    if (InsideSelector(e.Location))
    {
      seenMouseDown = true;
    }

    if (InsideSelector(e.Location))
    {
      if (OverCancelRect((int)e.Location.Y))
      {
        IsSelectingButton = true;
        Invalidate();
      }
    }

    base.OnMouseDown(e);
  }

  protected override void OnMouseUp(MouseEventArgs e)
  {
    base.OnMouseUp(e);
    // Flags are reset before the position check, so a press that ends outside the control is
    // simply dropped.
    if (!seenMouseDown)
    {
      return;
    }

    seenMouseDown = false;

    IsSelectingButton = false;

    if (!InsideSelector(e.Location))
    {
      return;
    }

    // In keyboard mode mouse moves leave TableSize alone, so a click here confirms the keyboard
    // selection; after a mouse move onto the band, TableSize is 0 x 0 and the click cancels.
    if (OverCancelRect((int)e.Location.Y))
    {
      if (TableSize.IsEmpty)
      {
        TableSizeSelectedCancel?.Invoke(this, EventArgs.Empty);
      }
      else
      {
        TableSizeSelectedOk?.Invoke(this, new TableSizeEventArgs(TableSize));
      }
    }
    else
    {
      // Over the grid, the current selection is sent only when Buttons equals Primary exactly.
      if (e.Buttons == MouseButtons.Primary)
      {
        TableSizeSelectedOk?.Invoke(this, new TableSizeEventArgs(TableSize));
      }
    }
  }

  protected override void OnPaint(PaintEventArgs e)
  {
    // Nothing is drawn for an empty or negative display size.
    if (DisplaySize is var size && (size.Width <= 0 || size.Height <= 0))
    {
      return;
    }

    Graphics graphics = e.Graphics;

    graphics.Clear(TableSizeSelectorDropDownStyling.BACKGROUND_COLOR);

    // The frame is inset by one pixel so its right and bottom lines fall inside the bounds.
    var mainRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
    graphics.DrawRectangle(this.regularBorderPen, mainRect);

    var rectangle = new Rectangle();
    rectangle.X = 0;
    rectangle.Y = 0;
    rectangle.Width = DISPLAY_CELL_SIZE;
    rectangle.Height = DISPLAY_CELL_SIZE;
    rectangle = new Rectangle(RectangleToScreen(rectangle));

    // Selected cells sit at the anchor corner: from index 0 going forward, or against the far end
    // when mirrored. With 5 columns, 2 selected and right-to-left drawing, columns 3 and 4 are
    // filled.
    var leftCellIndex = DrawLeftToRight ? 0 : DisplaySize.Width - TableSize.Width;
    var rightCellIndex = DrawLeftToRight ? TableSize.Width : DisplaySize.Width;
    var topCellIndex = DrawTopToBottom ? 0 : DisplaySize.Height - TableSize.Height;
    var bottomCellIndex = DrawTopToBottom ? TableSize.Height : DisplaySize.Height;

    rectangle.X = CELL_SPACING;
    // When the label band is on top, the grid starts below it.
    rectangle.Y = CELL_SPACING + (DrawTopToBottom ? 0 : TextDisplayHeight);


    for (int cellRowIndex = 0; cellRowIndex < DisplaySize.Height; cellRowIndex++)
    {
      for (int cellColIndex = 0; cellColIndex < DisplaySize.Width; cellColIndex++)
      {
        if (cellRowIndex >= topCellIndex
            && cellRowIndex < bottomCellIndex
            && cellColIndex >= leftCellIndex
            && cellColIndex < rightCellIndex)
        {
          graphics.FillRectangle(this.selectedCellBackgroundBrush, rectangle);
          graphics.DrawRectangle(this.selectedBorderPen, rectangle);
        }
        else
        {
          graphics.DrawRectangle(this.regularBorderPen, rectangle);
        }

        rectangle.Offset(DISPLAY_CELL_SIZE + CELL_SPACING, 0);
      }

      rectangle.X = CELL_SPACING;
      rectangle.Y += CELL_SPACING + DISPLAY_CELL_SIZE;
    }

    rectangle.X = 0;
    rectangle.Width = ClientRectangle.Width;

    // Below the grid, the separator sits at 24 * rows + 4 and the text box starts one pixel lower;
    // above the grid, the separator sits at the band's bottom edge.
    if (DrawTopToBottom)
    {
      rectangle.Y = (CELL_SPACING + DISPLAY_CELL_SIZE) * DisplaySize.Height + CELL_SPACING;
      rectangle.Height = TextDisplayHeight;
      graphics.DrawLine(this.regularBorderPen, 0, rectangle.Top, rectangle.Width, rectangle.Top);
      rectangle.Y += 1;
    }
    else
    {
      rectangle.Y = 0;
      rectangle.Height = TextDisplayHeight;
      graphics.DrawLine(this.regularBorderPen, 0, TextDisplayHeight, ClientRectangle.Width, TextDisplayHeight);
    }

    // Hover is read from the live pointer position, so the button highlight follows the mouse on
    // each repaint.
    var mousePos = this.PointFromScreen(Mouse.Position);
    if (InsideSelector(mousePos) && OverCancelRect((int)mousePos.Y))
    {
      if (this.IsSelectingButton)
      {
        graphics.FillRectangle(this.selectedButtonBrush, rectangle);
      }

      // The y offset undoes the one-pixel shift when the band is below the grid, and keeps the
      // border off the outer frame when the band is on top.
      graphics.DrawRectangle(this.selectedButtonBorderPen,
        rectangle.X,
        DrawTopToBottom ? rectangle.Y - 1 : rectangle.Y + 1,
        rectangle.Width - 1,
        rectangle.Height - 1);
    }

    graphics.DrawText(TableSizeSelectorDropDownStyling.TEXT_FONT, this.textBrush, rectangle, GetTablePropText(), FormattedTextWrapMode.Word, FormattedTextAlignment.Center, FormattedTextTrimming.WordEllipsis);
  }

  internal void ProcessKeyPress(KeyEventArgs e)
  {
    // Arrow keys grow the selection away from the anchor corner and shrink it toward that corner.
    // Growing makes both dimensions at least 1, and shrinking either one to 0 clears both.
    var newTableSize = TableSize;
    var newDisplaySize = DisplaySize;
    switch (e.Key)
    {
      case Keys.Up:
      case Keys.Down:
        // Down grows when rows run downward and Up grows when they are mirrored upward; the other
        // key shrinks.
        if ((e.IsKeyDown(Keys.Down) && DrawTopToBottom) || (e.IsKeyDown(Keys.Up) && !DrawTopToBottom))
        {
          // At the display edge the display and the selection grow together; if the maximum
          // refuses the larger display, the selection is refused too because it would exceed
          // DisplaySize.
          if (newTableSize.Height == newDisplaySize.Height)
          {
            newDisplaySize.Height++;
            newTableSize.Height++;

            if (newTableSize.Width == 0)
            {
              newTableSize.Width = 1;
            }

            UpdateDisplayAndSelectedSize(newDisplaySize, newTableSize);
          }
          else
          {
            newTableSize.Height++;
            if (newTableSize.Width == 0)
            {
              newTableSize.Width = 1;
            }

            UpdateTableSize(newTableSize);
          }
        }
        else
        {
          if (newTableSize.Height > 0)
          {
            newTableSize.Height--;
            if (newTableSize.Height == 0)
            {
              newTableSize.Width = 0;
            }

            UpdateTableSize(newTableSize);
          }
        }

        SelectingByKeyboard = true;
        break;
      case Keys.Left:
      case Keys.Right:
        if ((e.IsKeyDown(Keys.Right) && DrawLeftToRight) || (e.IsKeyDown(Keys.Left) && !DrawLeftToRight))
        {
          // Columns pass the same check: if the display can't widen, the wider selection is
          // refused.
          if (newTableSize.Width == newDisplaySize.Width)
          {
            newDisplaySize.Width++;
          }

          newTableSize.Width++;
          if (newTableSize.Height == 0)
          {
            newTableSize.Height = 1;
          }

          UpdateDisplayAndSelectedSize(newDisplaySize, newTableSize);
        }
        else
        {
          if (newTableSize.Width > 0)
          {
            newTableSize.Width--;
            if (newTableSize.Width == 0)
            {
              newTableSize.Height = 0;
            }

            UpdateTableSize(newTableSize);
          }
        }

        SelectingByKeyboard = true;
        break;
      case Keys.Enter:
        // Enter on an empty selection cancels instead of confirming 0 x 0.
        if (TableSize.IsEmpty)
        {
          TableSizeSelectedCancel?.Invoke(this, EventArgs.Empty);
        }
        else
        {
          TableSizeSelectedOk?.Invoke(this, new TableSizeEventArgs(TableSize));
        }

        break;
      case Keys.Escape:
        TableSizeSelectedCancel?.Invoke(this, EventArgs.Empty);
        break;
    }

    base.OnKeyDown(e);
  }

  private void CalcMaxSize()
  {
    // Counts the cells that fit between the anchor and the working area's edge in each growth
    // direction, after the 4-pixel leading gap for columns and after the label band for rows. An
    // anchor at x 1000 with the working area ending at 1920 gives (920 - 4) / 24 = 38 columns.
    // This reads the direction flags, so it has to run after CalcLocation.
    Screen screen = Screen.FromPoint(new Point(ParentRectangle.X, ParentRectangle.Bottom));
    RectangleF parentRectangleScreen = ParentRectangle;
    int maxColumns = (int)((DrawLeftToRight ? screen.WorkingArea.Right - parentRectangleScreen.Left : parentRectangleScreen.Left + parentRectangleScreen.Width - screen.WorkingArea.X) - CELL_SPACING) / (DISPLAY_CELL_SIZE + CELL_SPACING);
    int maxRows = (int)((DrawTopToBottom ? screen.WorkingArea.Bottom - parentRectangleScreen.Top : parentRectangleScreen.Bottom - screen.WorkingArea.Y) - TextDisplayHeight) / (DISPLAY_CELL_SIZE + CELL_SPACING);
    MaxDisplaySize = new Size(maxColumns, maxRows);
  }

  private bool CheckNewDisplaySizeIsAllowed(Size sizeToCheck)
  {
    // Both axes must fit, and a value equal to the maximum is allowed.
    if (sizeToCheck.Width > MaxDisplaySize.Width)
    {
      return false;
    }

    return sizeToCheck.Height <= MaxDisplaySize.Height;
  }

  internal int CalcHeight()
  {
    // 24 pixels per row, one trailing 4-pixel gap, then the label band.
    return (CELL_SPACING + DISPLAY_CELL_SIZE) * DisplaySize.Height + CELL_SPACING + TextDisplayHeight;
  }

  private void CalcLocation()
  {
    // Uses the full screen bounds, while CalcMaxSize uses the working area.
    var screen = Screen.FromPoint(new Point(ParentRectangle.X, ParentRectangle.Bottom));
    float screenLeft = screen.Bounds.X;
    float screenRight = screen.Bounds.X + screen.Bounds.Width;
    float screenBottom = screen.Bounds.Y + screen.Bounds.Height;

    int calcWidth = CalcWidth();
    int calcHeight = CalcHeight();

    int newX;
    // When it fits to the right, the control opens at the anchor, pulled in to the screen's left
    // edge if the anchor lies beyond it.
    if (ParentRectangle.X + calcWidth <= screenRight)
    {
      if (ParentRectangle.X < screenLeft)
      {
        newX = (int)screenLeft;
      }
      else
      {
        newX = ParentRectangle.X;
      }
    }
    else
    {
      // Grows leftward instead, right-aligned to the anchor's right edge (its x + 10), or to the
      // screen's right edge when that point lies on another screen.
      DrawLeftToRight = false;
      if (Screen.FromPoint(new Point(ParentRectangle.X + ParentRectangle.Width, 0)) == screen)
      {
        newX = ParentRectangle.Right - calcWidth;
      }
      else
      {
        newX = (int)screenRight - calcWidth;
      }
    }

    int newY;
    if (ParentRectangle.Top + calcHeight <= screenBottom)
    {
      newY = ParentRectangle.Top;
    }
    else
    {
      // The bottom edge sits on the anchor's top: with the anchor at y 900 and a height of 150 the
      // control opens at 750, and one more row (height 174) moves it to 726.
      DrawTopToBottom = false;
      newY = ParentRectangle.Y - calcHeight;
    }

    var newParentLocation = new Point(newX, newY);
    // The anchor moves to the new location on axes that grow away from it, so later calls measure
    // from it.
    ParentRectangle = new Rectangle()
    {
      Location = new Point(DrawLeftToRight ? newX : ParentRectangle.X, DrawTopToBottom ? newY : ParentRectangle.Y),
      Width = 10,
      Height = 10
    };

    // The dialog moves to this point through its LocationChanged handler.
    LocationChanged?.Invoke(this, new LocationChangedEventArgs(newParentLocation));
  }

  internal int CalcWidth()
  {
    // The extra pixel keeps the right frame line inside the width: 5 columns give 24 * 5 + 4 + 1 =
    // 125.
    return (CELL_SPACING + DISPLAY_CELL_SIZE) * DisplaySize.Width + CELL_SPACING + 1;
  }

  private string GetTablePropText()
  {
    // The label reads Cancel unless the selection is nonempty and either keyboard mode is on or
    // the pointer is within the control's width and off the band; the sized text lists rows before
    // columns.
    LocalizableString str = Localizations.I18n("Cancel");
    var mousePos = PointFromScreen(Mouse.Position);
    if ((SelectingByKeyboard || ((mousePos.X >= ClientRectangle.Left && mousePos.X <= ClientRectangle.Right) && !OverCancelRect((int)mousePos.Y))) && TableSize.Width > 0 && TableSize.Height > 0)
    {
      str = Localizations.I18n("{0} x {1} Table", TableSize.Height, TableSize.Width);
    }

    return str;
  }

  private bool OverCancelRect(int mousePosY)
  {
    // Only y is tested: with the band on top it covers y <= label height, and below the grid it
    // starts one pixel under the separator, at 24 * rows + 5.
    if (!DrawTopToBottom)
    {
      return mousePosY <= TextDisplayHeight;
    }

    return mousePosY >= (CELL_SPACING + DISPLAY_CELL_SIZE) * DisplaySize.Height + CELL_SPACING + 1;
  }

  private bool InsideSelector(PointF point)
  {
    // Excludes the one-pixel frame on every side.
    if (point.X >= 1f && point.X < CalcWidth() - 1 && point.Y >= 1f)
    {
      return point.Y < CalcHeight() - 1;
    }

    return false;
  }

  private void UpdateDisplayAndSelectedSize(Size newDisplaySize, Size newTableSize)
  {
    bool needsRedraw = false;
    // An allowed display size is applied even when it is unchanged, so a repaint follows. The
    // window only ever grows, and in a mirrored layout the control is repositioned on each call so
    // the anchored edge stays where it is.
    if (CheckNewDisplaySizeIsAllowed(newDisplaySize))
    {
      needsRedraw = true;

      DisplaySize = newDisplaySize;
      Size newWindowSize = new Size(CalcWidth(), CalcHeight());
      if (newWindowSize.Width > Size.Width || newWindowSize.Height > Size.Height)
      {
        Size = newWindowSize;
        TableSizeChanged?.Invoke(this, new SizeChangedEventArgs(newWindowSize));
      }

      if (!DrawLeftToRight || !DrawTopToBottom)
      {
        CalcLocation();
      }
    }

    // Checked against DisplaySize after any update above, so a selection that would fit only the
    // refused larger display is dropped.
    if (newTableSize != TableSize && newTableSize.Width <= DisplaySize.Width && newTableSize.Height <= DisplaySize.Height)
    {
      needsRedraw = true;
      TableSize = newTableSize;
    }

    if (needsRedraw)
    {
      Invalidate();
    }
  }

  private void UpdateSizingInfo()
  {
    // The label is measured first because CalcHeight includes it, and CalcMaxSize runs last
    // because it reads the direction flags that CalcLocation sets.
    TextDisplayHeight = (int)TableSizeSelectorDropDownStyling.TEXT_FONT.MeasureString(GetTablePropText()).Height + CELL_SPACING * 2;
    CalcLocation();
    CalcMaxSize();
  }

  private void UpdateTableSize(Size newTableSize)
  {
    // Unlike UpdateDisplayAndSelectedSize, this never grows the display; a selection larger than
    // the display is ignored.
    if (newTableSize == TableSize)
    {
      return;
    }

    if (newTableSize.Width > DisplaySize.Width || newTableSize.Height > DisplaySize.Height)
    {
      return;
    }

    TableSize = newTableSize;
    Invalidate();
  }
}
