/*
 * One-time conversion run over every published app service. The test and the update are made per
 * version, so a flagged operation changes only its own version, and versions without one keep
 * their current setting.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Set HeaderAuthentication property to UsernamePassword if there are operations with OldRequiresAuthentication set, for all services
	/// </summary>
	class ConvertOperationAuthentication : IOneTimeConversion
	{
		public string Name
		{
			get { return "ConvertOperationAuthentication"; }
		}

		/// <summary>
		/// The conversion mode is ignored, so both entry points do the same work.
		/// </summary>
		public void Convert(IProject project, ConversionMode mode)
		{
			Convert(project);
		}

		public void Convert(IProject project)
		{
			foreach (PublishedAppService service in ProjectUtil.GetDocuments<PublishedAppService>(project, false, true).ToList())
			{
				foreach (VersionedService versioned in service.VersionedServices)
				{
					// Any stops at the first flagged operation, and an empty operation list leaves
					// the version unchanged.
					if (versioned.Operations.Any(o => o.OldRequiresAuthentication))
					{
						versioned.HeaderAuthentication = HeaderAuthentication.UsernamePassword;
					}
				}
			}
		}
	}
}
