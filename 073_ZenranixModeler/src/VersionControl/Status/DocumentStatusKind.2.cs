/*
 * Document status kinds; only None has a Description, which is a dash.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.VersionControl.Status
{
  public enum DocumentStatusKind
  {
    [Description("-")] None,
    Added,
    Deleted,
    Moved,
    Modified,
    Used,
  }
}
