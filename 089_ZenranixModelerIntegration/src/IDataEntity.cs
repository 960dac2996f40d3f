using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// A published entity (not an association) with the members it exposes.
    /// </summary>
    [ModelInterface("Integration", "DataEntity")]
    public interface IDataEntity : IDataEntityBase
    {
    }
}
