/*
 * Loads each custom widget's configuration JavaScript module and runs its exported functions to
 * compute property visibility, problems, custom captions and previews. Register stores one module
 * per widget id and clears every cache. Each query looks up that module and returns early when the
 * widget type is not up to date or the function is not exported. Otherwise it converts the widget
 * object to a JS value and hands it, with a callback that runs the function, to that function's
 * cache. Failures are logged against the widget type, property views fall back to defaults, and
 * closing the project drops all modules and cached results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.JSEngine.Execution;
using Zenranix.Modeler.WebUI.JSEngine.Logging;
using Zenranix.Modeler.WebUI.JSEngine.PreviewValues;
using Zenranix.Modeler.WebUI.Translations;
using Zenranix.Modeler.WebUI.WidgetPackages;

namespace Zenranix.Modeler.WebUI.JSEngine.Manager
{
    /// <summary>
    /// Visibility Manager capable of computing visibility logic for widget properties (hidden/visible in studio and studio pro).
    /// </summary>
    [Service]
    class WidgetJsExtensionManager : IWidgetJsExtensionManager
    {
        /// <summary>
        /// Names of the functions a configuration module may export; they also form the keys of the
        /// caches below.
        /// </summary>
        private const string GET_PROPERTIES_FUNCTION_NAME = "getProperties";
        private const string CHECK_FUNCTION_NAME = "check";
        private const string GET_PREVIEW_FUNCTION_NAME = "getPreview";
        private const string GET_CUSTOM_CAPTION_FUNCTION_NAME = "getCustomCaption";

        /// <summary>
        /// Extra keys merged into the input of getPreview only.
        /// </summary>
        private const string READ_ONLY_FLAG = "readOnly";
        private const string RENDER_MODE = "renderMode";

        private readonly IJavaScriptEngine engine;
        private readonly ILogStore logStore;
        private readonly IPluggableContentTranslator pluggableContentTranslator;
        /// <summary>
        /// Keyed by WidgetId; holds only modules that loaded without failure.
        /// </summary>
        private readonly IDictionary<string, IJavaScriptModule> widgetModules = new Dictionary<string, IJavaScriptModule>();
        /// <summary>
        /// One cache per function, except getProperties, which gets two keyed by name plus enum
        /// name ("getPropertiesDesktop", "getPropertiesWeb"), matching the key built from
        /// studioType.ToString() in ComputePropertiesView.
        /// </summary>
        private readonly IReadOnlyDictionary<string, WidgetJsExtensionCache> caches;

        public WidgetJsExtensionManager(IProjectManager projectManager, IJavaScriptEngine engine, ILogStore logStore, IPluggableContentTranslator pluggableContentTranslator)
        {
            this.engine = engine;
            this.logStore = logStore;
            this.pluggableContentTranslator = pluggableContentTranslator;

            caches = new Dictionary<string, WidgetJsExtensionCache>
            {
                [GET_PROPERTIES_FUNCTION_NAME + nameof(StudioType.Desktop)] = new(),
                [GET_PROPERTIES_FUNCTION_NAME + nameof(StudioType.Web)] = new(),
                [CHECK_FUNCTION_NAME] = new(),
                [GET_PREVIEW_FUNCTION_NAME] = new(),
                [GET_CUSTOM_CAPTION_FUNCTION_NAME] = new()
            };

            // Modules and cached results belong to the open project, so both are dropped when it
            // closes.
            projectManager.ProjectClosed += (_, _) =>
            {
                this.widgetModules.Clear();
                caches.Values.ForEach(h => h.Clear());
            };
        }

        public void Register(CustomWidgetType widgetType)
        {
            // Removing first lets a second Register for the same id replace the module; Add below
            // would otherwise throw on the duplicate key.
            widgetModules.Remove(widgetType.WidgetId);
            // Every cache is cleared, not only this widget's entries, so no result computed by a
            // replaced module survives.
            caches.Values.ForEach(c => c.Clear());

            // With no configuration the widget keeps no module, so later queries return None or
            // default properties.
            if (String.IsNullOrEmpty(widgetType.Configuration))
            {
                return;
            }

            var result = engine.LoadModule(widgetType.Configuration, logStore.CreateWidgetLogger(widgetType.Name, widgetType.EtoIcon));
            if(result.Failed)
            {
                LogFailure(result, widgetType);
                return;
            }

            // A missing getProperties only warns; the module is still stored so check, getPreview
            // and getCustomCaption can run, while ComputePropertiesView returns None for it.
            if (!result.Value.ExportsFunction(GET_PROPERTIES_FUNCTION_NAME))
            {
                logStore.Log(LogLevel.Warn, widgetType.Name, widgetType.EtoIcon, 
                    Localizations.I18n("No exported '{0}' function in widget visibility module", GET_PROPERTIES_FUNCTION_NAME), null);
            }
            widgetModules.Add(widgetType.WidgetId, result.Value);
        }
        
        /// <summary>
        /// Retrieve visibility information for the properties of the given element.
        /// Always returns up-to-date properties based on visibility function in configuration.js, so not dependent on widget version.
        /// </summary>
        public CustomWidgetPropertiesView ComputeProperties(WidgetObject widgetObject)
        {
            var customWidget = widgetObject.FindContaining<CustomWidget>();
            // Unlike GetProperties, an unavailable view (outdated type or no module) falls back to
            // default properties built from the widget object.
            return ComputePropertiesView(customWidget, StudioType.Desktop)
                .ValueOrElse(() => CustomWidgetPropertyViewHelpers.GenerateDefaultProperties(customWidget.Object))
                .GetPropertiesForObject(customWidget.Object, widgetObject);
        }

        /// <summary>
        /// Retrieve visibility information for the properties of the given element.
        /// Can return None when current widget version has breaking changes and user needs to update the widget.
        /// </summary>
        public Option<CustomWidgetPropertiesView> GetProperties(WidgetObject widgetObject)
        {
            var customWidget = widgetObject.FindContaining<CustomWidget>();
            var result = ComputePropertiesView(customWidget, StudioType.Desktop);
            // None here means the view could not be computed at all; a failed JS call already
            // yields default properties inside ComputePropertiesView.
            return result.HasValue ? result.Value.GetPropertiesForObject(customWidget.Object, widgetObject) : Option.None;
        }

        /// <summary>
        /// Retrieve current problems of the given widget.
        /// </summary>
        public void Check(CustomWidget customWidget, IProblems problems)
        {
            var widgetType = customWidget.Type;
            // Widgets without a loaded module or without an exported check function add no
            // problems.
            if (!widgetModules.TryGetValue(widgetType.WidgetId, out var module) || !module.ExportsFunction(CHECK_FUNCTION_NAME))
            {
                return;
            }

            var previewValue = customWidget.Object.ToJsValue();
            // The callback runs only when the cache calls it; its result, success or failure, is
            // what the cache hands back.
            var result = caches[CHECK_FUNCTION_NAME].GetOrSet(customWidget, previewValue, () =>
            {
                var result = 
                    module.RunFunction(CHECK_FUNCTION_NAME, previewValue)
                        .Then(x => x.ToProblemCollection(customWidget, pluggableContentTranslator));
                LogFailure(result, widgetType);

                return result;
            });

            // A failed check adds nothing; the failure has already been logged inside the
            // callback.
            if (result.Successful)
            {
                result.Value.ForEach(problems.AddProblem);
            }
        }

        public Option<string> GetCustomCaption(CustomWidget customWidget)
        {
            var widgetType = customWidget.Type;
            // Skipped for an outdated widget type as well as for a missing module or function.
            if (!customWidget.IsWidgetTypeUpToDate(customWidget.FindDeclaredWidgetType()) ||
                !widgetModules.TryGetValue(widgetType.WidgetId, out var module) ||
                !module.ExportsFunction(GET_CUSTOM_CAPTION_FUNCTION_NAME))
            {
                return Option.None;
            }

            var previewValue = customWidget.Object.ToJsValue();
            var result = caches[GET_CUSTOM_CAPTION_FUNCTION_NAME].GetOrSet(customWidget, previewValue, () =>
            {
                var result = 
                    module.RunFunction(GET_CUSTOM_CAPTION_FUNCTION_NAME, previewValue, nameof(StudioType.Desktop).ToLowerString())
                        .Then(x => x is string caption ? Result.Success(caption) : (x is null ? Result.Success<string>(null) : Result.Failure<string>("The custom caption should be a string")));
                LogFailure(result, widgetType);
                return result;
            });

            return result.Successful ? Option.From(result.Value) : Option.None;
        }

        public Option<PreviewDefinition> GetPreviewProperties(CustomWidget customWidget, bool isDarkMode, int[] version)
        {
            var widgetType = customWidget.Type;
            if (!customWidget.IsWidgetTypeUpToDate(customWidget.FindDeclaredWidgetType()) ||
                !widgetModules.TryGetValue(widgetType.WidgetId, out var module) ||
                !module.ExportsFunction(GET_PREVIEW_FUNCTION_NAME))
            {
                return Option.None;
            }

            var previewValue = customWidget.Object.ToJsValue();
            // TryAdd leaves a same-named key from the widget object untouched; readOnly is true
            // only when EditableInherited is Never.
            previewValue.TryAdd(READ_ONLY_FLAG, customWidget.EditableInherited == EditableEnum.Never);
            previewValue.TryAdd(RENDER_MODE, "structure");

            // isDarkMode and version are passed to getPreview but are not part of the arguments
            // given to the cache.
            return caches[GET_PREVIEW_FUNCTION_NAME].GetOrSet(customWidget, previewValue, () =>
            {
                var result = 
                    module.RunFunction(GET_PREVIEW_FUNCTION_NAME, previewValue, isDarkMode, version)
                        .Then(x => x.ToPreviewDefinition(customWidget, pluggableContentTranslator));
                LogFailure(result, widgetType);

                return result;
            }).Value;
        }

        private Option<CustomWidgetPropertiesView> ComputePropertiesView(CustomWidget customWidget, StudioType studioType)
        {
            var widgetType = customWidget.Type;
            if (!customWidget.IsWidgetTypeUpToDate(customWidget.FindDeclaredWidgetType()) ||
                !widgetModules.TryGetValue(widgetType.WidgetId, out var module) ||
                !module.ExportsFunction(GET_PROPERTIES_FUNCTION_NAME))
            {
                return Option.None;
            }
            
            // Defaults are built before the cache lookup so they can serve both as the JS input
            // and as the fallback when the call fails.
            var defaultProperties = CustomWidgetPropertyViewHelpers.GenerateDefaultProperties(customWidget.Object);
            var previewValue = customWidget.Object.ToJsValue();
            var result = caches[GET_PROPERTIES_FUNCTION_NAME + studioType.ToString()].GetOrSet(customWidget, previewValue, () =>
            {
                var result = 
                    module.RunFunction(GET_PROPERTIES_FUNCTION_NAME, previewValue, defaultProperties.ToJsValue(), studioType.ToString().ToLowerString())
                        .Then(x => x.ToPropertyGroupViews());
                LogFailure(result, widgetType);
                return result;
            });

            // A failed call yields the defaults, so this method returns None only when the early
            // checks fail.
            return result.Successful ? result.Value : defaultProperties;
        }

        /// <summary>
        /// Logs failures at error level under the widget type's name and icon, with the JavaScript
        /// stack taken from the exception.
        /// </summary>
        private void LogFailure<T>(Result<T> result, CustomWidgetType widgetType)
        {
            if(result.Failed)
            {
                logStore.Log(LogLevel.Error, widgetType.Name, widgetType.EtoIcon, 
                    result.ErrorMessage.ToString(), JavaScriptEngine.GetStack(result.Exception));
            }
        }

        public void ClearHiddenProperties(WidgetObject element)
        {
            var customWidget = element.FindContaining<CustomWidget>();

            var visibleInDesktop = ComputePropertiesView(customWidget, StudioType.Desktop);
            var visibleInWeb = ComputePropertiesView(customWidget, StudioType.Web);

            // Nothing is cleared unless both studio views are available, since a property counts
            // as hidden only when neither view lists it.
            if (!visibleInDesktop.HasValue || !visibleInWeb.HasValue)
            {
                return;
            }

            ClearHiddenObjectProperties(customWidget.Object, visibleInDesktop.Value.AllPropertyKeys(), visibleInWeb.Value.AllPropertyKeys());
            ClearHiddenSubObjectProperties(customWidget.Object, visibleInDesktop.Value, visibleInWeb.Value);
        }

        public Option<CustomWidgetPropertyVisibility> GetAllVisibleProperties(CustomWidget widget)
        {
            var visibleInDesktop = ComputePropertiesView(widget, StudioType.Desktop);
            var visibleInWeb = ComputePropertiesView(widget, StudioType.Web);
            if (!visibleInDesktop.HasValue || !visibleInWeb.HasValue)
            {
                return Option.None;
            }
            return new CustomWidgetPropertyVisibility(visibleInDesktop.Value, visibleInWeb.Value);
        }

        private static void ClearHiddenSubObjectProperties(WidgetObject rootObject, CustomWidgetPropertiesView visibleInDesktop, CustomWidgetPropertiesView visibleInWeb)
        {
            // Only properties holding nested objects are visited; each nested object at index i is
            // matched with the i-th object view of the same property key.
            foreach (var propertyWithObject in rootObject.Properties.Where(p => p.Value.Objects.Any()))
            {
                var subPropsInDesktop = visibleInDesktop.FindProperty(propertyWithObject.Type.Key).Select(p => p.ObjectProperties);
                var subPropsInWeb = visibleInWeb.FindProperty(propertyWithObject.Type.Key).Select(p => p.ObjectProperties);

                propertyWithObject.Value.Objects.ForEach((obj, i) =>
                {
                    // When the property or its i-th object view is missing, the visible list is
                    // empty, so every default property of that nested object gets cleared.
                    var propertiesInDesktop = subPropsInDesktop.Select(p => p.ElementAtOrDefault(i)?.Properties.AllPropertyKeys()).ValueOrElse(() => Array.Empty<string>());
                    var propertiesInWeb = subPropsInWeb.Select(p => p.ElementAtOrDefault(i)?.Properties.AllPropertyKeys()).ValueOrElse(() => Array.Empty<string>());

                    ClearHiddenObjectProperties(obj, propertiesInDesktop, propertiesInWeb);
                });
            }
        }

        private static void ClearHiddenObjectProperties(WidgetObject widgetObject, IEnumerable<string> visibleInDesktop, IEnumerable<string> visibleInWeb)
        {
            var visibleProperties = widgetObject.GenerateDefaultProperties().AllPropertyKeys();
            // Example: defaults {a, b, c}, desktop {a}, web {b}; a and b are removed by the two
            // Except calls, so only c is cleared.
            var propertiesToBeCleared = visibleProperties.Except(visibleInDesktop).Except(visibleInWeb).ToList();

            widgetObject.Properties.Where(p => propertiesToBeCleared.Contains(p.Type.Key))
                .ForEach(p =>
            {
                // The value is reset before SetToDefault, so the cleared property ends up holding
                // its default value.
                p.Value.Reset();
                p.Value.SetToDefault();
            });
        }

        /// <summary>
        /// The enum names are used both in cache keys and, lowercased, as the studio argument
        /// passed to JS.
        /// </summary>
        private enum StudioType
        {
            Desktop,
            Web
        }
    }
}
