/*
 * Holds one style's settings (font, colours, four borders, text alignment and free custom style
 * text), each in an undo-aware field behind a model property. GetStyleAsString turns them into a
 * CSS-like declaration string, which MxStyleAsString and StyleAsString both return. Which parts
 * appear depends on the container's HasFontStyling and HasBorderAndBackgroundStyling flags and on
 * the per-value override flags. Separately, Cascade and CascadeYourself fill the Cascaded*
 * properties with effective font and background values along a chain of styles. GetFont reads only
 * those cascaded values, so until one of the two cascade methods runs they hold their type
 * defaults, such as size 0.
 */
#nullable disable
using System.ComponentModel;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using System.Drawing;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Styling
{
    [TypeConverter(typeof(MxStyleTypeConverter))]
    [ModelClass("DocumentTemplates", "Style", SdkName="DocumentTemplates$Style")]
    public sealed class MxStyle : DocumentObject<IHasStyling>, ICopyable, IDeletable
    {
        #region Constants

        /// <summary>
        /// Initial values the constructor gives the matching fields; the colour defaults are built
        /// inline in the constructor instead.
        /// </summary>
        public const MxFontFamily DEFAULT_FONT_FAMILY = MxFontFamily.Helvetica;
        public const int DEFAULT_FONT_SIZE = 10;
        public const bool DEFAULT_BOLD = false;
        public const bool DEFAULT_ITALIC = false;
        public const bool DEFAULT_OVERRIDE_FONT_FAMILY = false;
        public const bool DEFAULT_OVERRIDE_FONT_SIZE = false;
        public const bool DEFAULT_OVERRIDE_BOLD = false;
        public const bool DEFAULT_OVERRIDE_ITALIC = false;
        public const bool DEFAULT_OVERRIDE_FONT_COLOR = false;
        public const bool DEFAULT_OVERRIDE_BACKGROUND_COLOR = false;
        public const MxBorderStyle DEFAULT_BORDER_STYLE_TOP = MxBorderStyle.None;
        public const MxBorderStyle DEFAULT_BORDER_STYLE_BOTTOM = MxBorderStyle.None;
        public const MxBorderStyle DEFAULT_BORDER_STYLE_LEFT = MxBorderStyle.None;
        public const MxBorderStyle DEFAULT_BORDER_STYLE_RIGHT = MxBorderStyle.None;
        public const int DEFAULT_BORDER_WIDTH_TOP = 1;
        public const int DEFAULT_BORDER_WIDTH_BOTTOM = 1;
        public const int DEFAULT_BORDER_WIDTH_LEFT = 1;
        public const int DEFAULT_BORDER_WIDTH_RIGHT = 1;
        public const MxTextAlign DEFAULT_TEXT_ALIGN = MxTextAlign.Left;
        public const string DEFAULT_CUSTOM_STYLES = "";

        #endregion

        #region Member variables

        /// <summary>
        /// Every stored setting lives in an UndoAware wrapper owned by this object, and the public
        /// properties below only forward to its Value.
        /// </summary>
        private readonly UndoAware<MxFontFamily> _fontFamily; //1
        private readonly UndoAware<int> _fontSize; //2
        private readonly UndoAware<bool> _bold; //3
        private readonly UndoAware<bool> _italic; //4
        private readonly UndoAware<Color> _fontColor; //5
        private readonly UndoAware<Color> _backgroundColor; //6
        /// <summary>
        /// Override flags gate two things: whether the matching declaration is written by
        /// GetStyleAsString, and whether this style's own value wins over the parent's in Cascade.
        /// </summary>
        private readonly UndoAware<bool> _overrideFontFamily; //7
        private readonly UndoAware<bool> _overrideFontSize; //8
        private readonly UndoAware<bool> _overrideBold; //9
        private readonly UndoAware<bool> _overrideItalic; //10
        private readonly UndoAware<bool> _overrideFontColor; //11
        private readonly UndoAware<bool> _overrideBackgroundColor; //12
        /// <summary>
        /// A side whose style is MxBorderStyle.None produces no border declaration, whatever its
        /// width and colour are.
        /// </summary>
        private readonly UndoAware<MxBorderStyle> _borderStyleTop; //13
        private readonly UndoAware<MxBorderStyle> _borderStyleBottom; //14
        private readonly UndoAware<MxBorderStyle> _borderStyleLeft; //15
        private readonly UndoAware<MxBorderStyle> _borderStyleRight; //16
        private readonly UndoAware<int> _borderWidthTop; //17
        private readonly UndoAware<int> _borderWidthBottom; //18
        private readonly UndoAware<int> _borderWidthLeft; //19
        private readonly UndoAware<int> _borderWidthRight; //20
        private readonly UndoAware<Color> _borderColorTop; //21
        private readonly UndoAware<Color> _borderColorBottom; //22
        private readonly UndoAware<Color> _borderColorLeft; //23
        private readonly UndoAware<Color> _borderColorRight; //24
        private readonly UndoAware<MxTextAlign> _textAlign; //25
        private readonly UndoAware<string> _customStyles; //26

        /// <summary>
        /// Recomputed on every read with no caching; MxStyleTypeConverter uses it when a style is
        /// converted to string.
        /// </summary>
        public string MxStyleAsString
        {
            get
            {
                return GetStyleAsString();
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Every field starts at the defaults above. Color.FromArgb with three arguments gives full
        /// alpha, so the font and border colours start opaque black and the background opaque
        /// white.
        /// </summary>
        public MxStyle(IHasStyling container):base(container)
        {
            _fontFamily = new UndoAware<MxFontFamily>(this, DEFAULT_FONT_FAMILY, false);
            _fontSize = new UndoAware<int>(this, DEFAULT_FONT_SIZE, false);
            _bold = new UndoAware<bool>(this, DEFAULT_BOLD, false);
            _italic = new UndoAware<bool>(this, DEFAULT_ITALIC, false);
            _fontColor = new UndoAware<Color>(this, Color.FromArgb(0, 0, 0), false);
            _backgroundColor = new UndoAware<Color>(this, Color.FromArgb(255, 255, 255), false);
            _overrideFontFamily = new UndoAware<bool>(this, DEFAULT_OVERRIDE_FONT_FAMILY, false);
            _overrideFontSize = new UndoAware<bool>(this, DEFAULT_OVERRIDE_FONT_SIZE, false);
            _overrideBold = new UndoAware<bool>(this, DEFAULT_OVERRIDE_BOLD, false);
            _overrideItalic = new UndoAware<bool>(this, DEFAULT_OVERRIDE_ITALIC, false);
            _overrideFontColor = new UndoAware<bool>(this, DEFAULT_OVERRIDE_FONT_COLOR, false);
            _overrideBackgroundColor = new UndoAware<bool>(this, DEFAULT_OVERRIDE_BACKGROUND_COLOR, false);
            _borderStyleTop = new UndoAware<MxBorderStyle>(this, DEFAULT_BORDER_STYLE_TOP, false);
            _borderStyleBottom = new UndoAware<MxBorderStyle>(this, DEFAULT_BORDER_STYLE_BOTTOM, false);
            _borderStyleLeft = new UndoAware<MxBorderStyle>(this, DEFAULT_BORDER_STYLE_LEFT, false);
            _borderStyleRight = new UndoAware<MxBorderStyle>(this, DEFAULT_BORDER_STYLE_RIGHT, false);
            _borderWidthTop = new UndoAware<int>(this, DEFAULT_BORDER_WIDTH_TOP, false);
            _borderWidthBottom = new UndoAware<int>(this, DEFAULT_BORDER_WIDTH_BOTTOM, false);
            _borderWidthLeft = new UndoAware<int>(this, DEFAULT_BORDER_WIDTH_LEFT, false);
            _borderWidthRight = new UndoAware<int>(this, DEFAULT_BORDER_WIDTH_RIGHT, false);
            _borderColorTop = new UndoAware<Color>(this, Color.FromArgb(0, 0, 0), false);
            _borderColorBottom = new UndoAware<Color>(this, Color.FromArgb(0, 0, 0), false);
            _borderColorLeft = new UndoAware<Color>(this, Color.FromArgb(0, 0, 0), false);
            _borderColorRight = new UndoAware<Color>(this, Color.FromArgb(0, 0, 0), false);
            _textAlign = new UndoAware<MxTextAlign>(this, DEFAULT_TEXT_ALIGN, false);
            _customStyles = new UndoAware<string>(this, DEFAULT_CUSTOM_STYLES, false);
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Builds the string by appending declarations in a fixed order: font, then borders and
        /// background, then custom text. For example, with font styling on, OverrideFontSize and
        /// OverrideBold set, FontSize 12 and Bold true, the font part is "font-size: 12pt;
        /// font-weight: bold;". Font declarations other than font-weight end in "; " with a space,
        /// while all the others end in ";" only.
        /// </summary>
        private string GetStyleAsString()
        {
            var resultString = "";
            // When the container does not support font styling, every font override flag is
            // ignored here.
            if (Container.HasFontStyling)
            {
                if (OverrideFontColor)
                    resultString += string.Format("color: #{0}; ", ColorToHexString(FontColor));
                // The family, like the border styles and alignment below, is written as its enum
                // name, without any mapping.
                if (OverrideFontFamily)
                    resultString += string.Format("font-family: {0}; ", FontFamily);
                if (OverrideFontSize)
                    resultString += string.Format("font-size: {0}pt; ", FontSize);
                if (OverrideItalic)
                    resultString += string.Format("font-style: {0}; ", Italic ? "italic" : "normal");
                if (OverrideBold)
                    resultString += string.Format("font-weight: {0};", Bold ? "bold" : "normal");
            }
            // This section covers borders, background and alignment together, so one container
            // flag enables all of them.
            if (Container.HasBorderAndBackgroundStyling)
            {
                if (BorderStyleTop != MxBorderStyle.None)
                    resultString += string.Format("border-top: {0}px {1} #{2};", BorderWidthTop, BorderStyleTop, ColorToHexString(BorderColorTop));
                if (BorderStyleBottom != MxBorderStyle.None)
                    resultString += string.Format("border-bottom: {0}px {1} #{2};", BorderWidthBottom, BorderStyleBottom, ColorToHexString(BorderColorBottom));
                if (BorderStyleLeft != MxBorderStyle.None)
                    resultString += string.Format("border-left: {0}px {1} #{2};", BorderWidthLeft, BorderStyleLeft, ColorToHexString(BorderColorLeft));
                if (BorderStyleRight != MxBorderStyle.None)
                    resultString += string.Format("border-right: {0}px {1} #{2};", BorderWidthRight, BorderStyleRight, ColorToHexString(BorderColorRight));
                if (OverrideBackgroundColor)
                    resultString += string.Format("background-color: #{0};", ColorToHexString(BackgroundColor));
                // Unlike the others, alignment has no override flag: it is written whenever this
                // section is enabled, so the default gives "text-align: Left;".
                resultString += string.Format("text-align: {0};", TextAlign.ToString());
            }
            // Custom text is appended after StringUtil.Compactify, even when neither container
            // flag is set. It is not separated from the previous declaration, so a leading space
            // or semicolon only comes from the custom text itself.
            resultString += StringUtil.Compactify(CustomStyles);
            return resultString;
        }

        /// <summary>
        /// Produces six uppercase hex digits in red, green and blue order; alpha is dropped, and
        /// the caller adds the leading '#'.
        /// </summary>
        private static string ColorToHexString(Color color)
        {
            var hex = new char[] {
                '0','1','2','3','4','5','6','7','8','9','A','B','C','D','E','F'
            };

            var bytes = new byte[] { color.R, color.G, color.B };
            var chars = new char[bytes.Length * 2];

            for (var i = 0; i < bytes.Length; i++)
            {
                var b = bytes[i];
                // The high nibble gives the first digit and the low nibble the second: for
                // Color.FromArgb(255, 128, 0) the bytes 255, 128 and 0 give "FF8000".
                chars[i * 2] = hex[b >> 4];
                chars[i * 2 + 1] = hex[b & 0xF];
            }
            return new string(chars);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Effective values worked out by Cascade or CascadeYourself. They are plain
        /// auto-properties, not undo-aware and not model properties, and only font attributes and
        /// background colour have them.
        /// </summary>
        public MxFontFamily CascadedFontFamily { get; set; }
        public int CascadedFontSize { get; set; }
        public bool CascadedBold { get; set; }
        public bool CascadedItalic { get; set; }
        public Color CascadedFontColor { get; set; }
        public Color CascadedBackgroundColor { get; set; }

        /// <summary>
        /// Uses the cascaded values, not FontFamily, FontSize and the rest, so it reflects the last
        /// cascade run, not later property changes.
        /// </summary>
        public Font GetFont()
        {
            return FontCache.GetFont(CascadedFontFamily, CascadedFontSize, CascadedBold, CascadedItalic);
        }

        #region Implementation of ICopyable

        public bool CanBeCopied()
        {
            return true;
        }

        /// <summary>
        /// The copy is made by Replicator against the same container, typed as IHasStyling.
        /// </summary>
        public ICopyable GetCopy()
        {
            return Replicator.MakeCopy(this, Container, typeof(IHasStyling));
        }

        #endregion

        #region Implementation of IDeletable

        /// <summary>
        /// Does nothing, and CanBeDeleted below returns false.
        /// </summary>
        public void Delete()
        {
        }

        public bool CanBeDeleted()
        {
            return false;
        }

        #endregion

        #endregion

        #region Internal

        /// <summary>
        /// For each of the six cascaded values, this style's own value is used when its override
        /// flag is set; otherwise the value is taken from style's cascaded value. For example, if
        /// the parent's cascaded size is 10 and this FontSize is 14, the result is 10 with
        /// OverrideFontSize false and 14 with it true. Because style's cascaded values are read,
        /// style must itself be cascaded first, starting from a root that called CascadeYourself.
        /// Borders, alignment and custom text do not cascade.
        /// </summary>
        public void Cascade(MxStyle style)
        {
            CascadedBackgroundColor = OverrideBackgroundColor ? BackgroundColor : style.CascadedBackgroundColor;
            CascadedBold = OverrideBold ? Bold : style.CascadedBold;
            CascadedFontColor = OverrideFontColor ? FontColor : style.CascadedFontColor;
            CascadedFontFamily = OverrideFontFamily ? FontFamily : style.CascadedFontFamily;
            CascadedFontSize = OverrideFontSize ? FontSize : style.CascadedFontSize;
            CascadedItalic = OverrideItalic ? Italic : style.CascadedItalic;
        }

        /// <summary>
        /// Copies the own values without looking at any override flag, which makes this style the
        /// start of a cascade chain.
        /// </summary>
        internal void CascadeYourself()
        {
            CascadedBackgroundColor = BackgroundColor;
            CascadedBold = Bold;
            CascadedFontColor = FontColor;
            CascadedFontFamily = FontFamily;
            CascadedFontSize = FontSize;
            CascadedItalic = Italic;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Every property below only reads or writes its UndoAware field; any undo handling happens
        /// in that wrapper, not here.
        /// </summary>
        [ModelProperty("FontFamily", RetentionType.GetSet, SdkName = "fontFamily")]
        public MxFontFamily FontFamily
        {
            get { return _fontFamily.Value; }
            set { _fontFamily.Value = value; }
        }

        [ModelProperty("FontSize", RetentionType.GetSet, SdkName = "fontSize")]
        public int FontSize
        {
            get { return _fontSize.Value; }
            set { _fontSize.Value = value; }
        }

        [ModelProperty("Bold", RetentionType.GetSet, SdkName = "bold")]
        public bool Bold
        {
            get { return _bold.Value; }
            set { _bold.Value = value; }
        }

        [ModelProperty("Italic", RetentionType.GetSet, SdkName = "italic")]
        public bool Italic
        {
            get { return _italic.Value; }
            set { _italic.Value = value; }
        }

        [ModelProperty("FontColor", RetentionType.GetSet, SdkName = "fontColor")]
        public Color FontColor
        {
            get { return _fontColor.Value; }
            set { _fontColor.Value = value; }
        }

        [ModelProperty("BackgroundColor", RetentionType.GetSet, SdkName = "backgroundColor")]
        public Color BackgroundColor
        {
            get { return _backgroundColor.Value; }
            set { _backgroundColor.Value = value; }
        }

        [ModelProperty("OverrideFontFamily", RetentionType.GetSet, SdkName = "overrideFontFamily")]
        public bool OverrideFontFamily
        {
            get { return _overrideFontFamily.Value; }
            set { _overrideFontFamily.Value = value; }
        }

        [ModelProperty("OverrideFontSize", RetentionType.GetSet, SdkName = "overrideFontSize")]
        public bool OverrideFontSize
        {
            get { return _overrideFontSize.Value; }
            set { _overrideFontSize.Value = value; }
        }

        /// <summary>
        /// The model property name here is OverrideFontWeight, unlike the C# and SDK names, and the
        /// next property likewise pairs OverrideFontStyle with OverrideItalic.
        /// </summary>
        [ModelProperty("OverrideFontWeight", RetentionType.GetSet, SdkName = "overrideBold")]
        public bool OverrideBold
        {
            get { return _overrideBold.Value; }
            set { _overrideBold.Value = value; }
        }

        [ModelProperty("OverrideFontStyle", RetentionType.GetSet, SdkName = "overrideItalic")]
        public bool OverrideItalic
        {
            get { return _overrideItalic.Value; }
            set { _overrideItalic.Value = value; }
        }

        [ModelProperty("OverrideFontColor", RetentionType.GetSet, SdkName = "overrideFontColor")]
        public bool OverrideFontColor
        {
            get { return _overrideFontColor.Value; }
            set { _overrideFontColor.Value = value; }
        }

        [ModelProperty("OverrideBackgroundColor", RetentionType.GetSet, SdkName = "overrideBackgroundColor")]
        public bool OverrideBackgroundColor
        {
            get { return _overrideBackgroundColor.Value; }
            set { _overrideBackgroundColor.Value = value; }
        }

        [ModelProperty("BorderStyleTop", RetentionType.GetSet, SdkName = "borderStyleTop")]
        public MxBorderStyle BorderStyleTop
        {
            get { return _borderStyleTop.Value; }
            set { _borderStyleTop.Value = value; }
        }

        [ModelProperty("BorderStyleBottom", RetentionType.GetSet, SdkName = "borderStyleBottom")]
        public MxBorderStyle BorderStyleBottom
        {
            get { return _borderStyleBottom.Value; }
            set { _borderStyleBottom.Value = value; }
        }

        [ModelProperty("BorderStyleLeft", RetentionType.GetSet, SdkName = "borderStyleLeft")]
        public MxBorderStyle BorderStyleLeft
        {
            get { return _borderStyleLeft.Value; }
            set { _borderStyleLeft.Value = value; }
        }

        [ModelProperty("BorderStyleRight", RetentionType.GetSet, SdkName = "borderStyleRight")]
        public MxBorderStyle BorderStyleRight
        {
            get { return _borderStyleRight.Value; }
            set { _borderStyleRight.Value = value; }
        }

        [ModelProperty("BorderWidthTop", RetentionType.GetSet, SdkName = "borderWidthTop")]
        public int BorderWidthTop
        {
            get { return _borderWidthTop.Value; }
            set { _borderWidthTop.Value = value; }
        }

        [ModelProperty("BorderWidthBottom", RetentionType.GetSet, SdkName = "borderWidthBottom")]
        public int BorderWidthBottom
        {
            get { return _borderWidthBottom.Value; }
            set { _borderWidthBottom.Value = value; }
        }

        [ModelProperty("BorderWidthLeft", RetentionType.GetSet, SdkName = "borderWidthLeft")]
        public int BorderWidthLeft
        {
            get { return _borderWidthLeft.Value; }
            set { _borderWidthLeft.Value = value; }
        }

        [ModelProperty("BorderWidthRight", RetentionType.GetSet, SdkName = "borderWidthRight")]
        public int BorderWidthRight
        {
            get { return _borderWidthRight.Value; }
            set { _borderWidthRight.Value = value; }
        }

        [ModelProperty("BorderColorTop", RetentionType.GetSet, SdkName = "borderColorTop")]
        public Color BorderColorTop
        {
            get { return _borderColorTop.Value; }
            set { _borderColorTop.Value = value; }
        }

        [ModelProperty("BorderColorBottom", RetentionType.GetSet, SdkName = "borderColorBottom")]
        public Color BorderColorBottom
        {
            get { return _borderColorBottom.Value; }
            set { _borderColorBottom.Value = value; }
        }

        [ModelProperty("BorderColorLeft", RetentionType.GetSet, SdkName = "borderColorLeft")]
        public Color BorderColorLeft
        {
            get { return _borderColorLeft.Value; }
            set { _borderColorLeft.Value = value; }
        }

        [ModelProperty("BorderColorRight", RetentionType.GetSet, SdkName = "borderColorRight")]
        public Color BorderColorRight
        {
            get { return _borderColorRight.Value; }
            set { _borderColorRight.Value = value; }
        }

        [ModelProperty("TextAlign", RetentionType.GetSet, SdkName = "textAlign")]
        public MxTextAlign TextAlign
        {
            get { return _textAlign.Value; }
            set { _textAlign.Value = value; }
        }

        /// <summary>
        /// The model name is CustomCss, while the SDK name is customStyles. The value is appended
        /// to the style string after Compactify.
        /// </summary>
        [ModelProperty("CustomCss", RetentionType.GetSet, SdkName = "customStyles")]
        public string CustomStyles
        {
            get { return _customStyles.Value; }
            set { _customStyles.Value = value; }
        }

        /// <summary>
        /// Private, read-only model property that exposes the same text as MxStyleAsString, again
        /// recomputed on each read.
        /// </summary>
        [ModelProperty("StyleAsString", RetentionType.ReadOnly, SdkName = "styleAsString")]
        private string StyleAsString => GetStyleAsString();

        #endregion

        /// <summary>
        /// Returns the fixed help page name "style".
        /// </summary>
        public override string GetHelpPageName()
        {
            return "style";
        }
    }
}
