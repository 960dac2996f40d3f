/*
 * Adds a nanoflow access tab to module security, shown whenever security is initialised. The tab
 * lists the nanoflows of the security container.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Security
{
	[Service]
	internal class NanoflowAccessPlugin : IModuleSecurityPlugin
	{
		public string Name { get { return "Nanoflow access"; } }

		public float Weight => 1.0f;

		public bool Show(IModule module, SecurityLevel securityLevel)
		{
			return securityLevel != SecurityLevel.NotInitialized;
		}

		public IModuleSecurityFormTabPage CreateTabPage(ModuleSecurity moduleSecurity)
		{
			var nanoflows = FolderUtil.GetDocuments<Nanoflow>(moduleSecurity.Container, false);
			return new GenericAccessFormPart(moduleSecurity, nanoflows, "Nanoflow");
		}

		public bool IsConfigured(IModule module, System.Collections.Generic.HashSet<Common.IIdentifier> publicIds)
		{
			// Each nanoflow whose identifier appears in publicIds must allow at least one role. If
			// none of its nanoflows are public, the module counts as configured.
			return FolderUtil.GetDocuments<Nanoflow>(module, false).Where(m => publicIds.Contains(m.Identifier))
				.All(n => n.AllowedRoleIds.Any());
		}
	}
}
