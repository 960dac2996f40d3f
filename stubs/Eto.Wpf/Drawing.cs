// Stub of Eto.Wpf (the Eto.Forms WPF platform, not served): a stand-in handler that keeps the
// values set on it and draws nothing; members follow the Eto.Forms handler interfaces.
namespace Eto.Wpf.Drawing
{
    public class FontHandler : Eto.WidgetHandler<System.Windows.Media.Typeface, Eto.Drawing.Font>, Eto.Drawing.Font.IHandler
    {
        public virtual void Create(global::Eto.Drawing.FontFamily @family, global::System.Single @size, global::Eto.Drawing.FontStyle @style, global::Eto.Drawing.FontDecoration @decoration) { Family = @family; FamilyName = @family?.Name; Size = @size; FontStyle = @style; FontDecoration = @decoration; }
        /// <summary>
        /// Keeps nothing, unlike Eto.Wpf, which makes the font from the system font or typeface;
        /// Size, FamilyName and Family stay unset, so WpfTypeface gives Segoe UI unless Control was
        /// set.
        /// </summary>
        public virtual void Create(global::Eto.Drawing.SystemFont @systemFont, global::System.Single? @size, global::Eto.Drawing.FontDecoration @decoration) { }
        public virtual void Create(global::Eto.Drawing.FontTypeface @typeface, global::System.Single @size, global::Eto.Drawing.FontDecoration @decoration) { }
        /// <summary>
        /// Gives an empty size for any text, unlike Eto.Wpf, which measures the text in this font.
        /// </summary>
        public virtual global::Eto.Drawing.SizeF MeasureString(global::System.String @text) { return default; }
        public virtual global::System.Single XHeight { get; set; }
        public virtual global::System.Single Ascent { get; set; }
        public virtual global::System.Single Descent { get; set; }
        public virtual global::System.Single LineHeight { get; set; }
        public virtual global::System.Single Leading { get; set; }
        public virtual global::System.Single Baseline { get; set; }
        public virtual global::System.Single UnderlinePosition { get; set; }
        public virtual global::System.Single UnderlineThickness { get; set; }
        public virtual global::System.Single Size { get; set; }
        public virtual global::System.String FamilyName { get; set; }
        public virtual global::Eto.Drawing.FontStyle FontStyle { get; set; }
        public virtual global::Eto.Drawing.FontDecoration FontDecoration { get; set; }
        public virtual global::Eto.Drawing.FontFamily Family { get; set; }
        public virtual global::Eto.Drawing.FontTypeface Typeface { get; set; }

        /// <summary>The WPF typeface of the family and style kept here.</summary>
        public global::System.Windows.Media.Typeface WpfTypeface => Control ?? new global::System.Windows.Media.Typeface(
            new global::System.Windows.Media.FontFamily(FamilyName ?? Family?.Name ?? "Segoe UI"),
            (FontStyle & global::Eto.Drawing.FontStyle.Italic) != 0 ? global::System.Windows.FontStyles.Italic : global::System.Windows.FontStyles.Normal,
            (FontStyle & global::Eto.Drawing.FontStyle.Bold) != 0 ? global::System.Windows.FontWeights.Bold : global::System.Windows.FontWeights.Normal,
            global::System.Windows.FontStretches.Normal);

        /// <summary>The size in WPF device-independent pixels (the Eto size is in points).</summary>
        public double PixelSize => Size * 96.0 / 72.0;
    }
}

