/*
 * Edits the import mapping call and the store-in-variable choice of a ResultHandling. It works on
 * its own ImportMappingCall, either the existing one or a new one, and on a buffered
 * StoreInVariable flag. The controls write into these, and BeforeCommit writes them back to the
 * ResultHandling. GetReturnType is derived from the buffered flag, so other form parts can read
 * the expected type before anything is committed.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.UIFramework;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration.View
{
	public class ResultHandlingFormPart
	{
		/// <summary>
		/// May be a new call that is attached to resultHandling only by BeforeCommit, and only if a
		/// mapping is chosen.
		/// </summary>
		private readonly ImportMappingCall importMappingCall;
		private readonly ResultHandling resultHandling;
		
		public ResultHandlingFormPart(ResultHandling resultHandling)
		{
			this.resultHandling = resultHandling;
			importMappingCall = resultHandling.ImportMappingCall ?? new ImportMappingCall(resultHandling);
			StoreInVariable = resultHandling.StoreInVariable;
		}

		/// <summary>
		/// Buffered choice; it reaches resultHandling only in BeforeCommit.
		/// </summary>
		public bool StoreInVariable { get; private set; }

		public void CollectMappingControls(IGroup group, bool editable, bool isMappingRequired)
		{
			// Resolved once when the controls are collected. The validations and the parameter
			// list below use this snapshot, not a mapping picked later.
			var mapping = IdentifierUtil.Resolve(importMappingCall.MappingId, importMappingCall);
			var mappingSelector = group.AddIdentifierSelector<ImportMappingIdentifier, ImportMapping>(resultHandling, "Mapping",
				SelectResultMapping)
				.Get(() => importMappingCall.MappingId)
				.Set(v => importMappingCall.MappingId = v)
				.Editable(editable);

			// The missing-mapping warning is attached only when the selector is editable and a
			// mapping is required.
			if (editable && isMappingRequired)
				mappingSelector.Validate(() =>
				{
					if (mapping == null)
						return new Validation(ValidationType.Warning, "Please select a valid XML mapping for the response.");
					return null;
				});

			// Empty when there is no mapping or the mapping has no parameter entity.
			IEnumerable<string> parameterVariableNames = GetAllowedResultMappingVariableNames(mapping);

			var parameterComboBox = group.AddComboBoxString("Parameter", parameterVariableNames)
				.Get(() => importMappingCall.ParameterVariableName)
				.Set(v => importMappingCall.ParameterVariableName = v)
				.Editable(editable);

			if (editable)
				parameterComboBox.Validate(() => ValidateParameter(mapping));
			
			// The range controls are told whether the unranged return type is a list. Edits go
			// back to importMappingCall.Range through the pointer.
			var isList = importMappingCall.GetUnrangedReturnType().IsList;
			var range = PointerUtil.New(() => importMappingCall.Range,
				v => importMappingCall.Range = v);
			importMappingCall.Range.CollectRangeControls(group, range, isList);
		}

	
		private Validation ValidateParameter(ImportMapping mappingDocument)
		{
			// Warns only when the mapping expects a parameter entity and the name is the empty
			// string.
			if (mappingDocument != null && mappingDocument.ParameterEntity != null && importMappingCall.ParameterVariableName == "")
			{
				return new Validation(ValidationType.Warning, 
					"The XML mapping for the response expects a parameter, but none was selected.");
			}
			return null;
		}

		/// <summary>
		/// Looks through the scope of the container's container and keeps the names of variables
		/// usable as an object of the mapping's parameter entity.
		/// </summary>
		private IEnumerable<string> GetAllowedResultMappingVariableNames(ImportMapping mapping)
		{
			List<string> allowedVariableNames = new List<string>();
			if (mapping == null)
				return allowedVariableNames;
			var parameterEntity = mapping.ParameterEntity;
			if (parameterEntity == null)
				return allowedVariableNames;
			var container = (resultHandling.Container as IResultHandlingContainer).Container;
			foreach (var variable in container.ScopeVariables)
			{
				if (variable.DataType.CanBeUsedAs(resultHandling, DataType.Object(parameterEntity)))
					allowedVariableNames.Add(variable.Name);
			}
			return allowedVariableNames;
		}

		private SelectorResult<ImportMapping> SelectResultMapping(ImportMapping currentSelection)
		{
			return CommonSelectors.SelectDocument<ImportMapping>(resultHandling, currentSelection, true, null, resultHandling.Config.GetInitMapping());
		}
		
		public void BeforeCommit()
		{
			// A primitive return type needs no mapping, so the mapping is cleared, and the next
			// step then detaches the call.
			if (resultHandling.GetPrimitiveReturnType() != null)
			{
				importMappingCall.MappingId = null;
			}

			// The call is attached only when a mapping is set; otherwise ImportMappingCall becomes
			// null.
			resultHandling.ImportMappingCall = importMappingCall.MappingId == null ? null : importMappingCall;
			// Stores the buffered flag together with the result variable name already on the
			// ResultHandling.
			resultHandling.SetStoreInVariable(StoreInVariable, resultHandling.ResultVariableName);
		}

		public void CollectStoreInVariableControls(IGroup grp)
		{
			GroupUtil.AddRadioButtonsBool(grp, "Store in variable", "Yes", "No")
				.Get(() => StoreInVariable)
				.Set(v => StoreInVariable = v);
		}

		/// <summary>
		/// Uses the buffered StoreInVariable rather than the committed value, so it reflects the
		/// dialog's current choice.
		/// </summary>
		public DataType GetReturnType()
		{
			return ResultHandling.GetReturnType(StoreInVariable, resultHandling.Config, importMappingCall);
		}
	}
}
