/*
 * Registers the "Page access" security plugin, which shows its tab unless the level is
 * CheckNothing, builds the tab from the container's Page documents, and reports whether public
 * pages have roles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI
{
	[Service]
	internal class FormAccessPlugin : IModuleSecurityPlugin
	{
		public string Name
		{
			get
			{
				return "Page access";
			}
		}

		public float Weight
		{
			get
			{
				return 0f;
			}
		}

		public bool Show(IModule module, SecurityLevel securityLevel)
		{
			return securityLevel != SecurityLevel.CheckNothing;
		}

		public IModuleSecurityFormTabPage CreateTabPage(ModuleSecurity moduleSecurity)
		{
			// Only Page documents among the container's documents become the tab's secured
			// documents.
			IEnumerable<ISecuredDocument> documents = from p in moduleSecurity.Container.GetDocuments(true, false).OfType<Page>().Cast<ISecuredDocument>()
			select p;
			return new FormAccessFormPart(moduleSecurity, documents);
		}

		public bool IsConfigured(IModule module, HashSet<IIdentifier> publicIds)
		{
			// True when every page whose identifier is in publicIds allows at least one user role;
			// non-public pages are ignored, and with no public pages All returns true.
			return module.GetDocuments<Page>(false).Where((Page page) => publicIds.Contains(page.Identifier)).All((Page form) => form.GetAllowedUserRoleIds().Count != 0);
		}
	}
}
