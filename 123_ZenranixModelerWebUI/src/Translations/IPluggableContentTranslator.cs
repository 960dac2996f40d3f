using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.WidgetPackages;

namespace Zenranix.Modeler.WebUI.Translations
{
    /// <summary>
    /// Translates text for modules and custom widgets from registered localization sets.
    /// </summary>
    public interface IPluggableContentTranslator
    {
        void AddModuleLocalizations(string moduleTranslationFolder);

        /// <summary>
        /// Remove localizations associated with module translation folder
        /// </summary>
        /// <param name="moduleTranslationFolder">module translation folder</param>
        void RemoveModuleLocalizations(string moduleTranslationFolder);

        /// <summary>
        /// args is optional and may be null when the text has no placeholders.
        /// </summary>
        LocalizableString TranslateModuleText(string key, IDictionary<string, object> args = null);

        void AddWidgetLocalizations(CustomWidgetType customWidgetType, WidgetPackage package);
        
        /// <summary>
        /// Add translations for the custom widget without other information
        /// </summary>
        /// <param name="customWidgetId">ID of the custom widget</param>
        /// <param name="translations">key-value map of the translations</param>
        /// <param name="overrideExisting">if true, override the existing translations</param>
        void AddWidgetLocalizations(string customWidgetId, IReadOnlyDictionary<string, string> translations, bool overrideExisting = false);

        /// <summary>
        /// Translation needs the widget's localizations to be added first through
        /// AddWidgetLocalizations.
        /// </summary>
        LocalizableString TranslateWidgetText(CustomWidgetType customWidgetType, string key, IDictionary<string, object> args = null);
    }
}
