using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;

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
        private readonly UndoAwareList<FormForSpecialization> pagesForSpecializations;
        private readonly UndoAware<int> _numberOfPagesToClose;

        // The storage makes a stored one from its container alone; the rest is read in after.
        private OpenPageClientAction(IActionContainer container) : this(container, null)
        {
        }

        public OpenPageClientAction(IActionContainer container, PageIdentifier pageId = null) : base(container)
        {
            _pageSettings = new UndoAware<PageSettings>(this, null);
            pagesForSpecializations = new UndoAwareList<FormForSpecialization>(this);
            _numberOfPagesToClose = new UndoAware<int>(this, 0);
            PageSettings = new PageSettings(this, pageId);
        }

        /// <summary>
        /// The pages opened instead of the page for objects of a specialization of the entity.
        /// </summary>
        [ModelProperty("PagesForSpecializations", RetentionType.Owned, SdkName = "pagesForSpecializations", IsPublic = true)]
        public IList<FormForSpecialization> PagesForSpecializations => pagesForSpecializations;

        /// <summary>
        /// The pages closed before the new page opens; 0 closes none.
        /// </summary>
        [ModelProperty("NumberOfPagesToClose", RetentionType.Document, SdkName = "numberOfPagesToClose")]
        public int NumberOfPagesToClose
        {
            get { return _numberOfPagesToClose.Value; }
            set { _numberOfPagesToClose.Value = value; }
        }

        /// <summary>
        /// The entity of the objects the action's container shows (null when it shows none): the
        /// pages for specializations are for specializations of this entity.
        /// </summary>
        public EntityIdentifier EntityId => Container?.GetActionConfig(this).Entity?.Identifier;

        /// <summary>
        /// The pages for specializations as shown in the properties: "Specialization: Page, ...".
        /// </summary>
        public string FormsForSpecializationsString =>
            string.Join(", ", pagesForSpecializations.Select(f => f.EntityId + ": " + f.PageSettings.PageId));

        public void AddFormForSpecialization(FormForSpecialization formForSpecialization)
        {
            pagesForSpecializations.Add(formForSpecialization);
        }

        public void RemoveFormForSpecialization(FormForSpecialization formForSpecialization)
        {
            pagesForSpecializations.Remove(formForSpecialization);
        }

        public void ClearSpecializations()
        {
            pagesForSpecializations.Clear();
        }

        /// <summary>
        /// Whether every page for specialization is still for a specialization of the entity.
        /// </summary>
        public bool CheckSpecializations()
        {
            var entity = EntityId.ApplyResolve(this);
            return pagesForSpecializations.All(f => entity != null && f.Entity != null && f.Entity != entity && f.Entity.IsSpecializationOf(entity));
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
            var entity = EntityId.ApplyResolve(this);
            if (entity != null)
                foreach (var formForSpecialization in pagesForSpecializations)
                    formForSpecialization.Check(problems, entity);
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
