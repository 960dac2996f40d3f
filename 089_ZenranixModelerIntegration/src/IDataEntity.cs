namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// A published entity (not an association) with the members it exposes.
    /// </summary>
    public interface IDataEntity : IDataEntityBase
    {
    }
}
