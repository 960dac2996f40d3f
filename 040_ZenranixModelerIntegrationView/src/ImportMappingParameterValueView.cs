/*
 * Shows the value of an import mapping parameter on a microflow action as a document picker bound
 * to the parameter value's ImportMappingId, in the same way as the export mapping value view.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View
{
	internal class ImportMappingParameterValueView : DefaultParameterValueView<ImportMappingJavaActionParameterType, ImportMappingParameterValue>
	{
		public ImportMappingParameterValueView(ImportMappingJavaActionParameterType parameterType, ImportMappingParameterValue parameterValue) :
																																				base(parameterType, parameterValue)
		{

		}

		public override void CollectControls(IGroup grp, IMicroflowAction action)
		{
			// The action serves as the picker's context, and the label is the parameter's default
			// name. The getter and setter read and write ImportMappingId, so a selection is kept
			// as an identifier.
			grp.AddIdentifierSelector<ImportMappingIdentifier, ImportMapping>(action, DefaultParameterName, importMapping => SelectImportMapping(action, importMapping))
				.Get(() => ParameterValue.ImportMappingId)
				.Set(v => ParameterValue.ImportMappingId = v);
		}

		/// <summary>
		/// A mapping selection is required (no "none" choice); the picker starts from the current
		/// mapping, which may be none.
		/// </summary>
		private static SelectorResult<ImportMapping> SelectImportMapping(IHasContext context, ImportMapping current)
		{
			return CommonSelectors.SelectDocument(context, current, allowNone: false);
		}
	}
}
