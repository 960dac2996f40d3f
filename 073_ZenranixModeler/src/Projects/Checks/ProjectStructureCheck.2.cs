/*
 * Checks the project itself and then every folder in it, all writing into the shared problem list.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Checks
{
	[Service]
	class ProjectStructureCheck : IProjectCheck {
		public int Weight => 3;

		public void Check(IProject project, ProjectChanges changes, IProblems problems) {
			project.Check(problems);
			foreach(var o in project.GetAllStorageObjects<IFolder>())
				o.Check(problems);
		}
	}
}
