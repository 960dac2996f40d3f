/*
 * Describes a range validation rule whose lower and upper bounds each come either from a literal
 * string or from another attribute, and TypeOfRange decides which bounds take part. RuleAsString
 * formats the active bounds, and Check type-checks only the literal bounds that the range type
 * uses. CollectUsages reports both bound attributes. All settings sit in UndoAware fields owned by
 * this object and are exposed through the model properties.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "RangeRuleInfo", SdkName = "DomainModels$RangeRuleInfo")]
	public sealed class RangeRuleInfo : RuleInfo, IHasUsages
	{
		/// <summary>
		/// A new rule is a Between range with literal bounds on both sides, and both literals start
		/// empty.
		/// </summary>
		public const RangeType DEFAULT_TYPE_OF_RANGE = RangeType.Between;
		public const bool DEFAULT_USE_MIN_VALUE = true;
		public const bool DEFAULT_USE_MAX_VALUE = true;
		public const string DEFAULT_MIN_VALUE = "";
		public const string DEFAULT_MAX_VALUE = "";

		private readonly UndoAware<RangeType> _typeOfRange;
		private readonly UndoAware<bool> _useMinValue;
		private readonly UndoAware<bool> _useMaxValue;
		private readonly UndoAware<string> _minValue;
		private readonly UndoAware<string> _maxValue;
		private readonly UndoAware<AttributeIdentifier> _minAttributeId;
		private readonly UndoAware<AttributeIdentifier> _maxAttributeId;

		public override string Name
		{
			get { return "Range"; }
		}

		public IAttr MinAttribute
		{
			get { return IdentifierUtil.Resolve(MinAttributeId, this); }
		}

		public IAttr MaxAttribute
		{
			get { return IdentifierUtil.Resolve(MaxAttributeId, this); }
		}

		public override string RuleAsString
		{
			get
			{
				// Each bound is computed even when the range type ignores it, so both attributes
				// may be resolved on every call.
				var min = UseMinValue ? MinValue : AttributeToString(MinAttribute);
				var max = UseMaxValue ? MaxValue : AttributeToString(MaxAttribute);
				// Between with literals 1 and 10 gives "Between 1 and 10 (inclusive)", while
				// SmallerThanOrEqualTo with an unset max attribute gives "Smaller than or equal to
				// ?".
				switch (TypeOfRange)
				{
					case RangeType.Between:
						return "Between " + min + " and " + max + " (inclusive)";
					case RangeType.GreaterThanOrEqualTo:
						return "Greater than or equal to " + min;
					case RangeType.SmallerThanOrEqualTo:
						return "Smaller than or equal to " + max;
					default:
						// Any RangeType value outside the three handled cases makes the text
						// unavailable by throwing.
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		private static string AttributeToString(INamedObject attribute)
		{
			// An attribute named Age is shown as 'Age' in quotes, and a missing one as a bare ?.
			return attribute == null ? "?" : "'" + attribute.Name + "'";
		}

		public override void Check(IProblems problems)
		{
			var attribute = IdentifierUtil.Resolve(Container.AttributeId, this);
			// Unlike RuleAsString, a range type outside these cases adds no problem here.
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

		private void CheckConstraintTypeValidity(IProblems problems, IAttr attribute, bool useValue, string constraintValue)
		{
			// When useValue is false the bound is an attribute, and no type check is made on the
			// literal.
			var constraintType = Result.CheckIf(useValue, () => attribute.Type.CheckValue(constraintValue));
			problems.AddErrorIfFailed(constraintType).At(this);
		}

		public RangeRuleInfo(ValidationRule container)
			: base(container)
		{
			_typeOfRange = new UndoAware<RangeType>(this, DEFAULT_TYPE_OF_RANGE);
			_useMinValue = new UndoAware<bool>(this, DEFAULT_USE_MIN_VALUE);
			_useMaxValue = new UndoAware<bool>(this, DEFAULT_USE_MAX_VALUE);
			_minValue = new UndoAware<string>(this, DEFAULT_MIN_VALUE);
			_maxValue = new UndoAware<string>(this, DEFAULT_MAX_VALUE);
			// Both bound attribute identifiers start unset, so RuleAsString shows ? for an
			// attribute bound until one is chosen.
			_minAttributeId = new UndoAware<AttributeIdentifier>(this, null);
			_maxAttributeId = new UndoAware<AttributeIdentifier>(this, null);
		}

		[ModelProperty("TypeOfRange", RetentionType.S3Sync, SdkName = "typeOfRange")]
		public RangeType TypeOfRange
		{
			get { return _typeOfRange.Value; }
			set { _typeOfRange.Value = value; }
		}

		[ModelProperty("UseMinValue", RetentionType.S3Sync, SdkName = "useMinValue")]
		public bool UseMinValue
		{
			get { return _useMinValue.Value; }
			set { _useMinValue.Value = value; }
		}

		[ModelProperty("UseMaxValue", RetentionType.S3Sync, SdkName = "useMaxValue")]
		public bool UseMaxValue
		{
			get { return _useMaxValue.Value; }
			set { _useMaxValue.Value = value; }
		}

		[ModelProperty("MinValue", RetentionType.S3Sync, SdkName = "minValue")]
		public string MinValue
		{
			get { return _minValue.Value; }
			set { _minValue.Value = value; }
		}

		[ModelProperty("MaxValue", RetentionType.S3Sync, SdkName = "maxValue")]
		public string MaxValue
		{
			get { return _maxValue.Value; }
			set { _maxValue.Value = value; }
		}

		[ModelProperty("MinAttribute", RetentionType.S3Sync, SdkName = "minAttribute", Optional = true)]
		public AttributeIdentifier MinAttributeId
		{
			get { return _minAttributeId.Value; }
			set { _minAttributeId.Value = value; }
		}

		[ModelProperty("MaxAttribute", RetentionType.S3Sync, SdkName = "maxAttribute", Optional = true)]
		public AttributeIdentifier MaxAttributeId
		{
			get { return _maxAttributeId.Value; }
			set { _maxAttributeId.Value = value; }
		}

		public void CollectUsages(UsagesInfo usages)
		{
			// Both identifiers are reported regardless of UseMinValue, UseMaxValue or the range
			// type.
			usages.AddUsage(this, MinAttributeId, "Min attribute");
			usages.AddUsage(this, MaxAttributeId, "Max attribute");
		}

		public override string GetHelpPageName()
		{
			return "validation-rules";
		}
	}
}
