/*
 * Rebuilds the authentication type list of each published REST service from its old string value.
 */
using System;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Converts the string value of old PublishedRestService to new PublishedRestService
	/// </summary>
	public class ConvertPublishedRestAuthenticationType : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertPublishedRestAuthenticationType"; }
		}

		public override void Convert(IProject project)
		{
			foreach (var restService in project.GetDocuments<PublishedRestService>(false, true))
			{
				// The list is cleared first, so only the exact, case-sensitive value "Basic"
				// leaves an entry. Any other value, null included, leaves the list empty.
				restService.AuthenticationTypes.Clear();
				if (restService.OldAuthenticationType == "Basic")
				{
					restService.AuthenticationTypes.Add(RestAuthenticationType.Basic);
				}
				FixIDs(restService);
			}
		}
	}
}
