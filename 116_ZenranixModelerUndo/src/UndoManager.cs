using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Undo;

/// <summary>
/// Holds the history and future stacks of groups and a stack of open transactions whose groups
/// collect actions. The monitor orders mutating threads, and changeLock guards the fields.
/// </summary>
public class UndoManager
{
  /// <summary>
  /// Lock timeout for all locks taken by the undo manager. Lock timeout is 30 seconds. It should not be possible to wait for a lock for that long,
  /// so when the timeout expires we assume something has gone wrong and throw an exception.
  /// </summary>
  private static readonly TimeSpan LOCK_TIMEOUT = TimeSpan.FromSeconds(30.0);
  private readonly UndoManagerMonitor monitor = new UndoManagerMonitor();
  private readonly object changeLock = new object();
  private bool enabled;
  private bool isModified;
  /// <summary>
  /// While this stack is not empty the manager is in just-do, and added actions are dropped.
  /// </summary>
  private Stack<JustDoTransaction> justDoTransactions = new Stack<JustDoTransaction>();
  private Stack<UndoGroup> history = new Stack<UndoGroup>();
  private Stack<UndoGroup> future = new Stack<UndoGroup>();
  private Stack<UndoTransaction> transactions = new Stack<UndoTransaction>();

  public event Action BeforeChange;

  public event Action<BeforeCommitEventArgs> BeforeCommit;

  public event Action<AfterCommitEventArgs> AfterCommit;

  public event Action<bool> AfterUndoOrRedo;

  public event Action IsModifiedChanged;

  /// <summary>
  /// True if the undo manager contains operations that can be undone.
  /// </summary>
  public bool CanUndo => this.GetInChangeLock<bool>(() => this.history.Count > 0);

  /// <summary>
  /// True if the undo manager contains operations that can be redone.
  /// </summary>
  public bool CanRedo => this.GetInChangeLock<bool>(() => this.future.Count > 0);

  /// <summary>Gets the description of the top of the undo stack.</summary>
  /// <value>The description of the next operation to undo.</value>
  public LocalizableString UndoDescription => this.GetInChangeLock<LocalizableString>(() => this.history.TryPeek(out UndoGroup group) ? group.Description : LocalizableString.Empty);

  /// <summary>Gets the description of the top of the redo stack.</summary>
  /// <value>The description of the next operation to redo.</value>
  public LocalizableString RedoDescription => this.GetInChangeLock<LocalizableString>(() => this.future.TryPeek(out UndoGroup group) ? group.Description : LocalizableString.Empty);

  /// <summary>True if the model is modified since the last save.</summary>
  public bool IsModified
  {
    get => this.GetInChangeLock<bool>(() => this.isModified);
    private set
    {
      if (this.isModified == value)
        return;
      this.isModified = value;
      // The handler runs on a task because this setter is called while changeLock is held.
      // Handlers may run late and out of order relative to the flag changes.
      Task.Factory.StartNew(() =>
      {
        Action isModifiedChanged = this.IsModifiedChanged;
        if (isModifiedChanged == null)
          return;
        isModifiedChanged();
      });
    }
  }

  /// <summary>True if the undo manager is enabled to track changes.</summary>
  public bool Enabled
  {
    get => this.GetInChangeLock<bool>(() => this.enabled);
    set
    {
      lock (this.changeLock)
      {
        this.enabled = value;
        if (this.enabled)
          return;
        // Disabling throws away all history and any open transactions. Calling Clear inside the
        // lock is allowed because the lock is reentrant.
        this.Clear();
      }
    }
  }

  /// <summary>
  /// Counts only the actions in open transactions, not committed history.
  /// </summary>
  public int NumberOfOperations => this.GetInChangeLock<int>(() => this.transactions.Sum<UndoTransaction>(t => t.UndoGroup.Size));

  public bool IsInTransaction => this.GetInChangeLock<bool>(() => this.InTransaction);

  /// <summary>
  /// These internal checks take no lock, so callers must already hold changeLock.
  /// </summary>
  internal bool InTransaction => this.transactions.Count > 0;

