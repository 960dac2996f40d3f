/*
 * Builds the editor view for an optional single widget slot and keeps a fixed margin around one
 * inner view helper. That inner helper is chosen once, at construction. An empty slot gets a drop
 * zone, a VerticalFlow gets its flow view, and another widget gets either a vertical flow helper,
 * when allowed, so more widgets can be dropped beside it, or its platform view. All reads and
 * writes of the widget go through a pointer. Sizes, locations and rectangles are translated by the
 * margin on each side.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.DropZones;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.VerticalFlows;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
    internal class MaybeWidgetViewHelper : IViewHelper
    {
        private readonly Pointer<Widget> widgetPointer;
        private readonly int margin;
        private readonly Func<IFormsDropZone> createDropZone;
        private readonly IViewHelper viewHelper;
        private readonly bool hideDropZone;

        /// <summary>
        /// The pointer writes through MaybeWidget.Widget, so detaching and PostInsertWidget happen
        /// on every change.
        /// </summary>
        public MaybeWidgetViewHelper(
            IFormsContainerView containerView,
            MaybeWidget maybeWidget,
            ref int index,
            bool renderCompact,
            int margin = 5,
            int height = 32,
            Color borderColor = default,
            bool hideDropZone = false,
            bool allowVerticalFlow = false)
            : this(containerView, PointerUtil.New(() => maybeWidget.Widget, v => { maybeWidget.Widget = v; }),
                ref index, renderCompact, margin, height, borderColor, hideDropZone, allowVerticalFlow)
        {
        }

        public MaybeWidgetViewHelper(
            IFormsContainerView containerView,
            Pointer<Widget> widgetPointer,
            ref int index,
            bool renderCompact,
            int margin = 5,
            int height = 32,
            Color borderColor = default,
            bool hideDropZone = false,
            bool allowVerticalFlow = false)
        {
            this.widgetPointer = widgetPointer;
            this.margin = margin;
            this.hideDropZone = hideDropZone;
            // One index is reserved for the drop zone, and the caller's counter is advanced. For
            // example, an index of 3 gives the drop zone 3 and leaves the caller at 4.
            var singleDropZoneIndex = index++;
            // A factory is kept so RemoveChild can make a fresh drop zone with the same index. A
            // widget dropped there is stored through the pointer, and the zone always renders
            // compact.
            createDropZone = () => new WidgetDropZone(
                containerView,
                singleDropZoneIndex,
                w => widgetPointer.Set(w.Widget),
                height,
                renderCompact: true,
                borderColor: borderColor);
            var widget = widgetPointer.Get();
            if (widget == null)
            {
                viewHelper = new ViewHelperFromDeterminesHeight(createDropZone());
            }
            else if (widget is VerticalFlow verticalFlow)
            {
                viewHelper = new ViewHelperFromDeterminesHeight(new VerticalFlowView(containerView, verticalFlow));
            }
            else
            {
                // The single widget is wrapped in a flow helper that may reserve further indexes.
                // The return skips the plain platform view below.
                if (allowVerticalFlow)
                {
                    viewHelper = new VerticalFlowViewHelper(containerView, ListUtil.New(widget), ref index, InsertWidget,
                        RemoveWidget, renderCompact);
                    return;
                }
                viewHelper = new ViewHelperFromDeterminesHeight(PlatformWidgetRegistry.CreateView(widget, containerView));
            }
        }

        /// <summary>
        /// The first extra widget turns the slot into a new VerticalFlow in the old widget's
        /// container. The old widget goes in at 0, and the new one goes in at the given index, so
        /// index 1 places it after the old widget and index 0 before it.
        /// </summary>
        private void InsertWidget(int index, Widget newWidget)
        {
            var oldWidget = widgetPointer.Get();
            var verticalFlow = new VerticalFlow(oldWidget.Container);
            oldWidget.Container = verticalFlow;
            verticalFlow.InsertWidget(0, oldWidget);
            verticalFlow.InsertWidget(index, newWidget);
            widgetPointer.Set(verticalFlow);
        }

        private void RemoveWidget(Widget widget)
        {
            // Only the widget currently held can be removed.
            if (widget != widgetPointer.Get())
            {
                throw new InvalidOperationException();
            }
            widgetPointer.Set(null);
        }

        /// <summary>
        /// For example, an inner height of 32 with a margin of 5 gives 42.
        /// </summary>
        public int Height => viewHelper.Rectangle.Height + 2 * margin;

        public virtual Rectangle Rectangle
        {
            get
            {
                var result = viewHelper.Rectangle;
                // Inflate grows each side by the margin, so a 100x32 rectangle at (10,10) becomes
                // 110x42 at (5,5).
                result.Inflate(margin, margin);
                return result;
            }
        }

        public Size CalculateSize(Graphics graphics, int maxWidth)
        {
            // The inner helper gets the width without both margins, for example 190 of 200, while
            // the reported width is the full maxWidth.
            viewHelper.CalculateSize(graphics, maxWidth - 2 * margin);
            return new Size(maxWidth, viewHelper.Rectangle.Height + 2 * margin);
        }

        public void SetLocation(Graphics graphics, Point location)
        {
            // The inner view starts one margin right of and below the given location.
            location.Offset(margin, margin);
            viewHelper.SetLocation(graphics, location);
        }

        /// <summary>
        /// With hideDropZone set, an empty slot shows no children, so its drop zone stays
        /// invisible.
        /// </summary>
        public IEnumerable<IView> GetChildren() => !hideDropZone || widgetPointer.Get() != null
            ? viewHelper.GetChildren()
            : Enumerable.Empty<IView>();

        public IView RemoveChild(IMoveableView childView)
        {
            var widget = widgetPointer.Get();
            if (widget == null)
            {
                throw new InvalidOperationException();
            }
            if (widget is VerticalFlow)
            {
                return viewHelper.RemoveChild(childView);
            }
            // A plain single widget is removed by clearing the slot, and a new drop zone is
            // returned to take its place.
            widgetPointer.Set(null);
            return createDropZone();
        }

        public virtual void Paint(Graphics graphics) {}

        void IViewHelper.CalculateSize(Graphics graphics, int maxWidth) => CalculateSize(graphics, maxWidth);

        /// <summary>
        /// The margins are taken off the preferred height before the inner helper sees it.
        /// </summary>
        public virtual void SetPreferredHeight(int preferredHeight)
        {
            viewHelper.SetPreferredHeight(preferredHeight - 2 * margin);
        }
    }
}
