using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Internationalization.CustomCatalogs;

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// What every problem builder of the other pieces shares: the catalogue of translated problem
    /// texts, the named-placeholder filling and the cleaning of translated templates.
    /// </summary>
    public partial class ProblemDescriptions
    {
        /// <summary>
        /// The translations of the problem texts for the current UI culture, keyed by
        /// "CODE__NAME" (e.g. "CE6680__JUMP_TO_TARGET_ACTIVITY_REQUIRED"). Value is read on every
        /// use, so a change of UI language shows in the next description built.
        /// </summary>
        private static readonly CultureCatalog translationCatalog = new CultureCatalog();

        public static ProblemDescription CE0689__YOU_ARE_CURRENTLY_NOT_AUTHORIZED_TO_DOWNLOAD_APPS_FROM_APP_STORE =>
            FixedText("CE0689", "CE0689__YOU_ARE_CURRENTLY_NOT_AUTHORIZED_TO_DOWNLOAD_APPS_FROM_APP_STORE", "You are currently not authorized to download apps from the App Store.");

        public static ProblemDescription CE6426__ALTERNATIVE_EXPOSED_NAME_CANNOT_SAME_EXPOSED_NAME =>
            FixedText("CE6426", "CE6426__ALTERNATIVE_EXPOSED_NAME_CANNOT_SAME_EXPOSED_NAME", "The alternative exposed name cannot be the same as the exposed name.");

        public static ProblemDescription CE6527__LOCATION_SHOULD_BE_WELLFORMED_URI_STRING =>
            FixedText("CE6527", "CE6527__LOCATION_SHOULD_BE_WELLFORMED_URI_STRING", "The location should be a well-formed URI string.");

        public static ProblemDescription CE0128__DUPLICATE_MODULE_NAME(string name)
        {
            var dictionary = new Dictionary<string, string> { { "NAME", name } };
            var text = Interpolate("The module name '{NAME}' is used more than once.", dictionary);
            var translation = translationCatalog.Value?.GetTranslation("CE0128__DUPLICATE_MODULE_NAME");
            return new ProblemDescription("CE0128", string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(Interpolate(CleanTemplate(translation), dictionary))));
        }

        /// <summary>
        /// A problem with a fixed English text: like the other fixed entries, each read asks the
        /// catalogue again and uses the cleaned translation when there is one.
        /// </summary>
        private static ProblemDescription FixedText(string code, string key, string text)
        {
            var translation = translationCatalog.Value?.GetTranslation(key);
            return new ProblemDescription(code, string.IsNullOrEmpty(translation) ? CreateLocalizableString(text) : CreateLocalizableString(text, CleanTemplate(translation)), "");
        }

        /// <summary>
        /// An English-only text: both halves hold it.
        /// </summary>
        private static LocalizableString CreateLocalizableString(string text)
        {
            return new LocalizableString(text, text);
        }

        private static LocalizableString CreateLocalizableString(string text, string template)
        {
            return new LocalizableString(text, template);
        }

        private static readonly Regex Placeholder = new Regex(@"\{\s*([A-Za-z0-9_]+)\s*\}", RegexOptions.Compiled);

        /// <summary>
        /// Fills every {NAME} whose name is a key of the values (names match exactly); other
        /// braces stay as they are, and what a value brings in is not filled again. A null value
        /// leaves the placeholder empty.
        /// </summary>
        internal static string Interpolate(string template, IDictionary<string, string> values)
        {
            return Placeholder.Replace(template, match =>
                match.Value.Length == match.Groups[1].Length + 2 && values.TryGetValue(match.Groups[1].Value, out var value)
                    ? value ?? ""
                    : match.Value);
        }

        /// <summary>
        /// Brings a translated text into the form the English texts have: placeholders written
        /// with spaces inside the braces ("{ NAME }") lose them, line ends become "\n", and
        /// leading and trailing white space goes.
        /// </summary>
        internal static string CleanTemplate(string template)
        {
            var withPlaceholders = Placeholder.Replace(template, match => "{" + match.Groups[1].Value + "}");
            return withPlaceholders.Replace("\r\n", "\n").Trim();
        }

        /// <summary>
        /// The catalogue of the current UI culture: none for the default culture (the English
        /// texts are in the code), else the Translations/&lt;culture&gt;.po file beside the program,
        /// read once per culture; none when there is no such file or it can't be read.
        /// </summary>
        private sealed class CultureCatalog
        {
            private readonly Dictionary<string, ITranslationCatalog> catalogs = new Dictionary<string, ITranslationCatalog>();

            public ITranslationCatalog Value
            {
                get
                {
                    var culture = Localizations.CurrentUICulture;
                    if (culture == null || culture.Name == Localizations.DefaultCulture.Name)
                    {
                        return null;
                    }

                    lock (catalogs)
                    {
                        if (!catalogs.TryGetValue(culture.Name, out var catalog))
                        {
                            catalog = Load(culture);
                            catalogs[culture.Name] = catalog;
                        }
                        return catalog;
                    }
                }
            }

            private static ITranslationCatalog Load(CultureInfo culture)
            {
                var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Translations", culture.Name + ".po");
                try
                {
                    return File.Exists(file) ? new TranslationCatalogParser().Parse(file) : null;
                }
                catch (IOException)
                {
                    return null;
                }
                catch (UnauthorizedAccessException)
                {
                    return null;
                }
            }
        }
    }
}
