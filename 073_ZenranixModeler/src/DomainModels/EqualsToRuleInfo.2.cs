/*
 * Describes an "equal to" validation rule whose target is either a literal string or another
 * attribute, and UseValue chooses between them. Each setting lives in an UndoAware field created
 * against this object, and the public properties read and write through those holders.
 * RuleAsString builds the text shown for the rule. Check type-checks the literal against the
 * validated attribute, and CollectUsages reports the compared attribute as a usage.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "EqualsToRuleInfo", SdkName = "DomainModels$EqualsToRuleInfo")]
	public sealed class EqualsToRuleInfo : RuleInfo, IHasUsages
	{
		public const bool DEFAULT_USE_VALUE = true;
		public const string DEFAULT_EQUALS_TO_VALUE = "";

		private readonly UndoAware<bool> _useValue;
		private readonly UndoAware<string> _equalsToValue;
		private readonly UndoAware<AttributeIdentifier> _equalsToAttributeId;

		public override string Name
		{
			get { return "Equals"; }
		}

		public IAttr EqualsToAttribute
		{
			get { return IdentifierUtil.Resolve(EqualsToAttributeId, this); }
			// The setter stores only the identifier, and the getter resolves it back to an
			// attribute relative to this rule on every read.
			set { EqualsToAttributeId = value.Apply(v => v.Identifier); }
		}

		public override string RuleAsString
		{
			get
			{
				// With UseValue true and value "5" this gives "Equal to 5"; with UseValue false
				// and no identifier set it gives "Equal to ?".
				var attribute = EqualsToAttributeId != null ? EqualsToAttributeId.Name : "?";
				return "Equal to " + (UseValue ? EqualsToValue : attribute);
			}
		}

		public override void Check(IProblems problems)
		{
			var attribute = IdentifierUtil.Resolve(Container.AttributeId, this);
			// The attribute resolved here is the one the owning validation rule applies to, and
			// only a literal value is checked against its type.
			var constraintType = Result.CheckIf(UseValue, () => attribute.Type.CheckValue(EqualsToValue));
			problems.AddErrorIfFailed(constraintType).At(this);
		}

		public EqualsToRuleInfo(ValidationRule container)
			: base(container)
		{
			_useValue = new UndoAware<bool>(this, DEFAULT_USE_VALUE);
			_equalsToValue = new UndoAware<string>(this, DEFAULT_EQUALS_TO_VALUE);
			_equalsToAttributeId = new UndoAware<AttributeIdentifier>(this, null);
		}

		[ModelProperty("UseValue", RetentionType.S3Sync, SdkName = "useValue")]
		public bool UseValue
		{
			get { return _useValue.Value; }
			set { _useValue.Value = value; }
		}

		[ModelProperty("Value", RetentionType.S3Sync, SdkName = "equalsToValue")]
		public string EqualsToValue
		{
			get { return _equalsToValue.Value; }
			set { _equalsToValue.Value = value; }
		}

		[ModelProperty("EqualsToAttribute", RetentionType.S3Sync, SdkName = "equalsToAttribute", Optional = true)]
		public AttributeIdentifier EqualsToAttributeId
		{
			get { return _equalsToAttributeId.Value; }
			set { _equalsToAttributeId.Value = value; }
		}

		public void CollectUsages(UsagesInfo usages)
		{
			usages.AddUsage(this, EqualsToAttributeId, "Equals to attribute");
		}

		public override string GetHelpPageName()
		{
			return "validation-rules";
		}
	}
}
