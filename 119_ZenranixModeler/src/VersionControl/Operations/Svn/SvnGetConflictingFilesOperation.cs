/*
 * Finds the conflicted files in a project that need a user's decision and resolves the rest
 * automatically. Execute reads the working copy changes, skips the project file itself, and checks
 * each conflicted item with CanResolveConflictedFile. Items that pass are marked resolved through
 * the mark-as-resolved operation; the full paths of the others are returned. The first
 * VersionControlException stops the loop, drops the paths collected so far and returns an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Operations.Svn;

[Service]
internal class SvnGetConflictingFilesOperation : IGetConflictingFilesOperation
{
    private readonly ISvnConnector svnConnector;
    private readonly ISvnExceptionHandler svnExceptionHandler;
    private readonly ISvnMarkConflictAsResolvedOperation markConflictAsResolvedOperation;

    public SvnGetConflictingFilesOperation(ISvnConnector svnConnector,
                                           ISvnExceptionHandler svnExceptionHandler,
                                           ISvnMarkConflictAsResolvedOperation markConflictAsResolvedOperation)
    {
        this.svnConnector = svnConnector;
        this.svnExceptionHandler = svnExceptionHandler;
        this.markConflictAsResolvedOperation = markConflictAsResolvedOperation;
    }

    public (Type, VersionControlSystem) Signature => (typeof(IGetConflictingFilesOperation), VersionControlSystem.Svn);

    public Result<IReadOnlyList<string>, VersionControlError> Execute(ICheckConflictState state)
    {
        try
        {
            var conflictingFilesPath = new List<string>();
            // The project file is left out by a case-insensitive comparison of full paths.
            foreach (Change conflicted in svnConnector
                                          .GetChanges(state.ProjectDirectory)
                                          .Where(s => s.Conflicted &&
                                                      !state.ProjectFilePath.EqualsIgnoreCase(s.FullPath)))
            {
                // Resolving uses the change's Path, while the returned list holds FullPath.
                if (CanResolveConflictedFile(conflicted.Path, state))
                {
                    ((IMarkConflictAsResolvedOperation)markConflictAsResolvedOperation).Execute(conflicted.Path).ThrowIfFailed();
                }
                else
                {
                    conflictingFilesPath.Add(conflicted.FullPath);
                }
            }

            return NewResult.Ok<IReadOnlyList<string>>(conflictingFilesPath);
        }
        catch (VersionControlException e)
        {
            return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(e));
        }
    }

    /// <summary>
    /// Returns true for auto-mergeable files. Otherwise it needs a tree conflict whose file or
    /// directory node kind is the same on both sides and that CheckConflictStateUtil accepts.
    /// </summary>
    private bool CanResolveConflictedFile(string filePath, ICheckConflictState state)
    {
        // An auto-mergeable file is accepted before any SVN info is read, so it needs no tree
        // conflict data.
        if (RevUtil.IsAutoMergableFile(state.ProjectDirectory, filePath))
        {
            return true;
        }

        // Without tree conflict info, or without a right-hand source, nothing can be compared, so
        // the conflict is left for the user.
        SvnConflictData treeConflict = svnConnector.GetInfo(filePath).TreeConflict;
        if (treeConflict == null || treeConflict.RightSource == null)
        {
            return false;
        }

        // A node whose kind differs between sides, such as a file on one side and a directory on
        // the other, is not resolved automatically.
        if (treeConflict.NodeKind != treeConflict.RightSource.NodeKind)
        {
            return false;
        }

        SvnNodeKind nodeKind = treeConflict.NodeKind;
        // Only file and directory nodes go on; any other kind is rejected.
        if (nodeKind != SvnNodeKind.File && nodeKind != SvnNodeKind.Directory)
        {
            return false;
        }

        // The last check also receives whether the node is a file.
        if (!CheckConflictStateUtil.IsTreeConflictResolvable(state, treeConflict.FullPath, treeConflict.NodeKind == SvnNodeKind.File))
        {
            return false;
        }

        return true;
    }
}
