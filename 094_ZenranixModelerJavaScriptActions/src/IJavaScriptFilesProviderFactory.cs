/*
 * Creates a JavaScript files provider bound to a given project.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.JavaScriptActions
{
	public interface IJavaScriptFilesProviderFactory : ICodeFilesProviderFactory
	{
		IJavaScriptFilesProvider CreateCodeFilesProvider(IProject project);
	}
}
