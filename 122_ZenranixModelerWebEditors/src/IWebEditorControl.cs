using System;
using System.Text.Json;
using Zenranix.Modeler.Controls.WebBrowser;
using Zenranix.Modeler.WebEditors.Model;

namespace Zenranix.Modeler.WebEditors;

/// <summary>
/// Wrapper for the WebBrowser control that allows for intercepting messages from web editors before App.cs is notified.
/// </summary>
public interface IWebEditorControl
{
    event EventHandler<ResolveDragDataEventArgs>             ResolveDragData;
    event EventHandler<WebEditorDragDropEventArgs>           WebDragDrop;
    event EventHandler<WebEditorDragStartEventArgs>          WebDragStart;
    event EventHandler<WebEditorDragEndEventArgs>            WebDragEnd;
    event EventHandler<WebBrowserMessageEventArgs>           Message;
    event EventHandler<EventArgs>                            Reload;
    /// <summary>
    /// Unlike IWebEditor.PostMessage, this also takes a channel id, which defaults to empty, and
    /// optional serializer options.
    /// </summary>
    void PostMessage(string message, object data = null, string channelID = "", JsonSerializerOptions? options = null);
}
