/*
 * Gives four re-import commands their constructors. The three attribute commands pass the new
 * definition's Name, the event name and the entity to their base and keep the whole definition;
 * RemoveEventCommand passes the operation's MessageName and the entity and keeps the service and
 * the operation.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiContract
{
    // The constructors of the partial re-import commands in ReImport.cs, in the form ReImport calls them.

    public partial class ChangeAttributeTypeCommand
    {
        /// <summary>
        /// newDefinition must not be null: its Name is read for the base constructor call, before
        /// this body runs.
        /// </summary>
        public ChangeAttributeTypeCommand(AttributeDefinitionModel newDefinition, string eventName, IEntity entity)
            : base(newDefinition.Name, eventName, entity)
        {
            this.newDefinition = newDefinition;
        }
    }

    public partial class ChangeAttributeStringLengthCommand
    {
        public ChangeAttributeStringLengthCommand(AttributeDefinitionModel newDefinition, string eventName, IEntity entity)
            : base(newDefinition.Name, eventName, entity)
        {
            this.newDefinition = newDefinition;
        }
    }

    public partial class AddAttributeCommand
    {
        public AddAttributeCommand(AttributeDefinitionModel newDefinition, string eventName, IEntity entity)
            : base(newDefinition.Name, eventName, entity)
        {
            this.newDefinition = newDefinition;
        }
    }

    public partial class RemoveEventCommand
    {
        /// <summary>
        /// operationImplementation must not be null, as its MessageName is read for the base call;
        /// businessEventService is stored without a check.
        /// </summary>
        public RemoveEventCommand(IBusinessEventService businessEventService, IServiceOperation operationImplementation, IEntity entity)
            : base(operationImplementation.MessageName, entity)
        {
            this.businessEventService = businessEventService;
            this.operationImplementation = operationImplementation;
        }
    }
}
