// The document template editor, written from its callers (DocumentTemplateViewProvider hosts it in a tab; the boxes'
// DrawBox.Draw and LeftMouseDown take it): the template's top-level widgets
// laid out one below the other at the template's canvas width (each box as high as it computes itself, outlined with
// its name), a left click selecting the box under the mouse.
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
    public class DocumentTemplateBuilder : TabbedEditorControl
    {
        private const int MARGIN = 10;

        private readonly DocumentTemplate template;
        private readonly Panel canvas;

        public DocumentTemplateBuilder(DocumentTemplate template) : base(template)
        {
            this.template = template;
            canvas = new DoubleBufferedPanel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.White };
            canvas.Paint += (sender, e) => DrawWidgets(e.Graphics);
            canvas.MouseDown += (sender, e) =>
            {
                if (e.Button == MouseButtons.Left)
                    SelectBoxAt(e.Location);
            };
            Controls.Add(canvas);
        }

        public override void RebuildContents()
        {
            canvas.Invalidate();
        }

        private void DrawWidgets(Graphics graphics)
        {
            var top = MARGIN;
            var width = template.CanvasWidthSetting;
            foreach (var widget in template.Toplevels)
            {
                var height = widget.ComputeHeight(graphics, width);
                widget.Rectangle = new Rectangle(MARGIN, top, width, height);
                var selected = Selection.Contains(widget);
                graphics.DrawRectangle(selected ? Pens.Blue : Pens.DarkGray, widget.Rectangle);
                graphics.DrawString(widget.Name, Font, Brushes.DimGray, widget.Rectangle.X + 2, widget.Rectangle.Y + 2);
                top += height;
            }
        }

        private void SelectBoxAt(Point location)
        {
            var box = template.FindBox(location);
            if (box != null)
                Selection.Set(box);
            canvas.Invalidate();
        }

        private sealed class DoubleBufferedPanel : Panel
        {
            public DoubleBufferedPanel()
            {
                DoubleBuffered = true;
            }
        }
    }
}
