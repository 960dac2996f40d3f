/*
 * Generates a HotChocolate GraphQL schema for a service; ISchema is aliased to HotChocolate's.
 */
using HotChocolate;
using Zenranix.Modeler.Integration.DataContract.Schema;
using ISchema = HotChocolate.ISchema;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	public interface IGraphQLSchemaGenerator
	{
		ISchema Generate(PublishedODataService service);
	}
}
