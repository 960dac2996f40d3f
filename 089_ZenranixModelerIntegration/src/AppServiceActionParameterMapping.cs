/*
 * Binds one parameter of an app service action to an argument inside a call action. It stores a
 * parameter reference and two undo-aware forms of the argument: a MicroflowExpression that may be
 * null, and an expression model that starts as NoExpression and can never be set to null. Type,
 * TypeAsString and CanBeEmpty read from the resolved parameter and fall back to fixed values when
 * the reference does not resolve. Check reports a missing argument and otherwise delegates to the
 * argument's own check. Postprocess prepares the argument against the variables in scope of the
 * enclosing microflow, using the parameter type as the expected type.
 */
using Zenranix.Modeler.Projects.Postprocessing;
namespace Zenranix.Modeler.Integration
{
    using System;
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Microflows.Actions;
    using Zenranix.Modeler.Microflows.Expressions;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.Expressions;
    using MM = Zenranix.Modeler;

    [ModelClass("AppServices", "AppServiceActionParameterMapping", SdkName="Microflows$AppServiceCallParameterMapping")]
    public sealed class AppServiceActionParameterMapping : DocumentObject<IAppServiceCallAction>, IHasUsages, IPostprocess
    {
        private AppServiceActionParameterIdentifier parameterId;
        private readonly UndoAware<MicroflowExpression> _argument;
        private readonly UndoAware<MM.Expressions.Expression> _argumentModel;

        public AppServiceActionParameterMapping(IAppServiceCallAction container)
            : base(container)
        {
            this.parameterId = null;
            _argument = new UndoAware<MicroflowExpression>(this, null);
            // The model starts as a NoExpression owned by this mapping, so ArgumentModel is never
            // null, even before any argument is set.
            _argumentModel = new UndoAware<MM.Expressions.Expression>(this, new MM.Expressions.NoExpression(this));
        }

        [ModelProperty("Parameter", RetentionType.Default, SdkName = "parameter", Optional = true)]
        public AppServiceActionParameterIdentifier ParameterId
        {
            get
            {
                return this.parameterId;
            }
            set
            {
                this.parameterId = value;
            }
        }

        [ModelProperty("Argument", RetentionType.Default, SdkName = "argument", Optional = true)]
        public MicroflowExpression Argument
        {
            get
            {
                return _argument.Value;
            }
            set
            {
                _argument.Value = value;
            }
        }
        [ModelProperty("ArgumentModel", RetentionType.Container, SdkName = "argumentModel")]
        public MM.Expressions.Expression ArgumentModel
        {
            get { return _argumentModel.Value; }
            set
            {
                // Null is rejected and the new expression is re-parented to this mapping, so every
                // model expression's Container points back here.
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }
                _argumentModel.Value = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// The interface callback is wrapped in UsagesInfo so both usage paths share one
        /// implementation.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));

        /// <summary>
        /// The parameter reference is always reported; the argument's usages are collected only
        /// when an argument exists.
        /// </summary>
        public void CollectUsages(UsagesInfo usages)
        {
            usages.AddUsage(this, ParameterId, "Parameter");
            if (null != Argument)
            {
                Argument.CollectUsages(this, usages, "Argument");
            }
        }

        internal AppServiceActionParameter Parameter
        {
            get { return ParameterId.Resolve(this); }
        }

        public string ArgumentAsString
        {
            // String.Format turns a null Argument into an empty string. Line breaks become spaces
            // so a multi-line expression shows on one line.
            get { return System.String.Format(("{0}"), Argument).Replace(System.Environment.NewLine, " "); }
        }

        public string TypeAsString
        {
            get { return Parameter?.TypeAsString; }
        }

        public DataType Type
        {
            // Falls back to DataType.Unknown when the parameter reference does not resolve.
            get { return Parameter?.Type ?? DataType.Unknown; }
        }

        public bool CanBeEmpty
        {
            // An unresolved parameter counts as allowing empty values.
            get { return Parameter?.CanBeEmpty ?? true; }
        }

        public void Check(IProblems problems)
        {
            string propertyCaption = $"Parameter '{this.ParameterId.Name}'";
            // A missing argument is reported as a missing-value error, and the method stops
            // because there is nothing further to check.
            if(this.Argument == null)
            {
                problems.AddError(ProblemDescriptions.CE0126__MISSING_VALUE(propertyCaption)).At(this, propertyCaption);
                return;
            }

            Argument.Check(this, problems, propertyCaption);
        }

        public void Postprocess()
        {
            if(this.Argument == null)
            {
                return;
            }

            // the variables in scope come from the microflow object that holds the call action
            IList<Variable> variables = Container.Container.ScopeVariables;

            MicroflowExpressionContext context = new MicroflowExpressionContext(this, variables);
            // The expected type is added only when the parameter resolves; otherwise the argument
            // is prepared with no expected type.
            if (Parameter != null)
            {
                context.ExpectedTypes.Add(Parameter.Type);
            }
            Argument.PostProcess(context);
        }
    }
}
