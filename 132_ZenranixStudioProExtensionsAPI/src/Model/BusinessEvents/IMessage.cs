/*
 * Message on a channel, with a name, a description, an ordered attribute list, and two flags
 * saying whether it can be published and whether it can be subscribed to.
 */
using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents
{
    public interface IMessage: IElement, IStructure
    {
        string MessageName { get; set; }
        string Description { get; set; }
        IReadOnlyList<IMessageAttribute> GetAttributes();
        void AddAttribute(IMessageAttribute attribute);
        void RemoveAttribute(IMessageAttribute attribute);
        void InsertAttribute(int index, IMessageAttribute attribute);
        bool CanPublish { get; set; }
        bool CanSubscribe { get; set; }
    }
}
