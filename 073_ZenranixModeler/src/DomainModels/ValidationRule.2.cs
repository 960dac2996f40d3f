/*
 * A validation rule owned by an entity: it names one attribute by identifier and carries an error
 * message as a Text and a RuleInfo describing the check. Its three values live in UndoAware
 * holders, and the setters for the message and rule info also reparent the new object to this
 * rule. Check validates the rule against its entity, while CollectUsages and CollectTexts report
 * the attribute and the message.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels;

[SelectableElement]
[ModelClass("DomainModels", "ValidationRule", SdkName = "DomainModels$ValidationRule")]
public sealed class ValidationRule : DocumentObject<IEntity>, IHasUsages, IHasTexts
{
  private readonly UndoAware<AttributeIdentifier> _attributeId;
  private readonly UndoAware<Text> _errorMessageText;
  private readonly UndoAware<RuleInfo> _ruleInfo;

  /// <summary>
  /// Takes the owning entity from the attribute's container and the identifier from the attribute
  /// itself.
  /// </summary>
  public ValidationRule(Attr attr)
    : this(attr.Container, attr.Identifier)
  {
  }

  /// <summary>
  /// Reads and writes CurrentText of ErrorMessageText, so it relies on that Text being set, which
  /// the constructor ensures.
  /// </summary>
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
    IAttr attribute = IdentifierUtil.Resolve<IAttr>(AttributeId, this);
    // Errors are added if the attribute is not among those returned by the entity's GetAttributes
    // call or if it is calculated. An empty message only gives a warning, and the rule info then
    // runs its own check.
    if (Enumerable.All(Container.GetAttributes(true, true, false), a => (a != attribute)))
      problems.AddError(ProblemDescriptions.CE0158__ATTRIBUTE_NOT_ATTRIBUTE_OF_ENTITY_OR_GENERALIZATION(AttributeId.Name, Container.Name)).At(this);
    if (attribute.IsCalculated)
      problems.AddError(ProblemDescriptions.CE0159__CALCULATED_ATTRIBUTES_CANNOT_HAVE_VALIDATION_RULES).At(this);
    ErrorMessageText.WarningIfEmpty(problems, this, "Error message", "Empty validation rule error message of {0}", (object) Description.TypeAndName(attribute));
    RuleInfo.Check(problems);
  }

  private ValidationRule(IEntity container, [NotNull] AttributeIdentifier attributeId)
    : base(container)
  {
    if (attributeId == null)
      throw new System.ArgumentNullException("attributeId");
    // The message starts empty and the rule info starts as a RequiredRuleInfo, both created with
    // this rule as container.
    _attributeId = new UndoAware<AttributeIdentifier>(this, attributeId);
    _errorMessageText = new UndoAware<Text>(this, new Text(this, ""));
    _ruleInfo = new UndoAware<RuleInfo>(this, new RequiredRuleInfo(this));
  }

  /// <summary>
  /// The placeholder identifier keeps AttributeId non-null.
  /// </summary>
  [UsedImplicitly]
  public ValidationRule(IEntity container)
    : this(container, AttributeIdentifier.FromString("dummy.dummy.attribute"))
  {
  }

  [ModelProperty("Attribute", RetentionType.Embed, SdkName = "attribute")]
  public AttributeIdentifier AttributeId
  {
    get
    {
      return _attributeId.Value;
    }
    set
    {
      if (value == null)
        throw new System.ArgumentNullException("value");
      _attributeId.Value = value;
    }
  }

  [ModelProperty("Message", RetentionType.Embed, SdkName = "errorMessage")]
  public Text ErrorMessageText
  {
    get
    {
      return _errorMessageText.Value;
    }
    set
    {
      if (value == null)
        throw new System.ArgumentNullException("value");
      // Rejects null and points the new Text's container at this rule, so ownership follows the
      // assignment.
      _errorMessageText.Value = value;
      value.Container = this;
    }
  }

  [ModelProperty("RuleInfo", RetentionType.Embed, SdkName = "ruleInfo")]
  public RuleInfo RuleInfo
  {
    get
    {
      return _ruleInfo.Value;
    }
    set
    {
      if (value == null)
        throw new System.ArgumentNullException("value");
      _ruleInfo.Value = value;
      value.Container = this;
    }
  }

  public void CollectUsages(UsagesInfo usages)
  {
    usages.AddUsage(this, AttributeId, "Attribute");
  }

  public void CollectTexts(TextOccurrences occurrences)
  {
    if (ErrorMessageText != null)
      occurrences.AddOccurrence(this, ErrorMessageText);
  }

  public override string GetHelpPageName()
  {
    return "validation-rules";
  }
}
