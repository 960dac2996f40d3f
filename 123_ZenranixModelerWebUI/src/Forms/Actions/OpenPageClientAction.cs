using System.Collections.Generic;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// Opens a page, passing the objects its parameters take.
    /// </summary>
    [ModelClass("Forms", "FormAction", SdkName = "Pages$PageClientAction")]
    [UIName("Show a page")]
    public sealed class OpenPageClientAction : ClientAction, IPageSettingsContainer
    {
        private readonly UndoAware<PageSettings> _pageSettings;

        public OpenPageClientAction(IActionContainer container, PageIdentifier pageId = null) : base(container)
        {
            _pageSettings = new UndoAware<PageSettings>(this, null);
            PageSettings = new PageSettings(this, pageId);
        }

        [ModelProperty("PageSettings", RetentionType.Owned, SdkName = "pageSettings", IsPublic = true)]
        public PageSettings PageSettings
        {
            get { return _pageSettings.Value; }
            set
            {
                _pageSettings.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        protected override string ActionType => "openPage";

        public PageSettingsConfig GetPageSettingsConfig(PageSettings settings)
        {
            var config = Container.GetActionConfig(this).PageConfig;
            config.IsFormRequired = true;
            return config;
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            PageSettings.Check(problems, GetPageSettingsConfig(PageSettings));
        }

        /// <summary>
        /// Only the users who may open the page see the action's container.
        /// </summary>
        public override IEnumerable<UserRoleIdentifier> GetAllowedRoles()
        {
            var page = PageSettings.Page;
            if (page == null || GetProject().Security.SecurityLevel == SecurityLevel.CheckNothing)
                return null;
            return page.GetAllowedUserRoleIds();
        }

        protected override void WriteActionConfig(JsonWriter writer, IExportContext context)
        {
            PageSettings.WritePropertiesObject(writer, context, "pageSettings", GetPageSettingsConfig(PageSettings));
        }

        protected override void WriteArgMap(JsonWriter writer, IExportContext context)
        {
            if (PageSettings.Page?.Parameters.Count > 0)
                WriteContextParameter("$object", writer, context);
        }
    }
}
