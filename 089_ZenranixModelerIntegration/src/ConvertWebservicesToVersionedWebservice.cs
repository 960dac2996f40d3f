/*
 * One-time conversion that handles each published web service in turn. It copies the legacy
 * service-level settings and operations onto the service's single versioned service, and only then
 * calls the inherited FixIDs on it. ConvertWebService does the moving and is public, so it can be
 * called on its own without FixIDs.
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
	class ConvertWebservicesToVersionedWebservice : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertWebservices"; }
		}



		public override void Convert(IProject project)
		{
			foreach (PublishedWebService service in ProjectUtil.GetDocuments<PublishedWebService>(project, false, true).ToList())
			{
				ConvertWebService(service);

				//Fix subobject ids
				FixIDs(service);
			}
		}

		public void ConvertWebService(PublishedWebService publishedWebService)
		{
			var versionedService = publishedWebService.VersionedService;

			// The version's ID is built from the web service's ID together with this conversion's
			// Name.
			versionedService.ID = GuidUtil.Create(publishedWebService.ID, Name);

			//Move attributes of PublishedWebService to versionedservice
			versionedService.TargetNamespace = publishedWebService.OldTargetNamespace;
			versionedService.HeaderAuthentication = publishedWebService.OldHeaderAuthentication;
			versionedService.HeaderImportMappingId = publishedWebService.OldImportMappingId;
			versionedService.HeaderMicroflowId = publishedWebService.OldHeaderMicroflowId;
			// This check must stay after the copy above. A service with no old authorization set
			// and no header authentication ends with UsernamePassword instead of None, and every
			// other service keeps its copied value.
			if (!publishedWebService.OldAuthorizationSet && publishedWebService.OldHeaderAuthentication == HeaderAuthentication.None)
			{
				versionedService.HeaderAuthentication = HeaderAuthentication.UsernamePassword;
			}

			//Move operations of PublishedWebService to versionedservice
			foreach (PublishedOperation operation in publishedWebService.OldOperations)
			{
				// Operations are added in the order they appear in OldOperations.
				versionedService.AddOperation(operation);
			}
		}
	}
}
