/*
 * Maximum-length validation rule holding one undo-aware integer, MaxLength, which defaults to 0
 * and appears in the summary text, for example "Maximum length = 20".
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "MaxLengthRuleInfo", SdkName="DomainModels$MaxLengthRuleInfo")]
	public sealed class MaxLengthRuleInfo : RuleInfo
	{
		public const int DEFAULT_MAX_LENGTH = 0;
		
		private readonly UndoAware<int> _maxLength;
		
		public override string Name
		{
			get
			{
				return "Maximum length";
			}
		}
		
		public override string RuleAsString
		{
			get
			{
				return $"Maximum length = {MaxLength}";
			}
		}
		
		
		
		/// <summary>
		/// Check adds no problems, so any MaxLength value, including 0 or a negative number, passes
		/// the model check here.
		/// </summary>
		public override void Check(IProblems problems)
		{
		}
		
		public MaxLengthRuleInfo(ValidationRule container) : base(container)
		{
			_maxLength = new UndoAware<int>(this, DEFAULT_MAX_LENGTH, false);
		}
		
		[ModelProperty("MaxLength", RetentionType.Full, SdkName="maxLength")]
		public int MaxLength
		{
			get
			{
				return _maxLength.Value;
			}
			set
			{
				_maxLength.Value = value;
			}
		}
		
		public override string GetHelpPageName() => "validation-rules";
	}
}
