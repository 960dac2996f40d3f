using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;

namespace Zenranix.Modeler.WebUI.PluginWidgets
{
    /// <summary>
    /// One property of a plugin widget: its key in the widget type and its value.
    /// </summary>
    [ModelClass("PluginWidgets", "PluginWidgetProperty", SdkName = "PluginWidgets$PluginWidgetProperty")]
    public sealed class PluginWidgetProperty : DocumentObject<IDocumentObject>
    {
        private readonly UndoAware<string> _key;
        private readonly UndoAware<PropertyValue> _value;

        public PluginWidgetProperty(IDocumentObject container) : base(container)
        {
            _key = new UndoAware<string>(this, "");
            _value = new UndoAware<PropertyValue>(this, null);
        }

        [ModelProperty("Key", RetentionType.Persistent, SdkName = "key")]
        public string Key
        {
            get { return _key.Value; }
            set { _key.Value = value; }
        }

        /// <summary>
        /// Null when the property has no value (it is then written as null).
        /// </summary>
        [ModelProperty("Value", RetentionType.Owned, SdkName = "value", Optional = true)]
        public PropertyValue Value
        {
            get { return _value.Value; }
            set
            {
                _value.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// The plugin widget the property belongs to (properties of a composite value are nested).
        /// </summary>
        public PluginWidget GetContainingWidget()
        {
            return this.FindContaining<PluginWidget>();
        }

        /// <summary>
        /// The definition of the property in the widget's type; null when the type has none.
        /// </summary>
        public PropertyDefinition Definition
        {
            get
            {
                var definitions = GetContainingWidget()?.Type.PropertyDefinitions;
                return definitions != null && definitions.TryGetValue(Key, out var definition) ? definition : null;
            }
        }

        public void Write(IJsObjectWriter writer, IExportContext context)
        {
            var propertyWriter = writer.Property(Key);
            if (Value == null)
                propertyWriter.WriteNull();
            else
                Value.Write(propertyWriter, context);
        }
    }
}
