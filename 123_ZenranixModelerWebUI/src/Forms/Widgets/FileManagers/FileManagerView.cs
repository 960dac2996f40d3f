/*
 * Draws a file manager widget on the page editor canvas as one row, as wide as allowed and as high
 * as a button. GetButtonConfig is shared by sizing and painting so both measure the same button.
 * The button's caption depends on the widget type, and its editable state follows the inherited
 * one.
 */
using System.Drawing;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.FileManagers
{
    /// <summary>
    /// View of a file manager: a file name box with a browse button while it uploads, a download
    /// button while it only downloads.
    /// </summary>
    public class FileManagerView : ConditionallyEditableWidgetView<FileManager>
    {
        public FileManagerView(IFormsContainerView container, FileManager widget)
            : base(container, widget)
        {
        }

        private ButtonConfig GetButtonConfig()
        {
            // The Download type shows "Download"; every other type shows "Browse...".
            return new ButtonConfig { Text = Element.Type == FileManagerType.Download ? "Download" : "Browse...", Editable = Element.EditableInherited };
        }

        protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
        {
            return new Size(maxWidth, FormsDraw.ComputeButtonSize(graphics, GetButtonConfig()).Height);
        }

        public override void Paint(Graphics graphics)
        {
            var area = InnerRectangle;
            var config = GetButtonConfig();
            // Capped at the area width so the button never runs past a narrow widget.
            var buttonWidth = System.Math.Min(FormsDraw.ComputeButtonSize(graphics, config).Width, area.Width);
            if (Element.Type != FileManagerType.Download)
                graphics.DrawRectangle(FormsDraw.LinePen, new Rectangle(area.X, area.Y, area.Width - buttonWidth - 1, area.Height - 1));
            FormsDraw.DrawButton(graphics, new Rectangle(area.Right - buttonWidth, area.Y, buttonWidth, area.Height), config);
            base.Paint(graphics);
        }
    }
}
