/*
 * Declares a status control that is set up from a unit status item and exposes its active level.
 */
namespace Zenranix.Modeler.VersionControl.Status
{
    public interface IRevStatusControl
    {
        void InitDocumentStatusControl(UnitStatusItem item);

        StatusLevel ActiveLevel { get; }
    }
}
