/*
 * Where a package's data comes from, with a Description text for each option.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Packages
{
    public enum DataSnapshotType
    {
        [Description("No data")]
        None,
        [Description("Existing snapshot")]
        Existing,
        [Description("New snapshot from current database")]
        New
    }
}
