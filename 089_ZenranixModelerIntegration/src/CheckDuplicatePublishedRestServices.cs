/*
 * Reports an error for each group of published REST services in a project that share a service
 * name and version, comparing both without regard to case. Check collects every
 * PublishedRestService document into an array and passes it to CheckServiceNameAndVersion. That
 * method adds one error per group returned by DuplicatesAsDictionary and attaches the error to
 * every service in the group. No state is kept between runs, so OnProjectClosed has nothing to do.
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

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class CheckDuplicatePublishedRestServices : IProjectCheck
    {
        public int Weight => 4;

        public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            CheckServiceNameAndVersion(project.GetDocuments<PublishedRestService>().ToArray(), problems);
        }

        public void OnProjectClosed()
        {
            // Not interested
        }

        private static void CheckServiceNameAndVersion(IEnumerable<PublishedRestService> services, IProblems problems)
        {
            // Both parts of the key are uppercased with the invariant culture, so "Orders"/"v1"
            // and "ORDERS"/"V1" fall into the same group.
            foreach (var group in services.DuplicatesAsDictionary(v => (v.ServiceName.ToUpperInvariant(), v.Version.ToUpperInvariant())))
            {
                // Members of a group may differ in casing, so the message shows the spelling of
                // the first service in the group.
                var name = group.Value.First().ServiceName;
                var version = group.Value.First().Version;
                problems.AddError(ProblemDescriptions.CE0337__PUBLISHED_REST_SERVICES_AND_HAVE_SAME_NAME_AND_VERSION(name, version, Show(group.Value))).AtMany(group.Value);
            }
        }

        private static string Show(IEnumerable<PublishedRestService> services)
        {
            // Each identifier is wrapped in single quotes before the list is joined by
            // CommaSeparated, giving text such as 'A', 'B'.
            return services.Select(v => $"'{v.Identifier}'").CommaSeparated();
        }
    }
}
