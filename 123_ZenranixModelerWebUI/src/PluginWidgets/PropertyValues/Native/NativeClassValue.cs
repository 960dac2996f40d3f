/*
 * Holds a space-separated list of class names and writes it as a JavaScript array whose entries
 * each reference a member of styles. Both Write and GetStylesJs build that array through the
 * static ToStylesJs.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues.Native
{
    [Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "NativeClassValue")]
    public class NativeClassValue : PropertyValue
    {
        private readonly string value;

        public NativeClassValue(IDocumentObject container, string value)
            : base(container)
        {
            this.value = value;
        }

        public override void Write(IJsWriter writer, IExportContext context)
        {
            writer.WriteRawJs(ToStylesJs(value));
        }

        /// <summary>
        /// Trims the input, splits it on spaces while dropping empty entries, removes duplicates
        /// and prefixes each name, so " a b a " yields entries styles.a and styles.b. A null
        /// classes argument throws at Trim.
        /// </summary>
        public static string ToStylesJs(string classes)
        {
            var result = classes
                .Trim()
                .Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)
                .Distinct()
                .Select(@class => "styles." + @class).CommaSeparated();
            // Possibly there are no class names
            if (!string.IsNullOrEmpty(result))
            {
                return "[ " + result + " ]";
            }
            return "[]";
        }

        public string GetStylesJs()
        {
            return ToStylesJs(value);
        }
    }
}
