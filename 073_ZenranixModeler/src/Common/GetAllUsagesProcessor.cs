/*
 * Records each usage it receives as a Usage in a thread-safe bag, dropping null identifiers and,
 * unless enabled at construction, usages marked as inferred.
 */
namespace Zenranix.Modeler.Common;

using System;
using System.Collections.Concurrent;

internal class GetAllUsagesProcessor : IUsagesProcessor
{
    public ConcurrentBag<Usage> Results { get; } = [];

    private readonly bool includeInferredUsages;

    public GetAllUsagesProcessor(bool includeInferredUsages)
    {
        this.includeInferredUsages = includeInferredUsages;
    }

    public void Process(IDocumentObject origin, IIdentifier identifier, string propertyName, Func<string> getPropertyName = null, Func<bool> getNeedsModuleRoles = null, bool isRelevantToUser = true, bool isInferredUsage = false)
    {
        if (identifier == null)
        {
            return;
        }

        if (isInferredUsage && !this.includeInferredUsages)
        {
            return;
        }

        // The property name stays lazy: the caller's callback is used if given, otherwise one that
        // returns the fixed propertyName. The module-roles callback, by contrast, is invoked right
        // away, and no callback means false.
        Results.Add(new Usage(origin, identifier, getPropertyName ?? delegate
        {
            return propertyName;
        }).NeedsModuleRoles(getNeedsModuleRoles?.Invoke() ?? false).RelevantToUser(isRelevantToUser));
    }
}
