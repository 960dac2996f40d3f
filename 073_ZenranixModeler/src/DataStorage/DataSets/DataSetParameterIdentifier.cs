/*
 * Identifier for a data set parameter, named within its parent data set.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.DataStorage.DataSets
{
    [UINameAttribute("Data set parameter")]
    public class DataSetParameterIdentifier : IdentifierWithParent<DataSetParameterIdentifier, IDataSetParameter, IDataSet>
    {
        public DataSetParameterIdentifier(Identifier<IDataSet> parentId, string name) : base(parentId, name)
        {
        }

        /// <summary>
        /// The parent's Parameters are the objects that share this identifier's scope.
        /// </summary>
        protected override IEnumerable<IDataSetParameter> GetObjectsInSameScope(IDataSet parent)
        {
            return parent.Parameters;
        }

        /// <summary>
        /// Parses the stored string form, passing ModuleIdentifier and DataSetIdentifier as the
        /// identifier types for the parent levels above the parameter name.
        /// </summary>
        [FromStorage]
        public static DataSetParameterIdentifier FromString(string text)
        {
            return FromString<DataSetParameterIdentifier>(text, new[] { typeof(ModuleIdentifier), typeof(DataSetIdentifier) });
        }
    }
}
