using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types;
using Zenranix.ModelSDK.CustomWidgets;
using SdkSupportedPlatform = Zenranix.ModelSDK.Client.SupportedPlatform;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets
{
    /// <summary>
    /// The definition of a pluggable widget as read from its package's XML: its id, name, category,
    /// platform, and the types of its properties. Each placed widget keeps its own copy, so a page
    /// still opens when the package changes or is removed.
    /// </summary>
    [ModelClass("CustomWidgets", "CustomWidgetType", SdkName = "CustomWidgets$CustomWidgetType")]
    public sealed class CustomWidgetType : DocumentObject<IDocumentObject>, ICustomWidgetType, Zenranix.Modeler.WebUI.Forms.Common.IElementType
    {
        private string widgetId;
        private string name;
        private string description;
        private string studioProCategory;
        private string studioCategory;
        private string helpUrl;
        private bool needsEntityContext;
        private bool pluginWidget;
        private bool offlineCapable;
        private SdkSupportedPlatform supportedPlatform;
        private WidgetObjectType objectType;

        public CustomWidgetType(IDocumentObject container) : base(container)
        {
            widgetId = "";
            name = "";
            description = "";
            studioProCategory = "";
            studioCategory = "";
            helpUrl = "";
            supportedPlatform = SdkSupportedPlatform.Web;
            ObjectType = new WidgetObjectType(this);
        }

        [ModelProperty("WidgetId", RetentionType.Core, SdkName = "widgetId")]
        public string WidgetId
        {
            get { return widgetId; }
            set { widgetId = value; }
        }

        [ModelProperty("Name", RetentionType.Core, SdkName = "name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [ModelProperty("Description", RetentionType.Core, SdkName = "description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        [ModelProperty("StudioProCategory", RetentionType.Core, SdkName = "studioProCategory")]
        public string StudioProCategory
        {
            get { return studioProCategory; }
            set { studioProCategory = value; }
        }

        [ModelProperty("StudioCategory", RetentionType.Core, SdkName = "studioCategory")]
        public string StudioCategory
        {
            get { return studioCategory; }
            set { studioCategory = value; }
        }

        [ModelProperty("HelpUrl", RetentionType.Core, SdkName = "helpUrl")]
        public string HelpUrl
        {
            get { return helpUrl; }
            set { helpUrl = value; }
        }

        [ModelProperty("NeedsEntityContext", RetentionType.Core, SdkName = "needsEntityContext")]
        public bool NeedsEntityContext
        {
            get { return needsEntityContext; }
            set { needsEntityContext = value; }
        }

        [ModelProperty("PluginWidget", RetentionType.Core, SdkName = "pluginWidget")]
        public bool PluginWidget
        {
            get { return pluginWidget; }
            set { pluginWidget = value; }
        }

        [ModelProperty("OfflineCapable", RetentionType.Core, SdkName = "offlineCapable")]
        public bool OfflineCapable
        {
            get { return offlineCapable; }
            set { offlineCapable = value; }
        }

        [ModelProperty("SupportedPlatform", RetentionType.Core, SdkName = "supportedPlatform")]
        public SdkSupportedPlatform SupportedPlatform
        {
            get { return supportedPlatform; }
            set { supportedPlatform = value; }
        }

        [ModelProperty("ObjectType", RetentionType.Core, SdkName = "objectType")]
        public WidgetObjectType ObjectType
        {
            get { return objectType; }
            set
            {
                objectType = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// The version of the widget as its package declares it (e.g. "2.4.1"); read with the
        /// package, not stored in the model.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// The name of the widget's definition file in its package (e.g. "Foo.xml"); read with the
        /// package, not stored in the model.
        /// </summary>
        public string WidgetFileName { get; set; }

        /// <summary>
        /// The widget's icon in the toolbox and on its header in the page editor; from its package,
        /// null when it has none.
        /// </summary>
        public System.Drawing.Image Icon { get; set; }

        /// <summary>
        /// The icon as PNG bytes, as the web page editor receives it; null when there is no icon.
        /// </summary>
        public byte[] IconData
        {
            get
            {
                if (Icon == null) return null;
                using (var stream = new System.IO.MemoryStream())
                {
                    Icon.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    return stream.ToArray();
                }
            }
        }

        /// <summary>
        /// The picture of the widget shown under its header when it has no preview; from its
        /// package, null when it has none.
        /// </summary>
        public System.Drawing.Image Image { get; set; }

        /// <summary>
        /// The Eto form of Icon, shown beside the widget's log lines; from its package, null when it
        /// has none.
        /// </summary>
        public Eto.Drawing.Image EtoIcon { get; set; }

        /// <summary>
        /// The widget's configuration script (the JavaScript module that tells its visible
        /// properties, problems, preview and caption); from its package, empty when it has none.
        /// </summary>
        public string Configuration { get; set; }

        /// <summary>
        /// The widget's native (npm) dependencies as its package declares them: a JSON object of
        /// package name to version (see DependencySource); null when it declares none.
        /// </summary>
        public string NativeDependencies { get; set; }

        /// <summary>
        /// Whether the widget runs in a hybrid (PhoneGap) mobile app; from its package.
        /// </summary>
        public bool PhoneGapEnabled { get; set; }

        /// <summary>
        /// The widget's own translations, by key; they take precedence over those of its package.
        /// </summary>
        public IReadOnlyDictionary<string, string> WidgetTranslations { get; set; } = new Dictionary<string, string>();

        IWidgetObjectType ICustomWidgetType.ObjectType
        {
            get { return ObjectType; }
            set { ObjectType = (WidgetObjectType)value; }
        }

        /// <summary>
        /// A custom widget of the older kind (not a pluggable widget), which the classic client loads as a module of
        /// its own.
        /// </summary>
        public bool IsLegacyCustomWidget()
        {
            return !PluginWidget;
        }

        /// <summary>
        /// True when widgets of this type may stand on the form: the type serves all platforms or the
        /// form's own.
        /// </summary>
        public bool IsSupportedOn(IDocumentObject form)
        {
            return SupportedPlatform == SdkSupportedPlatform.All || SupportedPlatform == form.GetPlatform();
        }

        /// <summary>
        /// The toolbox entry for this type: it places a widget with its own copy of the type (see
        /// WidgetInstantiator) and draws it with a CustomWidgetView.
        /// </summary>
        public WidgetType CreateWidgetType()
        {
            return new WidgetType(
                this,
                Name,
                Image,
                container => WidgetInstantiator.InstantiateWidget(container, this),
                (view, widget) => new CustomWidgetView(view, (CustomWidget) widget),
                WidgetTypeRegistry.AllFormTypes);
        }

        /// <summary>
        /// Two definitions are equal when their ids, names, platform and property types are.
        /// </summary>
        public bool IsEqualTo(CustomWidgetType that)
        {
            return that != null &&
                WidgetId == that.WidgetId &&
                Name == that.Name &&
                Description == that.Description &&
                StudioProCategory == that.StudioProCategory &&
                StudioCategory == that.StudioCategory &&
                HelpUrl == that.HelpUrl &&
                NeedsEntityContext == that.NeedsEntityContext &&
                PluginWidget == that.PluginWidget &&
                OfflineCapable == that.OfflineCapable &&
                SupportedPlatform == that.SupportedPlatform &&
                ObjectType.IsEqualTo(that.ObjectType);
        }
    }
}
