/*
 * A microflow activity that calls another microflow through an owned MicroflowCall. It also holds
 * two undoable settings: whether to keep the return value and the name of the variable that
 * receives it. Check passes general call validation to FlowCallUtil, adds rules for calls run on a
 * queue, and requires a variable name when a value is returned. Editor support covers a caption
 * and icon taken from the target's exposed-action info, a "Go to microflow" menu entry, and an
 * undoable drop of a microflow onto the activity.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows.ExposedActions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Image = System.Drawing.Image;
using Zenranix.Modeler.Controls.Tree;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows.Actions {
	[AllowedFlows(AllowedIn.Nanoflows | AllowedIn.Microflows | AllowedIn.Rules)]
	[ModelClass("Microflows", "MicroflowCallAction", SdkName = "Microflows$MicroflowCallAction")]
	public sealed class MicroflowCallAction : MicroflowAction, IContextMenu, IMaybeVariableSource, IUseVariable, IFlowCallAction<MicroflowCall, IMicroflow> {
		public const bool DEFAULT_USE_RETURN_VARIABLE = true;
		public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

		private MicroflowCall microflowCall;
		private readonly UndoAware<bool> _useReturnVariable;
		private readonly UndoAware<string> _outputVariableName;

		/// <summary>
		/// Null when the return value is not used or the target returns no value. Otherwise the
		/// variable's name is read and written through VariableName, so renaming the variable
		/// updates this action.
		/// </summary>
		public VariableDefinition Variable {
			get {
				if (!UseReturnVariable)
					return null;
				var returnType = MicroflowCall.GetTargetFlowReturnType();
				return returnType.IsValue ? VariableDefinition.New(PointerUtil.New(() => VariableName, v => VariableName = v), returnType) : null;
			}
		}

		public override void Check(IProblems problems) {
			base.Check(problems);
			FlowCallUtil.Check(microflowCall, GetMicroflow(), Container, problems);

			// Queue rules apply only when both a queue and a target microflow are set. Distinct()
			// reports each unsupported kind once, so two list parameters yield one "List of
			// objects".
			if (MicroflowCall.QueueId != null && MicroflowCall.MicroflowId != null) {
				var unsupportedParameters =
						MicroflowCall.Microflow.GetParameters()
							.Select(param => QueueHelpers.UnsupportedMicroflowParameterType(param.Type, this))
							.Where(id => id.HasValue)
							.Select(id => id.Value)
							.Distinct()
							.ToList();
				if (unsupportedParameters.Count > 0) {
					problems.AddError(ProblemDescriptions.CE7032__PARAMETER_TYPE_IS_NOT_SUPPORTED_FOR_MICROFLOWS_TO_BE_EXECUTED_IN_BACKGROUND(unsupportedParameters.CommasAnd(" and "))).At(this);
				}
				// A call run in the background must not return anything.
				if (!MicroflowCall.Microflow.ReturnType.IsVoid) {
					problems.AddError(ProblemDescriptions.CE7033__RETURN_TYPE_SHOULD_BE_VOID_FOR_MICROFLOWS_TO_BE_EXECUTED_IN_BACKGROUND).At(this);
				}
			}

			// An empty name is an error only when the target returns a value, so a void call with
			// UseReturnVariable left on passes.
			if (UseReturnVariable && string.IsNullOrEmpty(VariableName)) {
				if (MicroflowCall.GetTargetFlowReturnType().IsValue) {
					problems.AddError(ProblemDescriptions.CE0112__VARIABLE_NAME_PROPERTY_REQUIRED__MICROFLOWCALLACTION).At(this);
				}
			}
		}

		public MicroflowCall FlowCall => MicroflowCall;

		public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY) {
			List<MenuItemModel> res = new List<MenuItemModel>();
			// The microflow is read again at click time and checked for null, because the call may
			// have changed after the menu was built. The entry is disabled when no microflow is
			// set.
			ActionMenuItemModel item = new ActionMenuItemModel("Go to microflow", () => {
					IMicroflow docType = microflowCall.Microflow;
					if (docType != null) {
						DocumentUtil.Edit(docType, new FocusInfo(), false);
					}
			}, null, Image, Keys.None, microflowCall.Microflow != null);
			res.Add(item);
			return res;
		}

		protected override bool? HasRuntimeSideEffect => false;

		protected override bool AllowContinueErrorHandling => true;

		public void RenameVariable(string oldName, string newName) {
			microflowCall.RenameVariable(oldName, newName);
		}

		public IList<string> GetUsedVariables() {
			return microflowCall.GetUsedVariables();
		}

		/// <summary>
		/// Caption precedence: no target gives "Call microflow", an exposed target gives its
		/// exposed caption, and any other target gives its name.
		/// </summary>
		public override string GetCaption() {
			if (microflowCall.Microflow == null)
				return "Call microflow";
			if (((IExposableAction)microflowCall.Microflow).IsExposedAsMicroflowAction)
				return ((IExposableAction)microflowCall.Microflow).MicroflowActionInfo.Caption;
			return microflowCall.Microflow.Name;
		}

		public override Image Image => ExposedMicroflowActionIcon ?? base.Image;
		public override Image ImageForEditor => ExposedMicroflowActionIcon ?? base.ImageForEditor;

		/// <summary>
		/// Null when there is no target, no exposed-action info or no icon id, and then the two
		/// image overrides above fall back to the base icons.
		/// </summary>
		private Image ExposedMicroflowActionIcon
		{
			get
			{
				var microflow = (IExposableAction) microflowCall.Microflow;
				var info = microflow?.MicroflowActionInfo;
				var iconId = info?.IconId;
				return iconId?.ToImage(this);
			}
		}

		public override Result Accepts(object obj) {
			if (obj is Microflow) {
				return Result.Success();
			} else {
				return Result.Failure("Only microflows can be dropped on a microflow call activity");
			}
		}

        /// <summary>
        /// The change goes through UndoManager.PropDo under "microflow", so it can be undone.
        /// Objects other than Microflow are ignored, matching Accepts.
        /// </summary>
        public override void Drop(object obj, Point location) {
            var builderFlowActionModel = obj as Microflow;
            if (builderFlowActionModel != null)
                UndoManager.PropDo(this, "microflow", () => MicroflowCall.MicroflowId = builderFlowActionModel.Identifier);
        }
        
        public override List<Node> GetConnectorNodes() {
            return this.GetDocumentNodes<Microflow>();
        }

		/// <summary>
		/// Unlike Variable, this ignores the target's return type and checks only the flag and a
		/// non-empty name.
		/// </summary>
		public bool HasReturnVariable => UseReturnVariable && !string.IsNullOrEmpty(VariableName);

		/// <summary>
		/// Null when the return value is unused or void. Otherwise the stored name is returned as
		/// is, even when it is empty.
		/// </summary>
		private string GetOutputVariableNameRuntime() {
			if (!UseReturnVariable || MicroflowCall.GetTargetFlowReturnType().IsVoid)
				return null;

			return VariableName;
		}

		/// <summary>
		/// Starts with a call owned by this action, UseReturnVariable true and an empty variable
		/// name.
		/// </summary>
		public MicroflowCallAction(ActionActivity container) : base(container) {
			microflowCall = new MicroflowCall(this);
			_useReturnVariable = new UndoAware<bool>(this, DEFAULT_USE_RETURN_VARIABLE);
			_outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
		}

		[ModelProperty("MicroflowCall", RetentionType.ObjectOwned, SdkName = "microflowCall")]
		public MicroflowCall MicroflowCall {
			get { return microflowCall; }
			// Null is rejected, and the new call is re-parented so that its Container points back
			// to this action.
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				microflowCall = value;
				value.Container = this;
			}
		}

		[ModelProperty("UseReturnVariable", RetentionType.Value, SdkName = "useReturnVariable")]
		public bool UseReturnVariable
		{
			get { return _useReturnVariable.Value; }
			set { _useReturnVariable.Value = value; }
		}

		[ModelProperty("ResultVariableName", RetentionType.Value, SdkName = "outputVariableName")]
		public string VariableName
		{
			get { return _outputVariableName.Value; }
			set { _outputVariableName.Value = value; }
		}

		/// <summary>
		/// Exposed under the same ResultVariableName key as a query value, computed on each read
		/// rather than stored.
		/// </summary>
		[ModelProperty("ResultVariableName", RetentionType.Query, SdkName = "outputVariableNameRuntime")]
		private string OutputVariableNameRuntime => GetOutputVariableNameRuntime();

		public override string GetHelpPageName() {
			return "microflow-call";
		}
	}
}
