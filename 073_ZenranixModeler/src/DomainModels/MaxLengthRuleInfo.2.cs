/*
 * Describes a maximum-length validation rule that holds a single integer, stored in an UndoAware
 * field and shown as text through RuleAsString.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "MaxLengthRuleInfo", SdkName = "DomainModels$MaxLengthRuleInfo")]
	public sealed class MaxLengthRuleInfo : RuleInfo
	{
		public const int DEFAULT_MAX_LENGTH = 0;

		public override string Name
		{
			get { return "Maximum length"; }
		}

		public override string RuleAsString
		{
			// With MaxLength 50 this yields "Maximum length = 50"; a new rule shows 0 from
			// DEFAULT_MAX_LENGTH.
			get { return string.Format("Maximum length = {0}", MaxLength); }
		}

		[ModelProperty("MaxLength", RetentionType.S3Sync, SdkName = "maxLength")]
		public int MaxLength
		{
			get { return _maxLength.Value; }
			set { _maxLength.Value = value; }
		}

		private readonly UndoAware<int> _maxLength;

		public MaxLengthRuleInfo(ValidationRule container)
			: base(container)
		{
			_maxLength = new UndoAware<int>(this, DEFAULT_MAX_LENGTH);
		}

		public override void Check(IProblems problems)
		{
		}

		public override string GetHelpPageName()
		{
			return "validation-rules";
		}
	}
}
