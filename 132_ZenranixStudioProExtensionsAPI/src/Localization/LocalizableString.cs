namespace Zenranix.StudioPro.ExtensionsAPI.Localization
{
    /// <summary>
    /// Explicitly represents a localized string.
    /// Its value is the localized string, but it also contains the original (English) string so it can be re-translated/re-localized.
    /// </summary>
    /// <param name="OriginalString">The original, unlocalized string (typically in English).</param>
    /// <param name="LocalizedString">The localized string.</param>
    public readonly record struct LocalizableString(string OriginalString, string LocalizedString)
    {
        /// <summary>
        /// Implicit conversion from LocalizableString to string
        /// </summary>
        /// <param name="text">Text to convert</param>
        public static implicit operator string(LocalizableString text)
        {
            // The original wording is dropped here; converting the result back passes the
            // localized text, not the original, to I18n.
            return text.ToString();
        }

        /// <summary>
        /// Implicit conversion from string to LocalizableString
        /// </summary>
        /// <param name="text">Text to convert</param>
        public static implicit operator LocalizableString(string text)
        {
            // Null or empty text becomes default, leaving both strings null, so converting back to
            // string yields null rather than empty.
            return (!string.IsNullOrEmpty(text)) ? Localizations.I18n(text) : default;
        }

        /// <summary>
        /// Returns the localized string.
        /// </summary>
        public override string ToString()
        {
            return LocalizedString;
        }
    }
}
