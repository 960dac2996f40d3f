/*
 * Runs every registered project check in ascending weight order over the pending document changes
 * and returns the sanitized problems together with the usages gathered. All checks share one
 * Problems instance and run inside the protected-modules unlocker and a resolve cache scope for
 * the project. A check can end the run early by throwing ProjectCheckInterruptException or
 * TooManyErrorsException. Both are swallowed, so later checks are skipped but the problems found
 * so far are still sanitized and returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;

namespace Zenranix.Modeler.Projects.Checks
{
    [Service]
    class ProjectChecker : IProjectChecker
    {
        private readonly IChangedDocumentTracker changedDocumentTracker;
        private readonly IProtectedModulesUnlocker protectedModulesUnlocker;
        private readonly IProblemSanitizer problemSanitizer;
        private readonly IEnumerable<IProjectCheck> orderedProjectChecks;

        public ProjectChecker(
            IChangedDocumentTracker changedDocumentTracker,
            IProtectedModulesUnlocker protectedModulesUnlocker,
            IProblemSanitizer problemSanitizer,
            IEnumerable<IProjectCheck> projectChecks)
        {
            this.changedDocumentTracker = changedDocumentTracker;
            this.protectedModulesUnlocker = protectedModulesUnlocker;
            this.problemSanitizer = problemSanitizer;
            // OrderBy is stable, so checks with equal weight keep their injected order; among the
            // checks here, ProtectedModuleCheck (-1) runs before UsageCheck (0), and then the
            // weight-3 checks run.
            orderedProjectChecks = projectChecks.OrderBy(c => c.Weight).ToArray();
        }

        public IProblems Check(IProject project, CancellationToken cancellationToken)
        {
            using (PerformanceLogger.Measure(400))
            {
                var allProblems = protectedModulesUnlocker.Do(true, () => RunProjectChecks(project, cancellationToken));
            
                // Only the problem list passes through the sanitizer, while the usages are carried
                // over unchanged.
                return new Problems(allProblems.Usages, problemSanitizer.SanitizeProblems(project, allProblems.GetAllProblems().Cast<Problem>()));
            }
        }

        public void OnProjectClosed()
        {
            foreach (var projectCheck in orderedProjectChecks)
            {
                projectCheck.OnProjectClosed();
            }
        }

        private Problems RunProjectChecks(IProject project, CancellationToken cancellationToken)
        {
            var problems = new Problems(new Usages());

            ResolveCache.Instance.WithCache(project, () =>
            {
                try
                {
                    changedDocumentTracker.TryProcessChangesSync(
                    changes =>
                    {
                        foreach (var check in orderedProjectChecks)
                        {
                            // Cancellation is tested once before each check, and
                            // OperationCanceledException is not caught below, so it propagates out
                            // of Check.
                            cancellationToken.ThrowIfCancellationRequested();
                            var name = check.GetType().Name;
                            
                            // Enum.Parse throws if a check's class name is not a member of
                            // ProjectCheckerPerformanceLogDefinition, so every check type needs a
                            // matching entry.
                            using (PerformanceLogger.Measure(
                                (int) Enum.Parse(typeof(ProjectCheckerPerformanceLogDefinition), name), name))
                            {
                                check.Check(project, changes, problems, cancellationToken);
                            }
                        }
                    });
                }
                catch (Exception ex) when (ex is ProjectCheckInterruptException || ex is TooManyErrorsException)
                {
                }
            });
            return problems;
        }

        internal class ProjectCheckInterruptException : Exception { };
    }
}
