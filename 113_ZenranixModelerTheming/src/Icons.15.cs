/*
 * Exposes icon images as static properties, each a getter that returns the Value of its paired
 * lazy_ field, so reading a property is the only step a caller takes. Most icons here have Raw,
 * plain, Unscaled, Half, OneAndAHalf, Double and DarkModeAware getters, plus a WithSize method.
 * That method turns an IconSize into one of five of those getters through a switch, and the chosen
 * getter then reads its field. None of these members stores an image itself; whatever caching
 * happens lives in the lazy_ fields. An IconSize outside the five handled members makes a WithSize
 * method throw NotSupportedException instead of returning a fallback image.
 */
namespace Zenranix.Modeler.Theming
{
    using System;
    using System.Drawing;

    public partial class Icons
    {
        /// <summary>
        /// Like every getter in this class, this reads the Value of its paired lazy_ field on each
        /// access. The property keeps nothing of its own, so two reads return whatever that field's
        /// Value gives both times.
        /// </summary>
        public static Image Password_OneAndAHalf
        {
            get { return lazy_Password_OneAndAHalf.Value; }
        }
        public static Image Password_Double
        {
            get { return lazy_Password_Double.Value; }
        }
        /// <summary>
        /// Turns a requested size into one of the Password getters, for example IconSize.Double
        /// returns Password_Double and IconSize.Normal returns the unsuffixed Password.
        /// Password_DarkModeAware is never returned from here, so callers wanting it must read that
        /// property directly.
        /// </summary>
        public static Image PasswordWithSize(IconSize iconSize) {
            // Each case returns at once, so none falls through. A new IconSize member needs a case
            // here and in every sibling WithSize method, or requests for it reach the default
            // branch and throw.
            switch (iconSize) {
                case IconSize.Half: return Password_Half;
                case IconSize.Normal: return Password;
                case IconSize.Unscaled: return Password_Unscaled;
                case IconSize.OneAndAHalf: return Password_OneAndAHalf;
                case IconSize.Double: return Password_Double;
                // Reached by any value not matched above, including an integer cast to IconSize.
                // For (IconSize)7 the message reads "PasswordWithSize does not support size 7",
                // because an undefined enum value formats as its number.
                default: throw new NotSupportedException($"PasswordWithSize does not support size {iconSize}");
            }
        }
        /// <summary>
        /// Not a target of PasswordWithSize; code that picks between normal and dark-mode-aware
        /// images reads this property itself.
        /// </summary>
        public static Image Password_DarkModeAware
        {
            get { return lazy_Password_DarkModeAware.Value; }
        }
        /// <summary>
        /// The Raw variant is reachable only through this getter. PasteWithSize maps Normal to
        /// Paste, not to Paste_Raw.
        /// </summary>
        public static Image Paste_Raw
        {
            get { return lazy_Paste_Raw.Value; }
        }
        public static Image Paste
        {
            get { return lazy_Paste.Value; }
        }
        public static Image Paste_Unscaled
        {
            get { return lazy_Paste_Unscaled.Value; }
        }
        public static Image Paste_Half
        {
            get { return lazy_Paste_Half.Value; }
        }
        public static Image Paste_OneAndAHalf
        {
            get { return lazy_Paste_OneAndAHalf.Value; }
        }
        public static Image Paste_Double
        {
            get { return lazy_Paste_Double.Value; }
        }
        /// <summary>
        /// Same five-way mapping as the other WithSize methods. Passing IconSize.Half returns
        /// Paste_Half, which in turn reads lazy_Paste_Half.Value. The method adds no scaling of its
        /// own; the image returned is whatever that field holds.
        /// </summary>
        public static Image PasteWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return Paste_Half;
                case IconSize.Normal: return Paste;
                case IconSize.Unscaled: return Paste_Unscaled;
                case IconSize.OneAndAHalf: return Paste_OneAndAHalf;
                case IconSize.Double: return Paste_Double;
                // Throws rather than substituting Paste, so a caller passing an unhandled size
                // fails at the call instead of silently drawing a different image.
                default: throw new NotSupportedException($"PasteWithSize does not support size {iconSize}");
            }
        }
        /// <summary>
        /// Read directly; no IconSize value leads here through PasteWithSize.
        /// </summary>
        public static Image Paste_DarkModeAware
        {
            get { return lazy_Paste_DarkModeAware.Value; }
        }
        /// <summary>
        /// Only this getter returns the Raw PDF image; PDFWithSize never does.
        /// </summary>
        public static Image PDF_Raw
        {
            get { return lazy_PDF_Raw.Value; }
        }
        public static Image PDF
        {
            get { return lazy_PDF.Value; }
        }
        public static Image PDF_Unscaled
        {
            get { return lazy_PDF_Unscaled.Value; }
        }
        public static Image PDF_Half
        {
            get { return lazy_PDF_Half.Value; }
        }
        public static Image PDF_OneAndAHalf
        {
            get { return lazy_PDF_OneAndAHalf.Value; }
        }
        public static Image PDF_Double
        {
            get { return lazy_PDF_Double.Value; }
        }
        /// <summary>
        /// IconSize.OneAndAHalf returns PDF_OneAndAHalf and IconSize.Unscaled returns PDF_Unscaled.
        /// The choice rests on the enum member alone, not on any display state.
        /// </summary>
        public static Image PDFWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PDF_Half;
                case IconSize.Normal: return PDF;
                case IconSize.Unscaled: return PDF_Unscaled;
                case IconSize.OneAndAHalf: return PDF_OneAndAHalf;
                case IconSize.Double: return PDF_Double;
                // The message names this method and the size, for example "PDFWithSize does not
                // support size 12" for (IconSize)12. Callers iterating over sizes should catch
                // this or pass only the five handled members.
                default: throw new NotSupportedException($"PDFWithSize does not support size {iconSize}");
            }
        }
        /// <summary>
        /// Sits outside the size switch, so it has one getter and no per-size counterparts in this
        /// class.
        /// </summary>
        public static Image PDF_DarkModeAware
        {
            get { return lazy_PDF_DarkModeAware.Value; }
        }
        /// <summary>
        /// The Raw getter for this icon is separate from the five that
        /// PerformanceBotPrepareFixWithSize can return.
        /// </summary>
        public static Image PerformanceBotPrepareFix_Raw
        {
            get { return lazy_PerformanceBotPrepareFix_Raw.Value; }
        }
        public static Image PerformanceBotPrepareFix
        {
            get { return lazy_PerformanceBotPrepareFix.Value; }
        }
        public static Image PerformanceBotPrepareFix_Unscaled
        {
            get { return lazy_PerformanceBotPrepareFix_Unscaled.Value; }
        }
        public static Image PerformanceBotPrepareFix_Half
        {
            get { return lazy_PerformanceBotPrepareFix_Half.Value; }
        }
        public static Image PerformanceBotPrepareFix_OneAndAHalf
        {
            get { return lazy_PerformanceBotPrepareFix_OneAndAHalf.Value; }
        }
        public static Image PerformanceBotPrepareFix_Double
        {
            get { return lazy_PerformanceBotPrepareFix_Double.Value; }
        }
        /// <summary>
        /// A caller that stores an IconSize can get the right variant of this icon without naming
        /// the sized property. IconSize.Normal maps to the unsuffixed PerformanceBotPrepareFix.
        /// </summary>
        public static Image PerformanceBotPrepareFixWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PerformanceBotPrepareFix_Half;
                case IconSize.Normal: return PerformanceBotPrepareFix;
                case IconSize.Unscaled: return PerformanceBotPrepareFix_Unscaled;
                case IconSize.OneAndAHalf: return PerformanceBotPrepareFix_OneAndAHalf;
                case IconSize.Double: return PerformanceBotPrepareFix_Double;
                // As in each sibling method, there is no fallback image. An unhandled size
                // propagates NotSupportedException to the caller.
                default: throw new NotSupportedException($"PerformanceBotPrepareFixWithSize does not support size {iconSize}");
            }
        }
        /// <summary>
        /// Read only by name; PerformanceBotPrepareFixWithSize does not lead here.
        /// </summary>
        public static Image PerformanceBotPrepareFix_DarkModeAware
        {
            get { return lazy_PerformanceBotPrepareFix_DarkModeAware.Value; }
        }
        /// <summary>
        /// Raw variant, kept apart from the size switch below like every other Raw getter in this
        /// class.
        /// </summary>
        public static Image PerformanceBotSuppressedRecommendation_Raw
        {
            get { return lazy_PerformanceBotSuppressedRecommendation_Raw.Value; }
        }
        public static Image PerformanceBotSuppressedRecommendation
        {
            get { return lazy_PerformanceBotSuppressedRecommendation.Value; }
        }
        public static Image PerformanceBotSuppressedRecommendation_Unscaled
        {
            get { return lazy_PerformanceBotSuppressedRecommendation_Unscaled.Value; }
        }
        public static Image PerformanceBotSuppressedRecommendation_Half
        {
            get { return lazy_PerformanceBotSuppressedRecommendation_Half.Value; }
        }
        public static Image PerformanceBotSuppressedRecommendation_OneAndAHalf
        {
            get { return lazy_PerformanceBotSuppressedRecommendation_OneAndAHalf.Value; }
        }
        public static Image PerformanceBotSuppressedRecommendation_Double
        {
            get { return lazy_PerformanceBotSuppressedRecommendation_Double.Value; }
        }
        /// <summary>
        /// For IconSize.Half this returns PerformanceBotSuppressedRecommendation_Half. The value
        /// returned is the same object the sized getter would give, because the method only
        /// forwards to it.
        /// </summary>
        public static Image PerformanceBotSuppressedRecommendationWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PerformanceBotSuppressedRecommendation_Half;
                case IconSize.Normal: return PerformanceBotSuppressedRecommendation;
                case IconSize.Unscaled: return PerformanceBotSuppressedRecommendation_Unscaled;
                case IconSize.OneAndAHalf: return PerformanceBotSuppressedRecommendation_OneAndAHalf;
                case IconSize.Double: return PerformanceBotSuppressedRecommendation_Double;
                // The default branch covers every IconSize value not listed, so the method never
                // returns null from the switch itself. Any null could come only from a field's
                // Value.
                default: throw new NotSupportedException($"PerformanceBotSuppressedRecommendationWithSize does not support size {iconSize}");
            }
        }
        public static Image PerformanceBotSuppressedRecommendation_DarkModeAware
        {
            get { return lazy_PerformanceBotSuppressedRecommendation_DarkModeAware.Value; }
        }
        /// <summary>
        /// Phone has four related icon families beside it (PhoneNative, PhoneOffline, PhoneWhite
        /// and the white variants), each with its own full set of getters and its own WithSize
        /// method.
        /// </summary>
        public static Image Phone_Raw
        {
            get { return lazy_Phone_Raw.Value; }
        }
        public static Image Phone
        {
            get { return lazy_Phone.Value; }
        }
        public static Image Phone_Unscaled
        {
            get { return lazy_Phone_Unscaled.Value; }
        }
        public static Image Phone_Half
        {
            get { return lazy_Phone_Half.Value; }
        }
        public static Image Phone_OneAndAHalf
        {
            get { return lazy_Phone_OneAndAHalf.Value; }
        }
        public static Image Phone_Double
        {
            get { return lazy_Phone_Double.Value; }
        }
        /// <summary>
        /// Chooses only among Phone's own variants. PhoneWhite or PhoneOffline images are never
        /// returned here and need their own WithSize calls.
        /// </summary>
        public static Image PhoneWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return Phone_Half;
                case IconSize.Normal: return Phone;
                case IconSize.Unscaled: return Phone_Unscaled;
                case IconSize.OneAndAHalf: return Phone_OneAndAHalf;
                case IconSize.Double: return Phone_Double;
                // For (IconSize)-1 the message reads "PhoneWithSize does not support size -1". A
                // negative or out-of-range cast reaches this branch just like any other unhandled
                // value.
                default: throw new NotSupportedException($"PhoneWithSize does not support size {iconSize}");
            }
        }
        public static Image Phone_DarkModeAware
        {
            get { return lazy_Phone_DarkModeAware.Value; }
        }
        /// <summary>
        /// Raw getter for PhoneNative; PhoneNativeWithSize never returns it.
        /// </summary>
        public static Image PhoneNative_Raw
        {
            get { return lazy_PhoneNative_Raw.Value; }
        }
        public static Image PhoneNative
        {
            get { return lazy_PhoneNative.Value; }
        }
        public static Image PhoneNative_Unscaled
        {
            get { return lazy_PhoneNative_Unscaled.Value; }
        }
        public static Image PhoneNative_Half
        {
            get { return lazy_PhoneNative_Half.Value; }
        }
        public static Image PhoneNative_OneAndAHalf
        {
            get { return lazy_PhoneNative_OneAndAHalf.Value; }
        }
        public static Image PhoneNative_Double
        {
            get { return lazy_PhoneNative_Double.Value; }
        }
        /// <summary>
        /// Mapping matches the other methods: Half, Normal, Unscaled, OneAndAHalf and Double go to
        /// PhoneNative_Half, PhoneNative, PhoneNative_Unscaled, PhoneNative_OneAndAHalf and
        /// PhoneNative_Double.
        /// </summary>
        public static Image PhoneNativeWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PhoneNative_Half;
                case IconSize.Normal: return PhoneNative;
                case IconSize.Unscaled: return PhoneNative_Unscaled;
                case IconSize.OneAndAHalf: return PhoneNative_OneAndAHalf;
                case IconSize.Double: return PhoneNative_Double;
                // The interpolated message is built only when this branch runs, so handled sizes
                // cost a single switch and one property read.
                default: throw new NotSupportedException($"PhoneNativeWithSize does not support size {iconSize}");
            }
        }
        /// <summary>
        /// Read directly, as no size maps here.
        /// </summary>
        public static Image PhoneNative_DarkModeAware
        {
            get { return lazy_PhoneNative_DarkModeAware.Value; }
        }
        /// <summary>
        /// Raw getter for PhoneNativeWhite, separate from the sized set.
        /// </summary>
        public static Image PhoneNativeWhite_Raw
        {
            get { return lazy_PhoneNativeWhite_Raw.Value; }
        }
        public static Image PhoneNativeWhite
        {
            get { return lazy_PhoneNativeWhite.Value; }
        }
        public static Image PhoneNativeWhite_Unscaled
        {
            get { return lazy_PhoneNativeWhite_Unscaled.Value; }
        }
        public static Image PhoneNativeWhite_Half
        {
            get { return lazy_PhoneNativeWhite_Half.Value; }
        }
        public static Image PhoneNativeWhite_OneAndAHalf
        {
            get { return lazy_PhoneNativeWhite_OneAndAHalf.Value; }
        }
        public static Image PhoneNativeWhite_Double
        {
            get { return lazy_PhoneNativeWhite_Double.Value; }
        }
        /// <summary>
        /// Independent of PhoneNativeWithSize; selecting the white family is the caller's choice of
        /// method, not a parameter.
        /// </summary>
        public static Image PhoneNativeWhiteWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PhoneNativeWhite_Half;
                case IconSize.Normal: return PhoneNativeWhite;
                case IconSize.Unscaled: return PhoneNativeWhite_Unscaled;
                case IconSize.OneAndAHalf: return PhoneNativeWhite_OneAndAHalf;
                case IconSize.Double: return PhoneNativeWhite_Double;
                // No fallback to PhoneNativeWhite; an unhandled size throws.
                default: throw new NotSupportedException($"PhoneNativeWhiteWithSize does not support size {iconSize}");
            }
        }
        public static Image PhoneNativeWhite_DarkModeAware
        {
            get { return lazy_PhoneNativeWhite_DarkModeAware.Value; }
        }
        /// <summary>
        /// Raw getter for PhoneOffline, returned only here.
        /// </summary>
        public static Image PhoneOffline_Raw
        {
            get { return lazy_PhoneOffline_Raw.Value; }
        }
        public static Image PhoneOffline
        {
            get { return lazy_PhoneOffline.Value; }
        }
        public static Image PhoneOffline_Unscaled
        {
            get { return lazy_PhoneOffline_Unscaled.Value; }
        }
        public static Image PhoneOffline_Half
        {
            get { return lazy_PhoneOffline_Half.Value; }
        }
        public static Image PhoneOffline_OneAndAHalf
        {
            get { return lazy_PhoneOffline_OneAndAHalf.Value; }
        }
        public static Image PhoneOffline_Double
        {
            get { return lazy_PhoneOffline_Double.Value; }
        }
        /// <summary>
        /// IconSize.Double returns PhoneOffline_Double, which reads lazy_PhoneOffline_Double.Value.
        /// </summary>
        public static Image PhoneOfflineWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PhoneOffline_Half;
                case IconSize.Normal: return PhoneOffline;
                case IconSize.Unscaled: return PhoneOffline_Unscaled;
                case IconSize.OneAndAHalf: return PhoneOffline_OneAndAHalf;
                case IconSize.Double: return PhoneOffline_Double;
                // The same exception type is thrown by every WithSize method in this class, so a
                // single catch for NotSupportedException covers all of them.
                default: throw new NotSupportedException($"PhoneOfflineWithSize does not support size {iconSize}");
            }
        }
        public static Image PhoneOffline_DarkModeAware
        {
            get { return lazy_PhoneOffline_DarkModeAware.Value; }
        }
        /// <summary>
        /// Raw getter for PhoneOfflineWhite.
        /// </summary>
        public static Image PhoneOfflineWhite_Raw
        {
            get { return lazy_PhoneOfflineWhite_Raw.Value; }
        }
        public static Image PhoneOfflineWhite
        {
            get { return lazy_PhoneOfflineWhite.Value; }
        }
        public static Image PhoneOfflineWhite_Unscaled
        {
            get { return lazy_PhoneOfflineWhite_Unscaled.Value; }
        }
        public static Image PhoneOfflineWhite_Half
        {
            get { return lazy_PhoneOfflineWhite_Half.Value; }
        }
        public static Image PhoneOfflineWhite_OneAndAHalf
        {
            get { return lazy_PhoneOfflineWhite_OneAndAHalf.Value; }
        }
        public static Image PhoneOfflineWhite_Double
        {
            get { return lazy_PhoneOfflineWhite_Double.Value; }
        }
        /// <summary>
        /// Forwards to the sized PhoneOfflineWhite getters; the Raw and DarkModeAware ones are left
        /// out of the switch.
        /// </summary>
        public static Image PhoneOfflineWhiteWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PhoneOfflineWhite_Half;
                case IconSize.Normal: return PhoneOfflineWhite;
                case IconSize.Unscaled: return PhoneOfflineWhite_Unscaled;
                case IconSize.OneAndAHalf: return PhoneOfflineWhite_OneAndAHalf;
                case IconSize.Double: return PhoneOfflineWhite_Double;
                // Reached only by sizes without a case above.
                default: throw new NotSupportedException($"PhoneOfflineWhiteWithSize does not support size {iconSize}");
            }
        }
        public static Image PhoneOfflineWhite_DarkModeAware
        {
            get { return lazy_PhoneOfflineWhite_DarkModeAware.Value; }
        }
        /// <summary>
        /// Raw getter for PhoneWhite; PhoneWhiteWithSize never returns it.
        /// </summary>
        public static Image PhoneWhite_Raw
        {
            get { return lazy_PhoneWhite_Raw.Value; }
        }
        public static Image PhoneWhite
        {
            get { return lazy_PhoneWhite.Value; }
        }
        public static Image PhoneWhite_Unscaled
        {
            get { return lazy_PhoneWhite_Unscaled.Value; }
        }
        public static Image PhoneWhite_Half
        {
            get { return lazy_PhoneWhite_Half.Value; }
        }
        public static Image PhoneWhite_OneAndAHalf
        {
            get { return lazy_PhoneWhite_OneAndAHalf.Value; }
        }
        public static Image PhoneWhite_Double
        {
            get { return lazy_PhoneWhite_Double.Value; }
        }
        /// <summary>
        /// Picks among PhoneWhite variants only. Normal maps to PhoneWhite, not to Phone.
        /// </summary>
        public static Image PhoneWhiteWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PhoneWhite_Half;
                case IconSize.Normal: return PhoneWhite;
                case IconSize.Unscaled: return PhoneWhite_Unscaled;
                case IconSize.OneAndAHalf: return PhoneWhite_OneAndAHalf;
                case IconSize.Double: return PhoneWhite_Double;
                // Throws for unhandled sizes, the same way PhoneWithSize does.
                default: throw new NotSupportedException($"PhoneWhiteWithSize does not support size {iconSize}");
            }
        }
        public static Image PhoneWhite_DarkModeAware
        {
            get { return lazy_PhoneWhite_DarkModeAware.Value; }
        }
        /// <summary>
        /// Raw getter for PlaceholderWidget, outside the size switch.
        /// </summary>
        public static Image PlaceholderWidget_Raw
        {
            get { return lazy_PlaceholderWidget_Raw.Value; }
        }
        public static Image PlaceholderWidget
        {
            get { return lazy_PlaceholderWidget.Value; }
        }
        public static Image PlaceholderWidget_Unscaled
        {
            get { return lazy_PlaceholderWidget_Unscaled.Value; }
        }
        public static Image PlaceholderWidget_Half
        {
            get { return lazy_PlaceholderWidget_Half.Value; }
        }
        public static Image PlaceholderWidget_OneAndAHalf
        {
            get { return lazy_PlaceholderWidget_OneAndAHalf.Value; }
        }
        public static Image PlaceholderWidget_Double
        {
            get { return lazy_PlaceholderWidget_Double.Value; }
        }
        /// <summary>
        /// IconSize.Unscaled returns PlaceholderWidget_Unscaled. The switch makes no fallback from
        /// one size to another, so each case returns its own getter.
        /// </summary>
        public static Image PlaceholderWidgetWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PlaceholderWidget_Half;
                case IconSize.Normal: return PlaceholderWidget;
                case IconSize.Unscaled: return PlaceholderWidget_Unscaled;
                case IconSize.OneAndAHalf: return PlaceholderWidget_OneAndAHalf;
                case IconSize.Double: return PlaceholderWidget_Double;
                // No placeholder image is returned on failure; the method throws instead.
                default: throw new NotSupportedException($"PlaceholderWidgetWithSize does not support size {iconSize}");
            }
        }
        public static Image PlaceholderWidget_DarkModeAware
        {
            get { return lazy_PlaceholderWidget_DarkModeAware.Value; }
        }
        /// <summary>
        /// The _32 in these names is part of the icon name itself: the sized getters append
        /// suffixes after it, as in Play_32_Half, and the method is named Play_32WithSize.
        /// </summary>
        public static Image Play_32_Raw
        {
            get { return lazy_Play_32_Raw.Value; }
        }
        public static Image Play_32
        {
            get { return lazy_Play_32.Value; }
        }
        public static Image Play_32_Unscaled
        {
            get { return lazy_Play_32_Unscaled.Value; }
        }
        public static Image Play_32_Half
        {
            get { return lazy_Play_32_Half.Value; }
        }
        public static Image Play_32_OneAndAHalf
        {
            get { return lazy_Play_32_OneAndAHalf.Value; }
        }
        public static Image Play_32_Double
        {
            get { return lazy_Play_32_Double.Value; }
        }
        /// <summary>
        /// Same mapping pattern with the _32 kept in every target, for example IconSize.Double
        /// returns Play_32_Double.
        /// </summary>
        public static Image Play_32WithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return Play_32_Half;
                case IconSize.Normal: return Play_32;
                case IconSize.Unscaled: return Play_32_Unscaled;
                case IconSize.OneAndAHalf: return Play_32_OneAndAHalf;
                case IconSize.Double: return Play_32_Double;
                // The message uses the method name Play_32WithSize, so a logged failure points to
                // this method.
                default: throw new NotSupportedException($"Play_32WithSize does not support size {iconSize}");
            }
        }
        public static Image Play_32_DarkModeAware
        {
            get { return lazy_Play_32_DarkModeAware.Value; }
        }
        /// <summary>
        /// Raw getter for Preferences, never returned by PreferencesWithSize.
        /// </summary>
        public static Image Preferences_Raw
        {
            get { return lazy_Preferences_Raw.Value; }
        }
        public static Image Preferences
        {
            get { return lazy_Preferences.Value; }
        }
        public static Image Preferences_Unscaled
        {
            get { return lazy_Preferences_Unscaled.Value; }
        }
        public static Image Preferences_Half
        {
            get { return lazy_Preferences_Half.Value; }
        }
        public static Image Preferences_OneAndAHalf
        {
            get { return lazy_Preferences_OneAndAHalf.Value; }
        }
        public static Image Preferences_Double
        {
            get { return lazy_Preferences_Double.Value; }
        }
        /// <summary>
        /// IconSize.OneAndAHalf returns Preferences_OneAndAHalf. Each call repeats the switch, and
        /// this method does not store the chosen image.
        /// </summary>
        public static Image PreferencesWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return Preferences_Half;
                case IconSize.Normal: return Preferences;
                case IconSize.Unscaled: return Preferences_Unscaled;
                case IconSize.OneAndAHalf: return Preferences_OneAndAHalf;
                case IconSize.Double: return Preferences_Double;
                // Unhandled sizes throw; callers get no default Preferences image.
                default: throw new NotSupportedException($"PreferencesWithSize does not support size {iconSize}");
            }
        }
        public static Image Preferences_DarkModeAware
        {
            get { return lazy_Preferences_DarkModeAware.Value; }
        }
        /// <summary>
        /// Raw getter for Project.
        /// </summary>
        public static Image Project_Raw
        {
            get { return lazy_Project_Raw.Value; }
        }
        public static Image Project
        {
            get { return lazy_Project.Value; }
        }
        public static Image Project_Unscaled
        {
            get { return lazy_Project_Unscaled.Value; }
        }
        public static Image Project_Half
        {
            get { return lazy_Project_Half.Value; }
        }
        public static Image Project_OneAndAHalf
        {
            get { return lazy_Project_OneAndAHalf.Value; }
        }
        public static Image Project_Double
        {
            get { return lazy_Project_Double.Value; }
        }
        /// <summary>
        /// Maps Normal to the unsuffixed Project getter and the other four sizes to their suffixed
        /// getters.
        /// </summary>
        public static Image ProjectWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return Project_Half;
                case IconSize.Normal: return Project;
                case IconSize.Unscaled: return Project_Unscaled;
                case IconSize.OneAndAHalf: return Project_OneAndAHalf;
                case IconSize.Double: return Project_Double;
                // Any IconSize member beyond the five listed lands here.
                default: throw new NotSupportedException($"ProjectWithSize does not support size {iconSize}");
            }
        }
        public static Image Project_DarkModeAware
        {
            get { return lazy_Project_DarkModeAware.Value; }
        }
        /// <summary>
        /// The three Published service icons (OData, Rest, Web) each have separate getters and a
        /// separate WithSize method; none of them shares images with another.
        /// </summary>
        public static Image PublishedODataService_Raw
        {
            get { return lazy_PublishedODataService_Raw.Value; }
        }
        public static Image PublishedODataService
        {
            get { return lazy_PublishedODataService.Value; }
        }
        public static Image PublishedODataService_Unscaled
        {
            get { return lazy_PublishedODataService_Unscaled.Value; }
        }
        public static Image PublishedODataService_Half
        {
            get { return lazy_PublishedODataService_Half.Value; }
        }
        public static Image PublishedODataService_OneAndAHalf
        {
            get { return lazy_PublishedODataService_OneAndAHalf.Value; }
        }
        public static Image PublishedODataService_Double
        {
            get { return lazy_PublishedODataService_Double.Value; }
        }
        /// <summary>
        /// Returns only PublishedODataService variants, for example PublishedODataService_Half for
        /// IconSize.Half.
        /// </summary>
        public static Image PublishedODataServiceWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PublishedODataService_Half;
                case IconSize.Normal: return PublishedODataService;
                case IconSize.Unscaled: return PublishedODataService_Unscaled;
                case IconSize.OneAndAHalf: return PublishedODataService_OneAndAHalf;
                case IconSize.Double: return PublishedODataService_Double;
                // Throws for sizes with no case, as in every sibling method.
                default: throw new NotSupportedException($"PublishedODataServiceWithSize does not support size {iconSize}");
            }
        }
        public static Image PublishedODataService_DarkModeAware
        {
            get { return lazy_PublishedODataService_DarkModeAware.Value; }
        }
        /// <summary>
        /// Raw getter for PublishedRestService, outside the size switch.
        /// </summary>
        public static Image PublishedRestService_Raw
        {
            get { return lazy_PublishedRestService_Raw.Value; }
        }
        public static Image PublishedRestService
        {
            get { return lazy_PublishedRestService.Value; }
        }
        public static Image PublishedRestService_Unscaled
        {
            get { return lazy_PublishedRestService_Unscaled.Value; }
        }
        public static Image PublishedRestService_Half
        {
            get { return lazy_PublishedRestService_Half.Value; }
        }
        public static Image PublishedRestService_OneAndAHalf
        {
            get { return lazy_PublishedRestService_OneAndAHalf.Value; }
        }
        public static Image PublishedRestService_Double
        {
            get { return lazy_PublishedRestService_Double.Value; }
        }
        /// <summary>
        /// IconSize.Double returns PublishedRestService_Double.
        /// </summary>
        public static Image PublishedRestServiceWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PublishedRestService_Half;
                case IconSize.Normal: return PublishedRestService;
                case IconSize.Unscaled: return PublishedRestService_Unscaled;
                case IconSize.OneAndAHalf: return PublishedRestService_OneAndAHalf;
                case IconSize.Double: return PublishedRestService_Double;
                // No fallback to the Normal image on an unhandled size.
                default: throw new NotSupportedException($"PublishedRestServiceWithSize does not support size {iconSize}");
            }
        }
        public static Image PublishedRestService_DarkModeAware
        {
            get { return lazy_PublishedRestService_DarkModeAware.Value; }
        }
        /// <summary>
        /// Raw getter for PublishedWebService.
        /// </summary>
        public static Image PublishedWebService_Raw
        {
            get { return lazy_PublishedWebService_Raw.Value; }
        }
        public static Image PublishedWebService
        {
            get { return lazy_PublishedWebService.Value; }
        }
        public static Image PublishedWebService_Unscaled
        {
            get { return lazy_PublishedWebService_Unscaled.Value; }
        }
        public static Image PublishedWebService_Half
        {
            get { return lazy_PublishedWebService_Half.Value; }
        }
        public static Image PublishedWebService_OneAndAHalf
        {
            get { return lazy_PublishedWebService_OneAndAHalf.Value; }
        }
        public static Image PublishedWebService_Double
        {
            get { return lazy_PublishedWebService_Double.Value; }
        }
        /// <summary>
        /// Forwards to one of the five sized PublishedWebService getters; the Raw and DarkModeAware
        /// variants are left out.
        /// </summary>
        public static Image PublishedWebServiceWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return PublishedWebService_Half;
                case IconSize.Normal: return PublishedWebService;
                case IconSize.Unscaled: return PublishedWebService_Unscaled;
                case IconSize.OneAndAHalf: return PublishedWebService_OneAndAHalf;
                case IconSize.Double: return PublishedWebService_Double;
                // For (IconSize)5 the message reads "PublishedWebServiceWithSize does not support
                // size 5", provided 5 is not a member the switch names.
                default: throw new NotSupportedException($"PublishedWebServiceWithSize does not support size {iconSize}");
            }
        }
        public static Image PublishedWebService_DarkModeAware
        {
            get { return lazy_PublishedWebService_DarkModeAware.Value; }
        }
        /// <summary>
        /// Raw getter for Pull; PullWithSize never returns it.
        /// </summary>
        public static Image Pull_Raw
        {
            get { return lazy_Pull_Raw.Value; }
        }
        public static Image Pull
        {
            get { return lazy_Pull.Value; }
        }
        public static Image Pull_Unscaled
        {
            get { return lazy_Pull_Unscaled.Value; }
        }
        public static Image Pull_Half
        {
            get { return lazy_Pull_Half.Value; }
        }
        public static Image Pull_OneAndAHalf
        {
            get { return lazy_Pull_OneAndAHalf.Value; }
        }
        public static Image Pull_Double
        {
            get { return lazy_Pull_Double.Value; }
        }
        /// <summary>
        /// IconSize.Unscaled returns Pull_Unscaled and IconSize.Normal returns Pull.
        /// </summary>
        public static Image PullWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return Pull_Half;
                case IconSize.Normal: return Pull;
                case IconSize.Unscaled: return Pull_Unscaled;
                case IconSize.OneAndAHalf: return Pull_OneAndAHalf;
                case IconSize.Double: return Pull_Double;
                // Throws for every unhandled size.
                default: throw new NotSupportedException($"PullWithSize does not support size {iconSize}");
            }
        }
        public static Image Pull_DarkModeAware
        {
            get { return lazy_Pull_DarkModeAware.Value; }
        }
        /// <summary>
        /// Raw getter for Push.
        /// </summary>
        public static Image Push_Raw
        {
            get { return lazy_Push_Raw.Value; }
        }
        public static Image Push
        {
            get { return lazy_Push.Value; }
        }
        public static Image Push_Unscaled
        {
            get { return lazy_Push_Unscaled.Value; }
        }
        public static Image Push_Half
        {
            get { return lazy_Push_Half.Value; }
        }
        public static Image Push_OneAndAHalf
        {
            get { return lazy_Push_OneAndAHalf.Value; }
        }
        public static Image Push_Double
        {
            get { return lazy_Push_Double.Value; }
        }
        /// <summary>
        /// Independent of PullWithSize even though the two icons are named as a pair; each reads
        /// only its own getters.
        /// </summary>
        public static Image PushWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return Push_Half;
                case IconSize.Normal: return Push;
                case IconSize.Unscaled: return Push_Unscaled;
                case IconSize.OneAndAHalf: return Push_OneAndAHalf;
                case IconSize.Double: return Push_Double;
                // Unhandled sizes throw NotSupportedException naming PushWithSize.
                default: throw new NotSupportedException($"PushWithSize does not support size {iconSize}");
            }
        }
        public static Image Push_DarkModeAware
        {
            get { return lazy_Push_DarkModeAware.Value; }
        }
        /// <summary>
        /// Raw getter for RadioButton, reachable only here.
        /// </summary>
        public static Image RadioButton_Raw
        {
            get { return lazy_RadioButton_Raw.Value; }
        }
        public static Image RadioButton
        {
            get { return lazy_RadioButton.Value; }
        }
        public static Image RadioButton_Unscaled
        {
            get { return lazy_RadioButton_Unscaled.Value; }
        }
        public static Image RadioButton_Half
        {
            get { return lazy_RadioButton_Half.Value; }
        }
        public static Image RadioButton_OneAndAHalf
        {
            get { return lazy_RadioButton_OneAndAHalf.Value; }
        }
        public static Image RadioButton_Double
        {
            get { return lazy_RadioButton_Double.Value; }
        }
        /// <summary>
        /// IconSize.Half returns RadioButton_Half. The method only forwards to that getter, so it
        /// returns the same object a direct read would.
        /// </summary>
        public static Image RadioButtonWithSize(IconSize iconSize) {
            switch (iconSize) {
                case IconSize.Half: return RadioButton_Half;
                case IconSize.Normal: return RadioButton;
                case IconSize.Unscaled: return RadioButton_Unscaled;
                case IconSize.OneAndAHalf: return RadioButton_OneAndAHalf;
                case IconSize.Double: return RadioButton_Double;
                // Throws rather than returning a default RadioButton image.
                default: throw new NotSupportedException($"RadioButtonWithSize does not support size {iconSize}");
            }
        }
        public static Image RadioButton_DarkModeAware
        {
            get { return lazy_RadioButton_DarkModeAware.Value; }
        }
        /// <summary>
        /// ReadOnlyLock's getters follow the same pattern, each returning its paired lazy_ field's
        /// Value.
        /// </summary>
        public static Image ReadOnlyLock_Raw
        {
            get { return lazy_ReadOnlyLock_Raw.Value; }
        }
        public static Image ReadOnlyLock
        {
            get { return lazy_ReadOnlyLock.Value; }
        }
        public static Image ReadOnlyLock_Unscaled
        {
            get { return lazy_ReadOnlyLock_Unscaled.Value; }
        }
        public static Image ReadOnlyLock_Half
        {
            get { return lazy_ReadOnlyLock_Half.Value; }
        }
        public static Image ReadOnlyLock_OneAndAHalf
        {
            get { return lazy_ReadOnlyLock_OneAndAHalf.Value; }
        }
        /// <summary>
        /// Like its siblings, this getter adds no check of its own; the result is exactly what
        /// lazy_ReadOnlyLock_Double.Value returns.
        /// </summary>
        public static Image ReadOnlyLock_Double
        {
            get { return lazy_ReadOnlyLock_Double.Value; }
        }
    }
}
