/*
 * Starts usage searches by wrapping the target in a results provider and handing it to the search
 * provider from the injected factory, which decides when to ask for results. One provider lists a
 * module's usages of other user modules. The other lists usages of any identifiable element and
 * can start a fresh search from one of its results, allowing drill-down.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.Common
{
    [Service]
    public class UsageFinder : IUsageFinder
    {
        private readonly ISearchProviderFactory searchProviderFactory;

        public UsageFinder(ISearchProviderFactory searchProviderFactory)
        {
            this.searchProviderFactory = searchProviderFactory;
        }

        public void FindExternalUsages(IModule module)
        {
            searchProviderFactory.SearchProvider.PerformSearch(new FindExternalUsagesProvider(module));
        }

        public void FindUsages(IIdentifiable identifiable)
        {
            searchProviderFactory.SearchProvider.PerformSearch(new FindUsagesProvider(identifiable));
        }

        private class FindExternalUsagesProvider : IFindResultsProvider
        {
            private readonly IModule module;

            public FindExternalUsagesProvider(IModule module)
            {
                this.module = module;
            }

            /// <summary>
            /// The short text leaves out verbose detail, while SearchText includes it for the full
            /// heading.
            /// </summary>
            public string ShortSearchText => Description.TypeAndName(module, verbose: false, includeIdentifier: true);

            public string SearchText => "usage(s) of other user modules by " + Description.TypeAndName(module, verbose: true, includeIdentifier: true);

            public FindResultSet GetFindResults()
            {
                // Two columns: the short description of where the usage originates, then the
                // usage's own description.
                FindResultSet findResultSet = new FindResultSet("Element", "Uses");
                IEnumerable<Usage> references = module.FindExternalUsages();
                findResultSet.Results = references.Select(u => new FindResult(
                    u.Document, 
                    u.Origin, 
                    Description.TypeAndName(u.FocusableOrigin, verbose: false, includeIdentifier: true), 
                    u.Description
                )).ToList();
                return findResultSet;
            }
        }

        private class FindUsagesProvider : IFindResultsRecursivelyProvider
        {
            private readonly IIdentifiable identifiable;

            public FindUsagesProvider(IIdentifiable identifiable)
            {
                this.identifiable = identifiable;
            }

            public string ShortSearchText => Description.TypeAndName(identifiable, verbose: false, includeIdentifier: true);

            public string SearchText => "usage(s) of " + Description.TypeAndName(identifiable, verbose: true, includeIdentifier: true);

            public FindResultSet GetFindResults()
            {
                IProject project = identifiable.GetProject();
                // A module is searched with forceExplicit set and without all its children; any
                // other element reverses both flags.
                bool forceExplicit = identifiable is Module;
                bool includeAllChildren = !(identifiable is Module);

                FindResultSet findResultSet = new FindResultSet("Element", "Property");

                // The local helper appends one row per usage to the shared result set, with the
                // origin's short description first and the property name second.
                void AddToFindResultSet(IEnumerable<Usage> references)
                {
                    foreach (Usage usage in references)
                    {
                        findResultSet
                            .Add(usage.Document, usage.Origin)
                            .WithText(Description.TypeAndName(usage.FocusableOrigin, verbose: false, includeIdentifier: true))
                            .WithText(usage.PropertyName);
                    }
                }

                AddToFindResultSet(project.CollectUsages().FindUsagesOf(identifiable, identifiable.Identifier, forceExplicit, includeAllChildren));
                // Inferred usages are appended after the collected ones in the same set; nothing
                // here removes rows that appear in both.
                AddToFindResultSet(project.CollectInferredUsages().FindUsagesOf(identifiable));

                return findResultSet;
            }

            public IFindResultsProvider GetRecursiveProvider(FindResult result)
            {
                // Uses the result's element if it is identifiable, else the nearest identifiable
                // that contains it; if neither exists, null is returned and no deeper search is
                // offered.
                IIdentifiable identifiable = result.Element as IIdentifiable ?? result.Element.FindContaining<IIdentifiable>();
                if (identifiable == null)
                {
                    return null;
                }

                return new FindUsagesProvider(identifiable);
            }
        }
    }
}
