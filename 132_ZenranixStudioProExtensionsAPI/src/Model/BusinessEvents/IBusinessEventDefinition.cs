/*
 * Describes a business-event service by its name, event name prefix, description and summary, plus
 * an ordered list of channels edited through Add, Remove and InsertChannel.
 */
using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents
{
    public interface IBusinessEventDefinition: IElement, IStructure
    {
        string ServiceName { get; set; }
        string EventNamePrefix { get; set; }
        string Description { get; set; }
        string Summary { get; set; }
        IReadOnlyList<IChannel> GetChannels();
        void AddChannel(IChannel channel);
        void RemoveChannel(IChannel channel);
        void InsertChannel(int index, IChannel channel);
    }
}
