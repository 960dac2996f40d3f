/*
 * In every microflow, REST call actions whose HTTP method may not carry a request body get a new
 * custom request handling bound to the action. FixIDs then runs once per microflow.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using System.Linq;

namespace Zenranix.Modeler.Integration
{
	public class ConvertClearRestBodyForGetAndDelete : OneTimeConversionBase
	{
		public override string Name => nameof(ConvertClearRestBodyForGetAndDelete);

		public override void Convert(IProject project)
		{
			foreach (var document in ProjectUtil.GetDocuments<Microflow>(project, false, true).ToList())
			{
				foreach (var action in document.GetAllStorageObjects<ActionActivity>().Select(a => a.Action).ToList().OfType<RestCallAction>())
				{
					PerformConvert(action);
				}
				FixIDs(document);
			}
		}

		public void PerformConvert(RestCallAction action)
		{
			// Methods that may have a body keep their existing handling. The type flag and the
			// handling object are set together so they stay in step.
			if (!action.HttpConfiguration.HttpMethod.MayHaveRequestBody())
			{
				action.RequestHandlingType = RequestHandlingType.Custom;
				action.RequestHandling = new CustomRequestHandling(action);
			}
		}
	}
}
