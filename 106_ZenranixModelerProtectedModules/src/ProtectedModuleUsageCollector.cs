/*
 * Collects usages of a target from every protected module in a project, app store or not, by
 * querying the usages provider once per module and flattening the results.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProtectedModules
{
	[Service]
	public class ProtectedModuleUsageCollector : IProtectedModuleUsageCollector
	{
		private readonly IUsagesProvider usagesProvider;
		private readonly IProtectedModulesUnlocker protectedModulesUnlocker;

		public ProtectedModuleUsageCollector(IUsagesProvider usagesProvider, IProtectedModulesUnlocker protectedModulesUnlocker)
		{
			this.usagesProvider = usagesProvider;
			this.protectedModulesUnlocker = protectedModulesUnlocker;
		}

		public IEnumerable<Usage> CollectUsages(Core.IProject project, IIdentifiable target, bool onlyRelevantReferences)
		{
			// ToList forces the lazy query to run inside the Do callback, so all usage lookups
			// happen while the unlocker's scope is active rather than later when the caller
			// enumerates.
			return protectedModulesUnlocker.Do(true, () =>
				project.GetModules(ModuleTypeFilter.Protected, AppStoreModuleFilter.Both).SelectMany(pm => usagesProvider.GetUsagesOf(target, pm, onlyRelevantReferences, true)).ToList());
		}
	}
}
