/*
 * One-time conversion that moves version 0 of each published app service back out into a new
 * published web service in the same folder. The version is copied there as consumable and removed
 * from the app service, and the app service is deleted once it has no versions left. FixIDs then
 * runs on the new web service.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	internal class RestoreConvertedWebservices : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertOldConvertedWebservices"; }
		}

		public override void Convert(IProject project)
		{
			foreach (PublishedAppService publishedAppService in project.GetAllStorageObjects<PublishedAppService>().ToList())
			{
				// Only the first version numbered 0 is moved; app services without one are left
				// untouched.
				VersionedService versionedService = publishedAppService.VersionedServices.FirstOrDefault(v => v.VersionNumber == 0);
				if (versionedService != null)
				{
					IFolder folder = publishedAppService.Container;
					PublishedWebService publishedWebService = new PublishedWebService(folder, publishedAppService.Name);
					// The new ID is built from the app service's ID and this conversion's name.
					publishedWebService.ID = GuidUtil.Create(publishedAppService.ID, Name);
					folder.AddDocument(publishedWebService);
					var convertedVersion = Replicator.MakeCopy(versionedService, publishedWebService, typeof(PublishedServiceBase));
					convertedVersion.AppServiceState = AppServiceState.Consumable;
					publishedWebService.AddVersionedService(convertedVersion);
					publishedAppService.RemoveVersionedService(versionedService);
					if (!publishedAppService.VersionedServices.Any())
					{
						publishedAppService.Container.RemoveDocument(publishedAppService);
					}
					FixIDs(publishedWebService);
				}
			}
		}
	}
}
