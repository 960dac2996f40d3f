/*
 * Tracks a web editor's edit state and links its dirty flag to the undo manager. Through messages,
 * the page reports whether an edit is in progress, whether it has unsaved changes, and whether it
 * can flush pending edits. FlushChanges asks it to flush and blocks until it answers or ten
 * seconds pass. Event handlers are attached in the constructor and removed in Dispose.
 */
using System;
using System.Threading.Tasks;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Controls.WebBrowser;
using Zenranix.Modeler.UIFramework.Progress;

namespace Zenranix.Modeler.WebEditors.Utility;

public class WebEditorEditStateHandler : IDisposable
{
    /// <summary>
    /// Starts true; editStarted and editStopped switch it and raise StateChanged.
    /// </summary>
    public bool InNeutralState { get; private set; } = true;
        
    public event EventHandler? StateChanged;

    private readonly IWebEditorControl control;
    private readonly IGuiThreadExecutor guiThreadExecutor;
    private readonly UndoManager undoManager;

    /// <summary>
    /// True only while the undo manager's dirty flag was set by this handler on a markDirty
    /// message, so markSaved clears only the dirtiness the page caused.
    /// </summary>
    private bool didMarkAsDirty;
    private bool supportsFlushing;

    private TaskCompletionSource<bool>? changesFlushed;

    public WebEditorEditStateHandler(IWebEditorControl control, IUndoManagerProvider undoManagerProvider, IGuiThreadExecutor guiThreadExecutor)
    {
        this.control = control;
        this.guiThreadExecutor = guiThreadExecutor;
        undoManager = undoManagerProvider.GetUndoManager();

        control.Message += WebEditor_OnMessage;
        undoManager.AfterCommit += UndoManager_OnAfterCommit;
        undoManager.AfterUndoOrRedo += UndoManager_OnAfterUndoOrRedo;
    }

    /// <summary>
    /// After a commit or an undo/redo, the modified state belongs to the undo history, so a later
    /// markSaved from the page must not mark the document saved.
    /// </summary>
    private void ResetUndoManagerControl()
    {
        didMarkAsDirty = false;
    }
        
    private void UndoManager_OnAfterUndoOrRedo(bool obj)
    {
        ResetUndoManagerControl();
    }

    private void UndoManager_OnAfterCommit(AfterCommitEventArgs obj)
    {
        ResetUndoManagerControl();
    }
        
    private void WebEditor_OnMessage(object? sender, WebBrowserMessageEventArgs e)
    {
        switch (e.Message)
        {
            case "supportsFlush":
                supportsFlushing = true;
                break;
            case "changesFlushed":
                // TrySetResult tolerates repeated replies, and a reply with no flush pending is
                // ignored.
                changesFlushed?.TrySetResult(true);
                break;
            case "markDirty":
                // If the document is already modified, the flag stays false, so markSaved will not
                // clear a modification this handler did not make.
                if (!undoManager.IsModified)
                {
                    didMarkAsDirty = true;
                    undoManager.MarkAsDirty();
                }
                break;
            case "markSaved":
                if (didMarkAsDirty)
                {
                    didMarkAsDirty = false;
                    undoManager.MarkAsSaved();
                }
                break;
            case "editStarted":
                InNeutralState = false;
                StateChanged?.Invoke(this, EventArgs.Empty);
                break;
            case "editStopped":
                InNeutralState = true;
                StateChanged?.Invoke(this, EventArgs.Empty);
                break;
        }
    }

    public void FlushChanges(IProgressInfo? info)
    {
        if (!supportsFlushing)
        {
            return;
        }

        if (info != null)
        {
            FlushChangesAndWait(info);
        }
        else
        {
            // Without a progress object, the flush runs inside ProgressUtil.Do, which hands
            // FlushChangesAndWait its progress argument.
            ProgressUtil.Do(false, false, FlushChangesAndWait);
        }
    }

    private void FlushChangesAndWait(IProgressInfo info)
    {
        // The completion source is created before the request is posted, so a quick reply cannot
        // arrive before there is something to complete. The wait gives up after ten seconds and
        // its result is not checked, so a page that never answers only delays the caller.
        changesFlushed = new TaskCompletionSource<bool>();
        guiThreadExecutor.Execute(() => control.PostMessage("flushChanges", null));
        changesFlushed.Task.Wait(TimeSpan.FromSeconds(10));
    }

    public void Dispose()
    {
        GC.SuppressFinalize(this);

        undoManager.AfterUndoOrRedo -= UndoManager_OnAfterUndoOrRedo;
        undoManager.AfterCommit -= UndoManager_OnAfterCommit;
        control.Message -= WebEditor_OnMessage;
    }
}
