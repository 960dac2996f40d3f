// The dialog that edits one page settings object (which page opens, and its title), written from its caller
// (FormsForSpecializationsForm edits the page of a specialization with it): the page settings' own controls.
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.PageSettingss
{
    public class PageSettingsForm : DefaultFormSpec
    {
        private readonly PageSettings settings;

        public PageSettingsForm(PageSettings settings)
        {
            this.settings = settings;
        }

        public override string Title => "Page Settings";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            PageSettingsUtil.CollectControls(settings, grp);
        }
    }
}
