/*
 * Inspects a project directory's working copy for local and remote changes, and when the server
 * has newer items it updates the directory before it reports. CheckWorkingCopy lists the changes
 * from the connector, including the remote-update state, and requires at least one change and no
 * conflicts. If any item is remote-updated, it calls TryUpdateProjectDirectory, which replaces the
 * caller's list through its ref parameter. Execute maps the list and flag into a
 * WorkingCopyCheckResult and passes errors through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using VersionControlError = Zenranix.Modeler.VersionControl.Api.Operations.Errors.VersionControlError;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
	/// <summary>
	/// Operation to check the working copy for changes to download from upstream (stored on server) or changes to commit to upstream.
	/// </summary>
	[Service]
	internal class SvnCheckWorkingCopyOperation : ICheckWorkingCopyOperation
	{
		private readonly ISvnConnector svnConnector;
		private readonly ISvnExceptionHandler svnExceptionHandler;

		public SvnCheckWorkingCopyOperation(ISvnConnector svnConnector, ISvnExceptionHandler svnExceptionHandler)
		{
			this.svnConnector = svnConnector;
			this.svnExceptionHandler = svnExceptionHandler;
		}

		public (Type, VersionControlSystem) Signature => (typeof(ICheckWorkingCopyOperation), VersionControlSystem.Svn);

		public Result<WorkingCopyCheckResult, VersionControlError> Execute(string projectDirectory)
		{
			// Only the Ok branch is mapped: each Change becomes a FileChange, and the third
			// constructor argument is false on this path.
			return ResultOkErrorUtil.Map(CheckWorkingCopy(projectDirectory), ok =>
			{
				var (changes, revisionChaned) = ok;
				return new WorkingCopyCheckResult(
					changes.Select(FileChange.FromChange).ToList(),
					revisionChaned,
					false);
			});
		}

		private Result<(ICollection<Change>, bool), VersionControlError> CheckWorkingCopy(string projectDirectory)
		{
			try
			{
				ICollection<Change> changes = svnConnector.GetChanges(projectDirectory, checkForRemoteUpdates: true, getIgnoredIfOnlyChange:false);

				// If this gives an error the subsequent operations will not be performed;
				if (EnsureChangesAndNoConflicts(changes).IsError(out var error))
				{
					return NewResult.Error(error);
				}

				// When no item is newer on the server, no update is attempted and the local
				// changes are returned with false.
				if (!changes.Any(s => s.IsRemoteUpdated))
				{
					return NewResult.Ok((changes, false));
				}

				// After this call, changes holds the listing taken after the update, not the
				// original one.
				var revisionChaned = TryUpdateProjectDirectory(projectDirectory, ref changes);
				// If the update brought every item current, the new listing is validated again and
				// reported with false. If some items are still remote-updated, the listing is
				// returned as Ok with true.
				if (revisionChaned)
				{
					// The listing taken after the update can differ from the first one. If it is
					// empty, this returns NothingToCommitError, and if it has conflicts,
					// ConflictedError.
					return EnsureChangesAndNoConflicts(changes).Map<Nothing, (ICollection<Change>, bool), VersionControlError>(_ => (changes, false));
				}

				return NewResult.Ok((changes, true));
			}
			catch (VersionControlException ve)
			{
				return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(ve));
			}
			catch (SvnException se)
			{
				// SharpSvn exceptions from the update get their own message, which is separate
				// from connector errors.
				return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(se, Zenranix.Modeler.Properties.Resources.UpdateProjectDirectoryErrorMessage));
			}
		}

		private bool TryUpdateProjectDirectory(string projectDirectory, ref ICollection<Change> changes)
		{
			// Depth Empty limits the update to the directory item itself and leaves its children
			// out. Without an explicit Revision, the client's default is used.
			var updateArgs = new SvnUpdateArgs() { Depth = SvnDepth.Empty };
			// The directory's own entry is matched without regard to case. When it is
			// remote-updated, its RemoteUpdateRevision pins the update target.
			var projectDirectoryChange = (changes.FirstOrDefault(s => s.FullPath.EqualsIgnoreCase(projectDirectory) && s.IsRemoteUpdated));
			if (projectDirectoryChange != null)
			{
				updateArgs.Revision = new SvnRevision(projectDirectoryChange.RemoteUpdateRevision);
			}
			svnConnector.Update(projectDirectory, updateArgs);

			// Check if update succeeded
			var result = svnConnector.GetChanges(projectDirectory, checkForRemoteUpdates: true, getIgnoredIfOnlyChange:false).ToList();
			// The caller's collection is replaced even when the update left items behind, so later
			// checks see the new state.
			changes = result;
			// Exists is false for an empty list, so an empty listing after the update counts as
			// success.
			var failedToUpdateAllItems = result.Exists(s => s.IsRemoteUpdated);

			return !failedToUpdateAllItems;
		}

		private Result<Nothing, VersionControlError> EnsureChangesAndNoConflicts(ICollection<Change> changes)
		{
			// An empty change set stops the check, because the caller has nothing to commit.
			if (changes.Count == 0)
			{
				return NewResult.Error(new NothingToCommitError(Zenranix.Modeler.Properties.Resources.CommitNoChangesToCommitMessage));
			}

			// Conflicts are checked only after the emptiness check, so an empty set reports
			// NothingToCommitError and never a conflict.
			if (changes.Any(s => s.Conflicted))
			{
				return NewResult.Error(new ConflictedError(Zenranix.Modeler.Properties.Resources.FileConflictMessage));
			}

			return NewResult.Ok();
		}
	}
}
