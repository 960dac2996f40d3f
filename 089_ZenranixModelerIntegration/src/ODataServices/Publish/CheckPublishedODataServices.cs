/*
 * Runs a project-wide check over all published OData services, with no module or app store filter
 * applied. The services are gathered once into an array. Three checks then run in turn: duplicate
 * paths, paths that overlap without being equal, and repeated pairs of service name and version.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;
using IProjectCheck = Zenranix.Modeler.Projects.Checks.IProjectCheck;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    [Service]
    class CheckPublishedODataServices : IProjectCheck
    {
        public int Weight => 3;

        public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            var services = project.GetDocuments<PublishedODataService>(ModuleTypeFilter.All, AppStoreModuleFilter.All).ToArray();

            CheckDuplicatePaths(services, problems);
            CheckOverlapODataServices(services, problems);
            CheckDuplicatePublishedODataServices(services, problems);
        }

        public void OnProjectClosed()
        {
        }

        static void CheckDuplicatePaths(IEnumerable<PublishedODataService> services, IProblems problems)
        {
            // Groups services by path through DuplicatesAsDictionary, and each returned key yields
            // one error placed on every service in its group.
            foreach (KeyValuePair<string, IEnumerable<PublishedODataService>> enumerable in EnumerableUtil.DuplicatesAsDictionary(services, r => r.Path, null))
            {
                problems.AddError(ProblemDescriptions.CE0265__MULTIPLE_ODATA_ENTITIES_EXPOSE_SAME_PATH(enumerable.Key)).AtMany(enumerable.Value);
            }
        }

        static void CheckOverlapODataServices(PublishedODataService[] services, IProblems problems)
        {
            // Builds every ordered pair of services, including each service paired with itself;
            // equal paths are excluded, so self-pairs drop out. Overlap is tested in both
            // directions, and only the first matching pair is reported, so at most one overlap
            // error appears per run.
            var first = services
                .SelectMany(service1 => services, (service1, service2) => new { service1, service2 })
                .Where(a => a.service1.Path != a.service2.Path && (a.service1.PathOverlaps(a.service2) || a.service2.PathOverlaps(a.service1)))
                .Select(a => new { a.service1, a.service2 })
                .FirstOrDefault();

            if (first != null)
            {
                problems.AddError(ProblemDescriptions.CE5116__LOCATION_OF_SERVICES_OVERLAPPING(first.service1.ToString(), first.service2.ToString()))
                    .At(first.service1)
                    .At(first.service2);
            }
        }

        static void CheckDuplicatePublishedODataServices(IEnumerable<PublishedODataService> services, IProblems problems)
        {
            // Name and version are trimmed before comparison, so "Orders " and "Orders" with the
            // same version form one key; a null name or version stays null.
            foreach (KeyValuePair<(string ServiceName, string Version), IEnumerable<PublishedODataService>> enumerable in EnumerableUtil.DuplicatesAsDictionary(services, (Func<PublishedODataService, (string, string)>)(s => (s.ServiceName?.Trim(), s.Version?.Trim())), null))
            {
                problems.AddError(ProblemDescriptions.CE0269__MULTIPLE_SERVICE_VERSIONS_FOUND(enumerable.Key.ServiceName, enumerable.Key.Version)).AtMany(enumerable.Value);
            }
        }
    }
}
