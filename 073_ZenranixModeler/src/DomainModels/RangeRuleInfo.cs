/*
 * Range validation rule for a validated attribute, with a lower and an upper bound. Each bound
 * comes either from a literal string or from another attribute, as picked by UseMinValue and
 * UseMaxValue. TypeOfRange decides which bounds matter: Between uses both, GreaterThanOrEqualTo
 * only the minimum, and SmallerThanOrEqualTo only the maximum. RuleAsString and Check both branch
 * on it, while CollectUsages reports both attribute identifiers whatever the range type.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "RangeRuleInfo", SdkName="DomainModels$RangeRuleInfo")]
	public sealed class RangeRuleInfo : RuleInfo, IHasUsages
	{
		private readonly UndoAware<RangeType> _typeOfRange;
		
		public const RangeType DEFAULT_TYPE_OF_RANGE = RangeType.Between;
		
		private readonly UndoAware<bool> _useMinValue;
		
		public const bool DEFAULT_USE_MIN_VALUE = true;
		
		private readonly UndoAware<bool> _useMaxValue;
		
		public const bool DEFAULT_USE_MAX_VALUE = true;
		
		private readonly UndoAware<string> _minValue;
		
		public const string DEFAULT_MIN_VALUE = "";
		
		private readonly UndoAware<string> _maxValue;
		
		public const string DEFAULT_MAX_VALUE = "";
		
		private readonly UndoAware<AttributeIdentifier> _minAttributeId;
		
		private readonly UndoAware<AttributeIdentifier> _maxAttributeId;
		
		public override string Name
		{
			get
			{
				return "Range";
			}
		}
		
		/// <summary>
		/// Resolved from MinAttributeId on every read; MaxAttribute below does the same with
		/// MaxAttributeId.
		/// </summary>
		public IAttr MinAttribute
		{
			get
			{
				return IdentifierUtil.Resolve(MinAttributeId, this);
			}
		}
		
		public IAttr MaxAttribute
		{
			get
			{
				return IdentifierUtil.Resolve(MaxAttributeId, this);
			}
		}
		
		public override string RuleAsString
		{
			get
			{
				// Both bounds are formatted even when the range type shows only one. Example:
				// Between, with UseMinValue true and MinValue "1", and UseMaxValue false with an
				// attribute named Limit, gives "Between 1 and 'Limit' (inclusive)".
				string minValue = UseMinValue ? MinValue : AttributeToString(MinAttribute);
				string maxValue = UseMaxValue ? MaxValue : AttributeToString(MaxAttribute);
				switch (TypeOfRange)
				{
					case RangeType.Between:
						return $"Between {minValue} and {maxValue} (inclusive)";
					case RangeType.GreaterThanOrEqualTo:
						return "Greater than or equal to " + minValue;
					case RangeType.SmallerThanOrEqualTo:
						return "Smaller than or equal to " + maxValue;
					default:
						// A RangeType outside the three handled values makes the summary throw,
						// whereas Check adds no problems for it.
						throw new ArgumentOutOfRangeException();
				}
			}
		}
		
		/// <summary>
		/// Quotes the attribute name so it reads apart from literal values; an unresolved attribute
		/// shows as "?".
		/// </summary>
		private static string AttributeToString(INamedObject attribute)
		{
			if (attribute == null)
				return "?";
			return "'" + attribute.Name + "'";
		}
		
		public override void Check(IProblems problems)
		{
			// The attribute being validated comes from the owning ValidationRule, and its type
			// judges each literal bound.
			var attribute = Container.AttributeId.Resolve<IAttr>(this);
			switch (TypeOfRange)
			{
				case RangeType.Between:
					CheckConstraintTypeValidity(problems, attribute, UseMinValue, MinValue);
					CheckConstraintTypeValidity(problems, attribute, UseMaxValue, MaxValue);
					break;
				case RangeType.GreaterThanOrEqualTo:
					CheckConstraintTypeValidity(problems, attribute, UseMinValue, MinValue);
					break;
				case RangeType.SmallerThanOrEqualTo:
					CheckConstraintTypeValidity(problems, attribute, UseMaxValue, MaxValue);
					break;
			}
		}
		
		/// <summary>
		/// Shared by every branch of Check. The use flag goes to Result.CheckIf as the condition,
		/// the type check waits in a lambda, and a failed result becomes an error placed on this
		/// rule.
		/// </summary>
		private void CheckConstraintTypeValidity(IProblems problems, IAttr attribute, bool useValue, string constraintValue)
		{
			var result = Result.CheckIf(useValue, () => attribute.Type.CheckValueForValidationRule(constraintValue));
			ProblemsUtil.AddErrorIfFailed(problems, result).At(this);
		}
		
		public RangeRuleInfo(ValidationRule container) : base(container)
		{
			// Defaults: a Between range, both bounds taken as literal values, both literals empty,
			// and no attribute identifiers.
			_typeOfRange = new UndoAware<RangeType>(this, DEFAULT_TYPE_OF_RANGE, false);
			_useMinValue = new UndoAware<bool>(this, DEFAULT_USE_MIN_VALUE, false);
			_useMaxValue = new UndoAware<bool>(this, DEFAULT_USE_MAX_VALUE, false);
			_minValue = new UndoAware<string>(this, DEFAULT_MIN_VALUE, false);
			_maxValue = new UndoAware<string>(this, DEFAULT_MAX_VALUE, false);
			_minAttributeId = new UndoAware<AttributeIdentifier>(this, default(AttributeIdentifier), false);
			_maxAttributeId = new UndoAware<AttributeIdentifier>(this, default(AttributeIdentifier), false);
		}
		
		[ModelProperty("TypeOfRange", RetentionType.Full, SdkName="typeOfRange")]
		public RangeType TypeOfRange
		{
			get
			{
				return _typeOfRange.Value;
			}
			set
			{
				_typeOfRange.Value = value;
			}
		}
		
		[ModelProperty("UseMinValue", RetentionType.Full, SdkName="useMinValue")]
		public bool UseMinValue
		{
			get
			{
				return _useMinValue.Value;
			}
			set
			{
				_useMinValue.Value = value;
			}
		}
		
		[ModelProperty("UseMaxValue", RetentionType.Full, SdkName="useMaxValue")]
		public bool UseMaxValue
		{
			get
			{
				return _useMaxValue.Value;
			}
			set
			{
				_useMaxValue.Value = value;
			}
		}
		
		[ModelProperty("MinValue", RetentionType.Full, SdkName="minValue")]
		public string MinValue
		{
			get
			{
				return _minValue.Value;
			}
			set
			{
				_minValue.Value = value;
			}
		}
		
		[ModelProperty("MaxValue", RetentionType.Full, SdkName="maxValue")]
		public string MaxValue
		{
			get
			{
				return _maxValue.Value;
			}
			set
			{
				_maxValue.Value = value;
			}
		}
		
		[ModelProperty("MinAttribute", RetentionType.Full, SdkName="minAttribute", Optional=true)]
		public AttributeIdentifier MinAttributeId
		{
			get
			{
				return _minAttributeId.Value;
			}
			set
			{
				_minAttributeId.Value = value;
			}
		}
		
		[ModelProperty("MaxAttribute", RetentionType.Full, SdkName="maxAttribute", Optional=true)]
		public AttributeIdentifier MaxAttributeId
		{
			get
			{
				return _maxAttributeId.Value;
			}
			set
			{
				_maxAttributeId.Value = value;
			}
		}
		
		/// <summary>
		/// Both identifiers are reported even when the matching use flag is true or the range type
		/// ignores that bound.
		/// </summary>
		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, MinAttributeId, "Min attribute");
			addUsage(this, MaxAttributeId, "Max attribute");
		}
		
		public override string GetHelpPageName() => "validation-rules";
	}
}
