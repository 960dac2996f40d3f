/*
 * Base for each Cloud Foundry wizard page. It wraps the step's own controls in a light-background
 * panel below a shared banner and divider. It never skips a page and never disables the Next
 * button itself.
 */
using System.Drawing;
using Zenranix.Modeler.Deployment.Properties;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;

namespace Zenranix.Modeler.Deployment.CloudFoundry
{
  internal abstract class CloudFoundrySettingsWizardStep : IWizardForm
  {
    /// <summary>
    /// A static field, so the banner is loaded once and shared by all steps.
    /// </summary>
    private static readonly Eto.Drawing.Image bannerImage = EtoIcons.CloudFoundryBanner;

    public string Title => "Edit Cloud Foundry Settings";

    public void CollectControls(IGroup grp, WizardFormSpec controller)
    {
      PanelSpec panelSpec = grp.AddPanel().BackColor(ColorScheme.Background.Light);
      panelSpec.AddImage(CloudFoundrySettingsWizardStep.bannerImage, 1f);
      panelSpec.AddHorizontalDivider();
      this.CollectStepControls(panelSpec);
    }

    public bool Skip() => false;

    public bool IsNextButtonEnabled() => true;

    protected abstract void CollectStepControls(IGroup grp);
  }
}
