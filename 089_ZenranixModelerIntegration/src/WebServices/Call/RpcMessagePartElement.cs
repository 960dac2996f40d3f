/*
 * Describes one part of an RPC operation message and turns it into a schema element named after
 * PartName. CreateSchemaElement picks the element's type in one of three ways. A non-empty
 * TypeName that maps to a built-in XSD primitive gives a simple-content type. Any other non-empty
 * TypeName is looked up among the schema's types. An empty TypeName makes an anonymous type
 * holding the element named by ElementName.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.WebServices.Call
{
	[ModelClass("WebServices", "RpcMessagePartElement")]
	public class RpcMessagePartElement : DocumentObject<RpcOperationElement>
	{
        [ModelProperty("PartName", RetentionType.Index)]
        public string PartName { get; private set; }

		[ModelProperty("TypeName", RetentionType.Index)]
		public string TypeName { get; set; }

		[ModelProperty("ElementName", RetentionType.Index)]
		public string ElementName { get; set; }

		public RpcMessagePartElement(RpcOperationElement container, string partName)
			: base(container)
		{
		    PartName = partName;
		    TypeName = "";
			ElementName = "";
		}

		/// <summary>
		/// Private path used when no part name is given; the part name starts empty, as TypeName
		/// and ElementName do.
		/// </summary>
		private RpcMessagePartElement(RpcOperationElement container)
			: this(container, "")
		{
		}


		internal SchemaElement CreateSchemaElement(Schema schema)
		{
			SchemaElement messagePartElement = new SchemaElement(ElementType.Value, XmlSchemaUtil.CreateXmlQualifiedName(this.PartName));

			// TypeName takes precedence: ElementName is only consulted when TypeName is empty, so
			// setting both keeps the type-based branch.
			if (this.TypeName != "")
			{
                XmlPrimitiveType xmlPrimitiveType = XmlSchemaUtil.FromBuiltInXsdType(XmlSchemaUtil.CreateXmlQualifiedName(this.TypeName));

                if (xmlPrimitiveType == XmlPrimitiveType.None)
                {
                    messagePartElement.Type = schema.FindType(this.TypeName);
                }
                else
                {
                    messagePartElement.Type = new SchemaType(schema)
                        {HasSimpleContent = true, SimpleType = xmlPrimitiveType};
                }
			}
			else
			{
				// Example: with TypeName "" and ElementName "order", the result is a value element
				// whose anonymous type is a sequence holding the one schema element found under
				// "order".
				SchemaType type = new SchemaType(schema);
				type.Group = new SchemaElement(ElementType.Sequence);
				type.Group.AddChildElement(schema.FindElement(this.ElementName));
				messagePartElement.Type = type;
			}

			return messagePartElement;
		}
	}
}
