/*
 * Describes every published OData service in the project as a PublishedDependency. Each one gets
 * its name and version as stored, a path under the odata/ prefix, summary and description with
 * empty text turned into null, and a fixed OData3 service type. It also gets two contracts holding
 * the feed and metadata documents, the project user roles the service allows, and the security
 * types it accepts. Build is a lazy Select, so the helpers run only when the result is enumerated.
 * The role and security helpers take the project because user roles and guest access come from
 * project security, not from the service.
 */
using System;
using System.Collections.Generic;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

using System.Linq;
using Zenranix.Modeler.DataHub.Dependencies;

namespace Zenranix.Modeler.Integration.Dependencies {
    [Service]
    public class PublishedOdataServicesDependencyBuilder : IPublishedDependencyBuilder {
        public IEnumerable<PublishedDependency> Build(IProject project) {
            return project.GetAllStorageObjects<IPublishedOdataService>()
                          .Select(service => {
                                      var dependency = new PublishedDependency {
                                                                                   Name        = service.ServiceName,
                                                                                   Version     = service.Version,
                                                                                   Path        = "odata/" + service.Path,
                                                                                   Summary     = String.IsNullOrEmpty(service.Summary) ? null : service.Summary,
                                                                                   Description = String.IsNullOrEmpty(service.Description) ? null : service.Description,
                                                                                   ServiceType = ServiceType.OData3
                                                                               };
                                      dependency.Contracts.AddRange(GetContracts(service));
                                      dependency.Security.AllowedRoles.AddRange(GetRoles(service, project));
                                      dependency.Security.Types.AddRange(GetSecurity(service, project));
                                      return dependency;
                                  });
        }

        private static IEnumerable<DependencyContract> GetContracts(IPublishedOdataService service) {
            var dependencyContractForServiceFeed = new DependencyContract {
                                                                               Type = "serviceFeed",
                                                                               Value = service.ODataServiceFeedString
                                                                           };

            var dependencyContractForMetadata = new DependencyContract {
                                                                            Type = "metadata",
                                                                            Value = service.ODataMetadataString
                                                                        };


            // Always two contracts, feed first and metadata second, even when either string is
            // null or empty.
            return new List<DependencyContract> { dependencyContractForServiceFeed, dependencyContractForMetadata };
        }

        private static IEnumerable<SecurityRole> GetRoles(IPublishedOdataService service, IProject project) {
            var allowedUserRoleIds = service.AllowedUserRoleIds;
            // Roles come out in the order of the project's role list, filtered to identifiers
            // found in the service's allowed list; allowed identifiers that match no project role
            // produce nothing.
            foreach (var role in project.Security.UserRoles.Where(role => allowedUserRoleIds.Contains(role.Identifier))) {
                yield return new SecurityRole {Id = role.Guid, Name = role.Name};
            }
        }

        private static IEnumerable<ServiceSecurityType> GetSecurity(IPublishedOdataService service, IProject project) {
            var guestAccessIsEnabled = project.Security.EnableGuestAccess;
            var authenticationModule = service.AuthenticationMicroflowId.Resolve(service)?.GetModule();
            // One security type per configured authentication type, in the configured order;
            // ToList makes the list concrete so None can be appended.
            var securityTypes = service.AuthenticationTypes.Select(authType => CreateServiceSecurityType(authType, authenticationModule)).ToList();
            // For example, [Basic] with guest access off gives [Basic], [Session] with guest
            // access on gives [Session, None], and an empty list gives [None].
            if (guestAccessIsEnabled || !service.AuthenticationTypes.Any()) {
                securityTypes.Add(ServiceSecurityType.Create(SecurityType.None));
            }
            return securityTypes;
        }

        private static ServiceSecurityType CreateServiceSecurityType(RestAuthenticationType auth, IFromAppStore authenticationModule) {
            switch (auth) {
                case RestAuthenticationType.Basic:
                    return ServiceSecurityType.Create(SecurityType.Basic);
                case RestAuthenticationType.Session:
                    return ServiceSecurityType.Create(SecurityType.Session);
                case RestAuthenticationType.Microflow:
                    // The module of the resolved authentication microflow is attached when it was
                    // found; otherwise a plain Custom type is returned.
                    if (authenticationModule != null) {
                        return ServiceSecurityType.Create(SecurityType.Custom, authenticationModule);
                    }
                    return ServiceSecurityType.Create(SecurityType.Custom);
                // Any value besides Basic, Session and Microflow throws.
                default:
                    throw new System.ComponentModel.InvalidEnumArgumentException("Invalid RestAuthenticationType");
            }
        }
    }
}
