/*
 * One-time conversion that marks every existing version of each published app service consumable.
 * It then duplicates the old blueprint as a new draft and clears the blueprint reference.
 */
using System.Linq;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	public class ConvertAppservicesBlueprintsAndStates : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertOldBlueprints"; }
		}

		public override void Convert(Core.IProject project)
		{
			foreach (var appService in project.GetAllStorageObjects<PublishedAppService>().ToList())
			{
				foreach (var versionedService in appService.VersionedServices)
				{
					versionedService.AppServiceState = AppServiceState.Consumable;
				}

				var blueprint = appService.Duplicate(appService.OldServiceBlueprint);
				blueprint.AppServiceState = AppServiceState.Draft;
				appService.OldServiceBlueprint = null;
			}
		}
	}
}
