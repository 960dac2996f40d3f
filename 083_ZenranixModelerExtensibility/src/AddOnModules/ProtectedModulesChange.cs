/*
 * Groups the protected modules added, modified and removed in one change with the project they
 * belong to.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProtectedModules;

namespace Zenranix.Modeler.Extensibility.AddOnModules;

/// <summary>
/// Record equality compares the lists by reference, not by their contents.
/// </summary>
public record ProtectedModulesChange(
    List<IProtectedModule> AddedModules,
    List<IProtectedModule> ModifiedModules,
    List<IProtectedModule> RemovedModules,
    IProject Project);
