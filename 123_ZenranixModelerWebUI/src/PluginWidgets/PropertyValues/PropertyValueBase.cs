using Newtonsoft.Json;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues
{
    /// <summary>
    /// The value of one property of a plugin widget; each kind of property (string, expression,
    /// action, widgets, ...) has its own value class that writes itself for the client.
    /// </summary>
    [ModelClass("PluginWidgets", "PropertyValue", SdkName = "PluginWidgets$PropertyValue")]
    /// <remarks>
    /// A stored value belongs to its PluginWidgetProperty; the values the exporter builds for a
    /// widget it converts belong to the model element they are made from.
    /// </remarks>
    public abstract class PropertyValue : DocumentObject<IDocumentObject>
    {
        protected PropertyValue(IDocumentObject container) : base(container)
        {
        }

        /// <summary>
        /// The key of the property this is the value of.
        /// </summary>
        public string Key => (Container as PluginWidgetProperty)?.Key;

        /// <summary>
        /// Writes the value as the client's widget reads it.
        /// </summary>
        public abstract void Write(IJsWriter writer, IExportContext context);

        /// <summary>
        /// The export id of the widget the value belongs to: the scope the client resolves the
        /// value's objects in.
        /// </summary>
        protected string GetWidgetScope(IExportContext context)
        {
            var widget = this.FindContaining<Forms.Widgets.Widget>();
            return widget == null ? null : context.GetExportID(widget);
        }

        protected virtual string GetSdkTypeName()
        {
            return "PluginWidgets$" + GetType().Name;
        }

        protected virtual void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
        {
        }
    }
}
