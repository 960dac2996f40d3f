/*
 * Shows the value of an export mapping parameter on a microflow action as a document picker.
 * CollectControls binds the picker to the parameter value's ExportMappingId, and
 * SelectExportMapping supplies the picker dialog.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	internal class ExportMappingParameterValueView : DefaultParameterValueView<ExportMappingJavaActionParameterType, ExportMappingParameterValue>
	{
		public ExportMappingParameterValueView(ExportMappingJavaActionParameterType parameterType, ExportMappingParameterValue parameterValue)
			: base(parameterType, parameterValue)
		{
			
		}

		public override void CollectControls(IGroup grp, IMicroflowAction action)
		{
			// The selector is labelled with the parameter's default name. Reads and writes go
			// straight to ParameterValue, so a chosen mapping is stored as its identifier.
			grp.AddIdentifierSelector<ExportMappingIdentifier, ExportMapping>(action, DefaultParameterName, exportMapping => SelectExportMapping(action, exportMapping))
				.Get(() => ParameterValue.ExportMappingId)
				.Set(v => ParameterValue.ExportMappingId = v);
		}

		/// <summary>
		/// A mapping selection is required (no "none" choice); the picker starts from the current
		/// mapping.
		/// </summary>
		private static SelectorResult<ExportMapping> SelectExportMapping(IHasContext context, ExportMapping current)
		{
			return CommonSelectors.SelectDocument(context, current, allowNone: false);
		}
	}
}
