/*
 * Repository of Java actions for one project. All lookup behaviour comes from the generic
 * CodeActionRepository base class, specialised to IJavaAction.
 */
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	internal class JavaActionRepository : CodeActionRepository<IJavaAction>, IJavaActionRepository
	{
		public JavaActionRepository([NotNull] IProject project)
			: base(project)
		{
		}
	}
}
