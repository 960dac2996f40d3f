/*
 * Four conflict display modes; None is value zero and the enum default.
 */
namespace Zenranix.Modeler.VersionControl.Status
{
  public enum ConflictsDisplayMode
  {
    None,
    Conflicts,
    Head,
    Mine,
  }
}
