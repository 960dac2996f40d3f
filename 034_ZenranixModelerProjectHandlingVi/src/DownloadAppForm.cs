/*
 * Runs the download dialog by handing its controls, loading, OK validation and result to one
 * OpenAppTabSwitchFormPart. That part is built for the DownloadNew disk-location mode with the
 * tabs the caller passes in. After the dialog is confirmed, the caller reads the chosen checkout
 * through GetOpenAppData.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    internal class DownloadAppForm : DefaultFormSpec
    {
        private readonly OpenAppTabSwitchFormPart tabSwitchFormPart;

        public DownloadAppForm(AppLocationFormTab[] availableTabs, IOpenAppFormTabsFactory openAppFormTabsFactory)
        {
            // In DownloadNew mode each tab's disk part asks for a new target directory instead of
            // looking for existing working copies.
            tabSwitchFormPart = new OpenAppTabSwitchFormPart(openAppFormTabsFactory, availableTabs,
                DiskLocationOption.DownloadNew);
        }

        public override string Title => "Download from Version Control Server";

        public override string HelpPageName => "download-from-version-control-dialog";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            tabSwitchFormPart.CollectControls(grp, uiForm);
        }

        public override void OnLoad()
        {
            // The tab part is set up before the base load runs.
            tabSwitchFormPart.Initialize();
            base.OnLoad();
        }

        public override bool OnOKPressed()
        {
            // Returning false keeps the dialog open when the active tab's pre-commit check fails,
            // so the base OK handling is skipped.
            if (!tabSwitchFormPart.BeforeCommit())
            {
                return false;
            }
            return base.OnOKPressed();
        }

        public OpenAppData.Checkout GetOpenAppData()
        {
            // The cast expects checkout data; DownloadNewAppFormPart, which the factory supplies
            // for DownloadNew, produces only OpenAppData.Checkout.
            return (OpenAppData.Checkout) tabSwitchFormPart.GetOpenAppData();
        }
    }
}