  internal bool InJustDo => this.justDoTransactions.Count > 0;

  /// <summary>
  /// This check takes changeLock itself through Enabled.
  /// </summary>
  internal bool IsTrackingChanges => this.Enabled && !this.InJustDo;

  /// <summary>
  /// Locks the UndoManager until the returned object is disposed. This should be used to prevent other threads from changing the undo history. For example:
  /// using (UndoManager.Lock()) { ... mutations and undo Dos ... }
  /// </summary>
  /// <param name="timeout">If provided, the lock will expire at this timeout. If not provided, a default timeout is used.</param>
  /// <returns>A disposable that releases the lock.</returns>
  public IDisposable Lock(TimeSpan? timeout = null) => this.monitor.Lock(timeout ?? UndoManager.LOCK_TIMEOUT);

  private T GetInChangeLock<T>([InstantHandle] Func<T> getter)
  {
    lock (this.changeLock)
      return getter();
  }

  /// <summary>
  /// Static switch for the whole process; when set, changes apply without any records.
  /// </summary>
  public static bool TotallyDisableUndo { get; set; }

  /// <summary>
  /// Runs the code and puts all modifications into a transaction. Using this method is equal to calling BeginTransaction(description)
  /// followed by a Commit before returning from the method.
  /// </summary>
  /// <param name="provider">Provider for obtaining the undo manager.</param>
  /// <param name="propertyName">The name of the property that was changed, used as description "change {propertyName}".</param>
  /// <param name="action">The code to run.</param>
  public static bool PropDo(IUndoManagerProvider provider, string propertyName, [InstantHandle] Action action) => UndoManager.Do(provider, Localizations.I18n("change property '{0}'", propertyName), action);

  /// <summary>
  /// Runs the code and puts all modifications into a transaction. Using this method is equal to calling BeginTransaction(description)
  /// followed by a Commit before returning from the method.
  /// </summary>
  /// <param name="provider">Provider for obtaining the undo manager.</param>
  /// <param name="actionDescription">A clear description, summarizing the full transaction: e.g. "create class X".</param>
  /// <param name="action">The code to run.</param>
  public static bool Do(IUndoManagerProvider provider, LocalizableString actionDescription, [InstantHandle] Action action) => UndoManager.DoConditionally(provider, actionDescription, () =>
  {
    action();
    return true;
  });

  /// <summary>
  /// Runs the code and puts all modifications into a transaction, as a starting point for undo operations. If the function succeeds, return value
  /// is true. If the undo manager is not enabled or in just-do, the return value is also true. In these cases, result of the DoConditionally is
  /// just the result of the action. If the undo manager is enabled and not in just-do, if the action succeeds, it is committed and true is returned.
  /// If the action fails, the transaction is rolled back to its initial state and false is returned.
  /// </summary>
  /// <param name="provider">Provider for obtaining the undo manager.</param>
  /// <param name="actionDescription">A clear description, summarizing the full transaction: e.g. "create class X".</param>
  /// <param name="action">The code to run, must return a boolean. If true, it will be committed, if false, it will be rolled back.</param>
  public static bool DoConditionally(IUndoManagerProvider provider, LocalizableString actionDescription, [InstantHandle] Func<bool> action) => UndoManager.DoConditionally(provider, actionDescription, ChangeSource.Unspecified, action);

