using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;
using Zenranix.StudioPro.ExtensionsAPI.Drawing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.DockablePane;
using Zenranix.StudioPro.ExtensionsAPI.UI.Menu;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;
using Zenranix.StudioPro.ExtensionsAPI.UI.Tab;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebView;
using Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs;
using Zenranix.StudioPro.ExtensionsAPI.UI.Events;

namespace Zenranix.StudioPro.ExtensionsAPI
{
    public abstract class ExtensionBase
    {
        [Import] 
        IConfigurationService configurationService;

        internal ExtensionBase() { }

        protected IConfiguration Configuration 
        {
            get
            {
                // Configuration comes from the imported service, which MEF fills only after
                // construction; reading this property from a constructor finds the service or its
                // value null and throws.
                var result = this.configurationService?.Configuration;
                if (result is null)
                    throw new InvalidOperationException("Configuration is not available until the extension is fully constructed. You can use IConfigurationService instead.");

                return result;
            }
        }
    }
}

namespace Zenranix.StudioPro.ExtensionsAPI.UI
{
    public abstract class UIExtensionBase : ExtensionBase
    {
        /// <summary>
        /// The current app (the selected app).
        /// </summary>
        internal IModel? currentApp;

        /// <summary>
        /// The base URL of the web server that is running the extension web content.
        /// <br/>It may be null if the web server is not enabled. This can be checked on ExtensionLoaded event or later.
        /// </summary>
        internal Uri? webServerBaseUrl;

        public event System.Action? OnWebServerBaseUrlChanged;

        internal void InitWebServerBaseUrl(Uri url)
        {
            if (url is null)
                throw new ArgumentNullException(nameof(url));
            // Passing the same URL again is a no-op, so OnWebServerBaseUrlChanged fires only when
            // the value actually differs from the stored one, including the first time it is set.
            if (this.webServerBaseUrl?.Equals(url) == true)
                return;

            this.webServerBaseUrl = url;
            this.OnWebServerBaseUrlChanged?.Invoke();
        }

        private readonly ConcurrentDictionary<Type, List<IEventSubscription>> eventSubscriptions = new();

        internal UIExtensionBase() { }

        /// <summary>
        /// Gets the current application model.
        /// </summary>
        /// <remarks>
        /// The current application model represents the currently selected application in the extension point.
        /// It allows access to the model data and functionalities related to the current application.
        /// </remarks>
        protected IModel? CurrentApp
        {
            get { return this.currentApp; }
        }

        protected IEventSubscription Subscribe<TEvent>(Action onEvent)
            where TEvent : IEvent
        {
            if (onEvent is null)
                throw new ArgumentNullException(nameof(onEvent));

            // Both overloads wrap the handler in the same subscription type, so the parameterless
            // form simply ignores the event instance it receives.
            ActionEventSubscription<TEvent> subscription = new(e => onEvent());
            return this.SubscribeToEvent(subscription);
        }

        protected IEventSubscription Subscribe<TEvent>(Action<TEvent> onEvent)
            where TEvent : IEvent
        {
            if (onEvent is null)
                throw new ArgumentNullException(nameof(onEvent));

            ActionEventSubscription<TEvent> subscription = new(e => onEvent(e));
            return this.SubscribeToEvent(subscription);
        }

        private IEventSubscription SubscribeToEvent<TEvent>(ActionEventSubscription<TEvent> eventSubscription)
            where TEvent : IEvent
        {
            // AddOrUpdate may run the update delegate more than once under contention, and the
            // per-type List is mutated in place without a lock, so concurrent subscribes to the
            // same event type can add the same subscription twice or race on the list.
            this.eventSubscriptions.AddOrUpdate(typeof(TEvent),
                _ => [eventSubscription],
                (_, list) =>
                {
                    list.Add(eventSubscription);
                    return list;
                });
            return eventSubscription;
        }

