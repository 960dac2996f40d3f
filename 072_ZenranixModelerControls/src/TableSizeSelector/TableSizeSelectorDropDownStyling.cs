/*
 * Holds the selector's shared colors, pens, brushes and font, taken from the color and font
 * schemes, and registers a named dialog style. Init adds that style so the dropdown opens with no
 * padding and stays above other windows; the dialog picks the style by name in its constructor.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.TableSizeSelector;

[StylesInitializer(StylesInitializerOrder.Lowest)]
internal static class TableSizeSelectorDropDownStyling
{
  /// <summary>
  /// Links the style registered in Init to the dialog that sets it.
  /// </summary>
  public const string DIALOG_STYLE = "TableSizeSelectorDropDownStyling_Dialog";
  public const int DISPLAY_CELL_SIZE = 20;
  public const int CELL_SPACING = 4;

  public static readonly Color BACKGROUND_COLOR = ColorScheme.PageEditor.Background.TableSizeSelector;
  public static readonly Pen PEN = new Pen(ColorScheme.PageEditor.Border.TableSizeSelector, 1f);
  public static readonly Pen SELECTED_BORDER_PEN = new Pen(ColorScheme.PageEditor.Border.TableSizeSelectorSelected, 1f);
  public static readonly Pen SELECTED_BUTTON_BORDER_PEN = new Pen(ColorScheme.PageEditor.Border.TableSizeSelectorButtonHover, 1f);
  public static readonly Brush SELECTED_CELL_BRUSH = new SolidBrush(ColorScheme.PageEditor.Background.TableSizeSelectorSelected);
  public static readonly Brush BRUSH_TEXT = new SolidBrush(ColorScheme.PageEditor.Text.TableSizeSelector);

  public static readonly Brush BRUSH_BUTTON_SELECTING = new SolidBrush(ColorScheme.PageEditor.Background.TableSizeSelectorButtonSelected);
  /// <summary>
  /// Used both to measure the label band's height and to draw its text.
  /// </summary>
  public static readonly Font TEXT_FONT = FontScheme.Normal12px;

  public static void Init()
  {
    Style.Add<Dialog>(DIALOG_STYLE, d =>
    {
      d.Padding = Padding.Empty;
      d.Topmost = true;
    });
  }
}
