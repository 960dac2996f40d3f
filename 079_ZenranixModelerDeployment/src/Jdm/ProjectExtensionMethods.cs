/*
 * Lists the included jar dependencies of every module in the project as Gradle-formatted strings,
 * across all module types and both app-store filter values. The combined list is sorted, and a
 * dependency shared by several modules appears once per module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Deployment.Jdm;

public static class ProjectExtensionMethods
{
    public static IList<string> ModuleDependencies(this IProject project)
    {
        var dependencyList = project.GetModules(ModuleTypeFilter.All, AppStoreModuleFilter.Both)
            .SelectMany(m => m.ModuleSettings.JarDependencies)
            .Where(d => d.IsIncluded)
            .Select(d => d.FormatForGradle())
            .ToList();
        dependencyList.Sort();
        return dependencyList;
    }
}
