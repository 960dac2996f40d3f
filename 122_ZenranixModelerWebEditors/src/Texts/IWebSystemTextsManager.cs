/*
 * Manages system texts for web editors through separate calls to translate, reset, bulk update,
 * fetch editor data and save one text, each returning a Result.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebEditors.Texts;

internal interface IWebSystemTextsManager
{
    Result<Dictionary<string, SystemTextValue>> MaiaTranslate();
    Result ResetTranslation();
    Result UpdateDocumentWithTranslations(Dictionary<string, string> translations);
    Result<SystemTextsEditorData> GetSystemTextsData();
    Result SaveNewText(string key, string newText);
}
