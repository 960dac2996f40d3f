using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Forms.PageSettingss
{
    /// <summary>
    /// What the forms and views of the widgets and actions that open a page share about their page
    /// settings: choosing the page, its controls in a property form and its tasks in the editor.
    /// Without a config the one of the settings' container is used.
    /// </summary>
    public static class PageSettingsUtil
    {
        /// <summary>
        /// Lets the user choose a page (or create one); Cancel when the dialog was cancelled.
        /// </summary>
        public static SelectorResult<Page> SelectPage(PageSettings settings)
        {
            Option<Page> page = FormSelector.SelectPage(settings, settings.Page);
            return page.HasValue ? SelectorResult.New(page.Value) : SelectorResult.Cancel<Page>();
        }

        /// <summary>
        /// Chooses a page and sets it; false when the user cancelled.
        /// </summary>
        public static bool SelectAndSetPage(PageSettings settings, PageSettingsConfig config = null)
        {
            SelectorResult<Page> result = SelectPage(settings);
            if (!result.HasValue)
            {
                return false;
            }

            SetPage(settings, result.Value, config ?? GetConfig(settings));
            return true;
        }

        public static void CollectControls(PageSettings settings, IGroup group, PageSettingsConfig config = null)
        {
            config = config ?? GetConfig(settings);
            CollectControls(settings, group, config, config.PropertyName, true);
        }

        /// <summary>
        /// The page selector under the given caption (the config's property name when null), and
        /// when offerTitleOverride is set the choice to give the page another title.
        /// </summary>
        public static void CollectControls(PageSettings settings, IGroup group, string caption, bool offerTitleOverride)
        {
            PageSettingsConfig config = GetConfig(settings);
            CollectControls(settings, group, config, caption != null ? (LocalizableString)caption : config.PropertyName, offerTitleOverride);
        }

        private static void CollectControls(PageSettings settings, IGroup group, PageSettingsConfig config, LocalizableString caption, bool offerTitleOverride)
        {
            group.AddIdentifierSelector<PageIdentifier, Page>(settings, caption, page => SelectPage(settings))
                .Get(() => settings.PageId)
                .Set(pageId => SetPage(settings, pageId.ApplyResolve(settings), config));

            if (offerTitleOverride)
            {
                group.AddCheckBox("Override page title")
                    .Get(() => settings.OverrideFormTitle)
                    .Set(value => settings.OverrideFormTitle = value);
            }
        }

        /// <summary>
        /// "Show" (disabled while no page is set) and "Select page..." under the config's property
        /// name.
        /// </summary>
        public static void RegisterTasks(PageSettings settings, TaskRegistry registry, PageSettingsConfig config = null)
        {
            config = config ?? GetConfig(settings);
            RegisterTasks(settings, registry, config, config.PropertyName);
        }

        /// <summary>
        /// The same under the given category.
        /// </summary>
        public static void RegisterTasks(PageSettings settings, TaskRegistry registry, PageSettingsConfig config, string category)
        {
            registry.RegisterCategory(category, 20);

            registry.RegisterShowAction<Page>(settings, settings.PageId, category);
            registry.RegisterAction("Select page...", () => UndoManager.TransactionDo(settings, "select page", () => SelectAndSetPage(settings, config)), category);
        }

        /// <summary>
        /// The same tasks for the page of an action; with omitActionName they stand under "Page"
        /// instead of under the action's name.
        /// </summary>
        public static void RegisterTasks(PageSettings settings, TaskRegistry registry, bool omitActionName)
        {
            var config = GetConfig(settings);
            RegisterTasks(settings, registry, config, omitActionName ? "Page" : (string)config.PropertyName);
        }

        private static void SetPage(PageSettings settings, Page page, PageSettingsConfig config)
        {
            settings.PageId = page?.Identifier;
            if (page != null)
            {
                config?.OnPageSet?.Invoke(page);
            }
        }

        private static PageSettingsConfig GetConfig(PageSettings settings)
        {
            return settings.Container.GetPageSettingsConfig(settings);
        }
    }
}