  /// <summary>
  /// Runs the code and puts all modifications into a transaction, as a starting point for undo operations. If the function succeeds, return value
  /// is true. If the undo manager is not enabled or in just-do, the return value is also true. In these cases, result of the DoConditionally is
  /// just the result of the action. If the undo manager is enabled and not in just-do, if the action succeeds, it is committed and true is returned.
  /// If the action fails, the transaction is rolled back to its initial state and false is returned.
  /// </summary>
  /// <param name="provider">Provider for obtaining the undo manager.</param>
  /// <param name="actionDescription">A clear description, summarizing the full transaction: e.g. "create class X".</param>
  /// <param name="source">Possible source of the transaction.</param>
  /// <param name="action">The code to run, must return a boolean. If true, it will be committed, if false, it will be rolled back.</param>
  public static bool DoConditionally(
    IUndoManagerProvider provider,
    LocalizableString actionDescription,
    ChangeSource source,
    [InstantHandle] Func<bool> action)
  {
    Validate.ArgumentNotNull(action, nameof (action));
    UndoManager undoManager = provider.GetUndoManager();
    // With no manager (or undo switched off) the action's result is ignored, and the call always reports success.
    if (undoManager == null || TotallyDisableUndo)
    {
      action();
      return true;
    }
    // This transaction is always exclusive, so the calling thread holds the monitor until commit
    // or rollback.
    IUndoTransaction undoTransaction = undoManager.BeginTransaction(actionDescription, source, true);
    bool succeeded = false;
    try
    {
      // If the action throws, succeeded stays false, and the finally block rolls back before the
      // exception propagates.
      succeeded = action();
    }
    finally
    {
      // A commit rejected by a BeforeCommit handler is rolled back as well, so its changes are
      // undone.
      if (succeeded)
        succeeded = undoTransaction.Commit();
      if (!succeeded)
        undoTransaction.Rollback();
    }
    return succeeded;
  }

  /// <summary>
  /// DoConditionally under the name the older undo manager gave it, which its callers still use.
  /// </summary>
  public static bool TransactionDo(IUndoManagerProvider provider, LocalizableString actionDescription, [InstantHandle] Func<bool> action) => UndoManager.DoConditionally(provider, actionDescription, action);

  /// <summary>
  /// Opens a transaction on the provider's undo manager, to be ended later through the provider with
  /// CommitTransaction or RollbackTransaction (the older undo manager's form, which the editors'
  /// drag states still use). While the manager is not tracking changes no transaction is opened,
  /// and the commit and rollback skip it alike.
  /// </summary>
  public static void BeginTransaction(IUndoManagerProvider provider, LocalizableString transactionDescription)
  {
    Validate.ArgumentNotNull(provider, nameof (provider));
    UndoManager undoManager = provider.GetUndoManager();
    if (undoManager == null || !undoManager.IsTrackingChanges)
      return;
    undoManager.BeginTransaction(transactionDescription);
  }

  /// <summary>
  /// Commits the current transaction of the provider's undo manager; false when a BeforeCommit
  /// handler refuses it.
  /// </summary>
  public static bool CommitTransaction(IUndoManagerProvider provider)
  {
    Validate.ArgumentNotNull(provider, nameof (provider));
    UndoManager undoManager = provider.GetUndoManager();
    if (undoManager == null || !undoManager.IsTrackingChanges)
      return true;
    return undoManager.CurrentTransaction("commit").Commit();
  }

  /// <summary>
  /// Rolls back the current transaction of the provider's undo manager.
  /// </summary>
  public static void RollbackTransaction(IUndoManagerProvider provider)
  {
    Validate.ArgumentNotNull(provider, nameof (provider));
    UndoManager undoManager = provider.GetUndoManager();
    if (undoManager == null || !undoManager.IsTrackingChanges)
      return;
    undoManager.CurrentTransaction("rollback").Rollback();
  }

  private UndoTransaction CurrentTransaction(string purpose)
  {
    lock (this.changeLock)
    {
      Validate.Precondition(this.InTransaction, "no transaction to " + purpose);
      return this.transactions.Peek();
    }
  }

  /// <summary>
  /// Runs the code with the undo manager disabled (neither adding actions nor throwing exceptions if actions are added).
  /// </summary>
  public static void JustDo(IUndoManagerProvider provider, [InstantHandle] Action action)
  {
    Validate.ArgumentNotNull(provider, nameof (provider));
    Validate.ArgumentNotNull(action, nameof (action));
    UndoManager undoManager = provider.GetUndoManager();
    if (undoManager == null || TotallyDisableUndo)
      action();
    else
      undoManager.JustDo(action);
  }

