/*
 * Identifies a rule document by its module identifier and rule name, with behaviour coming from
 * the named-document identifier base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	[UINameAttribute("Rule")]
	public class RuleIdentifier : NamedDocumentIdentifier<RuleIdentifier, Rule>
	{
		public RuleIdentifier(ModuleIdentifier moduleIdentifier, string ruleName)
			: base(moduleIdentifier, ruleName)
		{
		}
	}
}
