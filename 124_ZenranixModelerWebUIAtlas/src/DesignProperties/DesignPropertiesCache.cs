using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Atlas.DesignProperties
{
    /// <summary>
    /// The design properties of the theme settings last loaded, and which of them apply to an
    /// element: those of its platform defined for its model type or one of its base types (by the
    /// last part of the SDK name, e.g. "Widget" or "DivContainer") or, for a pluggable widget, for
    /// its widget id. The answer per platform and type is kept.
    /// </summary>
    internal sealed class DesignPropertiesCache
    {
        private readonly DesignPropertyDefinition[] properties;
        private readonly Lazy<ILookup<string, Type>> modelTypesByDefinedFor;
        private readonly ConcurrentDictionary<(SupportedPlatform, Type), DesignPropertyDefinition[]> propertiesPerType =
            new ConcurrentDictionary<(SupportedPlatform, Type), DesignPropertyDefinition[]>();

        public DesignPropertiesCache(IEnumerable<DesignPropertyDefinition> properties, ITypeCache typeCache)
        {
            this.properties = properties.ToArray();
            // Read when first asked: the theme settings manager makes its empty cache before the
            // storage (and so the type cache) is set up.
            modelTypesByDefinedFor = new Lazy<ILookup<string, Type>>(() => typeCache.GetAllTypes()
                .Select(cachedType => cachedType.Type)
                .Select(type => (Type: type, DefinedFor: GetDefinedFor(type)))
                .Where(x => x.DefinedFor != null)
                .ToLookup(x => x.DefinedFor, x => x.Type));
        }

        public IEnumerable<DesignPropertyDefinition> AllProperties => properties;

        public IEnumerable<DesignPropertyDefinition> GetApplicableProperties(IDocumentObject element)
        {
            var platform = element.GetPlatform();
            var forType = propertiesPerType.GetOrAdd((platform, element.GetType()), key => properties
                .Where(property => property.Platform == key.Item1 && modelTypesByDefinedFor.Value[property.DefinedFor ?? ""].Any(type => type.IsAssignableFrom(key.Item2)))
                .ToArray());

            var widgetId = (element as CustomWidget)?.Type?.WidgetId;
            if (widgetId == null)
                return forType;

            return forType.Concat(properties.Where(property => property.Platform == platform && property.DefinedFor == widgetId));
        }

        private static string GetDefinedFor(Type type)
        {
            // "Pages$DivContainer" is defined for as "DivContainer".
            var sdkName = type.GetCustomAttribute<ModelClassAttribute>(false)?.SdkName;
            return sdkName?.Split('$').Last();
        }
    }
}
