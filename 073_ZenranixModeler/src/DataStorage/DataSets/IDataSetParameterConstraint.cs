using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DataStorage.DataSets
{
    /// <summary>
    /// A (soft) limitation on the values of a data set parameter; the parameter creates the one
    /// that fits its data type (numeric, date-time or object) and the model checks it with the
    /// parameter.
    /// </summary>
    [ModelInterface("DataSets", "DataSetParameterConstraint")]
    public interface IDataSetParameterConstraint : IDocumentObject<IDataSetParameter>, ICheckable
    {
    }
}
