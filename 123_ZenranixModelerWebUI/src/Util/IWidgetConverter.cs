/*
 * Defines converting widgets into CustomWidget instances. IWidgetConverterRegistry finds
 * converters by widget, platform or element type, and lists the widgets in a project that one
 * converter can handle. Each IWidgetConverter tests whether it fits a widget or element type,
 * reports source and target names, target id, platform, module and minimum versions, and converts
 * a widget into a CustomWidget plus a list of warnings. PostConvert takes both the source widget
 * and the converted result. Each warning carries a PropertyKey.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Util.WidgetConverter;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Util
{
    public interface IWidgetConverterRegistry
    {
        /// <summary>
        /// includeGenerationOnly defaults to false when omitted.
        /// </summary>
        IEnumerable<IWidgetConverter> GetConvertersFor(Widget widget, bool includeGenerationOnly = false);
        IEnumerable<IWidgetConverter> GetConvertersFor(SupportedPlatform platform, bool includeGenerationOnly = false);
        IEnumerable<IWidgetConverter> GetConvertersFor(IElementType widgetType, SupportedPlatform platform);
        IEnumerable<Widget> GetAllConvertibleWidgets(IWidgetConverter converter, Core.IProject project);
    }

    [RegisterAll]
    public interface IWidgetConverter
    {
        bool IsConverterForType(Widget widget);
        /// <summary>
        /// The explicit public modifier on interface members is allowed from C# 8 and means the
        /// same as leaving it out.
        /// </summary>
        public bool IsConverterForType(IElementType widgetType);
        public string SourceWidgetName { get; }

        /// <summary>
        /// Marked CanBeNull, so callers must handle a null target type.
        /// </summary>
        [CanBeNull]
        CustomWidgetType GetTargetType();

        bool IsTargetVersionValid(bool isGenerationOnly = false);

        SupportedPlatform Platform { get; }
        string MinimumVersion { get; }
        string MinimumGenerationVersion { get; }
        string TargetWidgetName { get; }
        string TargetWidgetId { get; }
        string ModuleName { get; }

        (CustomWidget widget, IList<IWidgetConversionWarning> warnings) Convert(Widget widget);
        bool IsGenerationOnly { get; }
        void PostConvert(Widget sourceWidget, CustomWidget targetWidget);
    }
}

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter
{
    public interface IWidgetConversionWarning
    {
        string PropertyKey { get; }
    }
}
