/*
 * Provides the settings icon and the modal editor for module settings documents, and adds a
 * "Synchronize Dependencies" item to the Project menu. The view provider stores its injected
 * services only to pass them into a new ModuleSettingsForm, which it wraps in a
 * ModalPropertiesEditorControl. The menu provider builds one menu item up front. When clicked,
 * that item either requests a manual dependency sync or, if synchronization is disabled, warns the
 * user and can open the preferences dialog.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Extensibility;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Jdm;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View.Settings.ModuleSettings {
    [Service]
    public class ModuleSettingsViewProvider
        : DocumentViewProviderBase<global::Zenranix.Modeler.Core.ModuleSettings> {
        private readonly IUrlResolver resolver;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IDialogManager dialogManager;
        /// <summary>
        /// Together with optionProvider and devExtensionsGatherer, this field is not used by the
        /// provider itself; it is only forwarded to the form.
        /// </summary>
        private readonly IDialogs dialogs;
        private readonly IOptionProvider optionProvider;
        private readonly IDevExtensionsGatherer devExtensionsGatherer;

        public ModuleSettingsViewProvider(IUrlResolver resolver, IAnalyticsEventManager analyticsEventManager,
                                          IDialogManager dialogManager, IDialogs dialogs, IOptionProvider optionProvider, IDevExtensionsGatherer devExtensionsGatherer) {
            this.resolver = resolver;
            this.analyticsEventManager = analyticsEventManager;
            this.dialogManager = dialogManager;
            this.dialogs = dialogs;
            this.optionProvider = optionProvider;
            this.devExtensionsGatherer = devExtensionsGatherer;
        }

        public override Eto.Drawing.Image EtoIcon => Zenranix.Modeler.Theming.EtoIcons.Settings;

        public override System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.Settings;

        /// <summary>
        /// Declares a modal editor, which CreateModalEditor supplies.
        /// </summary>
        public override bool HasModalEditor => true;

        /// <summary>
        /// focusInfo and isNew are not used. Each call builds a fresh form, so the form's
        /// constructor snapshots are retaken every time the editor opens.
        /// </summary>
        protected override ModalEditorControl CreateModalEditor(global::Zenranix.Modeler.Core.ModuleSettings document, FocusInfo focusInfo, bool isNew = false) {
            return new ModalPropertiesEditorControl(document, new ModuleSettingsForm(document, resolver, analyticsEventManager, dialogManager, dialogs, optionProvider, devExtensionsGatherer));
        }
    }

    // This is a menu item to be used in menu root for Synchronize Dependencies
    [Service]
    internal class ProjectMenuSyncDependenciesMenuItemsProvider : IMenuItemsProvider {
        /// <summary>
        /// Built once in the constructor and returned by every GetMenuItems call.
        /// </summary>
        private readonly IMenuItemViewModel syncDependenciesMenuItem;

        public ProjectMenuSyncDependenciesMenuItemsProvider(IProjectManager projectManager, IJarDependencyManager jarDependencyManager, IDialogs dialogs, IPreferencesDialogManager preferencesDialogManager) {
            syncDependenciesMenuItem = new ProjectEnabledMenuItemViewModel(projectManager, TopLevelMenu.Project, 100, "&Synchronize Dependencies".I18n(), () => {
                // When synchronization is disabled, no sync is requested; the user only sees the
                // warning.
                if (jarDependencyManager.IsDisabled) {
                    // AskWarning returns the label of the button chosen, with "OK" as the default.
                    // Only the second label opens the preferences dialog, so the comparison below
                    // must match that label exactly.
                    var result = dialogs.AskWarning(
                        "Dependency synchronization is disabled, please check the Deployment tab in the Studio Pro preferences.",
                        new List<LocalizableString> { "OK", "Edit synchronization settings" },
                        "OK");
                    if (result == "Edit synchronization settings") {
                        preferencesDialogManager.Show();
                    }
                } else {
                    // Requests a sync marked as manual.
                    jarDependencyManager.RequestSync(SyncRequestType.Manual);
                }
            });
        }

        /// <summary>
        /// A lazy iterator that always yields the same single menu item.
        /// </summary>
        public IEnumerable<IMenuItemViewModel> GetMenuItems() {
            yield return syncDependenciesMenuItem;
        }
    }
}