        protected void Unsubscribe(IEventSubscription subscription)
        {
            // Unsubscribing a subscription that was never added, or one already removed, finds
            // nothing to remove and leaves the dictionary unchanged.
            if (this.eventSubscriptions.TryGetValue(subscription.EventType, out var list))
            {
                list.Remove(subscription);
                // The entry for the event type is dropped once its last subscription goes, so
                // GetSubscriptionsFor falls back to an empty sequence rather than returning an
                // empty list.
                if (list.Count == 0)
                    _ = this.eventSubscriptions.TryRemove(subscription.EventType, out var _);
            }
        }

        internal IEnumerable<IEventSubscription> GetSubscriptionsFor<TEvent>() where TEvent : IEvent
        {
            // The live list is returned, not a copy, so a handler that subscribes or unsubscribes
            // while callers enumerate it changes the collection during enumeration.
            if (this.eventSubscriptions.TryGetValue(typeof(TEvent), out var list))
                return list;

            return [];
        }

        /// <summary>
        /// The base URL of the web server that is running the extension web content.
        /// </summary>
        protected Uri WebServerBaseUrl
        {
            get
            {
                // Reading this before the web server URL has been set throws; code that needs it
                // should run from the ExtensionLoaded event or later.
                if (this.webServerBaseUrl is null)
                    throw new InvalidOperationException($"{nameof(WebServerBaseUrl)} is only available after the extension has been fully constructed." +
                        $"Subscribe to the {nameof(ExtensionLoaded)} event to execute code immediately after the extension has been constructed.");

                return this.webServerBaseUrl;
            }
        }
    }
}

namespace Zenranix.StudioPro.ExtensionsAPI.UI
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        internal ViewModelBase() { }

        private PropertyChangedEventHandler? propertyChanged;

        /// <summary>
        /// The event is exposed both explicitly for INotifyPropertyChanged consumers and as an
        /// internal event; both share one backing delegate, so handlers added either way receive
        /// every notification.
        /// </summary>
        event PropertyChangedEventHandler? INotifyPropertyChanged.PropertyChanged
        {
            add { this.propertyChanged += value; }
            remove { this.propertyChanged -= value; }
        }

        internal event PropertyChangedEventHandler? PropertyChanged
        {
            add { this.propertyChanged += value; }
            remove { this.propertyChanged -= value; }
        }

        void OnPropertyChanged(string propertyName)
        {
            this.propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void SetPropertyIfChanged<T>(ref T field, T value, bool throwIfNullOrEmptyString = true, bool triggerNotification = true, [CallerMemberName] string? propertyName = null)
        {
            // The equality check comes before validation, so assigning the current value is always
            // accepted even if it would otherwise be rejected as null or empty.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;

            // Null and, for strings, the empty string are rejected unless the caller opts out; for
            // example Title = "" throws, while Icon passes false and may be set to null.
            if (throwIfNullOrEmptyString &&
                (value is null || (value is string s && string.IsNullOrEmpty(s))))
            {
                throw new ArgumentNullException(nameof(value));
            }

            field = value;
            // CallerMemberName fills propertyName with the calling property's name, so the
            // notification reports for example "Caption" without the caller passing it.
            if (triggerNotification)
                OnPropertyChanged(propertyName!);
        }
    }
}

namespace Zenranix.StudioPro.ExtensionsAPI.UI.WebView
{
    public sealed class MessageReceivedEventArgs : EventArgs
    {
        internal MessageReceivedEventArgs(string message, JsonObject data)
        {
            this.Message = message;
            this.Data = data;
        }

        /// <summary>
        /// The message name.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// The data associated with the message.
        /// </summary>
        public JsonObject Data { get; }
    }
}

