/*
 * Reads data sets from a project by returning its IDataSet documents for a module type filter,
 * which defaults to all.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.DataStorage
{
    internal class DataSetRepository : IDataSetRepository
    {
        private readonly IProject project;

        public DataSetRepository([NotNull] IProject project)
        {
            // A null project fails here at construction rather than on the first query.
            this.project = project ?? throw new ArgumentNullException(nameof(project));
        }

        public IEnumerable<IDataSet> GetDataSets(ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.All)
        {
            return project.GetDocuments<IDataSet>(moduleTypeFilter);
        }
    }
}
