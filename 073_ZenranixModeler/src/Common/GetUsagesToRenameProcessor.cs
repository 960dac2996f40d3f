/*
 * Collects, in a thread-safe bag, the non-inferred usages that touch any identifier in a given
 * list of targets.
 */
namespace Zenranix.Modeler.Common;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

internal class GetUsagesToRenameProcessor : IUsagesProcessor
{
    public ConcurrentBag<Usage> Results { get; } = [];

    private readonly IList<IIdentifier> targetIdentifiers;

    public GetUsagesToRenameProcessor(IList<IIdentifier> targetIdentifiers)
    {
        this.targetIdentifiers = targetIdentifiers;
    }

    public void Process(IDocumentObject origin, IIdentifier identifier, string propertyName, Func<string> getPropertyName = null, Func<bool> getNeedsModuleRoles = null, bool isRelevantToUser = true, bool isInferredUsage = false)
    {
        if (identifier == null | isInferredUsage)
        {
            return;
        }

        // Testing the whole parent chain means a module target also catches usages of every
        // identifier beneath it. For example, with targets [Mod], a usage of Mod.Doc yields [Mod,
        // Mod.Doc] and matches.
        if (!identifier.GetAllIdentifiers().Intersect(this.targetIdentifiers).Any())
        {
            return;
        }

        Results.Add(new Usage(origin, identifier, getPropertyName ?? delegate
        {
            return propertyName;
        }));
    }
}
