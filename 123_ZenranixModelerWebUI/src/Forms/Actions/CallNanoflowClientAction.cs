/*
 * Makes a page action that calls a nanoflow, holding the nanoflow id and one parameter mapping per
 * parameter in undo-aware fields. SetNanoflowAndFixParameters keeps the mappings in step with the
 * nanoflow's parameters, and Check reports when they drift apart. The writers export a reference
 * to the nanoflow and the mapped variables.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.NanoflowSettings;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// Calls a nanoflow in the client, with the values of its parameters.
    /// </summary>
    [ModelClass("Forms", "CallNanoflowClientAction", SdkName = "Pages$CallNanoflowClientAction")]
    [UIName("Call a nanoflow")]
    public sealed class CallNanoflowClientAction : ClientAction, IMicroflowBaseCallClientAction
    {
        private readonly UndoAware<NanoflowIdentifier> _nanoflowId;
        private readonly UndoAwareList<NanoflowParameterMapping> parameterMappings;

        // The storage makes a stored one from its container alone; the rest is read in after.
        private CallNanoflowClientAction(IActionContainer container) : this(container, null)
        {
        }

        public CallNanoflowClientAction(IActionContainer container, NanoflowIdentifier nanoflowId = null) : base(container)
        {
            // Both fields start empty; they are filled by SetNanoflowAndFixParameters or when a
            // stored action is read in.
            _nanoflowId = new UndoAware<NanoflowIdentifier>(this, null);
            parameterMappings = new UndoAwareList<NanoflowParameterMapping>(this);
            if (nanoflowId != null)
                UndoManager.JustDo(this, () => SetNanoflowAndFixParameters(nanoflowId));
        }

        [ModelProperty("Nanoflow", RetentionType.Model, SdkName = "nanoflow", Optional = true, IsPublic = true)]
        public NanoflowIdentifier NanoflowId
        {
            get { return _nanoflowId.Value; }
            set { _nanoflowId.Value = value; }
        }

        [CanBeNull]
        public Nanoflow Nanoflow => NanoflowId.ApplyResolve(this);

        [ModelProperty("ParameterMappings", RetentionType.Owned, SdkName = "parameterMappings")]
        public IList<NanoflowParameterMapping> ParameterMappings => parameterMappings;

        protected override string ActionType => "callNanoflow";

        /// <summary>
        /// Selects the nanoflow and gives it a mapping for each of its parameters (keeping those of
        /// parameters that remain).
        /// </summary>
        public void SetNanoflowAndFixParameters(NanoflowIdentifier nanoflowId)
        {
            NanoflowId = nanoflowId;
            // A nanoflow that does not resolve counts as one with no parameters, so every mapping
            // is removed.
            var parameters = Nanoflow?.GetParameters() ?? new List<IMicroflowParameter>();
            var names = parameters.Select(p => p.Name).ToSet();
            // Mappings whose parameter name is gone are removed first. For example, with mappings
            // for a and b and new parameters b and c, b is kept, a is dropped, and c is then
            // added.
            ListUtil.RemoveAll(parameterMappings, mapping => !names.Contains(mapping.ParameterId.Name));
            // Existing mappings are matched by name, so kept mappings keep their variables. Added
            // mappings refer to the nanoflowId passed in.
            foreach (var parameter in parameters.Where(p => parameterMappings.All(mapping => mapping.ParameterId.Name != p.Name)))
                parameterMappings.Add(new NanoflowParameterMapping(this, new NanoflowParameterIdentifier(nanoflowId, parameter.Name)));
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // Without a nanoflow the other checks are skipped, so only one error is reported.
            if (NanoflowId == null)
            {
                problems.LegacyAddError("No nanoflow is selected for this action.").At(this);
                return;
            }
            var nanoflow = Nanoflow;
            if (nanoflow == null)
                problems.LegacyAddError("The nanoflow '{0}' does not exist.", NanoflowId.ToString()).At(this);
            else if (!nanoflow.GetParameters().Select(p => p.Name).ToSet().SetEquals(parameterMappings.Select(mapping => mapping.ParameterId.Name)))
                problems.LegacyAddError("The parameters of nanoflow '{0}' have changed. Update the parameters of the call.", nanoflow.Name).At(this);
        }

        protected override void WriteActionConfig(JsonWriter writer, IExportContext context)
        {
            // Nothing is written when the nanoflow does not resolve. The reference is raw JSON
            // from the export context.
            if (Nanoflow != null)
            {
                writer.WritePropertyName("nanoflow");
                writer.WriteRawValue(context.GetRawReference(Nanoflow, this));
            }
        }

        protected override void WriteArgMap(JsonWriter writer, IExportContext context)
        {
            // Mappings with no variable are left out of the argument map.
            foreach (var mapping in parameterMappings.Where(m => m.Variable != null))
                WriteParameter(mapping.ParameterId.Name, mapping.Variable.GetExportId(context), mapping.Variable.Source.ToString(), writer);
        }
    }
}
