/*
 * Holds an undo-tracked reference from an object mapping element to a handler microflow, together
 * with the list of mappings from its parameters to values. All list changes go through
 * UndoManager, and callers get only a read-only view of the list. Check validates in stages and
 * stops early when no microflow is selected or when the parameter mappings no longer match the
 * microflow's parameters.
 */
using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.Integration.ImportMappings
{
	using System;
	using System.Linq;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Extensions;
	using Zenranix.Modeler.Integration.ImportMappings.MappingElements;
	using Zenranix.Modeler.MicroFlows;
	using Zenranix.Modeler.Storage;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.Collections;

	[ModelClass("ImportMappings", "MicroflowCall")]
	public class MicroflowCall : DocumentObject<MappingObjectElement>
	{
		private readonly UndoAware<MicroflowIdentifier> microFlowId;

		private readonly UndoAwareList<MicroflowCallParameterMapping> parameterMappings;

		public MicroflowCall(MappingObjectElement container) : base(container)
		{
			this.microFlowId = new UndoAware<MicroflowIdentifier>(this, null);
			this.parameterMappings = new UndoAwareList<MicroflowCallParameterMapping>(this);
		}

		[ModelProperty("Microflow", RetentionType.Always)]
		public MicroflowIdentifier MicroflowId
		{
			get { return this.microFlowId.Value; }
			set { UndoManager.PropDo(this, "microflow", () => this.microFlowId.Value = value); }
		}

		[ModelProperty("ParameterMappings", RetentionType.Always)]
		protected UndoAwareList<MicroflowCallParameterMapping> DbParameterMappings { get { return this.parameterMappings; } }

		public ReadOnlyList<MicroflowCallParameterMapping> ParameterMappings { get { return this.parameterMappings.ReadOnly(); } }

		public void ClearParameterMappings()
		{
			// Each mutation is wrapped in UndoManager.Do, so it can be undone as a single named
			// step.
			UndoManager.Do(this, "clear parameter mappings", () => this.parameterMappings.Clear());
		}

		public void AddParameterMapping(MicroflowCallParameterMapping mapping)
		{
			UndoManager.Do(this, "add parameter mapping", () => this.parameterMappings.Add(mapping));
		}

		public override String ToString()
		{
			// Appending "" turns a null identifier into an empty string instead of null.
			return this.MicroflowId + "";
		}

		public void CollectUsages(Usages usages)
		{
			usages.AddUsage(this, this.MicroflowId, "");

			foreach (var parameter in this.parameterMappings)
				parameter.CollectUsages(usages);
		}

		public void Check(Problems problems, DataType expectedReturnType)
		{
			if (this.MicroflowId == null)
			{
				problems.AddError("No object handling microflow selected.").At(this);
				return;
			}

			// Stale mappings stop the check before per-parameter checks, which would report errors
			// against outdated parameters.
			if (!this.CheckParameters())
			{
				problems.AddError("Parameter mapping of object handling microflow needs to be refreshed.").At(this);
				return;
			}

			foreach (var parameter in this.parameterMappings)
				parameter.Check(problems);

			// An unresolved microflow skips the return-type check.
			var microFlow = IdentifierUtil.Resolve(this.MicroflowId, this);
			if (microFlow != null && !microFlow.ReturnType.CanBeUsedAs(expectedReturnType))
			{
				problems.AddError("Return type of object handling microflow should be {0}, but is {1}.", expectedReturnType, microFlow.ReturnType).At(this);
			}
		}

		public Boolean CheckParameters()
		{
			// A missing or unresolved microflow counts as consistent, so Check does not report it
			// as needing a refresh.
			if (this.MicroflowId == null)
				return true;

			var microflow = IdentifierUtil.Resolve(this.MicroflowId, this);
			if (microflow == null)
				return true;

			var parameters = microflow.GetParameters().ToList();

			// The counts must match, and every microflow parameter needs a mapping with its
			// identifier. Example: parameters (a, b) with mappings (a, a) have equal counts, but b
			// is missing, so the result is false.
			if (parameters.Count != this.parameterMappings.Count)
				return false;

			foreach (var parameter in parameters)
			{
				if (!this.parameterMappings.Any(p => p.ParameterId.Equals(parameter.Identifier)))
					return false;
			}

			return true;
		}
	}
}
