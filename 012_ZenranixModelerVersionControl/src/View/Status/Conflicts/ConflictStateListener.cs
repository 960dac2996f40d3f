/*
 * Keeps the conflict bar state of one document up to date. GetState derives the state from the
 * document's entry in the status cache and from the conflict resolution manager. UpdateState
 * recomputes it after each commit, each undo or redo and each status cache change, and raises
 * StateChanged only when the value differs. Dispose detaches the three handlers that the
 * constructor subscribes.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.VersionControl.Status;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Status.Conflicts;
using Zenranix.Modeler.VersionControl.Status.States;

namespace Zenranix.Modeler.VersionControl.View.Status.Conflicts
{
	internal class ConflictStateListener : IConflictStateListener, IDisposable
	{
		private readonly IStatusCacheManager statusCacheManager;
		private readonly IConflictResolutionManager conflictResolutionManager;
		private readonly IDocument document;

		public ConflictBarState State { get; private set; }
		public event Action StateChanged;

		public ConflictStateListener(IStatusCacheManager statusCacheManager, IConflictResolutionManager conflictResolutionManager, IDocument document)
		{
			this.statusCacheManager = statusCacheManager;
			this.conflictResolutionManager = conflictResolutionManager;
			this.document = document;
			// The initial state is computed before subscribing, so the first event has a value to
			// compare against.
			State = GetState();

			// By delegate type, AfterCommit binds to the overload taking AfterCommitEventArgs and
			// the other two events bind to the parameterless one.
			document.UndoManager.AfterCommit += UpdateState;
			document.UndoManager.AfterUndoOrRedo += UpdateState;
			statusCacheManager.CacheChanged += UpdateState;
		}

		private void UpdateState()
		{
			UpdateState(false);
		}

		private void UpdateState(Zenranix.Modeler.Undo.AfterCommitEventArgs args)
		{
			UpdateState(args.OnlyVisualChanges);
		}

		private void UpdateState(bool onlyVisualChanges)
		{
			// Commits flagged as only visual changes leave the state untouched and raise nothing.
			if (onlyVisualChanges)
			{
				return;
			}
			ConflictBarState prevState = State;
			ConflictBarState newState = GetState();
			if (newState != prevState)
			{
				State = newState;
				StateChanged?.Invoke();
			}
		}

		private ConflictBarState GetState()
		{
			var thisStatusItem = statusCacheManager.Cache.Value.Items.FirstOrDefault(i => i.UnitID == document.ID);
			if  (thisStatusItem == null || thisStatusItem.Status is not (ProjectStatusKind.TreeConflicted or ProjectStatusKind.ContentsConflicted))
			{
				return ConflictBarState.None;
			}

			ConflictResolutionState resolutionState;
			// A conflicted document with no resolution state yields Conflicted. With one, it is
			// ResolvingConflicts while any unresolved conflict remains and AllConflictsResolved
			// once none do.
			if (!conflictResolutionManager.TryGetConflictResolutionState(document.ID, out resolutionState))
			{
				return ConflictBarState.Conflicted;
			}
			return conflictResolutionManager.GetUnresolvedConflicts(document.ID).Any() ? ConflictBarState.ResolvingConflicts : ConflictBarState.AllConflictsResolved;
		}

		public void Dispose()
		{
			document.UndoManager.AfterCommit -= UpdateState;
			document.UndoManager.AfterUndoOrRedo -= UpdateState;
			statusCacheManager.CacheChanged -= UpdateState;
		}
	}
}
