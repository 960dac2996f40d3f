/*
 * Describes a schema type: its attributes, facets and simple content, plus its place in a
 * hierarchy through BaseType and DerivedBy, which DerivesFrom and GetNonAbstractSelfAndSubTypes
 * query.
 */
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
	public interface ISchemaType
	{
		bool IsAbstract { get; set; }

		ISchemaType BaseType { get; set; }

		SchemaTypeDerivationMethod DerivedBy { get; set; }

		bool DerivesFrom(ISchemaType type);

		string XmlQualifiedName { get; }

		PrimitiveType SimpleType { get; set; }

		bool HasSimpleContent { get; set; }

		ISchemaElement SchemaElement { get; set; }

		IList<ISchemaAttribute> Attributes { get; }

		IList<ISchemaFacet> Facets { get; }

		IList<ISchemaType> GetNonAbstractSelfAndSubTypes();

		bool IsInheritance { get; }

		string ErrorMessage { get; set; }

		string WarningMessage { get; set; }

		[UsedImplicitly]
		string DebuggerDisplay { get; }
	}

	public enum SchemaTypeDerivationMethod
	{
		/// <summary>
		/// Value 0, so default(SchemaTypeDerivationMethod) is Extension.
		/// </summary>
		Extension,
		Restriction
	}
}
