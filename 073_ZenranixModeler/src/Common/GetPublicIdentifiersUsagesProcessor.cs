/*
 * Maps each identifier to the document objects that use it, counting only usages that are relevant
 * to the user and whose module-roles callback returns true.
 */
namespace Zenranix.Modeler.Common;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

internal class GetPublicIdentifiersUsagesProcessor : IUsagesProcessor
{
    /// <summary>
    /// Exposes the internal concurrent dictionary itself rather than a copy.
    /// </summary>
    public IDictionary<IIdentifier, IEnumerable<IDocumentObject>> Results => results;

    private readonly ConcurrentDictionary<IIdentifier, IEnumerable<IDocumentObject>> results = new();

    public void Process(IDocumentObject origin, IIdentifier identifier, string propertyName = "", Func<string> getPropertyName = null, Func<bool> getNeedsModuleRoles = null, bool isRelevantToUser = false, bool isInferredUsage = false)
    {
        if (identifier == null)
        {
            return;
        }

        if (!isRelevantToUser)
        {
            return;
        }

        // A missing callback is treated as false, so such usages are not recorded.
        if (getNeedsModuleRoles?.Invoke() == true)
        {
            this.results.AddOrUpdate(identifier, delegate
            {
                return [origin];
            }, (_, documents) =>
            {
                // Append builds a new sequence rather than changing the old one, and repeated
                // origins are kept, so an object that uses an identifier twice appears twice.
                return documents.Append(origin);
            });
        }
    }
}
