/*
 * A project check that turns the Java dependency manager's synchronization state into project
 * errors. It does nothing when the manager is disabled. It reports an error when synchronization
 * has never run, or one error for a failed run, chosen from the failure's exception type. Each
 * failure error gets two fix actions, retrying a full sync and opening Preferences, plus a
 * location whose navigation shows the full message and exception detail in a dialog.
 */
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core.Jdm;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Jdm;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Settings.ModuleSettings
{
    [Service]
    internal class JarDependencySyncCheck : IProjectCheck
    {
        private readonly IJarDependencyManager jarDependencyManager;
        private readonly IDialogs dialogs;
        private readonly Main.IPreferencesDialogManager preferencesDialogManager;

        public JarDependencySyncCheck(IJarDependencyManager jarDependencyManager, IDialogs dialogs, Main.IPreferencesDialogManager preferencesDialogManager)
        {
            this.jarDependencyManager = jarDependencyManager;
            this.dialogs = dialogs;
            this.preferencesDialogManager = preferencesDialogManager;
        }

        public int Weight => 3;

        public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            // While dependency management is disabled, no problems are added even if an earlier
            // sync failed.
            if (jarDependencyManager.IsDisabled)
            {
                return;
            }

            var status = jarDependencyManager.Status;
            // During a retry that follows a failure, the earlier failure is still reported, so the
            // error does not disappear until the new run actually finishes.
            if (status is SyncStatus.InProgress inProgress && inProgress.PreviousStatus is SyncStatus.Failed)
            {
                status = inProgress.PreviousStatus;
            }

            // Statuses other than NotRun and Failed, such as success or an in-progress run with no
            // prior failure, add no problem.
            if (status == SyncStatus.NotRun)
            {
                problems.AddError(ProblemDescriptions.CE9802__JAVA_DEPENDENCY_SYNCHRONIZATION_NEVER_DONE);
            }
            else if (status is SyncStatus.Failed failed)
            {
                // The arms are tried from top to bottom, and any cause that matches none of the
                // four specific types falls to the generic handler with its own message.
                var processed = failed.Cause switch
                {
                    IncorrectRepositoryConfigurationException ex => ProcessIncorrectRepositoryConfigurationException(ex),
                    UnknownHostFailure ex => ProcessUnknownHostFailure(ex),
                    DependencyResolutionFailure ex => ProcessDependencyResolutionFailure(ex),
                    RequiredDependencyResolutionFailure ex => ProcessRequiredDependencyResolutionFailure(ex),
                    _ => ProcessDependencySynchronizationException(failed.Cause),
                };

                var (problemDescription, message, exception) = processed;
                RegisterTasks(problems.AddError(problemDescription), message, exception);
            }
        }

        /// <inheritdoc cref="IProjectCheck.OnProjectClosed"/>
        public void OnProjectClosed()
        {
        }

        private static ErrorDetails ProcessIncorrectRepositoryConfigurationException(IncorrectRepositoryConfigurationException ex)
        {
            return new(
                ProblemDescriptions.CE9806__JAVA_DEPENDENCY_SYNCHRONIZATION_INCORRECT_REPOSITORY(ex.Message),
                ex.Message,
                ex);
        }

        private static ErrorDetails ProcessUnknownHostFailure(UnknownHostFailure ex)
        {
            return new(
                ProblemDescriptions.CE9805__JAVA_DEPENDENCY_SYNCHRONIZATION_UNKNOWN_HOST,
                string.Join("\n", AddAll(List(ex.Message, "", "Unknown hosts:"), ex.UnknownHosts.Select(h => "    " + h))),
                ex);
        }

        private static ErrorDetails ProcessDependencyResolutionFailure(DependencyResolutionFailure ex)
        {
            // Each missing dependency tuple is joined with colons and indented; for example,
            // ("org.foo", "bar", "1.0") becomes "    org.foo:bar:1.0".
            var detailedErrors = ex.MissingDependencies.Select(t => "    " + string.Join(":", List(t.Item1, t.Item2, t.Item3)));
            // Builds a dialog text made of the exception message, a blank line, a header line, and
            // then one indented line per missing dependency.
            var message = string.Join("\n", AddAll(List(ex.Message, "", "Missing dependencies:"), detailedErrors));

            return new(
                ProblemDescriptions.CE9804__JAVA_DEPENDENCY_SYNCHRONIZATION_RESOLUTION_FAILED,
                message,
                ex);
        }

        private static ErrorDetails ProcessDependencySynchronizationException(DependencySynchronizationException ex)
        {
            return new(
                ProblemDescriptions.CE9803__JAVA_DEPENDENCY_SYNCHRONIZATION_FAILED(ex.Message),
                ex.Message,
                ex);
        }

        private static ErrorDetails ProcessRequiredDependencyResolutionFailure(RequiredDependencyResolutionFailure ex)
        {
            return new(
                ProblemDescriptions.CE9807__JAVA_DEPENDENCY_SYNCHRONIZATION_REQUIRED_DEPENDENCY_RESOLUTION_FAILURE,
                ex.Message,
                ex);
        }

        private void RegisterTasks(IProblem problem, string messageForDialog, DependencySynchronizationException exception)
        {
            // The actions are registered through a callback on the problem, and each action calls
            // the injected services only when it is invoked.
            problem.AddTasks((registry, _) =>
            {
                registry.RegisterAction(
                    "Retry synchronizing dependencies",
                    () => jarDependencyManager.RequestSync(SyncRequestType.Full));

                registry.RegisterAction(
                    "Open Preferences, check your Build settings in the Deployment tab",
                    () => preferencesDialogManager.Show());
            });

            // The location carries the full multi-line text and the exception's Detail, which are
            // shown only when the user navigates to the problem.
            problem.At(new ErrorMessageShowingLocation(dialogs, messageForDialog, exception.Detail));
        }

        /// <summary>
        /// Returns the same list it received, which lets the message builders add items to it
        /// inside a single expression.
        /// </summary>
        private static List<T> AddAll<T>(List<T> list, IEnumerable<T> items)
        {
            list.AddRange(items);
            return list;
        }

        private static List<T> List<T>(params T[] items) => new List<T>(items);

        /// <summary>
        /// Carries the three values produced by each Process method, which Check takes apart by
        /// position.
        /// </summary>
        private record ErrorDetails(ProblemDescription problemDescription, string message, DependencySynchronizationException exception);
    }
}
