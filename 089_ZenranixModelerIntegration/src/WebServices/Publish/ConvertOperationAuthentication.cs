/*
 * One-time conversion that gives a version username/password header authentication when any of its
 * operations has the old per-operation authentication flag. Other versions keep their setting.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	internal class ConvertOperationAuthentication : IOneTimeConversion
	{
		public string Name
		{
			get { return "ConvertOperationAuthentication"; }
		}

		public void Convert(IProject project)
		{
			foreach (PublishedAppService publishedWebService in project.GetAllStorageObjects<PublishedAppService>().ToList())
			{
				foreach (VersionedService versionedService in publishedWebService.VersionedServices)
				{
					if (versionedService.Operations.Any(o => o.OldRequiresAuthentication))
					{
						versionedService.HeaderAuthentication = HeaderAuthentication.UsernamePassword;
					}
				}
			}
		}
	}
}
