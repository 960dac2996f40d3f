/*
 * Turns every consumed OData service stored in the project into a ConsumedDependency record: empty
 * service names and versions become null, the location constant is rendered as text, the OData
 * version is mapped to a service type, and each entity drawn from the service is listed as a used
 * item under its remote name. The result is a lazy Select, so records are built only when the
 * caller enumerates them, and again on each enumeration. Any mapping exception is also raised only
 * at that point.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.Dependencies {
    [Service]
    public class ConsumedODataServicesDependencyBuilder : IConsumedDependencyBuilder {
        public IEnumerable<ConsumedDependency> Build(IProject project) {
            return project.GetAllStorageObjects<ConsumedODataService>()
                          .Select(service => {
                                      // Null when the service has no location constant, so the
                                      // dependency then carries no constant.
                                      var constant = service.LocationConstant?.ToString();
                                      var dependency = new ConsumedDependency {
                                          Name        = String.IsNullOrEmpty(service.ServiceName) ? null : service.ServiceName,
                                          Version     = String.IsNullOrEmpty(service.Version) ? null : service.Version,
                                          ServiceType = ConvertToServiceType(service.ODataVersion),
                                          Constant    = constant
                                      };
                                      dependency.Uses.AddRange(GetUsedEntities(service));
                                      return dependency;
                                  });
        }

        private static IEnumerable<PublishedItem> GetUsedEntities(ConsumedODataService service) {
            // Each entity's Source is cast to RemoteEntitySource; an entity with any other source
            // makes the cast throw InvalidCastException during enumeration.
            return service.GetEntities()
                          .Select(entity => new PublishedItem {
                                                                  Type = PublishedItemType.Entity,
                                                                  Name = ((RemoteEntitySource) entity.Source).GetRemoteName()
                                                              });
        } 

        private static ServiceType ConvertToServiceType(ODataVersion oDataVersion) {
            switch (oDataVersion) {
                case ODataVersion.OData2:
                    return ServiceType.OData2;
                case ODataVersion.OData3:
                    return ServiceType.OData3;
                case ODataVersion.OData4:
                    return ServiceType.OData4;
                default:
                    // Any ODataVersion other than the three listed, including undefined enum
                    // values, stops the whole enumeration here.
                    throw new ArgumentOutOfRangeException(nameof(oDataVersion), oDataVersion, null);
            }
        }
    }
}
