/*
 * Represents the call target of a nanoflow call action: the identifier of the called nanoflow plus
 * the list of parameter mappings. Both are kept in undo-aware storage. Callee and Title resolve
 * the identifier each time they are read.
 */
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.FormNavigation;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using System.Collections;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows
{
    [ModelClass("Microflows", "NanoflowCall", SdkName = "Microflows$NanoflowCall")]
    public sealed class NanoflowCall : DocumentObject<NanoflowCallAction>, IDocumentCall<Nanoflow>
    {
        /// <summary>
        /// Falls back to "Call Nanoflow" when no identifier is set or it does not resolve.
        /// </summary>
        public string Title => Callee?.Name ?? "Call Nanoflow";

        public override string GetHelpPageName()
        {
            return "nanoflow-call";
        }

        /// <summary>
        /// Returns null when NanoflowId is null; otherwise it resolves the identifier in this
        /// object's context.
        /// </summary>
        public Nanoflow Callee => NanoflowId?.Resolve(this);

        ICallableDocument IDocumentCall.Callee => Callee;

        IEnumerable<IParameterMapping> IDocumentCall.ParameterMappings => this.parameterMappings;

        public IParameterMapping CreateParameterMapping(string parameterName, MicroflowExpression argument)
        {
            // Builds a mapping owned by this call but does not add it. Callers pass the result to
            // AddParameterMapping.
            return new NanoflowCallParameterMapping(this, new NanoflowParameterIdentifier(NanoflowId, parameterName), argument);
        }

        public void ClearParameterMappings()
        {
            this.ParameterMappings.Clear();
        }

        public void AddParameterMapping(IParameterMapping mapping)
        {
            // The cast throws InvalidCastException for any other IParameterMapping type.
            this.ParameterMappings.Add((NanoflowCallParameterMapping)mapping);
        }

        private readonly UndoAware<NanoflowIdentifier> _nanoflowId;
        private readonly UndoAwareList<NanoflowCallParameterMapping> parameterMappings;

        public NanoflowCall(NanoflowCallAction container) : base(container)
        {
            // Starts with no target nanoflow; the property is declared Optional.
            _nanoflowId = new UndoAware<NanoflowIdentifier>(this, null);
            this.parameterMappings = new UndoAwareList<NanoflowCallParameterMapping>(this);
        }

        [ModelProperty("Nanoflow", RetentionType.Required, SdkName = "nanoflow", Optional = true)]
        public NanoflowIdentifier NanoflowId
        {
            get { return _nanoflowId.Value; }
            set { _nanoflowId.Value = value; }
        }

        [ModelProperty("ParameterMappings", RetentionType.Required, SdkName = "parameterMappings")]
        public IList<NanoflowCallParameterMapping> ParameterMappings => this.parameterMappings;

        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, NanoflowId, @"Nanoflow");
        }
    }
}
