/*
 * Lets callers swap in a substitute project tree for the current async flow. While it is active,
 * storage units' container lookups and container changes are answered from, and recorded in, a
 * private unit-to-container map instead of the real model. Do holds that map in an AsyncLocal. The
 * map is filled from the given project, or left empty for null, and is cleared again when the
 * action ends. ShallowCloneProject copies a project under an empty override, and ReplaceUnit and
 * MakeShallowClone only run while some override is active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using static Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects
{
    /// <summary>
    /// The override lives in one AsyncLocal slot, so it applies to the calling flow and to async
    /// work that inherits that flow's context, while other flows keep seeing the real structure.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "")]
    public static class ProjectStructureManager
    {
        /// <summary>
        /// Holds the map for one active override; the dictionary stays mutable and is written by
        /// SetUnitContainer and ReplaceUnit while the override lasts.
        /// </summary>
        private class ProjectOverrideInfo
        {
            public ProjectOverrideInfo(Dictionary<IStorageUnit, IStorageUnit> unitToContainer)
            {
                UnitToContainer = unitToContainer;
            }

            public Dictionary<IStorageUnit, IStorageUnit> UnitToContainer { get; }
        }

        /// <summary>
        /// Stands in for a design-time protected module inside a cloned project: every member reads
        /// or writes the wrapped module, except ImplementationModule once SetImplementationModule
        /// has given it a module.
        /// </summary>
        private class ProtectedModuleWrapper : IProtectedModule
        {
            private readonly IProtectedModule designTimeProtectedModule;
            private Module clonedImplementationModule;

            public ProtectedModuleWrapper(IProtectedModule designTimeProtectedModule)
            {
                this.designTimeProtectedModule = designTimeProtectedModule;
            }

            public IProject Container
            {
                get => designTimeProtectedModule.Container;
                // Writes through to the wrapped module, so assigning a container on the wrapper
                // also changes the design-time module's container.
                set => designTimeProtectedModule.Container = value;
            }

            /// <summary>
            /// Before SetImplementationModule is called this is the wrapped module's own result;
            /// afterwards it is a success holding the given module.
            /// </summary>
            public Result<Module> ImplementationModule =>
                clonedImplementationModule != null
                    ? Result.Success(clonedImplementationModule)
                    : designTimeProtectedModule.ImplementationModule;

            public Module ApiModule => designTimeProtectedModule.ApiModule;

            public string PackageFileName => designTimeProtectedModule.PackageFileName;

            public IEnumerable<string> PackageFiles => designTimeProtectedModule.PackageFiles;

            public string ProtectedModulePath => designTimeProtectedModule.ProtectedModulePath;

            public DateTime PackageLastModifiedUtc => designTimeProtectedModule.PackageLastModifiedUtc;

            public Option<(string, string)> Extension => designTimeProtectedModule.Extension;

            public void Check(IProblems problems)
            {
                designTimeProtectedModule.Check(problems);
            }

            public void SetImplementationModule(Module module)
            {
                clonedImplementationModule = module;
            }
        }

        private static readonly AsyncLocal<ProjectOverrideInfo> currentProjectOverride = new AsyncLocal<ProjectOverrideInfo>();

        /// <summary>
        /// Overrides the project structure during the execution of the specified action.
        /// All Get*[Parent|Container|Units|Modules|...] calls will be redirected to the specified project structure instead of the actual project structure.
        /// </summary>
        public static void DoWithOverride(IProject projectOverride, [InstantHandle] Action action)
        {
            if (!ProtectedModules.ProtectedModulesUnlocker.IsUnlocked)
            {
                throw new InvalidOperationException("Protected modules must be unlocked when overriding the project structure");
            }
            // DoWithOverride discards what Do returns, so the lambda returns a value only to fit
            // Func<T>.
            Do(projectOverride,
               () => {
                   action();
                   return 42;
               });
        }

        private static T Do<T>(IProject projectOverride, [InstantHandle] Func<T> action)
        {
            var prevProjectOverride = currentProjectOverride.Value;
            // Any override already set in this flow, including one from a running
            // ShallowCloneProject, is rejected before anything changes.
            if (prevProjectOverride != null)
            {
                throw new InvalidOperationException("nested calls to DoWithOverride are not allowed");
            }
            try
            {
                // Keys are compared by PointerEqualityComparer, not by the units' own equality. A
                // null projectOverride leaves the map empty, so lookups fall back to the caller's
                // default until SetUnitContainer or ReplaceUnit adds entries.
                var unitToContainer = new Dictionary<IStorageUnit, IStorageUnit>(new PointerEqualityComparer<IStorageUnit>());
                if (projectOverride != null)
                {
                    CollectUnitContainers(projectOverride, unitToContainer);
                }
                currentProjectOverride.Value = new ProjectOverrideInfo(unitToContainer);

                return action();
            }
            finally
            {
                // Restores the previous value, which the check above forces to be null, so the
                // override ends even when collection or the action throws; entries made during the
                // action go with the map.
                currentProjectOverride.Value = prevProjectOverride;
            }
        }

        /// <summary>
        /// Gets the parent of the specified object
        /// </summary>
        internal static IStorageUnit GetUnitContainer(IStorageUnit containee, IStorageUnit defaultContainer)
        {
            // Example: while an override maps unit U to container C, GetUnitContainer(U, D)
            // returns C; for a unit absent from the map, or with no override, it returns D.
            var projectOverride = currentProjectOverride.Value;
            if (projectOverride == null)
                return defaultContainer;

            return projectOverride.UnitToContainer.TryGetValue(containee, out var container)
                ? container
                : defaultContainer;
        }

        /// <summary>
        /// Sets the parent of the specified object without modifying the container
        /// </summary>
        internal static void SetUnitContainer(IStorageUnit unit, IStorageUnit container, Action defaultSetter)
        {
            // With an override active the real setter is not called: the new container is only
            // recorded in the map and is gone once the override ends.
            var projectOverride = currentProjectOverride.Value;
            if (projectOverride == null)
            {
                defaultSetter();
                return;
            }

            projectOverride.UnitToContainer[unit] = container;
        }

        private static void CollectUnitContainers(IProject projectOverride, Dictionary<IStorageUnit, IStorageUnit> unitToContainer)
        {
            unitToContainer.Clear();
            CollectUnitContainersRecursive(projectOverride, unitToContainer);

            // In some tests there are modules that do not belong to a container
            // When (Set)GetContainer is called we should do our best to return something reasonable
            // We solve this by associating those modules as belonging to the project override container
            foreach (var module in projectOverride.GetModules(ModuleTypeFilter.All)
                                                  .Where(x => !unitToContainer.ContainsKey(x)))
            {
                unitToContainer[module] = projectOverride;
                CollectUnitContainersRecursive(module, unitToContainer);
            }
        }

        /// <summary>
        /// Walks depth first through each unit's Units properties, mapping every child to the unit
        /// it was found under; a unit reached twice keeps the last container written.
        /// </summary>
        private static void CollectUnitContainersRecursive(IStorageUnit currentContainer, Dictionary<IStorageUnit, IStorageUnit> unitToContainer)
        {
            foreach (var child in GetDirectChildUnits(Database.TypeCache.GetCachedType(currentContainer.GetType()), currentContainer))
            {
                unitToContainer[child] = currentContainer;
                CollectUnitContainersRecursive(child, unitToContainer);
            }
        }

        /// <summary>
        /// Flattens the children of every Units property across all storage moments; the Cast
        /// throws during enumeration if a child is not an IStorageUnit.
        /// </summary>
        private static IEnumerable<IStorageUnit> GetDirectChildUnits(ICachedType containerType, IStorageUnit container)
        {
            return containerType.GetProperties(StoragePropertyType.Units, StorageMoment.All, true)
                                .SelectMany(unitProp => unitProp.GetChildren(container))
                                .Cast<IStorageUnit>();
        }

        /// <summary>
        /// Shallow clones a project
        /// </summary>
        public static IProject ShallowCloneProject(IProject project)
        {
            // Runs under an empty override, so container changes made while cloning land in a map
            // that is dropped afterwards instead of reaching the source project's units.
            return Do(
                null,
                () => {
                    var projectClone = MakeShallowClone(project, null, typeof(IStorageUnit));
                    
                    ((IProjectInternal)projectClone).SetSystemModule((Module)project.GetSystemModule());
                    // Protected modules whose API module is a solution module are left out; each
                    // other one is added as a ProtectedModuleWrapper, the type
                    // ReplaceProtectedModule searches for.
                    foreach (var protectedModule in project.GetProtectedModules().Where(pm => !pm.ApiModule.IsSolutionModule))
                    {
                        projectClone.AddProtectedModule(new ProtectedModuleWrapper(protectedModule));
                    }
                    projectClone.DeploymentID = project.DeploymentID;
                    projectClone.FilePath = project.FilePath;
                    projectClone.ModelVersion = project.ModelVersion;
                    projectClone.ModelDescription = project.ModelDescription;
                    projectClone.SprintrProjectName = project.SprintrProjectName;
                    return projectClone;
                });
        }

        /// <summary>
        /// Replaces a unit in a container with another unit.
        /// </summary>
        /// <param name="container">The container with the unit</param>
        /// <param name="unit">The unit to replace</param>
        /// <param name="replacement">The replacement for the unit</param>
        /// <param name="checkDetachedContainer">
        /// When the container is missing or the unit is not found then check
        /// if the unit has a container in the override and validate the callback argument
        /// </param>
        public static void ReplaceUnit(IStorageUnit container, IStorageUnit unit, IStorageUnit replacement,
                                       Func<Guid, bool> checkDetachedContainer = null)
        {
            var projectOverride = currentProjectOverride.Value;
            if (projectOverride == null)
            {
                throw new InvalidOperationException("Cannot replace unit when project structure is not overridden");
            }

            var unitToContainer = projectOverride.UnitToContainer;

            // With a null container nothing is searched or swapped; only the map entries below are
            // written, and the replacement maps to null.
            if (container != null)
            {
                // A protected module of a project is swapped inside its ProtectedModuleWrapper
                // rather than in the project's Units properties; the replacement must then be a
                // Module, or the cast throws.
                if (container is IProject project
                    && unit is IModule module
                    && module.Type == ModuleType.Protected)
                {
                    ReplaceProtectedModule(project, module, (Module)replacement);
                }
                else
                {
                    ReplaceUnitInContainer(container, unit, replacement, checkDetachedContainer);
                }
            }

            // Only the replacement and its direct children are remapped; deeper descendants keep
            // whatever entries they had, and the replaced unit's entry stays in the map.
            unitToContainer[replacement] = container;
            foreach (var child in GetDirectChildUnits(Database.TypeCache.GetCachedType(replacement.GetType()), replacement))
            {
                unitToContainer[child] = replacement;
            }
        }

        /// <summary>
        /// Finds the wrapper whose current implementation module is the unit being replaced, points
        /// it at the clone and links the clone back to the wrapper. A wrapper that was already
        /// given a clone no longer matches the original unit.
        /// </summary>
        private static void ReplaceProtectedModule(IProject project, IModule module, Module implementationModuleClone)
        {
            var clonedPm = project.GetProtectedModules(false).OfType<ProtectedModuleWrapper>().FirstOrDefault(x => x.ImplementationModule.Value == module);
            if (clonedPm == null)
                throw new InvalidOperationException($"Protected module wrapper for '{module.Name}' not found in cloned project");

            clonedPm.SetImplementationModule(implementationModuleClone);
            // need to set it here because the protected module wrapper might be accessed before the rest of
            // the module is deep cloned
            implementationModuleClone.Type = ModuleType.Protected;
            implementationModuleClone.ProtectedModule = clonedPm;
        }

        /// <summary>
        /// Searches the container's Units properties in order and swaps only the first occurrence.
        /// List properties are searched with IndexOf and written by index, while single-valued ones
        /// are compared by reference. Example: for a list holding [A, B], replacing B with B' sets
        /// index 1 and stops.
        /// </summary>
        private static void ReplaceUnitInContainer(IStorageUnit container, IStorageUnit unit, IStorageUnit replacement, Func<Guid, bool> checkDetachedContainer)
        {
            var containerType = Database.TypeCache.GetCachedType(container.GetType());

            var replaced = false;
            foreach (var unitProp in containerType.GetProperties(StoragePropertyType.Units, StorageMoment.All, true))
            {
                if (unitProp.IsList)
                {
                    var childList = (IList)unitProp.Property.GetValue(container);
                    var i = childList.IndexOf(unit);
                    if (i < 0)
                        continue;
                    childList[i] = replacement;
                    replaced = true;
                    break;
                }

                if (unitProp.Property.GetValue(container) == unit)
                {
                    unitProp.Property.SetValue(container, replacement);
                    replaced = true;
                    break;
                }
            }

            // When nothing matched, the callback gets the unit's ID; a true result accepts the
            // miss, while no callback or a false result throws.
            if (!replaced && (checkDetachedContainer is null || !checkDetachedContainer(unit.ID)))
                throw new InvalidOperationException($"Unit of type {unit.GetType().FullName} not found in container of type {container.GetType().FullName}");
        }

        /// <summary>
        /// Shallow clones the src object to the specified destination object
        /// All properties will be copied using reference to elements
        /// Prerequisites: Call only when DoWithOverride is active, the project structure changes during shallow clone will be lost
        /// </summary>
        public static T MakeShallowClone<T>(T src, IStorageUnit dstContainer, Type dstContainerType) where T : IStorageUnit
        {
            // Any active override is enough here; the clone itself comes from Cloner with the
            // shared type cache.
            var projectOverride = currentProjectOverride.Value;
            if (projectOverride == null)
                throw new InvalidOperationException("Cannot make shallow clones when project structure is not overridden");
            return (T)new Cloner(Database.TypeCache).ShallowClone(src, dstContainer, dstContainerType);
        }
    }
}