  /// <summary>
  /// Runs the code with the undo manager disabled (neither adding actions nor throwing exceptions if actions are added).
  /// </summary>
  public static T JustDo<T>(IUndoManagerProvider provider, [InstantHandle] Func<T> action)
  {
    T result;
    Validate.ArgumentNotNull(provider, nameof (provider));
    Validate.ArgumentNotNull(action, nameof (action));
    UndoManager undoManager = provider.GetUndoManager();
    if (undoManager == null || TotallyDisableUndo)
    {
      result = action();
    }
    else
    {
      result = default (T);
      // The result is assigned inside the closure, because the instance JustDo takes only an
      // Action.
      undoManager.JustDo(() => result = action());
    }
    return result;
  }

  /// <summary>Clears the history, as well as the redo stack.</summary>
  public void Clear()
  {
    lock (this.changeLock)
    {
      // Clear drops open transactions without disposing their locks. Their later commit or
      // rollback will throw because they are no longer current.
      this.monitor.Clear();
      this.history = new Stack<UndoGroup>();
      this.future = new Stack<UndoGroup>();
      this.IsModified = false;
      this.justDoTransactions = new Stack<JustDoTransaction>();
      this.transactions = new Stack<UndoTransaction>();
    }
  }

  /// <summary>
  /// After a save the manager is clean. Stepping to any other group has to make the model dirty,
  /// which is why every group's flag is set.
  /// </summary>
  public void MarkAsSaved()
  {
    lock (this.changeLock)
    {
      this.IsModified = false;
      foreach (UndoGroup undoGroup in this.history.Concat<UndoGroup>(this.future))
        undoGroup.IsModified = true;
    }
  }

  public void MarkAsDirty()
  {
    lock (this.changeLock)
    {
      // Every step, including back to the saved state, is then treated as dirty.
      this.IsModified = true;
      foreach (UndoGroup undoGroup in this.history.Concat<UndoGroup>(this.future))
        undoGroup.IsModified = true;
    }
  }

  public void Undo()
  {
    UndoGroup item;
    using (this.monitor.Lock(UndoManager.LOCK_TIMEOUT))
    {
      lock (this.changeLock)
      {
        // With an empty history nothing happens, and no events are raised.
        if (this.history.Count == 0)
          return;
        item = this.history.Peek();
        // A handler can cancel the undo. The group then stays on history, and no after-events
        // fire.
        if (!this.RaiseBeforeCommit(item.Description, item.OnlyVisualChanges, ChangeSource.UndoRedo))
          return;
        // Undo runs in just-do so that the edits it replays through UndoAwareList are not recorded
        // again.
        this.JustDo(new Action(item.Undo));
        this.history.Pop();
        this.SwapIsModified(item);
        this.future.Push(item);
      }
    }
    // After-events are raised outside both locks, so handlers can start new transactions.
    this.RaiseAfterCommit(item.OnlyVisualChanges, ChangeSource.UndoRedo);
    Action<bool> afterUndoOrRedo = this.AfterUndoOrRedo;
    if (afterUndoOrRedo == null)
      return;
    afterUndoOrRedo(item.OnlyVisualChanges);
  }

  public void Redo()
  {
    UndoGroup item;
    using (this.monitor.Lock(UndoManager.LOCK_TIMEOUT))
    {
      lock (this.changeLock)
      {
        if (this.future.Count == 0)
          return;
        item = this.future.Peek();
        if (!this.RaiseBeforeCommit(item.Description, item.OnlyVisualChanges, ChangeSource.UndoRedo))
          return;
        this.JustDo(new Action(item.Redo));
        this.future.Pop();
        this.SwapIsModified(item);
        this.history.Push(item);
      }
    }
    this.RaiseAfterCommit(item.OnlyVisualChanges, ChangeSource.UndoRedo);
    Action<bool> afterUndoOrRedo = this.AfterUndoOrRedo;
    if (afterUndoOrRedo == null)
      return;
    afterUndoOrRedo(item.OnlyVisualChanges);
  }

  /// <summary>
  /// Example: the manager is clean and the group holds true. After the step the manager is dirty
  /// and the group holds false, so stepping back restores clean.
  /// </summary>
  private void SwapIsModified(UndoGroup undoGroup)
  {
    bool managerModified = this.IsModified;
    bool groupModified = undoGroup.IsModified;
    undoGroup.IsModified = managerModified;
    this.IsModified = groupModified;
  }

