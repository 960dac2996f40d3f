/*
 * Turns a service's REST authentication settings into a ServiceSecurity. GetServiceSecurityTypes
 * maps each configured authentication type to a security type and ties custom microflow
 * authentication to the module of the resolved authentication microflow. It adds a None type when
 * guest access is on and the guest role is allowed, or when no type is configured. GetRoles keeps
 * the project's user roles whose identifiers are allowed. GetSecurity combines both, adding roles
 * unless the type picked by SingleOrDefaultSafe is None.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.Dependencies;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.RestServices.Publish;

/// <summary>
/// Implemented by services that name an authentication microflow, the authentication types they
/// accept, and the user roles allowed to call them.
/// </summary>
public interface IHasRestAuthentication : IHasContext
{
	MicroflowIdentifier AuthenticationMicroflowId { get; }

	IList<RestAuthenticationType> AuthenticationTypes { get; }

	IList<UserRoleIdentifier> GetAllowedUserRoleIds();
}

/// <summary>
/// The security a service with REST authentication publishes: its roles and authentication types.
/// </summary>
public static class HasRestAuthenticationExtensions
{
	public static ServiceSecurity GetSecurity(this IHasRestAuthentication self, IProject project)
	{
		ServiceSecurity serviceSecurity = new ServiceSecurity();
		// Built once, so the same list feeds both the role decision and the types added to the
		// result.
		List<ServiceSecurityType> serviceSecurityTypes = self.GetServiceSecurityTypes(project).ToList();
		ServiceSecurityType serviceSecurityType = serviceSecurityTypes.SingleOrDefaultSafe();
		if (serviceSecurityType == null || serviceSecurityType.Type != SecurityType.None)
		{
			serviceSecurity.AllowedRoles.AddRange(self.GetRoles(project));
		}
		serviceSecurity.Types.AddRange(serviceSecurityTypes);
		return serviceSecurity;
	}

	public static IEnumerable<SecurityRole> GetRoles(this IHasRestAuthentication self, IProject project)
	{
		IList<UserRoleIdentifier> allowedUserRoleIds = self.GetAllowedUserRoleIds();
		// Lazy: roles come in the project's order, and the query runs again on every enumeration.
		foreach (IUserRole item in from role in project.Security.UserRoles
			where allowedUserRoleIds.Contains(role.Identifier)
			select role)
		{
			yield return new SecurityRole
			{
				Id = item.Guid,
				Name = item.Name
			};
		}
	}

	public static IEnumerable<ServiceSecurityType> GetServiceSecurityTypes(this IHasRestAuthentication self, IProject project)
	{
		// Guest access counts only when it is enabled project-wide and one of the allowed roles is
		// named as the guest role.
		bool isGuestAllowed = project.Security.EnableGuestAccess && self.GetRoles(project).Any((SecurityRole role) => role.Name == project.Security.GuestUserRoleName);
		// When the microflow does not resolve, module stays null and custom authentication is
		// created without a module.
		IModule module = IdentifierUtil.Resolve<IMicroflow>(self.AuthenticationMicroflowId, self)?.GetModule();
		List<ServiceSecurityType> list = (from authType in self.AuthenticationTypes
			select CreateServiceSecurityType(authType, module)).ToList();
		// For example, Basic alone with guest access off gives [Basic], no configured types give
		// [None], and Session plus an allowed guest role with guest access on gives [Session,
		// None].
		if (isGuestAllowed || !self.AuthenticationTypes.Any())
		{
			list.Add(ServiceSecurityType.Create(SecurityType.None));
		}
		return list;
	}

	private static ServiceSecurityType CreateServiceSecurityType(RestAuthenticationType auth, IFromAppStore authenticationModule)
	{
		switch (auth)
		{
		case RestAuthenticationType.Basic:
			return ServiceSecurityType.Create(SecurityType.Basic);
		case RestAuthenticationType.Session:
			return ServiceSecurityType.Create(SecurityType.Session);
		case RestAuthenticationType.Microflow:
			if (authenticationModule != null)
			{
				return ServiceSecurityType.Create(SecurityType.Custom, authenticationModule);
			}
			return ServiceSecurityType.Create(SecurityType.Custom);
		default:
			// An unlisted value throws here, and the throw also ends GetServiceSecurityTypes,
			// because its ToList builds the list at once.
			throw new InvalidEnumArgumentException("Invalid RestAuthenticationType");
		}
	}
}
