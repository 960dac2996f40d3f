using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    public class ProjectRefresher : IProjectRefresher
    {
        private readonly IMprRepository mprRepository;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IDatabaseManager databaseManager;

        public ProjectRefresher(IMprRepository mprRepository, IGuiThreadExecutor guiThreadExecutor, IDatabaseManager databaseManager)
        {
            this.mprRepository = mprRepository;
            this.guiThreadExecutor = guiThreadExecutor;
            this.databaseManager = databaseManager;
        }

        /// <summary>
        /// Loads the mpr on the calling thread so that the application state is set correctly after
        /// a version control operation.
        /// </summary>
        public MprInfo LoadMprInfo(IProject project, IProgressInfo info)
        {
            //This function is used to load the mpr as soon as possible
            //as many subscribers are not aware of the existence of the 'BackgroundLoading' application state.
            //So we have to make sure the mpr info is loaded on the same thread the ProcessAfterVersionControlOperation function was called from so the state is correctly set
            //If this is not done, it will result in the 'Back' button being visible after a remote only version control operation
            //RequestMergeTransformer.CreateMergeRequest is a prime example of a sideffect module failing to function properly because of this
            return this.mprRepository.LoadMpr(project.FilePath, info, false);
        }

        /// <summary>
        /// Refreshes a project the cheapest way possible.
        /// This function can be called from a background thread
        /// </summary>
        public void RefreshProject(MprInfo outdatedMprInfo, IProject outdatedProject, IProgressInfo info)
        {
            // Units that are unchanged are reused, and only units that changed are reloaded from
            // the database.
            var (knownUnits, outdatedIds) = this.DetermineKnownUnits(outdatedMprInfo, outdatedProject);
            this.databaseManager.Do(outdatedProject.FilePath, db => db.Load<Project>(info, knownUnits, true));

            var refreshedDocuments =
                outdatedProject.GetAllStorageObjects<IDocument>().Where(document => outdatedIds.Contains(document.ID));

            // Document-change events are raised on the GUI thread, because this method may run on
            // a background thread.
            this.guiThreadExecutor.Execute(() =>
                outdatedProject.RaiseDocumentContentsChanged(refreshedDocuments, false));
        }

        /// <summary>
        /// Example: a unit present in both mpr infos and equal on both sides is reused. A unit that
        /// was changed, added on one side or removed on the other is marked outdated. A unit
        /// missing from both sides is ignored. Units that appear only in the new mpr are not
        /// visited.
        /// </summary>
        private (Dictionary<Guid, IStorageUnit>, ISet<Guid>) DetermineKnownUnits(MprInfo outdatedMprInfo, IProject outdatedProject)
        {
            var knownUnits = new Dictionary<Guid, IStorageUnit>();
            var outdatedIds = new HashSet<Guid>();

            var oudatestUnits = ProjectUtil.BuildUnitDictionary(outdatedProject);
            var newMprInfo = this.mprRepository.LoadMpr(outdatedProject.FilePath, null, false);

            foreach (var unitInfo in outdatedMprInfo.Units.Values)
            {
                var newUnitInfo = newMprInfo.Units.GetOrDefault(unitInfo.UnitID);
                var unit = oudatestUnits.GetOrDefault(unitInfo.UnitID);
                if (newUnitInfo is not null && unit is not null && newUnitInfo.IsEqual(unitInfo))
                {
                    knownUnits.Add(unitInfo.UnitID, unit);
                }
                else if (newUnitInfo is not null || unit is not null)
                {
                    // At least one side is non-null here, so this fallback never dereferences
                    // null.
                    outdatedIds.Add(newUnitInfo?.UnitID ?? unit.ID);
                }
            }
            
            // The project itself is always reused, with an entry keyed by its own ID.
            knownUnits[outdatedProject.ID] = outdatedProject;
            return (knownUnits, outdatedIds);
        }
    }
}
