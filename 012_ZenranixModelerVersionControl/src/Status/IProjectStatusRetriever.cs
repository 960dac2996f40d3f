/*
 * Declares a source of status items for a project.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Status
{
    public interface IProjectStatusRetriever
    {
        IEnumerable<ProjectStatusItem> GetStatusItems();
    }
}
