/*
 * Groups a given set of identifiables by their identifier, pairing each group with a used flag
 * that starts false. Process sets that flag whenever it receives a usage of that identifier that
 * passes its filters. Subclasses read the dictionary afterwards to decide what Results yields, so
 * Results only reflects the Process calls that came before it.
 */
namespace Zenranix.Modeler.Common;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

internal abstract class BaseGetIdentifiablesProcessor : IUsagesProcessor
{
    /// <summary>
    /// Keyed by identifier equality, so identifiables that share an identifier land in one list.
    /// The bool turns true once any qualifying usage of that identifier is seen and is never reset.
    /// </summary>
    protected ConcurrentDictionary<IIdentifier, (List<IIdentifiable>, bool)> AllIdentifiablesDict { get; } = new();

    private readonly bool onlyIdsThatNeedModuleRoles;

    public abstract IEnumerable<IIdentifiable> Results { get; }

    protected BaseGetIdentifiablesProcessor(IEnumerable<IIdentifiable> allIdentifiables, bool onlyIdsThatNeedModuleRoles)
    {
        foreach (var identifiable in allIdentifiables)
        {
            // The first identifiable for a key creates a new list, and each later one with an
            // equal identifier is appended to that same list. For example, two identifiables both
            // identified as Mod.Doc give one entry holding both.
            this.AllIdentifiablesDict.AddOrUpdate(identifiable.Identifier, delegate
            {
                return ([identifiable], false);
            }, (_, tuple) =>
            {
                tuple.Item1.Add(identifiable);
                return tuple;
            });
        }
        this.onlyIdsThatNeedModuleRoles = onlyIdsThatNeedModuleRoles;
    }

    public void Process(IDocumentObject origin, IIdentifier identifier, string propertyName, Func<string> getPropertyName = null, Func<bool> getNeedsModuleRoles = null, bool isRelevantToUser = true, bool isInferredUsage = false)
    {
        if (identifier == null)
        {
            return;
        }

        if (!isRelevantToUser)
        {
            return;
        }

        // When the filter is on, a usage counts only if the callback exists and returns true; a
        // missing callback counts as not needing module roles.
        if (this.onlyIdsThatNeedModuleRoles && getNeedsModuleRoles?.Invoke() != true)
        {
            return;
        }

        // Usages of identifiers outside the initial set are ignored; for known ones the list is
        // kept and only the flag is replaced.
        if (this.AllIdentifiablesDict.TryGetValue(identifier, out var tuple))
        {
            this.AllIdentifiablesDict[identifier] = (tuple.Item1, true);
        }
    }
}
