using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Forms.PageSettingss
{
    /// <summary>
    /// The page a button, menu item or widget opens: the page, the values of its parameters, and
    /// optionally a title that replaces the page's own.
    /// </summary>
    [ModelClass("Forms", "PageSettings", SdkName = "Pages$PageSettings")]
    public sealed class PageSettings : DocumentObject<IPageSettingsContainer>, IHasUsages
    {
        private readonly UndoAware<PageIdentifier> _pageId;
        private readonly UndoAware<Text> _formTitle;
        private readonly UndoAware<bool> _overrideFormTitle;
        private readonly UndoAware<FormLocation> _legacyLocation;
        private readonly UndoAwareList<PageParameterMapping> parameterMappings;

        public PageSettings(IPageSettingsContainer container, PageIdentifier pageId = null, bool overrideFormTitle = false) : base(container)
        {
            _pageId = new UndoAware<PageIdentifier>(this, pageId);
            _formTitle = new UndoAware<Text>(this, null);
            _overrideFormTitle = new UndoAware<bool>(this, overrideFormTitle);
            _legacyLocation = new UndoAware<FormLocation>(this, FormLocation.Content);
            parameterMappings = new UndoAwareList<PageParameterMapping>(this);
            FormTitle = new Text(this);
        }

        [UsedImplicitly]
        private PageSettings(IPageSettingsContainer container) : this(container, null)
        {
        }

        [ModelProperty("Form", RetentionType.Model, SdkName = "page", Optional = true, IsPublic = true)]
        public PageIdentifier PageId
        {
            get { return _pageId.Value; }
            set { _pageId.Value = value; }
        }

        [CanBeNull]
        public Page Page => PageId.ApplyResolve(this);

        /// <summary>
        /// The platform of the page (web or native); web when no page is set.
        /// </summary>
        public SupportedPlatform PagePlatform => Page?.LayoutCall?.Layout?.GetPlatform() ?? SupportedPlatform.Web;

        [ModelProperty("TitleOverride", RetentionType.Owned, SdkName = "titleOverride", Optional = true)]
        public Text FormTitle
        {
            get { return _formTitle.Value; }
            set
            {
                _formTitle.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        [ModelProperty("OverrideFormTitle", RetentionType.Persistent)]
        public bool OverrideFormTitle
        {
            get { return _overrideFormTitle.Value; }
            set { _overrideFormTitle.Value = value; }
        }

        /// <summary>
        /// Where the page opened before pages had layouts (in content or as pop-up).
        /// </summary>
        [ModelProperty("Location", RetentionType.Persistent)]
        public FormLocation LegacyLocation
        {
            get { return _legacyLocation.Value; }
            set { _legacyLocation.Value = value; }
        }

        [ModelProperty("ParameterMappings", RetentionType.Owned, SdkName = "parameterMappings")]
        public IList<PageParameterMapping> ParameterMappings => parameterMappings;

        public void Clear()
        {
            PageId = null;
            parameterMappings.Clear();
            OverrideFormTitle = false;
        }

        public void Check(IProblems problems)
        {
            Check(problems, Container.GetPageSettingsConfig(this));
        }

        public void Check(IProblems problems, PageSettingsConfig config, System.Action<Page> checkPage = null)
        {
            if (PageId == null)
            {
                if (config.IsFormRequired)
                    problems.LegacyAddError("No page is selected for {0}.", config.PropertyName).At(this);
                return;
            }

            var page = Page;
            if (page == null)
            {
                problems.LegacyAddError("The page '{0}' does not exist.", PageId.ToString()).AtProperty(this, config.PropertyName);
                return;
            }

            if (config.MustAcceptArgument && config.ContextEntity != null && !page.Parameters.Any(p => p.Type.EntityId == config.ContextEntity.Identifier))
                problems.LegacyAddError("The page '{0}' must have a parameter of entity '{1}'.", page.Name, config.ContextEntity.Name).AtProperty(this, config.PropertyName);

            checkPage?.Invoke(page);
            config.CustomCheckPage?.Invoke(problems, page);
        }

        /// <summary>
        /// The page selector of these settings in a property form (see PageSettingsUtil.CollectControls).
        /// </summary>
        public void CollectControls(IGroup group, PageSettingsConfig config = null)
        {
            PageSettingsUtil.CollectControls(this, group, config);
        }

        /// <summary>
        /// The tasks of these settings (see PageSettingsUtil.RegisterTasks) under the given category.
        /// </summary>
        public void RegisterTasks(TaskRegistry registry, PageSettingsConfig config, string category)
        {
            PageSettingsUtil.RegisterTasks(this, registry, config ?? Container.GetPageSettingsConfig(this), category);
        }

        /// <summary>
        /// "Go to page" of a context menu: opens the chosen page; disabled while no page is set.
        /// </summary>
        public ToolStripItem GetGotoFormItem()
        {
            var page = Page;
            return new ToolStripMenuItem("Go to page", null, (sender, args) => DocumentUtil.Edit(page)) { Enabled = page != null };
        }

        /// <summary>
        /// "Select page..." and "Generate page..." of a context menu. A page is generated the way
        /// the config's caller makes one, else as an edit page of the object passed on; the new
        /// page is set.
        /// </summary>
        public IEnumerable<ToolStripItem> GetSelectAndGeneratePageItems()
        {
            var config = Container.GetPageSettingsConfig(this);
            yield return new ToolStripMenuItem("Select page...", null,
                (sender, args) => UndoManager.TransactionDo(this, "select page", () => PageSettingsUtil.SelectAndSetPage(this, config)));
            var folder = (this.GetDocument() as FormBase)?.Container;
            var canGenerate = folder != null && (config.CustomCreatePage.Successful || config.ContextEntity != null);
            yield return new ToolStripMenuItem("Generate page...", null, (sender, args) => UndoManager.Do(this, "generate page", () =>
            {
                var page = config.CustomCreatePage.Successful
                    ? config.CustomCreatePage.Value(folder)
                    : EditPageGenerator.Generate(folder, config.ContextEntity, PagePlatform, this.GetProject().Settings.LanguageSettings.DefaultLanguageCode).ValueOrDefault();
                if (page != null)
                {
                    PageId = page.Identifier;
                    config.OnPageSet?.Invoke(page);
                }
            })) { Enabled = canGenerate };
        }

        public void CollectUsages(UsagesInfo usages, PageSettingsConfig config)
        {
            usages.AddUsage(this, PageId, config.PropertyName);
        }

        public void CollectUsages(UsagesInfo usages, bool needsModuleRoles)
        {
            usages.AddUsage(this, PageId, "Page");
        }

        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, PageId, Container.GetPageSettingsConfig(this).PropertyName);
        }

        public void WritePropertiesObject(JsonWriter writer, string languageCode, string propertyName)
        {
            WritePropertiesObject(writer, languageCode, propertyName, Container.GetPageSettingsConfig(this));
        }

        /// <summary>
        /// Writes the page to open as the client reads it: the page's file, its title (the
        /// override when there is one) and where it opens.
        /// </summary>
        public void WritePropertiesObject(JsonWriter writer, string languageCode, string propertyName, PageSettingsConfig config)
        {
            writer.WritePropertyName(propertyName);
            writer.WriteStartObject();
            WriteProperties(writer, languageCode);
            writer.WriteEndObject();
        }

        /// <summary>
        /// The same properties in one language without the object around them (a grid edit button's page
        /// for a specialization).
        /// </summary>
        public void WriteProperties(JsonWriter writer, string languageCode)
        {
            var page = Page;
            if (page != null)
            {
                writer.WriteProperty("page", GetPageFilePath());
                writer.WriteProperty("title", OverrideFormTitle ? FormTitle?.Get(languageCode) : page.TitleText?.Get(languageCode));
                writer.WriteProperty("location", page.IsPopup ? (page.LayoutCall.Layout.LayoutType == Documents.Layouts.LayoutType.ModalPopup ? "modal" : "popup") : "content");
            }
        }

        /// <summary>
        /// The same for the export of all languages at once: the title is written per language.
        /// </summary>
        public void WritePropertiesObject(JsonWriter writer, INanoflowExportContext context, string propertyName)
        {
            WritePropertiesObject(writer, context, propertyName, Container.GetPageSettingsConfig(this));
        }

        public void WritePropertiesObject(JsonWriter writer, INanoflowExportContext context, string propertyName, PageSettingsConfig config)
        {
            writer.WritePropertyName(propertyName);
            writer.WriteStartObject();
            WriteProperties(writer, context);
            writer.WriteEndObject();
        }

        /// <summary>
        /// The same properties without the object around them, for callers that write more into
        /// that object.
        /// </summary>
        public void WriteProperties(JsonWriter writer, INanoflowExportContext context)
        {
            var page = Page;
            if (page != null)
            {
                writer.WriteProperty("page", GetPageFilePath());
                writer.WritePropertyName("title");
                var title = OverrideFormTitle ? FormTitle : page.TitleText;
                context.WriteTranslatable(writer, languageCode => writer.WriteValue(title?.Get(languageCode) ?? ""));
                writer.WriteProperty("location", page.IsPopup ? (page.LayoutCall.Layout.LayoutType == Documents.Layouts.LayoutType.ModalPopup ? "modal" : "popup") : "content");
            }
        }

        /// <summary>
        /// The name of the page's only parameter; null when there is no page or it has not exactly one.
        /// </summary>
        public string GetSingleParameter()
        {
            var parameters = Page?.Parameters;
            return parameters != null && parameters.Count() == 1 ? parameters.Single().Name : null;
        }

        /// <summary>
        /// The path of the page's file in the deployment, e.g. "MyModule/Customer_Edit.page.xml".
        /// </summary>
        public string GetPageFilePath()
        {
            return GetPageFilePath(Page);
        }

        public static string GetPageFilePath(Page page)
        {
            return page == null ? null : page.GetModule().Name + "/" + page.Name + ".page.xml";
        }

        /// <summary>
        /// The title that replaces the page's own; null while the title is not overridden.
        /// </summary>
        public Text TitleOverride => OverrideFormTitle ? FormTitle : null;
    }
}