  /// <summary>
  /// Adds an action to the undo history. This can be used outside of transactions, but only in just-do mode, which can be started using its own method.
  /// </summary>
  public void AddAction(Action doCode, Action undoCode)
  {
    Validate.ArgumentNotNull(doCode, nameof (doCode));
    Validate.ArgumentNotNull(undoCode, nameof (undoCode));
    this.AddAction(new UndoAction(doCode, undoCode, false));
  }

  /// <summary>
  /// Adds an action to the undo history. This can be used outside of transactions, but only in just-do mode, which can be started using its own method.
  /// </summary>
  internal void AddAction(UndoAction undoAction)
  {
    // The global manager is notified and BeforeChange is raised even when this manager is disabled
    // or in just-do.
    Utility.DIContainer.ServiceLocator.ObsoleteResolve<IGlobalTransactionManager>().HandleChange(this);
    Action beforeChange = this.BeforeChange;
    if (beforeChange != null)
      beforeChange();
    using (this.monitor.Lock(UndoManager.LOCK_TIMEOUT))
    {
      lock (this.changeLock)
      {
        // While disabled, actions are dropped without any context check.
        if (!this.Enabled)
          return;
        // Adding outside a transaction throws unless in just-do. In just-do the action is dropped,
        // even inside a transaction.
        Validate.Precondition(this.InJustDo || this.InTransaction, "No undo context.");
        if (!this.InJustDo && this.InTransaction)
          this.transactions.Peek().UndoGroup.Add(undoAction);
      }
    }
  }

  /// <summary>
  /// Must be called before changing the model. After all changes are done, the undo MUST be committed using the Commit method on the IUndoTransaction.
  /// </summary>
  /// <param name="transactionDescription">A clear description, summarizing the full transaction: e.g. "create class X".</param>
  /// <param name="source">Possible source of the transaction.</param>
  /// <param name="lockExclusively">Whether to lock this undo manager exclusively while the transaction is in progress. This is the preferable way to ensure that nobody else
  /// interferes with our transaction and should always be used for low level transactions.</param>
  public IUndoTransaction BeginTransaction(
    LocalizableString transactionDescription,
    ChangeSource source = null,
    bool lockExclusively = true)
  {
    ValidateMore.LocalizableStringArgumentNotNull(transactionDescription, nameof (transactionDescription));
    Utility.DIContainer.ServiceLocator.ObsoleteResolve<IGlobalTransactionManager>().HandleChange(this);
    // The monitor is taken before changeLock, in the same order as everywhere else. For a
    // non-exclusive transaction it is released before returning.
    IDisposable monitor = this.monitor.Lock(UndoManager.LOCK_TIMEOUT);
    IUndoTransaction undoTransaction;
    lock (this.changeLock)
    {
      if (this.IsTrackingChanges)
      {
        // The group captures the current dirty flag so that undoing it later restores that state.
        UndoTransaction transaction = new UndoTransaction(this, lockExclusively ? monitor : null, new UndoGroup(transactionDescription, this.IsModified, source ?? ChangeSource.Unspecified));
        this.transactions.Push(transaction);
        undoTransaction = transaction;
      }
      else
        undoTransaction = new NotTrackedTransaction(this, lockExclusively ? monitor : null);
    }
    if (!lockExclusively)
      monitor.Dispose();
    return undoTransaction;
  }

