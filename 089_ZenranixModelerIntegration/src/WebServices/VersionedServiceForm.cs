/*
 * Builds the dialog for a versioned service by delegating its layout to a VersionedServiceControl
 * created once in the constructor. The title depends on whether it is an app service and on the
 * container's name. When an operation is passed in, that operation's editor opens right after the
 * form appears. OK closes the form only when the control's BeforeCommit returns true.
 */
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework.Controls;
using Zenranix.Modeler.Utility.UIFramework.Forms;

namespace Zenranix.Modeler.Integration.WebServices
{
    public class VersionedServiceForm : DefaultFormSpec
    {
        private readonly VersionedService versionedService;
        private readonly PublishedOperation editOperation;
        private readonly bool editable;
        private readonly bool isAppService;

        private readonly VersionedServiceControl controlSpec;

        public VersionedServiceForm(VersionedService versionedService, PublishedOperation editOperation, bool editable, bool isAppService)
        {
            this.versionedService = versionedService;
            this.editOperation = editOperation;
            this.editable = editable;
            this.isAppService = isAppService;

            controlSpec = new VersionedServiceControl(versionedService, editable, isAppService);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            controlSpec.CollectControls(grp, uiForm);
        }

        public override void OnShown(IUIFrameworkForm form)
        {
            base.OnShown(form);

            // A null operation means the form opens on the service alone.
            if (editOperation != null)
            {
                versionedService.EditEntry(editOperation, editable);
            }
        }

        public override string Title
        {
            get { return isAppService ? string.Format("Published App Service {0}", versionedService.Container.Name) : string.Format("Published Web Service {0}", versionedService.Container.Name); }
        }

        public override int Width
        {
            // The width is fixed, whatever the content.
            get { return 840; }
        }

        public override bool OnOKPressed()
        {
            return controlSpec.BeforeCommit();
        }
    }
}
