using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Zenranix.Common
{
    /// <summary>
    /// A locale a project can offer as a language: its code in the underscore form the project
    /// stores ("en_US", "nl_NL"), the language's English name and the country's English name. The
    /// list is the runtime's own culture data: every specific culture with a country.
    /// </summary>
    public sealed class Locale
    {
        private Locale(string code, string englishName, string country)
        {
            Code = code;
            EnglishName = englishName;
            Country = country;
        }

        public string Code { get; }

        public string EnglishName { get; }

        public string Country { get; }

        public static IEnumerable<Locale> PredefinedLocales { get; } = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
            .Select(FromCulture)
            .Where(locale => locale != null)
            .GroupBy(locale => locale.Code)
            .Select(sameCode => sameCode.First())
            .OrderBy(locale => locale.EnglishName)
            .ThenBy(locale => locale.Country)
            .ToList();

        /// <summary>
        /// Codes still accepted in projects but reported as deprecated. No locale is named
        /// deprecated yet.
        /// </summary>
        public static ISet<string> DeprecatedLocales { get; } = new HashSet<string>();

        /// <summary>
        /// en-US gives en_US, "English", "United States". The language is the neutral culture the
        /// specific one belongs to; a culture with no country (no region data) gives null.
        /// </summary>
        private static Locale FromCulture(CultureInfo culture)
        {
            RegionInfo region;
            try
            {
                region = new RegionInfo(culture.Name);
            }
            catch (System.ArgumentException)
            {
                return null;
            }
            var language = culture.Parent != null && culture.Parent.IsNeutralCulture && !Equals(culture.Parent, CultureInfo.InvariantCulture)
                ? culture.Parent
                : culture;
            return new Locale(culture.Name.Replace('-', '_'), language.EnglishName, region.EnglishName);
        }

        public override string ToString() => Code;
    }
}
