using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Zenranix.Modeler.Internationalization
{
    /// <summary>
    /// Represents a localizable string that can be automatically converted to a string and provides comparison methods.
    /// </summary>
    [JsonConverter(typeof(LocalizableStringConverter))]
    public readonly record struct LocalizableString(string OriginalValue, string LocalizedValue) :
        IComparable<LocalizableString>,
        IEquatable<LocalizableString>
    {
        /// <summary>
        /// These fields stand in for the positional properties, which are redefined below with
        /// null-coalescing getters.
        /// </summary>
        private readonly string originalValue = OriginalValue;
        private readonly string localizedValue = LocalizedValue;

        /// <summary>
        /// Gets the original value of the string.
        /// </summary>
        public string OriginalValue
        {
            // A default(LocalizableString) leaves both fields null, so the getters return empty
            // text to keep comparison, hashing and conversion from receiving null.
            get { return originalValue ?? string.Empty; }
        }
        /// <summary>
        /// Gets the localized value of the string.
        /// </summary>
        public string LocalizedValue
        {
            get { return localizedValue ?? string.Empty; }
        }

        /// <summary>
        /// Automatically converts a LocalizableString to string type.
        /// </summary>
        public static implicit operator string(LocalizableString text) => text.LocalizedValue;
        /// <summary>
        /// Automatically converts a string into a LocalizableString type.
        /// </summary>
        public static implicit operator LocalizableString(string text) =>
            !string.IsNullOrEmpty(text) ? Localizations.I18n(text) : Empty;

        /// <summary>
        /// Compares to Other by Localized Value using Current UI Culture.
        /// </summary>
        public int CompareTo(LocalizableString other) =>
            string.Compare(LocalizedValue, other.LocalizedValue, Localizations.CurrentUICulture, default);
        /// <summary>
        /// Determines whether two objects are equal.
        /// </summary>
        public bool Equals(LocalizableString other) =>
            CompareTo(other) == 0 && string.Compare(OriginalValue, other.OriginalValue, Localizations.DefaultCulture, default) == 0;
        /// <summary>
        /// Serves as a hash function for the LocalizableString.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            // Equals compares OriginalValue under the default culture and LocalizedValue under the
            // current UI culture, so each part is hashed with the comparer of that same culture;
            // equal values then hash alike.
            hash.Add(OriginalValue, Localizations.DefaultCultureStringComparer);
            // This uses the same culture as CompareTo, so hashing and ordering agree on which
            // localized texts count as equal.
            hash.Add(LocalizedValue, Localizations.CurrentUICultureStringComparer);
            return hash.ToHashCode();
        }
        /// <summary>
        /// Returns the Localized Value.
        /// </summary>
        public override string ToString() => LocalizedValue;

        /// <summary>
        /// Gets an empty LocalizableString value.
        /// </summary>
        public static LocalizableString Empty { get; } = string.Empty;
        /// <summary>
        /// Gets a value indicating whether both the OriginalValue and LocalizedValue properties are empty.
        /// </summary>
        public bool IsEmpty => string.IsNullOrEmpty(OriginalValue) && string.IsNullOrEmpty(LocalizedValue);
    }
}
