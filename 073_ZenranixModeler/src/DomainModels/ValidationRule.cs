/*
 * Attaches one validation rule to an attribute of its containing entity. It holds an undo-aware
 * attribute identifier, a translatable error message Text and a RuleInfo that carries the kind of
 * rule. Check validates the attribute link and the message, then delegates to the RuleInfo. Usages
 * report the attribute identifier, and text collection reports the message.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.DomainModels
{
	[SelectableElement]
	[ModelClass("DomainModels", "ValidationRule", SdkName="DomainModels$ValidationRule")]
	public sealed class ValidationRule : DocumentObject<IEntity>, IHasUsages, IHasTexts
	{
		private readonly UndoAware<AttributeIdentifier> _attributeId;
		
		private readonly UndoAware<Text> _errorMessageText;
		
		private readonly UndoAware<RuleInfo> _ruleInfo;
		
		/// <summary>
		/// Uses the attribute's own container as the entity, so the rule lives on the entity that
		/// declares the attribute.
		/// </summary>
		public ValidationRule(Attr attr) : this(attr.Container, attr.Identifier)
		{
		}
		
		public string ErrorMessage
		{
			get
			{
				return ErrorMessageText.CurrentText;
			}
			set
			{
				ErrorMessageText.CurrentText = value;
			}
		}
		
		[UIContainer]
		public IEntity UIContainer
		{
			get
			{
				return Container;
			}
		}
		
		internal void Check(IProblems problems)
		{
			var localAttribute = this.AttributeId.Resolve<IAttr>(this);
			// The attribute may be declared on the entity or inherited from it; CE0158 covers an
			// identifier that matches neither.
			if (Container.GetAttributes(includeInherited: true).All(a => a != localAttribute))
				problems.AddError(ProblemDescriptions.CE0158__ATTRIBUTE_NOT_ATTRIBUTE_OF_ENTITY_OR_GENERALIZATION(AttributeId.Name, Container.Name)).At(this);
			if (localAttribute.IsCalculated)
				problems.AddError(ProblemDescriptions.CE0159__CALCULATED_ATTRIBUTES_CANNOT_HAVE_VALIDATION_RULES).At(this);
			// An empty message only yields a warning, which names the attribute by type and name.
			ErrorMessageText.WarningIfEmpty(problems, this, "Error message", "Empty validation rule error message of {0}", Description.TypeAndName(localAttribute));
			// Kind-specific checks run last, for whichever RuleInfo is currently set.
			RuleInfo.Check(problems);
		}
		
		
		/// <summary>
		/// Both this constructor and the setter reject a null attribute identifier. A new rule
		/// starts with an empty Text and a RequiredRuleInfo, each created with this rule as owner.
		/// </summary>
		private ValidationRule(IEntity container, [NotNull] AttributeIdentifier attributeId) : base(container)
		{
			if (attributeId == null)
				throw new ArgumentNullException("attributeId");
			_attributeId = new UndoAware<AttributeIdentifier>(this, attributeId, false);
			_errorMessageText = new UndoAware<Text>(this, new Text(this), false);
			_ruleInfo = new UndoAware<RuleInfo>(this, new RequiredRuleInfo(this), false);
		}
		
		/// <summary>
		/// Gives the private constructor a fixed, non-null identifier so its null check passes when
		/// only the entity is known.
		/// </summary>
		[UsedImplicitly]
		public ValidationRule(IEntity container) : this(container, AttributeIdentifier.FromString("dummy.dummy.attribute"))
		{
		}
		
		[ModelProperty("Attribute", RetentionType.Full, SdkName="attribute")]
		public AttributeIdentifier AttributeId
		{
			get
			{
				return _attributeId.Value;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				_attributeId.Value = value;
			}
		}
		
		[ModelProperty("Message", RetentionType.Full, SdkName="errorMessage")]
		public Text ErrorMessageText
		{
			get
			{
				return _errorMessageText.Value;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				_errorMessageText.Value = value;
				// After the value is stored, the new Text's Container is pointed at this rule;
				// RuleInfo below does the same.
				value.Container = this;
			}
		}
		
		[ModelProperty("RuleInfo", RetentionType.Full, SdkName="ruleInfo")]
		public RuleInfo RuleInfo
		{
			get
			{
				return _ruleInfo.Value;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				_ruleInfo.Value = value;
				value.Container = this;
			}
		}
		
		public void CollectUsages(AddUsageCallback addUsage)
		{
			addUsage(this, AttributeId, "Attribute");
		}
		
		public void CollectTexts(TextOccurrences occurrences)
		{
			if (ErrorMessageText != null)
				occurrences.AddOccurrence(this, ErrorMessageText);
		}
		
		public override string GetHelpPageName() => "validation-rules";
	}
}
