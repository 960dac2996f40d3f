/*
 * Model element that binds one parameter of the called microflow to the argument expression
 * supplied by a MicroflowCall. ParameterId can never be null; both the constructor and the setter
 * enforce this, while Argument may be null. Postprocess resolves the argument's variables against
 * the scope variables of the enclosing action, two containers up. Usage collection reports the
 * parameter as a required reference and forwards the argument expression when one is present.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows.Postprocessing;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Microflows
{
    /// <summary>
    /// Describes how a parameter of a Microflow is mapped to an expression for the Microflow being called by an MicroflowCall action.
    /// </summary>
    [ModelClass("Microflows", "MicroflowCallParameterMapping", SdkName = "Microflows$MicroflowCallParameterMapping")]
    public sealed class MicroflowCallParameterMapping : DocumentObject<MicroflowCall>, IParameterMapping, IPostprocess, IHasUsages
    {
        private readonly UndoAware<MicroflowParameterIdentifier> _parameterId;
        private readonly UndoAware<MicroflowExpression> _argument;

        
        /// <summary>
        /// Exposes the typed identifier as the generic callable-document parameter identifier.
        /// DocumentCallUtil and ParameterMappingUtil use it to match and resolve parameters.
        /// </summary>
        IIdentifier<ICallableDocumentParameter> IParameterMapping.ParameterId => this.ParameterId;

        #region IPostprocess implementation

        /// <summary>
        /// Resolves variable references to use the variable from the current scope.
        /// </summary>
        /// <seealso cref="Zenranix.Modeler.Projects.Postprocessing.IPostprocess.Postprocess" />
        public void Postprocess()
        {
            // Container is the MicroflowCall, and its Container is the MicroflowCallAction. That
            // action's ScopeVariables feed the shared postprocessing.
            this.PostprocessParameterMapping(scopeVariables: this.Container.Container.ScopeVariables);
        }

        #endregion

        public MicroflowCall MicroflowCall => Container;
        
        public MicroflowCallParameterMapping(MicroflowCall container, 
                [NotNull]
                MicroflowParameterIdentifier parameterId,
                MicroflowExpression argument) : base(container)
        {
            // This check keeps the rule that ParameterId is never null, starting at construction.
            if (parameterId == null)
                throw new ArgumentNullException(nameof(parameterId));

            this._parameterId = new UndoAware<MicroflowParameterIdentifier>(this, parameterId);
            this._argument = new UndoAware<MicroflowExpression>(this, argument);
        }

        /// <summary>
        /// Takes only the container. It supplies a fixed identifier parsed from a literal string
        /// and a null argument, so ParameterId is non-null from the start.
        /// </summary>
        [UsedImplicitly]
        private MicroflowCallParameterMapping(MicroflowCall container) : this(container, MicroflowParameterIdentifier.FromString("Dummy.Microflow.Parameter"), null)
        {
        }
        
        #region Microflow Properties

        /// <summary>
        /// Gets or sets the identifier of the parameter.
        /// </summary>
        [ModelProperty("Parameter", RetentionType.Optional, SdkName="parameter")]
        public MicroflowParameterIdentifier ParameterId
        {
            get { return this._parameterId.Value; }
            set
            {
                // Rejects null so the non-null rule also holds after construction. The exception
                // names the parameter "value".
                if (value == null)
                    throw new ArgumentNullException("value");
                this._parameterId.Value = value;
            }
        }

        /// <summary>
        /// Gets the expression that produces the value to be used as an argument.
        /// </summary>
        [ModelProperty("Argument", RetentionType.Optional, SdkName="argument", Optional = true)]
        public MicroflowExpression Argument
        {
            get { return this._argument.Value; }
            set { this._argument.Value = value; }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // The parameter reference is always reported as required. The argument is reported
            // only when it exists.
            addUsage(this, ParameterId, "Parameter", isRequired: true);

            if (Argument != null)
            {
                Argument.CollectUsages(addUsage, this, "Argument");
            }
        }

        public override string GetHelpPageName()
        {
            return "microflow-call";
        }
        
        #endregion
    }
}
