/*
 * Tracks which storage units a model change adds or removes, together with undo callbacks, and
 * settles them through the transaction service. Commit checks that every added unit has a storage
 * container, passes both sets to the change handler and raises notifications. Rollback runs the
 * undo callbacks in reverse order of registration. Both hand their work to FinalizeTransaction as
 * a callback. Dispose rolls back a transaction that is still running, so a using block that never
 * commits undoes its changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.TransactionService;

internal class ModelTransaction : IModelTransaction
{
    private readonly IModelTransactionService modelTransactionService;

    private readonly ITransactionChangeHandler changeHandler;

    /// <summary>
    /// A unit sits in at most one of these two sets, because each Mark method first removes the
    /// unit from the other set.
    /// </summary>
    private readonly HashSet<IStorageUnit> unitsMarkedAsRemoved = new();

    private readonly HashSet<IStorageUnit> unitsMarkedAsAdded = new();

    /// <summary>
    /// A stack, so Rollback invokes the undo actions newest first, in the reverse order they were
    /// added.
    /// </summary>
    private readonly Stack<Action> rollbackActions = new();

    public string Description { get; }

    private IProject Project { get; }

    /// <summary>
    /// Starts true, and both Commit and Rollback clear it inside their finalize callbacks; Dispose
    /// reads it to decide whether to roll back.
    /// </summary>
    public bool Running { get; private set; } = true;

    public ModelTransaction(IModelTransactionService modelTransactionService, ITransactionChangeHandler changeHandler, IProject project, string description)
    {
        this.Project = project;
        this.Description = description;
        this.modelTransactionService = modelTransactionService;
        this.changeHandler = changeHandler;
    }

    public void Dispose()
    {
        if (this.Running)
        {
            this.Rollback();
        }

        // The sets and actions are cleared after any rollback, so a disposed transaction holds no
        // references to units.
        this.unitsMarkedAsAdded.Clear();
        this.unitsMarkedAsRemoved.Clear();
        this.rollbackActions.Clear();
    }

    public void Commit()
    {
        this.modelTransactionService.FinalizeTransaction(this, false, () =>
        {
            // Example: an added unit whose StorageContainer is null fails the precondition; the
            // message lists the distinct type names of such units, sorted, one per line.
            var unrootedUnits = this.unitsMarkedAsAdded.Where(unit => unit.StorageContainer == null).ToList();
            Validate.Precondition(!unrootedUnits.Any(), "Committing a transaction is not permitted because the following items were not attached to a container:" + Environment.NewLine + unrootedUnits.Select(uu => uu.GetType().Name).Distinct().OrderBy(n => n).Separated("\n"));

            // Syncing and the structure notification run only when at least one unit was marked;
            // the project-file notification below is raised in every case.
            if (this.unitsMarkedAsRemoved.Any() || this.unitsMarkedAsAdded.Any())
            {
                this.changeHandler.SyncChanges(this.Project, this.unitsMarkedAsAdded, this.unitsMarkedAsRemoved);
                this.changeHandler.HandleProjectStructureChanged(this.Project);
            }

            this.changeHandler.HandleProjectFileChanged();

            // Running is cleared last, so if any step above throws out of this callback, Running
            // stays true and a later Dispose attempts a rollback.
            this.Running = false;
        });
    }

    public void Rollback()
    {
        this.modelTransactionService.FinalizeTransaction(this, true, () =>
        {
            // Here Running is cleared before the undo actions run, unlike Commit, where it is
            // cleared last.
            this.Running = false;
            this.rollbackActions.ForEach(action => action.Invoke());
        });
    }

    public void AddRollbackAction(Action undoAction)
    {
        this.rollbackActions.Push(undoAction);
    }

    public void MarkUnitAsRemoved(IStorageUnit unit)
    {
        // Example: marking a unit as added and then as removed leaves it only in the removed set,
        // so Commit deletes it instead of saving it.
        this.unitsMarkedAsAdded.Remove(unit);
        this.unitsMarkedAsRemoved.Add(unit);
    }

    public void MarkUnitAsAdded(IStorageUnit unit)
    {
        this.unitsMarkedAsRemoved.Remove(unit);
        this.unitsMarkedAsAdded.Add(unit);
    }
}
