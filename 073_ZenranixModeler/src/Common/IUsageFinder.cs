/*
 * Finds usages of an identifiable or a module's external usages, and shows a given usage list.
 */
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
#nullable enable

namespace Zenranix.Modeler.Common
{
	public interface IUsageFinder
	{
		void FindUsages(IIdentifiable identifiable);

		void FindExternalUsages(Core.IModule module);

		void ShowUsages(IEnumerable<Usage> usages);
	}
}
