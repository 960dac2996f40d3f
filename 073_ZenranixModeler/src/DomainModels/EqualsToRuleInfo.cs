/*
 * Equality validation rule whose comparison target is either a literal string or another
 * attribute, as chosen by UseValue. Its settings live in undo-aware fields. Both the summary text
 * and Check read UseValue to pick which side to use. CollectUsages reports the referenced
 * attribute identifier.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "EqualsToRuleInfo", SdkName="DomainModels$EqualsToRuleInfo")]
	public sealed class EqualsToRuleInfo : RuleInfo, IHasUsages
	{
		private readonly UndoAware<bool> _useValue;
		
		public const bool DEFAULT_USE_VALUE = true;
		
		private readonly UndoAware<string> _equalsToValue;
		
		public const string DEFAULT_EQUALS_TO_VALUE = "";
		
		private readonly UndoAware<AttributeIdentifier> _equalsToAttributeId;
		
		public override string Name
		{
			get
			{
				return "Equals";
			}
		}
		
		/// <summary>
		/// Only the identifier is stored. The getter resolves it against this object on every read,
		/// and the setter maps a given attribute to its identifier through ObjectUtil.Apply.
		/// </summary>
		public IAttr EqualsToAttribute
		{
			get
			{
				return IdentifierUtil.Resolve(EqualsToAttributeId, this);
			}
			set
			{
				EqualsToAttributeId = ObjectUtil.Apply(value, v => v.Identifier);
			}
		}
		
		public override string RuleAsString
		{
			get
			{
				// Example: with UseValue false and an attribute named Limit, the text is "Equal to
				// Limit". With UseValue true and EqualsToValue "5", it is "Equal to 5". A missing
				// identifier shows as "?".
				string s = EqualsToAttributeId != null ? EqualsToAttributeId.Name : "?";
				return "Equal to " + (UseValue ? this.EqualsToValue : s);
			}
		}
		
		public override void Check(IProblems problems)
		{
			// The validated attribute comes from the owning ValidationRule, and its type judges
			// whether EqualsToValue is acceptable. UseValue is passed to Result.CheckIf as the
			// condition, and the type check itself is deferred in a lambda.
			var attribute = Container.AttributeId.Resolve<IAttr>(this);
			var result = Result.CheckIf(this.UseValue, () => attribute.Type.CheckValueForValidationRule(this.EqualsToValue));
			ProblemsUtil.AddErrorIfFailed(problems, result).At(this);
		}
		
		public EqualsToRuleInfo(ValidationRule container) : base(container)
		{
			_useValue = new UndoAware<bool>(this, DEFAULT_USE_VALUE, false);
			_equalsToValue = new UndoAware<string>(this, DEFAULT_EQUALS_TO_VALUE, false);
			_equalsToAttributeId = new UndoAware<AttributeIdentifier>(this, default(AttributeIdentifier), false);
		}
		
		[ModelProperty("UseValue", RetentionType.Full, SdkName="useValue")]
		public bool UseValue
		{
			get
			{
				return _useValue.Value;
			}
			set
			{
				_useValue.Value = value;
			}
		}
		
		[ModelProperty("Value", RetentionType.Full, SdkName="equalsToValue")]
		public string EqualsToValue
		{
			get
			{
				return _equalsToValue.Value;
			}
			set
			{
				_equalsToValue.Value = value;
			}
		}
		
		[ModelProperty("EqualsToAttribute", RetentionType.Full, SdkName="equalsToAttribute", Optional=true)]
		public AttributeIdentifier EqualsToAttributeId
		{
			get
			{
				return _equalsToAttributeId.Value;
			}
			set
			{
				_equalsToAttributeId.Value = value;
			}
		}
		
		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, EqualsToAttributeId, "Equals to attribute");
		}
		
		public override string GetHelpPageName() => "validation-rules";
	}
}
