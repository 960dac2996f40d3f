/*
 * Base for factories that create Java file providers for a project.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.JavaActions
{
    public abstract class JavaFilesProviderFactory : CodeFilesProviderFactory<IJavaFilesProvider, JavaFile>, IJavaFilesProviderFactory
    {
    }
}
