/*
 * Reverses the web service conversion for each published app service that has a version numbered
 * 0. That version is copied into a new published web service with the same name in the same
 * folder, set Consumable, and removed from the app service, which is itself removed once it has no
 * versions left.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.WebServices
{
	class RestoreConvertedWebservices : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "ConvertOldConvertedWebservices";
			}
		}

		public override void Convert(Core.IProject project)
		{
			foreach (var service in project.GetAllStorageObjects<PublishedAppService>().ToList())
			{
				var latest = service.VersionedServices.FirstOrDefault(v => v.VersionNumber == 0);
				if (latest != null)
				{
					var folder = service.Container;
					var webService = new PublishedWebService(folder, service.Name);
					// The new ID is derived from the app service ID and this conversion's name.
					webService.ID = GuidUtil.Create(service.ID, Name);
					folder.AddDocument(webService);

					var versionedService =
						Replicator.MakeCopy(latest, webService, typeof(PublishedServiceBase));
					versionedService.SetAppServiceState(AppServiceState.Consumable);
					webService.AddVersionedService(versionedService);

					service.RemoveVersionedService(latest);

					if (!service.VersionedServices.Any())
					{
						service.Container.RemoveDocument(service);
					}

					FixIDs(webService);
				}
			}
		}
	}
}
