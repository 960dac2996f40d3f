/*
 * Runs project checks on published services and reports errors to the problem list. Check makes
 * four passes in turn: duplicate web service names, OData services sharing a path after slash
 * trimming, OData services with overlapping locations, and OData services sharing name and
 * version. The last two passes share one materialized array of the project's OData services.
 * Duplicate web service names also offer a merge task, which opens a merge form when the namespace
 * test passes.
 */
using System.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;
using IProjectCheck = Zenranix.Modeler.Projects.Checks.IProjectCheck;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    internal class IntegrationCheck : IProjectCheck
    {
        public int Weight => 3;

        /// <summary>
        /// The check keeps no fields, so there is nothing to reset when a project closes.
        /// </summary>
        public void OnProjectClosed()
        {
        }

        public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            CheckDuplicateProvidedWebServices(project, problems);
            CheckDuplicateExposedRestResourcePaths(project, problems);

            // Materialized once so both following passes enumerate the same snapshot of documents.
            var services = project.GetDocuments<PublishedODataService>().ToArray();

            CheckOverlapODataServices(services, problems);
            CheckDuplicatePublishedODataServices(services, problems);
        }

        private static void CheckDuplicateExposedRestResourcePaths(IProject project, IProblems problems)
        {
            // Paths are compared with leading and trailing slashes removed, so "/odata/v1/" and
            // "odata/v1" count as the same path and the error is placed at every service in the
            // group.
            foreach (var duplicateResourcePath in project.GetDocuments<PublishedODataService>().DuplicatesAsDictionary(r => r.Path.Trim(new char[] { '/' })))
            {
                problems
                    .AddError(ProblemDescriptions.CE0265__MULTIPLE_ODATA_RESOURCES_EXPOSE_SAME_PATH(duplicateResourcePath.Key))
                    .AtMany(duplicateResourcePath.Value);
            }
        }

        private static void CheckDuplicateProvidedWebServices(IProject project, IProblems problems)
        {
            foreach (var duplicate in project.GetDocuments<PublishedWebService>().DuplicatesAsDictionary(pws => pws.Name))
            {
                problems
                    .AddError(ProblemDescriptions.CE0268__MULTIPLE_SERVICES_NAMED_FOUND(duplicate.Key))
                    .AtMany(duplicate.Value)
                    .AddTasks(registry => AddMergeServiceTask(registry, duplicate.Value.ToList()));
            }
        }

        private static void AddMergeServiceTask(TaskRegistry registry, IList<PublishedWebService> services)
        {
            Result<Action> canMerge;
            // Merging is offered only when the Duplicates call over the services' target
            // namespaces yields exactly one entry; any other count registers the action with a
            // failure message instead of a runnable one.
            if (services.Duplicates(s => s.VersionedService.TargetNamespace).Count() != 1)
            {
                canMerge = Result.Failure<Action>("Cannot merge services that have different target namespaces.");
            }
            else
            {
                canMerge = Result.Success<Action>(
                    () => ShowMergeServicesForm(services)
                );
            }

            registry.RegisterAction("Merge services", canMerge);
        }

        private static void ShowMergeServicesForm(IList<PublishedWebService> services)
        {
            var viewParameters = new ViewParameters();
            viewParameters.AddParameter("PublishedServices", services);

            ViewFactory.CreateView(ViewType.MergeServicesForm, viewParameters);
        }

        private static void CheckOverlapODataServices(IReadOnlyCollection<PublishedODataService> services, IProblems problems)
        {
            // Worst-case scenario: O(n^2-n) instead of O(n) for finding first overlap, but should not be an issue in practice.
            var overlap = services.SelectMany(service1 => services, (service1, service2) => new { service1, service2 })
                .Where(a => a.service1.Path != a.service2.Path && (a.service1.PathOverlaps(a.service2) || a.service2.PathOverlaps(a.service1)))
                .Select(a => new { a.service1, a.service2 }).FirstOrDefault();

            if (overlap != null)
            {
                problems
                    .AddError(ProblemDescriptions.CE5116__LOCATION_OF_SERVICES_OVERLAPPING($"{overlap.service1.ToString()}", $"{overlap.service2.ToString()}"))
                    .At(overlap.service1)
                    .At(overlap.service2);
            }
        }

        private static void CheckDuplicatePublishedODataServices(IEnumerable<PublishedODataService> services, IProblems problems)
        {
            // The key is the trimmed service name and version, with null staying null, so name
            // "Orders " with version "1" and name "Orders" with version " 1" collide.
            foreach (var duplicate in services.DuplicatesAsDictionary(s => (s.ServiceName?.Trim(), s.Version?.Trim())))
            {
                problems
                    .AddError(ProblemDescriptions.CE0269__MULTIPLE_SERVICE_VERSIONS_FOUND(duplicate.Key.Item1, duplicate.Key.Item2))
                    .AtMany(duplicate.Value);
            }
        }
    }
}
