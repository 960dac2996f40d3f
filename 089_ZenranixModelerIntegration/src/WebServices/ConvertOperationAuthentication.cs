/*
 * Sets username-and-password header authentication on each version of a published app service in
 * which at least one operation had the old per-operation authentication flag set; other versions
 * keep their current setting.
 */
using System.Linq;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration.WebServices
{
	class ConvertOperationAuthentication : IOneTimeConversion
	{
		/// <summary>
		/// The name
		/// </summary>
		public string Name
		{
			get
			{
				return "ConvertOperationAuthentication";
			}
		}

		/// <summary>
		/// Converts the specified project.
		/// </summary>
		/// <param name="project">The project.</param>
		public void Convert(Core.IProject project)
		{
			foreach (var appService in project.GetAllStorageObjects<PublishedAppService>().ToList())
			{
				foreach(var versionedService in appService.VersionedServices)
				{
					// Any stops at the first flagged operation.
					if (versionedService.Operations.Any(o => o.OldRequiresAuthentication))
					{
						versionedService.HeaderAuthentication = HeaderAuthentication.UsernamePassword;
					}
				}
			}
		}
	}
}
