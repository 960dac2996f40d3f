using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.WidgetPackages
{
    public interface IWidgetUpdater
    {
        void UpdateWidget(CustomWidget widget, CustomWidgetType declaredWidgetType);
        void UpdateAllWidgets(Core.IProject project);
        /// <summary>
        /// When the visibility argument is null, the implementation decides which properties are
        /// unused.
        /// </summary>
        void ClearUnusedProperties(CustomWidget widget, CustomWidgetPropertyVisibility customWidgetPropertyVisibility = null);
    }

    /// <summary>
    /// Used to signal that an item is outdated because its underlying properties changed.
    /// </summary>
    internal struct OutdatedPropertiesEntry : IOutdatedEntry
    {
        public CustomWidget widget;
        public Zenranix.Modeler.Utility.Option<CustomWidgetPropertyVisibility> visibleProperties;
    }

    /// <summary>
    /// Used to signal that an item is outdated because the metadata has changed upstream.
    /// </summary>
    internal struct OutdatedTypeEntry : IOutdatedEntry
    {
        public CustomWidget widget;
        public CustomWidgetType declaredWidgetType;
    }
}
