using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
using Zenranix.Modeler.WebUI.PluginWidgets.TypeRegistry;

namespace Zenranix.Modeler.WebUI.PluginWidgets
{
    /// <summary>
    /// A widget of a plugin widget type (a core widget of the React client or a widget package's
    /// widget), named by its type name and version; it holds a value per property of the type and
    /// may hold child widgets.
    /// </summary>
    [ModelClass("PluginWidgets", "PluginWidget", SdkName = "PluginWidgets$PluginWidget")]
    public sealed class PluginWidget : ConditionallyVisibleWidget, IWidgetContainer
    {
        private readonly UndoAware<string> _pluginWidgetName;
        private readonly UndoAware<string> _pluginWidgetVersion;
        private readonly UndoAware<bool> _hasTabIndex;
        private readonly UndoAwareList<PluginWidgetProperty> properties;
        private readonly UndoAwareList<PluginWidget> widgets;

        public PluginWidget(IWidgetContainer container, string pluginWidgetName, string pluginWidgetVersion, bool hasTabIndex) : base(container)
        {
            _pluginWidgetName = new UndoAware<string>(this, pluginWidgetName);
            _pluginWidgetVersion = new UndoAware<string>(this, pluginWidgetVersion);
            _hasTabIndex = new UndoAware<bool>(this, hasTabIndex);
            properties = new UndoAwareList<PluginWidgetProperty>(this);
            widgets = new UndoAwareList<PluginWidget>(this);
        }

        [UsedImplicitly]
        private PluginWidget(IWidgetContainer container) : this(container, "", "", false)
        {
        }

        [ModelProperty("PluginWidgetName", RetentionType.Persistent, SdkName = "pluginWidgetName")]
        public string PluginWidgetName
        {
            get { return _pluginWidgetName.Value; }
            set { _pluginWidgetName.Value = value; }
        }

        [ModelProperty("PluginWidgetVersion", RetentionType.Persistent, SdkName = "pluginWidgetVersion")]
        public string PluginWidgetVersion
        {
            get { return _pluginWidgetVersion.Value; }
            set { _pluginWidgetVersion.Value = value; }
        }

        [ModelProperty("HasTabIndex", RetentionType.Persistent)]
        private bool DbHasTabIndex
        {
            get { return _hasTabIndex.Value; }
            set { _hasTabIndex.Value = value; }
        }

        public override bool HasTabIndex => DbHasTabIndex;

        [ModelProperty("Properties", RetentionType.Owned, SdkName = "properties")]
        public IList<PluginWidgetProperty> Properties => properties;

        [ModelProperty("Widgets", RetentionType.Owned, SdkName = "widgets", Mergeable = true)]
        public IList<PluginWidget> Widgets => widgets;

        /// <summary>
        /// The type from the registry; the dummy type when no type of this name and version is known.
        /// </summary>
        public PluginWidgetType Type
        {
            get
            {
                var result = PluginBase<PluginWidgetTypeRegistry>.Instance.Get(PluginWidgetName, PluginWidgetVersion);
                return result.Successful ? result.Value : PluginWidgetType.Dummy;
            }
        }

        /// <summary>
        /// The value of the property with the given key, if it is a T; null otherwise.
        /// </summary>
        public T GetPropertyValue<T>(string key) where T : PropertyValue
        {
            return properties.FirstOrDefault(p => p.Key == key)?.Value as T;
        }

        /// <summary>
        /// The widget reads as its type's display name ("Text" for the core text widget), else as its kind of
        /// element; includeContainer is not used, as in the views that ask for it.
        /// </summary>
        public string GetDescription(bool includeName, bool lower, bool includeContainer)
        {
            var displayName = Type.DisplayName;
            var typeName = string.IsNullOrEmpty(displayName)
                ? Description.Type(this, lower)
                : lower ? displayName.ToLowerInvariant() : displayName;
            return includeName && !string.IsNullOrEmpty(Name) ? typeName + " '" + Name + "'" : typeName;
        }

        public override string GetNamePrefix()
        {
            var lastDot = PluginWidgetName.LastIndexOf('.');
            var shortName = lastDot >= 0 ? PluginWidgetName.Substring(lastDot + 1) : PluginWidgetName;
            return shortName.Length == 0 ? "widget" : char.ToLowerInvariant(shortName[0]) + shortName.Substring(1);
        }

        public void RemoveChild(IFormsElement child)
        {
            if (child is PluginWidget widget)
                widgets.Remove(widget);
        }

        public void ReplaceChild(IWidget child, IEnumerable<IWidget> replacements, bool fix = true)
        {
            ElementUtil.ReplaceChild(this, widgets, child, replacements);
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            var type = PluginBase<PluginWidgetTypeRegistry>.Instance.Get(PluginWidgetName, PluginWidgetVersion);
            if (!type.Successful)
                problems.LegacyAddError("The widget '{0}' (version {1}) is not available.", PluginWidgetName, PluginWidgetVersion).At(this);
        }
    }
}
