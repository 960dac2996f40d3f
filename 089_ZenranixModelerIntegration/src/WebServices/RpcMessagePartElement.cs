using System;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.XmlSchemas;

namespace Zenranix.Modeler.Integration.WebServices
{
	[ModelClass("WebServices", "RpcMessagePartElement")]
	public class RpcMessagePartElement : DocumentObject<RpcOperationElement>
	{
		public RpcMessagePartElement(RpcOperationElement container, string partName) : base(container)
		{
			PartName = partName;
			TypeName = "";
			ElementName = "";
		}

		private RpcMessagePartElement(RpcOperationElement container) : this(container, "")
		{
		}

		[ModelProperty("PartName")]
		public string PartName { get; private set; }

		[ModelProperty("TypeName")]
		public string TypeName { get; set; }

		[ModelProperty("ElementName")]
		public string ElementName { get; set; }

		internal SchemaElement CreateSchemaElement(Schema schema)
		{
			// The element is always named after PartName, whatever TypeName or ElementName hold.
			SchemaElement element = new SchemaElement(ElementType.Value, XmlSchemaUtil.CreateXmlQualifiedName(PartName));
			// A non-empty TypeName wins and ElementName is then ignored; only an empty TypeName
			// makes the element wrap a sequence holding the element named by ElementName.
			if (TypeName != "")
			{
				// Note: this is _not_ a RPC operation parameter type, but a Schema
				// type; so we have to look in the schemas for the type
				XmlPrimitiveType primitiveType = XmlSchemaUtil.FromBuiltInXsdType(XmlSchemaUtil.CreateXmlQualifiedName(TypeName));
				// None means TypeName is not a built-in XSD type, so the name is looked up as a
				// schema type instead.
				if (primitiveType == XmlPrimitiveType.None)
				{
					element.Type = schema.FindType(TypeName);
				}
				else
				{
					// built-in Xsd type; create a local type by primitiveType
					element.Type = new SchemaType(schema) { HasSimpleContent = true, SimpleType = primitiveType };
				}
			}
			else
			{
				// Element does not have a type. Since we set RPC/Literal soap, the element represents
				// and inlined complex type. Lets create it as such.
				SchemaType type = new SchemaType(schema);
				// Create a sequence element that links to the described element
				type.Group = new SchemaElement(ElementType.Sequence);
				type.Group.AddChildElement(schema.FindElement(ElementName));
				element.Type = type;
			}
			return element;
		}
	}
}