namespace Zenranix.StudioPro.ExtensionsAPI.UI.WebServer
{
    /// <summary>
    /// Represents an extension that can be initialized with a web server.
    /// </summary>
    public abstract class WebServerExtension : UIExtensionBase
    {
        /// <summary>
        /// Should be implemented to initialize the web server.
        /// </summary>
        /// <param name="webServer">The web server.</param>
        public abstract void InitializeWebServer(IWebServer webServer);
    }
}

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Tab
{
    public abstract class TabViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Should be called when tab is closed (usually in Dispose).
        /// </summary>
        public Action? OnClosed { get; set; }


        string title = "Extension tab";

        /// <summary>
        /// For WebServer extension, this is analogous to the browser tab title,
        /// that is, the title should match the web server page title.
        /// </summary>
        public string Title
        {
            get => this.title;
            set => SetPropertyIfChanged(ref this.title, value);
        }


        StudioProImage? icon;

        /// <summary>
        /// The icon for the tab.
        /// </summary>
        public StudioProImage? Icon
        {
            get { return icon; }
            set { SetPropertyIfChanged(ref this.icon, value, throwIfNullOrEmptyString: false); }
        }
    }

    public abstract class WebViewTabViewModel : TabViewModelBase
    {
        public abstract void InitWebView(IWebView webView);
    }
}

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Services
{
    public abstract class SelectorDialogOptions<TStructure, TContainerStructure>
        where TStructure : class, IStructure
        where TContainerStructure : class, IStructure
    {
        /// <summary>
        /// Defaults to true, so the dialog lets the user choose no element unless this is turned
        /// off.
        /// </summary>
        public bool AllowNone { get; set; } = true;

        internal SelectorDialogOptions(IAbstractUnit context, TStructure? initialSelection)
        {
            if (context == null)
                throw new ArgumentNullException(nameof(context));

            // Only documents, folders and modules are accepted as the position of the selector;
            // any other unit kind is rejected here, before any property is assigned.
            if (context is not IDocument && context is not IFolder && context is not IModule)
                throw new ArgumentException("context should be an IDocument, IFolder or IModule", nameof(context));

            Context = context;
            InitialSelection = initialSelection;
        }

        /// <summary>
        /// Context is the unit the selector is positioned in.
        /// </summary>
        public IAbstractUnit Context { get; }

        /// <summary>
        /// Structure that should be pre-selected.
        /// </summary>
        public TStructure? InitialSelection { get; }

        public Func<TStructure, bool>? Filter { get; set; }

        /// <summary>
        /// The delegate receives the container structure and returns the newly created element; for
        /// entities the container is a module, for documents a folder base.
        /// </summary>
        public Func<TContainerStructure, TStructure>? CreateElement { get; set; }
    }

    public sealed class DocumentSelectorDialogOptions<TDocument> : SelectorDialogOptions<TDocument, IFolderBase>
        where TDocument : class, IDocument
    {
        public DocumentSelectorDialogOptions(IAbstractUnit context, TDocument? initialSelection = null)
            : base(context, initialSelection)
        { }
    }

    public sealed class EntitySelectorDialogOptions : SelectorDialogOptions<IEntity, IModule>
    {
        public EntitySelectorDialogOptions(IAbstractUnit context, IEntity? initialSelection)
            : base(context, initialSelection)
        { }
    }

    public sealed class SelectorResult<TStructure> where TStructure : class, IStructure
    {
        internal SelectorResult(bool isCanceled, TStructure? selection)
        {
            this.IsCanceled = isCanceled;
            this.Selection = selection;
        }

        /// <summary>
        /// True if the dialog was cancelled.
        /// </summary>
        public bool IsCanceled { get; }

        /// <summary>
        /// The selected structure.
        /// </summary>
        public TStructure? Selection { get; }
    }
}

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Microflows
{
    public sealed class EditMicroflowExpressionResult
    {
        internal EditMicroflowExpressionResult(bool isCanceled, IMicroflowExpression? expression)
        {
            this.IsCanceled = isCanceled;
            this.Expression = expression;
        }

        /// <summary>
        /// True if the dialog was cancelled.
        /// </summary>
        public bool IsCanceled { get; }

        /// <summary>
        /// The edited expression.
        /// </summary>
        public IMicroflowExpression? Expression { get; }
    }
}

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Menu
{
    /// <summary>
    /// Represents an extension that can add new menus to the Context Menu of the elements in the Explorer.
    /// </summary>
    public abstract class ContextMenuExtension<TElement> : UIExtensionBase, IContextMenuExtension
        where TElement : IContextMenuStructure
    {
        /// <summary>
        /// Create a viewmodel of the menu to be displayed in the context menu.
        /// </summary>
        /// <param name="element">The model element</param>
        /// <returns>A collection of menu objects to be displayed in the context menu.</returns>
        public abstract IEnumerable<MenuViewModel> GetContextMenus(TElement element);

        public Type StructureType
        {
            get { return typeof(TElement); }
        }

        /// <summary>
        /// The element is cast to TElement without a check, so the caller must pass an element of
        /// StructureType or an InvalidCastException is thrown.
        /// </summary>
        IEnumerable<MenuViewModel> IContextMenuExtension.GetContextMenusInternal(object element)
        {
            return GetContextMenus((TElement)element);
        }
    }

    /// <summary>
    /// Represents an extension that can add new menus, this will extend the main extended Menus of the StudioPro.
    /// </summary>
    public abstract class MenuExtension : UIExtensionBase
    {
        /// <summary>
        /// Create menu objects for the extension. These menu objects will be extended in the Extensions Menu list.
        /// </summary>
        /// <returns>A collection of menu objects.</returns>
        public abstract IEnumerable<MenuViewModel> GetMenus();
    }

    /// <summary>
    /// A view model of a menu item.
    /// </summary>
    public sealed class MenuViewModel : ViewModelBase
    {
        string caption;
        bool isEnabled = true;

        private readonly List<MenuViewModel> _subMenus = [];

        private MenuViewModel(string caption)
        {
            // Captions may not be null or empty in any constructor, matching the rule
            // SetPropertyIfChanged applies when Caption is later changed.
            if (string.IsNullOrEmpty(caption))
                throw new ArgumentNullException(nameof(caption));

            this.caption = caption;
            Separator = MenuSeparator.None;
        }

        /// <summary>
        /// Adds a new clickable menu item.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="action">The action to perform when clicked.</param>
        /// <exception cref="ArgumentNullException" />
        public MenuViewModel(string caption, Action action) : this(caption)
        {
            // A null action is not checked and is stored as is.
            MenuAction = action;
        }

        /// <summary>
        /// Adds a new menu item of a menu holding new submenus.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="subMenus">The submenus.</param>
        /// <exception cref="ArgumentNullException" />
        public MenuViewModel(string caption, IEnumerable<MenuViewModel> subMenus) : this(caption)
        {
            // Calling Any on a null sequence throws ArgumentNullException; an empty sequence is
            // rejected so a submenu holder always has at least one child.
            if (!subMenus.Any())
                throw new InvalidOperationException("Submenus should not be an empty list.");

            // The submenus are copied into the private list when constructed, so later changes to
            // the caller's collection are not reflected here.
            _subMenus.AddRange(subMenus);
        }

        /// <summary>
        /// The type of separator that should be displayed before or after the menu item.
        /// </summary>
        public MenuSeparator Separator { get; set; }

        /// <summary>
        /// The caption of the menu
        /// </summary>
        public string Caption
        {
            get { return caption; }
            set { SetPropertyIfChanged(ref caption, value); }
        }

        /// <summary>
        /// Whether this menu item is enabled or not. If the menu has submenus, this property should be set to true.
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
            // A bool is never null, so the null-or-empty check cannot throw here and only the
            // equality check matters.
            set { SetPropertyIfChanged(ref isEnabled, value); }
        }

        /// <summary>
        /// The action performed when the menu is clicked. This property will be empty for menus that should have submenus.
        /// </summary>
        public Action? MenuAction { get; private set; }

        /// <summary>
        /// A readonly list of submenu in this <see cref="MenuViewModel"/>
        /// </summary>
        public IEnumerable<MenuViewModel> SubMenus { get { return _subMenus; } }
    }
}

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Events
{
    internal sealed class ActionEventSubscription<TEvent> : IEventSubscription where TEvent : IEvent
    {
        private readonly Action<TEvent> actionWithArgs;

        internal ActionEventSubscription(Action<TEvent> action)
        {
            actionWithArgs = action;
        }

        public Type EventType => typeof(TEvent);

        public void Invoke(IEvent? @event = default)
        {
            // The event is cast to TEvent without a check; invoking with an event of another type
            // throws InvalidCastException, and with null it passes null (or default for a value
            // type) to the handler.
            actionWithArgs.Invoke((TEvent)@event!);
        }
    }
}

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Events
{
    /// <summary>
    /// Represents an event that is triggered when the active document changes.
    /// </summary>
    public class ActiveDocumentChanged : IEvent
    {
        private readonly Func<IProject, IAbstractUnit>? getActiveDocument;        

        internal ActiveDocumentChanged(string documentName, string documentType, Func<IProject, IAbstractUnit>? getActiveDocument)
        {
            DocumentName = documentName;
            DocumentType = documentType;
            this.getActiveDocument = getActiveDocument;
        }

        /// <summary>
        /// Gets the active document based on the specified project.
        /// </summary>
        /// <param name="project">The project to retrieve the active document from.</param>
        /// <returns>The active document.</returns>
        public IAbstractUnit? GetDocument(IProject project)
        {
            // Returns null when the event was created without a lookup delegate.
            return this.getActiveDocument?.Invoke(project);
        }

        /// <summary>
        /// Gets the name of the document.
        /// </summary>
        /// <value>
        /// The name of the document.
        /// </value>
        public string DocumentName { get; }

        /// <summary>
        /// Gets the type of the document.
        /// </summary>
        /// <value>
        /// The type of the document.
        /// </value>
        public string DocumentType { get; }
    }

    /// <summary>
    /// Represents an extension loaded event.
    /// This event is triggered when an extension has loaded all the resouces necessary to operate.
    /// It can be used with <see cref="UIExtensionBase.Subscribe{TEvent}(System.Action)"/> method to 
    /// execute an action when the event occurs.
    /// </summary>
    public sealed class ExtensionLoaded : IEvent
    {
    }

    /// <summary>
    /// Represents an event when the extension is about to unloading.
    /// </summary>
    public sealed class ExtensionUnloading : IEvent
    {
        public ExtensionUnloading()
        { }
    }
}

