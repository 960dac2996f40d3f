/*
 * Compares the AsyncAPI contract already stored on a business event service with a newly parsed
 * contract, and turns each difference into a command object. Each command can describe itself as a
 * warning line and can later change the model. GetBreakingChangesCommands checks compatibility by
 * service name and throws when it fails. It then asks GetReImportCommandsForEvent, a lazy
 * iterator, to compare the prefix, the channel and every entity attribute of each operation. The
 * resulting list feeds FormatWarning for the prompt text and ApplyChanges, which runs the commands
 * in list order. The command classes share the event name and entity through EntityCommand, and
 * attribute commands look up their attribute by name each time it is read.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing.AttributeTypeModels;
using Zenranix.BusinessEvents.SyviNor.AsyncApiContract;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiContract
{
    /// <summary>
    /// Exported to MEF as IReImport; the parser comes in through the importing constructor and is
    /// the only state the instance keeps.
    /// </summary>
    [Export(typeof(IReImport))]
    public class ReImport : IReImport
    {
        private readonly IParser parser;

        [ImportingConstructor]
        public ReImport(IParser parser)
        {
            this.parser = parser;
        }

        /// <summary>
        /// Parses the service's stored contract and compares only its service name with the new
        /// model's; no other part of the contracts is checked here. reason is set to an empty
        /// string first so that it is also assigned on the success path.
        /// </summary>
        public bool IsContractCompatibleForReImport(IBusinessEventService service, DefinitionModel newContractModel, out string reason)
        {
            // Check if the file is the same as the current document by comparing the service name.
            var currentModel = parser.GetDefinitionModelFromAsyncApiContract(service.Document);

            reason = string.Empty;

            // Plain string inequality, so names that differ only in case count as different
            // services.
            if (currentModel.ServiceName != newContractModel.ServiceName)
            {
                reason = $"The service name of the document you are trying to import is '{newContractModel.ServiceName}', "
                    + $"this is not equal to the current document service name '{currentModel.ServiceName}'.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the ordered command list for a re-import. An unlink command comes first when a
        /// source API is linked, then one group of commands per operation implementation, in the
        /// order the service returns them. Events that exist only in the new contract get no
        /// command here.
        /// </summary>
        public List<IReImportCommand> GetBreakingChangesCommands(IBusinessEventService service, DefinitionModel newDefinitionModel)
        {
            var reImportCommands = new List<IReImportCommand>();

            // Throws rather than returning an empty list, and the reason string is discarded, so a
            // caller that wants to show the reason has to call the compatibility check itself.
            if (!IsContractCompatibleForReImport(service, newDefinitionModel, out var reason))
            {
                throw new System.Exception("Document not compatible to re-import");
            }

            var events = newDefinitionModel.Events;

            if (service.SourceApi != null)
            {
                reImportCommands.Add(new UnlinkSourceApiCommand(service));
            }

            foreach (var operationImplementation in service.GetOperationImplementations())
            {
                // An implementation is matched to the first new event whose unprefixed name equals
                // its message name, so a change of prefix alone still matches and is reported
                // later as a prefix command.
                var newEvent = events.FirstOrDefault(newEvent => operationImplementation.MessageName == newEvent.EventNameWithoutPrefix);
                if (newEvent is null)
                {
                    // The event has been removed
                    reImportCommands.Add(new RemoveEventCommand(service, operationImplementation, operationImplementation.Entity.Resolve()));
                    continue;
                }

                // && binds tighter than ||, so this reads as (publish and no longer publishable)
                // or (subscribe and no longer subscribable); an operation with any other value
                // never takes this branch.
                if (operationImplementation.Operation == "publish" && !newEvent.CanPublish
                    || operationImplementation.Operation == "subscribe" && !newEvent.CanSubscribe)
                {
                    reImportCommands.Add(new RemoveNoLongerExposedEventCommand(service, operationImplementation, operationImplementation.Entity.Resolve()));
                    continue;
                }

                // The current document is parsed again for every operation. currentEvent may be
                // null when the stored document lacks this event; GetReImportCommandsForEvent
                // then skips the prefix and channel comparisons.
                var currentEvent = parser.GetDefinitionModelFromAsyncApiContract(service.Document).Events
                    .FirstOrDefault(i => i.EventNameWithoutPrefix == operationImplementation.MessageName);

                // AddRange enumerates the lazy iterator here, so this operation's commands land in
                // the list right after the commands of earlier operations.
                reImportCommands.AddRange(GetReImportCommandsForEvent(operationImplementation, newEvent, currentEvent));
            }

            return reImportCommands;
        }

        /// <summary>
        /// Nothing runs until the result is enumerated. Prefix and channel commands come first.
        /// Then, for each existing entity attribute, it yields either a removal, or an optional
        /// documentation change followed by a type, string length or enum change (an enum can yield
        /// both a removal and an addition). Last comes an add command for each new attribute.
        /// </summary>
        public IEnumerable<IReImportCommand> GetReImportCommandsForEvent(IServiceOperation operationImplementation, EventDefinitionModel newEventOfSubscription, EventDefinitionModel currentEvent)
        {
            var messageName = operationImplementation.MessageName;

            if (currentEvent is not null)
            {
                // if event prefix changes, we will end up a new entity since the names are different
                var prefixInCurrentName = ZenranixBuildExtension.Utils.PrefixOfEventNameWithPrefix(currentEvent.EventName);
                var prefixInNewName = ZenranixBuildExtension.Utils.PrefixOfEventNameWithPrefix(newEventOfSubscription.EventName);
                if (prefixInNewName != prefixInCurrentName)
                {
                    yield return new ChangePrefixCommand(prefixInCurrentName, prefixInNewName, currentEvent.EventNameWithoutPrefix);
                }

                if (currentEvent.Channel != newEventOfSubscription.Channel)
                {
                    // The warning uses the implementation's message name, not the event's full
                    // prefixed name.
                    yield return new ChangeChannelCommand(messageName, currentEvent.Channel, newEventOfSubscription.Channel);
                }
            }

            // When the entity cannot be resolved, the iterator stops here after any prefix or
            // channel commands have been yielded, so no attribute commands are produced.
            var entity = operationImplementation.Entity.Resolve();
            if (entity is null)
                yield break;

            var currentAttributes = entity.GetAttributes();

            foreach (var attribute in currentAttributes)
            {
                var attributeName = attribute.Name;
                // Attributes are matched by exact name, so a renamed attribute shows up as one
                // removal plus one addition.
                var newAttribute = newEventOfSubscription.AttributeList.FirstOrDefault(i => i.Name == attributeName);
                if (newAttribute == null)
                {
                    yield return new RemoveAttributeCommand(attribute.Name, messageName, entity);

                    continue;
                }

                // Null on either side is treated as empty text, so null versus empty documentation
                // is not a change.
                var attributeDocumentation = attribute.Documentation ?? string.Empty;
                var newAttributeDocumentation = newAttribute.Type.Description ?? string.Empty;

                if (!string.Equals(attributeDocumentation, newAttributeDocumentation))
                {
                    yield return new ChangeAttributeDocumentationCommand(newAttribute.Type, attributeName, messageName, entity);
                }

                // True when the entity attribute's runtime type implements the interface type
                // recorded in the new model, that is, when the kind of attribute is unchanged.
                // When false, a type change is yielded and the length and enum checks are skipped
                // for this attribute.
                var typeChanged = attribute.Type.GetType().GetInterfaces().Contains(newAttribute.Type.Type);
                if (!typeChanged)
                {
                    yield return new ChangeAttributeTypeCommand(newAttribute, messageName, entity);
                    continue;
                }

                // Check for a change in string length
                if (attribute.Type is IStringAttributeType domainModelStringType && domainModelStringType.Length != ((StringTypeModel)newAttribute.Type).MaxLength && (((StringTypeModel)newAttribute.Type).MaxLength != null || domainModelStringType.Length != 0))
                {
                    yield return new ChangeAttributeStringLengthCommand(newAttribute, messageName, entity);
                }
                // Check for a change in enum values in the contract
                else if (attribute.Type is IEnumerationAttributeType)
                {
                    // Wraps the entity's own enumeration, so its values are what the model holds
                    // now, which may differ from both contracts.
                    var enumOnEntity = new EnumerationTypeModel(attribute.Type);
                    var enumInCurrentContract = currentEvent?.AttributeList.FirstOrDefault(i => i.Name == attributeName)?.Type as EnumerationTypeModel;
                    var enumValuesInNewContract = ((EnumerationTypeModel)newAttribute.Type).EnumValues.ToList();

                    var removedEnumValues = enumOnEntity.EnumValues
                        .Where(i => !enumValuesInNewContract.Contains(i))
                        .ToList();
                    if (removedEnumValues.Any())
                    {
                        // When the old contract also knew this enum, only values it contained are
                        // removed, and values that exist only on the entity are kept. Example:
                        // entity A, B, C, new contract A, old contract A, B gives a removal of B
                        // only. Without an old contract enum, every value missing from the new
                        // contract is removed.
                        if (enumInCurrentContract is not null)
                            removedEnumValues = removedEnumValues.Where(i => enumInCurrentContract.EnumValues.Contains(i)).ToList();

                        if (removedEnumValues.Any())
                        {
                            yield return new RemoveEnumValuesCommand(enumOnEntity, removedEnumValues, attributeName, messageName, entity);
                        }
                    }

                    // Values in the new contract that the entity enum lacks; this check runs even
                    // when removals were found.
                    var addedEnumValues = enumValuesInNewContract.Where(i => !enumOnEntity.EnumValues.Contains(i)).ToList();
                    if (addedEnumValues.Any())
                    {
                        yield return new AddEnumValuesCommand(enumOnEntity, addedEnumValues, attributeName, messageName, entity);
                    }
                }
            }

            // Deferred: evaluated when the loop below runs, against the attribute collection read
            // before the comparisons.
            var newAttributes = newEventOfSubscription.AttributeList.Where(i => !currentAttributes.Any(current => current.Name == i.Name));

            // Attribute has been added
            foreach (var attribute in newAttributes)
            {
                yield return new AddAttributeCommand(attribute, messageName, entity);
            }
        }

        /// <summary>
        /// Builds the confirmation prompt: a header, one bullet per command and a closing question,
        /// with blocks separated by two "\n\r" pairs. The header is plural only when there is more
        /// than one command, so a single command or an empty list gets the singular text.
        /// </summary>
        public string FormatWarning(List<IReImportCommand> reImportCommands)
        {
            // Calls FormatWarningMessageLine on every command, so this must run before
            // ApplyChanges for commands whose text reads the current attribute type.
            var changes = string.Join("\n\r\n\r", reImportCommands.Select(i => $"• {i.FormatWarningMessageLine()}"));

            var warningText = reImportCommands.Count > 1
                ? $"You're about to apply these {reImportCommands.Count} potentially breaking changes:"
                : $"You're about to apply this potentially breaking change:";

            var text = $"{warningText}" + "\n\r\n\r"
                + $"{changes}" + "\n\r\n\r"
                + $"Are you sure you want to import the document?";

            return text;
        }

        /// <summary>
        /// Runs each command against the model in list order. If a command throws, the remaining
        /// ones do not run and the earlier ones stay applied.
        /// </summary>
        public void ApplyChanges(IModel model, List<IReImportCommand> reImportCommands)
        {
            foreach (var reImportCommand in reImportCommands)
            {
                reImportCommand.Execute(model);
            }
        }
    }

    /// <summary>
    /// Base for commands tied to one event's entity; the entity may be null, which
    /// RemoveEventCommand allows for.
    /// </summary>
    public abstract class EntityCommand
    {
        protected readonly string eventName;
        protected readonly IEntity entity;

        protected EntityCommand(string eventName, IEntity entity)
        {
            this.eventName = eventName;
            this.entity = entity;
        }
    }

    public abstract class AttributeCommand : EntityCommand
    {
        protected readonly string attributeName;

        protected AttributeCommand(string attributeName, string eventName, IEntity entity)
                : base(eventName, entity)
        {
            this.attributeName = attributeName;
        }

        /// <summary>
        /// Looked up by name on every access and null when no attribute has that name. After
        /// RemoveAttributeCommand runs it returns null, and after a type change it reports the new
        /// type.
        /// </summary>
        public IAttribute Attribute => entity.GetAttributes().FirstOrDefault(i => i.Name == attributeName);
    }

    public partial class ChangeAttributeTypeCommand : AttributeCommand, IReImportCommand
    {
        private readonly AttributeDefinitionModel newDefinition;

        /// <summary>
        /// Replaces the attribute's type with one created in the entity's module from the new
        /// definition. After this the old type is gone, so the warning text shows the real old type
        /// only if it is formatted before execution.
        /// </summary>
        public void Execute(IModel model)
        {
            Attribute.Type = newDefinition.Type.CreateAttributeType(model,
                ModelGenerator.FindModuleForEntity(model, entity), newDefinition);
        }

        public string FormatWarningMessageLine()
        {
            var formattedOldType = AttributeParsing.AttributeTypeToString(Attribute.Type);
            var formattedNewType = newDefinition.Type.DisplayName;
            return $"The data type of the attribute {attributeName} of event {eventName} changed " +
                $"from {formattedOldType} to {formattedNewType}. " +
                $"After import old events may end up in the dead letter queue.";
        }
    }

    public partial class ChangeAttributeStringLengthCommand : AttributeCommand, IReImportCommand
    {
        private readonly AttributeDefinitionModel newDefinition;

        public void Execute(IModel model)
        {
            Attribute.Type = newDefinition.Type.CreateAttributeType(model,
                ModelGenerator.FindModuleForEntity(model, entity), newDefinition);
        }

        /// <summary>
        /// Shows 0 as unlimited, matching how an unlimited length is stored on the attribute.
        /// </summary>
        private static string LengthToString(int length)
        {
            return length == 0 ? "unlimited" : length.ToString();
        }

        // Internally, Studio Pro considers a attribute type with a length of 0 unlimited, this method
        // makes 0 be considered the highest value, so it can easily be compared with other lengths.
        private static int Length0IsUnlimited(int length)
        {
            return length == 0
                ? int.MaxValue
                : length;
        }

        /// <summary>
        /// The old length comes from the entity, and a null new MaxLength is read as 0, that is,
        /// unlimited. The dead letter note is added only when the new limit is tighter: 200 to 100
        /// or 0 to 100 warns, while 100 to unlimited does not.
        /// </summary>
        public string FormatWarningMessageLine()
        {
            var oldLength = ((IStringAttributeType)Attribute.Type).Length;
            var newLength = ((StringTypeModel)newDefinition.Type).MaxLength ?? 0;

            var text = $"The max length of the attribute {attributeName} of event {eventName} changed " +
                $"from {LengthToString(oldLength)} to {LengthToString(newLength)}.";

            if (Length0IsUnlimited(newLength) < Length0IsUnlimited(oldLength))
            {
                text += " After import old events may end up in the dead letter queue.";
            }

            return text;
        }
    }

    /// <summary>
    /// Holds the entity's enum wrapper and the values the new contract adds; the values are
    /// enumerated again when the command is executed or formatted.
    /// </summary>
    public class AddEnumValuesCommand : AttributeCommand, IReImportCommand
    {
        private readonly EnumerationTypeModel changingEnum;
        private readonly IEnumerable<string> values;

        public AddEnumValuesCommand(EnumerationTypeModel changingEnum, IEnumerable<string> addedValues, string attributeName, string eventName, IEntity entity)
            : base(attributeName, eventName, entity)
        {
            this.changingEnum = changingEnum;
            values = addedValues;
        }

        public void Execute(IModel model)
        {
            changingEnum.AddEnumValuesToEnumDocument(model, values);
        }

        public string FormatWarningMessageLine()
        {
            return $"The enumeration document '{changingEnum.EnumerationDocument.FullName}', " +
                $"which is used in the attribute {attributeName} of event {eventName}, " +
                $"will be updated with new values when importing.";
        }
    }

    /// <summary>
    /// Holds the entity's enum wrapper and the values to drop, already narrowed by the old contract
    /// in GetReImportCommandsForEvent.
    /// </summary>
    public class RemoveEnumValuesCommand : AttributeCommand, IReImportCommand
    {
        private readonly EnumerationTypeModel changingEnum;
        private readonly IEnumerable<string> values;

        public RemoveEnumValuesCommand(EnumerationTypeModel changingEnum, IEnumerable<string> removedValues, string attributeName, string eventName, IEntity entity)
            : base(attributeName, eventName, entity)
        {
            this.changingEnum = changingEnum;
            values = removedValues;
        }

        public void Execute(IModel model)
        {
            changingEnum.RemoveEnumValuesFromEnumDocument(values);
        }

        public string FormatWarningMessageLine()
        {
            return $"The enumeration document '{changingEnum.EnumerationDocument.FullName}', " +
                $"which is used in the attribute {attributeName} of event {eventName}, " +
                $"has values which will be removed when importing: {string.Join(", ", values)}. " +
                $"Old events may have unrecognized values.";
        }
    }

    /// <summary>
    /// Carries only a warning line; eventName is the message name passed in by
    /// GetReImportCommandsForEvent.
    /// </summary>
    public class ChangeChannelCommand : IReImportCommand
    {
        private readonly string eventName;
        private readonly string oldChannel;
        private readonly string newChannel;

        public ChangeChannelCommand(string eventName, string oldChannel, string newChannel)
        {
            this.eventName = eventName;
            this.oldChannel = oldChannel;
            this.newChannel = newChannel;
        }

        public void Execute(IModel model)
        {
            // No need to do anything here.
        }

        public string FormatWarningMessageLine()
        {
            return $"The channel of event {eventName} has changed from {oldChannel} " +
                $"to {newChannel}, when importing this document the channel for event {eventName} " +
                $"will be moved to the new channel.";
        }
    }

    public class RemoveAttributeCommand : AttributeCommand, IReImportCommand
    {
        public RemoveAttributeCommand(string attributeName, string eventName, IEntity entity)
            : base(attributeName, eventName, entity) { }

        public void Execute(IModel model)
        {
            // Removes whichever attribute carries the name at execution time.
            entity.RemoveAttribute(Attribute);
        }

        public string FormatWarningMessageLine()
        {
            return $"The attribute {attributeName} of event {eventName} was removed. When importing this " +
                $"document this attribute will be removed. This will also delete this attribute in the earlier received events.";
        }
    }

    public partial class AddAttributeCommand : AttributeCommand, IReImportCommand
    {
        private readonly AttributeDefinitionModel newDefinition;

        /// <summary>
        /// Adds an attribute built from the contract definition to the entity;
        /// GetReImportCommandsForEvent creates this command only after the entity has resolved.
        /// </summary>
        public void Execute(IModel model)
        {
            ZenranixBuildExtension.EntityGenerator.AddAttributeToEntity(model, entity, newDefinition);
        }

        public string FormatWarningMessageLine()
        {
            return $"The event {eventName} has a new attribute {attributeName}, " +
                $"this attribute will be added to the {entity.Name} entity " +
                $"with a default value of '{newDefinition.Type.DefaultValue}'. " +
                $"Note that this attribute will also be added to the existing entities.";
        }
    }

    public partial class RemoveEventCommand : EntityCommand, IReImportCommand
    {
        private readonly IBusinessEventService businessEventService;
        private readonly IServiceOperation operationImplementation;

        /// <summary>
        /// Deletes the entity from the domain model that contains it, when one is found, and then
        /// drops the operation implementation from the service whether or not the entity existed.
        /// </summary>
        public void Execute(IModel model)
        {
            if (entity != null)
            {
                var module = ZenranixBuildExtension.Utils.GetDomainModelOfEntity(model.Root, entity);
                module?.RemoveEntity(entity);
            }

            businessEventService.RemoveOperationImplementation(operationImplementation);
        }

        public virtual string FormatWarningMessageLine()
        {
            // entity?.Name leaves the entity name empty in the text when the entity did not
            // resolve.
            return $"The event {eventName} was removed from the AsyncAPI document, importing this document " +
                $"will delete it's implementation along with the entity {entity?.Name}.";
        }
    }
}
