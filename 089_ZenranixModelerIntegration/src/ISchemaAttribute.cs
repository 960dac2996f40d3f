/*
 * Read-only schema attribute view with type, use and digit facets; Optional is SchemaAttributeUse
 * value 0, hence the default.
 */
namespace Zenranix.Modeler.Integration
{
	public interface ISchemaAttribute
	{
		string XmlQualifiedName { get; }

		PrimitiveType Type { get; }

		SchemaAttributeUse Use { get; }

		string ErrorMessage { get; }

		FractionDigitsSchemaFacet FractionDigits { get; }

		TotalDigitsSchemaFacet TotalDigits { get; }
	}

	public enum SchemaAttributeUse
	{
		Optional,
		Required,
		Prohibited
	}
}
