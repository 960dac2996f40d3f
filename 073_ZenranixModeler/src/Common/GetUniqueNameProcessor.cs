/*
 * Gathers the usages whose identifier's own Name, not its full dotted name, begins with a given
 * prefix.
 */
namespace Zenranix.Modeler.Common;

using System;
using System.Collections.Concurrent;

internal class GetUniqueNameProcessor : IUsagesProcessor
{
    public ConcurrentBag<Usage> Results { get; } = [];

    private readonly string prefix;

    public GetUniqueNameProcessor(string prefix)
    {
        this.prefix = prefix;
    }

    public void Process(IDocumentObject origin, IIdentifier identifier, string propertyName = "", Func<string> getPropertyName = null, Func<bool> getNeedsModuleRoles = null, bool isRelevantToUser = false, bool isInferredUsage = false)
    {
        if (identifier == null)
        {
            return;
        }

        // The match ignores parents, so with prefix "Order" both Mod.Order and Other.OrderLine
        // qualify. Relevance, inference and module roles play no part here, and
        // String.StartsWith(string) compares using the current culture.
        if (identifier.Name.StartsWith(prefix))
        {
            Results.Add(new Usage(origin, identifier, getPropertyName ?? delegate
            {
                return propertyName;
            }));
        }
    }
}
