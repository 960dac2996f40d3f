/*
 * Dialog spec that wraps a VersionedServiceControl for one versioned service and is titled as an
 * app or web service by a flag. Its controls come from the inner control spec. An operation passed
 * in is opened for editing once the form is shown, and OK is accepted according to the control's
 * BeforeCommit result.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	public class VersionedServiceForm : DefaultFormSpec
	{
		private readonly VersionedService versionedService;
		private readonly PublishedOperation editOperation;
		private readonly bool editable;
		private readonly bool isAppService;
		private readonly VersionedServiceControl controlSpec;

		public VersionedServiceForm(VersionedService versionedService, PublishedOperation editOperation, bool editable, bool isAppService, IFileSystem fileSystem, IBackgroundCheckerUI backgroundCheckerUI, IDialogs dialogs)
		{
			this.versionedService = versionedService;
			this.editOperation = editOperation;
			this.editable = editable;
			this.isAppService = isAppService;
			// The control is built once here and reused by CollectControls and OnOKPressed, so
			// both act on the same state.
			this.controlSpec = new VersionedServiceControl(versionedService, backgroundCheckerUI, dialogs, fileSystem);
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			this.controlSpec.CollectControls(grp, uiForm);
		}

		public override void OnShown(IUIFrameworkForm form)
		{
			base.OnShown(form);
			// Editing waits until the form is shown; with a null operation the form simply opens.
			if (this.editOperation != null)
				this.versionedService.EditEntry(this.editOperation);
		}

		public override string Title
		{
			get
			{
				if (this.isAppService)
					return "Published App Service " + this.versionedService.Container.Name;
				else
					return "Published Web Service " + this.versionedService.Container.Name;
			}
		}

		public override int Width
		{
			get
			{
				return 840;
			}
		}

		public override bool OnOKPressed()
		{
			return this.controlSpec.BeforeCommit();
		}

		public override string HelpPageName => "published-app-services";
	}
}
