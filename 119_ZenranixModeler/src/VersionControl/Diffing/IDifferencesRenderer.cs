/*
 * Produces the modification rows to display, as a read-only list.
 */
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public interface IDifferencesRenderer
    {
        IReadOnlyList<ModificationRow> GetModificationRows();
    }
}
