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
    event Action<string, JsonObject>                       OnMessage;
    event Action<KeyEventArgs>                             OnKeyDown;
    event Action                                           BrowserClosed;
    event Action<MouseEventArgs>                           OnMouseWheel;
    event EventHandler<EventArgs>                          GotFocus;
    event EventHandler<ResolveDragDataEventArgs>           ResolveDragData;

    bool                    AllowDevTools   { get; set; }
    /// <summary>
    /// Set-only, so the current colour cannot be read back through this interface.
    /// </summary>
    ColorSchemeColor        BackgroundColor { set; }
    /// <summary>
    /// Reading and clearing happen in one call, so each drop's data should be fetched once and
    /// kept.
    /// </summary>
    IReadOnlyList<object>   GetAndClearDragData();
    void                    PostMessage(string message, object data = null);
    void                    PushUnitsToBrowser(ICollection<ModelDependency> units);
    /// <summary>
    /// Declared here rather than inherited from IDisposable, so a using statement cannot be applied
    /// to a variable of this type.
    /// </summary>
    void                    Dispose();
    void                    ShowDevTools();
    void                    ReloadBrowser();
    void                    SetVisible(bool visible);
    /// <param name="zoomFactor">A decimal where a value of 1 indicates 100% (no zoom).</param>
    void                    ZoomTo(double zoomFactor);
    Control                 GetControl();
    void                    Focus();
}