namespace Zenranix.StudioPro.ExtensionsAPI.UI.DockablePane
{
    /// <summary>
    /// Represents an extension that can add dockable panes.
    /// </summary>
    public abstract class DockablePaneExtension : UIExtensionBase
    {
        /// <summary>
        /// Gets a unique string identifying this dockable pane.
        /// </summary>
        public abstract string Id { get; }

        /// <summary>
        /// Gets the initial position for the pane.
        /// </summary>
        public virtual DockablePanePosition InitialPosition => DockablePanePosition.Right;

        /// <summary>
        /// Opens the dockable pane, and returns the corresponding view model interface.
        /// </summary>
        /// <returns>The view model interface.</returns>
        public abstract DockablePaneViewModelBase Open();
    }
}

namespace Zenranix.StudioPro.ExtensionsAPI.UI.DockablePane
{
    public abstract class WebViewDockablePaneViewModel : DockablePaneViewModelBase
    {
        public abstract void InitWebView(IWebView webView);
    }
}

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs
{
    public abstract class ModalDialogViewModelBase : ViewModelBase
    {
        internal Action<Exception>? ExceptionOccurred;

        /// <summary>
        /// The initializer is replaced by the constructor, so Title is whatever string was passed
        /// in, including null.
        /// </summary>
        public string Title { get; } = "";

        int? height;
        public int? Height 
        { 
            get => height;
            // Height is validated with the default flag, so setting it back to null throws
            // ArgumentNullException once it holds a value.
            set => SetPropertyIfChanged(ref height, value);
        }

        public int? Width { get; init; }

        public Action? OnClosed { get; set; }

        public Action<System.ComponentModel.CancelEventArgs>? OnClosing { get; set; }

        internal Action CloseDialog { get; set; }

        internal ModalDialogViewModelBase(string title)
        {
            Title = title;
        }
    }
}

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Dialogs
{
    public abstract class WebViewModalDialogViewModel : ModalDialogViewModelBase
    {
        public abstract void InitWebView(IWebView webView);

        public WebViewModalDialogViewModel(string title) : base(title)
        {
        }
    }
}
