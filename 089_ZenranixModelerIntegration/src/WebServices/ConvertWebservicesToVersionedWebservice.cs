/*
 * Moves each published web service's old flat settings and operations into a new versioned service
 * numbered 0 and marked Consumable, adds that version to the web service, then calls FixIDs on the
 * web service.
 */
using System.Linq;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration.WebServices
{
	class ConvertWebservicesToVersionedWebservice : OneTimeConversionBase
	{
		/// <summary>
		/// The name
		/// </summary>
		public override string Name
		{
			get
			{
				return "ConvertWebservices";
			}
		}

		/// <summary>
		/// Converts the specified project.
		/// </summary>
		/// <param name="project">The project.</param>
		public override void Convert(Core.IProject project)
		{
			foreach (var webservice in project.GetAllStorageObjects<PublishedWebService>().ToList())
			{
				var versionedService = new VersionedService(webservice);
				// The new version's ID is derived from the web service ID and this conversion's
				// name.
				versionedService.ID = Storage.GuidUtil.Create(webservice.ID, Name);
				versionedService.VersionNumber = 0;
				versionedService.SetAppServiceState(AppServiceState.Consumable);
				webservice.AddVersionedService(versionedService);

			    versionedService.TargetNamespace = webservice.OldTargetNamespace;
			    versionedService.HeaderAuthentication = webservice.OldHeaderAuthentication;
				versionedService.ImportMappingId = webservice.OldImportMappingId;
				versionedService.HeaderMicroflowId = webservice.OldHeaderMicroflowId;

				// set authentication to UsernamePassword if this was not set
				
				if (!webservice.OldAuthorizationSet && 
				    webservice.OldHeaderAuthentication == HeaderAuthentication.None)
				{
				    versionedService.HeaderAuthentication = HeaderAuthentication.UsernamePassword;
				}
				
				foreach (var publishedOperation in webservice.OldOperations)
				{
					versionedService.AddOperation(publishedOperation);
				}

				FixIDs(webservice);
			}
		}
	}
}
