/*
 * Specializes OutOfSyncElement for enumeration mismatches and also keeps the message and message
 * attribute the mismatch concerns.
 */
using System;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension;

public class OutOfSyncEnum : OutOfSyncElement
{
    public IMessage Message { get; }
    public IMessageAttribute MessageAttribute { get; }

    /// <summary>
    /// Always passes true for the base canSyncToElement flag, and this constructor has no parameter
    /// to change it.
    /// </summary>
    public OutOfSyncEnum(string description, string desSyncToEventDefinition, Action<IModel> syncToEventDefinition, string descSyncToElement, Action<IModel> syncToElement, IMessage message, IMessageAttribute messageAttribute)
        : base(description, desSyncToEventDefinition, syncToEventDefinition, descSyncToElement, syncToElement, true)
    {
        Message = message;
        MessageAttribute = messageAttribute;
    }
}
