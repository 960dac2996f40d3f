/*
 * Extends the web browser control with drag and drop between the modeler and the page. When a
 * modeler drag starts, ResolveDragData handlers can supply the page-facing DragData or reject the
 * drag. An accepted drag caches the dragged objects and tells the page, through an externalDrag
 * message, that an external drag is available; the end of the drag sends it again as unavailable.
 * Incoming dragDrop, dragStart and dragEnd messages are turned into typed events, and a drop takes
 * the cached objects and clears them. Other messages go to the base browser.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json.Nodes;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.DragDrop;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.WebBrowser;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.WebEditors.Common;


namespace Zenranix.Modeler.WebEditors;


/// <summary>
/// Carries the objects of a starting modeler drag to ResolveDragData handlers. A handler fills
/// DragData and may set IsValid to false; DragData stays null unless a handler sets it.
/// </summary>
public class ResolveDragDataEventArgs : EventArgs
{
    public ResolveDragDataEventArgs(IReadOnlyList<object> dragObjects)
    {
        DragObjects = dragObjects;
    }


    public IReadOnlyList<object> DragObjects { get; }

    public WebEditorDragData DragData { get; set; } = null!;
    public bool IsValid { get; set; } = true;
}


public class WebEditorControl : WebBrowser, IWebEditorControl
{
    public event EventHandler<ResolveDragDataEventArgs>?    ResolveDragData;
    public event EventHandler<WebEditorDragDropEventArgs>?  WebDragDrop;
    public event EventHandler<WebEditorDragStartEventArgs>? WebDragStart;
    public event EventHandler<WebEditorDragEndEventArgs>?   WebDragEnd;


    public WebEditorControl()
    {
        AllowDrop       = true;
        BackgroundColor = ColorScheme.Background.Default;

        ModelerDragStarted += OnModelerDragStarted;
        ModelerDragEnded   += OnModelerDragEnded;
    }


    /// <summary>
    /// Hands out the cached objects once and resets the cache to empty, so a later drop cannot
    /// reuse them.
    /// </summary>
    public IReadOnlyList<object> GetAndClearDragData()
    {
        var result = CachedDragData;
        CachedDragData = ImmutableArray<object>.Empty;
        return result;
    }


    private void OnModelerDragStarted(object? sender, DragStartedEventArgs e)
    {
        var raiseDrag = new ResolveDragDataEventArgs(e.Objects);
        ResolveDragData?.Invoke(this, raiseDrag);

        // A rejection stops the drag only when it has objects. With IsValid false and zero
        // objects, the empty list is still cached and externalDrag is posted.
        if (!raiseDrag.IsValid && e.Objects.Any())
        {
            return;
        }

        CachedDragData = e.Objects;

        PostMessage(
            "externalDrag",
            data: new
            {
                Available = true,
                DragData  = raiseDrag.DragData
            }
        );
    }


    private void OnModelerDragEnded(object? sender, EventArgs e)
    {
        PostMessage(
            "externalDrag",
            data: new
            {
                Available = false
            }
        );
    }


    /// <summary>
    /// These explicit interface members forward to the base browser's Message and Reload events and
    /// to its PostMessage.
    /// </summary>
    event EventHandler<WebBrowserMessageEventArgs> IWebEditorControl.Message
    {
        add => Message += value;
        remove => Message -= value;
    }


    event EventHandler<EventArgs> IWebEditorControl.Reload
    {
        add => Reload += value;
        remove => Reload -= value;
    }


    void IWebEditorControl.PostMessage(string message, object? data, string channelID, System.Text.Json.JsonSerializerOptions? options)
    {
        PostMessage(message, data, channelID, options);
    }


    private IReadOnlyList<object> CachedDragData { get; set; } = ImmutableArray<object>.Empty;


    /// <summary>
    /// A dragDrop whose elementId cannot be parsed goes to the base handler instead of raising
    /// WebDragDrop. A missing or non-object data value becomes an empty JsonObject.
    /// </summary>
    protected override void OnMessage(WebBrowserMessageEventArgs args)
    {
        switch (args.Message)
        {
            case "dragDrop":
                if (JsonNodeUtils.TryParseGuid(args.Data["elementId"], out var elementId))
                {
                    WebDragDrop?.Invoke(this, new WebEditorDragDropEventArgs
                    {
                        ElementId         = elementId,
                        Data              = (args.Data["data"] as JsonObject) ?? new JsonObject(),
                        ModelerDragData   = GetAndClearDragData()
                    });
                }
                else
                {
                    base.OnMessage(args);
                }

                break;

            case "dragStart":
                OnWebDragStart(args.Data);
                break;

            case "dragEnd":
                OnWebDragEnd(args.Data);
                break;

            default:
                base.OnMessage(args);
                break;
        }
    }


    /// <summary>
    /// A drag start without a parsable dragId is ignored. Missing or unparsable elementIds produce
    /// an empty list instead.
    /// </summary>
    private void OnWebDragStart(JsonObject dragInfo)
    {
        if (!JsonNodeUtils.TryParseGuid(dragInfo["dragId"], out var dragId))
        {
            return;
        }

        var draggedElements = JsonNodeUtils.TryParseGuids(dragInfo["elementIds"], out var elementIds)
            ? elementIds
            : ImmutableArray<Guid>.Empty;

        WebDragStart?.Invoke(this, new WebEditorDragStartEventArgs
        {
            DragId           = dragId,
            DraggedElements  = draggedElements,
        });
    }


    private void OnWebDragEnd(JsonObject dragInfo)
    {
        // A drag end is raised only when dragId is a JsonValue that reads as a Guid.
        if (dragInfo["dragId"] is not JsonValue dragIdValue || !dragIdValue.TryGetValue<Guid>(out var dragId))
        {
            return;
        }

        WebDragEnd?.Invoke(this, new WebEditorDragEndEventArgs
        {
            DragId = dragId,
        });
    }
}
