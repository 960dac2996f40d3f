/*
 * Lists a service's security types and allowed roles; both lists start empty and are filled in
 * place.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.DataHub.Dependencies
{
    public class ServiceSecurity
    {
        public List<ServiceSecurityType> Types { get; } = new List<ServiceSecurityType>();

        public List<SecurityRole> AllowedRoles { get; } = new List<SecurityRole>();
    }
}
