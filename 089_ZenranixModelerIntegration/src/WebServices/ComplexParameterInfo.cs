/*
 * Describes one complex parameter of a web service operation by wrapping a schema Element, a flag
 * saying whether the parameter travels in the message header, and the owning OperationInfo. Apart
 * from the flag and the owner, every property reads straight from the element.
 */
namespace Zenranix.Modeler.Integration.WebServices
{
	using System.Xml;
	using Zenranix.Modeler.Integration.XmlSchemas;

	public class ComplexParameterInfo
	{
		private readonly Element element;
		private readonly bool isHeaderParameter;
		private readonly OperationInfo container;

		public ComplexParameterInfo(OperationInfo container, Element element, bool isHeaderParameter)
		{
			this.element = element;
			this.isHeaderParameter = isHeaderParameter;
			this.container = container;
		}

		public Element Element
		{
			get { return element; }
		}

		public XmlQualifiedName ParameterName
		{
			get { return element.QualifiedName; }
		}

		public XmlQualifiedName ParameterTypeName
		{
			get { return element.QualifiedTypeName; }
		}

		public bool IsPrimitive
		{
			get { return element.IsValueType; }
		}

		public XmlPrimitiveType PrimitiveType
		{
			// Returns Unknown for elements that are not value types, whatever primitive type the
			// element itself reports.
			get { return !IsPrimitive ? XmlPrimitiveType.Unknown : element.XmlPrimitiveType; }
		}

		public bool IsOptional
		{
			get { return element.IsOptional; }
		}

		public bool Nillable
		{
			get { return element.Nillable; }
		}

		public bool IsHeaderParameter
		{
			get { return isHeaderParameter; }
		}

		public OperationInfo OperationInfo
		{
			get { return container; }
		}
	}

}