  /// <summary>
  /// Commits a transaction and its undo actions. Called indirectly by the Commit method on the transaction.
  /// </summary>
  internal CommitResult CommitTransaction(UndoTransaction transaction)
  {
    // Commit requires the calling thread to hold the monitor, either from the exclusive lock or a
    // temporary Lock.
    if (!this.monitor.IsEntered())
      throw new SynchronizationLockException("Commit called from a thread that did not lock this undo manager.");
    lock (this.changeLock)
    {
      if (!this.IsTrackingChanges)
        throw new InvalidOperationException("Cannot commit transaction while UndoManager is not enabled or in just-do.");
      if (!this.transactions.TryPeek(out UndoTransaction current) || current != transaction)
        throw new InvalidOperationException("Only the current transaction can be committed.");
      UndoGroup undoGroup = transaction.UndoGroup;
      // Only the outermost commit asks BeforeCommit handlers. Nested commits are always merged
      // into the parent.
      if (this.transactions.Count == 1 && !this.RaiseBeforeCommit(undoGroup.Description, undoGroup.OnlyVisualChanges, undoGroup.Source))
        return CommitResult.Rejected;
      this.transactions.Pop();
      if (this.InTransaction)
      {
        this.transactions.Peek().UndoGroup.AddGroup(undoGroup);
        return CommitResult.Merged;
      }
      // An empty outermost commit leaves history, future and the dirty flag unchanged, but still
      // reports Committed.
      if (!undoGroup.IsEmpty)
      {
        // A new change clears redo, because the future groups no longer follow from this state.
        this.future.Clear();
        this.history.Push(undoGroup);
        this.IsModified = true;
      }
      return CommitResult.Committed;
    }
  }

  internal void RollbackTransaction(UndoTransaction transaction)
  {
    if (!this.monitor.IsEntered())
      throw new SynchronizationLockException("Rollback called from a thread that did not lock this undo manager.");
    lock (this.changeLock)
    {
      if (!this.IsTrackingChanges)
        throw new InvalidOperationException("Cannot rollback transaction while UndoManager is not enabled or in just-do.");
      if (!this.transactions.TryPeek(out UndoTransaction current) || current != transaction)
        throw new InvalidOperationException("Only the current transaction can be rolled back.");
      // The transaction is popped before its actions are undone in just-do, so that the rollback's
      // edits are not recorded.
      this.transactions.Pop();
      this.JustDo(new Action(transaction.UndoGroup.Undo));
    }
  }

  private void JustDo(Action action)
  {
    JustDoTransaction justDoTransaction = this.BeginJustDo();
    try
    {
      action();
    }
    finally
    {
      justDoTransaction.EndJustDo();
    }
  }

  internal JustDoTransaction BeginJustDo(bool lockExclusively = true)
  {
    IDisposable monitor = this.monitor.Lock(UndoManager.LOCK_TIMEOUT);
    // A non-exclusive just-do keeps no lock, so EndJustDo must be called while the monitor is held
    // some other way.
    JustDoTransaction transaction = new JustDoTransaction(this, lockExclusively ? monitor : null);
    lock (this.changeLock)
      this.justDoTransactions.Push(transaction);
    if (!lockExclusively)
      monitor.Dispose();
    return transaction;
  }

  internal void EndJustDo(JustDoTransaction transaction)
  {
    if (!this.monitor.IsEntered())
      throw new SynchronizationLockException("EndJustDo called from a thread that did not lock this undo manager.");
    lock (this.changeLock)
    {
      // Just-do scopes must end in reverse order of beginning.
      if (!this.justDoTransactions.TryPeek(out JustDoTransaction current) || current != transaction)
        throw new InvalidOperationException("Only the current transaction can be ended.");
      this.justDoTransactions.Pop();
    }
  }

  private bool RaiseBeforeCommit(
    LocalizableString actionDescription,
    bool onlyVisualChanges,
    ChangeSource source)
  {
    BeforeCommitEventArgs e = new BeforeCommitEventArgs(actionDescription, onlyVisualChanges, source);
    Action<BeforeCommitEventArgs> beforeCommit = this.BeforeCommit;
    if (beforeCommit != null)
      beforeCommit(e);
    // Any handler that sets Cancel rejects the change.
    return !e.Cancel;
  }

  internal void RaiseAfterCommit(bool onlyVisualChanges, ChangeSource source)
  {
    Action<AfterCommitEventArgs> afterCommit = this.AfterCommit;
    if (afterCommit == null)
      return;
    AfterCommitEventArgs e = new AfterCommitEventArgs(onlyVisualChanges, source);
    afterCommit(e);
  }
}
