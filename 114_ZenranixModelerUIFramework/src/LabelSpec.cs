/*
 * A text label placed in the indented panel, with word wrapping on by default and an option to pin
 * it to the standard control height. Font, color and text handling come from LabelSpecBase.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework
{
    public class LabelSpec : LabelSpecBase<LabelSpec>
    {
        private bool hasControlHeight;
        private bool shouldWrapText = true;

        public LabelSpec(LocalizableString text, int topPadding) :
            base(text, topPadding)
        {

        }

        public LabelSpec WrapText(bool wrapText = true)
        {
            shouldWrapText = wrapText;
            return this;
        }

        public LabelSpec DefaultControlHeight(bool defaultControlHeight = true)
        {
            hasControlHeight = defaultControlHeight;
            return this;
        }

        internal override bool IsEquivalentTo(LabelSpec other)
        {
            // Wrap mode is set only when the label is created, so it must match for two specs to
            // be equivalent. Height and alignment need no check because they are reapplied on
            // every update.
            return base.IsEquivalentTo(other) && this.shouldWrapText == other.shouldWrapText;
        }

        internal override Control CreateInnerControl(IUIFrameworkControlInner uiFrameworkControl)
        {
            var label = new Label();

            InitLabelProperties(label);

            // Overrides the ID that InitLabelProperties derived from the label text.
            if (automationId != null) label.ID = automationId;

            label.Wrap = shouldWrapText ? WrapMode.Word : WrapMode.None;
            return label;
        }

        internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl, FormElement oldElement)
        {
            var label = (Label) innerControl;
            if (hasControlHeight)
            {
                // A height of 24 with centered text matches the default control height; the -1
                // below restores automatic height.
                label.Height = 24;
                label.VerticalAlignment = VerticalAlignment.Center;
            }
            else 
            {
                label.Height = -1;
                label.VerticalAlignment = VerticalAlignment.Top;
            }

            UpdateLabelText((Label) innerControl);
            // Applied again because UpdateLabelText resets the ID whenever the text changes.
            if (this.automationId != null) label.ID = this.automationId;
        }
    }
}
