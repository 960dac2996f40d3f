/*
 * The security types and allowed roles attached to a Data entry.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.DataHubConnector.Catalog
{
    public class SecurityScheme
    {
        public List<SecurityType> Types { get; set; }

        public List<MxAllowedRole> MxAllowedRoles { get; set; }
    }
}
