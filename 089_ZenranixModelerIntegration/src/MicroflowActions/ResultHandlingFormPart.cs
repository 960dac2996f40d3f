/*
 * Edits a ResultHandling in a form through a working copy. It uses the existing ImportMappingCall
 * or a new detached one, and keeps the store-in-variable choice in its own field. The Collect
 * methods bind form controls to that copy, and BeforeCommit writes the result back into the
 * ResultHandling. GetReturnType computes the type from these unsaved values through the static
 * ResultHandling.GetReturnType.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.MicroFlows.Actions.Microflow;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.Dialogs.Actions.Microflows.Calls;
using Zenranix.Modeler.MicroFlows.Actions.Object.Retrieve.Limits;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	public class ResultHandlingFormPart
	{
		private readonly ImportMappingCall importMappingCall;
		private readonly ResultHandling resultHandling;
		/// <summary>
		/// Local copy of the choice; the ResultHandling is not changed until BeforeCommit.
		/// </summary>
		private bool storeInVariable;

		public ResultHandlingFormPart(ResultHandling resultHandling)
		{
			this.resultHandling = resultHandling;
			// A new call is not attached to the ResultHandling here; BeforeCommit attaches it only
			// if a mapping was chosen.
			this.importMappingCall = resultHandling.ImportMappingCall ?? new ImportMappingCall(resultHandling);
			this.storeInVariable = resultHandling.StoreInVariable;
		}

		public bool StoreInVariable
		{
			get { return storeInVariable; }
		}

		public void CollectMappingControls(IGroup group, bool editable, bool isMappingRequired)
		{
			// Resolved once when the controls are built; the validations and the parameter list
			// use this value.
			var initialMapping = importMappingCall.MappingId.ApplyResolve(importMappingCall);
			var mapping = group.AddIdentifierSelector<ImportMappingIdentifier, ImportMapping>(resultHandling, "Mapping", m => SelectResultMapping(m))
				.Get(() => importMappingCall.MappingId)
				.Set(v => importMappingCall.MappingId = v)
				.Editable(editable);

			if (editable && isMappingRequired)
			{
				mapping.Validate(() =>
				{
					if (initialMapping == null)
					{
						return new Validation(ValidationType.Error, "Please select a valid XML mapping for the response.");
					}
					return null;
				});
			}
			// The combo box offers only scope variables usable as the mapping's parameter entity,
			// and none when there is no parameter.
			var allowedResultMappingVariableNames = GetAllowedResultMappingVariableNames(initialMapping);
			var parameter = group.AddComboBoxString("Parameter", allowedResultMappingVariableNames, false)
				.Get(() => importMappingCall.ParameterVariableName)
				.Set(v => importMappingCall.ParameterVariableName = v)
				.Editable(editable);

			if (editable)
			{
				parameter.Validate(() => this.ValidateParameter(initialMapping));
			}

			// Tells the range controls whether the unranged result is a list.
			Boolean isList = importMappingCall.GetUnrangedReturnType().IsList;
			importMappingCall.Range.CollectRangeControls(group, PointerUtil.New(() => this.importMappingCall.Range, v => this.importMappingCall.Range = v), isList);
		}

		private Validation ValidateParameter(ImportMapping mapping)
		{
			if (mapping != null && mapping.ParameterId != null && importMappingCall.ParameterVariableName == "")
			{
				return new Validation(ValidationType.Error, "The XML mapping for the response expects a parameter, but none was selected.");
			}
			return null;
		}

		private IEnumerable<string> GetAllowedResultMappingVariableNames(ImportMapping mapping)
		{
			var result = new List<string>();
			var parameter = ObjectUtil.Apply(mapping, m => m.Parameter, null);
			if (parameter != null)
			{
				// Scope variables come from the microflow object holding the action.
				foreach (var variable in ((MicroFlowObject)((IMicroflowAction)resultHandling.Container).Container).ScopeVariables)
				{
					if (variable.DataType.CanBeUsedAs(DataType.Object(parameter)))
					{
						result.Add(variable.Name);
					}
				}
			}
			return result;
		}

		private Option<ImportMapping> SelectResultMapping(ImportMapping currentSelection)
		{
			// The selector starts from the config's initial mapping.
			return CommonSelectors.SelectDocument(resultHandling, currentSelection, true, null, resultHandling.Config.GetInitMapping());
		}

		public void BeforeCommit()
		{
			// A primitive return type leaves nothing to map, so the mapping is cleared.
			if (resultHandling.GetPrimitiveReturnType().HasValue)
			{
				importMappingCall.MappingId = null;
			}
			// Without a mapping, the call is dropped entirely along with its parameter and range
			// settings.
			resultHandling.ImportMappingCall = importMappingCall.MappingId == null ? null : importMappingCall;
			// Writes the local flag while keeping the current name; SetStoreInVariable clears the
			// name when the flag is false.
			resultHandling.SetStoreInVariable(storeInVariable, resultHandling.ResultVariableName);
		}

		public void CollectStoreInVariableControls(IGroup grp)
		{
			grp.AddRadioButtonsBool("Store in variable", "Yes", "No")
				.Get(() => storeInVariable)
				.Set(v => storeInVariable = v);
		}

		public DataType GetReturnType()
		{
			// Uses the unsaved flag and the working copy, so the form shows the type that
			// committing would give.
			return ResultHandling.GetReturnType(StoreInVariable, resultHandling.Config, importMappingCall);
		}
	}
}
