/*
 * Microflow action, allowed only in nanoflows, that calls another nanoflow through an owned
 * NanoflowCall and can store the result in an output variable. Check runs the shared flow-call
 * checks, then requires a variable name when the return value is used and the target returns a
 * value. A context menu entry opens the target nanoflow. The return variable is exposed to
 * variable tracking only when the target returns a value. Renaming and used-variable lookups are
 * delegated to FlowCallUtil over the call's parameter mappings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Keys = System.Windows.Forms.Keys;

namespace Zenranix.Modeler.Microflows
{
	[AllowedFlows(AllowedIn.Nanoflows)]
	[ModelClass("Microflows", "NanoflowCallAction", SdkName = "Microflows$NanoflowCallAction")]
	public sealed class NanoflowCallAction : MicroflowAction, IContextMenu, IMaybeVariableSource, IUseVariable, IFlowCallAction<NanoflowCall, Nanoflow>
	{
		/// <summary>
		/// Defaults for new actions: the return value is used, and the variable name starts empty
		/// until a creator fills it in.
		/// </summary>
		public const bool DEFAULT_USE_RETURN_VARIABLE = true;
		public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

		private readonly UndoAware<NanoflowCall> _nanoflowCall;
		private readonly UndoAware<bool> _useReturnVariable;
		private readonly UndoAware<string> _outputVariableName;
		
		public NanoflowCall FlowCall => NanoflowCall;
		
		public override string GetCaption() => NanoflowCall.TargetFlow?.Name ?? "Call nanoflow";

		public override void Check(IProblems problems)
		{
			base.Check(problems);

			FlowCallUtil.Check(NanoflowCall, GetMicroflow(), Container, problems);

			// An empty name is reported only if the target's return type is a value; a void target
			// with UseReturnVariable true raises no error here.
			if (UseReturnVariable && string.IsNullOrEmpty(VariableName))
			{
				if (FlowCallUtil.GetTargetFlowReturnType(NanoflowCall).IsValue)
				{
					problems.LegacyAddError("No variable name specified.").At(this);
				}
			}
		}

		public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			var result = new List<MenuItemModel>();

			var item = new ActionMenuItemModel(
				"Go to nanoflow",
				() =>
				{
					// The target is resolved again on click, so a target removed after the menu
					// was built is simply not opened.
					var targetFlow = NanoflowCall.TargetFlow;
					if (targetFlow != null)
						DocumentUtil.Edit(targetFlow);
				},
				null,
				Image,
				Keys.None,
				NanoflowCall.TargetFlow != null
			);
			
			result.Add(item);

			return result;
		}

		/// <summary>
		/// A variable is defined only when UseReturnVariable is true and a resolved target has a
		/// value return type. The pointer reads and writes VariableName, so renaming through it
		/// changes this action.
		/// </summary>
		public VariableDefinition Variable => UseReturnVariable && NanoflowCall.TargetFlow?.ReturnType.IsValue is true
			? VariableDefinition.New(PointerUtil.New(() => VariableName, v => VariableName = v), NanoflowCall.TargetFlow?.ReturnType ?? DataType.Unknown)
			: null;

		public void RenameVariable(string oldName, string newName)
		{
			FlowCallUtil.RenameVariable(NanoflowCall, oldName, newName);
		}

		public IList<string> GetUsedVariables()
		{
			return FlowCallUtil.GetUsedVariables(NanoflowCall.ParameterMappings);
		}

		/// <summary>
		/// Unlike Variable, this ignores the target's return type: UseReturnVariable true with name
		/// "x" counts even if the target is void.
		/// </summary>
		public bool HasReturnVariable => UseReturnVariable && !string.IsNullOrEmpty(VariableName);

		public NanoflowCallAction(ActionActivity container) : base(container)
		{
			// Each action starts with its own NanoflowCall whose container is this action.
			_nanoflowCall = new UndoAware<NanoflowCall>(this, new NanoflowCall(this), false);
			_useReturnVariable = new UndoAware<bool>(this, DEFAULT_USE_RETURN_VARIABLE);
			_outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
		}

		[ModelProperty("NanoflowCall", SdkName = "nanoflowCall")]
		public NanoflowCall NanoflowCall
		{
			get => _nanoflowCall.Value;
			set
			{
				// Null is rejected; after storing, the new call is re-parented to this action so
				// its Container matches its owner.
				if (value == null) throw new ArgumentNullException("value");
				_nanoflowCall.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("UseReturnVariable", SdkName = "useReturnVariable")]
		public bool UseReturnVariable
		{
			get => _useReturnVariable.Value;
			set => _useReturnVariable.Value = value;
		}

		[ModelProperty("OutputVariableName", SdkName = "outputVariableName")]
		public string VariableName
		{
			get => _outputVariableName.Value;
			set => _outputVariableName.Value = value;
		}
	}
}
