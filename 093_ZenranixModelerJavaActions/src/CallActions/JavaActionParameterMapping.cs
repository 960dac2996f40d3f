/*
 * Binds one parameter of the called Java action to a supplied value. Neither the parameter
 * identifier nor the value may be null: the constructor and both setters throw on null. The
 * value's Container always points back to this mapping. Postprocess gives the value an expression
 * context whose type check comes from the parameter's type, and Check reports a missing value only
 * for required parameters.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK.Structures;
using System.Collections.Generic;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.JavaActions.CallActions
{
    [ModelClass("Microflows", "JavaActionParameterMapping", SdkName = "Microflows$JavaActionParameterMapping")]
    public sealed class JavaActionParameterMapping : CodeActionParameterMapping, ICodeActionParameterMapping<JavaActionParameter>, IPostprocess, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IElement, IHasUsages
    {
        private readonly UndoAware<JavaActionParameterIdentifier> _parameterId;

        private readonly UndoAware<ICodeActionParameterValue> _parameterValue;

        /// <summary>
        /// Resolved on each read relative to this mapping, and so through its containing call.
        /// </summary>
        public JavaActionParameter Parameter => ParameterId?.Resolve(this);

        /// <summary>
        /// Explicit interface member returning the same identifier in the generic form the shared
        /// code-action interfaces use.
        /// </summary>
        Identifier<JavaActionParameter> ICodeActionParameterMapping<JavaActionParameter>.ParameterId => ParameterId;

        public void Postprocess()
        {
            // The context is null when there is no container or microflow. Its type check defers
            // to the parameter's type and returns None while the parameter cannot be resolved.
            IMicroflowExpressionContext expressionContext = base.Container?.GetMicroflow()?.CreateExpressionContext(base.Container.ScopeVariables, (DataType actualType) => (Parameter != null) ? Parameter.Type.CheckType(actualType) : Option.None);
            Value.Postprocess(expressionContext);
        }

        public void Check(IProblems problems)
        {
            // Label used to place both the value's own problems and the missing-value error, for
            // example "Parameter 'amount'".
            string text = "Parameter '" + ParameterId.Name + "'";
            if (Value.IsFilledIn)
            {
                Value.Check(problems, text);
            }
            else if (Parameter.IsRequired)
            {
                problems.AddError(ProblemDescriptions.CE0126__MISSING_VALUE(ParameterId.Name)).At(this, text);
            }
        }

        public IEnumerable<string> GetUsedVariables()
        {
            return Value.GetUsedVariables();
        }

        public void RenameVariable(string oldName, string newName)
        {
            Value.RenameVariable(oldName, newName);
        }

        /// <summary>
        /// The only way outside this class to change ParameterId; null throws through the private
        /// setter.
        /// </summary>
        public void SetParameter(JavaActionParameterIdentifier javaActionParameterIdentifier)
        {
            ParameterId = javaActionParameterIdentifier;
        }

        public JavaActionParameterMapping(JavaActionCallAction container, [NotNull] JavaActionParameterIdentifier parameterId, [NotNull] ICodeActionParameterValue parameterValue)
            : base(container)
        {
            if (parameterId == null)
            {
                throw new ArgumentNullException("parameterId");
            }
            if (parameterValue == null)
            {
                throw new ArgumentNullException("parameterValue");
            }
            _parameterId = new UndoAware<JavaActionParameterIdentifier>(this, parameterId);
            _parameterValue = new UndoAware<ICodeActionParameterValue>(this, parameterValue);
            // The value's Container is set to this mapping, as the Value setter also does, so the
            // value resolves relative to it.
            UndoManager.JustDo<CodeActionParameterMapping>(this, () => Value.Container = this);
        }

        /// <summary>
        /// Private and marked UsedImplicitly, so it is reached only implicitly; it passes fixed
        /// non-null arguments so the main constructor's null checks hold.
        /// </summary>
        [UsedImplicitly]
        private JavaActionParameterMapping(JavaActionCallAction container)
            : this(container, JavaActionParameterIdentifier.FromString("DummyModule.DummyJavaAction.Parameter"), new BasicCodeActionParameterValue(null, null))
        {
        }

        [ModelProperty("Parameter", (RetentionType)2, SdkName = "parameter")]
        public JavaActionParameterIdentifier ParameterId
        {
            get
            {
                return _parameterId.Value;
            }
            private set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _parameterId.Value = value;
            }
        }

        [ModelProperty("Value", (RetentionType)2, SdkName = "parameterValue")]
        public ICodeActionParameterValue Value
        {
            get
            {
                return _parameterValue.Value;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // The value is stored before its Container is set to this mapping.
                _parameterValue.Value = value;
                value.Container = this;
            }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // Records the parameter reference so usage searches find this mapping.
            addUsage(this, ParameterId, "Parameter");
        }

        public override string GetHelpPageName()
        {
            // Uses the same help page as the call action it belongs to.
            return "java-action-call";
        }
    }
}
