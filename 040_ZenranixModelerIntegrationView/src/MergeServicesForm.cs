/*
 * Lets the user pick one of several colliding published web services to keep. On OK it deletes the
 * others and moves their operations into the kept service's versioned service before saving that
 * service's container.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Operations;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Integration.View
{
	public class MergeServicesForm : DefaultFormSpec
	{
		private readonly IList<PublishedWebService> collidingServices;
		private readonly IStorageUI storageUI;

		private PublishedWebService selectedService;

		public MergeServicesForm(IList<PublishedWebService> collidingServices, IStorageUI storageUI)
		{
			this.collidingServices = collidingServices;
			this.storageUI = storageUI;

			// Requires a non-empty list; the first service is preselected.
			selectedService = collidingServices[0];
		}

		public override string Title => "Merge Services";

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddComboBox("Services", collidingServices, (service) => service.Identifier.ToString()).Get(() => selectedService).Set(v => selectedService = v);
		}

		public override bool OnOKPressed()
		{
			if (!base.OnOKPressed())
				return false;

			var toReturn = selectedService.VersionedService;

			// Every service other than the selected one is deleted and its operations are added to
			// the kept service, which ends up holding the operations of all the colliding
			// services.
			foreach (var serviceToRemove in collidingServices.Where(s => s != selectedService).ToList())
			{
				var deleter = new Deleter(serviceToRemove.Container.GetProject());
				deleter.DeleteUnit(serviceToRemove, () => serviceToRemove.Container.RemoveDocument(serviceToRemove), () => true);

				foreach (var operation in serviceToRemove.VersionedService.Operations)
				{
					toReturn.AddOperation(operation);
				}
			}

			// Saved once, after all merges, through the kept service's container.
			toReturn.Container.Save(storageUI);
			return true;
		}
	}
}
