// A native (npm) dependency of the app's native widgets and JavaScript actions, by name, with the
// versions its users ask for; written from its caller, NativeDependenciesCollector.
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.WebUI.DependencyManagement
{
    /// <summary>
    /// One dependency name and every (version, source) pair that asks for it.
    /// </summary>
    public sealed class Dependency
    {
        public Dependency(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>
        /// Every source that depends on this name, with the version it asks for; repeats stay.
        /// </summary>
        public IList<(string Version, DependencySource DependencySource)> UsedBy { get; } =
            new List<(string Version, DependencySource DependencySource)>();

        /// <summary>
        /// True when the users ask for more than one version.
        /// </summary>
        public bool HasConflicts => UsedBy.Select(u => u.Version).Distinct().Count() > 1;

        /// <summary>
        /// The version all users agree on; only meaningful when there are no conflicts.
        /// </summary>
        public string GetSingleVersion()
        {
            return UsedBy.Select(u => u.Version).FirstOrDefault();
        }
    }
}
