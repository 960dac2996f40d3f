/*
 * Chooses the editor for a system text collection and, when the modernized editor setting is on,
 * hosts a web page that edits the texts. The provider is a service. Each time a tab is created, it
 * builds either the web editor or the older SystemTextCollectionEditor. The web editor loads the
 * "system-texts-editor" UI component from the modeler web server and talks to it only through
 * string messages. The page asks the host to save, confirm a reset, check whether Maia
 * translations can be generated, or show a dialog, and the host answers by posting messages back.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.DragDrop;
using Zenranix.Modeler.Controls.WebBrowser;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.Clipboard;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.NotificationBar;
using Zenranix.Modeler.Core.View.Texts;
using Zenranix.Modeler.Core.View.Texts.Maia;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using Localizations = Zenranix.Modeler.Internationalization.Localizations;

namespace Zenranix.Modeler.WebEditors.Texts
{
    [Service]
    internal class SystemTextCollectionViewProvider : TabbedDocumentViewProviderBase<SystemTextCollection>
    {
        private readonly IDialogs dialogs;
        private readonly IProjectManager projectManager;
        private readonly IStorageUI storageUI;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IClipboard clipboard;
        private readonly IModelerSettingsManager modelerSettingsManager;
        /// <summary>
        /// Only the older editor takes the UI framework control factory; the web editor gets the
        /// web server and drag-drop helper instead.
        /// </summary>
        private readonly Zenranix.Modeler.UIFramework.IUIFrameworkControlFactory uiFrameworkControlFactory;
        private readonly IEnumerable<INotificationBarFactory> notificationBarFactories;
        private readonly WebServer.IModelerWebServer modelerWebServer;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IDragDropHelper dragDropHelper;
        private readonly IMaiaTranslationsValidator maiaTranslationsValidator;

        public SystemTextCollectionViewProvider(
            IDialogs dialogs,
            IProjectManager projectManager,
            IStorageUI storageUI,
            IToolWindowManager toolWindowManager,
            IClipboard clipboard,
            IModelerSettingsManager modelerSettingsManager,
            Zenranix.Modeler.UIFramework.IUIFrameworkControlFactory uiFrameworkControlFactory,
            IEnumerable<INotificationBarFactory> notificationBarFactories,
            WebServer.IModelerWebServer modelerWebServer,
            IGuiThreadExecutor guiThreadExecutor,
            IDragDropHelper dragDropHelper,
            IMaiaTranslationsValidator maiaTranslationsValidator
        )
        {
            this.dialogs = dialogs;
            this.projectManager = projectManager;
            this.storageUI = storageUI;
            this.toolWindowManager = toolWindowManager;
            this.clipboard = clipboard;
            this.modelerSettingsManager = modelerSettingsManager;
            this.uiFrameworkControlFactory = uiFrameworkControlFactory;
            this.notificationBarFactories = notificationBarFactories;
            this.modelerWebServer = modelerWebServer;
            this.guiThreadExecutor = guiThreadExecutor;
            this.dragDropHelper = dragDropHelper;
            this.maiaTranslationsValidator = maiaTranslationsValidator;
        }

        protected override ITabbedEditor CreateTabbedEditor(SystemTextCollection systemTextCollection)
        {
            // The setting is read on every call, so changing it affects editors created
            // afterwards, while tabs already open keep the editor they were built with.
            if (modelerSettingsManager.Settings.EnableModernizedSystemTextsEditor)
            {
                return new WebSystemTextCollectionEditor(modelerSettingsManager, systemTextCollection, projectManager, storageUI, toolWindowManager, clipboard, dialogs, this.modelerWebServer, this.dragDropHelper, this.notificationBarFactories, this.guiThreadExecutor, this.maiaTranslationsValidator);
            }
            return new SystemTextCollectionEditor(systemTextCollection, projectManager, storageUI, toolWindowManager, clipboard, dialogs, modelerSettingsManager, uiFrameworkControlFactory, notificationBarFactories);
        }
    }

    /// <summary>
    /// Pairs a text with the category, item and parameters of its SystemTextInfo. Only Text is
    /// settable; the other three are fixed when the value is built.
    /// </summary>
    internal class SystemTextValue
    {
        public SystemTextValue(string text, SystemTextInfo info)
        {
            Text = text;
            Category = info.Category;
            Item = info.Item;
            Parameters = info.Parameters;
        }

        public string Text { get; set; }

        [UsedImplicitly]
        public string Category { get; }
        [UsedImplicitly]
        public string Item { get; }
        [UsedImplicitly]
        public string[] Parameters { get; } 
    }

    internal class WebSystemTextCollectionEditor : TabbedWebEditor
    {
        private readonly IMaiaTranslationsValidator translationsValidator;
        /// <summary>
        /// The names the page may send as messageType in a showDialog request; parsing matches
        /// these exact names.
        /// </summary>
        private enum MessageType
        {
            Info, Error, Warning
        }

        public WebSystemTextCollectionEditor(IModelerSettingsManager modelerSettingsManager, SystemTextCollection systemTextCollection, IProjectManager projectManager, IStorageUI storageUI, IToolWindowManager toolWindowManager, IClipboard clipboard, IDialogs dialogs, WebServer.IModelerWebServer modelerWebServer, IDragDropHelper dragDropHelper, IEnumerable<INotificationBarFactory> notificationBarFactories, IGuiThreadExecutor guiThreadExecutor, IMaiaTranslationsValidator translationsValidator) : base(systemTextCollection, projectManager, storageUI, toolWindowManager, clipboard, dialogs, modelerSettingsManager, dragDropHelper, guiThreadExecutor, notificationBarFactories)
        {
            this.translationsValidator = translationsValidator;
            this.AllowReload = true;
            this.BackgroundColor = (Color)Theming.ColorScheme.DockControl.TabbedEditorBackground;
            // The page URL comes from the web server for this component and page name, with no
            // extra argument. All later communication goes through PostMessage and OnMessage.
            Address = modelerWebServer.GetUIComponentUrl("system-texts-editor", "editor", null);
        }

        /// <summary>
        /// Rather than rebuilding host controls, asks the page to reload its own contents by
        /// posting "refresh".
        /// </summary>
        public override void RebuildContents()
        {
            PostMessage("refresh");
        }

        protected override void OnMessage(WebBrowserMessageEventArgs args)
        {
            // Base handling runs first for every message; the switch below only adds the
            // editor-specific commands and ignores any others.
            base.OnMessage(args);
            switch (args.Message) {
                case "saveDocument":
                    // Saves the whole document through the storage UI on the host side; the page
                    // only requests it.
                    Document.Save(storageUI);
                    break;
                case "confirmResetTranslations":
                    // The reset is a two-step handshake: the page asks, the host shows a warning
                    // with the page's question, and only on a yes does the page receive
                    // "resetTranslations" to carry out the reset. A missing or empty question, or
                    // a no, means nothing is posted back.
                    if (DoResetTranslations(args.Data))
                    {
                        PostMessage("resetTranslations");
                    }
                    break;
                case "confirmGenerateMaiaTranslations":
                    // Same handshake for Maia translations, but the validator decides instead of
                    // the user; when it refuses, the page gets no reply.
                    if (this.translationsValidator.CanGenerateTranslations())
                    {
                        this.PostMessage("generateMaiaTranslations");
                    }
                    break;
                case "showDialog":
                    var data = args.Data;
                    HandleDialogRequest(data);
                    break;
            }
        }

        /// <summary>
        /// Shows a host dialog described by the page's JSON. The message and messageDetails texts
        /// are passed through Localizations.NotI18n as they stand, and messageType picks Info,
        /// Error or Warning.
        /// </summary>
        private void HandleDialogRequest(JsonObject data)
        {
            var message = data["message"]?.ToString();
            var messageType = data["messageType"]?.ToString();
            var messageDetails = data["messageDetails"]?.ToString();

            // Nothing is shown when the message is missing or empty, or when the type does not
            // parse; a missing type fails TryParse. Enum.TryParse also accepts numeric strings, so
            // "1" selects Error, while an undefined number such as "7" parses but falls to the
            // default branch.
            if (string.IsNullOrEmpty(message) || !Enum.TryParse(messageType, out MessageType type))
            {
                return;
            }

            switch (type)
            {
                case MessageType.Info:
                    dialogs.Info(Localizations.NotI18n(message), Localizations.NotI18n(messageDetails));
                    break;
                case MessageType.Error:
                    dialogs.Error(Localizations.NotI18n(message), Localizations.NotI18n(messageDetails));
                    break;
                case MessageType.Warning:
                    dialogs.Warning(Localizations.NotI18n(message), Localizations.NotI18n(messageDetails));
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Returns true only when the page supplied a non-empty question and the user confirmed the
        /// warning dialog showing that question as sent.
        /// </summary>
        private bool DoResetTranslations(JsonObject data)
        {
            var question = data["question"]?.ToString();
            return !string.IsNullOrEmpty(question) && this.dialogs.AskWarning(question);
        }
    }
}
