/*
 * Status control set up from a unit status item that exposes its active StatusLevel.
 */
namespace Zenranix.Modeler.VersionControl.Status
{
  public interface IRevStatusControl
  {
    void InitDocumentStatusControl(UnitStatusItem item);

    StatusLevel ActiveLevel { get; }
  }
}
