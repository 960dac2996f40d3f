/*
 * Models the wrapper element of an RPC operation and its ordered message parts, persisted through
 * DbMessagePartElements. CreateSchemaElement turns it into a schema element named after the
 * operation, whose inline type is a sequence with one child per part, each built by
 * RpcMessagePartElement.CreateSchemaElement against the same schema.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Menus;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.WebServices
{
	[ModelClass("WebServices", "RpcOperationElement")]
	public class RpcOperationElement : DocumentObject<OperationInfo>
	{
		/// <summary>
		/// List order becomes the order of the sequence's children.
		/// </summary>
		private readonly List<RpcMessagePartElement> messagePartElements;

		public RpcOperationElement(OperationInfo container, string name) : base(container)
		{
			Name = name;
			messagePartElements = new List<RpcMessagePartElement>();
		}

		private RpcOperationElement(OperationInfo container) : this(container, "")
		{
		}

		[ModelProperty("Name")]
		public string Name { get; set; }

		[ModelProperty("MessagePartElements")]
		internal List<RpcMessagePartElement> DbMessagePartElements
		{
			get { return messagePartElements; }
		}

		public ReadOnlyList<RpcMessagePartElement> MessagePartElements
		{
			// A read-only view; parts are added only through AddPartElement.
			get { return messagePartElements.ReadOnly(); }
		}

		public void AddPartElement(RpcMessagePartElement messagePartElement)
		{
			messagePartElements.Add(messagePartElement);
		}

		public SchemaElement CreateSchemaElement()
		{
			// Three containers up from the OperationInfo is the object that supplies the schema
			// used to resolve part types.
			Schema schema = Container.Container.Container.GetSchema();
			SchemaElement docElement = new SchemaElement(ElementType.Value, XmlSchemaUtil.CreateXmlQualifiedName(Name));
			SchemaType type = new SchemaType(schema);
			type.Group = new SchemaElement(ElementType.Sequence);
			foreach (RpcMessagePartElement messagePart in messagePartElements)
			{
				type.Group.Children.Add(messagePart.CreateSchemaElement(schema));
			}

			docElement.Type = type;
			return docElement;
		}
	}
}
