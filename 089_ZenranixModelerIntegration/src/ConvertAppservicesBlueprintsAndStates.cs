/*
 * One-time conversion that moves each published app service onto version states. Every existing
 * version is marked Consumable, then a copy of the service's old blueprint becomes a Draft and the
 * blueprint reference is cleared.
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
	public class ConvertAppservicesBlueprintsAndStates : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertOldBlueprints"; }
		}

		public override void Convert(IProject project)
		{
			foreach (PublishedAppService service in ProjectUtil.GetDocuments<PublishedAppService>(project, false, true).ToList())
			{
				foreach (VersionedService version in service.VersionedServices)
				{
					version.SetAppServiceState(AppServiceState.Consumable);
				}
				VersionedService draft = service.Duplicate(service.OldServiceBlueprint);
				// This runs after the loop has finished, so the Consumable pass never reaches the
				// new draft.
				draft.SetAppServiceState(AppServiceState.Draft);
				// The reference is cleared only after Duplicate has read it.
				service.OldServiceBlueprint = null;
			}
		}
	}
}
