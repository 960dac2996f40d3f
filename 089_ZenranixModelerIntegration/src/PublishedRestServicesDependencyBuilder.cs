/*
 * Turns every published REST service document in a project into a PublishedDependency. Each
 * dependency carries the service's name, version, path, description and security, plus two
 * contracts: an OpenAPI 3 schema made with the injected builder and an OpenAPI 2 schema.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.Dependencies;
using Zenranix.Modeler.Integration.Rest;
using Zenranix.Modeler.Integration.RestServices.Publish;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Zenranix.Modeler.DataHub.Dependencies;


namespace Zenranix.Modeler.Integration
{
    [Service]
    public class PublishedRestServicesDependencyBuilder : IPublishedDependencyBuilder
    {
        private readonly IOpenApiBuilder _openApiBuilder;

        public PublishedRestServicesDependencyBuilder(IOpenApiBuilder openApiBuilder)
        {
            _openApiBuilder = openApiBuilder;
        }

        public IEnumerable<PublishedDependency> Build(IProject project)
        {
            // Select is lazy, so each enumeration of the result rebuilds the dependencies and
            // regenerates both schemas from the project's current state.
            return project.GetDocuments<PublishedRestService>().Select(service =>
            {
                var dependency = new PublishedDependency
                {
                    Name = service.ServiceName,
                    Version = service.Version,
                    Path = service.Path,
                    Description = service.Documentation.NullWhenEmpty(),
                    ServiceType = ServiceType.REST,
                };

                // AddRange runs the GetContracts iterator to completion, so both schemas are
                // generated while the dependency is built.
                dependency.Contracts.AddRange(GetContracts(service));
                dependency.Security = service.GetSecurity(project);
                return dependency;
            });
        }

        /// <summary>
        /// Yields the OpenAPI 3 contract first and the OpenAPI 2 contract second; the 3 schema is
        /// requested in non-terse form.
        /// </summary>
        private IEnumerable<DependencyContract> GetContracts(PublishedRestService service)
        {
            yield return new DependencyContract
            {
                Type = ContractType.OpenAPI3,
                Value = service.GetOpenApi3Schema(_openApiBuilder, terseOutput: false),
            };
            yield return new DependencyContract
            {
                Type = ContractType.OpenAPI2,
                Value = service.GetOpenApi2Schema(),
            };
        }
    }
}
