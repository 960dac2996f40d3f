/*
 * Service that gives the best-practice bot the modules of the project manager's current project
 * and tells which of them are user modules. Modules of every type are included, from the app store
 * or not. With no project open, an empty list is returned instead of null.
 */
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using System.Collections.Immutable;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils {
    [Service]
    public class BestPracticeBotModuleProvider : IBestPracticeBotModuleProvider {
        private readonly IProjectManager projectManager;
        public BestPracticeBotModuleProvider(IProjectManager projectManager) {
            this.projectManager = projectManager;
        }

        public IReadOnlyList<IModule> GetModules() =>
            projectManager.Project?.GetModules(ModuleTypeFilter.All, appStoreModuleFilter: AppStoreModuleFilter.Both)
            ?? ImmutableArray<IModule>.Empty;

        /// <summary>
        /// Both conditions must hold: a source module that came from the app store is not a user
        /// module.
        /// </summary>
        public bool IsUserModule(IModule module)
        {
            return module.Type == ModuleType.Source && !module.FromAppStore;
        }
    }
}
