/*
 * Identifies a parameter of a rule by the rule's identifier and the parameter name. The base class
 * takes the rule's parameters as the set of sibling objects, and FromString rebuilds the
 * identifier from stored text using the module and rule identifier types.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows
{
	[UINameAttribute("Rule parameter")]
	public class RuleParameterIdentifier : IdentifierWithParent<RuleParameterIdentifier, IMicroflowParameter, Rule>
	{
		public RuleParameterIdentifier(RuleIdentifier ruleIdentifier, string parameterName)
			: base(ruleIdentifier, parameterName)
		{
		}

		/// <summary>
		/// Parameter names are looked up among the parameters of the parent rule.
		/// </summary>
		protected override IEnumerable<IMicroflowParameter> GetObjectsInSameScope(Rule parent)
		{
			return parent.GetParameters();
		}

		[FromStorage]
		public static RuleParameterIdentifier FromString(string text)
		{
			return Identifier.FromString<RuleParameterIdentifier>(text, new Type[]
			{
				typeof(Zenranix.Modeler.Projects.ModuleIdentifier),
				typeof(RuleIdentifier)
			});
		}
	}
}
