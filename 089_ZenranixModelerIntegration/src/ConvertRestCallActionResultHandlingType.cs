/*
 * Sets ResultHandlingType on every REST call action in every microflow from its existing result
 * handling settings, then calls FixIDs on each microflow.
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
	/// Fills in the new ResultHandlingType property based on the old ResultHandling settings
	/// </summary>
	public class ConvertRestCallActionResultHandlingType : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertRestCallActionResultHandlingType"; }
		}

		public override void Convert(IProject project)
		{
			var microflows = project.GetDocuments<Microflow>(false, true).ToList();
			foreach (var microflow in microflows)
			{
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
			// The checks run in order, so an import mapping call wins over StoreInVariable. With
			// both set the type is Mapping, with only StoreInVariable it is String, and with
			// neither it is None.
			if (restcallAction.ResultHandling.ImportMappingCall != null)
			{
				restcallAction.ResultHandlingType = ResultHandlingType.Mapping;
			}
			else if (restcallAction.ResultHandling.StoreInVariable)
			{
				restcallAction.ResultHandlingType = ResultHandlingType.String;
			}
			else
			{
				restcallAction.ResultHandlingType = ResultHandlingType.None;
			}
		}
	}
}
