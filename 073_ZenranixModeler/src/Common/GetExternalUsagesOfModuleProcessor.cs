/*
 * Collects, in a thread-safe bag, the usages whose identifier lies outside a given module and
 * outside the system module, judged by the identifier's whole parent chain.
 */
namespace Zenranix.Modeler.Common;

using System;
using System.Collections.Concurrent;
using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;

internal class GetExternalUsagesOfModuleProcessor : IUsagesProcessor
{
    public ConcurrentBag<Usage> Results { get; } = [];

    private readonly IIdentifier moduleIdentifier;

    public GetExternalUsagesOfModuleProcessor(IModule module)
    {
        moduleIdentifier = module.Identifier;
    }

    public void Process(IDocumentObject origin, IIdentifier identifier, string propertyName, Func<string> getPropertyName = null, Func<bool> getNeedsModuleRoles = null, bool isRelevantToUser = true, bool isInferredUsage = false)
    {
        if (identifier == null)
        {
            return;
        }

        // The chain lists the parents and then the identifier itself, so a reference to A.Customer
        // is skipped when the module is A but recorded when it is B. The list is materialized
        // because it is searched twice.
        var identifiers = identifier.GetAllIdentifiers().ToList();
        if (identifiers.Contains(moduleIdentifier))
        {
            return;
        }

        // References into the system module are left out as well, whatever module is being
        // checked.
        if (identifiers.Contains(SystemModule.ModuleId))
        {
            return;
        }

        Results.Add(new Usage(origin, identifier, getPropertyName ?? delegate
        {
            return propertyName;
        }));
    }
}
