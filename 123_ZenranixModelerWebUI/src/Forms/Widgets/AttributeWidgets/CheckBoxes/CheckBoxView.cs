/*
 * Draws check boxes on the page editor canvas and supplies their properties form. The control's
 * height comes from the bound-object font. The box and label are drawn inside ControlRectangle
 * after the base painting, so they appear on top of it. The label shows the bound attribute's
 * description in brackets. A widget that is never editable gets a flat light gray box instead of
 * the white to light blue gradient.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using System.Drawing;
using System.Drawing.Drawing2D;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using StyleSheet = Zenranix.Modeler.Theming.StyleSheet;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.CheckBoxes
{
  class CheckBoxView : InputWidgetView<CheckBox>
  {
    /// <summary>
    /// Pixels between the control's top edge and the box and label. The height adds this margin
    /// once above and once below.
    /// </summary>
    private const int TOP_MARGIN = 3;
    private const int TEXT_PADDING = 5;

    public CheckBoxView(IFormsContainerView container, CheckBox widget)
      : base(container, widget)
    {
    }

    protected override IDocumentObjectForm GetPropertiesFormObject()
    {
      return new CheckBoxForm(this);
    }

    /// <summary>
    /// Always takes the full width offered; only the height depends on the font.
    /// </summary>
    protected sealed override Size CalculateControlSize(Graphics graphics, int maxWidth)
    {
      return new Size(maxWidth, ComputeCheckBoxHeight(graphics));
    }

    public override void Paint(Graphics graphics)
    {
      base.Paint(graphics);
      DrawCheckBox(graphics, ControlRectangle, Element.AttributePath, Element.EditableInherited);
    }

    private static void DrawCheckBox(Graphics graphics, Rectangle rect, string text, Brush textBrush, EditableEnum editable)
    {
      int x = rect.X;
      int y = rect.Y;
      Font font = StyleSheet.BoundObjectFont;
      SizeF titleSize = graphics.MeasureString(text, font);
      int titleHeight = (int)titleSize.Height;

      // The box is two pixels shorter than the text line and centred on it. With a text height of
      // 15, the box is 13 by 13 and sits (15 - 13) / 2 + 3 = 4 pixels down. The label starts 13 +
      // 5 = 18 pixels right of x and 3 pixels down.
      int checkMarkSize = titleHeight - 2;
      Rectangle box = new Rectangle(x, y + (titleHeight - checkMarkSize) / 2 + TOP_MARGIN, checkMarkSize, checkMarkSize);

      Color startColor = editable == EditableEnum.Never ? Color.LightGray : Color.White;
      Color endColor = editable == EditableEnum.Never ? Color.LightGray : Color.LightBlue;
      graphics.FillRoundedRectangleGradient(box, startColor, endColor, LinearGradientMode.Vertical, 2);
      graphics.DrawRoundedRectangle(FormsDraw.LinePen, box, 1);

      int textX = x + checkMarkSize + TEXT_PADDING;
      graphics.DrawString(text, font, textBrush, textX, y + TOP_MARGIN);
    }

    private static void DrawCheckBox(Graphics graphics, Rectangle rect, AttributePath boundAttribute, EditableEnum editable)
    {
      string text = (boundAttribute == null) ? "No attribute selected" : boundAttribute.GetDescription();
      Brush textBrush = (boundAttribute == null) ? Brushes.Gray : Brushes.Blue;
      DrawCheckBox(graphics, rect, "[" + text + "]", textBrush, editable);
    }

    static int ComputeCheckBoxHeight(Graphics graphics)
    {
      // Measured with a fixed placeholder, so the height does not depend on the attribute text. A
      // text height of 15 pixels gives 15 + 2 * 3 = 21.
      int titleHeight = (int)graphics.MeasureString("[...]", StyleSheet.BoundObjectFont).Height;
      return titleHeight + 2 * TOP_MARGIN;
    }
  }
}
