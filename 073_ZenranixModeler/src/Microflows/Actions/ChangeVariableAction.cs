    /*
     * Models the flow action that assigns a new expression value to an existing variable, and
     * wires it into editing, validation, renaming and usage tracking. The target is held only by
     * name, so every check looks the variable up again in the scope or the microflow. Postprocess
     * and GetMicroflowExpressionContext pass that variable's data type to the value expression as
     * its expected type. Check requires a name and a value, and rejects parameters, variables that
     * disallow changes and non-primitive variables. The name, value and parsed value model sit in
     * UndoAware fields that the constructor sets up and that are exposed as model properties.
     */
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Controls.Menus;
    using Zenranix.Modeler.Expressions;
    using Zenranix.Modeler.Microflows.Expressions;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "ChangeVariableAction", SdkName="Microflows$ChangeVariableAction")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
    public sealed class ChangeVariableAction : 
        MicroflowAction, 
        IContextMenu, 
        ILegacyEditableMicroflowAction, 
        IUseVariable, 
        IUseVariableBase, 
        IHasUsages
    {
        /// <summary>
        /// Starting value of the name; GetCaption, Check and GetUsedVariables treat a name equal to
        /// this as no variable chosen.
        /// </summary>
        public const string DEFAULT_CHANGE_VARIABLE_NAME = "";

        private readonly UndoAware<string> _changeVariableName;

        private readonly UndoAware<MicroflowExpression> _value;

        /// <summary>
        /// Parsed counterpart of Value; it starts as a NoExpression, and the setter refuses null,
        /// so the getter's assertion holds.
        /// </summary>
        private readonly UndoAware<Expression> _valueModel;

        /// <summary>
        /// Finds the target by exact name among the scope variables; if nothing matches, the
        /// context is built with no expected type.
        /// </summary>
        public IMicroflowExpressionContext GetMicroflowExpressionContext() {
            var changeVar = ScopeVariables.FirstOrDefault(v => v.Name == ChangeVariableName);
            return GetMicroflowExpressionContext(changeVar);
        }

        /// <summary>
        /// The target's type becomes the single expected type only when it is known, e.g. an
        /// Integer variable gives [Integer] while a null or unknown-typed variable gives an empty
        /// array.
        /// </summary>
        public IMicroflowExpressionContext GetMicroflowExpressionContext(Variable changeVar) {
            var variableTypes = new List<DataType>();
            if (changeVar != null) {
                if (changeVar.DataType.IsKnown) {
                    variableTypes.Add(changeVar.DataType);
                }
            }
            return CreateExpressionContext(variableTypes.ToArray());
        }

        /// <summary>
        /// The modal form edits this action directly and is disposed once the dialog closes.
        /// </summary>
        public void Edit() {
            using(var form = new ChangeVariableActionForm(this)) {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// The action adds no extra context-menu entries.
        /// </summary>
        public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY) {
            return new List<MenuItemModel>();
        }

        /// <summary>
        /// Reports false, so the action counts as having no runtime side effect.
        /// </summary>
        protected override bool? HasRuntimeSideEffect {
            get {
                return false;
            }
        }

        /// <summary>
        /// e.g. name "Count" gives "Change variable Count"; an empty name gives just "Change
        /// variable".
        /// </summary>
        public override string GetCaption() {
            var output = "Change variable";
            if(ChangeVariableName != "") {
                output += " " + ChangeVariableName;
            }
            return output;
        }

        /// <summary>
        /// Base postprocessing runs first; the value is then postprocessed against the target's
        /// type, or DataType.Unknown when the name is not found in scope, and skipped entirely when
        /// Value is null.
        /// </summary>
        public override void Postprocess() {
            base.Postprocess();
            var changeVar = Container.FindScopeVariable(ChangeVariableName);
            var expectedDatatype = DataType.Unknown;
            if(changeVar != null) {
                expectedDatatype = changeVar.DataType;
            }
            Value?.PostProcess(CreateExpressionContext(expectedDatatype));
        }

        /// <summary>
        /// The name check and the value check are independent, so one action can report both a
        /// variable error and a missing-value error.
        /// </summary>
        public override void Check(IProblems problems) {
            base.Check(problems);
            if(ChangeVariableName == "") {
                problems.AddError(ProblemDescriptions.CE0037__VARIABLE_PROPERTY_REQUIRED__CHANGEVARIABLEACTION).At(this);
            } else {
                var changeVar = GetMicroflow().FindVariable(ChangeVariableName);
                ProblemsUtil.AddErrorIfFailed(problems, IsValid(changeVar)).At(this);
            }
            if(Value != null) {
                Value.Check(Container, problems, "");
            } else {
                problems.AddError(ProblemDescriptions.CE0038__VALUE_PROPERTY_REQUIRED__CHANGEVARIABLEACTION).At(this);
            }
        }

        /// <summary>
        /// Rules run in order (parameter, AllowChanges, primitive type) and the first failing one
        /// supplies the message; the same order is used by CanChangeVariable.
        /// </summary>
        public Result IsValid(Variable variable) {
            if(GetMicroflow().IsInputVariable(variable.Name)) {
                return Result.Failure("Parameter '{0}' cannot be changed.", new object[] {
                    variable.Name
                });
            }
            if(!variable.AllowChanges) {
                return Result.Failure("Predefined variable '{0}' cannot be changed.", new object[] {
                    variable.Name
                });
            }
            if(!variable.DataType.IsPrimitive) {
                return Result.Failure("Variable '{0}' does not have a primitive type.", new object[] {
                    variable.Name
                });
            }
            return Result.Success();
        }

        /// <summary>
        /// Message-free twin of IsValid that takes the microflow explicitly and accepts any
        /// IVariable; e.g. a changeable non-parameter list variable still returns false because its
        /// type is not primitive.
        /// </summary>
        public static bool CanChangeVariable(MicroflowBase microflowBase, IVariable variable) {
            if(microflowBase.IsInputVariable(variable.Name)) {
                return false;
            }
            if(!variable.AllowChanges) {
                return false;
            }
            if(!variable.DataType.IsPrimitive) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The target name changes only on an exact match; references inside the value expression
        /// are rewritten too, and Value is replaced by the expression that RenameVariable returns.
        /// </summary>
        public void RenameVariable(string oldName, string newName) {
            if(ChangeVariableName == oldName) {
                ChangeVariableName = newName;
            }
            if(Value != null) {
                Value = Value.RenameVariable(oldName, newName);
            }
        }

        /// <summary>
        /// Lists the target name first (when set), then the value's referred variables; duplicates
        /// are kept, so a name used in both places appears twice.
        /// </summary>
        public IList<string> GetUsedVariables() {
            var usages = new List<string>();
            if(ChangeVariableName != "") {
                usages = ListUtil.New(ChangeVariableName);
            }
            if(Value != null) {
                usages.AddRange(Value.GetReferredVariables());
            }
            return usages;
        }

        /// <summary>
        /// New actions start with an empty name, no value expression and a NoExpression model owned
        /// by this action.
        /// </summary>
        public ChangeVariableAction(ActionActivity container)
            : base(container)
        {
            _changeVariableName = new UndoAware<string>(this, DEFAULT_CHANGE_VARIABLE_NAME, false);
            _value = new UndoAware<MicroflowExpression>(this, null, false);
            _valueModel = new UndoAware<Expression>(this, new NoExpression(this), false);
        }

        [ModelProperty("ChangeVariableName", RetentionType.Document, SdkName="changeVariableName")]
        public string ChangeVariableName
        {
            get
            {
                return _changeVariableName.Value;
            }
            set
            {
                _changeVariableName.Value = value;
            }
        }

        [ModelProperty("Value", RetentionType.Document, SdkName="value", Optional=true)]
        public MicroflowExpression Value
        {
            get
            {
                return _value.Value;
            }
            set
            {
                _value.Value = value;
            }
        }

        /// <summary>
        /// Unlike the name and value, this property uses Antlr retention rather than Document.
        /// </summary>
        [ModelProperty("ValueModel", RetentionType.Antlr, SdkName="valueModel")]
        public Expression ValueModel
        {
            get
            {
                var result = _valueModel.Value;
                System.Diagnostics.Debug.Assert(result != null);
                return result;
            }
            set
            {
                // After storing the new model, its Container is pointed at this action.
                if(value == null) {
                    throw new System.ArgumentNullException("value");
                }
                _valueModel.Value = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// The explicit interface entry wraps the callback in UsagesInfo and forwards it to the
        /// public overload.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
        /// <summary>
        /// Only the value expression reports usages, tagged "Value"; the target variable name is
        /// not reported here.
        /// </summary>
        public void CollectUsages(UsagesInfo usages) {
            if(Value != null) {
                Value.CollectUsages(this, usages, "Value");
            }
        }

		/// <summary>
		/// Key of the help page opened for this action.
		/// </summary>
		public override string GetHelpPageName() {
			return "change-variable";
		}
	}
}
