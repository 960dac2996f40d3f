/*
 * A call to the microflow that obtains objects for an export entity source, storing the microflow
 * identifier and an undo-aware list of parameter mappings. Every change goes through the undo
 * manager under a readable label.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("ExportMappings", "MicroflowCall")]
	public class ExportMicroflowCall : DocumentObject<ExportEntitySource>, IHasUsages
	{
		private readonly UndoAware<MicroflowIdentifier> microFlowId;
		private readonly UndoAwareList<ExportMicroflowCallParameterMapping> parameterMappings;

		[UsedImplicitly]
		protected ExportMicroflowCall(ExportMappingObjectElement container) : this(container.ExportEntitySource) { }

		public ExportMicroflowCall(ExportEntitySource container) : base(container) {
			this.microFlowId = new UndoAware<MicroflowIdentifier>(this, null);
			this.parameterMappings = new UndoAwareList<ExportMicroflowCallParameterMapping>(this);
		}

		public IMicroflow Microflow {
			get {
				return MicroflowId.Apply<IMicroflow>(this);
			}
		}

		[ModelProperty("Microflow", RetentionType.AutoCreate)]
		public MicroflowIdentifier MicroflowId {
			get { return microFlowId.Value; }
			set { UndoManager.PropDo(this, "microflow", () => microFlowId.Value = value); }
		}

		/// <summary>
		/// Exposes the live list for the model, while ParameterMappings hands callers a read-only
		/// view.
		/// </summary>
		[ModelProperty("ParameterMappings", RetentionType.AutoCreate)]
		protected UndoAwareList<ExportMicroflowCallParameterMapping> DbParameterMappings {
			get { return parameterMappings; }
		}

		public ReadOnlyList<ExportMicroflowCallParameterMapping> ParameterMappings {
			get { return parameterMappings.ReadOnly(); }
		}

		public void ClearParameterMappings() {
			// Clearing goes through the undo manager, so the whole clear can be undone as one
			// step.
			UndoManager.Do(this, "clear parameter mappings", () => parameterMappings.Clear());
		}

		public void AddParameterMapping(ExportMicroflowCallParameterMapping mapping) {
			UndoManager.Do(this, "add parameter mapping", () => parameterMappings.Add(mapping));
		}

		public override string ToString() {
			// Concatenation makes an unset identifier produce no text rather than an exception.
			return "" + MicroflowId;
		}

		void IHasUsages.CollectUsages(AddUsageCallback usages) {
			usages(this, MicroflowId);
		}

		/// <summary>
		/// Each check depends on the previous one: a missing identifier or stale parameters stop
		/// the check early. Because CheckParameters passes when the microflow cannot be resolved,
		/// that case still reaches the parameter-mapping checks before the not-found error.
		/// </summary>
		public void Check(Problems problems, DataType expectedReturnType) {
			if(MicroflowId == null) {
				problems.AddError("No microflow for obtaining objects selected.").At(this);
				return;
			}
			if(!CheckParameters()) {
				problems.AddError("Parameter mapping of microflow for obtaining objects needs to be refreshed.").At(this);
				return;
			}
			// The arguments allowed by the owning entity source are fetched once and shared by
			// every parameter mapping check.
			var argumentItems = Container.GetAllowedArguments();
			foreach(var parameterMapping in this.parameterMappings) {
				parameterMapping.Check(problems, argumentItems);
			}
			var microflow= this.MicroflowId.Resolve(this);
			if (microflow == null) {
				problems.AddError("Selected microflow for obtaining objects could not be found.").At(this);
				return;
			}
			if (!microflow.ReturnType.CanBeUsedAs(expectedReturnType))
				problems.AddError("Return type of microflow for obtaining objects should be {0}.", expectedReturnType).At(this).At(microflow);
		}

		/// <summary>
		/// Returns true when there is nothing to compare against. Otherwise the counts must match,
		/// and each microflow parameter needs a mapping equal to it. For example, parameters x and
		/// y with mappings x and x match on count but fail because y has no mapping.
		/// </summary>
		public bool CheckParameters() {
			if(MicroflowId == null)
				return true;
			var microflow = MicroflowId.Resolve(this);
			if(microflow == null)
				return true;
			var microflowParameters = microflow.GetParameters().ToList();
			if(microflowParameters.Count != parameterMappings.Count)
				return false;
			foreach(IMicroflowParameter parameter in microflowParameters) {
				if(!parameterMappings.Any(p => p.Parameter.Equals(parameter)))
					return false;
			}
			return true;
		}
	}
}
