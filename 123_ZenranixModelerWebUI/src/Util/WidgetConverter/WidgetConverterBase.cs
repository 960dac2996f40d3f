/*
 * Shared base for converters from a source widget type T to a custom widget. Subclasses supply the
 * platform, target id, minimum version and item map. The base looks up the target type through the
 * package manager and compares its version against the required minimum. Convert then passes this
 * converter and the cast source widget to a ConverterTask.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Versioning;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.ModelSDK.Client;
using VersionUtil = Zenranix.Modeler.Utility.Versioning.VersionUtil;

namespace Zenranix.Modeler.WebUI.Util.WidgetConverter
{
    
    public abstract class WidgetConverterBase<T> : IWidgetConverter where T : Widget
    {
        protected readonly IWidgetPackageManager widgetPackageManager;
        public abstract SupportedPlatform Platform { get; }
        public abstract string MinimumVersion { get; }
        public abstract string TargetWidgetName { get; }
        public abstract string TargetWidgetId { get; }
        /// <summary>
        /// The source name is derived from T through Description.Type, so subclasses do not
        /// override it.
        /// </summary>
        public string SourceWidgetName { get => Description.Type(typeof(T)); }
        public abstract IReadOnlyDictionary<string, string> DesignItemMap { get; }
        protected WidgetConverterBase(IWidgetPackageManager widgetPackageManager)
        {
            this.widgetPackageManager = widgetPackageManager;
        }

        public bool IsConverterForType(Widget widget) => widget is T;

        /// <summary>
        /// This needs CSharpType to equal typeof(T) exactly, so unlike the Widget overload, a
        /// subclass of T does not match.
        /// </summary>
        public bool IsConverterForType(IElementType widgetType) => widgetType is CSharpElementType type && type.CSharpType == typeof(T);

        public CustomWidgetType GetTargetType()
        {
            return widgetPackageManager.FindWidgetType(TargetWidgetId);
        }


        /// <summary>
        /// Returns false when the package manager finds no type for TargetWidgetId. Otherwise it
        /// compares numeric versions. With generationOnly set, the threshold becomes
        /// MinimumGenerationVersion, which equals MinimumVersion unless overridden.
        /// </summary>
        public bool IsTargetVersionValid(bool generationOnly = false) => GetTargetType() != null &&
            VersionUtil.GetNumericVersion(GetTargetType()?.Version) >= VersionUtil.GetNumericVersion(generationOnly ? MinimumGenerationVersion : MinimumVersion);

        public virtual string MinimumGenerationVersion => MinimumVersion;

        public virtual bool IsGenerationOnly => false;

        public virtual string ModuleName => null;

        /// <summary>
        /// The direct cast throws InvalidCastException when the widget is not a T, so callers check
        /// IsConverterForType first.
        /// </summary>
        public (CustomWidget widget, IList<IWidgetConversionWarning> warnings) Convert(Widget widget) => new ConverterTask<T>(this, (T)widget).Convert();

        // Conversion process steps
        public virtual IList<ConversionMapItem<T>> ItemMap { get; set; }
        /// <summary>
        /// By default both widgets are ignored and the same ItemMap is returned. Override this to
        /// vary the entries per widget.
        /// </summary>
        public virtual IList<ConversionMapItem<T>> GetItemMap(T sourceWidget, CustomWidget targetWidget) => ItemMap;
        public virtual void PostConvert(Widget sourceWidget, CustomWidget targetWidget)
        {
        }

        /// <summary>
        /// By default no design properties are moved, and an empty list is returned.
        /// </summary>
        public virtual IList<string> MoveCustomDesignProperties(T sourceWidget, CustomWidget targetWidget) => new List<string>();
    
    }
}
