/*
 * Keeps the enumeration values stored on business event message attributes in line with the
 * enumeration documents those attributes refer to. StoreEnumerationSnapshot copies the current
 * value names of an enumeration into a new attribute enumeration definition. GetOutOfSyncEnums
 * compares, for each enumeration-typed attribute, the document's value names with that stored
 * snapshot and yields one OutOfSyncEnum per difference. Each entry carries a description, two
 * alternative fix texts and the actions that apply them. The actions capture the attribute and the
 * enumeration document and change nothing until they are invoked later with a model.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using IModel = Zenranix.StudioPro.ExtensionsAPI.Model.IModel;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension
{
    public static class SyncEnums
    {
        public static void StoreEnumerationSnapshot(IModel model, IMessageAttribute attribute, Zenranix.StudioPro.ExtensionsAPI.Model.Enumerations.IEnumeration selectEnumResult)
        {
            // A fresh definition replaces whatever was on the attribute instead of merging with
            // it, and only value names are stored, not captions.
            var enumDef = model.Create<IAttributeEnumeration>();
            foreach (var value in selectEnumResult.GetValues())
            {
                var enumDefItem = model.Create<IAttributeEnumerationItem>();
                enumDefItem.Value = value.Name;
                enumDef.AddItem(enumDefItem);
            }
            attribute.EnumerationDefinition = enumDef;
        }
        public static List<OutOfSyncEnum> GetOutOfSyncEnums(IEnumerable<IMessage> eventDefinitions)
        {
            // Keys are the messages themselves, so a repeated message in the input makes
            // ToDictionary throw; each value is a lazy filter that is evaluated in the loop below.
            var eventsWithOutOfSyncEnums = eventDefinitions.ToDictionary(i => i, i => i.GetAttributes().Where(attribute => attribute.AttributeType is IEnumerationAttributeType));
            var outOfSyncEnums = new List<OutOfSyncEnum>();
            foreach (var eventWithOutOfSyncEnum in eventsWithOutOfSyncEnums)
            {
                foreach (var messageAttribute in eventWithOutOfSyncEnum.Value)
                {
                    if (messageAttribute.AttributeType is not IEnumerationAttributeType enumerationAttributeType)
                    {
                        // Should not occur, because of the filter in retrieving eventsWithOutOfSyncEnums
                        throw new BusinessEventsExtensionException("Wrong attribute type provided for out of sync enumeration check");
                    }
                    var enumerationDocument = enumerationAttributeType.Enumeration.Resolve();
                    // Attributes whose enumeration does not resolve, or that have no stored
                    // definition, are skipped and produce no entries.
                    if (enumerationDocument != null && messageAttribute.EnumerationDefinition != null)
                    {
                        // Values are compared by exact string equality: an enumeration with A, B,
                        // C against a definition with A, C, D yields one entry for B, which the
                        // definition lacks, and one for D, which the enumeration lacks.
                        var documentValues = enumerationDocument.GetValues().Select(i => i.Name);
                        var definitionValues = messageAttribute.EnumerationDefinition.GetItems().Select(i => i.Value);

                        // For a value that exists only in the enumeration, the first fix adds it
                        // to the attribute definition and the second removes it from the
                        // enumeration.
                        foreach (var enumValue in documentValues.Where(i => !definitionValues.Any(k => k == i)))
                        {
                            outOfSyncEnums.Add(new OutOfSyncEnum(
                                $"The enumeration value '{enumValue}' is not defined in the business event attribute definition",
                                $"Add enumeration value '{enumValue}' to the business event attribute definition",
                                (model) =>
                                {
                                    var attributeEnumerationItem = model.Create<IAttributeEnumerationItem>();
                                    attributeEnumerationItem.Value = enumValue;
                                    messageAttribute.EnumerationDefinition.AddItem(attributeEnumerationItem);
                                },
                                $"Remove the enumeration value '{enumValue}' from the enumeration",
                                (_) =>
                                {
                                    // The value is looked up again by name when the action runs,
                                    // and First throws if it no longer exists by then.
                                    enumerationDocument.RemoveValue(enumerationDocument.GetValues().First(i => i.Name == enumValue));
                                },
                                eventWithOutOfSyncEnum.Key,
                                messageAttribute
                            ));
                        }

                        // For a value that exists only in the definition, the first fix removes
                        // the definition item and the second recreates the enumeration value.
                        foreach (var enumValue in definitionValues.Where(i => !documentValues.Any(k => k == i)))
                        {
                            outOfSyncEnums.Add(new OutOfSyncEnum(
                                $"The enumeration value '{enumValue}' got removed from the enumeration but is still defined in the business event attribute definition",
                                $"Remove enumeration value '{enumValue}' from the business event attribute definition",
                                (_) =>
                                {
                                    // As above, First throws if the item is gone by the time the
                                    // action runs.
                                    var itemToRemove = messageAttribute.EnumerationDefinition.GetItems().First(i => i.Value == enumValue);
                                    messageAttribute.EnumerationDefinition.RemoveItem(itemToRemove);
                                },
                                $"Add the enumeration value '{enumValue}' to the enumeration",
                                (model) =>
                                {
                                    // The recreated value gets its name plus an en_US caption with
                                    // the same text, so "Pending" is captioned "Pending".
                                    var enumerationValue = model.Create<Zenranix.StudioPro.ExtensionsAPI.Model.Enumerations.IEnumerationValue>();
                                    enumerationValue.Name = enumValue;

                                    var enumerationText = model.Create<Zenranix.StudioPro.ExtensionsAPI.Model.Texts.IText>();
                                    enumerationText.AddOrUpdateTranslation("en_US", enumValue);

                                    enumerationValue.Caption = enumerationText;

                                    enumerationDocument.AddValue(enumerationValue);
                                },
                                eventWithOutOfSyncEnum.Key,
                                messageAttribute
                            ));
                        }
                    }
                }

            }

            // The list is empty when no message has enumeration attributes or when every compared
            // attribute matches.
            return outOfSyncEnums;
        }
    }
}
