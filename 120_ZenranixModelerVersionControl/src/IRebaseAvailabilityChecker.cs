/*
 * Exposes one flag telling whether rebase is available.
 */
namespace Zenranix.Modeler.VersionControl
{
    public interface IRebaseAvailabilityChecker
    {
        bool IsAvailable { get; }
    }
}
