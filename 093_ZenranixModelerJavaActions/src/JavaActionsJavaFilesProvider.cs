/*
 * Lists the Java files a project is expected to contain for a module filter: one file per Java
 * action and per entity and enumeration proxy, plus one constants proxy and one microflows proxy
 * per module that has any. It also makes sure each module's action and proxies folders exist. It
 * triggers generation: actions first, under the protected-modules unlocker, then proxies. Files
 * are only described as JavaFile values from repository contents; no disk is read while
 * collecting.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.JavaActions.CodeGeneration;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.JavaActions
{
    internal class JavaActionsJavaFilesProvider : IJavaFilesProvider
    {
        #region private fields

        private readonly IProject project;
        private readonly IJavaActionRepository actionRepository;
        private readonly IJavaProxyDocumentRepository proxyRepository;
        private readonly IFileSystem fileSystem;
        private readonly IJavaActionFileInfo javaActionFileInfo;
        private readonly IJavaActionCodeGenerator javaActionCodeGenerator;
        private readonly IProxiesCodeGenerator proxiesCodeGenerator;
        private readonly IProtectedModulesUnlocker protectedModulesUnlocker;

        #endregion

        public JavaActionsJavaFilesProvider(IProject project,
            IJavaActionRepository actionRepository, IJavaProxyDocumentRepository proxyRepository,
            IFileSystem fileSystem, IJavaActionFileInfo javaActionFileInfo, IJavaActionCodeGenerator javaActionCodeGenerator,
            IProxiesCodeGenerator proxiesCodeGenerator,
            IProtectedModulesUnlocker protectedModulesUnlocker)
        {
            this.project = project;
            this.actionRepository = actionRepository;
            this.proxyRepository = proxyRepository;
            this.fileSystem = fileSystem;
            this.javaActionFileInfo = javaActionFileInfo;
            this.javaActionCodeGenerator = javaActionCodeGenerator;
            this.proxiesCodeGenerator = proxiesCodeGenerator;
            this.protectedModulesUnlocker = protectedModulesUnlocker;
        }

        #region IJavaFilesProvider members

        public IEnumerable<JavaFile> CollectFiles(ModuleTypeFilter moduleTypeFilter)
        {
            var result = new List<JavaFile>();

            // Java Actions
            foreach (var javaAction in actionRepository.GetCodeActions(moduleTypeFilter))
            {
                var module = javaAction.GetModule();
                // Action name parts come from the file-info service, so the action folder layout
                // is decided there rather than in this class.
                result.Add(new JavaFile(JavaFileKind.JavaAction, module, javaActionFileInfo.GetActionNameParts(module, javaAction.Name)));
            }

            // Java Entity proxies
            foreach (var entity in proxyRepository.GetEntities(moduleTypeFilter))
            {
                var module = entity.GetModule();
                // Entity and enumeration proxies share the JavaProxy kind and the same naming
                // scheme, so an entity and an enumeration with the same name in one module yield
                // equal files.
                result.Add(new JavaFile(JavaFileKind.JavaProxy, module, GetProxyNameParts(module, entity.Name)));
            }

            // Java enumeration proxies
            foreach (var enumeration in proxyRepository.GetEnumerations(moduleTypeFilter))
            {
                var module = enumeration.GetModule();
                result.Add(new JavaFile(JavaFileKind.JavaProxy, module, GetProxyNameParts(module, enumeration.Name)));
            }

            // Java constant proxies (one per module)
            foreach (var module in proxyRepository.GetConstants(moduleTypeFilter).Select(c => c.GetModule()).Distinct())
            {
                // Distinct over modules gives one file however many constants a module holds. For
                // module "Shop" the parts are shop, proxies, constants, Constants.
                result.Add(new JavaFile(JavaFileKind.JavaProxy, module, new[] { module.Name.ToLowerInvariant(), "proxies", "constants", "Constants" }));
            }

            // Java microflows proxies (one per module)
            foreach (var module in proxyRepository.GetMicroflows(moduleTypeFilter).Select(c => c.GetModule()).Distinct())
            {
                // This follows the constants rule: one Microflows file per module that has at
                // least one microflow in the proxy repository.
                result.Add(new JavaFile(JavaFileKind.JavaProxy, module, new[] { module.Name.ToLowerInvariant(), "proxies", "microflows", "Microflows" }));
            }

            return result;
        }

        public IEnumerable<FileAndActionName<JavaFile>> CollectFilesByActionName()
        {
            // The query is lazy and always covers all module types; each action file is paired
            // with its action name so callers can map a path back to an action.
            return actionRepository.GetCodeActions(ModuleTypeFilter.All).Select(javaAction =>
           {
               var module = javaAction.GetModule();
               var file = new JavaFile(JavaFileKind.JavaAction, module, javaActionFileInfo.GetActionNameParts(module, javaAction.Name));
               return new FileAndActionName<JavaFile>() { File = file, ActionName = javaAction.Name };
           });
        }

        public void CreateDirectories(ModuleTypeFilter moduleTypeFilter = ModuleTypeFilter.All)
        {
            foreach (var module in project.GetModules(moduleTypeFilter))
            {
                // Make sure the action (and proxies) directories always exist
                fileSystem.CreateDirectory(project.ToAbsolutePath(javaActionFileInfo.GetActionDirectory(module)));
                // The proxies folder is built from the module's action directory, so the action
                // directory is created first on the line above.
                fileSystem.CreateDirectory(project.ToAbsolutePath(GetProxiesDirectory(module)));
            }
        }

        public void WriteFiles(CancellationToken cancellationToken)
        {
            // Only action generation runs inside the unlocker call; proxy generation runs
            // afterwards, outside it.
            protectedModulesUnlocker.Do(false, () => javaActionCodeGenerator.GenerateAll(project, cancellationToken));

            proxiesCodeGenerator.Generate(project);
        }

        #endregion

        private static string[] GetProxyNameParts(IModule module, string name)
        {
            // The module name is lowercased but the element name is kept as written. Module "Shop"
            // with entity "Order" gives shop, proxies, Order.
            return new[] { module.Name.ToLowerInvariant(), "proxies", name };
        }

        private string GetProxiesDirectory(IModule module)
        {
            // Proxies live in a "proxies" subfolder of the module's action directory.
            return Path.Combine(javaActionFileInfo.GetModuleActionDirectory(module), "proxies");
        }
    }
}
