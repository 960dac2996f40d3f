using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;

namespace Zenranix.Modeler.WebUI.MicroflowActions.ShowPageActions
{
    /// <summary>
    /// The microflow activity that opens a page in the client: the page with its parameter
    /// mappings and title in PageSettings, and optionally how many pages to close first. Stored,
    /// like the page action, under the old name "ShowFormAction".
    /// </summary>
    [ModelClass("Microflows", "ShowFormAction", SdkName = "Microflows$ShowPageAction")]
    [AllowedFlows(AllowedIn.Microflows)]
    public sealed class ShowPageAction : MicroflowAction, IShowPageAction, IPageSettingsContainer, IUseVariable
    {
        private readonly UndoAware<MicroflowExpression> _numberOfPagesToClose;
        private readonly UndoAware<string> _oldFormObjectVariable;

        public ShowPageAction(ActionActivity container) : base(container)
        {
            PageSettings = new PageSettings(this);
            _numberOfPagesToClose = new UndoAware<MicroflowExpression>(this, null);
            _oldFormObjectVariable = new UndoAware<string>(this, "");
        }

        public override bool HasClientSideEffect => true;

        /// <summary>
        /// Stored under the old name "FormSettings" so existing models keep loading.
        /// </summary>
        [ModelProperty("FormSettings", RetentionType.StoreInDatabase, SdkName = "pageSettings")]
        public PageSettings PageSettings { get; internal set; }

        [ModelProperty("NumberOfPagesToClose", RetentionType.Containment, SdkName = "numberOfPagesToClose", Optional = true)]
        public MicroflowExpression NumberOfPagesToClose
        {
            get => _numberOfPagesToClose.Value;
            set => _numberOfPagesToClose.Value = value;
        }

        /// <summary>
        /// The variable older versions passed to the page; MultiplePageParametersConversion turns
        /// it into a parameter mapping.
        /// </summary>
        [ModelProperty("FormObjectVariable", RetentionType.Value, Optional = true)]
        public string OldFormObjectVariable
        {
            get => _oldFormObjectVariable.Value;
            set => _oldFormObjectVariable.Value = value;
        }

        /// <summary>
        /// The same variable under the name the microflow analyses read.
        /// </summary>
        public string FormObjectVariable => OldFormObjectVariable;

        public PageSettingsConfig GetPageSettingsConfig(PageSettings settings)
        {
            return new PageSettingsConfig(Localizations.I18nWithContext("Page", "Microflow activity")) { IsFormRequired = true };
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            PageSettings.Check(problems, GetPageSettingsConfig(PageSettings));
        }

        public override void Postprocess()
        {
            base.Postprocess();
            NumberOfPagesToClose?.PostProcess(CreateExpressionContext(DataType.Integer));
        }

        public void RenameVariable(string oldName, string newName)
        {
            NumberOfPagesToClose = NumberOfPagesToClose?.RenameVariable(oldName, newName);
            if (OldFormObjectVariable == oldName)
                OldFormObjectVariable = newName;
        }

        public IList<string> GetUsedVariables()
        {
            var result = new List<string>();
            if (!string.IsNullOrEmpty(OldFormObjectVariable))
                result.Add(OldFormObjectVariable);
            if (NumberOfPagesToClose != null)
                result.AddRange(NumberOfPagesToClose.GetReferredVariables());
            return result;
        }

        /// <summary>
        /// With page "Orders" the caption is "Show page Orders".
        /// </summary>
        public override string GetCaption()
        {
            var page = PageSettings.Page;
            return page == null ? base.GetCaption() : "Show page " + page.Name;
        }

        public override string GetHelpPageName()
        {
            return "show-page";
        }
    }
}
