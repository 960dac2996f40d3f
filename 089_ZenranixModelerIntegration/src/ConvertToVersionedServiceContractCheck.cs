/*
 * Project check that finds published app service versions whose reference state has never been
 * stored and reports all of them as a single error. Navigating to that error runs the conversion.
 * Each affected versioned service is switched to Draft and back to its former state inside one
 * document update, which is saved afterwards. The check runs in the structure phase and is
 * exported through MEF so it can be discovered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
	[Export(typeof(IProjectCheck))]
	public class ConvertToVersionedServiceContractCheck : IProjectCheck
	{
		public CheckOrder CheckOrder
		{
			get { return CheckOrder.Structure; }
		}

		public float Weight
		{
			get { return 0.75f; /* a project has to be structurally valid before contracts can be determined */ }
		}

		public void Check(IProject project, Problems problems)
		{
			// Any error already reported suppresses this check entirely.
			if (problems.ErrorCount > 0) return;

			//Checking all versioned services of the app services
			var oldVersionedServices = project.GetAllStorageObjects<VersionedService>().Where(versionedService =>
				!versionedService.IsDraft && versionedService.Operations.Count > 0 &&
				!versionedService.Operations[0].IsLockedByContract && versionedService.Operations[0].IsAppService).ToList();

			// Only the first operation of each versioned service decides: a non-draft service
			// qualifies when that operation belongs to an app service and is not yet locked by a
			// contract.
			if (!oldVersionedServices.Any())
				//We are done
				return;

			string message =
				String.Format(
					"This project contains published app services." + Environment.NewLine +
					"Since Modeler 5.7, the state of entities, attributes and associations is remembered at the time when an app service version is set to 'Consumable'." + Environment.NewLine +
					"For app services that you have created in Modeler 5.6 or before, the reference state needs to be stored once. Double click this message to store the state of published app services."
				);

			// One error covers all qualifying services; its location carries the list so the
			// conversion acts on exactly those.
			problems.AddError(message).At(new ConvertToVersionedServiceContractLocation(project, oldVersionedServices));
		}

		private class ConvertToVersionedServiceContractLocation : Location
		{
			private readonly IProject project;
			private readonly IList<VersionedService> oldVersionedServices;

			public ConvertToVersionedServiceContractLocation(IProject project, IList<VersionedService> oldVersionedServices)
			{
				this.project = project;
				this.oldVersionedServices = oldVersionedServices;
			}

			public override void GoTo()
			{
				Convert();
			}

			private void Convert()
			{
				// Owners are made distinct, so each published service is updated once even when
				// several of its versions qualify.
				var publishedServices =
					oldVersionedServices.Select(v => v.Container).Distinct();

				Updater updater = new Updater(project);

				updater.UpdateDocuments("Store state of published app services", publishedServices,
					"Store state of published app services",
					publishedService =>
					{

						foreach (var versionedService in publishedService.VersionedServices)
						{
							// Versions outside the original list, such as drafts or already locked
							// ones, keep their state untouched.
							if (!oldVersionedServices.Contains(versionedService)) continue;
							var oldConsumable = versionedService.AppServiceState;

							// Make versioned service draft so that all attr and assoc members are removed
							versionedService.SetAppServiceState(AppServiceState.Draft);
							// Make versioned service consumable again so that attr and assoc members are all added to the database
							versionedService.SetAppServiceState(oldConsumable);
						}
					},
					saveAfterUpdating: true);

				Log.Info("The state of the domain model has been saved for your published app services.");
			}

			public override string GetModuleText()
			{
				// The module, document and element columns show a dash instead of a real element.
				return "-";
			}

			public override string GetDocumentText()
			{
				return "-";
			}

			public override string GetElementText()
			{
				return "-";
			}

			public override string ToString()
			{
				return "Store state of 'consumable' app services";
			}
		}

	}
}
