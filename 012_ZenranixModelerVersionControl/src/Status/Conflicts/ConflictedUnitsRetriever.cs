/*
 * Loads one unit from three copies of the project for a conflicted version-control merge: the
 * local project file, plus the base and head files reported by the project's version control
 * system. GetConflictFilePaths asks the version control manager for that system's file-conflict
 * operation. It shows an error dialog and returns false when the operation fails or when either
 * file needs conversion, and in that case Retrieve returns None without loading anything.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Status.Conflicts
{
    [Service]
    internal class ConflictedUnitsRetriever : IConflictedUnitsRetriever
    {
        private readonly IProjectManager projectManager;
        private readonly IVersionControlManager versionControlManager;
        private readonly IDialogs dialogs;
        private readonly IRevConverter converter;

        public ConflictedUnitsRetriever(IProjectManager projectManager, IVersionControlManager versionControlManager,
            IDialogs dialogs, IRevConverter converter)
        {
            this.projectManager = projectManager;
            this.versionControlManager = versionControlManager;
            this.dialogs = dialogs;
            this.converter = converter;
        }

        public Option<(MprUnit basePart, MprUnit headPart, MprUnit merged)> Retrieve(System.Guid unitID)
        {
            // ThrowIfNull turns a missing open project into an exception rather than a None
            // result.
            var projectFilePath = projectManager.Project.ThrowIfNull().FilePath;

            if (!GetConflictFilePaths(projectFilePath, out var baseFilePath, out var headFilePath))
            {
                return Option.None; 
            }

            var mineUnit = MprLoader.LoadUnit(projectFilePath, unitID);
            var baseUnit = MprLoader.LoadUnit(baseFilePath, unitID);
            var incomingUnit = MprLoader.LoadUnit(headFilePath, unitID);
            // The tuple is filled as base first, then the head file's unit, and the unit loaded
            // from the local project file fills the merged slot.
            return (baseUnit, incomingUnit, mineUnit);
        }

        public bool GetConflictFilePaths(string projectFilePath, out string baseFilePath, out string headFilePath)
        {
            var info = versionControlManager.GetProjectVersioningInfo(projectFilePath);
            var operation = versionControlManager.GetOperation<IGetFileConflictInfoOperation>(info.VersionControlSystem);
            var fileConflictInfo = operation.Execute(projectFilePath);
            if (fileConflictInfo.Failed)
            {
                dialogs.Error(fileConflictInfo.ErrorMessage);
                // Empty strings satisfy the out parameters on this failure path, so callers must
                // check the return value.
                baseFilePath = string.Empty;
                headFilePath = string.Empty;
                return false;
            }
            baseFilePath = fileConflictInfo.Value.BaseFilePath;
            headFilePath = fileConflictInfo.Value.HeadFilePath;

            // On this path the out parameters already hold the reported paths, even though false
            // is returned.
            if (converter.IsConversionNeeded(baseFilePath) || converter.IsConversionNeeded(headFilePath))
            {
                dialogs.Error("Cannot show details because the app was converted to a newer version.");
                return false;
            }

            return true;
        }
    }
}
