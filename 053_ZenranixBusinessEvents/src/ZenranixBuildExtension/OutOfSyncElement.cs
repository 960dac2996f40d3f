/*
 * Pairs a mismatch between an event definition and a model element with one model-editing callback
 * per sync direction and descriptive text for each. A caller can show the descriptions, then run
 * whichever direction is chosen.
 */
using System;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension;

public class OutOfSyncElement
{
    private readonly Action<IModel> syncToEventDefinition;
    private readonly Action<IModel> syncToElement;
    public string Description { get; }
    public string DescriptionSyncToEventDefinition { get; }
    public string DescriptionSyncToElement { get; }

    /// <summary>
    /// Stored at construction; neither sync method consults it.
    /// </summary>
    public bool CanSyncToElement { get; }

    /// <summary>
    /// Runs the delegate passed as syncToElement, not the one stored for the event-definition
    /// direction.
    /// </summary>
    public void SyncEventDefinitionToElement(IModel model)
    {
        syncToElement(model);
    }

    public void SyncElementToEventDefinition(IModel model)
    {
        syncToEventDefinition(model);
    }

    public OutOfSyncElement(string description, string descSyncToEventDefinition, Action<IModel> syncToEventDefinition, string descSyncToElement, Action<IModel> syncToElement, bool canSyncToElement)
    {
        Description = description;
        DescriptionSyncToEventDefinition = descSyncToEventDefinition;
        DescriptionSyncToElement = descSyncToElement;
        this.syncToEventDefinition = syncToEventDefinition;
        this.syncToElement = syncToElement;
        CanSyncToElement = canSyncToElement;
    }
}
