/*
 * Describes a validation rule that refers to a named regular expression by identifier, held in an
 * UndoAware field.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.RegularExpressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "RegExRuleInfo", SdkName = "DomainModels$RegExRuleInfo")]
	public sealed class RegExRuleInfo : RuleInfo, IHasUsages
	{
		private readonly UndoAware<RegularExpressionIdentifier> _regularExpressionId;

		[ModelProperty("RegExIdentifier", RetentionType.S3Sync, SdkName = "regularExpression", Optional = true)]
		public RegularExpressionIdentifier RegularExpressionId
		{
			get { return _regularExpressionId.Value; }
			set { _regularExpressionId.Value = value; }
		}

		public override string Name
		{
			get { return "Regular expression"; }
		}

		public override string RuleAsString
		{
			// Shows the name of the referenced expression, or "Regex: ?" when none is set.
			get { return "Regex: " + (RegularExpressionId != null ? RegularExpressionId.Name : "?"); }
		}

		public override void Check(IProblems problems)
		{
			// A missing reference is the only problem this rule reports; whether the identifier
			// still resolves is not checked here.
			if (RegularExpressionId == null)
			{
				problems.AddError(ProblemDescriptions.CE0135__NO_REGULAR_EXPRESSION_SPECIFIED).At(this);
			}
		}

		public RegExRuleInfo(ValidationRule container)
			: base(container)
		{
			// The reference starts unset, so a new rule fails Check until an expression is
			// assigned.
			_regularExpressionId = new UndoAware<RegularExpressionIdentifier>(this, null);
		}

		public void CollectUsages(UsagesInfo usages)
		{
			usages.AddUsage(this, RegularExpressionId, "Regular expression");
		}

		public override string GetHelpPageName()
		{
			return "validation-rules";
		}
	}
}
