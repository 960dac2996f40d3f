/*
 * Lists a module's included jar dependencies as Gradle-formatted strings. The list is sorted, and
 * duplicates are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Deployment.Jdm;

public static class ModuleExtensionMethods
{
    public static IList<string> ModuleDependencies(this IModule module)
    {
        var dependencyList = module.ModuleSettings.JarDependencies
            .Where(d => d.IsIncluded)
            .Select(d => d.FormatForGradle())
            .ToList();
        // Sorting makes the result independent of the order in which the dependencies appear in
        // the module settings.
        dependencyList.Sort();
        return dependencyList;
    }
}
