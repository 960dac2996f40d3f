using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins.FindDialog;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Common;
namespace Zenranix.Modeler.Projects
{
    /// <summary>
    /// Extension helpers on IProject and ISprintrProject for listing documents, collecting
    /// interface texts and resolving project paths.
    /// </summary>
    public static class ProjectUtil
    {
        internal const string CACHE_DIRECTORY_NAME = ".zenranix-cache";

        /// <summary> Returns all named documents (Microflows, entities etc.) in the project. </summary>
        /// <param name="project">The project containing the documents.</param>
        /// <param name="includeSystem">Optional. Pass 'true' to include all documents of system modules</param>
        /// <param name="includeExcludedDocuments">Optional. Pass 'true' to include all documents of excluded modules</param>
        public static IEnumerable<T> GetDocuments<T>(this IProject project, bool includeSystem = false, bool includeExcludedDocuments = false)
            where T : INamedDocument
        {
            // System modules are left out unless includeSystem is set; Marketplace and user
            // modules are always searched.
            ModuleCategory options = includeSystem ? ModuleCategory.SystemAndAppStoreAndUser : ModuleCategory.AppStoreAndUser;
            return project.GetModules(options).SelectMany(m => m.GetDocuments<T>(includeExcludedDocuments));
        }

        /// <summary>
        /// Post process the project model. This should be called after the project model has been updated with
        /// new data. For example after importing an mpr or after applying model changes received from a collaboration session.
        /// </summary>
        public static void PostprocessProject([NotNull] this IProject project)
        {
            // The resolve cache is on only for the postprocessing pass. The finally block turns it
            // off even when Postprocess throws, so no later caller finds it still enabled.
            ResolveCache.Instance.Enable();
            try
            {
                new Postprocessor().Postprocess(project);
            }
            finally
            {
                ResolveCache.Instance.Disable();
            }
        }

        /// <summary>
        /// This function iterates over all storage units in the project
        /// to collect user interface texts in those models. The storage units
        /// that are iterated include the modules selected by includeNonEditableModules.
        /// Also included are all project documents that contain texts like
        /// message definitions and navigation profiles.
        /// </summary>
        public static TextOccurrences CollectTexts(this IProject project, bool includeNonEditableModules)
        {
            var result = new TextOccurrences();
            // Every unit gets a call with the same result object, so texts from all project
            // documents and modules build up in one TextOccurrences.
            foreach (var storageUnit in project.GetTextContainers(includeNonEditableModules))
            {
                TextProviderUtil.CollectTexts(storageUnit, result);
            }
            return result;
        }

        /// <summary>
        /// Gets the storage units in the project that may contain user interface texts
        /// which should be translated. This method does not iterate inside the storage
        /// units, so it is of no use if you just needed all texts in the project. This is
        /// primarily useful for an UI which needs to track modifications of texts.
        /// </summary>
        private static IEnumerable<IStorageUnit> GetTextContainers(this IProject project, bool includeNonEditableModules)
        {
            // project documents
            foreach (var document in project.ProjectDocuments.Where(d => d.Type.HasUserInterfaceTexts))
            {
                yield return document;
            }

            // modules
            ModuleCategory category = includeNonEditableModules ? ModuleCategory.SystemAndAppStoreAndUser : ModuleCategory.AppStoreAndUser;
            // Project documents are yielded before modules. The sequence is lazy, so the module
            // list is read only once the document part has been used up.
            foreach (var module in project.GetModules(category))
            {
                yield return module;
            }
        }

        public static string GetZenranixCachePath(this IProject project)
        {
            // The cache folder sits directly inside the project directory, for example
            // "<ProjectDir>\.zenranix-cache".
            return Path.Combine(project.ProjectDir, ProjectUtil.CACHE_DIRECTORY_NAME);
        }

        public static IList<UserRoleIdentifier> ComputeAllowedUserRoles(this IProject project, IEnumerable<ModuleRoleIdentifier> moduleRoleIds)
        {
            return project.Security.ComputeAllowedUserRoles(moduleRoleIds);
        }

        public static bool IsCollaborationEnabled(this ISprintrProject sprintrProject)
        {
            var feature = sprintrProject.GetFeature<SprintrConnector.Features.CollaborationFeature>();
            // Returns false both when the project has no collaboration feature and when the
            // feature is present but turned off.
            return feature?.IsEnabled ?? false;
        }

        /// <summary>
        /// Returns a dictionary containing all storage units in the project by their IDs.
        /// </summary>
        public static Dictionary<Guid, IStorageUnit> BuildUnitDictionary(this IProject project)
        {
            // ToDictionary throws if two storage units share an ID, so IDs must be unique across
            // the whole project.
            return project.GetAllStorageObjects<IStorageUnit>().ToDictionary(unit => unit.ID);
        }
    }
}
