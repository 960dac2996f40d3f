/*
 * One-time conversion that splits version 0 out of each published app service into a new published
 * web service in the same folder. That version is marked Consumable, attached to the new service
 * and removed from the old one. An app service left with no versions is deleted, and FixIDs runs
 * on the new service.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
	class RestoreConvertedWebservices : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertOldConvertedWebservices"; }
		}

		public override void Convert(IProject project)
		{
			// The documents are listed first because the loop adds and removes documents.
			foreach (PublishedAppService service in ProjectUtil.GetDocuments<PublishedAppService>(project, false, true).ToList())
			{
				var versionedService = service.VersionedServices.FirstOrDefault(v => v.VersionNumber == 0);
				if (versionedService != null)
				{
					//There was a converted webservices in the service, restore that one!

					//Create new webservice
					var folder = service.Container;
					var newService = new PublishedWebService(folder, service.Name);
					newService.ID = GuidUtil.Create(service.ID, Name);
					folder.AddDocument(newService, false, false);

					//Move version with versionnumber 0 to the new PublishedWebService
					versionedService.SetAppServiceState(AppServiceState.Consumable);
					newService.AddVersionedService(versionedService);

					versionedService.Container = newService;
					service.RemoveVersionedService(versionedService);

					// For example, an app service with versions 0 and 1 keeps version 1, while one
					// with only version 0 is removed.
					if (!service.VersionedServices.Any())
					{
						//Remove the old service
						service.Container.RemoveDocument(service);
					}
					FixIDs(newService);
				}
			}
		}
	}
}
