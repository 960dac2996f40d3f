/*
 * Bundles system text values with translation and default-language settings.
 */
namespace Zenranix.Modeler.WebEditors.Texts;

using System.Collections.Generic;


/// <summary>
/// Record equality compares the dictionary by reference, not by its entries.
/// </summary>
internal record SystemTextsEditorData(
    Dictionary<string,SystemTextValue> Dictionary
    , bool EnableMaiaTranslations
    , string DefaultLanguageCode
    , string DefaultLanguageDescription);
