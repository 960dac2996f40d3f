/*
 * Holds the microflow that an import object element calls and the list of that call's parameter
 * mappings, both changed undoably through UndoManager. Check reports a missing microflow, a stale
 * parameter list, errors within each mapping, and a return type that does not fit the caller's
 * expected type. It stops after either of the first two errors. CheckParameters treats a missing
 * or unresolvable microflow as consistent.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	[ModelClass("ImportMappings", "MicroflowCall")]
	public class ImportMicroflowCall : DocumentObject<ImportMappingObjectElement>, IHasUsages
	{
		private readonly UndoAware<MicroflowIdentifier> microFlowId;
		private readonly UndoAwareList<ImportMicroflowCallParameterMapping> parameterMappings;

		public ImportMicroflowCall(ImportMappingObjectElement container) : base(container)
		{
			microFlowId = new UndoAware<MicroflowIdentifier>(this,null);
			parameterMappings = new UndoAwareList<ImportMicroflowCallParameterMapping>(this);
		}

		[ModelProperty("Microflow", RetentionType.Bson)]
		public MicroflowIdentifier MicroflowId { get { return microFlowId.Value; } set { UndoManager.PropDo(this, "microflow", () => microFlowId.Value = value); } }

		/// <summary>
		/// Storage sees the modifiable list, while other callers get the read-only view through
		/// ParameterMappings.
		/// </summary>
		[ModelProperty("ParameterMappings", RetentionType.Bson)]
		protected UndoAwareList<ImportMicroflowCallParameterMapping> DbParameterMappings
		{
			get { return parameterMappings; }
		}

		public ReadOnlyList<ImportMicroflowCallParameterMapping> ParameterMappings
		{
			get { return parameterMappings.ReadOnly(); }
		}

		public void ClearParameterMappings()
		{
			UndoManager.Do(this, "clear parameter mappings",
			               () => parameterMappings.Clear());
		}

		public void AddParameterMapping(ImportMicroflowCallParameterMapping mapping)
		{
			UndoManager.Do(this, "add parameter mapping", () => parameterMappings.Add(mapping));
		}

		public override string ToString()
		{
			// Concatenating with an empty string turns a null identifier into an empty string
			// rather than a null result.
			return MicroflowId + "";
		}

		void IHasUsages.CollectUsages(AddUsageCallback usages)
		{
			usages(this, MicroflowId);
		}

		public void Check(Problems problems, DataType expectedReturnType)
		{
			if (MicroflowId == null)
			{
				problems.AddError("No object handling microflow selected.").At(this);
				return;
			}
			// Mappings are checked one by one only once the list matches the microflow's
			// parameters, so no per-mapping errors are reported for a stale list.
			if (!CheckParameters())
			{
				problems.AddError("Parameter mapping of object handling microflow needs to be refreshed.").At(this);
				return;
			}
			foreach (var mapping in parameterMappings)
				mapping.Check(problems);

			var microflow = MicroflowId.Resolve(this);
			if (microflow != null && ! microflow.ReturnType.CanBeUsedAs(expectedReturnType))
				problems.AddError("Return type of object handling microflow should be {0}, but is {1}.",expectedReturnType, microflow.ReturnType).At(this);
		}

		public bool CheckParameters()
		{
			if (MicroflowId == null)
				return true;

			var microflow = MicroflowId.Resolve(this);
			if (microflow == null)
				return true;

			var parameters = microflow.GetParameters().ToList();

			// The counts must be equal and every parameter identifier must appear among the
			// mappings; for parameters (a, b) with mappings (a, c), the check fails on b.
			if (parameters.Count != parameterMappings.Count)
				return false;

			foreach (var parameter in parameters)
			{
				if (!parameterMappings.Any(p => p.ParameterId.Equals(parameter.Identifier)))
					return false;
			}
			return true;
		}
	}
}
