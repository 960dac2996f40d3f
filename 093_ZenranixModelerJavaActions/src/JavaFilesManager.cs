/*
 * Gathers Java files from every registered Java file provider factory and answers queries about
 * them. It can list a module's non-proxy file paths, those paths with their action names, or the
 * sorted qualified names of all Java actions in a project. Providers are created fresh from the
 * factories on each query, so results always reflect the current project contents.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
    [Service]
    internal class JavaFilesManager : CodeFilesManager<IJavaFilesProviderFactory, IJavaFilesProvider, JavaFile>, IJavaFilesManager
    {
        public JavaFilesManager(IEnumerable<IJavaFilesProviderFactory> javaFilesProviderFactories)
            : base(javaFilesProviderFactories)
        {
        }

        #region IJavaFilesManager members

        /// <summary>
        /// Reports that this manager does not support updating files.
        /// </summary>
        public override bool SupportsUpdate => false;

        public override IEnumerable<string> GetRelativeFilePaths(IModule module)
        {
            // GetCodeFiles rebuilds providers and recollects every file in the project, then
            // filters down to the one module.
            return GetCodeFiles(module.GetProject()).Where(file => FilterJavaFile(file, module)).Select(file => file.GetRelativeFilePath());
        }

        public override IEnumerable<ActionNameAndPath> GetRelativeFilePathsByAction(IModule module)
        {
            return GetCodeFilesByActionName(module.GetProject()).Where(f => FilterJavaFile(f.File, module)).Select(f => new ActionNameAndPath() { ActionName = f.ActionName, FilePath = f.File.GetRelativeFilePath() });
        }

        private bool FilterJavaFile(JavaFile file, IModule module)
        {
            // Proxy files are excluded and every other kind is kept; module matching uses the ==
            // operator on the IModule references.
            return file.Module == module && file.Kind != JavaFileKind.JavaProxy;
        }

        public override IEnumerable<string> GetQualifiedNames(IProject project)
        {
            // Only action files count here, and the result is their qualified names sorted with
            // the default string comparer.
            return GetCodeFiles(project)
                .Where(javaFile => javaFile.Kind == JavaFileKind.JavaAction)
                .Select(javaFile => new { file = javaFile, qualifiedName = javaFile.QualifiedName })
                .OrderBy(a => a.qualifiedName)
                .Select(a => a.qualifiedName);
        }

        protected override IEnumerable<JavaFile> GetCodeFiles(IProject project, ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.All)
        {
            return GetProviders(project).SelectMany(provider => provider.CollectFiles(moduleTypeFilter));
        }

        private IEnumerable<FileAndActionName<JavaFile>> GetCodeFilesByActionName(IProject project)
        {
            return GetProviders(project).SelectMany(provider => provider.CollectFilesByActionName());
        }

        protected override IEnumerable<IJavaFilesProvider> GetProviders(IProject project)
        {
            // Only factories deriving from JavaFilesProviderFactory are used; any other
            // IJavaFilesProviderFactory in the injected list is skipped.
            return codeFilesProviderFactories.OfType<JavaFilesProviderFactory>().Select(f => f.CreateCodeFilesProvider(project));
        }

        #endregion
    }
}
