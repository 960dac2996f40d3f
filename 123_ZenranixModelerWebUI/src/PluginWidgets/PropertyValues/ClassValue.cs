/*
 * Holds a plugin widget class property as a static class string plus an optional dynamic
 * expression. On export it writes either a bare value or a DynamicClassProperty object.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues
{
	[Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "ClassValue")]
	public class ClassValue : PropertyValue
	{
		public ClassValue(IDocumentObject container, string staticClasses, MicroflowExpression dynamicClasses)
			: base(container)
		{
			StaticClasses = staticClasses;
			DynamicClasses = dynamicClasses;
		}

		public string StaticClasses { get; }
		public MicroflowExpression DynamicClasses { get; }

		public override void Write(IJsWriter writer, IExportContext context)
		{
			// With no dynamic expression, only the static string is written, so readers get a
			// plain value rather than an object.
			if (DynamicClasses == null) {
				writer.WriteValue(StaticClasses);
				return;
			}
			writer.WriteProperty("DynamicClassProperty", paramWriter => {
				paramWriter.Property("staticClasses").WriteValue(StaticClasses);
				// The static string and the expression sit side by side, and the expression is
				// written with the same export context.
				ParameterisedExpressionWriter.Write(DynamicClasses, paramWriter.JsonProperty("dynamicClasses"), context);
			});
		}
	}
}
