/*
 * Finds a flow of the currently open project by its id.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Debugger
{
	[Service]
	class MicroflowRepository : IMicroflowRepository
	{
		private readonly IProjectManager projectManager;

		public MicroflowRepository(IProjectManager projectManager)
		{
			this.projectManager = projectManager;
		}

		public IMicroflowBase GetMicroflow(Guid guid)
		{
			// The unit dictionary is rebuilt on every call; an unknown id, or a unit that is not a
			// flow, gives null.
			return projectManager.Project.BuildUnitDictionary().GetOrDefault(guid) as IMicroflowBase;
		}
	}
}
