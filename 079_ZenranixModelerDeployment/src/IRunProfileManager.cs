/*
 * Contract exposing a settable active run mode with a RunModeChanged event, the sandbox state and
 * the app URL, plus an Init call. It also runs the project under an optional configuration.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Deployment
{
    public interface IRunProfileManager
    {
        void Init();

        event Action<ProjectRunMode> RunModeChanged;

        ProjectRunMode ActiveRunMode { get; set; }
        bool IsSandbox { get; }

        string AppUrl { get; }

        /// <exception cref="InvalidOperationException">
        /// Thrown when there is no project running.
        /// </exception>
        bool RunProject([CanBeNull] IConfiguration configuration);
    }
}
