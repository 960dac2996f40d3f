/*
 * Produces the published artifacts of an OData service by delegating to injected builders. These
 * are version-dependent metadata, XML and JSON service feeds, an OpenAPI 3.0 JSON document and a
 * GraphQL schema text. For metadata, OData3 goes to the V3 builder; otherwise an EDM model is
 * built from the service and serialized as OData4. Contract gathers everything into one
 * PublishedContract, leaving OpenApi null for non-OData4 services and GraphQL empty when
 * unsupported.
 */
using Zenranix.Modeler.Utility;
using Microsoft.OData.Edm;
using Microsoft.OpenApi.Extensions;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    [Service]
    internal class ODataContractGenerator : IODataContractGenerator
    {
        private readonly IAtomServiceFeedBuilder atomServiceFeedBuilder;
        private readonly IGraphQLSchemaGenerator graphQLSchemaGenerator;
        private readonly IJsonServiceFeedBuilder jsonServiceFeedBuilder;
        private readonly IODataV3MetadataBuilder oDataV3MetadataBuilder;
        private readonly IODataV4MetadataSerializer oDataV4MetadataSerializer;
        private readonly IOpenApiBuilder openApiBuilder;

        public ODataContractGenerator(
            IAtomServiceFeedBuilder atomServiceFeedBuilder, 
            IGraphQLSchemaGenerator graphQLSchemaGenerator, 
            IJsonServiceFeedBuilder jsonServiceFeedBuilder, 
            IODataV3MetadataBuilder oDataV3MetadataBuilder, 
            IODataV4MetadataSerializer oDataV4MetadataSerializer, 
            IOpenApiBuilder openApiBuilder)
        {
            this.atomServiceFeedBuilder = atomServiceFeedBuilder;
            this.graphQLSchemaGenerator = graphQLSchemaGenerator;
            this.jsonServiceFeedBuilder = jsonServiceFeedBuilder;
            this.oDataV3MetadataBuilder = oDataV3MetadataBuilder;
            this.oDataV4MetadataSerializer = oDataV4MetadataSerializer;
            this.openApiBuilder = openApiBuilder;
        }

        public string Metadata(PublishedODataService service)
        {
            // Every version other than OData3 takes the OData4 path.
            return service.ODataVersion switch
            {
                PublishedODataVersion.OData3 => OData3Metadata(service),
                _ => OData4Metadata(OData4Model(service))
            };
        }

        private string OData3Metadata(PublishedODataService service)
        {
            return oDataV3MetadataBuilder.Build(service);
        }

        /// <summary>
        /// Builds a fresh EDM model on each call, so Contract builds it once and passes the result
        /// on.
        /// </summary>
        private static EdmModel OData4Model(PublishedODataService service)
        {
            return new PublishedODataServiceMetadata(service).CreateEdmModel();
        }

        private string OData4Metadata(EdmModel edmModel)
        {
            return oDataV4MetadataSerializer.Serialize(edmModel);
        }

        public string ServiceFeedXml(PublishedODataService service)
        {
            return atomServiceFeedBuilder.Build(service);
        }

        public string ServiceFeedJson(PublishedODataService service)
        {
            return jsonServiceFeedBuilder.Build(service);
        }

        public string OpenApi(PublishedODataService service, Option<string> serverUrl)
        {
            // The OpenAPI document is built from the service itself rather than from the EDM
            // model. serverUrl is handed to the builder, and the output is JSON in OpenAPI 3.0
            // form.
            return openApiBuilder.Build(service, serverUrl).SerializeAsJson(Microsoft.OpenApi.OpenApiSpecVersion.OpenApi3_0);
        }

        public string GraphQL(PublishedODataService service)
        {
            // Services without GraphQL support get an empty string rather than null, and the
            // schema generator is not called for them.
            return !service.SupportsGraphQL ? "" : HotChocolate.SchemaPrinter.Print(graphQLSchemaGenerator.Generate(service));
        }

        public PublishedContract Contract(PublishedODataService service)
        {
            string metadata;
            string openApiSpecification;
            
            // Here the test is for OData4, so any other version uses the OData3 builder and gets
            // no OpenAPI document. For OData4, the service's TokenUri is passed as the server URL
            // option.
            if (service.ODataVersion == PublishedODataVersion.OData4)
            {
                EdmModel edmModel = OData4Model(service);

                metadata = OData4Metadata(edmModel);
                openApiSpecification = OpenApi(service, service.TokenUri);
            }
            else
            {
                metadata = OData3Metadata(service);
                openApiSpecification = null;
            }
            
            return new PublishedContract(service)
            {
                Metadata = metadata,
                ServiceFeed = new ServiceFeed(null)
                {
                    Xml = ServiceFeedXml(service), 
                    Json = ServiceFeedJson(service)
                },
                OpenApi = openApiSpecification, 
                GraphQL = GraphQL(service)
            };
        }
    }
}
