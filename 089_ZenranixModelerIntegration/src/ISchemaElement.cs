/*
 * Tree node of a schema: each element has occurrence bounds, a schema type and child elements
 * added through AddChildElement.
 */
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	public interface ISchemaElement
	{
		int MinOccurs { get; }

		int MaxOccurs { get; }

		bool Nillable { get; }

		string ErrorMessage { get; set; }

		string ExpectedContentTypes { get; set; }

		ElementType ElementType { get; }

		string XmlQualifiedName { get; }

		ISchemaType SchemaType { get; }

		IList<ISchemaElement> Children { get; }

		void AddChildElement(ISchemaElement child);

		/// <summary>
		/// Takes a decimal, although MaxOccurs reads back as an int.
		/// </summary>
		void SetMaxOccurs(decimal maxOccurs);

		void SetMinOccurs(decimal minOccurs);

		[UsedImplicitly]
		string DebuggerDisplay { get; }
	}
}
