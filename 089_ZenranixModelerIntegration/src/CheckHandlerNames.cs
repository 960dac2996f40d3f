/*
 * Reports handler-name conflicts among a project's request handler documents. Check loads every
 * IRequestHandlerDocument once and runs two passes over the same array. The first pass flags a
 * handler name shared by documents of different document types. The second flags a handler name
 * that equals any document's documentation handler name. Both passes only add errors to problems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;
using IProjectCheck = Zenranix.Modeler.Projects.Checks.IProjectCheck;
using Zenranix.Modeler.Utility;
using static MoreLinq.Extensions.DistinctByExtension;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class CheckHandlerNames : IProjectCheck
    {
        public int Weight => 4;

        public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            // Materialized so both passes enumerate the same documents without querying the
            // project twice.
            var all = project.GetDocuments<IRequestHandlerDocument>().ToArray();
            ReportSameHandlerButDifferentTypes(all, problems);
            ReportDocHandlers(problems, all);
        }

        private static void ReportSameHandlerButDifferentTypes(IEnumerable<IRequestHandlerDocument> all, IProblems problems)
        {
            foreach (var d in all.GroupBy(d => d.HandlerName))
            {
                // Keeps the first document of each type, so documents named "api" of types A, A
                // and B give two entries and one error marked at both.
                var docs = d.DistinctBy(d => d.DocumentType).ToArray();
                if (docs.Length > 1)
                {
                    // PublishedRestService documents sort first (key 0 before 1) in the error's
                    // locations.
                    var published = docs.OrderBy(d => (d as PublishedRestService) == null ? 1 : 0);
                    problems.AddError(ProblemDescriptions.CE3474__PATH_PREFIX_CANNOT_BE_USED_BY_MULTIPLE_SERVICE_TYPES(d.Key)).AtMany(published);
                }
            }
        }

        private static void ReportDocHandlers(IProblems problems, IRequestHandlerDocument[] all)
        {
            var docHandlerNames = all.Select(d => d.DocHandlerName).ToHashSet();
            // A document also matches its own DocHandlerName, since the set includes every
            // document's value.
            foreach (var doc in all.Where(d => docHandlerNames.Contains(d.HandlerName)))
            {
                problems.AddError(ProblemDescriptions.CE3473__PATH_IS_USED_DOCUMENTATION_PATH(doc.HandlerName)).At(doc);
            }
        }

        public void OnProjectClosed()
        {
            // Nothing to do.
        }
    }
}
