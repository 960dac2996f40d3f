/*
 * A checkable mapping element for one value, linking a primitive type to a domain attribute and a
 * converter microflow, each settable as object or identifier, with length and digit limits.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Integration
{
	public interface IValueMappingElement : IMappingElement, ICheckable
	{
		DataType DataType { get; }

		bool IsKey { get; set; }

		bool IsXmlAttribute { get; }

		PrimitiveType PrimitiveType { get; set; }

		AttributeIdentifier AttributeId { get; set; }

		IAttr Attribute { get; set; }

		MicroflowIdentifier ConverterId { get; set; }

		IMicroflow Converter { get; set; }

		int MaxLength { get; }

		int FractionDigits { get; }

		int TotalDigits { get; }

		bool IsMicroflowArgument { get; }

		string OriginalValue { get; }
	}
}
