/*
 * Working copy format states: unversioned, needing upgrade, or current.
 */
namespace Zenranix.Modeler.VersionControl
{
  public enum WorkingCopyFormat
  {
    Unversioned,
    UpgradeRequired,
    UpToDate,
  }
}
