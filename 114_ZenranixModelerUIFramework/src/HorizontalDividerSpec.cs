/*
 * Builds a fixed one-pixel-high Panel filled with a color-scheme color, defaulting to the divider
 * background and overridable through the fluent BackgroundColor setter. It is not resizable and
 * exposes no groups. CreateControl applies the current color when the panel is built, and
 * UpdateControl reapplies it to an existing panel.
 */
using System.Collections.Generic;
using System.Linq;

using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    public class HorizontalDividerSpec : FluentFormElement<HorizontalDividerSpec>
    {
        private ColorSchemeColor backgroundColor;

        public HorizontalDividerSpec()
        {
            backgroundColor = ColorScheme.Controls.Divider.Background;
        }

        internal override bool IsResizable => false;

        public override IEnumerable<IGroup> Groups => Enumerable.Empty<IGroup>();

        /// <summary>
        /// Equivalence ignores color, so any two dividers match; a color change is carried only by
        /// UpdateControl.
        /// </summary>
        internal override bool IsEquivalentTo(FormElement that) => that is HorizontalDividerSpec;

        internal override Control CreateControl(IUIFrameworkControlInner propertiesControl) => new Panel()
        {
            ID = "HorizontalDivider",
            Height = 1,
            BackgroundColor = backgroundColor
        };

        /// <summary>
        /// The cast assumes the control came from CreateControl; any non-Panel throws
        /// InvalidCastException.
        /// </summary>
        internal override void UpdateControl(IUIFrameworkControlInner propertiesControl, Control control, FormElement oldElement) => ((Panel)control).BackgroundColor = backgroundColor;

        public HorizontalDividerSpec BackgroundColor(ColorSchemeColor color)
        {
            backgroundColor = color;
            return this;
        }
    }
}
