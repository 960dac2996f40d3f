/*
 * Action that shows a page. It holds PageSettings, which is stored under the model property
 * "FormSettings" of model class "FormAction". Checking, JSON writing, control collection, task
 * registration and usage collection are all delegated to PageSettings. Each of these calls fetches
 * the page config of the container's action config afresh. As IPageSettingsContainer, it hands
 * that same config back to the settings.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Newtonsoft.Json;
using PageSettings = Zenranix.Modeler.WebUI.Forms.PageSettingss.PageSettings;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    [ModelClass("Forms", "FormAction")]
    [UINameAttribute("Show a page")]
    public class PageAction : ActionBase, IHasUsages, IPageSettingsContainer
    {
        public PageAction(IActionContainer container, PageIdentifier pageId)
            : base(container)
        {
            // pageId may be null; the protected constructor passes null.
            PageSettings = new PageSettings(this, pageId, false);
        }

        /// <summary>
        /// Used for components compliance.
        /// </summary>
        [UsedImplicitly]
        protected PageAction(IActionContainer container)
            : this(container, null)
        {
        }

        #region Modeler properties

        [ModelProperty("FormSettings", RetentionType.StoreInDatabase)]
        public PageSettings PageSettings { get; internal set; }

        #endregion

        /// <summary>
        /// The page config of the container's action config (an old action is no client action:
        /// the container's config does not depend on it).
        /// </summary>
        public PageSettingsConfig GetPageSettingsConfig(PageSettings settings)
        {
            // The settings argument is not used, so every PageSettings asking this action gets the
            // container's page config.
            return Container.GetActionConfig(null).PageConfig;
        }

        /// <summary>
        /// The explicit interface implementation wraps the callback in a UsagesInfo and forwards to
        /// the private overload.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            CollectUsages(new UsagesInfo(addUsage));
        }

        private void CollectUsages(UsagesInfo usages)
        {
            PageSettings.CollectUsages(usages, this.Container.GetActionConfig(null).PageConfig);
        }

        public override void Check(IProblems problems)
        {
            var actionConfig = this.Container.GetActionConfig(null);
            PageSettings.Check(problems, actionConfig.PageConfig);
        }

        public override void WriteProperties(JsonWriter writer, string languageCode, string propertyName)
        {
            writer.WriteStartObjectProperty(propertyName);
            // The page settings are written nested under the key "form" inside an object named
            // propertyName.
            PageSettings.WritePropertiesObject(writer, languageCode, "form", this.Container.GetActionConfig(null).PageConfig);
            writer.WriteEndObject();
        }

        public override void CollectControls(IGroup group)
        {
            PageSettingsUtil.CollectControls(PageSettings, group, Container.GetActionConfig(null).PageConfig);
        }

        public override void RegisterTasks(TaskRegistry registry)
        {
            base.RegisterTasks(registry);
            PageSettingsUtil.RegisterTasks(PageSettings, registry, Container.GetActionConfig(null).PageConfig);
        }

        public override IEnumerable<UserRoleIdentifier> GetExportRoles()
        {
            // Null is returned when security is CheckNothing or when no page ID is set. Otherwise
            // the allowed user roles of the settings' page are returned.
            if (this.GetProject().Security.SecurityLevel == Zenranix.Modeler.Projects.Security.SecurityLevel.CheckNothing ||
                PageSettings.PageId == null)
                return null;

            return PageSettings.Page.AllowedUserRoleIds;
        }
    }
}
