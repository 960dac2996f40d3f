/*
 * Base for per-type dependency collectors. GetDependencies seeds a fresh set with the unit's
 * project, its settings and its system text collection, adds the unit itself with full access,
 * then lets the subclass add more through AddDependency. Each call replaces the shared set, so
 * AddDependency only works as intended while CollectDependencies runs. A unit outside any project
 * throws InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebEditors.ModelServer
{
    public abstract class SdkDependencyCollector<T> : ISdkDependencyCollector where T : class, IStorageUnit
    {
        private ISet<(IStorageUnit unit, bool onlyPublic)> dependencies;

        public Type Type => typeof(T);

        public ISet<(IStorageUnit unit, bool onlyPublic)> GetDependencies(IDocument unit)
        {
            var project = unit.GetProject();
            if (project == null) throw new InvalidOperationException("Cannot collect dependencies for unit not in a project");
            dependencies = new System.Collections.Generic.HashSet<(IStorageUnit unit, bool onlyPublic)> {
                (project, false), (project.Settings, false), (project.SystemTextCollection, onlyPublic: false)
            };
            AddDependency(unit, false);
            CollectDependencies(unit as T);
            return dependencies;
        }

        protected abstract void CollectDependencies(T unit);

        protected void AddDependency(IStorageUnit unit, bool onlyPublic)
        {
            if (unit == null) return;
            // A unit appears at most once, and full access wins: adding (u, public) after (u,
            // full) is skipped, and adding full first removes any public entry. Null units are
            // ignored.
            if (onlyPublic && dependencies.Contains((unit, false)))
            {
                return;
            }
            if (!onlyPublic)
            {
                dependencies.Remove((unit, true));
            }
            // We have to re-add it because it might already exist with a different value for onlyPublic
            dependencies.Add((unit, onlyPublic));
            dependencies.AddRange(GetFolders(unit));
        }

        /// <summary>
        /// Yields every enclosing folder up the StorageContainer chain, nearest first, stopping at
        /// the first container that isn't an IFolder; folders always get full access.
        /// </summary>
        private static IEnumerable<(IStorageUnit unit, bool onlyPublic)> GetFolders(IStorageUnit unit)
        {
            var container = unit.StorageContainer;
            while (container is IFolder folder)
            {
                yield return (folder, false);
                container = container.StorageContainer;
            }
        }
    }
}
