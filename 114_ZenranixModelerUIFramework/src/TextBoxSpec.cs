/*
 * Single-line string property spec on an Eto TextBox, and the base of MultilineTextBoxSpec. Values
 * pass to and from the control's Text unchanged and are compared with ordinal string equality.
 * Read-only boxes get ReadOnly and a background colour. The optional maximum length is carried
 * into the control, into equality checks and into the view state.
 */
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.TextBoxes;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.UIFramework
{
    public class TextBoxSpec : TextControlSpec<string>
    {
        /// <summary>
        /// Chains to the main constructor with no maximum length.
        /// </summary>
        internal TextBoxSpec(LocalizableString name, bool rebuildContentsOnTextChange) : this(name, null, rebuildContentsOnTextChange)
        {
        }

        internal TextBoxSpec(LocalizableString name, int? maxLength, bool rebuildContentsOnTextChange) : base(name, rebuildContentsOnTextChange)
        {
            MaxLength = maxLength;
        }

        protected int? MaxLength { get; }

        protected override TextControl CreateTextControl()
        {
            // A null MaxLength becomes 0, which Eto treats as no limit; AutoSelectMode.Always
            // selects the whole text when the box takes focus.
            return new TextBox { MaxLength = MaxLength ?? 0, AutoSelectMode = AutoSelectMode.Always };
        }

        protected override void SelectAll(TextControl textControl)
        {
            ((TextBox)textControl).SelectAll();
        }

        protected override void SetEditability(TextControl textControl, bool isEditable)
        {
            TextBox textBox = (TextBox)textControl;
            textBox.ReadOnly = !isEditable;
            TextBoxStyling.SetReadOnlyBackgroundColor(textBox, isEditable);
        }

        protected override bool ValueEquals(string first, string second)
        {
            // String == compares content ordinally, and two nulls count as equal.
            return first == second;
        }

        protected override string GetControlValue(TextControl textControl)
        {
            return textControl.Text;
        }

        protected override void SetControlValue(TextControl textControl, string value)
        {
            textControl.Text = value;
        }

        protected override PropertyKind Kind => PropertyKind.Text;

        protected override bool InnerEquals(PropertySpec<string> otherPropertySpec)
        {
            // Two boxes that differ only in maximum length are not equal.
            return base.InnerEquals(otherPropertySpec) &&
                   otherPropertySpec is TextBoxSpec otherTextBoxSpec && otherTextBoxSpec.MaxLength == MaxLength;
        }

        protected override IPropertyViewState GetPropertyViewState()
        {
            // The maximum length also goes into the view state, alongside the control and equality
            // checks.
            return new TextBoxPropertyViewState(MaxLength);
        }
    }
}
