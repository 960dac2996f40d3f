/*
 * Abstract base for the rule part of a ValidationRule, which is its container. Each subclass
 * supplies a name, a summary text and a Check that ValidationRule.Check calls last.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "RuleInfo", SdkName="DomainModels$RuleInfo")]
	public abstract class RuleInfo : DocumentObject<ValidationRule>
	{
		public abstract string Name { get; }
		public abstract string RuleAsString { get; }
		public abstract void Check(IProblems problems);
		protected RuleInfo(ValidationRule container) : base(container)
		{
		}
		
		public override string GetHelpPageName() => "validation-rules";
	}
}
