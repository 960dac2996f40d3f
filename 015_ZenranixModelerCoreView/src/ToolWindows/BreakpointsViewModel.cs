/*
 * Passes the project manager's open, close and structure-change notifications on as its own
 * events, dropping the second argument of the open and close callbacks. Looking up a microflow
 * object by breakpoint container ID is done by raising an event whose handler fills in the answer.
 */
using System;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Debugger;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    public class BreakpointsViewModel : ToolWindowContentViewModelBase
    {
        public event Action<IProject> ProjectOpened;
        public event Action<IProject> ProjectClosed;
        public event Action ProjectStructureChanged;
        public event EventHandler<BreakpointContainerEventArgs> MicroflowObjectFromBreakpointID;

        public BreakpointsViewModel(IProjectManager projectManager)
        {
            projectManager.ProjectOpened += (project, b) => ProjectOpened?.Invoke(project);
            projectManager.ProjectClosed += (project, b) => ProjectClosed?.Invoke(project);
            projectManager.ProjectStructureChanged += () => ProjectStructureChanged?.Invoke();
        }

        /// <summary>
        /// Raises MicroflowObjectFromBreakpointID with a null sender and a new args object, then
        /// returns whatever MicroflowObject a handler stored on that object. The result therefore
        /// depends entirely on the subscriber.
        /// </summary>
        public IMicroflowObject GetMicroflowObjectFromBreakpointID(Guid containerID)
        {
            var arg = new BreakpointContainerEventArgs(containerID);
            this.MicroflowObjectFromBreakpointID?.Invoke(null, arg);
            return arg.MicroflowObject;
        }
    }
}
