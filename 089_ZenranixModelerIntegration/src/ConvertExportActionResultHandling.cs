/*
 * In every microflow, copies the export mapping id and parameter variable name stored on each
 * export action into that action's result handling. FixIDs then runs on the microflow.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using System.Linq;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
	public class ConvertExportActionResultHandling : OneTimeConversionBase
	{
		public override string Name => nameof(ConvertExportActionResultHandling);

		public override void Convert(IProject project)
		{
			foreach (var document in ProjectUtil.GetDocuments<Microflow>(project, false, true).ToList())
			{
				foreach (var action in document.GetAllStorageObjects<ActionActivity>().Select(a => a.Action).ToList().OfType<ExportAction>())
				{
					PerformConvert(action);
				}
				FixIDs(document);
			}
		}

		public static void PerformConvert(ExportAction exportAction)
		{
			// ResultHandling is not null-checked here. The old values are assigned as they are, so
			// a null old value becomes a null current value.
			exportAction.ResultHandling.MappingId = exportAction.OldExportMappingId;
			exportAction.ResultHandling.MappingVariableName = exportAction.OldParameterVariableName;
		}
	}
}
