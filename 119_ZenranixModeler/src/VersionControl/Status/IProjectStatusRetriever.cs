/*
 * Yields the project's status items as a sequence.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Status
{
    public interface IProjectStatusRetriever
    {
        IEnumerable<ProjectStatusItem> GetStatusItems();
    }
}
