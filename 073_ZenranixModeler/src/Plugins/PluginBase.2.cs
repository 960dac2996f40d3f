/*
 * Gives each plugin a typed singleton accessor, resolved from the service locator on every read,
 * and no-op project lifecycle hooks to override.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Plugins {
    public abstract class PluginBase<TSelf> : IPlugin where TSelf : PluginBase<TSelf> {
        public static TSelf Instance => ServiceLocator.Resolve<TSelf>();

        protected IModelerCore ModelerCore { get; private set; }

        /// <summary>
        /// ModelerCore is assigned before the overridable Init runs, so overrides can use it; until
        /// then it is null.
        /// </summary>
        void IPlugin.Init(IModelerCore _modelerCore) {
            ModelerCore = _modelerCore;

            Init();
        }

        public virtual void Init() {
        }

        public virtual void HandleProjectOpened(IProject project) {
        }

        public virtual void HandleProjectClosed(IProject project) {
        }

        public virtual void HandleProjectStructureChanged(IProject project) {
        }
    }
}
