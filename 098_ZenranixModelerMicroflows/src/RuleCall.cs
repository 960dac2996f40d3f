/*
 * Models a call from a rule split condition to a Rule. It holds an undo-aware rule identifier and
 * an undo-aware list of parameter mappings. Through the generic document-call interface, shared
 * DocumentCallUtil helpers rename and list the variables used in the mappings. The referenced rule
 * is reported as a usage. New mappings take their parameter identifier from the RuleId current at
 * creation time.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows
{
	[ModelClass("Microflows", "RuleCall", SdkName = "Microflows$RuleCall")]
	public sealed class RuleCall : DocumentObject <RuleSplitCondition>, IDocumentCall <Rule>, IUseVariable, IHasUsages
	{

		private readonly UndoAware <RuleIdentifier> _ruleId;
		private readonly UndoAwareList <RuleCallParameterMapping> parameterMappings;

		[ModelProperty("Microflow", RetentionType.Storage, SdkName = "rule", Optional = true)]
		public RuleIdentifier RuleId { get {return _ruleId.Value; } set {_ruleId.Value = value; }}

		[ModelProperty("ParameterMappings", RetentionType.Storage, SdkName = "parameterMappings")]
		public IList <RuleCallParameterMapping> ParameterMappings { get {return parameterMappings; } }

		/// <summary>
		/// Resolves through the project. Callee, below, resolves through IdentifierUtil instead and
		/// returns null when RuleId is null.
		/// </summary>
		public Rule Microflow { get { return GetProject().Resolve <Rule>(RuleId); }}
		public string Title { get { return "Call rule"; } }

		public Rule Callee
		{

			get
			{

				RuleIdentifier ruleId = RuleId;
				return ruleId == null
					? null
					: IdentifierUtil.Resolve(ruleId, this);
			}

		}

		ICallableDocument IDocumentCall.Callee { get { return Callee; } }
		IEnumerable <IParameterMapping> IDocumentCall.ParameterMappings { get { return ParameterMappings; } }

		public void ClearParameterMappings()
		{
			ParameterMappings.Clear ();
		}

		/// <summary>
		/// The cast throws InvalidCastException for any mapping that is not a
		/// RuleCallParameterMapping.
		/// </summary>
		public void AddParameterMapping(IParameterMapping mapping)
		{
			ParameterMappings.Add ((RuleCallParameterMapping) mapping);
		}

		/// <summary>
		/// Returns an empty string when no rule is set.
		/// </summary>
		public override string ToString()
		{
			return RuleId?.ToString() ?? "";
		}

		public IParameterMapping CreateParameterMapping(string parameterName, MicroflowExpression argument)
		{
			// Builds a mapping for parameterName under the current RuleId but does not add it to
			// ParameterMappings. AddParameterMapping has to be called for that.
			return new RuleCallParameterMapping(this, new RuleParameterIdentifier (RuleId, parameterName), argument);
		}

		public RuleCall(RuleSplitCondition container)
			: base (container)
		{
			_ruleId = new UndoAware<RuleIdentifier>(this, null, false);
			parameterMappings = new UndoAwareList<RuleCallParameterMapping>(this);
		}

		public void RenameVariable(string oldName, string newName)
		{
			DocumentCallUtil.RenameVariable<Rule>(this, oldName, newName);
		}

		public IList<string> GetUsedVariables()
		{
			return DocumentCallUtil.GetUsedVariables(ParameterMappings);
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// Reports the rule identifier as a "Rule" usage of this call.
			addUsage.Invoke(this, RuleId, "Rule", null, null, true);
		}

	}
}
