/*
 * Bridges drag gestures in a web editor to the host's drag and drop. From construction until
 * Dispose it listens to the control's drag start and end events and resolves the dragged element
 * IDs to objects. It then runs the helper's start and end calls on the GUI thread, matched by the
 * drag ID the page supplies.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.DragDrop;
using Object = System.Object;

namespace Zenranix.Modeler.WebEditors.Utility;

public class WebEditorDragDropHandler : IDisposable
{
    private readonly IWebEditorControl webEditor;
    private readonly IWebEditorObjectResolver objectResolver;
    private readonly IDragDropHelper dragDropHelper;
    private readonly IGuiThreadExecutor guiThreadExecutor;

    public WebEditorDragDropHandler(IWebEditorControl webEditor, IWebEditorObjectResolver objectResolver, IDragDropHelper dragDropHelper, IGuiThreadExecutor guiThreadExecutor)
    {
        this.webEditor = webEditor;
        this.objectResolver = objectResolver;
        this.dragDropHelper = dragDropHelper;
        this.guiThreadExecutor = guiThreadExecutor;

        webEditor.WebDragStart += OnDragStart;
        webEditor.WebDragEnd += OnDragEnd;
    }

    private void OnDragStart(object? sender, WebEditorDragStartEventArgs args)
    {
        IReadOnlyCollection<object> dragDropObjects = objectResolver.Resolve(args.DraggedElements);
        // A host drag starts only when at least one ID resolves. The end event below is forwarded
        // regardless, so the helper can receive an end call for a drag ID it never started.
        if (dragDropObjects.Count > 0)
        {
            guiThreadExecutor.Execute(() => dragDropHelper.StartDragDropById(args.DragId, dragDropObjects));
        }

    }

    private void OnDragEnd(object? sender, WebEditorDragEndEventArgs args)
    {
        guiThreadExecutor.Execute(() => this.dragDropHelper.EndDragDropById(args.DragId));
    }

    public void Dispose()
    {
        GC.SuppressFinalize(this);
        
        webEditor.WebDragEnd -= OnDragEnd;
        webEditor.WebDragStart -= OnDragStart;
    }
}
