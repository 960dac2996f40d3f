/*
 * Specializes OutOfSyncElement for entity mismatches and forwards every argument unchanged;
 * syncing toward the entity is allowed unless false is passed.
 */
using System;
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension;

public class OutOfSyncEntity : OutOfSyncElement
{
    public OutOfSyncEntity(string description, string desSyncToEventDefinition, Action<IModel> syncToEventDefinition, string descSyncToElement, Action<IModel> syncToElement,  bool canSyncToEntity = true)
        : base(description, desSyncToEventDefinition, syncToEventDefinition, descSyncToElement, syncToElement, canSyncToEntity)
    {
    }
}
