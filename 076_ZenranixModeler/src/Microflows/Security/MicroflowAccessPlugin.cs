/*
 * Adds a microflow access tab to module security, shown at every security level except
 * NotInitialized. The tab lists the microflows of the security container.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Security
{
	[Service]
	internal class MicroflowAccessPlugin : IModuleSecurityPlugin
	{
		public string Name { get { return "Microflow access"; } }

		public float Weight => 1.0f;

		public bool Show(IModule module, SecurityLevel securityLevel)
		{
			return securityLevel != SecurityLevel.NotInitialized;
		}

		public IModuleSecurityFormTabPage CreateTabPage(ModuleSecurity moduleSecurity)
		{
			var microflows = FolderUtil.GetDocuments<Microflow>(moduleSecurity.Container, false);
			return new GenericAccessFormPart(moduleSecurity, microflows, "Microflow");
		}

		public bool IsConfigured(IModule module, System.Collections.Generic.HashSet<Common.IIdentifier> publicIds)
		{
			// A module counts as configured when every microflow whose identifier is in publicIds
			// allows at least one role. If none of its microflows are public, All returns true.
			return FolderUtil.GetDocuments<Microflow>(module, false).Where(m => publicIds.Contains(m.Identifier))
				.All(m => m.AllowedRoleIds.Any());
		}
	}
}
