/*
 * Describes a browser-hosted editor: events report reloads, incoming messages, key presses and the
 * browser closing, while methods post messages, push storage units, manage dev tools, reload and
 * visibility, and hand out the Eto control to embed.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Eto.Forms;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.WebEditors.Model;

namespace Zenranix.Modeler.WebEditors;

public interface IWebEditor
{
    event Action                                           OnReload;
    event Action<string, object>                           OnMessage;
    event Action<KeyEventArgs>                             OnKeyDown;
    event Action                                           BrowserClosed;

    bool                    AllowDevTools   { get; set; }
    /// <summary>
    /// Returns the pending drag data and clears it, so the same data is not handed out twice.
    /// </summary>
    object                  GetAndClearDragData();
    void                    PostMessage(string message, params object[] arguments);
    void                    PushUnitToBrowser(Zenranix.Modeler.Storage.IStorageUnit unit, bool onlyPublic);
    /// <summary>
    /// Each unit is paired with its own onlyPublic flag, so a single call can push units with
    /// different flags.
    /// </summary>
    void                    PushUnitsToBrowser(ISet<(Zenranix.Modeler.Storage.IStorageUnit unit, bool onlyPublic)> units);
    void                    Dispose();
    void                    ShowDevTools();
    void                    ReloadBrowser();
    void                    SetVisible(bool visible);
    Control                 GetControl();
}
