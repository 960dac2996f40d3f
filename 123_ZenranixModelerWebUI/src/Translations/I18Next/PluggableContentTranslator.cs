using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading.Tasks;
using I18Next.Net;
using I18Next.Net.Plugins;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.WidgetPackages;

namespace Zenranix.Modeler.WebUI.Translations.I18Next
{
    /// <summary>
    /// Keeps one i18next translator per module folder and one per widget id, all cleared when the
    /// project closes.
    /// </summary>
    [Service]
    public sealed class PluggableContentTranslator : IPluggableContentTranslator
    {
        private readonly ILogger logger = LogManager.GetCurrentClassLogger();
        private readonly IFileSystem fileSystem;
        private readonly TranslationOptions translationOptions;

        // NOTE: Do not remove the ConcurrentDictionary type without investigation and thorough testing!
        // NOTE: During the generation phase, this class is concurrently accessed multiple times. The reason this code is working as intended is due to the AddOrUpdate method in the ConcurrentDictionary type thread safety guarantees. If we switch the type e.g. for ImmutableDictionary, because of the concurrent access nature that exists, modifying the instance would cause to lose data that has been added/updated from another concurrent thread.
        // NOTE: Performance wise, we assume that overall impact is negligible, as the data is rather limited and it is not excessive, even if we would take the performance penalty for creating each time a new collection.
        private readonly ConcurrentDictionary<string, ITranslator> moduleTranslationServices;
        private readonly ConcurrentDictionary<string, ITranslator> widgetTranslationServices;

        public PluggableContentTranslator(IProjectManager projectManager, IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
            this.moduleTranslationServices = new ConcurrentDictionary<string, ITranslator>();
            this.widgetTranslationServices = new ConcurrentDictionary<string, ITranslator>();
            // Keys missing in the UI language fall back to en-US.
            this.translationOptions = new TranslationOptions
            {
                FallbackLanguages = new[] { "en-US" },
                DefaultNamespace = "translation"
            };

            projectManager.ProjectClosed += (_, _) => ClearTranslators();
        }

        private void ClearTranslators()
        {
            this.moduleTranslationServices.Clear();
            this.widgetTranslationServices.Clear();
        }

        public void AddModuleLocalizations(string moduleTranslationFolder)
        {
            // This creates a new folder based ModuleBackend and a new translator instance.
            this.moduleTranslationServices.GetOrAdd(moduleTranslationFolder,
                key => new DefaultTranslator(new ModuleBackend(this.fileSystem, key)));
        }

        public void RemoveModuleLocalizations(string moduleTranslationFolder)
        {
            this.moduleTranslationServices.TryRemove(moduleTranslationFolder, out _);
        }

        public LocalizableString TranslateModuleText(string key, IDictionary<string, object>? args = null)
            => TranslateAsync(key, this.moduleTranslationServices.Values, args).ConfigureAwait(false).GetAwaiter().GetResult();

        public void AddWidgetLocalizations(CustomWidgetType customWidgetType, WidgetPackage package)
        {
            // Both calls override, so the widget type's own translations replace the package's
            // when both are valid.
            AddWidgetLocalizations(customWidgetType.WidgetId.ToLower(), package.Translations, true);
            AddWidgetLocalizations(customWidgetType.WidgetId.ToLower(), customWidgetType.WidgetTranslations, true);
        }

        public void AddWidgetLocalizations(string customWidgetId, IReadOnlyDictionary<string, string> translations, bool overrideExisting = false)
        {
            var filteredTranslations = translations.Where(kvp => PackageBackend.IsValidTranslationResource(kvp.Value)).ToImmutableDictionary();
            // When nothing valid is left, an existing translator is kept rather than cleared.
            if (filteredTranslations.Count <= 0)
            {
                return;
            }

            // This creates a new PackageBackend and a new translator instance.
            this.widgetTranslationServices.AddOrUpdate(
                customWidgetId.ToLower(),
                addValueFactory: key => new DefaultTranslator(new PackageBackend(filteredTranslations)),
                updateValueFactory: (_, existingValue) =>
                {
                    // default to not override if conflicting
                    if (!overrideExisting)
                    {
                        return existingValue;
                    }

                    var newValue = new DefaultTranslator(new PackageBackend(filteredTranslations));
                    return newValue;
                });
        }

        public LocalizableString TranslateWidgetText(CustomWidgetType customWidgetType, string key, IDictionary<string, object>? args = null)
        {
            if (this.widgetTranslationServices.TryGetValue(customWidgetType.WidgetId.ToLower(), out var translator))
            {
                return TranslateAsync(key, ObjectUtil.Singleton(translator), args).ConfigureAwait(false).GetAwaiter().GetResult();
            }

            // Widgets without registered translations show the key itself.
            return Localizations.NotI18n(key);
        }

        private async Task<LocalizableString> TranslateAsync(string key, IEnumerable<ITranslator> translators, IDictionary<string, object>? args)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                return LocalizableString.Empty;
            }

            try
            {
                args ??= new Dictionary<string, object>();
                foreach (var translator in translators)
                {
                    var translation = await translator.TranslateAsync(Localizations.CurrentUICulture.Name, key, args, this.translationOptions);

                    // A blank result or the key returned unchanged means this translator has no
                    // entry, so the next one is tried.
                    if (string.IsNullOrWhiteSpace(translation) || translation == key)
                    {
                        continue; // translation is unavailable for this translator, try next
                    }

                    return Localizations.NotI18n(translation);
                }
            }
            catch (Exception e)
            {
                // Errors are logged and the key is shown instead, so translation never throws to
                // the caller.
                this.logger.ErrorException($"An unexpected error occured while trying to translate pluggable content with key: {key}", e);

                return Localizations.NotI18n(key);
            }

            return Localizations.NotI18n(key);
        }
    }
}
