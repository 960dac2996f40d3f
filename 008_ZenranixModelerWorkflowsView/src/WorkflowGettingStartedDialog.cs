/*
 * Information dialog with a label, two links and a "do not show again" check box, closed only
 * through an OK button. Closing it with the box ticked turns off the ShowWorkflowGettingStarted
 * setting. Closing it unticked leaves the setting unchanged.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.Workflows.View
{
    public class WorkflowGettingStartedDialog : DialogFormSpec
    {
        private static readonly Uri WorkflowCommonsModuleLink = new Uri($"https://marketplace.zenranix.com/link/component/{117066}");
        /// <summary>
        /// A help page key rather than a URL, so it is turned into an absolute address by
        /// urlResolver.
        /// </summary>
        private static readonly string WorkflowDocumentationLink = "workflow-setting-up-app";

        private readonly ModelerSettings settings;
        private readonly IUrlResolver urlResolver;

        /// <summary>
        /// Backs the check box and starts out false.
        /// </summary>
        private bool dontShowAgain;

        public WorkflowGettingStartedDialog(ModelerSettings settings, IUrlResolver urlResolver)
            : base(DialogType.Information, String.Empty)
        {
            this.settings = settings;
            this.urlResolver = urlResolver;
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            yield return new OkButton("OK");
        }

        protected override void CollectMessageControls(IGroup grp)
        {
            grp.AddLabel("Adding a workflow? Download the Workflow Commons module for a head start!");
            grp.AddLink("View in Marketplace", WorkflowCommonsModuleLink);
            grp.AddLink("Setting up your app", urlResolver.GetAbsoluteHelpPageUrl(WorkflowDocumentationLink));
            grp.AddCheckBox("Do not show this message again").Get(() => dontShowAgain).Set(v => dontShowAgain = v);
        }

        public override void OnClosed()
        {
            // The setting is only ever cleared here, never set back to true.
            if (dontShowAgain)
            {
                settings.ShowWorkflowGettingStarted = false;
            }
            base.OnClosed();
        }
    }
}
