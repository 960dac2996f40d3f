using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using static Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Projects
{
    public static partial class ProjectUtil
    {
        /// <summary>
        /// Post process the project model after it has been updated with new data (an imported mpr,
        /// changes applied from elsewhere).
        /// </summary>
        public static void PostprocessProject(this IProject project) => Postprocessing.Postprocessor.PostprocessProjectStatic(project);

        public static IEnumerable<T> GetDocuments<T>(this IProject project, ModuleTypeFilter moduleTypeFilter, 
            AppStoreModuleFilter appStoreModuleFilter = AppStoreModuleFilter.Both,
            bool includeExcludedDocuments = false) where T : INamedDocument
        {
            return project.GetModules(moduleTypeFilter, appStoreModuleFilter).SelectMany(m => m.GetDocuments<T>(includeExcludedDocuments));
        }

        /// <summary>
        /// The older form its callers use: the documents of the App Store and user modules, and of the
        /// system modules when includeSystem is set.
        /// </summary>
        public static IEnumerable<T> GetDocuments<T>(this IProject project, bool includeSystem = false, bool includeExcludedDocuments = false)
            where T : INamedDocument
        {
            var options = includeSystem ? ModuleCategory.SystemAndAppStoreAndUser : ModuleCategory.AppStoreAndUser;
            return project.GetModules(options).SelectMany(m => m.GetDocuments<T>(includeExcludedDocuments));
        }

        public static TextOccurrences CollectTexts(this IProject project, bool includeNonEditableModules)
        {
            // False limits collection to source modules; true adds protected and system modules.
            var moduleTypeFilter = includeNonEditableModules
                ? ModuleTypeFilter.SourceOrProtected | ModuleTypeFilter.System
                : ModuleTypeFilter.Source;
            var texts = new TextOccurrences(null);
            // Project documents with user interface texts come first, then modules in their
            // ordered sequence; texts are collected in this order.
            var providers = project.ProjectDocuments
                .Where(d => d.Type.HasUserInterfaceTexts)
                .Concat<IStorageUnit>(project.GetOrderedModules(moduleTypeFilter));
            foreach (var provider in providers)
            {
                TextProviderUtil.CollectTexts(provider, texts);
            }

            return texts;
        }

        public static IList<UserRoleIdentifier> ComputeAllowedUserRoles(this IProject project, IEnumerable<ModuleRoleIdentifier> moduleRoleIds)
        {
            return project.Security.ComputeAllowedUserRoles(moduleRoleIds);
        }

        public static Dictionary<Guid, IStorageUnit> BuildUnitDictionary(this IProject project)
        {
            // ToDictionary throws if two units share an ID.
            return project.GetAllStorageObjects<IStorageUnit>().ToDictionary(unit => unit.ID);
        }

        /// <summary>
        /// False when the project has no BiDi feature; a feature at its end of life still counts.
        /// </summary>
        public static bool IsBiDiEnabled(this SprintrConnector.ISprintrProject sprintrProject)
        {
            return sprintrProject.GetFeature<SprintrConnector.Features.BiDiFeature>()?.IsEnabled ?? false;
        }

        /// <summary>
        /// False both when the project has no collaboration feature and when it is turned off.
        /// </summary>
        public static bool IsCollaborationEnabled(this SprintrConnector.ISprintrProject sprintrProject)
        {
            return sprintrProject.GetFeature<SprintrConnector.Features.CollaborationFeature>()?.IsEnabled ?? false;
        }

        public static string ToAbsolutePath(this IProject project, string relativePath)
        {
            // Path.Combine returns relativePath unchanged when it is already rooted.
            return Path.Combine(project.ProjectDir, relativePath);
        }
    }
}
