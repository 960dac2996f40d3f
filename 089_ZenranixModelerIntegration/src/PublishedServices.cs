/*
 * Registers published web services with the project: a document type that builds their identifiers
 * within a module, and a dependency builder that describes each published web service of a project
 * as a SOAP dependency. For each service the builder gathers a WSDL contract, the project user
 * roles allowed to call its operations, and the security types it accepts. Roles come from the
 * operations' microflow permissions. Security types come from the versioned service's header
 * authentication and the project's guest access setting.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.DataContract;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DataHub.Dependencies;

namespace Zenranix.Modeler.Integration
{
  /// <summary>
  /// Factory to instantiate <see cref="PublishedWebService"/> documents.
  /// </summary>
  [Service]
  public class PublishedWebServiceDocumentType : NamedDocumentType<PublishedWebService>
  {
    /// <summary>
    /// The name of the web services document type. Returns "Published web service".
    /// </summary>
    public override Internationalization.LocalizableString Name => "Published web service";

    /// <inheritdoc />
    public override Identifier CreateIdentifier(Core.IModule module, string name)
    {
      // The identifier combines the module's identifier with the document name.
      return new PublishedWebServiceIdentifier(module.Identifier, name);
    }

    /// <inheritdoc />
    public override string Namespace => "PublishedService";
  }

  /// <summary>
  /// An identifier that refers to a provided web service implementation.
  /// </summary>
  [UIName("Published web service")]
  public class PublishedWebServiceIdentifier : NamedDocumentIdentifier<PublishedWebServiceIdentifier, PublishedWebService>
  {
    /// <summary>
    /// Initializes a new instance of <see cref="PublishedWebServiceIdentifier"/>.
    /// </summary>
    /// <param name="moduleIdentifier">The identifier of the module.</param>
    /// <param name="providedServiceName">The provided service name.</param>
    public PublishedWebServiceIdentifier(ModuleIdentifier moduleIdentifier, string providedServiceName)
      : base(moduleIdentifier, providedServiceName)
    {
    }
  }

  /// <summary>
  /// Builds dependencies for published web services.
  /// </summary>
  [Service]
  public class PublishedWebServicesDependencyBuilder : Dependencies.IPublishedDependencyBuilder
  {
    /// <inheritdoc />
    public IEnumerable<PublishedDependency> Build(Core.IProject project)
    {
      // Select is deferred, so each dependency, including its generated WSDL text, is built only
      // when the result is enumerated, and built again on each further enumeration.
      return project.GetDocuments<PublishedWebService>()
        .Select(service =>
        {
          // The path is the service name under ws/; for example, a service named Orders gets
          // ws/Orders.
          var dependency = new PublishedDependency
          {
            Name = service.Name,
            Path = $"ws/{service.Name}",
            Description = StringUtil.NullWhenEmpty(service.Documentation),
            ServiceType = Dependencies.ServiceType.SOAP,
            Contracts = { GetContract(service) }
          };
          dependency.Security.AllowedRoles.AddRange(GetRoles(service, project));
          dependency.Security.Types.AddRange(GetServiceSecurityTypes(service, project));
          return dependency;
        });
    }

    private static Dependencies.DependencyContract GetContract(PublishedWebService service)
    {
      return new Dependencies.DependencyContract
      {
        Type = Dependencies.ContractType.WSDL,
        Value = service.VersionedService.GenerateWsdlString("{applicationRootUrl}")
      };
    }

    private static IEnumerable<Dependencies.SecurityRole> GetRoles(PublishedWebService service, Core.IProject project)
    {
      // These are the distinct module role ids allowed on the microflow of any operation of the
      // service's versioned service.
      var allowedModuleRoleIds = service.VersionedService.Operations.SelectMany(op => op.Microflow.AllowedRoleIds).Distinct();
      // A user role is included when at least one of its module roles is allowed; for example,
      // with allowed module roles A and B, a user role holding B and C is yielded and one holding
      // only C is not.
      foreach (var r in project.Security.UserRoles.Where(r => r.ModuleRoleIds.Any(allowedModuleRoleIds.Contains)))
      {
        yield return new Dependencies.SecurityRole
        {
          Id = r.Guid,
          Name = r.Name
        };
      }
    }

    private static IEnumerable<Dependencies.ServiceSecurityType> GetServiceSecurityTypes(PublishedWebService service, Core.IProject project)
    {
      var guestAccessEnabled = project.Security.EnableGuestAccess;
      var microflow = service.VersionedService.HeaderMicroflowId.Resolve(service);
      // The header microflow may not resolve, in which case the module is null and a custom
      // security type is created without it.
      var authenticationModule = microflow?.GetModule();
      var serviceSecurityTypes = new List<Dependencies.ServiceSecurityType>
      {
        CreateServiceSecurityType(service.VersionedService.HeaderAuthentication, authenticationModule)
      };

      // Guest access adds an unauthenticated entry unless the header authentication already
      // produced one, so None never appears twice: UsernamePassword with guest access gives Basic
      // and None, while None with guest access gives just None.
      if (guestAccessEnabled)
      {
        if (!serviceSecurityTypes.Exists(sec => sec.Type == Dependencies.SecurityType.None))
        {
          serviceSecurityTypes.Add(Dependencies.ServiceSecurityType.Create(Dependencies.SecurityType.None));
        }
      }

      return serviceSecurityTypes;

    }

    private static Dependencies.ServiceSecurityType CreateServiceSecurityType(HeaderAuthentication auth, Projects.ProjectExplorers.IFromAppStore authenticationModule)
    {
      switch (auth)
      {
        case HeaderAuthentication.None:
          return Dependencies.ServiceSecurityType.Create(Dependencies.SecurityType.None);
        case HeaderAuthentication.UsernamePassword:
          return Dependencies.ServiceSecurityType.Create(Dependencies.SecurityType.Basic);
        case HeaderAuthentication.Custom:
          // Custom authentication carries the module of the header microflow when that microflow
          // resolved.
          if (authenticationModule != null)
          {
            return Dependencies.ServiceSecurityType.Create(Dependencies.SecurityType.Custom, authenticationModule);
          }

          return Dependencies.ServiceSecurityType.Create(Dependencies.SecurityType.Custom);
        // Any HeaderAuthentication value other than the three handled cases throws.
        default:
          throw new System.ComponentModel.InvalidEnumArgumentException("Invalid HeaderAuthentication");
      }
    }
  }
}
