/*
 * Distinguishes group header rows from head-side and mine-side modification rows in the conflicts
 * grid.
 */
namespace Zenranix.Modeler.VersionControl.Status {
    public enum ConflictRowType
    {
        Header,
        HeadModification,
        MineModification,
    }
}
