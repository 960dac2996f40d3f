/*
 * In every microflow, clears the import mapping call of web service call actions whose call points
 * to no mapping, then calls FixIDs on each microflow.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Converts imported webservices with no result handling to empty resulthandling
	/// </summary>
	public class ConvertWebserviceNoResult : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "ConvertWebserviceNoResult"; }
		}

		public override void Convert(IProject project)
		{
			var microflows = project.GetDocuments<Zenranix.Modeler.Microflows.Microflow>(false, true).ToList();
			foreach (var microflow in microflows)
			{
				// The actions are copied to a list before any of them is changed.
				foreach(var action in microflow.GetAllStorageObjects<Zenranix.Modeler.Microflows.ActionActivity>().Select(a => a.Action).OfType<WebServiceCallAction>().ToList())
				{
					ConvertCallWebserviceAction(action);
				}
				FixIDs(microflow);
			}
		}

		internal void ConvertCallWebserviceAction(WebServiceCallAction webServiceCallAction)
		{
			// Each link of the chain is checked for null first. An action is changed only when it
			// has result handling and an import mapping call whose MappingId is null; all other
			// actions keep their settings.
			if (webServiceCallAction.ResultHandling != null && webServiceCallAction.ResultHandling.ImportMappingCall != null &&
				 webServiceCallAction.ResultHandling.ImportMappingCall.MappingId == null)
			{
				webServiceCallAction.ResultHandling.ImportMappingCall = null;
			}
		}
	}
}
