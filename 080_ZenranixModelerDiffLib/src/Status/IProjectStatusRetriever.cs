using System.Collections.Generic;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.DiffLib.Status
{
    /// <summary>
    /// Indicates a method of retrieving information about what has visibly changed in a project between the
    /// server version and the working copy.
    /// </summary>
    public interface IProjectStatusRetriever
    {
        /// <summary>
        /// Gets a list of changes made to the working copy. Pseudo-elements do not give rise to changes;
        /// rather, the elements of which they are a part are represented as the changed items.
        /// </summary>
        /// <returns>The changes in the version control database.</returns>
        IEnumerable<ProjectStatusItem> GetStatusItems();
    }
}
