/*
 * Required validation rule with no settings: its name and summary are both "Required", and Check
 * adds no problems. ValidationRule creates one as its initial RuleInfo.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "RequiredRuleInfo", SdkName="DomainModels$RequiredRuleInfo")]
	public sealed class RequiredRuleInfo : RuleInfo
	{
		public override string Name
		{
			get
			{
				return "Required";
			}
		}
		
		public override string RuleAsString
		{
			get
			{
				return "Required";
			}
		}
		
		
		
		public override void Check(IProblems problems)
		{
		}
		
		public RequiredRuleInfo(ValidationRule container) : base(container)
		{
		}
		
		public override string GetHelpPageName() => "validation-rules";
	}
}
