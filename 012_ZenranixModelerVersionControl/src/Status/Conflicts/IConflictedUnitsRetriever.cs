/*
 * Retrieves the base, head and merged versions of a conflicted unit, and finds the base and head
 * file paths for a project file.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage.Mpr;
using System;

namespace Zenranix.Modeler.VersionControl.Status.Conflicts
{
    public interface IConflictedUnitsRetriever
    {
        Option<(MprUnit basePart, MprUnit headPart, MprUnit merged)> Retrieve(Guid unitID);
        bool GetConflictFilePaths(string projectFilePath, out string baseFilePath, out string headFilePath);
    }
}
