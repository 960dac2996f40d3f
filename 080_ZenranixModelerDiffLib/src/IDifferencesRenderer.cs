using Zenranix.Modeler.DiffLib.Status;
using System.Collections.Generic;

namespace Zenranix.Modeler.DiffLib
{
    /// <summary>
    /// Interface for a comparison of two units stored in the version control database.
    /// </summary>
    public interface IDifferencesRenderer
    {
        /// <summary>
        /// Gets the data to display in the diff view. Each element in the data collection corresponds
        /// to a top-level-element that is different between client and server version.
        /// </summary>
        /// <returns>The rows containing the data appropriate to be shown in the model diff view.</returns>
        IReadOnlyList<ModificationRow> GetModificationRows();
    }
}
