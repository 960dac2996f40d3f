/*
 * Model object for the call part of a nanoflow call action. It holds the target nanoflow by
 * identifier and an ordered list of parameter mappings, both through undo-aware wrappers. The
 * target is resolved from the identifier on every read, so with no id set there is no target and
 * Title falls back to a fixed caption. New mappings get a parameter identifier built from the
 * current nanoflow id plus the parameter name.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "NanoflowCall", SdkName = "Microflows$NanoflowCall")]
	public sealed class NanoflowCall : DocumentObject<NanoflowCallAction>, IFlowCall<Nanoflow>
	{
		private readonly UndoAware<NanoflowIdentifier> _nanoflowId;
		private readonly UndoAwareList<NanoflowCallParameterMapping> parameterMappings;

		public string Title => TargetFlow?.Name ?? "Call Nanoflow";

		public override string GetHelpPageName() => "nanoflow-call";

		/// <summary>
		/// Re-resolved on every read rather than cached; when NanoflowId is null the result is
		/// null, which Title and callers handle with null checks.
		/// </summary>
		public Nanoflow TargetFlow => NanoflowId?.Resolve(this);

		IEnumerable<IParameterMapping> IFlowCall<Nanoflow>.ParameterMappings => parameterMappings;

		public IParameterMapping CreateParameterMapping(string parameterName, MicroflowExpression argument)
		{
			// Builds a mapping owned by this call but does not add it; AddParameterMapping must be
			// called to put it in the list.
			return new NanoflowCallParameterMapping(this, new NanoflowParameterIdentifier(NanoflowId, parameterName), argument);
		}

		public void ClearParameterMappings()
		{
			ParameterMappings.Clear();
		}

		public void AddParameterMapping(IParameterMapping mapping)
		{
			// The cast throws for any IParameterMapping that is not a
			// NanoflowCallParameterMapping; mappings from CreateParameterMapping always pass.
			ParameterMappings.Add((NanoflowCallParameterMapping) mapping);
		}

		public NanoflowCall(NanoflowCallAction container) : base(container)
		{
			_nanoflowId = new UndoAware<NanoflowIdentifier>(this, null);
			parameterMappings = new UndoAwareList<NanoflowCallParameterMapping>(this);
		}

		[ModelProperty("Nanoflow", RetentionType.Reference, SdkName = "nanoflow", Optional = true)]
		public NanoflowIdentifier NanoflowId
		{
			get => _nanoflowId.Value;
			set => _nanoflowId.Value = value;
		}

		[ModelProperty("ParameterMappings", SdkName = "parameterMappings")]
		public IList<NanoflowCallParameterMapping> ParameterMappings => parameterMappings;

		public void CollectUsages(UsagesInfo usages)
		{
			// Records this call's reference to the target nanoflow under the "Nanoflow" property
			// name so usage searches can find it.
			usages.AddUsage(this, NanoflowId, "Nanoflow");
		}
	}
}
