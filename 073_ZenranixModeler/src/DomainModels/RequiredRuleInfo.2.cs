/*
 * Describes a required validation rule that has no settings of its own; its name and its display
 * text are both "Required", and Check adds no problems.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "RequiredRuleInfo", SdkName = "DomainModels$RequiredRuleInfo")]
	public sealed class RequiredRuleInfo : RuleInfo
	{
		public override string Name
		{
			get { return "Required"; }
		}

		public override string RuleAsString
		{
			get { return "Required"; }
		}

		public override void Check(IProblems problems)
		{
		}

		public RequiredRuleInfo(ValidationRule container)
			: base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "validation-rules";
		}
	}
}
