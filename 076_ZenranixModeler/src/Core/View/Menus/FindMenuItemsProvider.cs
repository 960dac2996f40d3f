/*
 * Supplies the Edit menu's find items: Find, Find Advanced, Find Usages and stepping through find
 * results. Four of them follow project open and close through ProjectEnabledMenuItemViewModel,
 * while Find Usages is enabled only by UpdateItems. UpdateItems runs on project open and close, on
 * every change of the active editor control, and on selection or edit-capability changes of that
 * control, which ActiveControlChanged rewires. It also suspends the Find shortcut while the active
 * control asks to suppress the find action, and resumes it otherwise.
 */
using System.Collections.Generic;
using Eto.Forms;

using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.EditActions;
using Zenranix.Modeler.Core.View.Find;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.Core.View.Menus
{
    [Service]
    internal class FindMenuItemsProvider : IMenuItemsProvider
    {
        private readonly IProjectManager projectManager;
        private readonly IUsageFinder usageFinder;
        private readonly IKeyBindingsHandler keyBindingsHandler;
        private readonly MenuItemViewModel find;
        private readonly MenuItemViewModel findAdvanced;
        private readonly MenuItemViewModel findUsages;
        private readonly MenuItemViewModel previousResult;
        private readonly MenuItemViewModel nextResult;
        /// <summary>
        /// CommonModifier is the platform's usual command modifier, so this is Ctrl+F or Cmd+F
        /// depending on the platform.
        /// </summary>
        private readonly Keys findShortcutKey = Keys.F | Application.Instance.CommonModifier;
        private ISelectedObjectProvider activeProvider;
        /// <summary>
        /// One-entry array holding the Find shortcut, handed to the key-binding handler to suspend
        /// or resume.
        /// </summary>
        private readonly Keys[] findKeyBindings;

        public FindMenuItemsProvider(
            IFindAdvancedDialogManager findAdvancedDialogManager,
            IFindDialogManager findDialogManager,
            IProjectManager projectManager,
            ISearchProviderFactory searchProviderFactory,
            ITabbedEditorManager tabbedEditorManager,
            IUsageFinder usageFinder,
            IKeyBindingsHandler keyBindingsHandler)
        {
            this.projectManager = projectManager;
            this.usageFinder = usageFinder;
            this.keyBindingsHandler = keyBindingsHandler;

            findKeyBindings = new[] { findShortcutKey };
            find = new ProjectEnabledMenuItemViewModel(this.projectManager, TopLevelMenu.Edit, 8,
                Localizations.I18n("&Find…"), findDialogManager.Show, findShortcutKey);

            findAdvanced = new ProjectEnabledMenuItemViewModel(this.projectManager, TopLevelMenu.Edit, 9,
                Localizations.I18n("Find &Advanced…"), () => findAdvancedDialogManager.ShowDialog(null),
                Application.Instance.CommonModifier | Keys.Shift | Keys.F);

            // Starts disabled and has no project hook of its own; UpdateItems alone decides when
            // it is enabled.
            findUsages = new MenuItemViewModel(TopLevelMenu.Edit, 10, Localizations.I18n("Find Usages"),
                FindUsages, isEnabled: false,
                shortcutKey: Application.Instance.CommonModifier | Keys.Alt | Keys.F);

            // F3 calls ShowNextResult and Shift+F3 calls ShowPreviousResult on whichever search
            // provider the factory holds at the moment the item is used.
            previousResult = new ProjectEnabledMenuItemViewModel(this.projectManager, TopLevelMenu.Edit, 11,
                Localizations.I18n("Next Find Result"),
                () => searchProviderFactory.SearchProvider.ShowNextResult(),
                Keys.F3);

            nextResult = new ProjectEnabledMenuItemViewModel(this.projectManager, TopLevelMenu.Edit, 12,
                Localizations.I18n("Previous Find Result"),
                () => searchProviderFactory.SearchProvider.ShowPreviousResult(),
                Keys.Shift | Keys.F3);

            this.projectManager.ProjectOpened += (_, _) => UpdateItems();
            this.projectManager.ProjectClosed += (_, _) => UpdateItems();
            tabbedEditorManager.RegisterActiveControlChangedHandler(ActiveControlChanged);
        }

        public IEnumerable<IMenuItemViewModel> GetMenuItems()
        {
            yield return find;
            yield return findAdvanced;
            yield return findUsages;
            yield return previousResult;
            yield return nextResult;
        }


        private void ActiveControlChanged(ISelectedObjectProvider selectedObjectProvider)
        {
            // Unsubscribing from the previous control first means a control that is no longer
            // active cannot trigger updates. It also stops handlers from piling up when the same
            // control becomes active again.
            if (activeProvider != null)
            {
                activeProvider.SelectedObjectChanged -= UpdateItems;
                if (activeProvider is IEditActionHandler handler)
                {
                    handler.EditCapabilitiesChanged -= UpdateItems;
                }
            }

            if (selectedObjectProvider != null)
            {
                selectedObjectProvider.SelectedObjectChanged += UpdateItems;
                if (selectedObjectProvider is IEditActionHandler handler)
                {
                    handler.EditCapabilitiesChanged += UpdateItems;
                }
            }

            // Stored before UpdateItems, which reads the new provider; a null argument means no
            // active control and leaves Find Usages disabled.
            activeProvider = selectedObjectProvider;
            UpdateItems();
        }

        private void UpdateItems()
        {
            // True only with an open project and a selection that resolves to an IIdentifiable
            // document object; a null provider or null selection gives false.
            findUsages.IsEnabled = projectManager.Project != null &&
                                   GetDocumentObject(activeProvider?.SelectedObject) is IIdentifiable;

            if (activeProvider is IEditActionHandler { SuppressFindAction: true })
            {
                keyBindingsHandler.SuspendInterferingKeyBindings(findKeyBindings);
            }
            else
            {
                keyBindingsHandler.ResumeInterferingKeyBindings(findKeyBindings);
            }
        }

        /// <summary>
        /// A document object view resolves to its untyped element, a document object passes through
        /// unchanged, and anything else yields null.
        /// </summary>
        private static IDocumentObject GetDocumentObject(object selection) =>
            selection is IDocumentObjectView view ? view.UntypedElement : selection as IDocumentObject;

        private void FindUsages()
        {
            // The cast relies on UpdateItems having enabled this item only for a selection that is
            // IIdentifiable.
            var selectedObject = (IIdentifiable)GetDocumentObject(activeProvider.SelectedObject);

            usageFinder.FindUsages(selectedObject);
        }
    }
}
