/*
 * Turns every published OData service in the project, across all module types and app store
 * modules, into a PublishedDependency. Each dependency carries name, version, path, summary and
 * description (null when empty), a service type derived from the OData version, and security. It
 * also holds three contracts: the XML service feed, the metadata, and an OpenAPI 3 document. All
 * text comes from the injected contract generator.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.Dependencies;
using Zenranix.Modeler.Integration.RestServices.Publish;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DataHub.Dependencies;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

[Service(typeof(IPublishedDependencyBuilder))]
public class PublishedODataServicesDependencyBuilder : IPublishedDependencyBuilder
{
    private readonly IODataContractGenerator oDataContractGenerator;

    public PublishedODataServicesDependencyBuilder(IODataContractGenerator oDataContractGenerator)
    {
        this.oDataContractGenerator = oDataContractGenerator;
    }

    public IEnumerable<PublishedDependency> Build(IProject project)
    {
        // Select is lazy. Contract generation runs only when the result is enumerated, and runs
        // again on every enumeration.
        return project.GetDocuments<PublishedODataService>(
            ModuleTypeFilter.All, AppStoreModuleFilter.All).Select(service =>
        {
            var publishedDependency = new PublishedDependency
            {
                Name = service.ServiceName,
                Version = service.Version,
                Path = service.Path,
                Summary = service.Summary.NullWhenEmpty(),
                Description = service.Description.NullWhenEmpty(),
                ServiceType = ConvertToServiceType(service.ODataVersion)
            };
            publishedDependency.Contracts.AddRange(GetContracts(service));
            publishedDependency.Security = service.GetSecurity(project);

            return publishedDependency;
        });
    }

    private IEnumerable<DependencyContract> GetContracts(PublishedODataService service)
    {
        var serviceFeedXml = new DependencyContract
        {
            Type = ContractType.ServiceFeed,
            Value = oDataContractGenerator.ServiceFeedXml(service)
        };
        var metadata = new DependencyContract
        {
            Type = ContractType.Metadata,
            Value = oDataContractGenerator.Metadata(service)
        };
        var openApi = new DependencyContract
        {
            Type = ContractType.OpenAPI3,
            Value = oDataContractGenerator.OpenApi(service, Option.None)
        };

        // The order is fixed: service feed, then metadata, then OpenAPI.
        return new List<DependencyContract> { serviceFeedXml, metadata, openApi };
    }

    private static ServiceType ConvertToServiceType(PublishedODataVersion oDataVersion)
    {
        // Only OData4 and OData3 map to a service type. Any other value throws
        // ArgumentOutOfRangeException while the Build result is enumerated.
        return oDataVersion switch
        {
            PublishedODataVersion.OData4 => ServiceType.OData4,
            PublishedODataVersion.OData3 => ServiceType.OData3,
            _ => throw new ArgumentOutOfRangeException(nameof(oDataVersion), oDataVersion, null)
        };
    }
}
