/*
 * Adds an "OData access" tab to module security for published OData services. It reports the
 * module as configured when every such service allows at least one user role.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
    [Service]
    internal class PublishedODataServiceAccessPlugin : IModuleSecurityPlugin
    {
        public string Name => "OData access";
        public float Weight => 1;

        public bool Show(IModule module, SecurityLevel securityLevel)
        {
            // Hidden when security is set to CheckNothing or when the module has no published
            // OData service.
            if (securityLevel == SecurityLevel.CheckNothing) return false;
            return module.GetDocuments<PublishedODataService>().Any();
        }

        public IModuleSecurityFormTabPage CreateTabPage(ModuleSecurity moduleSecurity)
        {
            var services = moduleSecurity.Container.GetDocuments<PublishedODataService>();
            return new PublishedODataServiceFormPart(moduleSecurity, services);
        }

        /// <summary>
        /// All returns true for an empty sequence, so a module with no published OData service
        /// counts as configured; a single service with no allowed role makes the result false.
        /// </summary>
        public bool IsConfigured(IModule module, HashSet<IIdentifier> publicIds)
        {
            // services should at least have one roleId assigned
            return module.GetDocuments<PublishedODataService>().All(os => os.GetAllowedUserRoleIds().Any());
        }
    }
}
