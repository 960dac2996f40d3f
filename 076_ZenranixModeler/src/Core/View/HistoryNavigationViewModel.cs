/*
 * Keeps back and forward document history for editor tabs, driven by active-editor changes from
 * the tabbed editor manager. Each user switch between editors pushes the document left behind onto
 * the back stack and empties the forward stack. The back and forward commands, also fired by mouse
 * navigation buttons, pop a document from one stack, move the current document onto the other and
 * open the popped one. The change handler is detached while opening, so that switch is not
 * recorded as new history. Closing a project clears both stacks, and the buttons are visible only
 * while a project is open and history navigation is enabled in settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.MouseHooks;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.View.Analytics;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using IGuiThreadExecutor = Zenranix.Modeler.Controls.IGuiThreadExecutor;

namespace Zenranix.Modeler.Core.View
{
    [Service]
    public class HistoryNavigationViewModel : ViewModel, IHistoryNavigationViewModel
    {
        private readonly Stack<IDocument> navigateBackStack;
        private readonly Stack<IDocument> navigateForwardStack;
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IProjectManager projectManager;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        /// <summary>
        /// Document reached by the last recorded switch or navigation, and pushed onto the opposite
        /// stack when navigating. It is null until the first recorded switch.
        /// </summary>
        private IDocument? currentActiveDocument;
        public bool CanNavigateBackward => navigateBackStack.Count > 0;
        public bool CanNavigateForward => navigateForwardStack.Count > 0;
        public bool ButtonsIsVisible => projectManager.Project != null && modelerSettingsManager.Settings.EnableHistoryNavigation;

        public HistoryNavigationViewModel(ITabbedEditorManager tabbedEditorManager,
                                          IGuiThreadExecutor guiThreadExecutor,
                                          IProjectManager projectManager,
                                          IAnalyticsEventManager analyticsEventManager,
                                          IModelerSettingsManager modelerSettingsManager,
                                          INavigationMouseButtonsHandler navigationMouseHandler)
        {
            this.tabbedEditorManager = tabbedEditorManager;
            this.projectManager = projectManager;
            this.analyticsEventManager = analyticsEventManager;
            this.modelerSettingsManager = modelerSettingsManager;
            // Each command is enabled only while its source stack is non-empty.
            // UpdateCommandEnableState must run after any stack change so bound controls re-query
            // this.
            this.NavigateBackwardCommand = new MxDockCommand<bool>(NavigateBackward, () => CanNavigateBackward, guiThreadExecutor);
            this.NavigateForwardCommand = new MxDockCommand<bool>(NavigateForward, () => CanNavigateForward, guiThreadExecutor);
            this.navigateBackStack = new Stack<IDocument>();
            this.navigateForwardStack = new Stack<IDocument>();
            // Mouse back and forward presses execute the commands with true, so they also send the
            // navigation analytics event.
            navigationMouseHandler.MouseButtonPressed += (s, e) =>
            {
                switch (e.Button)
                {
                    case NavigationMouseButtons.Back:
                        NavigateBackwardCommand?.Execute(true);
                        return;
                    case NavigationMouseButtons.Forward:
                        NavigateForwardCommand?.Execute(true);
                        return;
                }
            };
            projectManager.ProjectClosed += ClearHistory;
            projectManager.ProjectOpened += (_, _) => OnPropertyChanged(nameof(ButtonsIsVisible));
            tabbedEditorManager.ActiveEditorChanged += TabbedEditorManager_OnActiveEditorChanged;
        }

        /// <summary>
        /// Bound to ProjectClosed, and both arguments are ignored. Emptying the stacks means no
        /// document from the closed project can be navigated to, and visibility is re-raised
        /// because the open project has changed.
        /// </summary>
        private void ClearHistory(IProject a, bool __)
        {
            navigateBackStack.Clear();
            navigateForwardStack.Clear();
            UpdateCommandEnableState();
            OnPropertyChanged(nameof(ButtonsIsVisible));
        }

        private void UpdateCommandEnableState()
        {
            this.NavigateBackwardCommand.RaiseCanExecuteChanged();
            this.NavigateForwardCommand.RaiseCanExecuteChanged();
        }

        public ICommand NavigateForwardCommand { get; }

        public ICommand NavigateBackwardCommand { get; }

        public string NavigateBackwardAutomationId => "NavigateBackward";

        public string NavigateForwardAutomationId => "NavigateForward";

        public string NavigateBackToolTip => Localizations.I18n("Back");

        public string NavigateForwardToolTip => Localizations.I18n("Forward");

        /// <summary>
        /// The built tab manager's event gives the new editor only, and is also raised when a tab's
        /// modified state or title changes, so the previous editor is kept here.
        /// </summary>
        private ITabbedEditor? lastActiveEditor;

        private void TabbedEditorManager_OnActiveEditorChanged(ITabbedEditor? newEditor)
        {
            var oldEditor = lastActiveEditor;
            lastActiveEditor = newEditor;
            // The same editor as before means no switch happened, so nothing is recorded.
            if (newEditor == oldEditor)
            {
                return;
            }

            // When the previous editor was null or held no IDocument, such as the first tab
            // opened, nothing is pushed and currentActiveDocument is left as it was.
            if (oldEditor?.Document is not IDocument oldDocument)
            {
                return;
            }

            navigateBackStack.Push(oldDocument);
            currentActiveDocument = newEditor?.Document as IDocument;
            // A new switch drops forward history. Example: switch A to B, go back to A, then open
            // C; B can no longer be reached forward.
            navigateForwardStack.Clear();
            UpdateCommandEnableState();
        }

        public void NavigateBackward(bool sendAnalyticsEvent)
        {
            Navigate(navigateBackStack, navigateForwardStack);
            if (sendAnalyticsEvent)
            {
                analyticsEventManager.SendEvent(() => new NavigationButtonClickedAnalyticsEvent(NavigationDirection.Back));
            }
        }

        public void NavigateForward(bool sendAnalyticsEvent)
        {
            Navigate(navigateForwardStack, navigateBackStack);
            if (sendAnalyticsEvent)
            {
                analyticsEventManager.SendEvent(() => new NavigationButtonClickedAnalyticsEvent(NavigationDirection.Forward));
            }
        }

        /// <summary>
        /// Pops from the source until it finds a document still present in its storage container,
        /// discarding removed ones along the way. Example: back stack A, B with B on top and B
        /// deleted; B is dropped and A opens. If A is gone too, the stack ends empty and nothing
        /// opens.
        /// </summary>
        private void Navigate(Stack<IDocument> sourceEditorHistoryStack, Stack<IDocument> destinationEditorHistoryStack)
        {
            while (sourceEditorHistoryStack.Count > 0)
            {
                var newCurrentActiveDocument = sourceEditorHistoryStack.Pop();
                var documents = newCurrentActiveDocument.StorageContainer?.GetAllStorageObjects<IDocument>();
                // The container's documents are enumerated once into an array. A null container or
                // null result makes the check fail, so the entry is skipped.
                if ((documents as IDocument[] ?? documents?.ToArray())?.Contains(newCurrentActiveDocument) is not true)
                {
                    continue;
                }

                if (currentActiveDocument is not null)
                {
                    destinationEditorHistoryStack.Push(currentActiveDocument);
                }

                OpenDocument(newCurrentActiveDocument);
                currentActiveDocument = newCurrentActiveDocument;
                break;
            }

            UpdateCommandEnableState();
        }

        private void OpenDocument(IDocument document)
        {
            try
            {
                // Detached so the editor switch caused by EditDocument does not push onto the back
                // stack or clear the forward stack.
                this.tabbedEditorManager.ActiveEditorChanged -= TabbedEditorManager_OnActiveEditorChanged;
                this.tabbedEditorManager.EditDocument(document);
            }
            finally
            {
                // Reattached in finally even if EditDocument throws. lastActiveEditor is resynced
                // to the now-active editor, so the next user switch records the navigated-to
                // document as the one left behind.
                this.tabbedEditorManager.ActiveEditorChanged += TabbedEditorManager_OnActiveEditorChanged;
                lastActiveEditor = this.tabbedEditorManager.ActiveEditor;
                UpdateCommandEnableState();
            }
        }
    }
}
