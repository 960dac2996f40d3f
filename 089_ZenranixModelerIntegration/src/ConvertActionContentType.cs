/*
 * For every microflow in the project, sets an explicit content type on the request and result
 * handlings of export, import, web service and REST call actions. The content type is taken from
 * the mapping that each handling uses. The action list is gathered once per microflow and filtered
 * by action type, and FixIDs runs on the microflow after all its actions are changed. A content
 * type is set only when the mapping allows exactly one.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using System;
using System.Linq;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
	public class ConvertActionContentType : OneTimeConversionBase
	{
		public override string Name => nameof(ConvertActionContentType);

		public override void Convert(IProject project)
		{
			foreach (var microflow in ProjectUtil.GetDocuments<Microflow>(project, false, true).ToList())
			{
				var actions = microflow.GetAllStorageObjects<ActionActivity>().Select(a => a.Action).ToList();

				foreach (var action in actions.OfType<ExportAction>())
				{
					PerformConvert(action.ResultHandling);
				}

				foreach (var action in actions.OfType<ImportAction>())
				{
					PerformConvert(action.ResultHandling);
				}

				foreach (var action in actions.OfType<WebServiceCallAction>())
				{
					// The as casts yield null for handlings that are not mapping based, and the
					// null-conditional chain in PerformConvert then leaves them unchanged.
					PerformConvert(action.RequestHeaderHandling as MappingRequestHandling);
					PerformConvert(action.RequestBodyHandling as MappingRequestHandling);
					PerformConvert(action.ResultHandling);
				}

				foreach (var action in actions.OfType<RestCallAction>())
				{
					PerformConvert(action.RequestHandling as MappingRequestHandling);
					PerformConvert(action.ResultHandling);
				}

				FixIDs(microflow);
			}
		}

		private void PerformConvert(MappingRequestHandling handling)
		{
			// A null handling or mapping makes contentTypes null, so the Count check is false;
			// zero or several allowed types also leave ContentType as it was.
			var contentTypes = handling?.Mapping?.AllowedContentTypes.ToList();
			if (contentTypes?.Count == 1)
			{
				handling.ContentType = contentTypes.Single();
			}
		}

		private void PerformConvert(ResultHandling handling)
		{
			// Only ImportMappingCall and Mapping are null-guarded here. The single allowed type is
			// copied onto the import mapping call, not onto the result handling itself.
			var contentTypes = handling.ImportMappingCall?.Mapping?.AllowedContentTypes.ToList();
			if (contentTypes?.Count == 1)
			{
				handling.ImportMappingCall.ContentType = contentTypes.Single();
			}
		}
	}
}
