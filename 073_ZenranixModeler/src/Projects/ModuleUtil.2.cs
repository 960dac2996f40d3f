/*
 * Extension helpers for modules: an editability check that tells the user when a module is locked,
 * a filter for usages that point outside the module, a storage-unit-to-module lookup, and a
 * documentation prefix test for protected export.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using System.Linq;

namespace Zenranix.Modeler.Projects
{
	public static class ModuleUtil
	{
		public static bool CheckEditable(this IModule module)
		{
			if (!module.IsEditable)
				Modeler.UIFramework.Dialogs.Info(string.Format("{0} is not editable.", Modeler.Utility.Description.TypeAndName(module, false, true)));
			return module.IsEditable;
		}

		public static IEnumerable<Usage> FindExternalUsages(this IModule module)
		{
			Usages usages = Usages.Collect(module);
			ModuleIdentifier myIdentifier = module.Identifier;
			ModuleIdentifier systemIdentifier = module.Container.MySystemModule.Identifier;
			// A usage is kept only when its identifiers name neither this module nor the
			// container's system module.
			return usages.GetAllUsages().Where(r => !r.Identifiers.Contains(myIdentifier) && !r.Identifiers.Contains(systemIdentifier));
		}

		public static IModule GetModule(this IStorageUnit unit)
		{
			// The document lookup runs first; the folder lookup runs only when the unit is not a
			// document or that lookup gave null, and any other unit yields null.
			return ((unit as IDocument)?.GetModule()) ?? (unit as IFolder)?.GetModule();
		}

		public static bool ShouldExportAsProtectedModule(this IModule module)
		{
			return module.DomainModel.Documentation.StartsWith("[PROTECTED]");
		}
	}
}
