/*
 * Connects a breakpoints view model to a platform-specific handler through Eto's handler pattern.
 * The control subscribes to the view model's project open, close and structure-change events and
 * forwards each one to the handler. It also answers the view model's lookup request. That event
 * carries a container GUID, and the handler's result is written back into the event args, so the
 * raiser reads the microflow object from the args once the event returns.
 */
using Zenranix.Modeler.Microflows;
using System;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public class BreakpointContainerEventArgs : EventArgs
	{
		public Guid ContainerID { get; }
		public IMicroflowObject MicroflowObject { get; set; }

		public BreakpointContainerEventArgs(Guid containerID)
		{
			this.ContainerID = containerID;
			// Starts null and is filled in by a subscriber of MicroflowObjectFromBreakpointID.
			this.MicroflowObject = null;
		}
	}

	[Eto.Handler(typeof(BreakpointsControl.IBreakpointsControlHandler))]
	public class BreakpointsControl : ToolWindowControl
	{
		private IBreakpointsControlHandler Handler => (IBreakpointsControlHandler)base.Handler;

		public BreakpointsControl(BreakpointsViewModel breakpointsViewModel)
		{
			breakpointsViewModel.ProjectOpened += ProjectOpened;
			breakpointsViewModel.ProjectClosed += ProjectClosed;
			breakpointsViewModel.ProjectStructureChanged += ProjectStructureChanged;
			breakpointsViewModel.MicroflowObjectFromBreakpointID += MicroflowObjectFromBreakpointID;
		}

		private void MicroflowObjectFromBreakpointID(object sender, BreakpointContainerEventArgs e)
		{
			var value = Handler.GetContainer(e.ContainerID);
			e.MicroflowObject = value;
		}


		public void InitUI()
		{
			Handler.InitUI();
		}

		private void ProjectOpened(IProject project)
		{
			Handler.NotifyProjectOpened(project);
		}

		private void ProjectClosed(IProject project)
		{
			Handler.NotifyProjectClosed(project);
		}

		private void ProjectStructureChanged()
		{
			Handler.NotifyProjectStructureChanged();
		}

		public new interface IBreakpointsControlHandler : Panel.IHandler
		{
			void InitUI();

			void NotifyProjectOpened(IProject project);
			void NotifyProjectClosed(IProject project);
			void NotifyProjectStructureChanged();

			IMicroflowObject GetContainer(Guid containerID);
		}
	}
}
