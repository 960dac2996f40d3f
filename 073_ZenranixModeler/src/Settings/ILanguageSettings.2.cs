/*
 * Gives access to the languages of a project: the list itself, a lookup by code, all codes, a
 * settable default code, and an ActiveLanguage marked NotNull.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Localization;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Thumbnails;
using Zenranix.Common;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Settings
{
    public interface ILanguageSettings : IProjectSettingsPart
    {
        [NotNull]
        Language ActiveLanguage { get; }

        /// <summary>
        /// Unlike ActiveLanguage, FindLanguageByCode has no NotNull mark, so callers should allow
        /// for a null result.
        /// </summary>
        Language FindLanguageByCode(string code);
        IEnumerable<string> GetLanguageCodes();
        string DefaultLanguageCode { get; set; }
        IList<Language> Languages { get; }
    }
}
