/*
 * Schema-backed element with source and current types and attribute or content flags;
 * GetUnsupportedTypes fills two caller-supplied sets.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration
{
	public interface IXmlElement : IElement
	{
		ISchemaType SourceSchemaType { get; }

		ISchemaType SchemaType { get; }

		bool IsXmlAttribute { get; }

		bool IsContent { get; }

		void GetUnsupportedTypes(ISet<ISchemaType> seenTypes, ISet<ISchemaType> unsupportedTypes);

		IElement GetAttributeParentElement();

		IEnumerable<IElement> GetSiblingAttributeElements();
	}
}
