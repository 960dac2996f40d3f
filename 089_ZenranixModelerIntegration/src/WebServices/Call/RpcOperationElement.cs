/*
 * Holds the ordered list of message parts for one RPC operation and builds the wrapper schema
 * element for it. Parts are appended through AddPartElement. CreateSchemaElement fetches the
 * schema three container levels up and creates a value element named after Name. It gives that
 * element a sequence type whose children are each part's own schema element, in insertion order.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.WebServices.Call
{
	[ModelClass("WebServices", "RpcOperationElement")]
	public class RpcOperationElement : DocumentObject<OperationInfo>
	{
		private readonly List<RpcMessagePartElement> messagePartElements;

		public RpcOperationElement(OperationInfo container, string name)
			: base(container)
		{
			Name = name;
			this.messagePartElements = new List<RpcMessagePartElement>();
		}

		private RpcOperationElement(OperationInfo container)
			: this(container, "")
		{}

		[ModelProperty("Name", RetentionType.Index)]
		public string Name { get; set; }

		/// <summary>
		/// Exposes the live list so it can be persisted; callers outside the assembly get only the
		/// read-only MessagePartElements view.
		/// </summary>
		[ModelProperty("MessagePartElements", RetentionType.Index)]
		internal List<RpcMessagePartElement> DbMessagePartElements
		{
			get { return messagePartElements; }
		}

		public ReadOnlyList<RpcMessagePartElement> MessagePartElements
		{
			get { return messagePartElements.ReadOnly(); }
		}

		public void AddPartElement(RpcMessagePartElement messagePartElement)
		{
			messagePartElements.Add(messagePartElement);
		}

		public SchemaElement CreateSchemaElement()
		{
			// Needs a container chain at least three levels deep above this object; every part is
			// then built against this single schema.
			Schema schema = Container.Container.Container.GetSchema();
			SchemaElement schemaElement = new SchemaElement(ElementType.Value, XmlSchemaUtil.CreateXmlQualifiedName(Name));
			SchemaType type = new SchemaType(schema);
			type.Group = new SchemaElement(ElementType.Sequence);
			foreach (RpcMessagePartElement messagePartElement in messagePartElements)
			{
				type.Group.Children.Add(messagePartElement.CreateSchemaElement(schema));
			}
			schemaElement.Type = type;

			return schemaElement;
		}
	}
}
