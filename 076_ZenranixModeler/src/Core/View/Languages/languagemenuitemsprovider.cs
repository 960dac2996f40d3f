/*
 * Supplies the entries of the editor's Languages menu and keeps them in step with the open project
 * and the current language setting. The constructor builds seven menu items and subscribes to
 * project open, close and content-change events and to changes of the current language code; each
 * handler does its work through the GUI thread executor. Opening a project, or changing its
 * settings, rebuilds the Current Language submenu with one check item per language and enables
 * previous/next only when there are at least two languages. Closing the project empties the
 * submenu. The other items open the language settings document or the batch replace, batch
 * translate and language operations dialogs for the open project.
 */
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.Menus;
using Zenranix.Modeler.Core.View.Texts;
using Zenranix.Modeler.Core.View.Texts.Maia;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Core.View.Languages
{
    /// <summary>
    /// Registered as a service; it takes its collaborators through the constructor and hands them
    /// on to the dialogs it opens.
    /// </summary>
    [Service]
    class LanguageMenuItemsProvider : IMenuItemsProvider
    {
        private readonly IProjectManager projectManager;
        private readonly IIconManager iconManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IUpdaterFactory updaterFactory;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IDialogManager dialogManager;
        private readonly IDialogs dialogs;
        private readonly IDocumentViewManager documentViewManager;
        private readonly IAnalyticsEventManager analyticsEventManager;

        /// <summary>
        /// Built once in the constructor and handed out unchanged by GetMenuItems; afterwards only
        /// the enabled state and the Current Language submenu change.
        /// </summary>
        private readonly IMenuItemViewModel currentLanguageMenuItem;
        private readonly IMenuItemViewModel selectPreviousLanguageMenuItem;
        private readonly IMenuItemViewModel selectNextLanguageMenuItem;
        private readonly IMenuItemViewModel languageSettingsMenuItem;
        private readonly IMenuItemViewModel batchReplaceMenuItem;
        private readonly IMenuItemViewModel batchTranslateMenuItem;
        private readonly IMenuItemViewModel languageOperationsMenuItem;

        private readonly IMaiaTranslationsGenerator maiaTranslationsGenerator;
        private readonly IMaiaTranslationsValidator maiaTranslationsValidator;

        public LanguageMenuItemsProvider(IProjectManager projectManager, IIconManager iconManager,
            IModelerSettingsManager modelerSettingsManager,
            IUpdaterFactory updaterFactory, IGuiThreadExecutor guiThreadExecutor, IDialogManager dialogManager,
            IDialogs dialogs, IDocumentViewManager documentViewManager,
            IAnalyticsEventManager analyticsEventManager, IKeysPressedProvider keysPressedProvider,
            IMaiaTranslationsGenerator maiaTranslationsGenerator,
            IMaiaTranslationsValidator maiaTranslationsValidator)
        {
            this.projectManager = projectManager;
            this.iconManager = iconManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.updaterFactory = updaterFactory;
            this.guiThreadExecutor = guiThreadExecutor;
            this.dialogManager = dialogManager;
            this.dialogs = dialogs;
            this.documentViewManager = documentViewManager;
            this.analyticsEventManager = analyticsEventManager;
            this.maiaTranslationsGenerator = maiaTranslationsGenerator;
            this.maiaTranslationsValidator = maiaTranslationsValidator;

            // Next and previous share one shortcut letter: the common modifier plus L moves
            // forward, and adding Shift moves back.
            var commonModifier = keysPressedProvider.CommonModifier;
            // Serves only as the parent of the per-language submenu, so its own action does
            // nothing.
            this.currentLanguageMenuItem = new ProjectEnabledMenuItemViewModel(this.projectManager,
                TopLevelMenu.EditorLanguages, 0, "&Current Language".I18n(), delegate () { });
            this.selectPreviousLanguageMenuItem = new MenuItemViewModel(TopLevelMenu.EditorLanguages, 1,
                "Select &Previous Language".I18n(),
                () => this.modelerSettingsManager.Settings.SelectPreviousLanguage(projectManager.Project),
                keys: commonModifier | Keys.Shift | Keys.L);
            this.selectNextLanguageMenuItem = new MenuItemViewModel(TopLevelMenu.EditorLanguages, 2,
                "Select &Next Language".I18n(),
                () => this.modelerSettingsManager.Settings.SelectNextLanguage(projectManager.Project),
                keys: commonModifier | Keys.L, separatorBefore: true);
            this.languageSettingsMenuItem = new ProjectEnabledMenuItemViewModel(this.projectManager,
                TopLevelMenu.EditorLanguages, 4, "Language &Settings".Ellipsify().I18n(),
                this.OpenLanguageSettings, separatorBefore: true);
            this.batchReplaceMenuItem = new ProjectEnabledMenuItemViewModel(this.projectManager,
                TopLevelMenu.EditorLanguages,
                6,
                "Batc&h Replace".Ellipsify().I18n(),
                this.OpenBatchReplace
            );
            this.batchTranslateMenuItem = new ProjectEnabledMenuItemViewModel(this.projectManager,
                TopLevelMenu.EditorLanguages,
                7,
                "&Batch Translate".Ellipsify().I18n(),
                this.OpenBatchTranslate
            );
            this.languageOperationsMenuItem = new ProjectEnabledMenuItemViewModel(this.projectManager,
                TopLevelMenu.EditorLanguages,
                8,
                "Language &Operations".Ellipsify().I18n(),
                () => dialogManager.ShowEtoDialog(new LanguageOperationsDialog(iconManager, updaterFactory,
                    this.projectManager, analyticsEventManager))
            );

            projectManager.ProjectOpened += (_, _) => this.OnProjectOpen();
            projectManager.ProjectClosed += (_, _) => this.OnProjectClose();
            projectManager.ProjectDocumentContentsChanged += this.OnProjectDocumentContentsChanged;
            modelerSettingsManager.Settings.CurrentLanguageCodeChanged += this.OnCurrentLanguageChanged;
        }

        /// <summary>
        /// Reacts only to changes in a project settings document, which holds the language
        /// settings, and rebuilds on the GUI thread like the other handlers.
        /// </summary>
        private void OnProjectDocumentContentsChanged(DocumentContentsChangedEventArgs args)
        {
            if (args.Document is IProjectSettings)
            {
                this.guiThreadExecutor.Execute(() =>
                {
                    this.UpdateSelectLanguageMenuItems();
                    this.PopulateLanguages();
                });
            }
        }

        private void OnProjectOpen()
        {
            this.guiThreadExecutor.Execute(() =>
            {
                this.UpdateSelectLanguageMenuItems();
                this.PopulateLanguages();
            });
        }


        /// <summary>
        /// Disables previous/next, since no project means a count of 0, and empties the submenu
        /// instead of repopulating it.
        /// </summary>
        private void OnProjectClose()
        {
            this.guiThreadExecutor.Execute(() =>
            {
                this.UpdateSelectLanguageMenuItems();
                this.ClearLanguages();
            });
        }

        /// <summary>
        /// The null-conditional chain treats a missing project, settings object or language list as
        /// zero languages. Both items are enabled only for two or more languages: a count of 2
        /// enables them, and a count of 1 disables them.
        /// </summary>
        private void UpdateSelectLanguageMenuItems()
        {
            var languageCount = this.projectManager?.Project?.Settings?.LanguageSettings?.Languages?.Count ?? 0;
            var isEnabled = languageCount > 1;
            this.selectPreviousLanguageMenuItem.IsEnabled = isEnabled;
            this.selectNextLanguageMenuItem.IsEnabled = isEnabled;
        }

        /// <summary>
        /// Yields the same seven instances in a fixed order on every call.
        /// </summary>
        public IEnumerable<IMenuItemViewModel> GetMenuItems()
        {
            yield return this.currentLanguageMenuItem;
            yield return this.selectPreviousLanguageMenuItem;
            yield return this.selectNextLanguageMenuItem;
            yield return this.languageSettingsMenuItem;
            yield return this.batchReplaceMenuItem;
            yield return this.batchTranslateMenuItem;
            yield return this.languageOperationsMenuItem;
        }

        /// <summary>
        /// Navigates to the project's language settings document; with no project open it does
        /// nothing.
        /// </summary>
        private void OpenLanguageSettings()
        {
            var project = this.projectManager.Project;
            if (project != null)
            {
                new DocumentLocation(project.Settings.LanguageSettings).GoTo();
            }
        }

        /// <summary>
        /// Opens the batch form with false for its mode flag and the active language as both source
        /// and destination.
        /// </summary>
        private void OpenBatchReplace()
        {
            var project = this.projectManager.Project;
            if (project != null)
            {
                var activeLanguage = project.Settings.LanguageSettings.ActiveLanguage;
                var form = new BatchForm(this.iconManager, this.updaterFactory, project, false, activeLanguage, activeLanguage,
                    this.dialogManager, this.dialogs, this.documentViewManager, this.modelerSettingsManager,
                    this.analyticsEventManager, this.maiaTranslationsGenerator, this.maiaTranslationsValidator);
                this.dialogManager.ShowEtoDialog(form);
            }
        }

        /// <summary>
        /// Asks for source and destination languages in a wizard first. If that dialog returns
        /// false, the batch form is not opened; otherwise it opens with true for its mode flag and
        /// the chosen languages.
        /// </summary>
        private void OpenBatchTranslate()
        {
            var project = this.projectManager.Project;
            if (project != null)
            {
                var wizard = new BatchTranslateForm(project.Settings.LanguageSettings);
                if (!this.dialogManager.ShowEtoDialog(wizard))
                {
                    return;
                }

                var form = new BatchForm(this.iconManager, this.updaterFactory, project, true, wizard.SourceLanguage,
                    wizard.DestinationLanguage, this.dialogManager, this.dialogs, this.documentViewManager,
                    this.modelerSettingsManager, this.analyticsEventManager, this.maiaTranslationsGenerator,
                    this.maiaTranslationsValidator);
                this.dialogManager.ShowEtoDialog(form);
            }
        }

        /// <summary>
        /// Checks only the submenu item whose Tag equals the new code and unchecks the others.
        /// PopulateLanguages passes each language's code when it creates that language's item, and
        /// items that are not check items are skipped.
        /// </summary>
        private void OnCurrentLanguageChanged(string code)
        {
            guiThreadExecutor.Execute(() =>
            {
                foreach (var subMenuItem in this.currentLanguageMenuItem.MenuItems)
                {
                    if (subMenuItem is CheckMenuItemViewModel languageMenuItem)
                    {
                        languageMenuItem.IsChecked = (string) languageMenuItem.Tag == code;
                    }
                }
            });
        }

        /// <summary>
        /// Rebuilds the submenu from scratch with one check item per language, numbered from 1 in
        /// list order and checked when it is the active language. Clicking an item sets that
        /// language's code as current for the project captured here.
        /// </summary>
        private void PopulateLanguages()
        {
            var project = projectManager.Project;
            var languageSettings = project?.Settings.LanguageSettings;
            // Does nothing when no project or language settings exist.
            if (languageSettings == null || this.currentLanguageMenuItem == null)
            {
                return;
            }

            var languageMenuItems = new List<CheckMenuItemViewModel>();
            var i = 1;
            foreach (var language in languageSettings.Languages)
            {
                // In C#, the foreach variable is new on each pass, so each click lambda sets its
                // own language's code rather than the last one's.
                var languageMenuItem = new CheckMenuItemViewModel(TopLevelMenu.EditorAppearance, i++,
                    language.DescriptionAndDefault, (_, _) =>
                    {
                        this.modelerSettingsManager.Settings.SetCurrentLanguageCode(project, language.Code);
                    }, language.Code, language == languageSettings.ActiveLanguage);
                languageMenuItems.Add(languageMenuItem);
            }

            // Replaces the whole list, so languages removed from the project disappear from the
            // menu.
            this.currentLanguageMenuItem.MenuItems = languageMenuItems;
        }

        private void ClearLanguages()
        {
            // Uses an empty list instead of null, so code that loops over MenuItems, such as the
            // current-language handler, still works after the project closes.
            this.currentLanguageMenuItem.MenuItems = new List<CheckMenuItemViewModel>();
        }
    }
}
