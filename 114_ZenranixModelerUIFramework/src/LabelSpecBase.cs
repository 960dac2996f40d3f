/*
 * Holds the font size, boldness, color and text shared by label-like panel specs and applies them
 * to an Eto TextControl. Subclasses call InitLabelProperties when creating their control and
 * UpdateLabelText when updating it. The text is left out of equivalence because each update
 * rewrites it.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Controls.UIAutomation;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework
{
    public abstract class LabelSpecBase<TSpec> : InPanelSpec<TSpec>
        where TSpec : LabelSpecBase<TSpec>
    {
        private bool bold;
        private FontSize fontSize;
        /// <summary>
        /// Null means no color has been chosen. TextColor rejects null, so the scheme's default
        /// text color applies only while no color is set.
        /// </summary>
        private ColorSchemeColor textColor;

        internal LocalizableString Text { get; }

        internal override bool IsResizable => false;

        public override IEnumerable<IGroup> Groups => Enumerable.Empty<IGroup>();

        protected LabelSpecBase(LocalizableString text, int topPadding) : base(topPadding)
        {
            Text = text;
        }

        /// <summary>
        /// Text is not compared; UpdateLabelText refreshes it on a reused label.
        /// </summary>
        internal override bool IsEquivalentTo(TSpec other)
        {
            return 
                base.IsEquivalentTo(other) &&
                fontSize == other.fontSize &&
                bold == other.bold &&
                textColor == other.textColor;
        }

        protected void InitLabelProperties(TextControl label, FontDecoration fontDecoration = FontDecoration.None)
        {
            // FontSizeConverter maps the FontSize choice to a numeric size. Bold swaps the system
            // font rather than adding a decoration, so fontDecoration stays free for callers.
            var fontSize = FontSizeConverter.ToValue(this.fontSize);
            var fontType = bold ? SystemFont.Bold : SystemFont.Label;

            label.Font = new Font(fontType, fontSize, fontDecoration);
            label.TextColor = textColor ?? ColorScheme.Text.Default;
            // The automation ID comes from the untranslated text, so it stays the same across
            // languages.
            label.ID = Text.OriginalValue.GetAutomationId("label");
        }

        protected void UpdateLabelText(TextControl label)
        {
            // Comparing with the localized value skips the write when nothing changed, which also
            // leaves any ID set by a subclass untouched.
            if (label.Text != Text.LocalizedValue)
            {
                label.Text = (string)Text;
                label.ID = Text.OriginalValue.GetAutomationId("label");
            }
        }

        public TSpec BoldFontStyle(bool bold = true)
        {
            this.bold = bold;
            return (TSpec)this;
        }

        public TSpec TextColor(ColorSchemeColor color)
        {
            Validate.ArgumentNotNull(color, "color");
            textColor = color;
            return (TSpec)this;
        }

        /// <summary>
        /// Sets the font size to be used for this spec's label. The actual font size may depend on the platform.
        /// </summary>
        /// <param name="size">
        /// The used font size.
        /// </param>
        public TSpec FontSize(FontSize size = UIFramework.FontSize.Body)
        {
            this.fontSize = size;
            return (TSpec)this;
        }
    }
}
