/*
 * Finds the usages of one target identifier, either direct or through any identifier nested inside
 * it, and stores them in a thread-safe bag. Process drops null identifiers and, unless enabled,
 * inferred usages, then hands off to ProcessUsage, which applies the relevance filter and the
 * containment test.
 */
namespace Zenranix.Modeler.Common;

using System;
using System.Collections.Concurrent;
using System.Linq;

internal class GetUsagesOfProcessor : IUsagesProcessor
{
    private readonly IIdentifier targetIdentifier;
    private readonly bool onlyRelevantReferences;
    private readonly bool includeInferredUsages;

    /// <summary>
    /// Overload that takes the target object and uses only its identifier.
    /// </summary>
    public GetUsagesOfProcessor(IIdentifiable target, bool onlyRelevantReferences, bool includeInferredUsages) : this(target.Identifier, onlyRelevantReferences, includeInferredUsages)
    {
    }

    public ConcurrentBag<Usage> Results { get; } = [];

    public GetUsagesOfProcessor(IIdentifier targetIdentifier, bool onlyRelevantReferences, bool includeInferredUsages)
    {
        this.targetIdentifier = targetIdentifier;
        this.onlyRelevantReferences = onlyRelevantReferences;
        this.includeInferredUsages = includeInferredUsages;
    }

    public void Process(IDocumentObject origin, IIdentifier identifier, string propertyName, Func<string> getPropertyName = null, Func<bool> getNeedsModuleRoles = null, bool isRelevantToUser = true, bool isInferredUsage = false)
    {
        if (identifier == null)
        {
            return;
        }

        // Inferred usages pass only when includeInferredUsages is set; non-inferred ones always go
        // on.
        if (!isInferredUsage || this.includeInferredUsages)
        {
            // The fixed property name is wrapped in a delegate so that ProcessUsage and Usage
            // always receive a callback.
            ProcessUsage(origin, identifier, getPropertyName ?? delegate { return propertyName; }, isRelevantToUser);
        }
    }

    private void ProcessUsage(IDocumentObject origin, IIdentifier identifier, Func<string> getPropertyName, bool isRelevantToUser)
    {
        // In relevant-only mode a usage must be relevant to the user and must name exactly the
        // target. This excludes usages of nested identifiers, such as a document inside a target
        // module.
        if (this.onlyRelevantReferences)
        {
            if (!isRelevantToUser)
            {
                return;
            }

            if (!identifier.Equals(this.targetIdentifier))
            {
                return;
            }
        }

        // Otherwise any identifier whose chain includes the target counts. With target module Mod,
        // a usage of Mod.Doc yields Mod then Mod.Doc, so it is kept.
        if (!identifier.GetAllIdentifiers().Contains(this.targetIdentifier))
        {
            return;
        }

        Results.Add(new Usage(origin, identifier, getPropertyName));
    }
}
