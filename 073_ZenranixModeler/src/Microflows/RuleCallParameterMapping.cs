/*
 * Maps one rule parameter to the argument that a rule call passes for it. It holds the parameter
 * identifier, the stored argument expression and a separate argument model, each in an UndoAware
 * holder owned by this object. Postprocess hands the mapping and the scope variables found three
 * containers up to the shared parameter mapping helper. CollectUsages reports the parameter
 * reference and any references inside the argument.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects.Postprocessing;
using Expression = Zenranix.Modeler.Expressions.Expression;

namespace Zenranix.Modeler.Microflows
{
    [ModelClass("Microflows", "RuleCallParameterMapping", SdkName = "Microflows$RuleCallParameterMapping")]
    public sealed class RuleCallParameterMapping: DocumentObject<RuleCall>, IParameterMapping, IPostprocess, IHasUsages
    {
        private readonly UndoAware<RuleParameterIdentifier> _parameterId;
        private readonly UndoAware<MicroflowExpression> _argument;

        private readonly UndoAware<Expression> _argumentModel;

        /// <summary>
        /// Exposes the rule-specific identifier through the generic callable-parameter view that
        /// IParameterMapping expects.
        /// </summary>
        IIdentifier<CallableDocument.ICallableDocumentParameter> IParameterMapping.ParameterId
        {
            get { return ParameterId; }
        }

        public void Postprocess()
        {
            // Three Container hops from this mapping reach the object whose ScopeVariables the
            // helper receives.
            ParameterMappingUtil.PostprocessParameterMapping(this, Container.Container.Container.ScopeVariables);
        }

        public RuleCallParameterMapping(RuleCall container, [NotNull] RuleParameterIdentifier parameterId, MicroflowExpression argument)
            : base(container)
        {
            if (parameterId == null)
            {
                throw new ArgumentNullException("parameterId");
            }

            _parameterId = new UndoAware<RuleParameterIdentifier>(this, parameterId, purelyVisual: false);
            _argument = new UndoAware<MicroflowExpression>(this, argument, purelyVisual: false);
            // The argument model starts as a NoExpression owned by this mapping rather than null,
            // matching the non-null rule its setter enforces.
            _argumentModel = new UndoAware<Expression>(this, new NoExpression(this), purelyVisual: false);
        }

        /// <summary>
        /// Single-argument constructor marked UsedImplicitly; a fixed placeholder identifier passes
        /// the non-null check, and the argument starts as null.
        /// </summary>
        [UsedImplicitly]
        private RuleCallParameterMapping(RuleCall container)
            : this(container, RuleParameterIdentifier.FromString("Dummy.Rule.Parameter"), null)
        {
        }

        [ModelProperty("Parameter", RetentionType.Included, SdkName = "parameter")]
        public RuleParameterIdentifier ParameterId
        {
            get
            {
                return _parameterId.Value;
            }

            // Null is rejected so the parameter identifier is never missing.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _parameterId.Value = value;
            }
        }

        /// <summary>
        /// Marked optional, so the argument may be null; CollectUsages checks for that.
        /// </summary>
        [ModelProperty("Argument", RetentionType.Included, SdkName = "argument", Optional = true)]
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

        [ModelProperty("ArgumentModel", RetentionType.Excluded, SdkName = "argumentModel")]
        public Expression ArgumentModel
        {
            get
            {
                return _argumentModel.Value;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // The new expression is stored first and then given this mapping as its container,
                // which keeps ownership of the current argument model here.
                _argumentModel.Value = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// The explicit interface method wraps the callback in UsagesInfo and forwards it to the
        /// public overload.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
        public void CollectUsages(UsagesInfo usages)
        {
            usages.AddUsage(this, ParameterId, "Parameter");
            // With no argument, only the parameter usage is reported.
            if (Argument != null)
            {
                Argument.CollectUsages(this, usages, "Argument");
            }
        }
    }
}
