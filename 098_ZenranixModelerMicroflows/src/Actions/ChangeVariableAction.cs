/*
 * Models an action that assigns a new expression result to a variable already defined in the flow.
 * It stores the target variable's name and the value expression. Expression contexts are built
 * from the target variable's data type, both for editors through GetMicroflowExpressionContext and
 * after loading through Postprocess, so the value is typed against that variable. Check reports a
 * missing name, a target that IsValid rejects, and a missing or failing expression.
 * RenameVariable, GetUsedVariables and CollectUsages keep the name and the expression in step with
 * renames and usage searches.
 */
using System.Linq;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [UIName("Change variable")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
    [ModelClass("Microflows", "ChangeVariableAction", SdkName = "Microflows$ChangeVariableAction")]
    public sealed class ChangeVariableAction : MicroflowAction, IUseVariable, IHasUsages
    {
        /// <summary>
        /// An empty name is the unset state; Check and GetUsedVariables compare against this
        /// constant to detect it.
        /// </summary>
        public const string DEFAULT_CHANGE_VARIABLE_NAME = "";

        private readonly UndoAware<string> _changeVariableName;
        private readonly UndoAware<MicroflowExpression> _value;
        
        public ChangeVariableAction(ActionActivity container) : base(container)
        {
            _changeVariableName = new UndoAware<string>(this, DEFAULT_CHANGE_VARIABLE_NAME);
            _value = new UndoAware<MicroflowExpression>(this, null);
        }

        [ModelProperty("ChangeVariableName", RetentionType.DefaultValue, SdkName = "changeVariableName")]
        public string ChangeVariableName
        {
            get => _changeVariableName.Value;
            set => _changeVariableName.Value = value;
        }

        [ModelProperty("Value", RetentionType.DefaultValue, SdkName = "value", Optional = true)]
        public MicroflowExpression Value
        {
            get => _value.Value;
            set => _value.Value = value;
        }

        public IMicroflowExpressionContext GetMicroflowExpressionContext()
        {
            // Takes the first scope variable whose name matches. When none matches, for example
            // while the name is still empty, null is passed on and the context gets no expected
            // type.
            var changeVar = ScopeVariables.FirstOrDefault(v => v.Name == ChangeVariableName);
            return GetMicroflowExpressionContext(changeVar);
        }
        
        public IMicroflowExpressionContext GetMicroflowExpressionContext(Variable changeVar)
        {
            var optionalDataTypes = new List<DataType>();
            // Only a known data type is offered as the expected type. An unknown type leaves the
            // array empty instead of passing Unknown.
            if (changeVar != null)
                if (changeVar.DataType.IsKnown) optionalDataTypes.Add(changeVar.DataType);

            return CreateExpressionContext(optionalDataTypes.ToArray());
        }

        protected override bool? HasRuntimeSideEffect => false;

        public override LocalizableString GetCaption()
        {
            if (string.IsNullOrEmpty(ChangeVariableName))
                return base.GetCaption();

            return Localizations.I18nWithContext("Change variable {0}", LocalizationContext, ChangeVariableName);
        }

        public override void Postprocess()
        {
            base.Postprocess();
            // Unlike GetMicroflowExpressionContext, this looks the name up through the container
            // and falls back to DataType.Unknown. The expression is therefore always postprocessed
            // with exactly one expected type, known or not.
            var changeVar = Container.FindScopeVariable(ChangeVariableName);
            var varDataType = DataType.Unknown;
            if (changeVar != null)
                varDataType = changeVar.DataType;

            Value?.PostProcess(CreateExpressionContext(varDataType));
        }

        public override void Check(IProblems problems)
        {
            // An empty name reports only the required-property error. Any other name is resolved
            // across the whole microflow and handed to IsValid.
            if (ChangeVariableName == DEFAULT_CHANGE_VARIABLE_NAME)
                problems.AddError(ProblemDescriptions.CE0037__VARIABLE_PROPERTY_REQUIRED__CHANGEVARIABLEACTION).At(this);
            else
                problems.AddErrorIfFailed(IsValid(GetMicroflow().FindVariable(ChangeVariableName))).At(this);

            // The value is checked independently of the name, so a name error and a value error
            // can both appear.
            if (Value != null)
                Value.Check(Container, problems, CE0004__EXPRESSION_ERROR_BASIC__ERRORMESSAGE);
            else
                problems.AddError(ProblemDescriptions.CE0038__VALUE_PROPERTY_REQUIRED__CHANGEVARIABLEACTION).At(this);
        }

        /// <summary>
        /// The checks run in order and the first failure wins. For example, a parameter of object
        /// type gets the parameter message, not the primitive-type one. A null variable means the
        /// name did not resolve.
        /// </summary>
        public Result IsValid(Variable variable)
        {
            if (variable == null)
                return Result.Failure("Variable '{0}' cannot be used in this context.", ChangeVariableName);
            else if (GetMicroflow().IsInputVariable(variable.Name))
                return Result.Failure("Parameter '{0}' cannot be changed.", variable.Name);
            else if (!variable.AllowChanges)
                return Result.Failure("Predefined variable '{0}' cannot be changed.", variable.Name);
            else if (!variable.DataType.IsPrimitive)
                return Result.Failure("Variable '{0}' does not have a primitive type.", variable.Name);

            return Result.Success();
        }

        /// <summary>
        /// Applies the same rules as IsValid but without the null case or messages. The variable
        /// must be non-null because its Name is read immediately.
        /// </summary>
        public static bool CanChangeVariable(MicroflowBase microflowBase, IVariable variable)
        {
            if (microflowBase.IsInputVariable(variable.Name))
                return false;
            else if (!variable.AllowChanges) 
                return false;
            else if (!variable.DataType.IsPrimitive)
                return false;

            return true;
        }
        
        public void RenameVariable(string oldName, string newName)
        {
            if (ChangeVariableName == oldName) ChangeVariableName = newName;
            // The expression's rename returns an expression, which replaces the stored value.
            if (Value != null) Value = Value.RenameVariable(oldName, newName);
        }

        public IList<string> GetUsedVariables()
        {
            var usedVariables = new List<string>();
            // For the name Count the list starts as [Count], and the expression's referred
            // variables are appended after it with no duplicates removed.
            if (ChangeVariableName != DEFAULT_CHANGE_VARIABLE_NAME)
                usedVariables = ListUtil.New(ChangeVariableName);

            if (Value != null)
                usedVariables.AddRange(Value.GetReferredVariables());

            return usedVariables;
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Only the expression is reported, under the label Value; the target variable name is
            // not.
            if (Value != null)
                Value.CollectUsages(addUsage, this, "Value");
        }

        public override string GetHelpPageName()
        {
            return "change-variable";
        }
    }
}
