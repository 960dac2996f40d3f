/*
 * Exposes a catalogue of named images as static System.Drawing.Image properties. Each property
 * holds no state of its own and reads the Value of a matching lazy_ field every time it is
 * accessed. Most icons here come in seven forms: _Raw, the bare name, _Unscaled, _Half,
 * _OneAndAHalf, _Double and _DarkModeAware. Each icon also has a ...WithSize method that maps an
 * IconSize to one of five of those forms, so callers reach _Raw and _DarkModeAware only by reading
 * those properties directly. System.Drawing and Eto.Drawing both define Image and Bitmap, so the
 * aliases fix those short names to System.Drawing, and the properties write the type out in full
 * anyway.
 */
using System;
using System.Drawing;
using Eto.Drawing;
using Bitmap = System.Drawing.Bitmap;
using Image = System.Drawing.Image;

namespace Zenranix.Modeler.Theming
{
    public partial class Icons
    {
        /// <summary>
        /// These are the half, one-and-a-half and double forms of the logo. Each getter passes on
        /// whatever its field's Value returns rather than copying it, so a caller that disposes or
        /// changes the image affects everything else holding that same object.
        /// </summary>
        public static System.Drawing.Image MaiaLogoCombinationMark_Half => lazy_MaiaLogoCombinationMark_Half.Value;
        public static System.Drawing.Image MaiaLogoCombinationMark_OneAndAHalf => lazy_MaiaLogoCombinationMark_OneAndAHalf.Value;
        public static System.Drawing.Image MaiaLogoCombinationMark_Double => lazy_MaiaLogoCombinationMark_Double.Value;

