/*
 * Declares the contract for choosing the project run mode, announcing mode changes, and running
 * the project.
 */
using Zenranix.Modeler.Runners;

namespace Zenranix.Modeler.Deployment.Local {
    public interface IRunProfileManager {
        void Init();
		ProjectRunMode ActiveRunMode { get; set; }
        event System.Action<ProjectRunMode> RunModeChanged;
		bool IsSandbox { get; }

		string AppUrl { get; }
		void RunProject();
    }
}
