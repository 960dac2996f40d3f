/*
 * Holds a service's security types and allowed roles, both get-only lists that start empty.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration.Dependencies
{
    public class ServiceSecurity
    {
        public List<ServiceSecurityType> Types { get; } = new List<ServiceSecurityType>();
        public List<SecurityRole> AllowedRoles { get; } = [];
    }
}
