/*
 * Marks every existing version of each published app service Consumable, then duplicates the
 * service's old blueprint into a version set to Draft and clears the blueprint reference.
 */
using System.Linq;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.Integration.WebServices
{
	public class ConvertAppservicesBlueprintsAndStates : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "ConvertOldBlueprints";
			}
		}

		public override void Convert(Core.IProject project)
		{
			foreach (var appService in project.GetAllStorageObjects<PublishedAppService>().ToList())
			{
				foreach (var version in appService.VersionedServices)
				{
					version.SetAppServiceState(AppServiceState.Consumable);
				}

				// This runs after the loop, so the new draft keeps its Draft state instead of
				// being set to Consumable with the others.
				var draft = appService.Duplicate(appService.OldServiceBlueprint);
				draft.SetAppServiceState(AppServiceState.Draft);
				appService.OldServiceBlueprint = null;
			}
		}
	}
}
