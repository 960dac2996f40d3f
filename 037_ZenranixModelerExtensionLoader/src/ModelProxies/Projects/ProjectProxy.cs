/*
 * Read-only extension view of the open project: its id, name, directory and modules. Its container
 * is null, so it sits at the top of the proxy hierarchy. It has no setters, so it never touches a
 * transaction.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Extension.Model;
using Zenranix.Modeler.Extension.Model.Projects;
using Zenranix.Modeler.Storage;
using Project = Zenranix.Modeler.Projects.Project;

namespace Zenranix.Modeler.Extension.Loader.ModelProxies.Projects
{
    internal class ProjectProxy : IProxy, IProject
    {
        private readonly Project original;
        private readonly ProxyCache proxyCache;

        public ProjectProxy(Project original, ProxyCache proxyCache)
        {
            this.original = original;
            this.proxyCache = proxyCache;
        }

        IStorageObject IProxy.Original => original;

        public string Id => original.ID.ToString();
        public IAbstractUnit Container => null;

        public string Name => original.Name;
        public string DirectoryPath => original.ProjectDir;

        public IEnumerable<IModule> GetModules()
        {
            // Modules of every type are included, each wrapped through the shared ProxyCache.
            return original.GetModules(Zenranix.Modeler.Projects.ModuleTypeFilter.All).Select(m => m.ProxyAs<IModule>(proxyCache));
        }
    }
}
