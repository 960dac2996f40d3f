/*
 * Hosts a web page as a tabbed editor. The constructor routes the browser control's events to
 * overridable hooks, builds helpers for selection, drag and drop and edit state, and subscribes to
 * the notification bar view models created for the document. Messages from the page arrive in
 * OnMessage, which answers requests for notification bars and sends close and action clicks back
 * to the matching view model. Messages going to the page pass through PostMessage on the GUI
 * thread executor. The edit state helper is flushed before Save and Discard. OnClosed removes the
 * named handlers and disposes the view models, helpers and browser before calling the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.DragDrop;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.NotificationBar;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Controls.WebBrowser;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.Clipboard;
using Zenranix.Modeler.Core.View.Common.Tasks;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.View.NotificationBar;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebEditors.Common;
using Zenranix.Modeler.WebEditors.Utility;


namespace Zenranix.Modeler.WebEditors;


/// <summary>
/// The embedded web browser that contains a web page
/// </summary>
public class TabbedWebEditor : TabbedEditor, ITabbedWebEditor
{
    public TabbedWebEditor(
        IDocument                                        document,
        IProjectManager                                  projectManager,
        IStorageUI                                       storageUI,
        IToolWindowManager                               toolWindowManager,
        IClipboard                                       clipboard,
        IDialogs                                         dialogs,
        IModelerSettingsManager                          modelerSettingsManager,
        IDragDropHelper                                  dragDropHelper,
        IGuiThreadExecutor                               guiThreadExecutor,
        IEnumerable<INotificationBarFactory>             notificationBarFactories,
        IWebEditorObjectResolver?                        selectionResolver  = null,
        IWebEditorObjectResolver?                        dragObjectResolver = null)
        : base(document, projectManager, storageUI, toolWindowManager, clipboard, dialogs, modelerSettingsManager)
    {
        this.guiThreadExecutor = guiThreadExecutor;
        // The view models are created once and kept for the editor's lifetime. Each one is
        // subscribed here so that its later property changes are pushed to the page as
        // updateNotificationBar messages.
        this.notificationBarViewModels = NotificationBarHelper.CreateNotificationBarViewModels(notificationBarFactories, document);

        foreach (var viewModel in notificationBarViewModels)
        {
            viewModel.PropertyChanged += OnNotificationBarViewModelPropertyChanged;
        }


        // Set-up web editor
        webEditor          = new WebEditorControl();
        webEditor.Message += WebEditor_OnMessage;
        webEditor.WebDragDrop += WebEditor_OnWebDragDrop;
        webEditor.ResolveDragData += WebEditor_OnResolveDragData;
        webEditor.Reload += WebEditor_OnReload;
        webEditor.KeyDown += WebEditor_OnKeyDown;
        webEditor.GotFocus += WebEditor_OnFocus;
        // When the browser process crashes, the tab shows error content, with reload offered
        // according to the current AllowReload value.
        webEditor.ProcessCrashed += (_, _) => { ShowErrorContent("tab", AllowReload, null); };


        // Set-up helpers
        selectionHandler = new WebEditorSelectionHandler(
            this, webEditor,
            selectionResolver ?? new DocumentObjectResolver(document),
            guiThreadExecutor
        );

        // When no resolver is passed in, the selection helper and the drag helper both fall back
        // to a DocumentObjectResolver over this document.
        dragDropHandler = new WebEditorDragDropHandler(
            webEditor, dragObjectResolver ?? new DocumentObjectResolver(document),
            dragDropHelper, guiThreadExecutor
        );

        // StateChanged from the edit state handler is passed on as RaiseEditCapabilitiesChanged,
        // so listeners of the base editor learn that edit capabilities may have changed.
        editStateHandler = new WebEditorEditStateHandler(webEditor, document, guiThreadExecutor);
        editStateHandler.StateChanged += OnEditStateChanged;


        // The browser is the only child of the stack. It stretches horizontally and takes the
        // expanding slot.
        Content = new StackLayout(
            new StackLayoutItem(webEditor, HorizontalAlignment.Stretch, true)
        );

        webEditor.Focus();
    }


    protected override void OnClosed()
    {
        // Each view model is unsubscribed before it is disposed, so a change raised while it is
        // disposed cannot trigger a post to a browser that is also being torn down.
        foreach (var viewModel in notificationBarViewModels)
        {
            viewModel.PropertyChanged -= OnNotificationBarViewModelPropertyChanged;
            viewModel.Dispose();
        }

        // The helpers, which were built around the browser, are disposed before it. The browser is
        // disposed last, after its named handlers are detached.
        editStateHandler.StateChanged -= OnEditStateChanged;
        editStateHandler.Dispose();
        dragDropHandler.Dispose();
        selectionHandler.Dispose();

        webEditor.Reload -= WebEditor_OnReload;
        webEditor.ResolveDragData -= WebEditor_OnResolveDragData;
        webEditor.WebDragDrop -= WebEditor_OnWebDragDrop;
        webEditor.Message  -= WebEditor_OnMessage;
        webEditor.KeyDown  -= WebEditor_OnKeyDown;
        webEditor.GotFocus -= WebEditor_OnFocus;
        webEditor.Dispose();

        base.OnClosed();
    }


    private void OnNotificationBarViewModelPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs args)
    {
        // Changes to ButtonCommand and AutomationId are ignored because neither field appears in
        // the JSON built by GetJsonNotificationBar. Any other property change resends the whole
        // bar.
        if (sender is not NotificationBarViewModel viewModel ||
            args.PropertyName == nameof(NotificationBarViewModel.ButtonCommand) ||
            args.PropertyName == nameof(NotificationBarViewModel.AutomationId))
        {
            return;
        }

        UpdateNotificationBar(viewModel);
    }


    public string? Address
    {
        get => webEditor.Address;
        set => webEditor.Address = value;
    }


    public bool IsPinchZoomEnabled
    {
        get => webEditor.IsPinchZoomEnabled;
        set => webEditor.IsPinchZoomEnabled = value;
    }


    public bool AllowReload
    {
        get => webEditor.AllowReload;
        set => webEditor.AllowReload = value;
    }


    /// <summary>
    /// Every outgoing post is wrapped in the GUI thread executor, so the browser's PostMessage is
    /// reached only through it.
    /// </summary>
    protected void PostMessage(string message, object? data = null)
    {
        guiThreadExecutor.Execute(() => { webEditor.PostMessage(message, data); });
    }


    /// <summary>
    /// Does nothing, because the tab's content is the page held by the browser.
    /// </summary>
    public override void RebuildContents()
    {
    }


    /// <summary>
    /// After the base handling, sends the new language code to the page as an object with a single
    /// code property.
    /// </summary>
    protected override void OnCurrentLanguageChanged(string code)
    {
        base.OnCurrentLanguageChanged(code);
        PostMessage("activeLanguageChanged", new { code });
    }


    private void WebEditor_OnMessage(object? sender, WebBrowserMessageEventArgs args)
    {
        OnMessage(args);
    }


    /// <summary>
    /// Subclasses can override this to handle their own messages. Messages not listed here are
    /// ignored, so an override that calls the base keeps the notification bar handling.
    /// </summary>
    protected virtual void OnMessage(WebBrowserMessageEventArgs args)
    {
        switch (args.Message)
        {
            case "requestNotificationBars":
                OnRequestNotificationBars();
                break;

            case "notificationBarClosed":
                // Closing only sets Visible to false. That change comes back through
                // OnNotificationBarViewModelPropertyChanged, which resends the bar to the page. A
                // missing or unparsable id, or an id with no matching view model, is ignored.
                if (JsonNodeUtils.TryParseGuid(args.Data["notificationId"], out var notificationId) &&
                    notificationBarViewModels.FirstOrDefault(vm => vm.ID == notificationId) is {} viewModel)
                {
                    viewModel.Visible = false;
                }

                break;

            case "notificationBarAction":
                // The button command runs only if the bar has one and CanExecute(null) returns
                // true. Otherwise the click is silently ignored.
                if (JsonNodeUtils.TryParseGuid(args.Data["notificationId"], out var notificationId2) &&
                    notificationBarViewModels.FirstOrDefault(vm => vm.ID == notificationId2) is {} viewModel2 &&
                    viewModel2.ButtonCommand is {} command &&
                    command.CanExecute(null))
                {
                    command.Execute(null);
                }

                break;
        }
    }


    private void WebEditor_OnResolveDragData(object? sender, ResolveDragDataEventArgs args)
    {
        OnResolveDragData(args);
    }


    protected virtual void OnResolveDragData(ResolveDragDataEventArgs args)
    {
    }


    private void WebEditor_OnWebDragDrop(object? sender, WebEditorDragDropEventArgs args)
    {
        OnWebDragDrop(args);
    }


    protected virtual void OnWebDragDrop(WebEditorDragDropEventArgs args)
    {
    }


    private void WebEditor_OnReload(object? sender, EventArgs args)
    {
        OnReload();
    }


    protected virtual void OnReload()
    {
    }


    private void WebEditor_OnKeyDown(object? sender, KeyEventArgs args)
    {
        OnBrowserKeyDown(args);
    }


    protected virtual void OnBrowserKeyDown(KeyEventArgs args)
    {
    }


    private void WebEditor_OnFocus(object? sender, EventArgs args)
    {
        OnGotFocus(args);
    }


    private void OnEditStateChanged(object? sender, EventArgs e)
    {
        RaiseEditCapabilitiesChanged();
    }


    /// <summary>
    /// A menu is shown only when exactly one object is selected and the generator returns at least
    /// one item. A null location gives the generator 0,0, while the menu itself still receives the
    /// null location.
    /// </summary>
    public virtual void ShowContextMenu(Location? location)
    {
        object? selectedObject = Selection.GetSingle();
        if (selectedObject == null)
        {
            return;
        }

        var menuItems = ContextMenuGenerator.GetMenuItems(selectedObject, this, location?.X ?? 0, location?.Y ?? 0);
        if (menuItems.Count == 0)
        {
            return;
        }

        var menu = ContextMenuUtils.BuildContextMenu(menuItems);
        menu.Show(this, location);
    }


    /// <summary>
    /// Answers requestNotificationBars with every bar, hidden ones included, because Visible is
    /// part of each entry.
    /// </summary>
    private void OnRequestNotificationBars()
    {
        PostMessage(
            "setNotificationBars",
            new
            {
                NotificationBars = notificationBarViewModels.Select(GetJsonNotificationBar)
            }
        );
    }


    private void UpdateNotificationBar(NotificationBarViewModel viewModel)
    {
        PostMessage(
            "updateNotificationBar",
            new
            {
                NotificationBar = GetJsonNotificationBar(viewModel)
            }
        );
    }


    /// <summary>
    /// This anonymous object is what the page receives for each bar. The type is converted to a
    /// lowercase string, and the icon is sent as base64 PNG or as null.
    /// </summary>
    private object GetJsonNotificationBar(NotificationBarViewModel viewModel)
    {
        return new
        {
            Id                  = viewModel.ID,
            NotificationBarType = viewModel.NotificationBarType.ToLowerString(),
            Icon                = ToBase64(viewModel.Icon),
            Message             = viewModel.Message,
            Visible             = viewModel.Visible,
            ButtonText          = viewModel.ButtonText,
            HasCloseButton      = viewModel.HasCloseButton
        };
    }


    /// <summary>
    /// A null icon yields null. Otherwise the image work runs through the GUI thread executor: a
    /// non-Bitmap image is first copied into a new Bitmap, then written as PNG bytes, which are
    /// base64-encoded.
    /// </summary>
    private string? ToBase64(Image? image)
    {
        if (image == null)
        {
            return null;
        }

        return Convert.ToBase64String(guiThreadExecutor.Execute(() =>
        {
            var bitmap = image as Bitmap ?? new Bitmap(image);
            return bitmap.ToByteArray(ImageFormat.Png);
        }));
    }


    /// <summary>
    /// Changes held by the edit state handler are flushed before the base save runs. Discard below
    /// follows the same order.
    /// </summary>
    public override void Save(IProgressInfo info = null, bool raiseEvents = true)
    {
        editStateHandler.FlushChanges(info);
        base.Save(info, raiseEvents);
    }


    public override void Discard(IProgressInfo info = null)
    {
        editStateHandler.FlushChanges(info);
        base.Discard(info);
    }


    /// <summary>
    /// Neutral mode is read directly from the edit state handler.
    /// </summary>
    public override bool IsInNeutralMode => editStateHandler.InNeutralState;


    private readonly IGuiThreadExecutor                                                   guiThreadExecutor;
    private readonly System.Collections.Generic.IReadOnlyList<NotificationBarViewModel>   notificationBarViewModels;
    private readonly WebEditorControl webEditor;
    private readonly WebEditorSelectionHandler                                     selectionHandler;
    private readonly WebEditorDragDropHandler                                      dragDropHandler;
    private readonly WebEditorEditStateHandler                                     editStateHandler;
}
