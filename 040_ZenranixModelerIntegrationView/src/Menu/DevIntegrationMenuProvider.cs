/*
 * Carries out the developer integration menu actions that both menu providers bind to. One action
 * opens the web services documentation page of the running app. The other shows a test dialog for
 * the DataHub service dropdown.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Test;
using Zenranix.Modeler.Utility;
using IUrlOpener = Zenranix.Modeler.Controls.UrlOpeners.IUrlOpener;

namespace Zenranix.Modeler.Integration.View.Menu
{
    [Service]
    internal class DevIntegrationMenuProvider : IDevIntegrationMenuProvider
    {
        private readonly IUrlOpener urlOpener;
        private readonly IDialogManager dialogManager;
        private readonly IProjectManager projectManager;

        public DevIntegrationMenuProvider(IUrlOpener urlOpener, IDialogManager dialogManager, IProjectManager projectManager)
        {
            this.urlOpener = urlOpener;
            this.dialogManager = dialogManager;
            this.projectManager = projectManager;
        }

        public void OpenWebServicesDocumentation()
        {
            // With no open project there is no root URL to build from, so the user gets an info
            // message and nothing opens.
            if (projectManager.Project == null)
            {
                Dialogs.Info("Please open and run an app first.");
                return;
            }
            // EnsureEndsWith adds a slash only when one is missing, so a root URL with or without
            // a trailing slash ends up as that URL followed by exactly one "/" and then "ws-doc/".
            var url = projectManager.Project.Settings.ConfigurationSettings.ActiveConfiguration.ApplicationRootUrl.EnsureEndsWith("/");
            url += "ws-doc/";
            urlOpener.OpenUrl(url, null);
        }

        public void OpenDataHubServiceDropDown()
        {
            // Shows a fresh test dialog on each call.
            dialogManager.ShowEtoDialog(new DataHubServiceDropDownTestDialog());
        }
    }
}
