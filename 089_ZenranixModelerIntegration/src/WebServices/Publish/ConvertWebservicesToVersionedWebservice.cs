/*
 * One-time conversion that moves each old published web service's settings and operations into one
 * new version numbered 0 and marked consumable, then calls FixIDs on the service.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	internal class ConvertWebservicesToVersionedWebservice : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertWebservices"; }
		}

		public override void Convert(IProject project)
		{
			foreach (PublishedWebService publishedWebService in project.GetAllStorageObjects<PublishedWebService>().ToList())
			{
				VersionedService versionedService = new VersionedService(publishedWebService);
				// The version ID is built from the service's ID and this conversion's name.
				versionedService.ID = GuidUtil.Create(publishedWebService.ID, Name);
				versionedService.VersionNumber = 0;
				versionedService.AppServiceState = AppServiceState.Consumable;
				publishedWebService.AddVersionedService(versionedService);
				versionedService.TargetNamespace = publishedWebService.OldTargetNamespace;
				versionedService.HeaderAuthentication = publishedWebService.OldHeaderAuthentication;
				versionedService.ImportMappingId = publishedWebService.OldImportMappingId;
				versionedService.HeaderMicroflowId = publishedWebService.OldHeaderMicroflowId;

				// A service that never set authorization and has no header authentication gets
				// username/password. An explicitly chosen None stays as it is.
				if (!publishedWebService.OldAuthorizationSet && publishedWebService.OldHeaderAuthentication == HeaderAuthentication.None)
				{
					versionedService.HeaderAuthentication = HeaderAuthentication.UsernamePassword;
				}

				foreach (PublishedOperation operation in publishedWebService.OldOperations)
				{
					versionedService.AddOperation(operation);
				}
				
				FixIDs(publishedWebService);
			}
		}
	}
}
