/*
 * Manages the attributes of one business event message. It creates attributes with unique names,
 * checks a proposed attribute name, and gives an attribute an enumeration type chosen in a
 * document selector. The name check runs its steps in a fixed order and stops at the first
 * failure. The model and the dialog services are stored at construction and shared by every
 * method.
 */
namespace Zenranix.BusinessEvents.SyviNor.AsyncApiService.Service;

using System.Linq;
using StudioPro.ExtensionsAPI.Model;
using StudioPro.ExtensionsAPI.Model.BusinessEvents;
using StudioPro.ExtensionsAPI.Model.DomainModels;
using StudioPro.ExtensionsAPI.Model.Enumerations;
using StudioPro.ExtensionsAPI.UI.Services;
using EtoComponents;
using ZenranixBuildExtension;

internal class AttributeDefinitionController
{
    private readonly IModel model;
    private readonly IBusinessEventService businessEventService;
    private readonly ISelectorDialogService selectorService;
    private readonly IMessageBoxService messageBoxService;
    private readonly ICharValidations charValidations;
    private readonly IModelGenerator modelGenerator;

    public AttributeDefinitionController(IModel model, IBusinessEventService businessEventService, ISelectorDialogService selectorService, IMessageBoxService messageBoxService, ICharValidations charValidations, IModelGenerator modelGenerator)
    {
        this.model = model;
        this.businessEventService = businessEventService;
        this.selectorService = selectorService;
        this.messageBoxService = messageBoxService;
        this.charValidations = charValidations;
        this.modelGenerator = modelGenerator;
    }

    /// <summary>
    /// Uses the model passed in, not the stored one. The new attribute gets a name based on
    /// "Attribute" that is unique within the message, and it is added to the message before it is
    /// returned.
    /// </summary>
    public IMessageAttribute CreateNewAttribute(IModel model, IMessage message)
    {
        var newAttribute = model.Create<IMessageAttribute>();
        newAttribute.AttributeName = ZenranixBuildExtension.ModelGenerator.GetUniqueEventAttributeName("Attribute", message);
        message.AddAttribute(newAttribute);
        return newAttribute;
    }

    public bool ValidateAttributeName(string potentialNewAttributeName, IMessageAttribute attribute, IMessage message)
    {
        // Compares case-insensitively against the message's other attributes and skips the
        // attribute itself, so an attribute keeps its own name. With an existing "Amount",
        // renaming another attribute to "amount" counts as a duplicate.
        var isDuplicateAttribute = message.GetAttributes().Any(i => i != attribute && string.Equals(i.AttributeName, potentialNewAttributeName, StringComparison.CurrentCultureIgnoreCase));
        var messageEntity = modelGenerator.FindBusinessEventEntity(model, ZenranixBuildExtension.ModelGenerator.BusinessEventMethod.Publish);
        var eventEntity = modelGenerator.FindBusinessEventEntity(model, ZenranixBuildExtension.ModelGenerator.BusinessEventMethod.Consume);

        // These two checks use ordinal ==, so unlike the duplicate check they are case-sensitive
        // against the attribute names of the publish and consume entities.
        var conflictingAttribute = messageEntity.GetAttributes().Any(i => i.Name == potentialNewAttributeName);
        var conflictingInheritedAttribute = eventEntity.GetAttributes().Any(i => i.Name == potentialNewAttributeName);

        if (isDuplicateAttribute)
        {
            this.messageBoxService.ShowError($"The attribute name '{potentialNewAttributeName}' already exists in this event, please choose a different name.");
            return false;
        }

        if (conflictingAttribute || conflictingInheritedAttribute)
        {
            this.messageBoxService.ShowError($"The attribute name '{potentialNewAttributeName}' is a reserved name for business events, please choose a different name.");
            return false;
        }

        // Reached only after both name checks pass. This method shows no error of its own here and
        // only maps NotValid to false.
        if (this.charValidations.CheckAndWarnNotBlankStartsWithLetterAndContainsOnlyLettersDigitsAndUnderscores(potentialNewAttributeName, "The attribute name") ==
            Zenranix.BusinessEvents.SyviNor.EtoComponents.CharValidations.ValidationResult.NotValid)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Because AllowNone is false, only a real selection reaches SetSelectedEnum. A cancelled
    /// dialog or a null selection returns false and leaves the attribute unchanged.
    /// </summary>
    public async Task<bool> SelectEnum(IMessageAttribute attribute)
    {
        var options = new DocumentSelectorDialogOptions<IEnumeration>(this.businessEventService)
        {
            AllowNone = false
        };
        SelectorResult<IEnumeration> selectEnumResult = await this.selectorService.SelectDocumentAsync(options);

        if (selectEnumResult.IsCanceled || selectEnumResult.Selection == null)
        {
            return false;
        }

        this.SetSelectedEnum(attribute, selectEnumResult.Selection);
        return true;
    }

    public void SetSelectedEnum(IMessageAttribute attribute, IEnumeration selectEnumResult)
    {
        // Builds a new enumeration attribute type that points to the enumeration by qualified name
        // and replaces the attribute's type with it. The enumeration snapshot for the attribute is
        // stored only after that.
        var enumerationDataType = this.model.Create<IEnumerationAttributeType>();
        enumerationDataType.Enumeration = selectEnumResult.QualifiedName;
        attribute.AttributeType = enumerationDataType;
        SyncEnums.StoreEnumerationSnapshot(this.model, attribute, selectEnumResult);
    }
}
