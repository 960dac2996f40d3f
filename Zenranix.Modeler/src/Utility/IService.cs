namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Marks an interface as a service of the program (IDeployAndRunUtil extends it); it has no
    /// members of its own.
    /// </summary>
    public interface IService
    {
    }
}
