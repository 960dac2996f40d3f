/*
 * Immutable description of one field of a property type: its name, one of seven JSON-like value
 * kinds, and whether the field is required.
 */
namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypeRegistry
{
	class PropertyTypeField
	{
		public enum ValueDataType
		{
			Object,
			Array,
			String,
			Number,
			Fraction,
			Boolean,
			Null
		}

		public string Name { get; }
		public ValueDataType DataType { get; }
		public bool IsMandatory { get; }

		public PropertyTypeField(string name, ValueDataType dataType, bool isMandatory)
		{
			Name = name;
			DataType = dataType;
			IsMandatory = isMandatory;
		}

	}
}
