/*
 * Status levels, from project down to document and object.
 */
namespace Zenranix.Modeler.VersionControl.Status
{
  public enum StatusLevel
  {
    Project,
    Document,
    Object,
  }
}
