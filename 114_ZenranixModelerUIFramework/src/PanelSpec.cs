/*
 * Describes a bordered group of child form elements that can optionally scroll, and builds and
 * refreshes the Eto controls that show it. CreateControl builds a fixed three-level tree: an outer
 * Panel, a MaxHeightScrollable inside it, and a StackLayout for the children. UpdateControl
 * reapplies colours, padding and scroll style on every call. It then passes child rendering to
 * groupBase.FillControls, along with the previous panel's group so existing child controls can be
 * matched. Scrolling is on only after Scrollable or AutoScroll stores a positive height; from then
 * on the resize flags follow that call instead of the children.
 */
using System.Collections.Generic;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    public class PanelSpec : FluentFormElement<PanelSpec>, IGroup
    {
        private const int DEFAULT_BORDER_WIDTH = 1;
        /// <summary>
        /// Holds the child elements and lays them out into the StackLayout. IGroup.Elements exposes
        /// its list, and the layout flags use it whenever scrolling is off.
        /// </summary>
        protected readonly GroupBase groupBase = new GroupBase();

        private ColorSchemeColor backColor;
        private ColorSchemeColor borderColor;
        private int borderWidth;
        private Padding padding;
        /// <summary>
        /// Zero, the default, means scrolling is off; Scrollable is the only place that sets it,
        /// and only to a positive value.
        /// </summary>
        private int scrollableHeight;

        private bool scrollPanelStretchVertically;
        private bool scrollableHeightIsFixed;

        public PanelSpec()
        {
            borderColor = ColorScheme.Controls.Common.BorderContainer;
            borderWidth = DEFAULT_BORDER_WIDTH;
            // Defaults are a 1-pixel border and an inner padding of 10 on all four sides.
            padding = new Padding(10);

            Margin(6, 16, 12, 16);
        }

        #region FormElement overrides

        internal override bool HasDynamicWidth
        {
            get { return groupBase.HasDynamicWidth; }
        }

        internal override bool IsResizable
        {
            get
            {
                // With scrolling on, both this and StretchVertically return the resizable argument
                // given to Scrollable, ignoring what the children report.
                return IsScrollingEnabled
                    ? scrollPanelStretchVertically
                    : groupBase.IsResizable;
            }
        }

        internal override bool StretchVertically
        {
            get
            {
                return IsScrollingEnabled
                    ? scrollPanelStretchVertically
                    : groupBase.StretchVertically;
            }
        }

        public override IEnumerable<IGroup> Groups
        {
            // The panel is its own and only group, so its children are reached through groupBase.
            get { return ObjectUtil.Singleton(this); }
        }

        IList<FormElement> IGroup.Elements
        {
            get { return groupBase.Elements; }
        }

        private bool IsScrollingEnabled
        {
            get { return scrollableHeight > 0; }
        }

        internal override bool IsEquivalentTo(FormElement that)
        {
            // Any PanelSpec counts as equivalent whatever its colours, padding or scroll settings,
            // because UpdateControl writes those onto the reused control.
            return that is PanelSpec;
        }

        internal override Control CreateControl(IUIFrameworkControlInner propertiesControl)
        {
            // The lambda captures this spec, so the scrollable asks the spec that created it
            // whether scrolling is enabled.
            MaxHeightScrollable scrollable = new MaxHeightScrollable
            {
                ID = "PanelSpec Scrollable",
                Padding = padding,
                Content = new StackLayout { ID = "PanelSpec StackLayout" },
                IsScrollingEnabledFunc = () => IsScrollingEnabled
            };

            return new Panel { ID = "PanelSpec Border Panel", Content = scrollable };
        }

        internal override void UpdateControl(IUIFrameworkControlInner propertiesControl, Control control, FormElement oldElement)
        {
            // structure: Border Panel -> Scrollable panel maybe Scrollable -> Stack layout for elements
            Panel borderPanel = (Panel) control;
            MaxHeightScrollable scrollable = (MaxHeightScrollable) borderPanel.Content;
            StackLayout layout = (StackLayout) scrollable.Content;

            borderPanel.BackgroundColor = borderColor;
            // The border is the outer panel's background showing through its padding; the
            // scrollable's own background covers everything inside. A width of 0 shows no border.
            borderPanel.Padding = new Padding(borderWidth);
            scrollable.BackgroundColor = backColor ?? ColorScheme.DockControl.ToolWindowBackground;
            scrollable.Padding = padding;

            if (IsScrollingEnabled)
            {
                scrollable.Style = "ScrollableVerticalOnly";
                // With allowShrinking false the height is fixed exactly. Otherwise the height is
                // only a maximum, so shorter content makes the area shrink.
                if (scrollableHeightIsFixed)
                {
                    scrollable.Height = scrollableHeight;
                }
                else
                {
                    scrollable.MaximumHeight = scrollableHeight;
                }

            }
            else
            {
                scrollable.Style = "ScrollableDisabledScroll";
            }

            PanelSpec thatPanel = (PanelSpec) oldElement;
            // Children go into the innermost StackLayout, and the old panel's group is passed so
            // FillControls can compare against the previous elements.
            groupBase.FillControls(propertiesControl, ObjectUtil.Apply(thatPanel, p => p.groupBase), layout);
        }

        #endregion

        #region Fluent implementation

        public PanelSpec Padding(int all)
        {
            return Padding(all, all, all, all);
        }

        public PanelSpec Padding(int top, int right, int bottom, int left)
        {
            // Arguments arrive as top, right, bottom, left but Eto's Padding takes left, top,
            // right, bottom. For example, Padding(1, 2, 3, 4) stores left 4, top 1, right 2,
            // bottom 3.
            padding = new Padding(left, top, right, bottom);
            return this;
        }

        public PanelSpec Scrollable(int height, bool resizable = true, bool allowShrinking = true)
        {
            // A positive height is required because IsScrollingEnabled treats any value above zero
            // as "on".
            Validate.Argument(height > 0, nameof(height), "The initial height must be larger than zero.");
            scrollableHeight = height;
            scrollPanelStretchVertically = resizable;
            // allowShrinking is stored inverted: true (the default) makes UpdateControl set
            // MaximumHeight, false makes it set Height.
            scrollableHeightIsFixed = !allowShrinking;

            return this;
        }

        /// <summary>
        /// Turns scrolling on with the given height (as Scrollable does), or leaves it off.
        /// </summary>
        public PanelSpec AutoScroll(bool autoScroll, int height)
        {
            // AutoScroll(false) changes nothing, so scrolling turned on by an earlier Scrollable
            // call stays on. AutoScroll(true, h) uses Scrollable's defaults of resizable and
            // shrinkable.
            return autoScroll ? Scrollable(height) : this;
        }

        public PanelSpec BackColor([CanBeNull] ColorSchemeColor color)
        {
            backColor = color;
            return this;
        }

        public PanelSpec BorderColor([CanBeNull] ColorSchemeColor color)
        {
            // Passing null restores the default container border colour, whereas BackColor(null)
            // defers the fallback to UpdateControl.
            borderColor = color ?? ColorScheme.Controls.Common.BorderContainer;
            return this;
        }

        public PanelSpec BorderWidth(int width)
        {
            borderWidth = width;
            return this;
        }

        #endregion

        #region Disposing
        internal override void DisposeControl(Control control)
        {
            Panel borderPanel = (Panel)control;
            MaxHeightScrollable scrollable = (MaxHeightScrollable)borderPanel.Content;
            StackLayout layout = (StackLayout)scrollable.Content;

            // The inner layout and scrollable are disposed first, then the base disposes the outer
            // panel.
            ControlUtil.DisposeControls(layout, scrollable);

            base.DisposeControl(borderPanel);
        }
        #endregion
    }
}
