/*
 * Maps one parameter of the called nanoflow to an argument expression, inside a NanoflowCall. The
 * parameter identifier may never be null, but the argument may be. Postprocess passes the
 * variables in scope at the owning action to the shared mapping postprocessing.
 */
using Zenranix.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using System;

namespace Zenranix.Modeler.Microflows
{
    [ModelClass("Microflows", "NanoflowCallParameterMapping", SdkName = "Microflows$NanoflowCallParameterMapping")]
    public sealed class NanoflowCallParameterMapping : DocumentObject<NanoflowCall>, IParameterMapping, IPostprocess
    {
        private readonly UndoAware<NanoflowParameterIdentifier> _parameterId;
        private readonly UndoAware<MicroflowExpression> _argument;

        IIdentifier<ICallableDocumentParameter> IParameterMapping.ParameterId
        {
            get { return ParameterId; }
        }

        public void Postprocess()
        {
            // Container is the NanoflowCall and its Container is the NanoflowCallAction, so the
            // scope variables are those available at the call action.
            ParameterMappingUtil.PostprocessParameterMapping(
                this, Container.Container.ScopeVariables);
        }

        public NanoflowCallParameterMapping(NanoflowCall container, [NotNull] NanoflowParameterIdentifier parameterId, MicroflowExpression argument)
            : base(container)
        {
            // A null argument is accepted, but a null parameter id is not.
            if (parameterId == null)
                throw new ArgumentNullException("parameterId");
            _parameterId = new UndoAware<NanoflowParameterIdentifier>(this, parameterId);
            _argument = new UndoAware<MicroflowExpression>(this, argument);
        }

        /// <summary>
        /// Delegates with an identifier parsed from a fixed three-part text, in the form module,
        /// nanoflow, parameter, and with no argument.
        /// </summary>
        [UsedImplicitly]
        private NanoflowCallParameterMapping(NanoflowCall container)
            : this(container, NanoflowParameterIdentifier.FromString("Dummy.Nanoflow.Parameter"), null)
        {
        }

        [ModelProperty("Parameter", RetentionType.Required, SdkName = "parameter")]
        public NanoflowParameterIdentifier ParameterId
        {
            get { return _parameterId.Value; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                _parameterId.Value = value;
            }
        }

        [ModelProperty("Argument", RetentionType.Required, SdkName = "argument", Optional = true)]
        public MicroflowExpression Argument
        {
            get { return _argument.Value; }
            set { _argument.Value = value; }
        }

        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, ParameterId, @"Parameter");
            // The argument is optional, so its usages are collected only when one is set.
            Argument?.CollectUsages(addUsage, this, @"Argument");
        }
    }
}
