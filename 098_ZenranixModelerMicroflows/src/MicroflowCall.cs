/*
 * Model element that holds the target, queue settings and argument mappings of a microflow call
 * action. Its properties are stored in UndoAware wrappers owned by this object. The callee is
 * resolved from MicroflowId. Variable renaming and variable gathering are delegated to
 * DocumentCallUtil over the parameter mappings. Usage collection reports the referenced microflow,
 * counted as actually used only when the containing flow is a nanoflow.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Queues;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Microflows
{
    [ModelClass("Microflows", "MicroflowCall", SdkName = "Microflows$MicroflowCall")]
    public sealed class MicroflowCall : DocumentObject<MicroflowCallAction>, IDocumentCall<IMicroflow>, IUseVariable, ICanBeQueued, IHasUsages
    {
        private readonly UndoAware<MicroflowIdentifier> _microflowId;
        private readonly UndoAware<QueueSettings> _queueSettings;
        private readonly UndoAwareList<MicroflowCallParameterMapping>
            parameterMappings;

        public string Title
        {
            // This falls back to "Call Microflow" when no microflow resolves, or when the
            // microflow has no action info or caption.
            get { return Microflow?.MicroflowActionInfo?.Caption ?? "Call Microflow"; }
        }

        /// <summary>
        /// Unlike Callee, this resolves through the project and uses an explicit cast. A non-null
        /// result that is not a concrete Microflow therefore throws InvalidCastException.
        /// </summary>
        public Microflow Microflow => (Microflow) GetProject().Resolve<IMicroflow>((IIdentifier<IMicroflow>) MicroflowId);

        /// <summary>
        /// The result is null when MicroflowId is null.
        /// </summary>
        public IMicroflow Callee => MicroflowId?.Resolve<IMicroflow>(this);

        ICallableDocument IDocumentCall.Callee => this.Callee;

        IEnumerable<IParameterMapping> IDocumentCall.ParameterMappings => this.ParameterMappings;

        public void ClearParameterMappings()
        {
            this.ParameterMappings.Clear();
        }

        public void AddParameterMapping(IParameterMapping mapping)
        {
            // The cast means a mapping of any other IParameterMapping type throws
            // InvalidCastException.
            this.ParameterMappings.Add((MicroflowCallParameterMapping) mapping);
        }

        public void RemoveParameterMapping(IParameterMapping mapping)
        {
            this.ParameterMappings.Remove((MicroflowCallParameterMapping) mapping);
        }

        public override string ToString()
        {
            // With no MicroflowId this returns an empty string.
            return this.MicroflowId?.ToString() ?? "";
        }

        /// <summary>
        /// The identifier combines the current MicroflowId with the parameter name. The new mapping
        /// names this call as its container but is not added to ParameterMappings;
        /// AddParameterMapping does that.
        /// </summary>
        public IParameterMapping CreateParameterMapping(string parameterName, MicroflowExpression argument)
        {
            return new MicroflowCallParameterMapping(this, new MicroflowParameterIdentifier(this.MicroflowId, parameterName), argument);
        }

        public void RenameVariable(string oldName, string newName)
        {
            DocumentCallUtil.RenameVariable(this, oldName, newName);
        }
        
        public IList<string> GetUsedVariables()
        {
            return DocumentCallUtil.GetUsedVariables(ParameterMappings);
        }

        #region Custom properties

        /// <summary>
        /// This property is marked with RetentionType.Discard.
        /// </summary>
        [ModelProperty("Queue", RetentionType.Discard)]
        public QueueIdentifier OldQueueId { get; set; }

        #endregion

        #region Microflow Properties

        /// <summary>
        /// MicroflowId and QueueSettings start as null, and the mapping list starts empty.
        /// </summary>
        public MicroflowCall(MicroflowCallAction container) : base(container)
        {
            this._microflowId = new UndoAware<MicroflowIdentifier>(this, null);
            this._queueSettings = new UndoAware<QueueSettings>(this, null);
            this.parameterMappings = new UndoAwareList<MicroflowCallParameterMapping>(this);
        }

        /// <summary>
        /// Gets or sets the reference to the called document.
        /// </summary>
        [ModelProperty("Microflow", RetentionType.Optional, SdkName = "microflow", Optional = true)]
        public MicroflowIdentifier MicroflowId
        {
            get { return this._microflowId.Value; }
            set { this._microflowId.Value = value; }
        }

        /// <summary>
        /// Gets or sets the queue settings.
        /// </summary>
        [ModelProperty("QueueSettings", RetentionType.Optional, SdkName = "queueSettings", Optional = true)]
        public QueueSettings QueueSettings
        {
            get { return this._queueSettings.Value; }
            // A non-null value gets this call as its Container. Setting null leaves the previous
            // settings object's Container unchanged.
            set
            {
                this._queueSettings.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }
        /// <summary>
        /// Gets the mappings from parameters to execution expression.
        /// </summary>
        [ModelProperty("ParameterMappings", RetentionType.Optional, SdkName = "parameterMappings")]
        public IList<MicroflowCallParameterMapping> ParameterMappings => this.parameterMappings;

        public void CollectUsages(AddUsageCallback addUsage)
        {
            // The isActuallyUsed delegate is evaluated only when invoked. It checks whether the
            // containing action's flow is a Nanoflow.
            addUsage(this, MicroflowId, "Microflow", isActuallyUsed: () => Container.GetMicroflow() is Nanoflow);
        }

        public override string GetHelpPageName()
        {
            return "microflow-call";
        }

        #endregion
    }
}
