/*
 * Stores an inline CSS string as a plugin-widget property value and exports it as a JavaScript
 * object of React-style properties.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues.Web
{
	[Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "StyleValue")]
	internal class StyleValue : PropertyValue
	{
		private readonly string value;

		public StyleValue(IDocumentObject container, string value) : base(container)
		{
			this.value = value;
		}

		public override void Write(IJsWriter writer, IExportContext context)
		{
			// Each converted key/value pair becomes one property of the written object, in the
			// order the converter yields them.
			writer.WriteObject(objectWriter =>
                                    value.ConvertInlineCssToReactStyle().ForEach(x => objectWriter.Property(x.Key).WriteValue(x.Value))
                                );
		}
	}
}
