using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Zenranix.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.DropZones
{
    /// <summary>
    /// The drop zone of a widget list or a single-widget slot in the page editor: dropping a
    /// widget view on it hands the view to the container's insert action.
    /// </summary>
    public sealed class WidgetDropZone : View<WidgetDropZone>, IFormsDropZone
    {
        /// <summary>
        /// The height of the drop zone of an empty container.
        /// </summary>
        public const int DEFAULT_DROPZONE_HEIGHT = 30;

        private static readonly Pen EmptyPen = new Pen(Color.FromArgb(200, 200, 200)) { DashStyle = DashStyle.Dash };

        private readonly IFormsContainerView containerView;
        private readonly int index;
        private readonly Action<IWidgetView> insert;
        private readonly int minimumHeight;
        private readonly bool renderCompact;
        private readonly Color borderColor;
        [CanBeNull]
        private readonly IWidgetContainer containerWidget;

        /// <param name="containerView">The container view the drop zone is laid out in.</param>
        /// <param name="index">Tells this drop zone apart from the container's other ones (equality).</param>
        /// <param name="insert">Puts the dropped widget view's widget in place.</param>
        /// <param name="height">The height it is made with.</param>
        /// <param name="renderCompact">Draws no outline, even when the container is empty.</param>
        /// <param name="borderColor">The outline's colour; the default draws a light dashed one.</param>
        /// <param name="containerWidget">The model element the widgets go in, when the view helper knows it.</param>
        public WidgetDropZone(IFormsContainerView containerView, int index, Action<IWidgetView> insert, int height,
            bool renderCompact = false, Color borderColor = default, IWidgetContainer containerWidget = null)
            : base(containerView)
        {
            this.containerView = containerView;
            this.index = index;
            this.insert = insert;
            minimumHeight = height;
            this.renderCompact = renderCompact;
            this.borderColor = borderColor;
            this.containerWidget = containerWidget;
            Height = height;
        }

        public override bool TabStop => false;

        public override bool CanBeSelected => false;

        public override bool CanEditProperties => false;

        public IElementType ElementType => null;

        public void SetSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public void SetPreferredHeight(int preferredHeight)
        {
            Height = Math.Max(minimumHeight, preferredHeight);
        }

        public void CalculateSize(Graphics graphics, int maxWidth)
        {
            CalculateSizeInner(graphics, maxWidth);
        }

        public Size CalculateSizeInner(Graphics graphics, int maxWidth)
        {
            Width = maxWidth;
            return new Size(Width, Height);
        }

        public IView GetSelectionAfterRemove(IList<IWidgetView> widgetViews, IWidgetView removedView)
        {
            var removedIndex = widgetViews.IndexOf(removedView);
            if (removedIndex >= 0 && removedIndex + 1 < widgetViews.Count)
            {
                return widgetViews[removedIndex + 1];
            }
            if (removedIndex > 0)
            {
                return widgetViews[removedIndex - 1];
            }
            return containerView;
        }

        public bool CanInsertElement(IMoveableView view)
        {
            return view is IWidgetView widgetView && !ReferenceEquals(widgetView.Widget, containerWidget);
        }

        public void InsertElement(IMoveableView view)
        {
            var widgetView = (IWidgetView)view;
            DropZoneUtil.InsertElement(widgetView, (object)containerWidget ?? containerView, () => insert(widgetView));
        }

        /// <summary>
        /// An empty slot (one at least as high as it was made, when that is the empty height)
        /// shows its outline; the zones between widgets show nothing.
        /// </summary>
        public override void Paint(Graphics graphics)
        {
            if (renderCompact && borderColor.IsEmpty || Width <= 0 || Height <= 0 || minimumHeight < DEFAULT_DROPZONE_HEIGHT && borderColor.IsEmpty)
            {
                return;
            }

            var rectangle = Rectangle;
            rectangle.Width -= 1;
            rectangle.Height -= 1;
            if (borderColor.IsEmpty)
            {
                graphics.DrawRectangle(EmptyPen, rectangle);
            }
            else
            {
                using (var pen = new Pen(borderColor))
                {
                    graphics.DrawRectangle(pen, rectangle);
                }
            }
        }

        public override bool Equals(object obj)
        {
            return obj is WidgetDropZone other && Equals(other.containerView, containerView) && other.index == index;
        }

        public override int GetHashCode()
        {
            return (containerView?.GetHashCode() ?? 0) * 397 ^ index;
        }
    }
}
