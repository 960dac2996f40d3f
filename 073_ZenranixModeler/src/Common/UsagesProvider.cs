namespace Zenranix.Modeler.Common;

using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

/// <summary>
/// The IUsagesProvider that its callers (renames, usage checks, unique names, find usages) take; written
/// from them and from the processors beside it: it walks the storage objects under a root, hands every
/// usage an IHasUsages reports (and, when asked, every inferred usage) to a processor and returns the
/// processor's results.
/// </summary>
[Service]
internal class UsagesProvider : IUsagesProvider
{
    public IEnumerable<Usage> GetAllUsagesFrom(IDocument rootDocument, bool includeInferredUsages = false)
        => Run(rootDocument, new GetAllUsagesProcessor(includeInferredUsages), includeInferredUsages).Results;

    public IEnumerable<Usage> GetUsagesOf(IIdentifier targetIdentifier, IStorageObject rootObject, bool onlyRelevantReferences, bool includeInferredUsages = false)
        => Run(rootObject, new GetUsagesOfProcessor(targetIdentifier, onlyRelevantReferences, includeInferredUsages), includeInferredUsages).Results;

    public IEnumerable<Usage> GetUsagesOf(IIdentifiable target, IStorageObject rootObject, bool onlyRelevantReferences, bool includeInferredUsages = false)
        => Run(rootObject, new GetUsagesOfProcessor(target, onlyRelevantReferences, includeInferredUsages), includeInferredUsages).Results;

    /// <summary>
    /// The usages made by the module of what lies outside it (the processor drops those into the module
    /// itself and into the system module).
    /// </summary>
    public IEnumerable<Usage> GetExternalUsagesOfModule(IModule module)
        => Run(module, new GetExternalUsagesOfModuleProcessor(module), false).Results;

    public void CollectUsages(IStorageObject rootObject, IUsagesProcessor processor) => Run(rootObject, processor, true);

    public IEnumerable<IIdentifiable> GetUsedIdentifiables(IProject project, IEnumerable<IIdentifiable> allIdentifiables, bool onlyIdsThatNeedModuleRoles)
        => Run(project, new GetUsedIdentifiablesProcessor(allIdentifiables, onlyIdsThatNeedModuleRoles), false).Results;

    public IEnumerable<IIdentifiable> GetUnusedIdentifiables(IProject project, IEnumerable<IIdentifiable> allIdentifiables)
        => Run(project, new GetUnusedIdentifiablesProcessor(allIdentifiables), false).Results;

    public IDictionary<IIdentifier, IEnumerable<IDocumentObject>> GetUsagesOfPublicIdentifiers(IProject project)
        => Run(project, new GetPublicIdentifiersUsagesProcessor(), false).Results;

    /// <summary>
    /// Names look like prefix + number, as ReservedWords counts them. With createIdentifier a name is also
    /// taken when a usage in the project already refers to its identifier (a dangling reference the new
    /// element would capture).
    /// </summary>
    public string GetUniqueName(IProject project, string prefix, IEnumerable<string> existingNames, Func<string, Identifier>? createIdentifier = null)
    {
        var taken = new HashSet<string>(existingNames);
        if (createIdentifier != null)
        {
            foreach (var usage in Run(project, new GetUniqueNameProcessor(prefix), false).Results)
            {
                if (createIdentifier(usage.Identifier.Name).Equals(usage.Identifier))
                    taken.Add(usage.Identifier.Name);
            }
        }

        return prefix.GetValidUniqueName(taken);
    }

    public void ApplyRenames(IStorageObject rootObject, IList<IdentifierRename> renames)
    {
        var processor = Run(rootObject, new GetUsagesToRenameProcessor(renames.Select(rename => (IIdentifier)rename.OldIdentifier).ToList()), false);
        processor.Results.ApplyRenames(renames);
    }

    public IEnumerable<T> GetUsedIdentifiersOfType<T>(IStorageObject rootObject) where T : IIdentifier
        => Run(rootObject, new GetIdentifiersOfTypeProcessor<T>(), false).Results.Distinct();

    private static TProcessor Run<TProcessor>(IStorageObject rootObject, TProcessor processor, bool includeInferredUsages) where TProcessor : IUsagesProcessor
    {
        rootObject.ForEachStorageObjectDo<IHasUsages>(hasUsages =>
        {
            hasUsages.CollectUsages((origin, identifier, propertyName, getPropertyName, isActuallyUsed, isRelevantToUser, needsModuleRoles) =>
            {
                if (isActuallyUsed == null || isActuallyUsed())
                    processor.Process(origin, identifier, propertyName, getPropertyName, () => needsModuleRoles, isRelevantToUser);
            });
            return true;
        }, true);

        if (includeInferredUsages)
        {
            foreach (var usage in rootObject.GetAllStorageObjects<IStorageObject>().OfType<IHasInferredUsages>().SelectMany(hasInferredUsages => hasInferredUsages.CollectInferredUsages()))
                processor.Process(usage.Origin, usage.Identifier, usage.PropertyName, null, () => usage.IsPublicUse, usage.IsRelevantToUser, isInferredUsage: true);
        }

        return processor;
    }

    /// <summary>
    /// Those of the identifiables that a usage refers to (the counterpart of GetUnusedIdentifiablesProcessor).
    /// </summary>
    private sealed class GetUsedIdentifiablesProcessor : BaseGetIdentifiablesProcessor
    {
        public GetUsedIdentifiablesProcessor(IEnumerable<IIdentifiable> allIdentifiables, bool onlyIdsThatNeedModuleRoles) : base(allIdentifiables, onlyIdsThatNeedModuleRoles)
        {
        }

        public override IEnumerable<IIdentifiable> Results => this.AllIdentifiablesDict.Where(pair => pair.Value.Item2).SelectMany(pair => pair.Value.Item1);
    }
}
