/*
 * Supplies the module security tabs for nanoflow and microflow access. Each plugin is a service
 * that shows its tab unless the security level is CheckNothing. Its tab is built from the module's
 * own documents of its type, fetched with recursive set to false. A module counts as configured
 * only when every one of those documents listed in publicIds has at least one allowed role.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Microflows.Security
{
	internal class GenericAccessFormPart : AccessFormPartWithUsage
	{
		public GenericAccessFormPart(ModuleSecurity document, IEnumerable<ISecuredDocument> documents, string documentType)
			: base(document, documents, documentType, false)
		{ }
	}

	[Service]
	internal class NanoflowAccessPlugin : IModuleSecurityPlugin
	{
		public string Name => "Nanoflow access";

		public float Weight => 1;

		public bool Show(Core.IModule module, Projects.Security.SecurityLevel securityLevel)
		{
			return securityLevel != Projects.Security.SecurityLevel.CheckNothing;
		}

		public IModuleSecurityFormTabPage CreateTabPage(ModuleSecurity moduleSecurity)
		{
			var nanoflows = moduleSecurity.Container.GetDocuments(recursive: false).OfType<Nanoflow>();

			return new GenericAccessFormPart(moduleSecurity, nanoflows, "Nanoflow");
		}

		public bool IsConfigured(Core.IModule module, HashSet<Common.IIdentifier> publicIds)
		{
			var publicDocuments = module.GetDocuments(recursive: false).OfType<Nanoflow>()
				.Where(m => publicIds.Contains(m.Identifier));

			// All is true on an empty sequence, so a module with no public nanoflows counts as
			// configured. The microflow plugin follows the same rule.
			return publicDocuments.All(n => n.AllowedRoleIds.Any());
		}
	}

	[Service]
	internal class MicroflowAccessPlugin : IModuleSecurityPlugin
	{
		public string Name => "Microflow access";

		public float Weight => 1;

		public bool Show(Core.IModule module, Projects.Security.SecurityLevel securityLevel)
		{
			return securityLevel != Projects.Security.SecurityLevel.CheckNothing;
		}

		public IModuleSecurityFormTabPage CreateTabPage(ModuleSecurity moduleSecurity)
		{
			var microflows = moduleSecurity.Container.GetDocuments(recursive: false).OfType<Microflow>();

			return new GenericAccessFormPart(moduleSecurity, microflows, "Microflow");
		}

		public bool IsConfigured(Core.IModule module, HashSet<Common.IIdentifier> publicIds)
		{
			var publicDocuments = module.GetDocuments(recursive: false).OfType<Microflow>()
				.Where(m => publicIds.Contains(m.Identifier));

			return publicDocuments.All(m => m.AllowedRoleIds.Any());
		}
	}
}
