/*
 * Builds the Edit menu's items (undo, redo, cut, copy, paste, delete, go-to, back, forward) and
 * the preferences item, and keeps their enabled state and undo/redo labels in step with whichever
 * control currently handles edit actions. The constructor wires events from the editor manager,
 * the project manager and, on macOS, input-control focus. Each of these paths ends in UpdateItems,
 * which does its work through the GUI thread executor and then calls DoUpdateItems. The item
 * actions read the activeHandler field when clicked, so they act on the handler current at that
 * moment. On macOS the six editing items are also hidden while a plain input control has focus,
 * and shown again when a tabbed editor gains focus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Focus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.EditActions;
using Zenranix.Modeler.Core.View.Find;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using ILogManager = Zenranix.Modeler.Utility.Logging.ILogManager;
using ILogger = Zenranix.Modeler.Utility.Logging.ILogger;
using IKeysPressedProvider = Zenranix.Modeler.Controls.IKeysPressedProvider;
using IGuiThreadExecutor = Zenranix.Modeler.Controls.IGuiThreadExecutor;
using FocusUtil = Zenranix.Modeler.Controls.Focus.FocusUtil;
using OSPlatform = System.Runtime.InteropServices.OSPlatform;
using RuntimeInformation = System.Runtime.InteropServices.RuntimeInformation;

namespace Zenranix.Modeler.Core.View.Menus
{
    [ServiceAttribute]
    internal class EditMenuItemsProvider : IMenuItemsProvider
    {
        private readonly IDialogManager dialogManager;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IProjectManager projectManager;
        private readonly IProjectExplorerManager projectExplorerManager;
        private readonly IIconManager iconManager;
        private readonly IDocumentViewManager documentViewManager;
        private readonly IKeyBindingsHandler keyBindingsHandler;
        private readonly IGoToDialogStateManager goToDialogStateManager;

        private readonly ILogger logger;

        private readonly MenuItemViewModel preferencesMenuItem;

        private readonly MenuItemViewModel undoMenuItem;
        private readonly MenuItemViewModel redoMenuItem;
        private readonly MenuItemViewModel cutMenuItem;
        private readonly MenuItemViewModel copyMenuItem;
        private readonly MenuItemViewModel pasteMenuItem;
        private readonly MenuItemViewModel deleteMenuItem;
        private readonly MenuItemViewModel gotoItemViewModel;

        /// <summary>
        /// The six shortcut combinations of the editing items. DoUpdateItems suspends or resumes
        /// them as one set through keyBindingsHandler, depending on the active handler's
        /// SuppressEditActions.
        /// </summary>
        private readonly Keys[] editKeyBindings;

        /// <summary>
        /// Holds the six editing items in menu order. It is filled only on macOS, so on other
        /// platforms ShowOrHideItems has nothing to toggle.
        /// </summary>
        private readonly List<MenuItemViewModel> customEditingMenuItemViewModels = new List<MenuItemViewModel>();

        private readonly ProjectEnabledMenuItemViewModel moveBackMenuItem;
        private readonly ProjectEnabledMenuItemViewModel moveForwardMenuItem;

        /// <summary>
        /// The current edit target. It is null when the active control is not an
        /// IEditActionHandler, and then every editing item is disabled.
        /// </summary>
        private IEditActionHandler? activeHandler;
        /// <summary>
        /// A one-shot flag. OnDocumentContentsChanged clears it while an input control holds focus,
        /// so the next UpdateItems skips re-showing the hidden editing items; that same UpdateItems
        /// then sets it back to true.
        /// </summary>
        private bool shouldUpdateMenuItemsVisibility = true;

        public EditMenuItemsProvider(
            IDialogManager dialogManager,
            IPreferencesDialogManager preferencesDialogManager,
            ITabbedEditorManager editorManager,
            IGuiThreadExecutor guiThreadExecutor,
            IProjectManager projectManager,
            IProjectExplorerManager projectExplorerManager,
            IIconManager iconManager,
            IDocumentViewManager documentViewManager,
            IKeyBindingsHandler keyBindingsHandler,
            IGoToDialogStateManager goToDialogStateManager,
            IKeysPressedProvider keysPressedProvider,
            ILogManager logManager,
            IHistoryNavigationViewModel historyNavigationViewModel)
        {
            this.dialogManager = dialogManager;
            this.guiThreadExecutor = guiThreadExecutor;
            this.projectManager = projectManager;
            this.projectExplorerManager = projectExplorerManager;
            this.iconManager = iconManager;
            this.documentViewManager = documentViewManager;
            this.keyBindingsHandler = keyBindingsHandler;
            this.goToDialogStateManager = goToDialogStateManager;
            logger = logManager.GetCurrentClassLogger();

            // The five letter shortcuts share the modifier reported by keysPressedProvider; for
            // example, cut is that modifier combined with Keys.X.
            var commonModifier = keysPressedProvider.CommonModifier;
            var cutParts = commonModifier | Keys.X;
            var copyParts = commonModifier | Keys.C;
            var pasteParts = commonModifier | Keys.V;
            var undoParts = commonModifier | Keys.Z;
            var redoParts = commonModifier | Keys.Y;

            // Seeds the handler from the editor already active at construction. Passing null as
            // the old handler means the helper only subscribes, and it fires the callback at once
            // if that editor already has focus.
            activeHandler = editorManager.ActiveEditor;
            EditMenuItemsProviderHelper.SubscribeTabbedEditorFocusEvents(null, activeHandler, OnTabbedEditorGotFocused);

            editKeyBindings = new[] { cutParts, copyParts, pasteParts, Keys.Delete, undoParts, redoParts };

            // Later changes of the active control go through OnActiveControlChanged, which moves
            // the subscriptions from the old handler to the new one.
            editorManager.RegisterActiveControlChangedHandler(OnActiveControlChanged);
            projectManager.ProjectDocumentContentsChanged += OnDocumentContentsChanged;

            // Only macOS listens for input controls gaining focus, matching the list of hideable
            // items built further down.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                FocusUtil.InputControlGotFocused += OnInputControlGotFocused;
            }

            // Group counter: the items from undo through delete take groups 0 to 5, which leaves
            // group at 6 afterwards.
            var group = 0;

            // Undo and redo start disabled; DoUpdateItems enables them and sets their labels once
            // a handler is known. The lambda reads the activeHandler field when it is invoked, not
            // the value it had at construction.
            undoMenuItem = new MenuItemViewModel(
                TopLevelMenu.Edit,
                group++,
                Localizations.I18n("&Undo"),
                () => Undo(activeHandler),
                false,
                undoParts);
            redoMenuItem = new MenuItemViewModel(
                TopLevelMenu.Edit,
                group++,
                Localizations.I18n("&Redo"),
                () => Redo(activeHandler),
                false,
                redoParts,
                false,
                true);
            // Unlike undo and redo, the cut, copy, paste and delete items take their initial
            // enabled state from the handler present at construction.
            cutMenuItem = new MenuItemViewModel(
                TopLevelMenu.Edit,
                group++,
                Localizations.I18n("Cu&t"),
                () => Cut(activeHandler),
                CanCut(activeHandler),
                cutParts);
            copyMenuItem = new MenuItemViewModel(
                TopLevelMenu.Edit,
                group++,
                Localizations.I18n("&Copy"),
                () => Copy(activeHandler),
                CanCopy(activeHandler),
                copyParts);
            pasteMenuItem = new MenuItemViewModel(
                TopLevelMenu.Edit,
                group++,
                Localizations.I18n("&Paste"),
                () => Paste(activeHandler),
                CanPaste(activeHandler),
                pasteParts);
            deleteMenuItem = new MenuItemViewModel(
                TopLevelMenu.Edit,
                group++,
                Localizations.I18n("&Delete"),
                () => Delete(activeHandler),
                CanDelete(activeHandler),
                Keys.Delete,
                false,
                true);

            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                // These six items are the ones the helper hides and shows; on Linux the list stays
                // empty.
                customEditingMenuItemViewModels.AddRange(new[] { undoMenuItem, redoMenuItem, cutMenuItem, copyMenuItem, pasteMenuItem, deleteMenuItem });
            }

            // With group at 6 after the editing items, go-to lands in group 11.
            gotoItemViewModel = new ProjectEnabledMenuItemViewModel(
                projectManager,
                TopLevelMenu.Edit,
                group + 5, // Work around Linux issue of disappearing group
                Localizations.I18n(StringUtil.Ellipsify("&Go to")),
                GoTo,
                commonModifier | Keys.G,
                false,
                true);

            // Back and forward use fixed groups 13 and 14 and Control-based shortcuts
            // (Control+Minus and Control+Shift+Minus) instead of the common modifier, and they run
            // the history view model's commands.
            moveBackMenuItem = new ProjectEnabledMenuItemViewModel(projectManager, TopLevelMenu.Edit, 13, Localizations.I18n("&Back"), historyNavigationViewModel.NavigateBackwardCommand, false, Keys.Control | Keys.Minus, true, false);
            moveForwardMenuItem = new ProjectEnabledMenuItemViewModel(projectManager, TopLevelMenu.Edit, 14, Localizations.I18n("For&ward"), historyNavigationViewModel.NavigateForwardCommand, false, Keys.Control | Keys.Shift | Keys.Minus, false, true);

            // On Windows the item sits in the Edit menu at group 21, labelled Preferences, with no
            // shortcut. Elsewhere it goes to the Application menu at position 0, labelled
            // Settings, with the common modifier plus Comma.
            preferencesMenuItem = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ?
                new MenuItemViewModel(
                    TopLevelMenu.Edit,
                    21,
                    Localizations.I18n(StringUtil.Ellipsify("Pr&eferences")),
                    preferencesDialogManager.Show,
                    true) :
                new MenuItemViewModel(
                    TopLevelMenu.Application,
                    0,
                    Localizations.I18n(StringUtil.Ellipsify("Settings")),
                    preferencesDialogManager.Show,
                    true,
                    commonModifier | Keys.Comma,
                    true);
        }

        /// <summary>
        /// Subscribed only on macOS. It hides the editing items while a plain input control has
        /// focus.
        /// </summary>
        private void OnInputControlGotFocused()
        {
            EditMenuItemsProviderHelper.ShowOrHideItems(false, customEditingMenuItemViewModels);
        }

        /// <summary>
        /// Shows the editing items again when a tabbed editor gains focus. The helper attaches this
        /// handler only on non-Windows platforms.
        /// </summary>
        private void OnTabbedEditorGotFocused(object? sender, EventArgs e)
        {
            EditMenuItemsProviderHelper.ShowOrHideItems(true, customEditingMenuItemViewModels);
        }

        /// <summary>
        /// Throws ApplicationException when no project is open. Otherwise it builds a fresh
        /// GoToDocumentForm on every call and shows it through the dialog manager.
        /// </summary>
        private void GoTo()
        {
            if (projectManager.Project == null)
            {
                throw new ApplicationException("This menu item requires an open project");
            }

            dialogManager.ShowEtoDialog(new GoToDocumentForm(projectManager, guiThreadExecutor, projectExplorerManager, iconManager, documentViewManager, goToDialogStateManager));
        }

        /// <summary>
        /// Called by the editor manager when the active control changes. A control that does not
        /// implement IEditActionHandler yields a null handler, which disables every editing item.
        /// </summary>
        private void OnActiveControlChanged(ISelectedObjectProvider? control)
        {
            var oldActiveHandler = activeHandler;
            var newActiveHandler = control as IEditActionHandler;

            // The focus subscription moves first. If the new editor already has focus, the helper
            // invokes OnTabbedEditorGotFocused immediately.
            EditMenuItemsProviderHelper.SubscribeTabbedEditorFocusEvents(oldActiveHandler, newActiveHandler, OnTabbedEditorGotFocused);

            // Unsubscribing the old handler stops a control that is no longer active from
            // triggering menu refreshes.
            if (oldActiveHandler != null)
            {
                LoggerUtil.Trace(logger, "Unsubscribing from SelectedObjectChanged event of {0}", oldActiveHandler);
                oldActiveHandler.SelectedObjectChanged -= UpdateItems;
                oldActiveHandler.EditCapabilitiesChanged -= UpdateItems;
            }

            if (newActiveHandler != null)
            {
                LoggerUtil.Trace(logger, "Subscribing to SelectedObjectChanged event of {0}", newActiveHandler);
                newActiveHandler.SelectedObjectChanged += UpdateItems;
                newActiveHandler.EditCapabilitiesChanged += UpdateItems;
            }

            LoggerUtil.Trace(logger, "Setting activeHandler to {0}", newActiveHandler?.ToString() ?? "null");
            // Assigned before UpdateItems, so DoUpdateItems reads the new handler.
            activeHandler = newActiveHandler;

            UpdateItems();
        }

        /// <summary>
        /// The flag is cleared only when the last focused input control still exists and has focus.
        /// The following refresh then updates enabled state without re-showing items that macOS
        /// input focus hid.
        /// </summary>
        private void OnDocumentContentsChanged(DocumentContentsChangedEventArgs args)
        {
            if (FocusUtil.LastFocusedInputControl != null && !FocusUtil.LastFocusedInputControl.IsDisposed && FocusUtil.LastFocusedInputControl.HasFocus)
            {
                shouldUpdateMenuItemsVisibility = false;
            }

            UpdateItems();
        }

        /// <summary>
        /// Cut, copy, paste and delete share this shape: a null handler makes the action a no-op,
        /// but the item states are refreshed either way.
        /// </summary>
        private void Cut(IEditActionHandler? handler)
        {
            if (handler != null)
            {
                handler.HandleEditAction(EditAction.Cut);
            }

            UpdateItems();
        }

        private void Copy(IEditActionHandler? handler)
        {
            if (handler != null)
            {
                handler.HandleEditAction(EditAction.Copy);
            }

            UpdateItems();
        }

        private void Paste(IEditActionHandler? handler)
        {
            if (handler != null)
            {
                handler.HandleEditAction(EditAction.Paste);
            }

            UpdateItems();
        }

        private void Delete(IEditActionHandler? handler)
        {
            if (handler != null)
            {
                handler.HandleEditAction(EditAction.Delete);
            }

            UpdateItems();
        }

        /// <summary>
        /// Runs the refresh through guiThreadExecutor, because it is reached from editor events and
        /// document-change events as well as from menu actions. The flag is read and reset inside
        /// that work, so clearing it skips the show step for the next refresh only.
        /// </summary>
        private void UpdateItems()
        {
            guiThreadExecutor.Execute(() =>
            {
                if (shouldUpdateMenuItemsVisibility)
                {
                    EditMenuItemsProviderHelper.ShowOrHideItems(true, customEditingMenuItemViewModels);
                }

                shouldUpdateMenuItemsVisibility = true;
                DoUpdateItems();
            });
        }

        /// <summary>
        /// Recomputes every editing item from activeHandler. It is called only from the work that
        /// UpdateItems hands to the GUI thread executor.
        /// </summary>
        private void DoUpdateItems()
        {
            this.cutMenuItem.IsEnabled = CanCut(activeHandler);
            this.copyMenuItem.IsEnabled = CanCopy(activeHandler);
            this.pasteMenuItem.IsEnabled = CanPaste(activeHandler);
            this.deleteMenuItem.IsEnabled = CanDelete(activeHandler);

            // With no handler, undo and redo fall back to their bare labels and are disabled. The
            // edit shortcuts are resumed, so they are not left suspended by an earlier handler.
            if (activeHandler == null)
            {
                this.undoMenuItem.IsEnabled = false;
                this.undoMenuItem.LocalizableText = "&Undo";
                this.redoMenuItem.IsEnabled = false;
                this.redoMenuItem.LocalizableText = "&Redo";
                this.keyBindingsHandler.ResumeInterferingKeyBindings(editKeyBindings);
                return;
            }

            // Labels carry the trimmed operation description; for example, a description of " Move
            // " gives "&Undo Move" once formatted.
            undoMenuItem.IsEnabled = activeHandler.CanHandleEditAction(EditAction.Undo);
            var operationName = activeHandler.GetUndoDescription();
            undoMenuItem.LocalizableText = Localizations.I18n("&Undo {0}", operationName.Trim());

            redoMenuItem.IsEnabled = activeHandler.CanHandleEditAction(EditAction.Redo);
            operationName = activeHandler.GetRedoDescription();
            redoMenuItem.LocalizableText = Localizations.I18n("&Redo {0}", operationName.Trim());

            // A handler that sets SuppressEditActions has the six edit shortcuts suspended in
            // keyBindingsHandler. Any other handler has them resumed, so the suspension lasts only
            // while such a handler is active.
            if (activeHandler.SuppressEditActions)
            {
                this.keyBindingsHandler.SuspendInterferingKeyBindings(editKeyBindings);
            }
            else
            {
                this.keyBindingsHandler.ResumeInterferingKeyBindings(editKeyBindings);
            }
        }

        /// <summary>
        /// Iterator that yields the same ten instances, in a fixed order, on every enumeration.
        /// </summary>
        public IEnumerable<IMenuItemViewModel> GetMenuItems()
        {
            yield return undoMenuItem;
            yield return redoMenuItem;
            yield return cutMenuItem;
            yield return copyMenuItem;
            yield return pasteMenuItem;
            yield return deleteMenuItem;
            yield return this.gotoItemViewModel;
            yield return this.moveBackMenuItem;
            yield return this.moveForwardMenuItem;
            yield return this.preferencesMenuItem;
        }

        /// <summary>
        /// Undo and Redo only forward the action to the handler; a null handler does nothing.
        /// </summary>
        private static void Undo([CanBeNull] IEditActionHandler? handler)
        {
            if (handler != null)
            {
                handler.HandleEditAction(EditAction.Undo);
            }
        }

        private static void Redo([CanBeNull] IEditActionHandler? handler)
        {
            if (handler != null)
            {
                handler.HandleEditAction(EditAction.Redo);
            }
        }

        /// <summary>
        /// Each Can check returns false for a null handler and otherwise defers to
        /// CanHandleEditAction for its own action.
        /// </summary>
        private static bool CanCut([CanBeNull] IEditActionHandler? handler)
        {
            return handler != null && handler.CanHandleEditAction(EditAction.Cut);
        }

        private static bool CanCopy([CanBeNull] IEditActionHandler? handler)
        {
            return handler != null && handler.CanHandleEditAction(EditAction.Copy);
        }

        private static bool CanPaste([CanBeNull] IEditActionHandler? handler)
        {
            return handler != null && handler.CanHandleEditAction(EditAction.Paste);
        }

        private static bool CanDelete([CanBeNull] IEditActionHandler? handler)
        {
            return handler != null && handler.CanHandleEditAction(EditAction.Delete);
        }
    }
}
