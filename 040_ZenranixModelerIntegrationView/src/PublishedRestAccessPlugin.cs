/*
 * Adds a "REST access" tab to module security for published REST services, counting only services
 * that have at least one authentication type.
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
    public class PublishedRestAccessPlugin : IModuleSecurityPlugin
    {
        public string Name => "REST access";
        public float Weight => 1;

        public bool Show(IModule module, SecurityLevel securityLevel)
        {
            // Services without authentication types are ignored: with service A having no types
            // and service B having one, the tab shows unless the level is CheckNothing.
            bool showForm = module.GetDocuments<PublishedRestService>().SelectMany(x => x.AuthenticationTypes).Any();
            return securityLevel != SecurityLevel.CheckNothing && showForm;
        }

        public IModuleSecurityFormTabPage CreateTabPage(ModuleSecurity moduleSecurity)
        {
            var restServices = moduleSecurity.Container.GetDocuments<PublishedRestService>()
                .Where(x => x.AuthenticationTypes.Any());

            return new PublishedRestServiceFormPart(moduleSecurity, restServices);
        }

        /// <summary>
        /// Only authenticated services must list a role; a module whose services all lack
        /// authentication types passes, since All is true on an empty sequence.
        /// </summary>
        public bool IsConfigured(IModule module, HashSet<IIdentifier> publicIds)
        {
            // services should have least one roleId assigned
            return module.GetDocuments<PublishedRestService>().Where(x => x.AuthenticationTypes.Any()).All(os => os.AllowedRoleIds.Any());
        }
    }
}
