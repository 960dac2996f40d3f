/*
 * Maps one workflow parameter, identified by ParameterId, to a microflow expression that supplies
 * its value. The parameter's name is exposed through the named-mapping interface, and Argument is
 * an alias of Expression, so both views read and write the same stored value. CollectUsages
 * reports the parameter reference and any usages inside the expression, so references to the
 * parameter can be found.
 */
using System;
using Zenranix.Modeler;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.Workflows.Model
{
    [ModelClass("Workflows","WorkflowCallParameterMapping", SdkName = "Workflows$WorkflowCallParameterMapping")]
    public sealed class WorkflowCallParameterMapping : DocumentObject<IDocumentObject>, INamedParameterMapping, IHasUsages
    {
        private readonly UndoAware<ParameterIdentifier> _parameterId;

        private readonly UndoAware<MicroflowExpression> _expression;

        /// <summary>
        /// The mapped workflow parameter's name, taken from ParameterId. (The built IParameterMapping
        /// maps microflow parameters only, so a workflow call maps by name.)
        /// </summary>
        string INamedParameterMapping.ParameterName
        {
            // Null while no parameter is set, since ParameterId starts null.
            get { return ParameterId?.Name; }
        }

        public MicroflowExpression Argument
        {
            get { return Expression; }
            set { Expression = value; }
        }

        public WorkflowCallParameterMapping(IDocumentObject container) : base(container)
        {
            // Both start null. ParameterId only rejects null on later assignment, so a fresh
            // mapping can still have no parameter.
            _parameterId = new UndoAware<ParameterIdentifier>(this, null);
            _expression = new UndoAware<MicroflowExpression>(this, null);
        }

        [ModelProperty("Parameter", RetentionType.Aggregated, SdkName = "parameter")]
        public ParameterIdentifier ParameterId
        {
            get => _parameterId.Value;
            set =>
                _parameterId.Value = value ??
                                     throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Optional, so null is allowed; CollectUsages then skips the expression.
        /// </summary>
        [ModelProperty("Expression", RetentionType.Aggregated, SdkName = "expression", Optional = true)]
        public MicroflowExpression Expression
        {
            get => _expression.Value;
            set => _expression.Value = value;
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // The parameter reference is reported under the same property name used in its
            // ModelProperty attribute.
            addUsage(this, ParameterId, "Parameter", null, null, true);
            Expression?.CollectUsages(this, new UsagesInfo(addUsage), "Expression");
        }
    }
}
