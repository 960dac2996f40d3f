/*
 * Declares a code files provider factory that creates an IJavaFilesProvider for a given project.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	[RegisterAll]
	public interface IJavaFilesProviderFactory : ICodeFilesProviderFactory
	{
		IJavaFilesProvider CreateCodeFilesProvider(IProject project);
	}
}
