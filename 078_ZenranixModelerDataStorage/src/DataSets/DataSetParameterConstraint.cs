/*
 * Common base for data set parameter constraints: it ties each constraint to its owning parameter
 * as container and offers a Check hook that does nothing unless overridden.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataStorage.DataSets
{
    [ModelClass("DataSets", "DataSetParameterConstraint")]
    public abstract class DataSetParameterConstraint : DocumentObject<IDataSetParameter>, IDataSetParameterConstraint
    {
        protected DataSetParameterConstraint(IDataSetParameter container)
            : base(container)
        {
        }

        public virtual void Check(IProblems problems)
        {

        }
    }
}
