namespace Zenranix.Modeler.Common;

using System;
using System.Collections.Concurrent;

/// <summary>
/// Collects all identifiers of a certain type that are used in a document object, skipping inferred usages.
/// </summary>
internal class GetIdentifiersOfTypeProcessor<T> : IUsagesProcessor where T : IIdentifier
{
    public ConcurrentBag<T> Results { get; } = [];

    public void Process(IDocumentObject origin, IIdentifier identifier, string propertyName = "", Func<string> getPropertyName = null, Func<bool> getNeedsModuleRoles = null, bool isRelevantToUser = false, bool isInferredUsage = false)
    {
        // The type test also rejects null identifiers.
        if (identifier is not T castedIdentifier)
        {
            return;
        }

        // Inferred usages are always skipped. No caller option changes this.
        if (isInferredUsage)
        {
            return;
        }

        Results.Add(castedIdentifier);
    }
}
