/*
 * Validation rule that points to a regular expression by identifier. The summary shows the
 * identifier's name, Check reports CE0135 when no expression is set, and CollectUsages records the
 * reference.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.RegularExpressions;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "RegExRuleInfo", SdkName="DomainModels$RegExRuleInfo")]
	public sealed class RegExRuleInfo : RuleInfo, IHasUsages
	{
		private readonly UndoAware<RegularExpressionIdentifier> _regularExpressionId;
		
		public override string Name
		{
			get
			{
				return "Regular expression";
			}
		}
		
		public override string RuleAsString
		{
			get
			{
				// Example: an identifier named EmailFormat gives "Regex: EmailFormat"; a null
				// identifier gives "Regex: ?".
				return "Regex: " + (RegularExpressionId != null ? RegularExpressionId.Name : "?");
			}
		}
		
		public override void Check(IProblems problems)
		{
			// Only null is tested here; whether the identifier resolves to an existing expression
			// is not examined.
			if (RegularExpressionId == null)
				problems.AddError(ProblemDescriptions.CE0135__NO_REGULAR_EXPRESSION_SPECIFIED).At(this);
		}
		
		public RegExRuleInfo(ValidationRule container) : base(container)
		{
			// A new rule starts with no expression, so it fails Check until RegularExpressionId is
			// assigned.
			_regularExpressionId = new UndoAware<RegularExpressionIdentifier>(this, default(RegularExpressionIdentifier), false);
		}
		
		[ModelProperty("RegExIdentifier", RetentionType.Full, SdkName="regularExpression", Optional=true)]
		public RegularExpressionIdentifier RegularExpressionId
		{
			get
			{
				return _regularExpressionId.Value;
			}
			set
			{
				_regularExpressionId.Value = value;
			}
		}
		
		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, RegularExpressionId, "Regular expression");
		}
		
		public override string GetHelpPageName() => "validation-rules";
	}
}
