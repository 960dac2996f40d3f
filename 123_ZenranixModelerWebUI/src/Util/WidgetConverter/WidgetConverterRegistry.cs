/*
 * Picks widget converters out of an injected set by widget type, platform and whether they are
 * generation-only. GetConverters removes generation-only converters unless the caller asks for
 * them, and each public lookup narrows that set further. GetAllConvertibleWidgets works the other
 * way, gathering a project's widgets that one converter handles. Results are deferred LINQ
 * queries, so the set is filtered again on every enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter
{
    [Service]
    public class WidgetConverterRegistry : IWidgetConverterRegistry
    {
        private readonly IEnumerable<IWidgetConverter> converters;

        public WidgetConverterRegistry(IEnumerable<IWidgetConverter> converters)
        {
            this.converters = converters;
        }

        public IEnumerable<IWidgetConverter> GetConvertersFor(Widget widget, bool includeGenerationOnly = false)
        {
            // A converter must match both the widget's type and the platform the widget reports.
            return GetConverters(includeGenerationOnly).Where(converter => converter.IsConverterForType(widget) && converter.Platform == widget.GetPlatform());
        }

        private IEnumerable<IWidgetConverter> GetConverters(bool includeGenerationOnly = false)
        {
            if (!includeGenerationOnly)
            {
                return this.converters.Where(c => !c.IsGenerationOnly);
            }
            return this.converters;
        }

        public IEnumerable<IWidgetConverter> GetConvertersFor(SupportedPlatform platform, bool includeGenerationOnly = false)
        {
            return this.GetConverters(includeGenerationOnly)
                       .Where(converter => converter.Platform == platform);
        }

        public IEnumerable<IWidgetConverter> GetConvertersFor(IElementType widgetType, SupportedPlatform platform)
        {
            // This overload has no flag, so generation-only converters are always left out.
            return this.GetConverters()
                       .Where(converter => converter.IsConverterForType(widgetType) && converter.Platform == platform);
        }

        public IEnumerable<Widget> GetAllConvertibleWidgets(IWidgetConverter converter, IProject project)
        {
            // Widgets come from modules picked by the All and Both filters. Widgets on a page
            // template whose type is SelectPageTemplateType are skipped. The rest are kept only if
            // the converter matches their type and platform.
            return project.GetModules(Zenranix.Modeler.Projects.ModuleTypeFilter.All, Zenranix.Modeler.Projects.AppStoreModuleFilter.Both)
                .SelectMany(m => m.GetAllStorageObjects<Widget>())
                .Where(w => !(w.GetDocument() is Forms.Documents.PageTemplates.PageTemplate pageTemplate && pageTemplate.TemplateType is Forms.Documents.PageTemplates.SelectPageTemplateType))
                .Where(w => converter.IsConverterForType(w) && converter.Platform == w.GetPlatform());
        }
    }
}