        /// <summary>
        /// Picks one logo variant by size. For example, IconSize.Half returns
        /// MaiaLogoCombinationMark_Half. Only the property in the chosen case is read, so one call
        /// never reaches the lazy_ fields of the other four sizes.
        /// </summary>
        public static System.Drawing.Image MaiaLogoCombinationMarkWithSize(IconSize iconSize)
        {
            // The enum member is spelled OneAndHalf but the property suffix is OneAndAHalf. A text
            // search for one spelling will not find the other, and every switch in this file
            // relies on this pairing.
            switch (iconSize)
            {
                case IconSize.Half: return MaiaLogoCombinationMark_Half;
                // Default maps to the bare name, not to _Unscaled. The two are distinct variants
                // with separate fields, and swapping these cases would silently return a
                // differently scaled image.
                case IconSize.Default: return MaiaLogoCombinationMark;
                case IconSize.Unscaled: return MaiaLogoCombinationMark_Unscaled;
                case IconSize.OneAndHalf: return MaiaLogoCombinationMark_OneAndAHalf;
                case IconSize.Double: return MaiaLogoCombinationMark_Double;

                // Any IconSize with no case lands here, including an integer cast to the enum that
                // names no member. Interpolation then prints the raw number, so (IconSize)99
                // yields a message ending in "size 99".
                default: throw new System.NotSupportedException($"MaiaLogoCombinationMarkWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// No IconSize value leads to this dark-mode form or to the _Raw form declared below it.
        /// Code that needs either reads these properties directly instead of going through the
        /// WithSize method.
        /// </summary>
        public static System.Drawing.Image MaiaLogoCombinationMark_DarkModeAware => lazy_MaiaLogoCombinationMark_DarkModeAware.Value;
        /// <summary>
        /// _Raw is kept apart from the bare MaiaThemeModifier and from _Unscaled, and each has its
        /// own field, so the three can hold different images.
        /// </summary>
        public static System.Drawing.Image MaiaThemeModifier_Raw => lazy_MaiaThemeModifier_Raw.Value;
        public static System.Drawing.Image MaiaThemeModifier => lazy_MaiaThemeModifier.Value;
        public static System.Drawing.Image MaiaThemeModifier_Unscaled => lazy_MaiaThemeModifier_Unscaled.Value;
        public static System.Drawing.Image MaiaThemeModifier_Half => lazy_MaiaThemeModifier_Half.Value;
        public static System.Drawing.Image MaiaThemeModifier_OneAndAHalf => lazy_MaiaThemeModifier_OneAndAHalf.Value;
        public static System.Drawing.Image MaiaThemeModifier_Double => lazy_MaiaThemeModifier_Double.Value;

        /// <summary>
        /// Same mapping as for the logo, applied to the theme-modifier icon. For example,
        /// IconSize.Unscaled returns MaiaThemeModifier_Unscaled, while IconSize.Default returns the
        /// bare MaiaThemeModifier.
        /// </summary>
        public static System.Drawing.Image MaiaThemeModifierWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                // Half comes first among the cases, but that order has no effect. A C# switch on
                // an enum compares against constants, so reordering the cases changes nothing.
                case IconSize.Half: return MaiaThemeModifier_Half;
                case IconSize.Default: return MaiaThemeModifier;
                case IconSize.Unscaled: return MaiaThemeModifier_Unscaled;
                case IconSize.OneAndHalf: return MaiaThemeModifier_OneAndAHalf;
                case IconSize.Double: return MaiaThemeModifier_Double;

                // The method name is written into the message text by hand. If the method is
                // renamed, this string keeps the old name unless it is edited too.
                default: throw new System.NotSupportedException($"MaiaThemeModifierWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// This is the dark-mode variant of the theme modifier, read straight from its own field
        /// just like every other property in this file.
        /// </summary>
        public static System.Drawing.Image MaiaThemeModifier_DarkModeAware => lazy_MaiaThemeModifier_DarkModeAware.Value;
        /// <summary>
        /// The translate icon's seven properties follow here, each backed by a lazy_ field of the
        /// same name with a "lazy_" prefix.
        /// </summary>
        public static System.Drawing.Image MaiaTranslate_Raw => lazy_MaiaTranslate_Raw.Value;
        public static System.Drawing.Image MaiaTranslate => lazy_MaiaTranslate.Value;
        public static System.Drawing.Image MaiaTranslate_Unscaled => lazy_MaiaTranslate_Unscaled.Value;
        public static System.Drawing.Image MaiaTranslate_Half => lazy_MaiaTranslate_Half.Value;
        public static System.Drawing.Image MaiaTranslate_OneAndAHalf => lazy_MaiaTranslate_OneAndAHalf.Value;
        public static System.Drawing.Image MaiaTranslate_Double => lazy_MaiaTranslate_Double.Value;

        /// <summary>
        /// Returns one translate variant, for example MaiaTranslate_OneAndAHalf for
        /// IconSize.OneAndHalf. The method adds no scaling of its own; it only selects which
        /// property to read.
        /// </summary>
        public static System.Drawing.Image MaiaTranslateWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return MaiaTranslate_Half;
                // Default resolves to the unsuffixed MaiaTranslate property.
                case IconSize.Default: return MaiaTranslate;
                case IconSize.Unscaled: return MaiaTranslate_Unscaled;
                case IconSize.OneAndHalf: return MaiaTranslate_OneAndAHalf;
                case IconSize.Double: return MaiaTranslate_Double;

                // There is no fallback to the default size. An unsupported size throws, so callers
                // that want a fallback must catch NotSupportedException themselves.
                default: throw new System.NotSupportedException($"MaiaTranslateWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// This is MaiaTranslate's dark-mode form. The next line starts the MaiaWhite group, whose
        /// name is an identifier like the others and is not chosen by theme.
        /// </summary>
        public static System.Drawing.Image MaiaTranslate_DarkModeAware => lazy_MaiaTranslate_DarkModeAware.Value;
        public static System.Drawing.Image MaiaWhite_Raw => lazy_MaiaWhite_Raw.Value;
        public static System.Drawing.Image MaiaWhite => lazy_MaiaWhite.Value;
        public static System.Drawing.Image MaiaWhite_Unscaled => lazy_MaiaWhite_Unscaled.Value;
        public static System.Drawing.Image MaiaWhite_Half => lazy_MaiaWhite_Half.Value;
        public static System.Drawing.Image MaiaWhite_OneAndAHalf => lazy_MaiaWhite_OneAndAHalf.Value;
        public static System.Drawing.Image MaiaWhite_Double => lazy_MaiaWhite_Double.Value;

        /// <summary>
        /// For example, MaiaWhiteWithSize(IconSize.Double) reads MaiaWhite_Double and, through it,
        /// only the Value of lazy_MaiaWhite_Double.
        /// </summary>
        public static System.Drawing.Image MaiaWhiteWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return MaiaWhite_Half;
                // The default case returns the bare MaiaWhite property, which is distinct from
                // MaiaWhite_Unscaled returned one case below.
                case IconSize.Default: return MaiaWhite;
                case IconSize.Unscaled: return MaiaWhite_Unscaled;
                case IconSize.OneAndHalf: return MaiaWhite_OneAndAHalf;
                case IconSize.Double: return MaiaWhite_Double;

                // This throw is reached only for values with no case above. Adding a member to
                // IconSize without adding a case here makes that new size throw at run time rather
                // than fail to compile.
                default: throw new System.NotSupportedException($"MaiaWhiteWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// MaiaWhite_DarkModeAware sits beside the sized forms but outside the switch, so it is
        /// never selected by size.
        /// </summary>
        public static System.Drawing.Image MaiaWhite_DarkModeAware => lazy_MaiaWhite_DarkModeAware.Value;
        /// <summary>
        /// The MainLine group uses the same seven-property layout, each entry a one-line getter
        /// over its lazy_ field.
        /// </summary>
        public static System.Drawing.Image MainLine_Raw => lazy_MainLine_Raw.Value;
        public static System.Drawing.Image MainLine => lazy_MainLine.Value;
        public static System.Drawing.Image MainLine_Unscaled => lazy_MainLine_Unscaled.Value;
        public static System.Drawing.Image MainLine_Half => lazy_MainLine_Half.Value;
        public static System.Drawing.Image MainLine_OneAndAHalf => lazy_MainLine_OneAndAHalf.Value;
        public static System.Drawing.Image MainLine_Double => lazy_MainLine_Double.Value;

        /// <summary>
        /// This is the size selector for MainLine. IconSize.Half yields MainLine_Half, and each of
        /// the other four cases pairs with the suffix of the same name, except that OneAndHalf
        /// pairs with _OneAndAHalf.
        /// </summary>
        public static System.Drawing.Image MainLineWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return MainLine_Half;
                case IconSize.Default: return MainLine;
                case IconSize.Unscaled: return MainLine_Unscaled;
                case IconSize.OneAndHalf: return MainLine_OneAndAHalf;
                case IconSize.Double: return MainLine_Double;

                // The message names MainLineWithSize and the requested size, which is the only
                // clue a caller gets about which icon lookup failed.
                default: throw new System.NotSupportedException($"MainLineWithSize does not support size {iconSize}");
            }
        }

        
        /// <summary>
        /// This is the dark-mode form of MainLine. Like the other _DarkModeAware properties, it is
        /// a plain read with no check of the current theme in this getter.
        /// </summary>
        public static System.Drawing.Image MainLine_DarkModeAware => lazy_MainLine_DarkModeAware.Value;
        /// <summary>
        /// The four margin icons (Bottom, Left, Right, Top) each get their own independent set of
        /// fields and properties. None shares an image with another.
        /// </summary>
        public static System.Drawing.Image MarginBottom_Raw => lazy_MarginBottom_Raw.Value;
        public static System.Drawing.Image MarginBottom => lazy_MarginBottom.Value;
        public static System.Drawing.Image MarginBottom_Unscaled => lazy_MarginBottom_Unscaled.Value;
        public static System.Drawing.Image MarginBottom_Half => lazy_MarginBottom_Half.Value;
        public static System.Drawing.Image MarginBottom_OneAndAHalf => lazy_MarginBottom_OneAndAHalf.Value;
        public static System.Drawing.Image MarginBottom_Double => lazy_MarginBottom_Double.Value;

        /// <summary>
        /// For example, MarginBottomWithSize(IconSize.Default) returns MarginBottom, the unsuffixed
        /// property.
        /// </summary>
        public static System.Drawing.Image MarginBottomWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return MarginBottom_Half;
                case IconSize.Default: return MarginBottom;
                case IconSize.Unscaled: return MarginBottom_Unscaled;
                case IconSize.OneAndHalf: return MarginBottom_OneAndAHalf;
                case IconSize.Double: return MarginBottom_Double;

                // Sizes with no case fail loudly here instead of returning null, so a successful
                // call never yields null from the switch itself. It can only pass on whatever the
                // chosen property returns.
                default: throw new System.NotSupportedException($"MarginBottomWithSize does not support size {iconSize}");
            }
        }

        
        public static System.Drawing.Image MarginBottom_DarkModeAware => lazy_MarginBottom_DarkModeAware.Value;
        /// <summary>
        /// The MarginLeft group is identical in shape to MarginBottom, differing only in the names
        /// of the fields it reads.
        /// </summary>
        public static System.Drawing.Image MarginLeft_Raw => lazy_MarginLeft_Raw.Value;
        public static System.Drawing.Image MarginLeft => lazy_MarginLeft.Value;
        public static System.Drawing.Image MarginLeft_Unscaled => lazy_MarginLeft_Unscaled.Value;
        public static System.Drawing.Image MarginLeft_Half => lazy_MarginLeft_Half.Value;
        public static System.Drawing.Image MarginLeft_OneAndAHalf => lazy_MarginLeft_OneAndAHalf.Value;
        public static System.Drawing.Image MarginLeft_Double => lazy_MarginLeft_Double.Value;

        /// <summary>
        /// This is the size lookup for MarginLeft. It maps each of the five supported IconSize
        /// members to the matching MarginLeft_ property, and anything else throws.
        /// </summary>
        public static System.Drawing.Image MarginLeftWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return MarginLeft_Half;
                case IconSize.Default: return MarginLeft;
                case IconSize.Unscaled: return MarginLeft_Unscaled;
                case IconSize.OneAndHalf: return MarginLeft_OneAndAHalf;
                case IconSize.Double: return MarginLeft_Double;

                // The string interpolation is evaluated only on this path, so normal lookups never
                // build the message.
                default: throw new System.NotSupportedException($"MarginLeftWithSize does not support size {iconSize}");
            }
        }

        
        public static System.Drawing.Image MarginLeft_DarkModeAware => lazy_MarginLeft_DarkModeAware.Value;
        /// <summary>
        /// The MarginRight variants start here, each with a separate backing field.
        /// </summary>
        public static System.Drawing.Image MarginRight_Raw => lazy_MarginRight_Raw.Value;
        public static System.Drawing.Image MarginRight => lazy_MarginRight.Value;
        public static System.Drawing.Image MarginRight_Unscaled => lazy_MarginRight_Unscaled.Value;
        public static System.Drawing.Image MarginRight_Half => lazy_MarginRight_Half.Value;
        public static System.Drawing.Image MarginRight_OneAndAHalf => lazy_MarginRight_OneAndAHalf.Value;
        public static System.Drawing.Image MarginRight_Double => lazy_MarginRight_Double.Value;

