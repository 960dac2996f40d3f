// The value of an "object" property of a plugin widget, written from its callers (PluginWidgetForm shows its properties; the property type registry pairs CompositeType with it).
using System.Collections.Generic;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues
{
	/// <summary>
	/// An object of nested properties, one per definition of its CompositeType; it is written as
	/// an object with a member per property.
	/// </summary>
	[ModelClass("PluginWidgets", "CompositeValue")]
	public sealed class CompositeValue : PropertyValue
	{
		readonly UndoAwareList<PluginWidgetProperty> properties;

		public CompositeValue(PluginWidgetProperty container) : base(container)
		{
			properties = new UndoAwareList<PluginWidgetProperty>(this);
		}

		[ModelProperty("Properties", RetentionType.Owned)]
		public IList<PluginWidgetProperty> Properties => properties;

		public override void Write(IJsWriter writer, IExportContext context)
		{
			writer.WriteObject(objectWriter =>
			{
				foreach (var property in Properties)
				{
					property.Write(objectWriter, context);
				}
			});
		}

		protected override string GetSdkTypeName()
		{
			return "PluginWidgets$CompositeValue";
		}
	}
}
