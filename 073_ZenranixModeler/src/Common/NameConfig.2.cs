/*
 * Holds the option set that NameUtil reads when it checks or repairs a name. Each flag relaxes one
 * rule. The four shared presets each differ from the defaults in a single setting.
 */
namespace Zenranix.Modeler.Common
{
    public sealed class NameConfig
    {
        private static readonly NameConfig strict = new NameConfig();

        /// <summary>
        /// This is the only preset that rejects JavaScript reserved words, because that option
        /// defaults to true.
        /// </summary>
        private static readonly NameConfig javaScriptStrict = new NameConfig {AllowJavaScriptReservedWords = false};

        private static readonly NameConfig strictMaxLength255 = new NameConfig {MaxLength = 255};

        private static readonly NameConfig allowReservedWordsConfig = new NameConfig {AllowJavaAndZenranixReservedWords = true};
        
        public static NameConfig Strict => strict;

        public static NameConfig JavaScriptStrict => javaScriptStrict;

        public static NameConfig StrictMaxLength255 => strictMaxLength255;

        public static NameConfig AllowReservedWordsConfig => allowReservedWordsConfig;

        public bool AllowJavaScriptReservedWords { get; set; } = true;

        /// <summary>
        /// Zero, the default, means IsValidName applies no length limit.
        /// </summary>
        public int MaxLength { get; set; }

        public bool AllowSpaces { get; set; }

        public bool AllowJavaAndZenranixReservedWords { get; set; }

        /// <summary>
        /// With this flag set, "empty" in any casing passes the Java and Zenranix reserved-word
        /// check; no other word is exempted.
        /// </summary>
        public bool AllowEmpty { get; set; }

        /// <summary>
        /// When set, IsValidName succeeds at once and skips every other rule, even for a null or
        /// empty name.
        /// </summary>
        public bool AllowEverything { get; set; }
    }
}
