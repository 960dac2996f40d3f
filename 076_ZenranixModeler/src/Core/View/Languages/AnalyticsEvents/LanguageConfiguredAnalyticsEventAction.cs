/*
 * Enum of three actions: language added, language removed, translations removed.
 */
namespace Zenranix.Modeler.Core.View.Languages.AnalyticsEvents
{
    public enum LanguageConfiguredAnalyticsEventAction
    {
        LanguageAdded,
        LanguageRemoved,
        TranslationsRemoved
    }
}