        /// <summary>
        /// For example, IconSize.OneAndHalf returns MarginRight_OneAndAHalf. Note the extra "A" in
        /// the property name compared with the enum member.
        /// </summary>
        public static System.Drawing.Image MarginRightWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return MarginRight_Half;
                case IconSize.Default: return MarginRight;
                case IconSize.Unscaled: return MarginRight_Unscaled;
                case IconSize.OneAndHalf: return MarginRight_OneAndAHalf;
                case IconSize.Double: return MarginRight_Double;

                // The message text names MarginRightWithSize, so a failure can be traced to this
                // specific lookup.
                default: throw new System.NotSupportedException($"MarginRightWithSize does not support size {iconSize}");
            }
        }

        
        public static System.Drawing.Image MarginRight_DarkModeAware => lazy_MarginRight_DarkModeAware.Value;
        /// <summary>
        /// The MarginTop group closes out the four margin icons.
        /// </summary>
        public static System.Drawing.Image MarginTop_Raw => lazy_MarginTop_Raw.Value;
        public static System.Drawing.Image MarginTop => lazy_MarginTop.Value;
        public static System.Drawing.Image MarginTop_Unscaled => lazy_MarginTop_Unscaled.Value;
        public static System.Drawing.Image MarginTop_Half => lazy_MarginTop_Half.Value;
        public static System.Drawing.Image MarginTop_OneAndAHalf => lazy_MarginTop_OneAndAHalf.Value;
        public static System.Drawing.Image MarginTop_Double => lazy_MarginTop_Double.Value;

        /// <summary>
        /// This selects one MarginTop variant by size. Only the chosen property's field is touched.
        /// </summary>
        public static System.Drawing.Image MarginTopWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return MarginTop_Half;
                case IconSize.Default: return MarginTop;
                case IconSize.Unscaled: return MarginTop_Unscaled;
                case IconSize.OneAndHalf: return MarginTop_OneAndAHalf;
                case IconSize.Double: return MarginTop_Double;

                // An unsupported size here throws NotSupportedException rather than
                // ArgumentException.
                default: throw new System.NotSupportedException($"MarginTopWithSize does not support size {iconSize}");
            }
        }

        
        public static System.Drawing.Image MarginTop_DarkModeAware => lazy_MarginTop_DarkModeAware.Value;
        /// <summary>
        /// In Marketplace_white, the lowercase "white" and the underscore are part of the icon's
        /// name, so its derived names read Marketplace_white_Half, Marketplace_whiteWithSize and so
        /// on.
        /// </summary>
        public static System.Drawing.Image Marketplace_white_Raw => lazy_Marketplace_white_Raw.Value;
        public static System.Drawing.Image Marketplace_white => lazy_Marketplace_white.Value;
        public static System.Drawing.Image Marketplace_white_Unscaled => lazy_Marketplace_white_Unscaled.Value;
        public static System.Drawing.Image Marketplace_white_Half => lazy_Marketplace_white_Half.Value;
        public static System.Drawing.Image Marketplace_white_OneAndAHalf => lazy_Marketplace_white_OneAndAHalf.Value;
        public static System.Drawing.Image Marketplace_white_Double => lazy_Marketplace_white_Double.Value;

        /// <summary>
        /// The name keeps the icon identifier as is and appends WithSize directly, which gives
        /// Marketplace_whiteWithSize.
        /// </summary>
        public static System.Drawing.Image Marketplace_whiteWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return Marketplace_white_Half;
                case IconSize.Default: return Marketplace_white;
                case IconSize.Unscaled: return Marketplace_white_Unscaled;
                case IconSize.OneAndHalf: return Marketplace_white_OneAndAHalf;
                case IconSize.Double: return Marketplace_white_Double;

                // The error message repeats the identifier exactly as spelled, including the
                // lowercase part.
                default: throw new System.NotSupportedException($"Marketplace_whiteWithSize does not support size {iconSize}");
            }
        }

        
        public static System.Drawing.Image Marketplace_white_DarkModeAware => lazy_Marketplace_white_DarkModeAware.Value;
        /// <summary>
        /// The ZenranixAssist icons (Autofixable, Badge, Manualfixable, Popover, Rerun, RunSolid,
        /// RunSolidDisable, ToRead) each follow the same seven-property pattern.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistAutofixable_Raw => lazy_ZenranixAssistAutofixable_Raw.Value;
        public static System.Drawing.Image ZenranixAssistAutofixable => lazy_ZenranixAssistAutofixable.Value;
        public static System.Drawing.Image ZenranixAssistAutofixable_Unscaled => lazy_ZenranixAssistAutofixable_Unscaled.Value;
        public static System.Drawing.Image ZenranixAssistAutofixable_Half => lazy_ZenranixAssistAutofixable_Half.Value;
        public static System.Drawing.Image ZenranixAssistAutofixable_OneAndAHalf => lazy_ZenranixAssistAutofixable_OneAndAHalf.Value;
        public static System.Drawing.Image ZenranixAssistAutofixable_Double => lazy_ZenranixAssistAutofixable_Double.Value;

        /// <summary>
        /// Returns the ZenranixAssistAutofixable image for the requested scale. Unknown sizes throw
        /// NotSupportedException.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistAutofixableWithSize(IconSize iconSize)
        {
            // For example, IconSize.Double returns ZenranixAssistAutofixable_Double.
            switch (iconSize)
            {
                case IconSize.Half: return ZenranixAssistAutofixable_Half;
                case IconSize.Default: return ZenranixAssistAutofixable;
                case IconSize.Unscaled: return ZenranixAssistAutofixable_Unscaled;
                case IconSize.OneAndHalf: return ZenranixAssistAutofixable_OneAndAHalf;
                case IconSize.Double: return ZenranixAssistAutofixable_Double;

                default: throw new System.NotSupportedException($"ZenranixAssistAutofixableWithSize does not support size {iconSize}");
            }
        }

        
        public static System.Drawing.Image ZenranixAssistAutofixable_DarkModeAware => lazy_ZenranixAssistAutofixable_DarkModeAware.Value;
        /// <summary>
        /// The Badge variants follow, each resolving to the Value of its own lazy_ field.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistBadge_Raw => lazy_ZenranixAssistBadge_Raw.Value;
        public static System.Drawing.Image ZenranixAssistBadge => lazy_ZenranixAssistBadge.Value;
        public static System.Drawing.Image ZenranixAssistBadge_Unscaled => lazy_ZenranixAssistBadge_Unscaled.Value;
        public static System.Drawing.Image ZenranixAssistBadge_Half => lazy_ZenranixAssistBadge_Half.Value;
        public static System.Drawing.Image ZenranixAssistBadge_OneAndAHalf => lazy_ZenranixAssistBadge_OneAndAHalf.Value;
        public static System.Drawing.Image ZenranixAssistBadge_Double => lazy_ZenranixAssistBadge_Double.Value;

        /// <summary>
        /// This is the size selector for ZenranixAssistBadge, with the same five cases and the same
        /// throwing default as the other selectors.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistBadgeWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return ZenranixAssistBadge_Half;
                case IconSize.Default: return ZenranixAssistBadge;
                case IconSize.Unscaled: return ZenranixAssistBadge_Unscaled;
                case IconSize.OneAndHalf: return ZenranixAssistBadge_OneAndAHalf;
                case IconSize.Double: return ZenranixAssistBadge_Double;

                default: throw new System.NotSupportedException($"ZenranixAssistBadgeWithSize does not support size {iconSize}");
            }
        }

        
        public static System.Drawing.Image ZenranixAssistBadge_DarkModeAware => lazy_ZenranixAssistBadge_DarkModeAware.Value;
        /// <summary>
        /// The Manualfixable set is separate from Autofixable above. The two names differ only in
        /// their prefix word, so pick the right one when wiring UI.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistManualfixable_Raw => lazy_ZenranixAssistManualfixable_Raw.Value;
        public static System.Drawing.Image ZenranixAssistManualfixable => lazy_ZenranixAssistManualfixable.Value;
        public static System.Drawing.Image ZenranixAssistManualfixable_Unscaled => lazy_ZenranixAssistManualfixable_Unscaled.Value;
        public static System.Drawing.Image ZenranixAssistManualfixable_Half => lazy_ZenranixAssistManualfixable_Half.Value;
        public static System.Drawing.Image ZenranixAssistManualfixable_OneAndAHalf => lazy_ZenranixAssistManualfixable_OneAndAHalf.Value;
        public static System.Drawing.Image ZenranixAssistManualfixable_Double => lazy_ZenranixAssistManualfixable_Double.Value;

        /// <summary>
        /// For example, IconSize.Default returns ZenranixAssistManualfixable, not
        /// ZenranixAssistManualfixable_Unscaled.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistManualfixableWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return ZenranixAssistManualfixable_Half;
                case IconSize.Default: return ZenranixAssistManualfixable;
                case IconSize.Unscaled: return ZenranixAssistManualfixable_Unscaled;
                case IconSize.OneAndHalf: return ZenranixAssistManualfixable_OneAndAHalf;
                case IconSize.Double: return ZenranixAssistManualfixable_Double;

                default: throw new System.NotSupportedException($"ZenranixAssistManualfixableWithSize does not support size {iconSize}");
            }
        }

        
        public static System.Drawing.Image ZenranixAssistManualfixable_DarkModeAware => lazy_ZenranixAssistManualfixable_DarkModeAware.Value;
        /// <summary>
        /// The Popover variants, each a one-line getter over its field.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistPopover_Raw => lazy_ZenranixAssistPopover_Raw.Value;
        public static System.Drawing.Image ZenranixAssistPopover => lazy_ZenranixAssistPopover.Value;
        public static System.Drawing.Image ZenranixAssistPopover_Unscaled => lazy_ZenranixAssistPopover_Unscaled.Value;
        public static System.Drawing.Image ZenranixAssistPopover_Half => lazy_ZenranixAssistPopover_Half.Value;
        public static System.Drawing.Image ZenranixAssistPopover_OneAndAHalf => lazy_ZenranixAssistPopover_OneAndAHalf.Value;
        public static System.Drawing.Image ZenranixAssistPopover_Double => lazy_ZenranixAssistPopover_Double.Value;

        /// <summary>
        /// This maps the five supported sizes to the Popover properties. Anything else throws.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistPopoverWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return ZenranixAssistPopover_Half;
                case IconSize.Default: return ZenranixAssistPopover;
                case IconSize.Unscaled: return ZenranixAssistPopover_Unscaled;
                case IconSize.OneAndHalf: return ZenranixAssistPopover_OneAndAHalf;
                case IconSize.Double: return ZenranixAssistPopover_Double;

                default: throw new System.NotSupportedException($"ZenranixAssistPopoverWithSize does not support size {iconSize}");
            }
        }

        
        public static System.Drawing.Image ZenranixAssistPopover_DarkModeAware => lazy_ZenranixAssistPopover_DarkModeAware.Value;
        /// <summary>
        /// The Rerun variants start here.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistRerun_Raw => lazy_ZenranixAssistRerun_Raw.Value;
        public static System.Drawing.Image ZenranixAssistRerun => lazy_ZenranixAssistRerun.Value;
        public static System.Drawing.Image ZenranixAssistRerun_Unscaled => lazy_ZenranixAssistRerun_Unscaled.Value;
        public static System.Drawing.Image ZenranixAssistRerun_Half => lazy_ZenranixAssistRerun_Half.Value;
        public static System.Drawing.Image ZenranixAssistRerun_OneAndAHalf => lazy_ZenranixAssistRerun_OneAndAHalf.Value;
        public static System.Drawing.Image ZenranixAssistRerun_Double => lazy_ZenranixAssistRerun_Double.Value;

        /// <summary>
        /// For example, ZenranixAssistRerunWithSize(IconSize.Half) reads ZenranixAssistRerun_Half
        /// and nothing else.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistRerunWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return ZenranixAssistRerun_Half;
                case IconSize.Default: return ZenranixAssistRerun;
                case IconSize.Unscaled: return ZenranixAssistRerun_Unscaled;
                case IconSize.OneAndHalf: return ZenranixAssistRerun_OneAndAHalf;
                case IconSize.Double: return ZenranixAssistRerun_Double;

                default: throw new System.NotSupportedException($"ZenranixAssistRerunWithSize does not support size {iconSize}");
            }
        }

        
        public static System.Drawing.Image ZenranixAssistRerun_DarkModeAware => lazy_ZenranixAssistRerun_DarkModeAware.Value;
        /// <summary>
        /// The RunSolid variants. Their names are a prefix of the RunSolidDisable names further
        /// down.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistRunSolid_Raw => lazy_ZenranixAssistRunSolid_Raw.Value;
        public static System.Drawing.Image ZenranixAssistRunSolid => lazy_ZenranixAssistRunSolid.Value;
        public static System.Drawing.Image ZenranixAssistRunSolid_Unscaled => lazy_ZenranixAssistRunSolid_Unscaled.Value;
        public static System.Drawing.Image ZenranixAssistRunSolid_Half => lazy_ZenranixAssistRunSolid_Half.Value;
        public static System.Drawing.Image ZenranixAssistRunSolid_OneAndAHalf => lazy_ZenranixAssistRunSolid_OneAndAHalf.Value;
        public static System.Drawing.Image ZenranixAssistRunSolid_Double => lazy_ZenranixAssistRunSolid_Double.Value;

        /// <summary>
        /// This lookup returns only RunSolid images. None of its cases reach the RunSolidDisable
        /// properties.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistRunSolidWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return ZenranixAssistRunSolid_Half;
                case IconSize.Default: return ZenranixAssistRunSolid;
                case IconSize.Unscaled: return ZenranixAssistRunSolid_Unscaled;
                case IconSize.OneAndHalf: return ZenranixAssistRunSolid_OneAndAHalf;
                case IconSize.Double: return ZenranixAssistRunSolid_Double;

                default: throw new System.NotSupportedException($"ZenranixAssistRunSolidWithSize does not support size {iconSize}");
            }
        }

        
        public static System.Drawing.Image ZenranixAssistRunSolid_DarkModeAware => lazy_ZenranixAssistRunSolid_DarkModeAware.Value;
        /// <summary>
        /// ZenranixAssistRunSolidDisable is a separate icon from ZenranixAssistRunSolid, with its
        /// own seven properties and its own lazy_ fields.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistRunSolidDisable_Raw => lazy_ZenranixAssistRunSolidDisable_Raw.Value;
        public static System.Drawing.Image ZenranixAssistRunSolidDisable => lazy_ZenranixAssistRunSolidDisable.Value;
        public static System.Drawing.Image ZenranixAssistRunSolidDisable_Unscaled => lazy_ZenranixAssistRunSolidDisable_Unscaled.Value;
        public static System.Drawing.Image ZenranixAssistRunSolidDisable_Half => lazy_ZenranixAssistRunSolidDisable_Half.Value;
        public static System.Drawing.Image ZenranixAssistRunSolidDisable_OneAndAHalf => lazy_ZenranixAssistRunSolidDisable_OneAndAHalf.Value;
        public static System.Drawing.Image ZenranixAssistRunSolidDisable_Double => lazy_ZenranixAssistRunSolidDisable_Double.Value;

        /// <summary>
        /// This is the size selector for the disabled run icon. It has the same five cases, each
        /// pointing at a RunSolidDisable_ property.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistRunSolidDisableWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return ZenranixAssistRunSolidDisable_Half;
                case IconSize.Default: return ZenranixAssistRunSolidDisable;
                case IconSize.Unscaled: return ZenranixAssistRunSolidDisable_Unscaled;
                case IconSize.OneAndHalf: return ZenranixAssistRunSolidDisable_OneAndAHalf;
                case IconSize.Double: return ZenranixAssistRunSolidDisable_Double;

                default: throw new System.NotSupportedException($"ZenranixAssistRunSolidDisableWithSize does not support size {iconSize}");
            }
        }

        
        public static System.Drawing.Image ZenranixAssistRunSolidDisable_DarkModeAware => lazy_ZenranixAssistRunSolidDisable_DarkModeAware.Value;
        /// <summary>
        /// The ToRead variants begin here.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistToRead_Raw => lazy_ZenranixAssistToRead_Raw.Value;
        public static System.Drawing.Image ZenranixAssistToRead => lazy_ZenranixAssistToRead.Value;
        public static System.Drawing.Image ZenranixAssistToRead_Unscaled => lazy_ZenranixAssistToRead_Unscaled.Value;
        public static System.Drawing.Image ZenranixAssistToRead_Half => lazy_ZenranixAssistToRead_Half.Value;
        public static System.Drawing.Image ZenranixAssistToRead_OneAndAHalf => lazy_ZenranixAssistToRead_OneAndAHalf.Value;
        public static System.Drawing.Image ZenranixAssistToRead_Double => lazy_ZenranixAssistToRead_Double.Value;

        /// <summary>
        /// For example, IconSize.Unscaled returns ZenranixAssistToRead_Unscaled.
        /// </summary>
        public static System.Drawing.Image ZenranixAssistToReadWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return ZenranixAssistToRead_Half;
                case IconSize.Default: return ZenranixAssistToRead;
                case IconSize.Unscaled: return ZenranixAssistToRead_Unscaled;
                case IconSize.OneAndHalf: return ZenranixAssistToRead_OneAndAHalf;
                case IconSize.Double: return ZenranixAssistToRead_Double;

                default: throw new System.NotSupportedException($"ZenranixAssistToReadWithSize does not support size {iconSize}");
            }
        }

        
        public static System.Drawing.Image ZenranixAssistToRead_DarkModeAware => lazy_ZenranixAssistToRead_DarkModeAware.Value;
        /// <summary>
        /// The ZenranixBlog variants follow the same layout.
        /// </summary>
        public static System.Drawing.Image ZenranixBlog_Raw => lazy_ZenranixBlog_Raw.Value;
        public static System.Drawing.Image ZenranixBlog => lazy_ZenranixBlog.Value;
        public static System.Drawing.Image ZenranixBlog_Unscaled => lazy_ZenranixBlog_Unscaled.Value;
        public static System.Drawing.Image ZenranixBlog_Half => lazy_ZenranixBlog_Half.Value;
        public static System.Drawing.Image ZenranixBlog_OneAndAHalf => lazy_ZenranixBlog_OneAndAHalf.Value;
        public static System.Drawing.Image ZenranixBlog_Double => lazy_ZenranixBlog_Double.Value;

        /// <summary>
        /// This is the size lookup for ZenranixBlog. Its cases mirror every other selector in this
        /// file.
        /// </summary>
        public static System.Drawing.Image ZenranixBlogWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return ZenranixBlog_Half;
                case IconSize.Default: return ZenranixBlog;
                case IconSize.Unscaled: return ZenranixBlog_Unscaled;
                case IconSize.OneAndHalf: return ZenranixBlog_OneAndAHalf;
                case IconSize.Double: return ZenranixBlog_Double;

                default: throw new System.NotSupportedException($"ZenranixBlogWithSize does not support size {iconSize}");
            }
        }

        
        public static System.Drawing.Image ZenranixBlog_DarkModeAware => lazy_ZenranixBlog_DarkModeAware.Value;
        /// <summary>
        /// The MenuBar variants, each reading its own lazy_ field's Value.
        /// </summary>
        public static System.Drawing.Image MenuBar_Raw => lazy_MenuBar_Raw.Value;
        public static System.Drawing.Image MenuBar => lazy_MenuBar.Value;
        public static System.Drawing.Image MenuBar_Unscaled => lazy_MenuBar_Unscaled.Value;
        public static System.Drawing.Image MenuBar_Half => lazy_MenuBar_Half.Value;
        public static System.Drawing.Image MenuBar_OneAndAHalf => lazy_MenuBar_OneAndAHalf.Value;
        public static System.Drawing.Image MenuBar_Double => lazy_MenuBar_Double.Value;

        /// <summary>
        /// For example, IconSize.OneAndHalf returns MenuBar_OneAndAHalf. An undefined size throws
        /// with a message naming MenuBarWithSize.
        /// </summary>
        public static System.Drawing.Image MenuBarWithSize(IconSize iconSize)
        {
            switch (iconSize)
            {
                case IconSize.Half: return MenuBar_Half;
                case IconSize.Default: return MenuBar;
                case IconSize.Unscaled: return MenuBar_Unscaled;
                case IconSize.OneAndHalf: return MenuBar_OneAndAHalf;
                case IconSize.Double: return MenuBar_Double;

                default: throw new System.NotSupportedException($"MenuBarWithSize does not support size {iconSize}");
            }
        }

        
        public static System.Drawing.Image MenuBar_DarkModeAware => lazy_MenuBar_DarkModeAware.Value;
        /// <summary>
        /// MergeCommits has four variant properties here: _Raw, the bare name, _Unscaled and _Half.
        /// </summary>
        public static System.Drawing.Image MergeCommits_Raw => lazy_MergeCommits_Raw.Value;
        public static System.Drawing.Image MergeCommits => lazy_MergeCommits.Value;
        public static System.Drawing.Image MergeCommits_Unscaled => lazy_MergeCommits_Unscaled.Value;
        public static System.Drawing.Image MergeCommits_Half => lazy_MergeCommits_Half.Value;
    }
}
