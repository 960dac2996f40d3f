/*
 * Forwards initialization and project open, close and structure-change events to every registered
 * plugin, one after another in enumeration order, and reports which assemblies the plugins come
 * from.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Plugins {
    [Service]
    public class PluginManager : IPluginManager {
        private readonly IEnumerable<IPlugin> plugins;

        public PluginManager(IEnumerable<IPlugin> plugins) {
            this.plugins = plugins;
        }

        public void Init(IModelerCore modelerCore) {
            foreach (var p in plugins) {
                p.Init(modelerCore);
            }
        }

        public void HandleProjectOpened(IProject project) {
            foreach (var p in plugins) {
                p.HandleProjectOpened(project);
            }
        }

        public void HandleProjectClosed(IProject project) {
            foreach (var p in plugins) {
                p.HandleProjectClosed(project);
            }
        }

        public void HandleProjectStructureChanged(IProject project) {
            foreach (var p in plugins) {
                p.HandleProjectStructureChanged(project);
            }
        }

        /// <summary>
        /// Combines the executing assembly with each plugin's assembly into a set, so several
        /// plugins from one assembly, or from this one, add it only once.
        /// </summary>
        public HashSet<Assembly> GetStorageAssemblies() => EnumerableUtil.ToSet(
             new[] {Assembly.GetExecutingAssembly()}
                .Concat(plugins.Select(p => p.GetType().Assembly)));
    }
}
