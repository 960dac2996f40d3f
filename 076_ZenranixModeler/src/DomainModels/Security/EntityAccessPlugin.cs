/*
 * Exports the Entity access tab as a module security plugin; the tab is shown only at the
 * CheckEverything security level.
 */
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Projects.Security;
using System.ComponentModel.Composition;
using Zenranix.Modeler.Core;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using System.Linq;

namespace Zenranix.Modeler.DomainModels.Security {
	[Export(typeof(IModuleSecurityPlugin))]
	class EntityAccessPlugin : IModuleSecurityPlugin {

		public string Name { get { return "Entity access"; } }

		public float Weight { get { return 2f; } }

		public bool Show(IModule module, SecurityLevel securityLevel) {
			return securityLevel == SecurityLevel.CheckEverything;
		}

		public IModuleSecurityFormTabPage CreateTabPage(ModuleSecurity moduleSecurity, ModuleRolesFormPart moduleRolesFormPart) {
			return new EntityAccessFormPart(moduleSecurity);
		}

		public bool IsConfigured(IModule module, HashSet<IIdentifier> publicIds) {
			// Every entity needs at least one access rule; a model without entities counts as
			// configured, because All is true on an empty set.
			return module.DomainModel.Entities.All(entity => entity.AccessRules.Count > 0);
		}
	}
}
