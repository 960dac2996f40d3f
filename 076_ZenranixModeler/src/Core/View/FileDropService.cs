/*
 * Lets a control accept dragged files and routes one dropped local file to the single registered
 * handler that claims it. SetDragDrop turns dropping on, marks drags as copies, and on drop passes
 * the URIs to DropBehavior. DropBehavior picks the file, finds its handler, runs it, and on
 * success calls the optional follow-up action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View;

[Service]
public class FileDropService : IFileDropService
{
    private readonly IDialogs dialogs;
    private readonly IEnumerable<IFileDropHandler> dropHandlers;

    public FileDropService(
        IEnumerable<IFileDropHandler> dropHandlers,
        IDialogs dialogs)
    {
        this.dropHandlers = dropHandlers;
        this.dialogs = dialogs;
    }

    public void SetDragDrop(Control control, Option<Action> afterDropAction)
    {
        control.AllowDrop = true;
        control.DragEnter += OnDragEnter;
        control.DragDrop += (s, e) =>
        {
            if (e.Data.ContainsUris)
            {
                DropBehavior(e.Data.Uris, afterDropAction);
            }
        };
    }

    private void OnDragEnter(object sender, DragEventArgs e)
    {
        e.Effects = DragEffects.Copy;
    }

    internal void DropBehavior(Uri?[]? uris, Option<Action> afterDropAction)
    {
        // Non-file URIs are filtered out before one is picked; a null array leaves uri null, so
        // the drop is ignored.
        var uri = uris?.Where(u => u?.Scheme == "file").SingleOrDefaultSafe();
        if (uri is null)
        {
            return; // Only handle local files.
        }

        var filePath = uri.LocalPath;

        // SingleOrDefault throws if more than one handler claims the path, and this call sits
        // before the try block, so that case shows no error dialog.
        var dropHandler = dropHandlers.SingleOrDefault(h => h.CanHandleDrop(filePath));
        if (dropHandler == null)
        {
            return;
        }

        try
        {
            // A handler that returns false skips the follow-up action.
            if (!dropHandler.HandleDrop(filePath))
            {
                return;
            }

            if (afterDropAction.TryGetValue(out var aa))
            {
                aa();
            }
        } catch(Exception e)
        {
            // Exceptions from both the handler and the follow-up action end up here and are shown
            // with the file path.
            dialogs.Error(Localizations.I18n("An error occurred when trying to handle dropped file {0}",filePath),e);
        }
    }
}
