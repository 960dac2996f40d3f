/*
 * Plugs Java actions into the Java file manager by creating a provider for a given project. Each
 * provider gets the shared injected services plus repositories built for that project.
 */
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
    [Service]
    internal class JavaActionsJavaFilesProviderFactory : JavaFilesProviderFactory
    {
        /// <summary>
        /// These services are held only so they can be handed to every provider this factory
        /// creates.
        /// </summary>
        private readonly IFileSystem fileSystem;
        private readonly IJavaActionFileInfo javaActionFileInfo;
        private readonly IJavaActionCodeGenerator javaActionCodeGenerator;
        private readonly IProxiesCodeGenerator proxiesCodeGenerator;
        private readonly IProtectedModulesUnlocker protectedModulesUnlocker;

        public JavaActionsJavaFilesProviderFactory(IFileSystem fileSystem,
            IJavaActionFileInfo javaActionFileInfo, IJavaActionCodeGenerator javaActionCodeGenerator,
            IProxiesCodeGenerator proxiesCodeGenerator,
            IProtectedModulesUnlocker protectedModulesUnlocker)
        {
            this.fileSystem = fileSystem;
            this.javaActionFileInfo = javaActionFileInfo;
            this.javaActionCodeGenerator = javaActionCodeGenerator;
            this.proxiesCodeGenerator = proxiesCodeGenerator;
            this.protectedModulesUnlocker = protectedModulesUnlocker;
        }

        #region overrides

        /// <summary>
        /// A new provider and new repositories are built on every call, so nothing collected for
        /// one project is reused for another or kept between calls.
        /// </summary>
        public override IJavaFilesProvider CreateCodeFilesProvider(IProject project)
        {
            return new JavaActionsJavaFilesProvider(project, 
                new JavaActionRepository(project),
                new JavaProxyDocumentRepository(project),
                fileSystem, javaActionFileInfo, javaActionCodeGenerator,
                proxiesCodeGenerator,
                protectedModulesUnlocker);
        }

        #endregion
    }
}
