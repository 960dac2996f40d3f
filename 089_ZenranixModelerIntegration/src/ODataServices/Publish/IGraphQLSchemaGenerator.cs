using HotChocolate;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	/// <summary>
	/// Builds a GraphQL schema from an OData service definition.
	/// </summary>
	public interface IGraphQLSchemaGenerator
	{
		ISchema Generate(PublishedODataService service);
	}
}
