/*
 * Stored state of one argument in a microflow call: the identifier of the target parameter, an
 * optional argument expression, and an argument model that is never null. Each value sits in an
 * undo-aware wrapper. Null checks in the constructor and setters keep ParameterId and
 * ArgumentModel non-null at all times.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;
using Zenranix.Modeler.Projects.Postprocessing;

namespace Zenranix.Modeler.Microflows
{
    // Generated from MicroflowCallParameterMapping
    public sealed partial class MicroflowCallParameterMapping : Zenranix.Modeler.Common.DocumentObject<Zenranix.Modeler.Microflows.MicroflowCall>, IParameterMapping, IPostprocess
    {
        private readonly UndoAware<MicroflowParameterIdentifier> _parameterId;
        private readonly UndoAware<Zenranix.Modeler.Microflows.Expressions.MicroflowExpression> _argument;
        private readonly UndoAware<Zenranix.Modeler.Expressions.Expression> _argumentModel;
        /// <summary>
        /// Only parameterId is required. The argument may be null, and the argument model starts as
        /// a NoExpression owned by this mapping.
        /// </summary>
        public MicroflowCallParameterMapping(Zenranix.Modeler.Microflows.MicroflowCall container, [Zenranix.Common.NotNull] MicroflowParameterIdentifier parameterId, Zenranix.Modeler.Microflows.Expressions.MicroflowExpression argument) : base(container)
        {
            if (parameterId == null) throw new ArgumentNullException("parameterId");
            _parameterId = new UndoAware<MicroflowParameterIdentifier>(this, parameterId, false);
            _argument = new UndoAware<Zenranix.Modeler.Microflows.Expressions.MicroflowExpression>(this, argument, false);
            _argumentModel = new UndoAware<Zenranix.Modeler.Expressions.Expression>(this, new Zenranix.Modeler.Expressions.NoExpression(this), false);
        }
        /// <summary>
        /// Has no direct caller in this code. It supplies a fixed parsed identifier so that
        /// ParameterId is non-null from the start, and leaves Argument null.
        /// </summary>
        [UsedImplicitly]
        private MicroflowCallParameterMapping(Zenranix.Modeler.Microflows.MicroflowCall container) : this(container, MicroflowParameterIdentifier.FromString("Dummy.Microflow.Parameter"), null)
        {
        }
        // <summary>
        // SDK name: parameter
        // </summary>
        [ModelProperty("Parameter", RetentionType.MinimumExcludeContext, SdkName="parameter")]
        public MicroflowParameterIdentifier ParameterId
        {
            get
            {
                return _parameterId.Value;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _parameterId.Value = value;
            }
        }
        // <summary>
        // SDK name: argument
        // </summary>
        [ModelProperty("Argument", RetentionType.MinimumExcludeContext, SdkName="argument", Optional=true)]
        public Zenranix.Modeler.Microflows.Expressions.MicroflowExpression Argument
        {
            get
            {
                return _argument.Value;
            }
            // Null is accepted here and means the parameter has no value. CheckParameterMapping
            // reports that case as a missing value.
            set
            {
                _argument.Value = value;
            }
        }
        // <summary>
        // SDK name: argumentModel
        // </summary>
        [ModelProperty("ArgumentModel", RetentionType.Always, SdkName="argumentModel")]
        public Zenranix.Modeler.Expressions.Expression ArgumentModel
        {
            get
            {
                return _argumentModel.Value;
            }
            set
            {
                // Null is rejected so that ArgumentModel is always an expression, even if only a
                // NoExpression.
                if (value == null) throw new ArgumentNullException("value");
                _argumentModel.Value = value;
                // The value is re-parented only after it is stored, so it always points back at
                // the mapping that holds it.
                value.Container = this;
            }
        }
    }
}
