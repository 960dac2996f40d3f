namespace Zenranix.Modeler.Utility.UIFramework.Specs
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Zenranix.Modeler.Utility.Forms;

    /// <summary>
    /// Shows a fixed piece of text in a panel, with optional top padding and font style. It is
    /// never resizable and has no children. The text is applied on update, and the height is then
    /// measured to fit it.
    /// </summary>
    public class LabelSpec : InPanelSpec<LabelSpec>
    {
        private readonly string text;
        private readonly int topPadding;
        private readonly FontStyle fontStyle;

        public LabelSpec(string text, int topPadding, FontStyle fontStyle)
        {
            this.text = text;
            this.topPadding = topPadding;
            this.fontStyle = fontStyle;
        }

        internal override bool IsResizable
        {
            get { return false; }
        }

        public override IEnumerable<IHasChildren> Children
        {
            get { return System.Linq.Enumerable.Empty<IHasChildren>(); }
        }

        /// <summary>
        /// Any element that is not a LabelSpec is never equivalent.
        /// </summary>
        internal override bool IsEquivalentTo(FormElement that)
        {
            var thatSpec = that as LabelSpec;
            if (thatSpec == null)
            {
                return false;
            }

            return this.IsEquivalentTo(thatSpec);
        }

        /// <summary>
        /// Adds top padding and font style to the base comparison.
        /// </summary>
        internal override bool IsEquivalentTo(LabelSpec other)
        {
            return base.IsEquivalentTo(other) && other.topPadding == this.topPadding && object.Equals(other.fontStyle, this.fontStyle);
        }

        internal override Control CreateInnerControl(IPropertiesControl propertiesControl)
        {
            var labelControl = new Label();

            // A new font is derived from the label's default font only when a non-regular style is
            // requested.
            if (this.fontStyle != FontStyle.Regular) {
                labelControl.Font = new Font(labelControl.Font, this.fontStyle);
            }

            // Only the top padding is set. Left, right and bottom stay at 0.
            labelControl.Padding = new Padding(0, this.topPadding, 0, 0);
            return labelControl;
        }

        /// <summary>
        /// Changes nothing while the text is unchanged. A new text triggers a height measurement.
        /// </summary>
        protected override void UpdateInnerControl(Control innerControl)
        {
            var label = (Label)innerControl;

            if (label.Text != this.text)
            {
                label.Text = this.text;
                var size = label.Size;
                // The height of 10000 acts as a practically unlimited constraint, so the preferred
                // height is the height the text needs at the label's current width.
                size.Height = 10000;
                label.Height = label.GetPreferredSize(size).Height;
            }
        }

        /// <summary>
        /// Does nothing because a label never resizes, which matches IsResizable returning false.
        /// </summary>
        internal override void ApplyResizable()
        {

        }
    }
}
