/*
 * Supplies the data sets, filtered by module type and defaulting to ModuleTypeFilter.All.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.DataStorage
{
	internal interface IDataSetRepository
	{
		IEnumerable<IDataSet> GetDataSets(ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.All);
	}
}
