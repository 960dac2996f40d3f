/*
 * Provides the JavaScript action repository for one project, with all behavior inherited from the
 * shared code action repository.
 */
using Zenranix.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.JavaScriptActions
{
	public class JavaScriptActionRepository : CodeActionRepository<IJavaScriptAction>, IJavaScriptActionRepository
	{
		public JavaScriptActionRepository([NotNull] IProject project) : base(project)
		{
		}
	}
}
