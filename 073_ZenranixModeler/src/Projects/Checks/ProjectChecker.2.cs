/*
 * Drives a full project check for the changes reported by the changed-document tracker. The usage
 * check runs first and creates the problem list that every later step adds to. If it finds errors,
 * the rest is skipped. Otherwise, revision conflicts, duplicate GUIDs and then each registered
 * project check run in turn. The ResolveCache is enabled for the project for the whole run and
 * disabled again even when an exception escapes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.Projects.Checks
{
	[Service]
	class ProjectChecker : IProjectChecker {
		/// <summary>
		/// Thrown only to stop the run after the usage check reports errors, and caught again in
		/// Check.
		/// </summary>
		class InvalidIdentifierFoundException : Exception
		{
		}

		readonly IChangedDocumentTracker changedDocumentTracker;
		readonly IUsageCheck usageCheck;
		readonly IEnumerable<IProjectCheck> projectChecks;

		public ProjectChecker(IChangedDocumentTracker changedDocumentTracker, IUsageCheck usageCheck, IEnumerable<IProjectCheck> projectChecks)
		{
			this.changedDocumentTracker = changedDocumentTracker;
			this.usageCheck = usageCheck;
			// Sorted once, by ascending Weight, so checks with a lower weight run first.
			this.projectChecks = projectChecks.OrderBy(c => c.Weight).ToArray();
		}

		public IProblems Check(IProject project)
		{
			using(Profiling.Start()) {
				// Stays null if the tracker never invokes the callback, and then null is returned.
				IProblems problems = null;
				ResolveCache.Instance.Enable(project);
				try {
					changedDocumentTracker.TryProcessChangesSync(changes => {
						using(Profiling.Start("Collect usages"))
							problems = usageCheck.CheckUsages(project, changes);

						// Later checks resolve identifiers, so they are skipped when usages
						// already have errors, while the usage problems are still returned.
						if(problems.HasErrors)
							throw new InvalidIdentifierFoundException();

						RevUtil.CheckConflicts(project.GetAllStorageObjects<IStorageUnit>(), problems, "project");
						CheckDuplicateGuids.Check(project, problems);

						foreach(var projectCheck in projectChecks)
							using(Profiling.Start("Project check '" + projectCheck.GetType().Name + "'"))
								projectCheck.Check(project, changes, problems);
					});
				}
				catch(TooManyErrorsException) {}
				catch(InvalidIdentifierFoundException) {}
				finally {
					ResolveCache.Instance.Disable();
				}
				return problems;
			}
		}
	}
}
