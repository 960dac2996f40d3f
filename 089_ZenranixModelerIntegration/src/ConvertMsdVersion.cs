/*
 * One-time conversion that marks consumed app services as MSD version 1 when they have no version
 * yet but hold a domain model. The version is raised only if the JSON is non-empty, is not an
 * empty object, and lists at least one entity or association.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.AppServices;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration
{
	public class ConvertMsdVersion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertMsdVersion"; }
		}

		public override void Convert(IProject project)
		{
			var appServices = project.GetAllStorageObjects<ConsumedAppService>().ToList();
			foreach (ConsumedAppService appService in appServices)
			{
				if (appService.MsdVersion <= 0 && !string.IsNullOrEmpty(appService.DomainModelAsJsonString))
				{
					if (appService.Msd.DomainModelAsJsonString != "{}")
					{
						if (appService.Msd.DomainModel.Entities != null && appService.Msd.DomainModel.Associations != null)
						{
							if (appService.Msd.DomainModel.Entities.Any() || appService.Msd.DomainModel.Associations.Any())
							{
								appService.MsdVersion = 1;
							}
						}
					}
				}
			}
		}
	}
}
