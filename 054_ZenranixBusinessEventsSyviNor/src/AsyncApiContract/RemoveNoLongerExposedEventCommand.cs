/*
 * Builds the warning text for removing an event that an imported AsyncAPI document no longer
 * allows, passing all constructor arguments straight to the base command.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiContract
{
    public class RemoveNoLongerExposedEventCommand : RemoveEventCommand
    {
        public RemoveNoLongerExposedEventCommand(IBusinessEventService service, IServiceOperation operation, IEntity entity) : base(service, operation, entity)
        {
        }

        public override string FormatWarningMessageLine()
        {
            // The event and entity names come from base class members; when entity is null, the ?.
            // yields null and interpolation leaves that name blank rather than throwing.
            return $"The AsyncAPI document no longer allows the implementation of The event {eventName}, importing this document will delete it's implementation along with the entity {entity?.Name}.";
        }
    }
}
