/*
 * Channel of a business-event definition, with a name, a description and an ordered list of
 * messages edited through Add, Remove and InsertMessage.
 */
using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents
{
    public interface IChannel: IElement, IStructure
    {
        string ChannelName { get; set; }
        string Description { get; set; }
        IReadOnlyList<IMessage> GetMessages();
        void AddMessage(IMessage message);
        void RemoveMessage(IMessage message);
        void InsertMessage(int index, IMessage message);
    }
}
