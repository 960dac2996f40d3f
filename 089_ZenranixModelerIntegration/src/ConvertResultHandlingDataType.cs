/*
 * Records the return type of each REST call, import and web service call action in every microflow
 * into its ResultHandling.OldVariableDataType. The actions are gathered once per microflow, then
 * split by type, and each group goes to the matching PerformConvert overload. FixIDs runs on each
 * microflow afterwards.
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
	/// Convert OldVariableDataType value to activity return type
	/// </summary>
	public class ConvertResultHandlingDataType : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertResultHandlingDataType"; }
		}

		public override void Convert(IProject project)
		{
			var microflows = project.GetDocuments<Microflow>(false, true).ToList();
			foreach (var microflow in microflows)
			{
				// ToList builds the action list once, so the three OfType filters below reuse it
				// instead of walking the microflow again.
				var microflowActions = microflow.GetAllStorageObjects<ActionActivity>().Select(a => a.Action).ToList();

				var restActions = microflowActions.OfType<RestCallAction>();
				foreach (var restAction in restActions)
				{
					PerformConvert(restAction);
				}

				var importActions = microflowActions.OfType<ImportAction>();
				foreach (var importAction in importActions)
				{
					PerformConvert(importAction);
				}

				var webserviceActions = microflowActions.OfType<WebServiceCallAction>();
				foreach (var webserviceAction in webserviceActions)
				{
					PerformConvert(webserviceAction);
				}

				FixIDs(microflow);
			}
		}

		/// <summary>
		/// Each overload is chosen at compile time from the static type that its loop yields.
		/// </summary>
		private void PerformConvert(RestCallAction restcallAction)
		{
			restcallAction.ResultHandling.OldVariableDataType = restcallAction.GetReturnType();
		}

		private void PerformConvert(ImportAction importAction)
		{
			importAction.ResultHandling.OldVariableDataType = importAction.GetReturnType();
		}

		private void PerformConvert(WebServiceCallAction webServiceCallAction)
		{
			webServiceCallAction.ResultHandling.OldVariableDataType = webServiceCallAction.GetReturnType();
		}
	}
}
