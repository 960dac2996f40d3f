/*
 * Lays out a container's widgets together with the drop zones between them, and turns drops and
 * removals into calls on the insert and remove delegates. The constructor creates one view per
 * widget, groups the views into blocks and creates one drop zone more than there are widgets.
 * CalculateSize must run before SetPreferredHeight and SetLocation: it sizes every view, wraps the
 * blocks into rows and stores the rows that those two methods read. All three walk the drop zones
 * in the same order: first the leading zone, then for each row one zone between each pair of
 * widgets and one zone below the row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Zenranix.Common;

using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.DropZones;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers {
    public class WidgetContainerViewHelper : EmptyViewHelper {
        private static readonly int DROP_ZONE_HEIGHT = DpiUtil.DpiAware(10);
        /// <summary>
        /// These sizes scale with display DPI. DROP_ZONE_WIDTH is also the gap left between
        /// neighbouring widgets in a row.
        /// </summary>
        private static readonly int DROP_ZONE_WIDTH = DpiUtil.DpiAware(8);
        private static readonly int INCOGNITO_PADDING = DpiUtil.DpiAware(8);

        private readonly IFormsContainerView containerView;

        [CanBeNull]
        private readonly IWidgetContainer containerWidget;

        private readonly Action<int, Widget> insertWidget;

        private readonly Action<Widget> removeWidget;

        private readonly int margin;

        private readonly bool hideDropZone;

        private readonly List<IFormsDropZone> dropZones;

        private readonly List<IWidgetView> widgetViews;

        /// <summary>
        /// Each block-level widget forms a block of its own, and each run of consecutive inline
        /// widgets forms one shared block. The blocks are fixed at construction.
        /// </summary>
        private readonly IWidgetView[][] blocks;

        /// <summary>
        /// Set by CalculateSize and read by SetPreferredHeight and SetLocation, so rows stays null
        /// until the first CalculateSize call.
        /// </summary>
        private IWidgetView[][] rows;

        private static Action<Widget> WidgetContainerRemoveWidgetAction(IList<Widget> widgets) {
            return w => { widgets.Remove(w); };
        }

        private static Action<int, Widget> WidgetContainerInsertWidgetAction(IWidgetContainer container,
            IList<Widget> widgets) {
            return (i, w) => {
                ElementUtil.InsertChild(container, widgets, i, w);
            };
        }


        /// <summary>
        /// index is a running counter shared with the caller. Each drop zone created here takes the
        /// next value as its identity, and the advanced value flows back through ref.
        /// </summary>
        public WidgetContainerViewHelper(IFormsContainerView containerView, IEnumerable<Widget> widgets,
            ref int index, Action<int, Widget> insertWidget, Action<Widget> removeWidget, bool renderCompact,
            int? emptyHeight = null, int margin = 0, bool hideDropZone = false, IWidgetContainer containerWidget = null) {
            this.containerView = containerView;
            this.containerWidget = containerWidget;
            this.insertWidget = insertWidget;
            this.removeWidget = removeWidget;
            this.margin = margin;
            this.hideDropZone = hideDropZone;
            widgetViews = widgets.Select(w => PlatformWidgetRegistry.CreateView(w, containerView)).ToList();
            blocks = DetermineBlocks(widgetViews).ToArray();

            dropZones = new List<IFormsDropZone>();
            // With no widgets there is a single zone at insert position 0, sized to emptyHeight or
            // to the default height.
            if (widgetViews.Count == 0) {
                dropZones.Add(CreateDropZone(0, index++, emptyHeight ?? WidgetDropZone.DEFAULT_DROPZONE_HEIGHT));
            } else {
                // Don't add the incognito padding to the rim of the dropzone,
                // otherwise the padding is doubled for row widgets.
                for (var i = 0; i < widgetViews.Count + 1; i++) {
                    // Zone i inserts at list position i. In compact mode the first and last zones
                    // get height 0 and the inner ones INCOGNITO_PADDING; otherwise every zone gets
                    // DROP_ZONE_HEIGHT. Zones that end up between widgets of one row are resized
                    // later in CalculateSize.
                    var dropZoneHeight = (i == 0 || i == widgetViews.Count) ? 0 : INCOGNITO_PADDING;
                    dropZones.Add(CreateDropZone(i, index++, renderCompact ? dropZoneHeight : DROP_ZONE_HEIGHT));
                }
            }
        }

        /// <summary>
        /// The helper of a container's own widget list: widgets are inserted into and removed from
        /// that list.
        /// </summary>
        public WidgetContainerViewHelper(IFormsContainerView containerView, IWidgetContainer container, IList<Widget> widgets,
            ref int index, bool renderCompact, int? emptyHeight = null, int margin = 0, bool hideDropZone = false)
            : this(containerView, widgets, ref index, WidgetContainerInsertWidgetAction(container, widgets),
                WidgetContainerRemoveWidgetAction(widgets), renderCompact, emptyHeight, margin, hideDropZone, container) {
        }

        /// <summary>
        /// indexForInserting is the list position a drop inserts at, while indexForDropZoneEquality
        /// is the counter value that identifies the zone.
        /// </summary>
        private IFormsDropZone CreateDropZone(int indexForInserting, int indexForDropZoneEquality, int dropZoneHeight) {
            return new WidgetDropZone(containerView, indexForDropZoneEquality, v => InsertWidget(indexForInserting, v), dropZoneHeight, containerWidget: containerWidget);
        }

        private void InsertWidget(int indexForInserting, IWidgetView widgetView) {
            var currentIndex = widgetViews.IndexOf(widgetView);
            // A view that already sits earlier in this container lowers the target by one, so the
            // index is counted without the view's own slot. Example: for A,B,C, dropping A on zone
            // 2 (between B and C) gives index 1, which is after B once A is out of the list.
            if (currentIndex != -1 && indexForInserting > currentIndex) {
                indexForInserting--;
            }
            insertWidget(indexForInserting, widgetView.Widget);
        }

        public override IView RemoveChild(IMoveableView childView) {
            // The cast throws InvalidCastException for a child that is not an IWidgetView.
            var w = (IWidgetView)childView;
            removeWidget(w.Widget);
            // The first drop zone picks what to select next, based on the current widget views and
            // the removed one.
            return dropZones[0].GetSelectionAfterRemove(widgetViews, w);
        }

        public Size CalculateSizeAndReturnIt(Graphics graphics, int maxWidth) {
            CalculateSize(graphics, maxWidth);
            // Width and height are only valid after CalculateSize has run.
            return new Size(width, this.height);
        }

        public override void CalculateSize(Graphics graphics, int maxWidth) {
            width = maxWidth;
            // Margin is taken from both sides. Example: maxWidth 200 and margin 4 give children
            // 192, and height starts at 8.
            var cw = maxWidth - 2 * margin;
            // first, determine the required size for all view objects
            foreach (var view in widgetViews) {
                view.CalculateSize(graphics, cw);
            }

            foreach (var view in dropZones) {
                view.CalculateSize(graphics, cw);
            }

            rows = DetermineRows(blocks, cw).ToArray();

            // then, place them using the available space
            this.height = 2 * margin;

            var index = 0;
            this.height += dropZones[index].Height;
            dropZones[index++].Width = cw;
            foreach (var row in rows) {
                // DetermineRows yields only non-empty rows, so Max always has values.
                var height = row.Select(w => w.Height).Max();
                this.height += height;

                // A row of k widgets uses k-1 narrow zones between them, each as tall as the row,
                // plus the full-width zone below the row. Together with the leading zone, the rows
                // use exactly the widget count plus one zones created in the constructor.
                for (var i = 0; i < row.Length - 1; i++) {
                    dropZones[index++].SetSize(DROP_ZONE_WIDTH, height);
                }

                this.height += dropZones[index].Height;
                dropZones[index++].Width = cw;
            }
        }

        /// <summary>
        /// Greedy wrapping inside each block, so every block starts on a new row. The gap between
        /// neighbours counts toward the width, and a widget wider than the space still gets a row
        /// to itself. Example: space 100, gap 8, widths 40,40,40: 40, then 88, then 136 exceeds
        /// 100, so the third widget opens a new row.
        /// </summary>
        private static IEnumerable<IWidgetView[]> DetermineRows(IWidgetView[][] blocks, int availableWidth) {
            foreach (var block in blocks) {
                var currentRow = new List<IWidgetView>();
                var currentRowWidth = 0;
                foreach (var widgetView in block) {
                    // First, check if the view won't fit in the current row, if so, start a new row.
                    if (currentRow.Any() && currentRowWidth + DROP_ZONE_WIDTH + widgetView.Width > availableWidth) {
                        yield return currentRow.ToArray();
                        currentRow = new List<IWidgetView>();
                        currentRowWidth = 0;
                    }
                    // Add it to the current row
                    currentRowWidth += (currentRow.Any() ? DROP_ZONE_WIDTH : 0) + widgetView.Width;
                    currentRow.Add(widgetView);
                }
                if (currentRow.Any()) {
                    yield return currentRow.ToArray();
                }
            }
        }

        /// <summary>
        /// Keeps the input order. Example: inline a, inline b, block C, inline d gives [a,b], [C],
        /// [d].
        /// </summary>
        private static IEnumerable<IWidgetView[]> DetermineBlocks(IEnumerable<IWidgetView> widgetViews) {
            var inlineElements = new List<IWidgetView>();
            foreach (var widgetView in widgetViews) {
                if (widgetView.IsBlockLevelElement) {
                    if (inlineElements.Any()) {
                        yield return inlineElements.ToArray();
                        inlineElements = new List<IWidgetView>();
                    }
                    yield return new[] { widgetView };
                } else {
                    inlineElements.Add(widgetView);
                }
            }
            if (inlineElements.Any()) {
                yield return inlineElements.ToArray();
            }
        }

        /// <summary>
        /// Requires CalculateSize first, as it reads rows and height. Each block-level widget is
        /// offered the remaining extra height plus its own. Only the growth it actually takes is
        /// counted.
        /// </summary>
        public override void SetPreferredHeight(int preferredHeight) {
            // ph is the extra height wanted over what CalculateSize measured, and currentHeight is
            // the growth taken so far. Example: height 100, preferred 150, ph 50: a block widget
            // of 30 is offered 80. If it grows to 60, currentHeight is 30 and the last zone is
            // offered its own height plus 20.
            var ph = preferredHeight - this.height;
            var currentHeight = 0;
            // Fit all block elements in the preferred height first

            var enlargeableWidgetViews = from r in rows
                from w in r
                where w.IsBlockLevelElement
                select w;
            foreach (var widgetView in enlargeableWidgetViews) {
                var height = widgetView.Height;
                // Set the preferred height (this view takes up more space)
                widgetView.SetPreferredHeight(ph - currentHeight + height);

                // Add the height of the view to the current height of the container
                currentHeight += widgetView.Height - height;
            }

            // Fit the remaining preferred height by enlarging the last dropzone
            var lastDropZone = dropZones.Last();
            // Only the leftover not taken by block widgets goes to the last zone, which keeps the
            // extra space at the bottom.
            if (currentHeight < ph) {
                var height = lastDropZone.Height;
                lastDropZone.SetPreferredHeight(ph - currentHeight + lastDropZone.Height);
                // Add the height of the view to the current height of the container
                currentHeight += lastDropZone.Height - height;
            }
            this.height += currentHeight;
        }

        public override void SetLocation(Graphics graphics, Point newLocation) {
            base.SetLocation(graphics, newLocation);
            var y = newLocation.Y + margin;
            // Placement follows the same zone order as CalculateSize, inside the margin. Each
            // inner zone sits right after its widget, and the row advances y by its tallest
            // widget.
            var x = newLocation.X + margin;
            var views = 0;
            dropZones[views].SetLocation(graphics, new Point(x, y));
            y += dropZones[views++].Height;
            foreach (var row in rows) {
                var mx = x;
                for (var i = 0; i < row.Length; i++) {
                    var b = row[i];

                    b.SetLocation(graphics, new Point(mx, y));
                    mx += b.Width;

                    if (i < row.Length - 1) {
                        dropZones[views++].SetLocation(graphics, new Point(mx, y));
                        mx += DROP_ZONE_WIDTH;
                    }
                }

                y += row.Select(w => w.Height).Max();
                dropZones[views].SetLocation(graphics, new Point(x, y));
                y += dropZones[views++].Height;
            }
        }

        public override IEnumerable<IView> GetChildren() {
            // Drop zones and widget views are combined with Intertwine. When hideDropZone is set
            // and there are no widgets, no children are returned at all, not even the
            // empty-container zone.
            if (!hideDropZone || widgetViews.Any()) {
                return EnumerableUtil.Intertwine<IFormsView>(dropZones, widgetViews);
            }
            return Enumerable.Empty<IView>();
        }
    }
}
