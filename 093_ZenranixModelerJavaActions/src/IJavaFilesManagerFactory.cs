/*
 * Declares a factory that creates an IJavaFilesManager for a given project.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.JavaActions
{
	public interface IJavaFilesManagerFactory
	{
		IJavaFilesManager CreateJavaFilesManager(IProject project);
	}
}
