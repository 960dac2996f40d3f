using Zenranix.StudioPro.ExtensionsAPI.Localization;

namespace Zenranix.Modeler.StartFromSpreadsheet;

/// <summary>
/// Translates a text through the Extensions API's localization; {0}, {1}… take the values.
/// </summary>
public static class LocalizationExtensions
{
    public static string Localize(this string text)
    {
        return Localizations.I18n(text);
    }

    public static string LocalizeWith(this string text, params object[] values)
    {
        return Localizations.I18n(text, values);
    }
}
