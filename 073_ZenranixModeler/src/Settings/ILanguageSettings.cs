/*
 * Settings part for languages. It holds a mutable language list, a default code and lookup by
 * code, and its active language is declared never null.
 */
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.Settings
{
    public interface ILanguageSettings : IProjectSettingsPart
    {
        [NotNull] Language ActiveLanguage { get; }
        Language FindLanguageByCode(string code);
        IEnumerable<string> GetLanguageCodes();

        string DefaultLanguageCode { get; set; }
        IList<Language> Languages { get; }
    }
}
