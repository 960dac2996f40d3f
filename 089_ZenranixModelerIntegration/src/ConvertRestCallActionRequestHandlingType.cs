/*
 * Sets RequestHandlingType on every REST call action in every microflow, based on the kind of
 * object held in RequestHandling, then calls FixIDs on each microflow.
 */
using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Fills in the new RequestHandlingType property based on the old CustomRequestHanding property
	/// </summary>
	public class ConvertRestCallActionRequestHandlingType : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertRestCallActionRequestHandlingType"; }
		}

		public override void Convert(IProject project)
		{
			var microflows = project.GetDocuments<Microflow>(false, true).ToList();
			foreach (var microflow in microflows)
			{
				// Only activities whose Action is a RestCallAction are picked; OfType drops other
				// action kinds.
				var restActions = microflow.GetAllStorageObjects<ActionActivity>().Select(a => a.Action).OfType<RestCallAction>();
				foreach (var restAction in restActions)
				{
					PerformConvert(restAction);
				}

				FixIDs(microflow);
			}
		}

		private void PerformConvert(RestCallAction restcallAction)
		{
			// The is test also matches types derived from MappingRequestHandling. Anything else,
			// including a null RequestHandling, maps to Custom.
			if (restcallAction.RequestHandling is MappingRequestHandling)
			{
				restcallAction.RequestHandlingType = RequestHandlingType.Mapping;
			} else
			{
				restcallAction.RequestHandlingType = RequestHandlingType.Custom;
			}
		}
	}
}
