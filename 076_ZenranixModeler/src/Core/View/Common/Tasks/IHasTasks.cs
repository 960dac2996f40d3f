using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core.View.Editors;

namespace Zenranix.Modeler.Core.View.Common.Tasks
{
    /// <summary>
    /// Implementers add their tasks to the registry on each call, so the result can differ by
    /// editor and location.
    /// </summary>
    public interface IHasTasks
    {
        /// <summary>
        /// Register all tasks on given register for the given editor, for the given location
        /// </summary>
        /// <param name="registry">register to register on</param>
        /// <param name="tabbedEditor">current editor</param>
        /// <param name="location">current location within editor</param>
        void RegisterTasks(TaskRegistry registry, ITabbedEditor tabbedEditor, Location location);
    }
}
