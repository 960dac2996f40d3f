using System.Collections.Generic;
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.Sprintr
{
    /// <summary>
    /// The Sprintr connector interface
    /// </summary>
    public interface ISprintrProjectCreator
    {
        /// <summary>
        /// Creates a new project on Sprintr.
        /// </summary>
        /// <param name="projectName">The name of the new project.</param>
        /// <returns>The newly created project.</returns>
        /// <exception cref="System.InvalidOperationException">Sprintr isn't configured or a project with the specified name already exists.</exception>
        ISprintrProject CreateSprintrProject(string projectName,
            IEnumerable<KeyValuePair<string, string>> metadata);
    }
}
